/*
 * Serves anti-theft gate data over HTTP: gate types and lists, add and edit through one stored
 * procedure, alarm and visitor-counter series for charts, alarm history and monitoring pages, and
 * two Excel exports. Each query gets its parameters along with UserContext.OwnerID and returns the
 * stored procedure's rows as a list. The Excel endpoints run the same queries as their JSON
 * counterparts. They hand the rows, together with column header mappings, to the injected
 * IExcelReportService, which returns the workbook bytes.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Web.Gates.Models;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models;
using Service.Utils.ExcelDoc;
using Service.Utils.ExcelDoc.Dictionaries.Gates;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Gates
{
    using AppDbContext = Service.Models.AppDbContext;

    [Permission(Role.Any)]
    [Route("api/Gates")]
    public class GatesController : ApiController
    {
        /// <summary>
        /// Builds workbook bytes from row lists; only the two Excel endpoints use it.
        /// </summary>
        private readonly IExcelReportService _excel;

        public GatesController(UserService userService, IExcelReportService reportService) : base(userService)
        {
            _excel = reportService;
        }

        [HttpGet]
        [Route("Types")]
        [SwaggerOperation(Summary = "Получить типы противокражных ворот")]
        public List<AppDbContext.WebGatesTypesGet_Result> Types_Get()
        {
            return AppDbContext.WebGatesTypesGet().ToList();
        }

        [HttpGet]
        [Route("List")]
        [SwaggerOperation(Summary = "Получить список противокражных ворот")]
        public List<AppDbContext.WebGatesGet_Result> Get(Guid? libraryID)
        {
            return AppDbContext.WebGatesGet(libraryID, UserContext.OwnerID).ToList();
        }

        [HttpPost]
        [SwaggerOperation(Summary = "Добавить противокражные ворота")]
        public bool Gate_Post([FromBody] GateDTO g)
        {
            // A null first argument is used when adding; Gate_Put passes g.ID in that place. The
            // visitor counter's name and address are sent in the same call as the gate.
            AppDbContext.WebGateModify(null, g.Name, g.IpAddress, g.IpPort, g.TypeID, g.ConfigTypeID, g.LibraryID, UserContext.OwnerID, g.CounterName, g.CounterIpAddress, g.CounterIpPort);

            // Returns true whenever the call does not throw; no result from the stored procedure
            // is read.
            return true;
        }

        [HttpPut]
        [SwaggerOperation(Summary = "Редактировать карточку противокражных ворот")]
        public bool Gate_Put([FromBody] GateDTO g)
        {
            // Same argument order as Gate_Post, with the existing gate named by g.ID from the
            // body.
            AppDbContext.WebGateModify(g.ID, g.Name, g.IpAddress, g.IpPort, g.TypeID, g.ConfigTypeID, g.LibraryID, UserContext.OwnerID, g.CounterName, g.CounterIpAddress, g.CounterIpPort);

            return true;
        }

        [HttpGet]
        [Route("Alarms")]
        [SwaggerOperation(Summary = "Получить количество тревог противокражных ворот для отрисовки графика")]
        public List<AppDbContext.WebGateAlarmsGet_Result> Alarms_Get(Guid? gateID, DateTime? dateStart, DateTime? dateEnd)
        {
            return AppDbContext.WebGateAlarmsGet(gateID, UserContext.OwnerID, dateStart, dateEnd).ToList();
        }

        [HttpGet]
        [Route("Counters")]
        [SwaggerOperation(Summary = "Получить статистику счётчика посетителей противокражных ворот для отрисовки графика")]
        public List<AppDbContext.WebGateCountersGet_Result> Counters_Get(Guid? gateID, DateTime? dateStart, DateTime? dateEnd)
        {
            return AppDbContext.WebGateCountersGet(gateID, UserContext.OwnerID, dateStart, dateEnd).ToList();
        }

        [HttpGet("Report/Excel")]
        [SwaggerOperation(Summary = "Получить отчёт по тревогам и счётчику посетителей противокражных ворот в Excel (2 листа)")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult GatesChart_Excel_Get(Guid? gateID, DateTime? dateStart, DateTime? dateEnd)
        {
            // These are the same queries and arguments as Alarms_Get and Counters_Get, so the
            // workbook holds what the chart endpoints return for that gate and date range.
            var alarms = AppDbContext.WebGateAlarmsGet(gateID, UserContext.OwnerID, dateStart, dateEnd).ToList();
            var counters = AppDbContext.WebGateCountersGet(gateID, UserContext.OwnerID, dateStart, dateEnd).ToList();

            // Each key is a sheet name. The tuple gives the row type, the rows as a non-generic
            // IList, and the column header mapping, so one call yields two sheets.
            var dataSets = new Dictionary<string, (Type, System.Collections.IList, Dictionary<string, string>)>
            {
                { "Тревоги", (typeof(AppDbContext.WebGateAlarmsGet_Result), alarms, AlarmsColumnHeaders.Mapping) },
                { "Счётчик посетителей", (typeof(AppDbContext.WebGateCountersGet_Result), counters, CountersColumnHeaders.Mapping) }
            };

            var fileBytes = _excel.GenerateMultiSheetExcel(dataSets);
            
            return File(fileBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Gates_Chart_Report.xlsx");
        }

        [HttpGet]
        [Route("History")]
        [SwaggerOperation(Summary = "Получить список тревог противокражных ворот")]
        public List<AppDbContext.WebGateHistoryGet_Result> History_Get(Guid? gateID, DateTime? dateStart, DateTime? dateEnd, string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            return AppDbContext.WebGateHistoryGet(gateID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }

        [HttpGet("History/Excel")]
        [SwaggerOperation(Summary = "Получить историю тревог противокражных ворот в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult History_Excel_Get(Guid? gateID, DateTime? dateStart, DateTime? dateEnd, string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // Passes null for page size and offset instead of the query's rowsOnPage and
            // rowsOffset, so the stored procedure gets no paging from this call. Search and sort
            // values are still applied.
            var data = AppDbContext.WebGateHistoryGet(gateID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection, null, null).ToList();

            var fileBytes = _excel.GenerateExcelFromList(data, "История тревог", GateHistoryColumnHeaders.Mapping);
            
            return File(fileBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Gate_History_Report.xlsx");
        }

        [HttpGet]
        [Route("Monitoring")]
        [SwaggerOperation(Summary = "Получить список мониторинга по противокражным воротам")]
        public List<AppDbContext.WebGateMonitoringGet_Result> Monitoring_Get(Guid? gateID, DateTime? dateStart, DateTime? dateEnd, int? sortID, int? filterID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // filterID sits between sortID and sortDirection here, unlike the other paged queries
            // in this controller.
            return AppDbContext.WebGateMonitoringGet(gateID, UserContext.OwnerID, dateStart, dateEnd, sortID, filterID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }
    }
}
