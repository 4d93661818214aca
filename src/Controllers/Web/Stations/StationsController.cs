/*
 * HTTP API for self-service stations, their statistics, history, monitoring and display banners.
 * Nearly every action forwards its query arguments to one AppDbContext procedure wrapper, adds the
 * caller's OwnerID from UserContext, and returns the rows as a list. The Excel actions run the
 * same queries and pass the rows, a sheet title and a column mapping to IExcelReportService, then
 * return the bytes as an .xlsx download. Banner create, edit and delete share a single modify
 * procedure told apart by an integer operation code. Station–banner linking uses one attach
 * procedure with a boolean flag.
 */
using Microsoft.AspNetCore.Mvc;
using Npgsql;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models.AppDbContext;
using Service.Controllers.Web.Stations.Models;
using Service.Utils.ExcelDoc;
using Service.Utils.ExcelDoc.Dictionaries.Stations;

namespace Service.Controllers.Web.Stations
{
    /// <summary>
    /// Both attributes apply to every action below, so each route starts with api/Stations and
    /// passes the same permission check.
    /// </summary>
    [Permission(Role.Any)]
	[Route("api/Stations")]
	public class StationsController : ApiController
	{
        /// <summary>
        /// Used only by the two Excel export actions.
        /// </summary>
        private readonly IExcelReportService _reportService;

        /// <summary>
        /// The user service goes to the ApiController base and is not kept here.
        /// </summary>
        public StationsController(UserService userService, IExcelReportService reportService) : base(userService)
        {
            _reportService = reportService;
        }

        /// <summary>
        /// Получить типы станций самообслуживания
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("Types")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить типы станций самообслуживания")]
        public List<WebStationsTypesGet_Result> Types_Get()
        {
            // This is the one station query that takes no OwnerID, so the type list does not
            // depend on the caller.
            return AppDbContext.WebStationsTypesGet().ToList();
        }

        /// <summary>
        /// Получить список станций самообслуживания
        /// </summary>
        /// <param name="libraryID"></param>
        /// <returns></returns>
        [HttpGet]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список станций самообслуживания")]
        public List<WebStationsGet_Result> Get(Guid? libraryID)
        {
            // A null libraryID is forwarded as is, and the procedure decides what it selects.
            return AppDbContext.WebStationsGet(libraryID, UserContext.OwnerID).ToList();
        }

        /// <summary>
        /// Редактировать карточку станции самообслуживания
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        [HttpPut]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Редактировать карточку станции самообслуживания")]
        public bool Put([FromBody] SmartShelves.Models.StationDTO s)
        {
            // Shares both the DTO and the WebStationModify procedure with
            // SmartShelvesController.Put. None of the nullable fields are checked before the call.
            AppDbContext.WebStationModify(s.ID, s.Name, s.LibraryID, UserContext.OwnerID);
            // Returns true whenever the call comes back, so the caller only sees a failure if the
            // call throws.
            return true;
        }

        /// <summary>
        /// Получить статистику по станции самообслуживания
        /// </summary>
        /// <param name="stationID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Stats")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить статистику по станции самообслуживания")]
        public List<WebStationStatsGet_Result> Stats_Get(Guid? stationID, DateTime? dateStart, DateTime? dateEnd)
        {
            // Same procedure and arguments as Stats_Excel_Get, so the JSON result and the
            // spreadsheet match for equal inputs.
            return AppDbContext.WebStationStatsGet(stationID, UserContext.OwnerID, dateStart, dateEnd).ToList();
        }

        /// <summary>
        /// Получить историю операций по станциям самообслуживания
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <param name="searchString"></param>
        /// <param name="sortID"></param>
        /// <param name="sortDirection"></param>
        /// <param name="rowsOnPage"></param>
        /// <param name="rowsOffset"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("History")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить историю операций по станциям самообслуживания")]
        public List<WebStationsHistoryGet_Result> History_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd, string? searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // OwnerID is placed second, between libraryID and the date range. Sorting and paging
            // values go through unchanged, so the procedure applies them.
            return AppDbContext.WebStationsHistoryGet(
                    libraryID,
                    UserContext.OwnerID,
                    dateStart,
                    dateEnd,
                    searchString,
                    sortID,
                    sortDirection,
                    rowsOnPage,
                    rowsOffset
                ).ToList();
        }

