/*
 * Serves HTTP GET endpoints under api/Reports that return equipment reports for gates,
 * self-service stations, desktop readers, safe keepers, smart shelves and SKUD, plus a dashboard.
 * Every action reads rows through an AppDbContext method, passing the optional library and owner
 * filters together with UserContext.LoginID, and materializes the rows with ToList. The JSON
 * actions return those lists as they are. The Excel actions pass the same lists, with a sheet name
 * and a header mapping from the ExcelDoc dictionaries, to the injected IExcelReportService, then
 * wrap the returned bytes as an .xlsx download.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models.AppDbContext;
using Service.Utils.ExcelDoc;
using Service.Utils.ExcelDoc.Dictionaries.DesktopReaders;
using Service.Utils.ExcelDoc.Dictionaries.Gates;
using Service.Utils.ExcelDoc.Dictionaries.SafeKeepers;
using Service.Utils.ExcelDoc.Dictionaries.Skud;
using Service.Utils.ExcelDoc.Dictionaries.SmartShelves;
using Service.Utils.ExcelDoc.Dictionaries.Stations;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Reports
{
    /// <summary>
    /// The Permission attribute with Role.Any sits on the class, so it covers every action below,
    /// and all routes are relative to the api/Reports prefix.
    /// </summary>
    [Permission(Role.Any)]
    [Route("api/Reports")]
    public class ReportsController : ApiController
    {
        /// <summary>
        /// Only the Excel actions use this report builder; the JSON actions read straight from
        /// AppDbContext.
        /// </summary>
        private IExcelReportService _reportService;
        /// <summary>
        /// userService is forwarded to the ApiController base, and the report service comes in
        /// through the constructor, so both must be resolvable by the container before the
        /// controller can be built.
        /// </summary>
        public ReportsController(UserService userService, IExcelReportService reportService) : base(userService)
        {
            _reportService = reportService;
        }

        /// <summary>
        /// Метод возвращает дашборд по всему оборудованию
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Dashboard")]
        [SwaggerOperation(Summary = "Получить дашборд по всему оборудованию")]
        public List<WebReportDashboardGet_Result> ReportDashboard_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // Unlike the per-device reports, the dashboard query takes no date range. ToList
            // enumerates the result here, so the returned list holds every row before the response
            // is written, and an empty sequence becomes an empty list.
            return AppDbContext.WebReportDashboardGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает отчёт по противокражным системам
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Gates")]
        [SwaggerOperation(Summary = "Получить отчёт по противокражным системам")]
        public List<WebReportGatesGet_Result> Gates_Get(DateTime? dateStart, DateTime? dateEnd, Guid? libraryID = null, Guid? ownerID = null)
        {
            // dateStart and dateEnd are nullable and have no defaults, so a request that omits
            // them binds null and passes it on unchanged. The controller does not compare the two
            // dates; whatever range handling exists happens in WebReportGatesGet.
            return AppDbContext.WebReportGatesGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает расширенный отчёт по противокражным системам
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Gates/Advanced")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по противокражным системам")]
        public List<WebReportGatesAdvancedGet_Result> GatesAdvanced_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // Advanced variants take no date range, only the library and owner filters plus the
            // login, and the same shape repeats for every device type below.
            return AppDbContext.WebReportGatesAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает отчёт по станциям самообслуживания
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Stations")]
        [SwaggerOperation(Summary = "Получить отчёт по станциям самообслуживания")]
        public List<WebReportStationsGet_Result> Stations_Get(DateTime? dateStart, DateTime? dateEnd, Guid? libraryID = null, Guid? ownerID = null)
        {
            // Same flow as Gates_Get: the optional dates and filters go straight into
            // WebReportStationsGet together with UserContext.LoginID.
            return AppDbContext.WebReportStationsGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает расширенный отчёт по станциям самообслуживания
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("Stations/Advanced")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по станциям самообслуживания")]
        public List<WebReportStationsAdvancedGet_Result> StationsAdvanced_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            return AppDbContext.WebReportStationsAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает отчёт по настольным считывателям
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("DesktopReaders")]
        [SwaggerOperation(Summary = "Получить отчёт по настольным считывателям")]
        public List<WebReportDesktopReadersGet_Result> DesktopReaders_Get(DateTime? dateStart, DateTime? dateEnd, Guid? libraryID = null, Guid? ownerID = null)
        {
            // The dated desktop-reader rows returned here are also one of the six datasets in the
            // Excel dashboard.
            return AppDbContext.WebReportDesktopReadersGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает расширенный отчёт по настольным считывателям
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("DesktopReaders/Advanced")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по настольным считывателям")]
        public List<WebReportDesktopReadersAdvancedGet_Result> DesktopReadersAdvanced_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            return AppDbContext.WebReportDesktopReadersAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает отчёт по камерам хранения и бронирования
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("SafeKeepers")]
        [SwaggerOperation(Summary = "Получить отчёт по камерам хранения и бронирования")]
        public List<WebReportSafeKeepersGet_Result> SafeKeepers_Get(DateTime? dateStart, DateTime? dateEnd, Guid? libraryID = null, Guid? ownerID = null)
        {
            // The same four filters are reused by DashboardExcel_Get for its safe keepers sheet,
            // so this JSON report and that sheet return the same rows for the same query string.
            return AppDbContext.WebReportSafeKeepersGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает расширенный отчёт по камерам хранения и бронирования
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("SafeKeepers/Advanced")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по камерам хранения и бронирования")]
        public List<WebReportSafeKeepersAdvancedGet_Result> SafeKeepersAdvanced_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            return AppDbContext.WebReportSafeKeepersAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает отчёт по умным полкам
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("SmartShelves")]
        [SwaggerOperation(Summary = "Получить отчёт по умным полкам")]
        public List<WebReportSmartShelvesGet_Result> SmartShelves_Get(DateTime? dateStart, DateTime? dateEnd, Guid? libraryID = null, Guid? ownerID = null)
        {
            // The parameter order is dateStart, dateEnd, libraryID, ownerID, then login, and it
            // matches every other dated report call in this controller.
            return AppDbContext.WebReportSmartShelvesGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает расширенный отчёт по умным полкам 
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("SmartShelves/Advanced")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по умным полкам")]
        public List<WebReportSmartShelvesAdvancedGet_Result> SmartShelvesAdvanced_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            return AppDbContext.WebReportSmartShelvesAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Метод возвращает отчёт по СКУД
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("SKUD")]
        [SwaggerOperation(Summary = "Получить отчёт по СКУД")]
        public List<WebReportSkudGet_Result> SKUD_Get(DateTime? dateStart, DateTime? dateEnd, Guid? libraryID = null, Guid? ownerID = null)
        {
            // The SKUD summary is the last of the six dated datasets the Excel dashboard combines.
            return AppDbContext.WebReportSkudGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Builds one workbook with a sheet per device type from the dated summary reports, not
        /// from WebReportDashboardGet. That is why the Excel dashboard takes dateStart and dateEnd
        /// while the JSON dashboard does not.
        /// </summary>
        [HttpGet]
        [Route("Dashboard/Excel")]
        [SwaggerOperation(Summary = "Получить сводный отчёт по всему оборудованию в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult DashboardExcel_Get(
        DateTime? dateStart,
        DateTime? dateEnd,
        Guid? libraryID = null,
        Guid? ownerID = null)
        {
            // The six queries run one after another with identical arguments, so every sheet
            // covers the same period, library, owner and login. Each result is fully materialized
            // before the workbook is built.
            var gatesData = AppDbContext.WebReportGatesGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();

            var stationsData = AppDbContext.WebReportStationsGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();

            var desktopReadersData = AppDbContext.WebReportDesktopReadersGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();

            var safeKeepersData = AppDbContext.WebReportSafeKeepersGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();

            var smartShelvesData = AppDbContext.WebReportSmartShelvesGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();

            // Adding a device type to the workbook takes one more query here and one more entry in
            // the sheets dictionary.
            var skudData = AppDbContext.WebReportSkudGet(dateStart, dateEnd, libraryID, ownerID, UserContext.LoginID).ToList();

            // Keys become sheet names and must be distinct, because a duplicate key in this
            // collection initializer throws ArgumentException when the dictionary is built. Each
            // value carries the row type separately because the data travels as a non-generic
            // IList, which List<T> implements but which does not expose T. The third item is the
            // header mapping for that row type. For example, gatesData, a
            // List<WebReportGatesGet_Result>, is paired with typeof(WebReportGatesGet_Result) and
            // GatesReportColumnHeaders.Mapping.
            var sheets = new Dictionary<string, (Type, System.Collections.IList, Dictionary<string, string>)> {
                { "Противокражные системы", (typeof(WebReportGatesGet_Result), gatesData, GatesReportColumnHeaders.Mapping) },
                { "Станции самообслуживания", (typeof(WebReportStationsGet_Result), stationsData, StationsReportColumnHeaders.Mapping) },
                { "Настольные считыватели", (typeof(WebReportDesktopReadersGet_Result), desktopReadersData, DesktopReadersReportColumnHeaders.Mapping) },
                { "Камеры хранения", (typeof(WebReportSafeKeepersGet_Result), safeKeepersData, SafeKeepersReportColumnHeaders.Mapping) },
                { "Умные полки", (typeof(WebReportSmartShelvesGet_Result), smartShelvesData, SmartShelvesReportColumnHeaders.Mapping) },
                { "СКУД", (typeof(WebReportSkudGet_Result), skudData, SkudReportColumnHeaders.Mapping) },

            };

            // The workbook comes back as a byte array, so all six datasets and the finished file
            // are held in memory at the same time during this request.
            var fileBytes = _reportService.GenerateMultiSheetExcel(sheets);

            // Passing a download name makes the FileContentResult an attachment named
            // Dashboard_Report.xlsx. Its content type is the same string as in the Produces
            // attribute.
            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "Dashboard_Report.xlsx"
            );
        }

        /// <summary>
        /// Метод возвращает расширенный отчёт по СКУД
        /// </summary>
        /// <param name="libraryID"></param>
        /// <param name="ownerID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("SKUD/Advanced")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по СКУД")]
        public List<WebReportSkudAdvancedGet_Result> SKUDAdvanced_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // The advanced SKUD query uses the same library, owner and login arguments as the
            // other advanced queries. It sits between the Excel actions but produces JSON only.
            return AppDbContext.WebReportSkudAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();
        }

        /// <summary>
        /// Each Advanced/Excel action mirrors the JSON Advanced action for the same device: same
        /// query, same arguments, but the rows are written to a single-sheet workbook instead of
        /// being serialized.
        /// </summary>
        [HttpGet]
        [Route("Gates/Advanced/Excel")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по противокражным системам в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult GatesAdvanced_Excel_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // Rows are fetched exactly as in GatesAdvanced_Get, so the spreadsheet and the JSON
            // response for the same filters hold the same records.
            var data = AppDbContext.WebReportGatesAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();

            // The sheet name matches the dashboard's gates sheet, but the header mapping is the
            // Advanced one, because advanced rows are a different result type from
            // WebReportGatesGet_Result.
            var fileBytes = _reportService.GenerateExcelFromList(
                data,
                "Противокражные системы",
                GatesAdvancedReportColumnHeaders.Mapping); 

            // The download is named Gates_Advanced.xlsx, and the content type repeats the string
            // given in Produces.
            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "Gates_Advanced.xlsx"
            );
        }

        [HttpGet]
        [Route("Stations/Advanced/Excel")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по станциям самообслуживания в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult StationsAdvanced_Excel_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // The query is identical to StationsAdvanced_Get. A request with no filters passes
            // null for both IDs and still sends the login.
            var data = AppDbContext.WebReportStationsAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();

            // The advanced stations header mapping is paired with the advanced stations rows;
            // pairing it with a mapping built for another result type would label the columns of a
            // different class.
            var fileBytes = _reportService.GenerateExcelFromList(
                data,
                "Станции самообслуживания",
                StationsAdvancedReportColumnHeaders.Mapping); 

            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "Stations_Advanced.xlsx"
            );
        }

        [HttpGet]
        [Route("DesktopReaders/Advanced/Excel")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по настольным считывателям в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult DesktopReadersAdvanced_Excel_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // This is the same read as DesktopReadersAdvanced_Get, fully materialized before
            // generation so the service receives a complete list.
            var data = AppDbContext.WebReportDesktopReadersAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();

            // This action uses the generic single-sheet path, with no Type argument, because data
            // keeps its element type here, unlike the IList values in the dashboard dictionary.
            var fileBytes = _reportService.GenerateExcelFromList(
                data,
                "Настольные считыватели",
                DesktopReadersAdvancedReportColumnHeaders.Mapping); 

            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "DesktopReaders_Advanced.xlsx"
            );
        }

        [HttpGet]
        [Route("SafeKeepers/Advanced/Excel")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по камерам хранения и бронирования в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult SafeKeepersAdvanced_Excel_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            var data = AppDbContext.WebReportSafeKeepersAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();

            // The sheet name here is longer than the dashboard's "Камеры хранения". At 30
            // characters it is just inside Excel's 31-character limit for sheet names, so
            // lengthening it risks a name the workbook format does not allow.
            var fileBytes = _reportService.GenerateExcelFromList(
                data,
                "Камеры хранения и бронирования",
                SafeKeepersAdvancedReportColumnHeaders.Mapping); 

            // The download is named SafeKeepers_Advanced.xlsx; each Advanced/Excel action sets its
            // own distinct file name.
            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "SafeKeepers_Advanced.xlsx"
            );
        }

        [HttpGet]
        [Route("SmartShelves/Advanced/Excel")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по умным полкам в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult SmartShelvesAdvanced_Excel_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            // This mirrors SmartShelvesAdvanced_Get, so a change to that query's arguments should
            // be applied here too, or the two outputs will diverge.
            var data = AppDbContext.WebReportSmartShelvesAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();

            var fileBytes = _reportService.GenerateExcelFromList(
                data,
                "Умные полки",
                SmartShelvesAdvancedReportColumnHeaders.Mapping); 

            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "SmartShelves_Advanced.xlsx"
            );
        }

        /// <summary>
        /// This is the last single-sheet export. Like the others, it takes no dates, so the
        /// advanced SKUD workbook reflects only the library, owner and login filters.
        /// </summary>
        [HttpGet]
        [Route("SKUD/Advanced/Excel")]
        [SwaggerOperation(Summary = "Получить расширенный отчёт по СКУД в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult SKUDAdvanced_Excel_Get(Guid? libraryID = null, Guid? ownerID = null)
        {
            var data = AppDbContext.WebReportSkudAdvancedGet(libraryID, ownerID, UserContext.LoginID).ToList();

            // The sheet is named with the same short label the dashboard uses for its SKUD sheet,
            // but the columns come from the advanced SKUD mapping.
            var fileBytes = _reportService.GenerateExcelFromList(
                data,
                "СКУД",
                SkudAdvancedReportColumnHeaders.Mapping); 

            // The download is named SKUD_Advanced.xlsx and uses the spreadsheet content type
            // declared in Produces.
            return File(
                fileBytes,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "SKUD_Advanced.xlsx"
            );
        }
    }
}
