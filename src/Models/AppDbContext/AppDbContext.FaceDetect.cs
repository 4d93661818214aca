/*
 * Wraps the face-detect service's PostgreSQL functions: recorders and their settings, recorder
 * cameras, the link between stations and cameras, reader photos, visitor photos with face
 * attributes, logs and the service's online mark. Every method passes each argument through
 * SqlNullIfEmpty into a named NpgsqlParameter and calls one function with SELECT * FROM
 * public.<name>(...). Reads materialise all rows with FromSqlRaw(...).ToList(). Writes run through
 * ExecuteSqlRaw, which drops any rows the function returns and yields an affected-row count;
 * FdDeviceModify alone also passes a value back, the device id, through a ref argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of the face-detect service: recorders, their cameras, the stations'
    /// cameras, patron and visitor photos, logs and the service's online status.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Returns the recorder rows the function gives for the library id; the whole list is built
        /// in memory before it is returned.
        /// </summary>
        public List<FdDevicesGet_Result> FdDevicesGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_devices_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<FdDevicesGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// pId and pDeviceId are separate arguments: pId goes in only, while pDeviceId is sent and
        /// read back through the ref argument after the call.
        /// </summary>
        public int FdDeviceModify(int? pId, string pIp, int? pPort, string pLogin, string pPassword, Guid? pLibraryId, ref int? pDeviceId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pIp_p = new NpgsqlParameter("@p_ip", SqlNullIfEmpty(pIp));
            var pPort_p = new NpgsqlParameter("@p_port", SqlNullIfEmpty(pPort));
            var pLogin_p = new NpgsqlParameter("@p_login", SqlNullIfEmpty(pLogin));
            // The password is bound as a parameter value like the others and is not placed into
            // the query text.
            var pPassword_p = new NpgsqlParameter("@p_password", SqlNullIfEmpty(pPassword));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // InputOutput so the device id the function returns can be read from the parameter
            // once ExecuteSqlRaw has run.
            var pDeviceId_p = new NpgsqlParameter { ParameterName = "@p_device_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pDeviceId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_modify(@p_id, @p_ip, @p_port, @p_login, @p_password, @p_library_id, @p_device_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pIp_p, pPort_p, pLogin_p, pPassword_p, pLibraryId_p, pDeviceId_p);

            // Получение результата
            SqlRefResult(pDeviceId_p, ref pDeviceId);
            // SqlRefResult must run after ExecuteSqlRaw, since before it the parameter holds only
            // the value sent in; the count returned here is not the device id.
            return result;
        }

        /// <summary>
        /// Takes only the recorder's id; no time or status is sent from here, so whatever the
        /// function stores besides the id is produced in SQL.
        /// </summary>
        public int FdDeviceOnlineSet(int? pDeviceId)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_online_set(@p_device_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pDeviceId_p);
        }

        /// <summary>
        /// The caller's processed id is passed as given; FaceDetectDeviceDTO carries it in
        /// ProcessedID next to DeviceID.
        /// </summary>
        public int FdDeviceProcessedIdSet(int? pDeviceId, int? pProcessedId)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pProcessedId_p = new NpgsqlParameter("@p_processed_id", SqlNullIfEmpty(pProcessedId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_processed_id_set(@p_device_id, @p_processed_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pDeviceId_p, pProcessedId_p);
        }

        /// <summary>
        /// Nine arguments in the function's order: camera id, name, address, brightness, contrast,
        /// sharpness, recorder id, channel and active flag; a null setting still reaches the
        /// function as a bound argument.
        /// </summary>
        public int FdDeviceCameraModify(int? pId, string pName, string pIpAddress, int? pBrightness, int? pContrast, int? pSharpness, int? pDeviceId, int? pChannelNo, bool? pIsActive)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pIpAddress_p = new NpgsqlParameter("@p_ip_address", SqlNullIfEmpty(pIpAddress));
            var pBrightness_p = new NpgsqlParameter("@p_brightness", SqlNullIfEmpty(pBrightness));
            var pContrast_p = new NpgsqlParameter("@p_contrast", SqlNullIfEmpty(pContrast));
            var pSharpness_p = new NpgsqlParameter("@p_sharpness", SqlNullIfEmpty(pSharpness));
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pChannelNo_p = new NpgsqlParameter("@p_channel_no", SqlNullIfEmpty(pChannelNo));
            // The bool? goes through SqlNullIfEmpty like the int settings; a bool value is bound
            // as a PostgreSQL boolean.
            var pIsActive_p = new NpgsqlParameter("@p_is_active", SqlNullIfEmpty(pIsActive));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_camera_modify(@p_id, @p_name, @p_ip_address, @p_brightness, @p_contrast, @p_sharpness, @p_device_id, @p_channel_no, @p_is_active)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pIpAddress_p, pBrightness_p, pContrast_p, pSharpness_p, pDeviceId_p, pChannelNo_p, pIsActive_p);
        }

        /// <summary>
        /// Looks cameras up by an int id, unlike the two neighbouring reads that take a library id;
        /// the list may hold several rows or none.
        /// </summary>
        public List<FdDeviceCamerasByIdGet_Result> FdDeviceCamerasByIdGet(int? pId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_cameras_by_id_get(@p_id)";

            // Выполнение запроса
            return this.Set<FdDeviceCamerasByIdGet_Result>().FromSqlRaw(queryString, pId_p).ToList();
        }

        /// <summary>
        /// Same argument as FdDeviceCamerasWithoutStationsGet, but a different function and result
        /// type, so the two lists are not interchangeable.
        /// </summary>
        public List<FdDeviceCamerasGet_Result> FdDeviceCamerasGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_cameras_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<FdDeviceCamerasGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// The library id is the only input; which cameras count as having no station is decided by
        /// the function.
        /// </summary>
        public List<FdDeviceCamerasWithoutStationsGet_Result> FdDeviceCamerasWithoutStationsGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_device_cameras_without_stations_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<FdDeviceCamerasWithoutStationsGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// Same arguments as FdStationCameraAddModify but a different function; both name the
        /// station by the string pSn and the camera by its int id.
        /// </summary>
        public int FdAddCameraToStation(string pSn, int? pCameraId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pCameraId_p = new NpgsqlParameter("@p_camera_id", SqlNullIfEmpty(pCameraId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_add_camera_to_station(@p_sn, @p_camera_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pCameraId_p);
        }

        /// <summary>
        /// Any rows the function returns are dropped by ExecuteSqlRaw; FdStationCameraGet takes the
        /// same pSn for reading the link back.
        /// </summary>
        public int FdStationCameraAddModify(string pSn, int? pCameraId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pCameraId_p = new NpgsqlParameter("@p_camera_id", SqlNullIfEmpty(pCameraId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_station_camera_add_modify(@p_sn, @p_camera_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pCameraId_p);
        }

        /// <summary>
        /// Stations are read by library id, while every other station call here is keyed by the
        /// string pSn.
        /// </summary>
        public List<FdStationsGet_Result> FdStationsGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_stations_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<FdStationsGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// Keyed by pSn like FdSafeKeeperCameraGet; the two differ only in the function called and
        /// the result type.
        /// </summary>
        public List<FdStationCameraGet_Result> FdStationCameraGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_station_camera_get(@p_sn)";

            // Выполнение запроса
            return this.Set<FdStationCameraGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Returns a list, so a pSn with no camera gives an empty list rather than null.
        /// </summary>
        public List<FdSafeKeeperCameraGet_Result> FdSafeKeeperCameraGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_safe_keeper_camera_get(@p_sn)";

            // Выполнение запроса
            return this.Set<FdSafeKeeperCameraGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Same pSn argument as FdStationCameraGet but its own result type, whose mapped properties
        /// must match this function's columns.
        /// </summary>
        public List<FdStationCameraFullInfoGet_Result> FdStationCameraFullInfoGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_station_camera_full_info_get(@p_sn)";

            // Выполнение запроса
            return this.Set<FdStationCameraFullInfoGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Mirrors FdStationCameraFullInfoGet for the safe-keeper function; a column renamed in SQL
        /// breaks the mapping when ToList runs.
        /// </summary>
        public List<FdSafeKeeperCameraFullInfoGet_Result> FdSafeKeeperCameraFullInfoGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_safe_keeper_camera_full_info_get(@p_sn)";

            // Выполнение запроса
            return this.Set<FdSafeKeeperCameraFullInfoGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// The photo goes in as byte[], which Npgsql binds as bytea; the FaceDetectPatronDTO photo
        /// is an int array and has to become bytes before this call.
        /// </summary>
        public int FdReaderPhotoAdd(int? pReaderId, byte[] pPhoto)
        {
            // Входные параметры
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));
            var pPhoto_p = new NpgsqlParameter("@p_photo", SqlNullIfEmpty(pPhoto));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_reader_photo_add(@p_reader_id, @p_photo)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pReaderId_p, pPhoto_p);
        }

        /// <summary>
        /// Only the reader id is sent; the call returns an affected-row count, not the deleted
        /// photo.
        /// </summary>
        public int FdReaderPhotoDelete(int? pReaderId)
        {
            // Входные параметры
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_reader_photo_delete(@p_reader_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pReaderId_p);
        }

        /// <summary>
        /// Reads one reader's photo rows by id; the list is empty if the function returns none.
        /// </summary>
        public List<FdReaderPhotoByIdGet_Result> FdReaderPhotoByIdGet(int? pReaderId)
        {
            // Входные параметры
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_reader_photo_by_id_get(@p_reader_id)";

            // Выполнение запроса
            return this.Set<FdReaderPhotoByIdGet_Result>().FromSqlRaw(queryString, pReaderId_p).ToList();
        }

        /// <summary>
        /// Takes the same start id and library id as FdReaderWithPhotosIdsGet, the pair
        /// FaceDetectLibraryDTO carries; what the start id bounds is set by the function.
        /// </summary>
        public List<FdReaderPhotosGet_Result> FdReaderPhotosGet(int? pStartId, Guid? pLibraryId)
        {
            // Входные параметры
            var pStartId_p = new NpgsqlParameter("@p_start_id", SqlNullIfEmpty(pStartId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_reader_photos_get(@p_start_id, @p_library_id)";

            // Выполнение запроса
            return this.Set<FdReaderPhotosGet_Result>().FromSqlRaw(queryString, pStartId_p, pLibraryId_p).ToList();
        }

        /// <summary>
        /// Same two arguments as FdReaderPhotosGet, with the rows mapped to
        /// FdReaderWithPhotosIdsGet_Result instead.
        /// </summary>
        public List<FdReaderWithPhotosIdsGet_Result> FdReaderWithPhotosIdsGet(int? pStartId, Guid? pLibraryId)
        {
            // Входные параметры
            var pStartId_p = new NpgsqlParameter("@p_start_id", SqlNullIfEmpty(pStartId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_reader_with_photos_ids_get(@p_start_id, @p_library_id)";

            // Выполнение запроса
            return this.Set<FdReaderWithPhotosIdsGet_Result>().FromSqlRaw(queryString, pStartId_p, pLibraryId_p).ToList();
        }

        /// <summary>
        /// No start id here, only the library id, so each call reads whatever the function returns
        /// for the whole library.
        /// </summary>
        public List<FdReaderDeletedPhotoIdsGet_Result> FdReaderDeletedPhotoIdsGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_reader_deleted_photo_ids_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<FdReaderDeletedPhotoIdsGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// Any of the four log fields may be null; each is bound through SqlNullIfEmpty, and
        /// FaceDetectLogDTO carries the same four values.
        /// </summary>
        public int FdLogAdd(int? pDeviceId, int? pCameraId, int? pLogType, string pMessage)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pCameraId_p = new NpgsqlParameter("@p_camera_id", SqlNullIfEmpty(pCameraId));
            var pLogType_p = new NpgsqlParameter("@p_log_type", SqlNullIfEmpty(pLogType));
            var pMessage_p = new NpgsqlParameter("@p_message", SqlNullIfEmpty(pMessage));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_log_add(@p_device_id, @p_camera_id, @p_log_type, @p_message)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pDeviceId_p, pCameraId_p, pLogType_p, pMessage_p);
        }

        /// <summary>
        /// Fifteen arguments in the function's signature order, matching FaceDetectVisitorDTO field
        /// by field; the placeholders in the query text must keep this order, while the parameter
        /// objects are matched to them by name.
        /// </summary>
        public int FdVisitorPhotoAdd(int? pCameraId, int? pReaderId, int? pAge, int? pAttraction, int? pBeard, int? pEmotion, int? pEyes, int? pGlasses, int? pMask, int? pMouth, int? pSimilarity, int? pRace, int? pSex, byte[] pPhoto, byte[] pFullCadre)
        {
            // Входные параметры
            var pCameraId_p = new NpgsqlParameter("@p_camera_id", SqlNullIfEmpty(pCameraId));
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));
            var pAge_p = new NpgsqlParameter("@p_age", SqlNullIfEmpty(pAge));
            var pAttraction_p = new NpgsqlParameter("@p_attraction", SqlNullIfEmpty(pAttraction));
            var pBeard_p = new NpgsqlParameter("@p_beard", SqlNullIfEmpty(pBeard));
            var pEmotion_p = new NpgsqlParameter("@p_emotion", SqlNullIfEmpty(pEmotion));
            var pEyes_p = new NpgsqlParameter("@p_eyes", SqlNullIfEmpty(pEyes));
            var pGlasses_p = new NpgsqlParameter("@p_glasses", SqlNullIfEmpty(pGlasses));
            var pMask_p = new NpgsqlParameter("@p_mask", SqlNullIfEmpty(pMask));
            var pMouth_p = new NpgsqlParameter("@p_mouth", SqlNullIfEmpty(pMouth));
            var pSimilarity_p = new NpgsqlParameter("@p_similarity", SqlNullIfEmpty(pSimilarity));
            var pRace_p = new NpgsqlParameter("@p_race", SqlNullIfEmpty(pRace));
            var pSex_p = new NpgsqlParameter("@p_sex", SqlNullIfEmpty(pSex));
            // Both images are byte[], bound as bytea; FaceDetectVisitorDTO holds Photo and
            // FullCadre as int arrays, so they need turning into bytes first.
            var pPhoto_p = new NpgsqlParameter("@p_photo", SqlNullIfEmpty(pPhoto));
            var pFullCadre_p = new NpgsqlParameter("@p_full_cadre", SqlNullIfEmpty(pFullCadre));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_visitor_photo_add(@p_camera_id, @p_reader_id, @p_age, @p_attraction, @p_beard, @p_emotion, @p_eyes, @p_glasses, @p_mask, @p_mouth, @p_similarity, @p_race, @p_sex, @p_photo, @p_full_cadre)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pCameraId_p, pReaderId_p, pAge_p, pAttraction_p, pBeard_p, pEmotion_p, pEyes_p, pGlasses_p, pMask_p, pMouth_p, pSimilarity_p, pRace_p, pSex_p, pPhoto_p, pFullCadre_p);
        }

        /// <summary>
        /// Sends the library id and a version string, the two fields of FaceDetectServiceDTO; any
        /// rows the function returns are dropped.
        /// </summary>
        public int FdServiceOnlineSet(Guid? pLibraryId, string pVersion)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pVersion_p = new NpgsqlParameter("@p_version", SqlNullIfEmpty(pVersion));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.fd_service_online_set(@p_library_id, @p_version)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLibraryId_p, pVersion_p);
        }
    }
}
