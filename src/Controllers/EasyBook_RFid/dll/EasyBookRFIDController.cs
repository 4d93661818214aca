/*
 * Gives desktop RFID readers anonymous POST routes under api.svc/easybookdll. Each action copies
 * fields from its request DTO into one AppDbContext call and returns the rows as a list, a
 * written-back ID, or a fixed true. No action catches exceptions, so a database error reaches the
 * framework's error handling instead of producing a false or empty answer. The injected
 * IIpAddressService is used only by DeviceDataAdd.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.EasyBook_RFid.dll.Models;
using Service.Core.Storage;
using Service.Helpers;
using Service.Models.AppDbContext;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.EasyBook_RFid.dll
{
    [AllowAnonymous]
    [Route("api.svc/easybookdll")]
    public class EasyBookRFIDController : ApiController
    {
        private readonly IIpAddressService _ipAddressService;
        public EasyBookRFIDController(UserService userService, IIpAddressService ipAddressService) : base(userService)
        {
            _ipAddressService = ipAddressService;
        }

        [HttpPost]
        [Route(nameof(BooksCacheAddUpdate))]
        [SwaggerOperation(Summary = "Обновить информацию о книгах во временной таблице для хранения фонда")]
        public bool BooksCacheAddUpdate([FromBody] EasyBookDllBookCacheDTO e)
        {
            AppDbContext.EasybookdllBooksCacheAddUpdate
                (
                    e.DeviceID,
                    e.RfidCode
                );
            // Answers true whenever the call returns without throwing, and no result from the
            // database is checked.
            return true;
        }

        [HttpPost]
        [Route(nameof(DeviceIsLicenseValid))]
        [SwaggerOperation(Summary = "Получить информацию лицензии настольного считывателя")]
        public List<EasybookdllDeviceIsLicenseValid_Result> DeviceIsLicenseValid([FromBody] EasyBookDllDeviceDTO e)
        {
            // ToList gathers all returned rows into the list that is serialised as the response.
            return AppDbContext.EasybookdllDeviceIsLicenseValid
                (
                    e.DeviceID
                ).ToList();
        }

        [HttpPost]
        [Route(nameof(DeviceDataAdd))]
        [SwaggerOperation(Summary = "Добавить запись мониторинга для настольного считывателя")]
        public bool DeviceDataAdd([FromBody] EasyBookDllDeviceDTO e)
        {
            AppDbContext.EasybookdllDeviceDataAdd
                (
                    e.SoftOnlineCount,
                    e.DeviceOKCount,
                    e.DeviceErrorCount,
                    e.DeviceID,
                    _ipAddressService.GetCurrentIpAddress()
                );
            return true;
        }

        [HttpPost]
        [Route("LibraryInfoGet")]
        [SwaggerOperation(Summary = "Получить информацию о библиотеке, к которой привязан данный настольный считыватель")]
        public List<EasybookdllLibraryInfoGet_Result> LibraryInfo_Get([FromBody] EasyBookDllDeviceDTO e)
        {
            return AppDbContext.EasybookdllLibraryInfoGet
                (
                    e.DeviceID
                ).ToList();
        }

        [HttpPost]
        [Route("ReaderInfoGet")]
        [SwaggerOperation(Summary = "Получить информацию о читателе")]
        public List<EasybookdllReaderInfoGet_Result> ReaderInfo_Get([FromBody] EasyBookDllReaderDTO e)
        {
            return AppDbContext.EasybookdllReaderInfoGet
                (
                    e.ID,
                    e.RfidCode,
                    e.DeviceID
                ).ToList();
        }

        [HttpPost]
        [Route(nameof(ReaderModify))]
        [SwaggerOperation(Summary = "Добавить/редактировать карточку читателя")]
        public int? ReaderModify([FromBody] EasyBookDllReaderDTO e)
        {
            // patronID starts at -1 and is passed by ref so EasybookdllReaderModify can write an
            // ID back into it.
            int? patronID = -1;
            AppDbContext.EasybookdllReaderModify
                (
                    e.OpID,
                    e.ReaderID,
                    e.Name,
                    e.AbisCode,
                    e.RfidCode,
                    e.SerialNumber,
                    e.Email,
                    e.DeviceID,
                    ref patronID
                );
            // If the call leaves null in patronID, -1 is returned, the same value as when nothing
            // is written.
            return patronID ?? -1;
        }

        [HttpPost]
        [Route(nameof(IsServerAlive))]
        [SwaggerOperation(Summary = "Проверить доступность сервера")]
        public bool IsServerAlive()
        {
            // Returns true without touching the database, so it shows only that the web host
            // answers.
            return true;
        }
    }
}
