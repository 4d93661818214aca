/*
 * Request bodies for the face-detect calls, each a set of nullable properties, so a field the
 * sender leaves out stays null. Their fields line up with the arguments of the Fd database
 * functions: the device DTO with FdDeviceModify, the camera DTO with FdDeviceCameraModify, the log
 * DTO with FdLogAdd, the library DTO with FdReaderPhotosGet, the service DTO with
 * FdServiceOnlineSet and the visitor DTO with FdVisitorPhotoAdd.
 */
using System;

namespace Service.Controllers.Services.FaceDetectService.Models
{
    public class FaceDetectDeviceDTO
    {
        public int? ID { get; set; }
        public string IP { get; set; }
        public int? Port { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public Guid? LibraryID { get; set; }
        public int? DeviceID { get; set; }
        /// <summary>
        /// Not an argument of FdDeviceModify; together with DeviceID it matches the two arguments
        /// of FdDeviceProcessedIdSet.
        /// </summary>
        public int? ProcessedID { get; set; }
    }

    public class FaceDetectDeviceCameraDTO
    {
        public int? ID { get; set; }
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public int? Brightness { get; set; }
        public int? Contrast { get; set; }
        public int? Sharpness { get; set; }
        public int? DeviceID { get; set; }
        public int? ChannelNo { get; set; }
        public bool? IsActive { get; set; }
    }

    public class FaceDetectLogDTO
    {
        public int? DeviceID { get; set; }
        public int? CameraID { get; set; }
        public int? LogType { get; set; }
        public string Message { get; set; }
    }

    public class FaceDetectLibraryDTO
    {
        public int? StartID { get; set; }
        public Guid? LibraryID { get; set; }
    }

    public class FaceDetectServiceDTO
    {
        public Guid? LibraryID { get; set; }
        public string Version { get; set; }
    }

    public class StationCameraDTO
    {
        public string SN { get; set; }
        public int? CameraID { get; set; }
    }

    public class FaceDetectPatronDTO
    {
        public int? ReaderID { get; set; }
        /// <summary>
        /// Photos here are int arrays, while FdReaderPhotoAdd and FdVisitorPhotoAdd take byte[], so
        /// they cannot be handed to those methods as they are.
        /// </summary>
        public int[] IntPhoto { get; set; }
    }

    public class FaceDetectVisitorDTO
    {
        public int? CameraID { get; set; }
        public int? ReaderID { get; set; }
        public int? Age { get; set; }
        public int? Attraction { get; set; }
        public int? Beard { get; set; }
        public int? Emotion { get; set; }
        public int? Eyes { get; set; }
        public int? Glasses { get; set; }
        public int? Mask { get; set; }
        public int? Mouth { get; set; }
        public int? Similarity { get; set; }
        public int? Race { get; set; }
        public int? Sex { get; set; }
        public int[] Photo { get; set; }
        public int[] FullCadre { get; set; }
    }
}
