/*
 * Exposes HTTP endpoints for desktop reader workplaces. Read endpoints pass their query values and
 * UserContext.OwnerID straight to AppDbContext stored procedures and return lists of rows. Add,
 * edit and delete all go through WebDesktopDeviceModify; before the call, the posted master and
 * slave readers are turned into two config strings by EasyBookConfigWorker. Info_Get reverses that
 * step, parsing config strings into a Workplace and filling in reader type IDs from the type list.
 * DesktopDeviceConfig_Get wraps the generated config bytes in a zip download.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Web.DesktopDevices.Models;
using Service.Controllers.Web.Gates.Models;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models;
using Service.Utils.EasyBookConfig;
using Swashbuckle.AspNetCore.Annotations;
using System.IO.Compression;

namespace Service.Controllers.Web.DesktopReaders
{
    using AppDbContext = Service.Models.AppDbContext;

    [Permission(Role.Any)]
    [Route("api/DesktopDevices")]
    public class DesktopDevicesController : ApiController
    {
        public DesktopDevicesController(UserService userService) : base(userService)
        {
        }

        [HttpGet]
        [Route("Types")]
        [SwaggerOperation(Summary = "Получить типы настольных считывателей")]
        public List<AppDbContext.WebDesktopDevicesTypesGet_Result> Types_Get()
        {
            return AppDbContext.WebDesktopDevicesTypesGet().ToList();
        }

        [HttpGet]
        [Route("List")]
        [SwaggerOperation(Summary = "Получить список настольных считывателей")]
        public List<AppDbContext.WebDesktopDevicesGet_Result> List_Get(Guid? libraryID)
        {
            return AppDbContext.WebDesktopDevicesGet(libraryID, UserContext.OwnerID).ToList();
        }

        [HttpPost]
        [SwaggerOperation(Summary = "Добавить рабочее место из одного или нескольких настольных считывателей")]
        public Guid? DesktopDevice_Post([FromBody] WorkplaceDTO wp)
        {
            // Starts as Guid.Empty and is passed by ref. Without a master reader the stored
            // procedure is never called and Guid.Empty is returned; otherwise the method returns
            // the value that WebDesktopDeviceModify wrote.
            Guid? deviceID = Guid.Empty;
            if (wp.Workplace.DesktopReaderMaster != null)
            {
                // CFG is built from both readers. CFG2 is built only from the master's three AFI
                // strings.
                var CFG = EasyBookConfigWorker.FromStructToString(wp.Workplace.DesktopReaderMaster, wp.Workplace.DesktopReaderSlave);
                var CFG2 = EasyBookConfigWorker.FromEASStructToString(wp.Workplace.DesktopReaderMaster.AFI, wp.Workplace.DesktopReaderMaster.AFIOFF, wp.Workplace.DesktopReaderMaster.AFION);
                // Operation code 1 with a null device ID. Put sends 2 with wp.DeviceID and Delete
                // sends 0; the remaining arguments are the same.
                AppDbContext.WebDesktopDeviceModify(1, null, wp.Name, wp.TypeID, CFG, CFG2, wp.LibraryID, UserContext.OwnerID, ref deviceID);
            }
            return deviceID;
        }

        [HttpPut]
        [SwaggerOperation(Summary = "Редактировать карточку рабочего места")]
        public Guid? DesktopDevice_Put([FromBody] WorkplaceDTO wp)
        {
            Guid? deviceID = Guid.Empty;
            if (wp.Workplace.DesktopReaderMaster != null)
            {
                var CFG = EasyBookConfigWorker.FromStructToString(wp.Workplace.DesktopReaderMaster, wp.Workplace.DesktopReaderSlave);
                var CFG2 = EasyBookConfigWorker.FromEASStructToString(wp.Workplace.DesktopReaderMaster.AFI, wp.Workplace.DesktopReaderMaster.AFIOFF, wp.Workplace.DesktopReaderMaster.AFION);
                // Same as Post, except the record to edit is named by wp.DeviceID from the body.
                AppDbContext.WebDesktopDeviceModify(2, wp.DeviceID, wp.Name, wp.TypeID, CFG, CFG2, wp.LibraryID, UserContext.OwnerID, ref deviceID);
            }
            return deviceID;
        }

        [HttpDelete]
        [SwaggerOperation(Summary = "Удалить рабочее место")]
        public Guid? DesktopDevice_Delete([FromBody] WorkplaceDTO wp)
        {
            Guid? deviceID = Guid.Empty;
            // Unlike Post and Put, a missing Workplace or master still reaches the stored
            // procedure, with null for both config strings. A delete therefore needs only
            // DeviceID.
            if (wp.Workplace?.DesktopReaderMaster != null)
            {
                var CFG = EasyBookConfigWorker.FromStructToString(wp.Workplace.DesktopReaderMaster, wp.Workplace.DesktopReaderSlave);
                var CFG2 = EasyBookConfigWorker.FromEASStructToString(wp.Workplace.DesktopReaderMaster.AFI, wp.Workplace.DesktopReaderMaster.AFIOFF, wp.Workplace.DesktopReaderMaster.AFION);
                AppDbContext.WebDesktopDeviceModify(0, wp.DeviceID, wp.Name, wp.TypeID, CFG, CFG2, wp.LibraryID, UserContext.OwnerID, ref deviceID);
            }
            else
                AppDbContext.WebDesktopDeviceModify(0, wp.DeviceID, wp.Name, wp.TypeID, null, null, wp.LibraryID, UserContext.OwnerID, ref deviceID);
            return deviceID;
        }

        [HttpGet]
        [Route("History")]
        [SwaggerOperation(Summary = "Получить историю активности настольных считывателей")]
        public List<AppDbContext.WebDesktopDevicesHistoryGet_Result> History_Get(Guid? libraryID, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            return AppDbContext.WebDesktopDevicesHistoryGet(libraryID, UserContext.OwnerID, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }

        [HttpGet]
        [Route("Monitoring")]
        [SwaggerOperation(Summary = "Получить список мониторинга настольных считывателей")]
        public List<AppDbContext.WebDesktopDeviceMonitoringGet_Result> Monitoring_Get(Guid? deviceID, DateTime? selectedDate)
        {
            return AppDbContext.WebDesktopDeviceMonitoringGet(deviceID, selectedDate, UserContext.OwnerID).ToList();
        }

        [HttpGet]
        [Route("Current")]
        [SwaggerOperation(Summary = "Получить параметры текущего рабочего места")]
        public List<AppDbContext.WebDesktopDeviceCurrentGet_Result> CurrentDesktopDevice_Get(Guid? deviceID)
        {
            return AppDbContext.WebDesktopDeviceCurrentGet(deviceID, UserContext.OwnerID).ToList();
        }

        [HttpGet]
        [Route("Info")]
        [SwaggerOperation(Summary = "Получить информацию о рабочем месте")]
        public List<Workplace> Info_Get(Guid? id, string name, int isOnline, int typeCFGID, string typeCFGName, int typeID, string typeName, string cfg, string cfg2, Guid? libraryID)
        {
            EasyBookConfig config;
            Workplace wp;

            // Rebuilds a row of the same shape List_Get returns, using the query parameters
            // instead of reading the device row from the database.
            AppDbContext.WebDesktopDevicesGet_Result desktopDevice = new AppDbContext.WebDesktopDevicesGet_Result 
            { ID = id, Name = name, IsOnline = isOnline, TypeCFGID = typeCFGID, TypeCFGName = typeCFGName, TypeID = typeID, TypeName = typeName, CFG = cfg, CFG2 = cfg2, LibraryID = libraryID };
            // CFG and CFG2 together are parsed into the master and slave readers. CFG alone is
            // parsed again below into the EasyBookConfig fields that hold the reader type numbers.
            wp = EasyBookConfigWorker.FromStringToClass(desktopDevice.CFG!, desktopDevice.CFG2);
            if (wp == null) 
                return new List<Workplace>(); //не сформирован cfg3-файл
            if (wp.DesktopReaderMaster == null)    
                return new List<Workplace>(); //не сформирован cfg3-файл
            config = EasyBookConfigWorker.FromStringToStruct(desktopDevice.CFG);
            // The master takes the workplace's name, replacing any name held in the parsed config.
            wp.DesktopReaderMaster.Name = desktopDevice.Name;
            List<AppDbContext.WebDesktopDevicesTypesGet_Result> types = AppDbContext.WebDesktopDevicesTypesGet().ToList();
            // Config type numbers are shifted by one to match TypeCFGID, except 0, which stays 0.
            // For example, Main_ReaderPrim_TypeID 2 matches a type row with TypeCFGID 3. The row's
            // ID must also equal the device's TypeID.
            var resultPrim = types.Where(d => d.TypeCFGID == (config.Main_ReaderPrim_TypeID == 0 ? 0 : config.Main_ReaderPrim_TypeID + 1) && d.ID == desktopDevice.TypeID).FirstOrDefault();
            // If no type row matches, the master keeps the ID and TypeCFGID it got from parsing.
            if (resultPrim != null && wp.DesktopReaderMaster != null)
            {
                wp.DesktopReaderMaster.ID = resultPrim.ID;
                wp.DesktopReaderMaster.TypeCFGID = resultPrim.TypeCFGID;
            }
            // With a secondary type number of 0, the slave's ID and TypeCFGID are left as parsed.
            if (config.Main_ReaderSec_TypeID != 0)
            {
                // Uses the same +1 shift, but this lookup does not filter on the device's TypeID,
                // so the first type row with that TypeCFGID is used.
                var resultSlave = types.Where(d => d.TypeCFGID == (config.Main_ReaderSec_TypeID == 0 ? 0 : config.Main_ReaderSec_TypeID + 1)).FirstOrDefault();
                if (resultSlave != null && wp.DesktopReaderSlave != null)
                {
                    wp.DesktopReaderSlave.ID = resultSlave.ID;
                    wp.DesktopReaderSlave.TypeCFGID = resultSlave.TypeCFGID;
                }
            }
            return new List<Workplace> { wp };
        }

        [HttpGet]
        [Route("Config")]
        [SwaggerOperation(Summary = "Получить файл конфигурации текущего рабочего места")]
        public FileContentResult DesktopDeviceConfig_Get(Guid? deviceID, string connectionString)
        {
            // exportData holds the bytes written into the single zip entry.
            var exportData = EasyBookConfigWorker.CreateConfigData(deviceID, connectionString);
            using var memoryStream = new MemoryStream();
            // leaveOpen is true so memoryStream survives the archive's disposal. The archive must
            // be disposed before ToArray, because the zip's closing directory is written at that
            // point.
            using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
            {
                var configEntry = archive.CreateEntry("easybook_rfid.cfg3", CompressionLevel.Optimal);
                using var configStream = configEntry.Open();
                configStream.Write(exportData, 0, exportData.Length);
            }
            memoryStream.Position = 0;
            // ToArray copies the whole buffer. The download contains one entry,
            // easybook_rfid.cfg3.
            return File(memoryStream.ToArray(), "application/zip", "easybook_rfid.cfg3.zip");
        }
    }
}
