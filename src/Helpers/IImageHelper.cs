/*
 * Fluent image conversion chain in stages. Compress keeps the resized stage, and the As methods
 * move to the plain stage. The plain stage ends in ToStream, ToImage, ToByteArray, ToBase64 or
 * WriteAll, and ThrowOnConvertError also returns it.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Service.Helpers
{
    public interface IImageHelper
    {
        IImageHelper ThrowOnConvertError();
        MemoryStream ToStream();
        Image ToImage();
        byte[] ToByteArray();
        string ToBase64();
        void WriteAll(string name, string attachFolder);
    }

    public interface IImageHelperCompressed : IImageHelper
    {
        IImageHelper As(ImageFormat imageFormat);
        IImageHelper AsJpeg();
        IImageHelper AsPng();
        IImageHelper AsBmp();
        IImageHelper AsGif();
    }

    public interface IImageHelperResized : IImageHelperCompressed
    {
        IImageHelperResized Compress(long compressionLevel);
    }
}
