using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Utils;
using Service.Utils.ExcelDoc;
using Service.Utils.ExcelDoc.Dictionaries.Stations;
using Service.Utils.ExcelDoc.Dictionaries.SmartShelves;
using System;
using Service.Models.AppDbContext;

namespace Service.Controllers.Web.SmartShelves
{
	/// <summary>
	/// Контроллер сводки умных полок
	/// </summary>
    [Permission(Role.Any)]
    [Route("api/SmartShelves")]
    public class SmartShelvesController : ApiController
	{
        private readonly IExcelReportService _reportService;

        /// <summary>
        /// The report service is used only by the Excel export action.
        /// </summary>
        public SmartShelvesController(UserService userService, IExcelReportService reportService) : base(userService)
        {
            _reportService = reportService;
        }

        /// <summary>
        /// Получить список умных полок
        /// </summary>
        /// <param name="libraryID"></param>
        /// <returns></returns>
        [HttpGet]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список умных полок")]
        public List<WebSmartShelvesGet_Result> List_Get(Guid? libraryID)
        {
            // The owner ID always comes from the user context and is never a request parameter, so
            // a caller cannot name another owner through the query string.
            return AppDbContext.WebSmartShelvesGet(libraryID, UserContext.OwnerID).ToList();
        }

        /// <summary>
        /// Редактировать карточку умной полки
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        [HttpPut]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Редактировать карточку умной полки")]
        public bool Put([FromBody] Models.StationDTO s)
        {
            // This is the same procedure and argument list as the Stations controller's Put. The
            // action returns true whenever the call does not throw, and a failure reaches the
            // client as an exception rather than false.
            AppDbContext.WebStationModify(s.ID, s.Name, s.LibraryID, UserContext.OwnerID);
            return true;
        }

        /// <summary>
        /// Получить список книг на умной полке
        /// </summary>
        /// <param name="stationID"></param>
        /// <param name="searchString"></param>
        /// <param name="rowsOnPage"></param>
        /// <param name="rowsOffset"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Books")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список книг на умной полке")]
        public List<WebSmartShelfBooksOnlineGet_Result> Books_Get(Guid? stationID, string? searchString, int? rowsOnPage, int? rowsOffset)
        {
            // Paging values pass through unchanged. A null rowsOnPage or rowsOffset goes to the
            // procedure as null, and no default is applied here.
            return AppDbContext.WebSmartShelfBooksOnlineGet(stationID, UserContext.OwnerID, searchString, rowsOnPage, rowsOffset).ToList();
        }

        /// <summary>
        /// Получить дашборд по умной полке
        /// </summary>
        /// <param name="stationID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Dashboard")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить дашборд по умной полке")]
        public List<WebSmartShelfDashboardGet_Result> Dashboard_Get(Guid? stationID)
        {
            return AppDbContext.WebSmartShelfDashboardGet(stationID, UserContext.OwnerID).ToList();
        }

        /// <summary>
        /// Получить возвраты по умной полке
        /// </summary>
        /// <param name="stationID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <param name="searchString"></param>
        /// <param name="rowsOnPage"></param>
        /// <param name="rowsOffset"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Returns")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить возвраты по умной полке")]
        public List<WebSmartShelfReturnsGet_Result> Returns_Get(Guid? stationID, DateTime? dateStart, DateTime? dateEnd, string? searchString, int? rowsOnPage, int? rowsOffset)
        {
            // Null dates are passed on as they are. No range check is done here, so a dateStart
            // after dateEnd still reaches the procedure.
            return AppDbContext.WebSmartShelfReturnsGet(stationID, UserContext.OwnerID, dateStart, dateEnd, searchString, rowsOnPage, rowsOffset).ToList();
        }

        /// <summary>
        /// Получить статистику по умной полке
        /// </summary>
        /// <param name="stationID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Stats")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить статистику по умной полке")]
        public List<WebStationStatsGet_Result> Stats_Get(Guid? stationID, DateTime? dateStart, DateTime? dateEnd)
        {
            return AppDbContext.WebStationStatsGet(stationID, UserContext.OwnerID, dateStart, dateEnd).ToList();
        }

        /// <summary>
        /// Получить статистику по умной полке в Excel
        /// </summary>
        /// <param name="stationID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet("Stats/Excel")]
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить статистику по умной полке в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult SmartShelfStats_Excel_Get(Guid? stationID, DateTime? dateStart, DateTime? dateEnd)
        {
            // This is the same query as Stats_Get, so the sheet holds the rows that endpoint
            // returns for the same arguments.
            var dataList = AppDbContext.WebStationStatsGet(stationID, UserContext.OwnerID, dateStart, dateEnd).ToList();

            // Columns come from SmartShelfStatsColumnHeaders, not from the station mapping used by
            // the Stations export.
            var fileBytes = _reportService.GenerateExcelFromList(
                dataList,
                "Статистика умной полки",
                SmartShelfStatsColumnHeaders.Mapping);

            // The content type repeats the Produces attribute, so keep the two in step. The file
            // name is fixed and does not depend on the station or the period.
            return File(fileBytes,
                        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                        "SmartShelf_Stats_Report.xlsx");
        }

        /// <summary>
        /// Получить список мониторинга по умным полкам
        /// </summary>
        /// <param name="stationID">Идентификатор умной полки</param>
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
        [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Получить список мониторинга по умным полкам")]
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
            // Argument order must match WebStationMonitoringGet: the owner goes second, and
            // filterID comes before sortDirection.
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

    }
}