        /// <summary>
        /// Получить статистику по станции самообслуживания в Excel
        /// </summary>
        /// <param name="stationID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet("Stats/Excel")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить статистику по станции самообслуживания в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult Stats_Excel_Get(Guid? stationID, DateTime? dateStart, DateTime? dateEnd)
        {
            // Same query as Stats_Get. All rows it returns become spreadsheet rows.
            var dataList = AppDbContext.WebStationStatsGet(stationID, UserContext.OwnerID, dateStart, dateEnd).ToList();

            // SmartShelvesController calls the same WebStationStatsGet procedure but with
            // SmartShelfStatsColumnHeaders.Mapping and its own title. Changing the columns of this
            // result type affects both mappings.
            var fileBytes = _reportService.GenerateExcelFromList(
                dataList,
                "Статистика станции",
                StationStatsColumnHeaders.Mapping);

            // The content type matches the Produces attribute, and the download name is fixed
            // whatever the station or dates.
            return File(fileBytes,
                        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                        "Station_Stats_Report.xlsx");
        }

        /// <summary>
        /// Получить историю операций по станциям самообслуживания в Excel
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <param name="searchString"></param>
        /// <param name="sortID"></param>
        /// <param name="sortDirection"></param>
        /// <param name="rowsOnPage"></param>
        /// <param name="rowsOffset"></param>
        /// <returns></returns>
        [HttpGet("History/Excel")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить историю операций по станциям самообслуживания в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult StationsHistory_Excel_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd, string? searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // Unlike History_Get, this passes null for both paging arguments instead of rowsOnPage
            // and rowsOffset. Filters and sorting are still applied.
            var dataList = AppDbContext.WebStationsHistoryGet(
                    libraryID,
                    UserContext.OwnerID,
                    dateStart,
                    dateEnd,
                    searchString,
                    sortID,
                    sortDirection,
                    null,
                    null
                ).ToList();

            // The header mapping is StationsHistoryColumnHeaders, which must match the columns of
            // WebStationsHistoryGet_Result.
            var fileBytes = _reportService.GenerateExcelFromList(
                dataList,
                "История операций станций",
                StationsHistoryColumnHeaders.Mapping);

            return File(fileBytes,
                        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                        "Stations_History_Report.xlsx");
        }

        /// <summary>
        /// Получить список баннеров
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("Banners")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список баннеров")]
        public List<WebStationBannersGet_Result> Banners_Get()
        {
            // The banner list is scoped by OwnerID alone, with no library or station filter.
            return AppDbContext.WebStationBannersGet(UserContext.OwnerID).ToList();
        }

        /// <summary>
        /// Получить список станций по баннеру
        /// </summary>
        /// <param name="bannerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Banners/Stations")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список станций по баннеру")]
        public List<WebStationsByBannerIdGet_Result> BannerStations_Get(int? bannerID)
        {
            // Banners are keyed by an int, while stations are keyed by a Guid.
            return AppDbContext.WebStationsByBannerIdGet(bannerID, UserContext.OwnerID).ToList();
        }

        /// <summary>
        /// Добавить карточку баннера
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("Banners")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Добавить карточку баннера")]
        public int? Banners_Post([FromBody] BannerDTO b)
        {
            // id starts at -1 and is handed to the procedure by ref. Whatever value it holds after
            // the call is returned, so -1 comes back if nothing is written to it.
            int? id = -1;
            // Operation code 1 selects create. b.ID is still forwarded, deletion is fixed to
            // false, and the author is UserContext.LoginId rather than OwnerID.
            AppDbContext.WebStationBannerModify(b.ID, b.Name, b.PeriodFrom, b.PeriodTo, b.Interval, b.Image, false, b.IsEnabled, UserContext.LoginId, 1, ref id);

            return id;
        }

        /// <summary>
        /// Редактировать карточку баннера
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("Banners")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Редактировать карточку баннера")]
        public int? Banners_Put([FromBody] BannerDTO b)
        {
            // Same -1 seed and ref hand-off as Banners_Post, so the procedure's value is returned.
            int? id = -1;
            // Identical to the create call except for operation code 2, so the procedure alone
            // decides between insert and update.
            AppDbContext.WebStationBannerModify(b.ID, b.Name, b.PeriodFrom, b.PeriodTo, b.Interval, b.Image, false, b.IsEnabled, UserContext.LoginId, 2, ref id);

            return id;
        }

