/*
 * Exposes POST endpoints under api.svc/fd that manage recording devices, cameras and their links
 * to stations, record online status, processed positions and log entries, and exchange reader and
 * visitor photos. Each action binds a DTO from the JSON body, or simple values from the query,
 * passes its fields to a single AppDbContext call, and either materializes the rows with ToList or
 * returns true. Photos travel as integer arrays. Outbound reader photos have their first 1000
 * bytes XORed before being widened, and inbound photos are narrowed back to bytes before storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using Service.Core.Storage;
using Service.Models;
using Service.Controllers.Services.FaceDetectService.Models;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Services.FaceDetect_Service
{
    using AppDbContext = Service.Models.AppDbContext;

    /// <summary>
    /// Action routes append to this prefix, e.g. api.svc/fd/LogAdd; [AllowAnonymous] lets every
    /// action run without an authenticated user.
    /// </summary>
    [Route("api.svc/fd")]
    [AllowAnonymous]
    public class FaceDetectServiceController : ApiController
    {
        public FaceDetectServiceController(UserService userService) : base(userService) { }

        [Route("AddCameraToStation")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Привязать видеокамеру к станции самообслуживания")]
        public bool AddCameraToStation(string sn, int? cameraID)
        {
            // sn and cameraID have no [FromBody], so they are bound from the query string or route
            // rather than the JSON body; true follows any call that does not throw.
            AppDbContext.FdAddCameraToStation(sn, cameraID);
            return true;
        }

        [Route("DeviceCameraModify")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Редактировать информацию о видеокамере")]
        public bool DeviceCameraModify([FromBody] FaceDetectDeviceCameraDTO c)
        {
            // All camera fields are forwarded in one call, and fields missing from the body arrive
            // with their default values.
            AppDbContext.FdDeviceCameraModify(c.ID, c.Name, c.IPAddress, c.Brightness, c.Contrast, c.Sharpness, c.DeviceID, c.ChannelNo, c.IsActive);
            return true;
        }

        [Route("DeviceCamerasByIDGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить информацию о видеокамере по ID")]
        public List<Service.Models.AppDbContext.FdDeviceCamerasByIdGet_Result> DeviceCamerasByID_Get(int? id)
        {
            // id binds from the query string, not the body; DeviceCameraByIDGet runs the same
            // query with the ID taken from a JSON body instead.
            return AppDbContext.FdDeviceCamerasByIdGet(id).ToList();
        }

        [Route("DeviceCamerasGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список видеокамер по библиотеке")]
        public List<Service.Models.AppDbContext.FdDeviceCamerasGet_Result> DeviceCameras_Get([FromBody] FaceDetectDeviceDTO d)
        {
            return AppDbContext.FdDeviceCamerasGet(d.LibraryID).ToList();
        }

        [Route("DeviceCamerasWithoutStationsGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список видеокамер, не привязанных к станциям")]
        public List<Service.Models.AppDbContext.FdDeviceCamerasWithoutStationsGet_Result> DeviceCamerasWithoutStations_Get([FromBody] FaceDetectDeviceDTO d)
        {
            return AppDbContext.FdDeviceCamerasWithoutStationsGet(d.LibraryID).ToList();
        }

        [Route("DeviceModify")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Редактировать информацию о регистраторе")]
        public int? DeviceModify([FromBody] FaceDetectDeviceDTO d)
        {
            // -1 is the starting value of the output parameter, and the stored call writes the
            // resulting device ID into it through ref.
            int? deviceID = -1;

            AppDbContext.FdDeviceModify(d.ID, d.IP, d.Port, d.Login, d.Password, d.LibraryID, ref deviceID);

            // A null written back is mapped to -1, so callers receive -1 whenever no ID came back,
            // e.g. null becomes -1 while 42 stays 42.
            return deviceID ?? -1;
        }

        [Route("DeviceOnlineSet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Установить статус регистратора онлайн")]
        public bool DeviceOnlineSet([FromBody] FaceDetectDeviceDTO d)
        {
            // Keys on DeviceID, whereas DeviceModify and DeviceCameraByIDGet read ID from the same
            // DTO.
            AppDbContext.FdDeviceOnlineSet(d.DeviceID);
            return true;
        }

        [Route("DeviceProcessedIdSet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Установить последнюю обработанную запись по ID")]
        public bool DeviceProcessedIdSet([FromBody] FaceDetectDeviceDTO d)
        {
            AppDbContext.FdDeviceProcessedIdSet(d.DeviceID, d.ProcessedID);
            return true;
        }

        [Route("DeviceCameraByIDGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Почучить список камер по ID регистратора")]
        public List<AppDbContext.FdDeviceCamerasByIdGet_Result> DeviceCameraByIDGet([FromBody] FaceDetectDeviceDTO d)
        {
            // Uses the body's ID, not DeviceID, as the lookup key.
            return AppDbContext.FdDeviceCamerasByIdGet(d.ID).ToList();
        }

        [Route("DevicesGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список регистраторов по библиотеке")]
        public List<Service.Models.AppDbContext.FdDevicesGet_Result> Devices_Get([FromBody] FaceDetectDeviceDTO d)
        {
            return AppDbContext.FdDevicesGet(d.LibraryID).ToList();
        }

        [Route("LogAdd")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Добавить запись в лог")]
        public bool LogAdd([FromBody] FaceDetectLogDTO l)
        {
            AppDbContext.FdLogAdd(l.DeviceID, l.CameraID, l.LogType, l.Message);
            return true;
        }

        [Route("ReaderDeletedPhotoIdsGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список ID читателей, у которых удалены фотографии")]
        public List<int?> ReaderDeletedPhotoIds_Get([FromBody] FaceDetectDeviceDTO d)
        {
            // Only ReaderID is kept from each row; rows with a null reader ID stay in the list as
            // null entries.
            return AppDbContext.FdReaderDeletedPhotoIdsGet(d.LibraryID).Select(r => r.ReaderID).ToList();
        }

        [Route("ReaderPhotoByIDGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить фото читателя по его ID")]

        public List<int[]> ReaderPhotoByID_Get([FromBody] FaceDetectVisitorDTO v)
        {
            // The list holds the rows' own byte arrays, so the loop below changes those arrays in
            // place.
            List<byte[]> photos = AppDbContext.FdReaderPhotoByIdGet(v.ReaderID).Select(r => r.Photo).ToList();

            foreach (var photo in photos)
            {
                // Only the first 1000 bytes of each photo are XORed with 123, and later bytes pass
                // through unchanged. Each photo must be at least 1000 bytes long, since a shorter
                // array throws IndexOutOfRangeException here. XOR with the same value undoes
                // itself: 200 becomes 179, and 179 XOR 123 gives 200 again.
                for (int i = 0; i < 1000; i++)
                {
                    photo[i] = (byte)(photo[i] ^ 123);
                }
            }
            
            // Each byte is widened to an int, so the JSON response carries arrays of numbers from
            // 0 to 255 instead of the base64 string a byte[] would serialize to.
            return photos.Select(i => i.Select(a => (int)a).ToArray()).ToList();
        }

        [Route("ReaderPhotoDelete")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Удалить фото читателя")]
        public bool ReaderPhotoDelete([FromBody] FaceDetectVisitorDTO v)
        {
            AppDbContext.FdReaderPhotoDelete(v.ReaderID);
            return true;
        }

        [Route("ReaderPhotosGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить новых читателей по последнему ID записи")]
        public List<AppDbContext.FdReaderPhotosGet_Result> ReaderPhotos_Get([FromBody] FaceDetectLibraryDTO l)
        {
            return AppDbContext.FdReaderPhotosGet(l.StartID, l.LibraryID).ToList();
        }

        [Route("ReaderWithPhotosIdsGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить новые ID фото и ID читателей по последнему ID записи")]
        public List<AppDbContext.FdReaderWithPhotosIdsGet_Result> ReaderWithPhotosIds_Get([FromBody] FaceDetectLibraryDTO l)
        {
            return AppDbContext.FdReaderWithPhotosIdsGet(l.StartID, l.LibraryID).ToList();
        }

        [Route("SafeKeeperCameraFullInfoGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить полную информацию о видеокамере для камеры хранения и бронирования")]
        public List<AppDbContext.FdSafeKeeperCameraFullInfoGet_Result> SafeKeeperCameraFullInfo_Get([FromBody] StationCameraDTO s)
        {
            // The SafeKeeper and Station camera lookups all key on SN from StationCameraDTO;
            // CameraID in that DTO is read only by StationCameraAddModify.
            return AppDbContext.FdSafeKeeperCameraFullInfoGet(s.SN).ToList();
        }

        [Route("SafeKeeperCameraGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить краткую информацию о видеокамере для камеры хранения и бронирования")]
        public List<AppDbContext.FdSafeKeeperCameraGet_Result> SafeKeeperCamera_Get([FromBody] StationCameraDTO s)
        {
            return AppDbContext.FdSafeKeeperCameraGet(s.SN).ToList();
        }

        [Route("ServiceOnlineSet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Установить статус службы онлайн")]
        public bool ServiceOnlineSet([FromBody] FaceDetectServiceDTO s)
        {
            // Takes the same library ID and version pair as the book updater's ServiceOnlineSet,
            // but writes it through the Fd call.
            AppDbContext.FdServiceOnlineSet(s.LibraryID, s.Version);
            return true;
        }

        [Route("StationCameraAddModify")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Привязать видеокамеру к станции хранения и бронирования")]
        public bool StationCameraAddModify([FromBody] StationCameraDTO s)
        {
            // Both SN and CameraID come from the body, unlike AddCameraToStation, which takes its
            // values from the query.
            AppDbContext.FdStationCameraAddModify(s.SN, s.CameraID);
            return true;
        }

        [Route("StationCameraFullInfoGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить полную информацию о видеокамере для станции самообслуживания")]
        public List<AppDbContext.FdStationCameraFullInfoGet_Result> StationCameraFullInfo_Get([FromBody] StationCameraDTO s)
        {
            return AppDbContext.FdStationCameraFullInfoGet(s.SN).ToList();
        }

        [Route("StationCameraGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить краткую информацию о видеокамере для станции самообслуживания")]
        public List<AppDbContext.FdStationCameraGet_Result> StationCamera_Get([FromBody] StationCameraDTO s)
        {
            return AppDbContext.FdStationCameraGet(s.SN).ToList();
        }

        [Route("StationsGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список станций самообслуживания и видеокамер по библиотеке")]
        public List<AppDbContext.FdStationsGet_Result> Stations_Get([FromBody] FaceDetectDeviceDTO d)
        {
            return AppDbContext.FdStationsGet(d.LibraryID).ToList();
        }

        [Route("VisitorPhotoAdd")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Добавить фото посетителя в БД")]
        public bool VisitorPhotoAdd([FromBody] FaceDetectVisitorDTO v)
        {
            // Each element of Photo and FullCadre is cast to byte. Under the default unchecked
            // context an out-of-range value keeps only its low eight bits, e.g. 300 becomes 44,
            // and a null array makes Select throw ArgumentNullException.
            AppDbContext.FdVisitorPhotoAdd(v.CameraID, v.ReaderID, v.Age, v.Attraction, v.Beard, v.Emotion, v.Eyes, v.Glasses, v.Mask, v.Mouth, v.Similarity,
                v.Race, v.Sex, v.Photo.Select(i => (byte)i).ToArray(), v.FullCadre.Select(i => (byte)i).ToArray());
            return true;
        }

        [Route("ReaderPhotoAdd")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Привязать фото к читателю")]

        public bool ReaderPhotoAdd([FromBody] FaceDetectPatronDTO dto)
        {
            // IntPhoto is narrowed to bytes the same way and stored as received; no XOR is applied
            // here, unlike the output of ReaderPhotoByID_Get.
            AppDbContext.FdReaderPhotoAdd(dto.ReaderID, dto.IntPhoto.Select(i => (byte)i).ToArray());
            return true;
        }
    }
}
