using SkiaSharp;

namespace Service.Utils.Images;

/// <summary>
/// Image work that runs on every platform (SkiaSharp).
/// </summary>
public static class ImageProcessor
{
    /// <summary>
    /// A thumbnail of the image whose longer side is at most size pixels, as JPEG. An image that is
    /// already that small, or that cannot be decoded, comes back as it is.
    /// </summary>
    public static byte[] ResizeImageToMultiple(byte[] image, int size)
    {
        using var codec = SKCodec.Create(new SKMemoryStream(image));
        using var bitmap = codec == null ? null : SKBitmap.Decode(codec);
        if (bitmap == null || Math.Max(bitmap.Width, bitmap.Height) <= size) return image;

        double scale = (double)size / Math.Max(bitmap.Width, bitmap.Height);
        var info = new SKImageInfo(Math.Max(1, (int)Math.Round(bitmap.Width * scale)),
            Math.Max(1, (int)Math.Round(bitmap.Height * scale)));
        using var resized = bitmap.Resize(info, new SKSamplingOptions(SKCubicResampler.Mitchell));
        using var data = resized.Encode(SKEncodedImageFormat.Jpeg, 90);
        return data.ToArray();
    }
}