        /// <summary>
        /// Удалить карточку баннера
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        [HttpDelete]
        [Route("Banners")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Удалить карточку баннера")]
        public int? Banners_Delete([FromBody] BannerDTO b)
        {
            // The delete reads the whole banner from the request body, not just the ID.
            int? id = -1;
            // Deletion is signalled only by operation code 0, because the delete flag is still
            // passed as false and every other field is forwarded as in an edit.
            AppDbContext.WebStationBannerModify(b.ID, b.Name, b.PeriodFrom, b.PeriodTo, b.Interval, b.Image, false, b.IsEnabled, UserContext.LoginId, 0, ref id);

            return id;
        }

        /// <summary>
        /// Привязать станцию к баннеру
        /// </summary>
        /// <param name="bannerID"></param>
        /// <param name="stationID"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("Banners/Station")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Привязать станцию к баннеру")]
        public bool BannersStation_Post(int? bannerID, Guid? stationID)
        {
            // Passing true attaches the station to the banner. The detach action calls the same
            // procedure with false.
            AppDbContext.WebStationToBannerAttach(bannerID, stationID, UserContext.OwnerID, true);

            // Like the other bool actions, this returns true once the procedure call returns.
            return true;
        }

        /// <summary>
        /// Отвязать станцию от баннера
        /// </summary>
        /// <param name="bannerID"></param>
        /// <param name="stationID"></param>
        /// <returns></returns>
        [HttpDelete]
        [Route("Banners/Station")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Отвязать станцию от баннера")]
        public bool BannersStation_Delete(int? bannerID, Guid? stationID)
        {
            // Passing false detaches the link. Both IDs and OwnerID are passed in the same order
            // as when attaching.
            AppDbContext.WebStationToBannerAttach(bannerID, stationID, UserContext.OwnerID, false);

            // Always true after the call returns, with no check whether a link existed.
            return true;
        }
        /// <summary>
        /// Получить список мониторинга по станциям самообслуживания
        /// </summary>
        /// <param name="stationID">Идентификатор станции</param>
        /// <param name="dateStart">Дата начала периода</param>
        /// <param name="dateEnd">Дата конца периода</param>
        /// <param name="searchString">Строка поиска</param>
        /// <param name="sortID">Индетификатор колонки по которой сортируем</param>
        /// <param name="filterID">Индетификатор тип ошибки для фильтрации</param>
        /// <param name="sortDirection">Направление сортировки</param>
        /// <param name="rowsOnPage">Кол-во записей на странице</param>
        /// <param name="rowsOffset">Сдвиг</param>
        /// <returns></returns>
        [HttpGet]
        [Route("Monitoring")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список мониторинга по станциям самообслуживания")]
        public List<WebStationMonitoringGet_Result> Monitoring_Get(
            Guid? stationID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string? searchString,
            int? sortID,
            int? filterID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset
            )
        {
            // Same procedure, argument order and paging as SmartShelvesController.Monitoring_Get,
            // so stations and smart shelves share one monitoring query. filterID goes between
            // sortID and sortDirection.
            return AppDbContext.WebStationMonitoringGet(
                 stationID,
                 UserContext.OwnerID,
                 dateStart,
                 dateEnd,
                 searchString,
                 sortID,
                 filterID,
                 sortDirection,
                 rowsOnPage,
                 rowsOffset
             ).ToList();
        }
        /// <summary>
        /// Получить список мониторинга по станции самообслуживания
        /// </summary>
        /// <param name="stationID">Идентификатор станции</param>
        /// <param name="date">Дата мониторинга</param>
        /// <returns></returns>
        [HttpGet]
        [Route("Monitoring/Alive")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список мониторинга по станции самообслуживания")]
        public List<WebStationAliveMonitoringGet_Result> MonitoringAlive_Get(
            Guid? stationID,
            DateTime? date
            )
        {
            // Here OwnerID comes first and stationID second, the reverse of the other station
            // queries, so keep this order when editing the call.
            return AppDbContext.WebStationAliveMonitoringGet(
                 UserContext.OwnerID,
                 stationID,
                 date
            ).ToList();
        }
    }
}
