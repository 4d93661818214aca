/*
 * Serves api/Vendings endpoints for mini-libraries. They list and edit stations and their
 * contents, orders and the books in them, activity history, station administrators and their
 * station links, monitoring, and three Excel exports. Each action wraps one AppDbContext
 * stored-procedure call scoped by UserContext.OwnerID, or by the login for order and order-body
 * writes. Writes pass a leading integer code: 1 on POST and on the link PUT, 2 on PUT, 0 on
 * DELETE. Procedures that produce an ID fill a ref int? preset to -1, which the action returns.
 * Excel actions fetch unpaged rows and hand them to the injected IExcelReportService with a
 * column-header mapping.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Web.SmartShelves.Models;
using Service.Controllers.Web.Safekeepers.Models;
using Service.Core.Models;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models;
using Service.Utils.ExcelDoc;
using Service.Utils.ExcelDoc.Dictionaries.Vendings;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Vendings
{
    using AppDbContext = Service.Models.AppDbContext;

    [Permission(Role.Any)]
    [Route("api/Vendings")]
    public class VendingsController : ApiController
    {
        /// <summary>
        /// Injected report builder that turns a list of result rows into workbook bytes for the
        /// Excel endpoints.
        /// </summary>
        private IExcelReportService excelReportService;

        public VendingsController(UserService userService, IExcelReportService reportService) : base(userService) => excelReportService = reportService;
        [HttpGet]
        [SwaggerOperation(Summary = "Получить список мини-библиотек")]
        public List<AppDbContext.WebVendingsGet_Result> List_Get(Guid? libraryID)
        {
            // A null libraryID is passed through as is, and the procedure decides how it filters.
            return AppDbContext.WebVendingsGet(libraryID, UserContext.OwnerID).ToList();
        }
        [HttpPut]
        [SwaggerOperation(Summary = "Редактировать карточку мини-библиотеки")]
        public bool Put([FromBody] StationDTO station)
        {
            // Only ID, Name and LibraryID of the StationDTO reach the station modify procedure,
            // together with the caller's owner.
            AppDbContext.WebStationModify(station.ID, station.Name, station.LibraryID, UserContext.OwnerID);
            return true;
        }
        [HttpGet]
        [Route("State")]
        [SwaggerOperation(Summary = "Получить информацию о содержимом мини-библиотеки")]
        public List<AppDbContext.WebVendingStateGet_Result> State_Get(Guid? stationID, string searchString, int? rowsOnPage,
            int? rowsOffset)
        {
            // Unlike the other list endpoints, this one takes no sort or filter arguments, only a
            // search string and paging.
            return AppDbContext.WebVendingStateGet(stationID, UserContext.OwnerID, searchString, rowsOnPage, rowsOffset).ToList();
        }
        [HttpGet]
        [Route("Orders")]
        [SwaggerOperation(Summary = "Получить список заказов для мини-библиотек")]
        public List<AppDbContext.WebVendingOrdersGet_Result> Orders_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd,
            string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // rowsOnPage and rowsOffset page the result; the Orders/Excel export calls the same
            // procedure without them.
            return AppDbContext.WebVendingOrdersGet(libraryID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }
        [HttpGet]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Получить информацию о заказе для мини-библиотеки")]
        public List<AppDbContext.WebSafeKeeperOrderInfoGet_Result> OrderInfo_Get(int? orderID)
        {
            // Vending orders are read with the safekeeper order procedure, so both share one
            // result shape.
            return AppDbContext.WebSafeKeeperOrderInfoGet(orderID, UserContext.OwnerID).ToList();
        }
        [HttpPost]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Добавить заказ для мини-библиотеки", Description = "CellNumber: null")]
        public int? OrderInfo_Post([FromBody] OrderDTO o)//для вендинга ремарка - одна ячейка 
        {
            // Preset to -1, so the response is -1 unless the procedure writes a new ID into it.
            int? newID = -1;
            // Code 1 adds the order. CellNumber is forced to null because a vending unit counts as
            // one cell. The seventh argument is 1 in every order call here. The acting login is
            // recorded through UserContext.LoginID rather than the owner.
            AppDbContext.WebSafeKeeperOrderModify(1, o.ID, o.Number, null, o.ReaderRFID, o.ReaderFIO, 1, o.SafeKeeperID, UserContext.LoginID, ref newID);
            return newID;
        }
        [HttpPut]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Редактировать заказ для мини-библиотеки", Description = "CellNumber: null")]
        public int? OrderInfo_Put([FromBody] OrderDTO o)
        {
            int? newID = -1;
            // Code 2 edits. The order ID travels in the body, and CellNumber is again forced to
            // null.
            AppDbContext.WebSafeKeeperOrderModify(2, o.ID, o.Number, null, o.ReaderRFID, o.ReaderFIO, 1, o.SafeKeeperID, UserContext.LoginID, ref newID);
            return newID;
        }
        [HttpDelete]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Отменить заказ для камеры мини-библиотеки")]
        public int? OrderInfo_Delete([FromBody] OrderDTO o)
        {
            int? newID = -1;
            // Code 0 cancels. Unlike add and edit, this call forwards the body's CellNumber
            // instead of null.
            AppDbContext.WebSafeKeeperOrderModify(0, o.ID, o.Number, o.CellNumber, o.ReaderRFID, o.ReaderFIO, 1, o.SafeKeeperID, UserContext.LoginID, ref newID);
            return newID;
        }
        [HttpPost]
        [Route("Orders/Body")]
        [SwaggerOperation(Summary = "Добавить книгу в заказ для мини-библиотеки")]
        public bool OrderBody_Put([FromBody] OrderBodyDTO b)
        {
            // Code 1 adds the book row to the order given by b.OrderID. The two false flags are
            // always sent fixed from this endpoint.
            AppDbContext.WebSafeKeeperOrderBodyModify(1, b.ID, b.OrderID, b.BookRfid, b.BookInfo, false, false, UserContext.LoginId);
            return true;
        }
        [HttpDelete]
        [Route("Orders/Body")]
        [SwaggerOperation(Summary = "Удалить книгу из заказа для мини-библиотеки")]
        public bool OrderBody_Delete([FromBody] OrderBodyDTO b)
        {
            // Code 0 removes the book row; the same fixed false flags are sent.
            AppDbContext.WebSafeKeeperOrderBodyModify(0, b.ID, b.OrderID, b.BookRfid, b.BookInfo, false, false, UserContext.LoginId);
            return true;
        }
        [HttpPost]
        [Route("Orders/Body/IsProcessed")]
        [SwaggerOperation(Summary = "Установить книге в заказе статус IsProcessed")]
        public bool BookProcessed_Post(string bookRfid, int? orderID)
        {
            // The book RFID and order ID come from the query string rather than a body, and the
            // update is scoped by owner.
            AppDbContext.WebVendingOrderBookProcessedSet(bookRfid, orderID, UserContext.OwnerID);
            return true;
        }
        [HttpGet]
        [Route("History")]
        [SwaggerOperation(Summary = "Получить историю активности для мини-библиотек")]
        public List<AppDbContext.WebVendingsHistoryGet_Result> History_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd,
            string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // Same argument layout as Orders_Get; the History/Excel export reuses this procedure
            // unpaged.
            return AppDbContext.WebVendingsHistoryGet(libraryID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }
        [HttpGet("Stats/Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        [SwaggerOperation(Summary = "Получить статистику по мини-библиотеке в Excel")]
        public FileContentResult Stats_Excel_Get(Guid? stationID, DateTime? dateStart, DateTime? dateEnd)
        {
            // Station statistics are fetched for the whole date range with no paging, and null
            // dates are passed through to the procedure.
            var data = AppDbContext.WebStationStatsGet(stationID, UserContext.OwnerID, dateStart, dateEnd).ToList();

            // The mapping names the columns, and the string names the sheet.
            var excelFile = excelReportService.GenerateExcelFromList(data, "Статистика станции", VendingStatsColumnHeaders.Mapping);

            // The bytes are returned as a download with a fixed file name.
            return File(excelFile, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Vending_Stats_Report.xlsx");
        }
        [HttpGet("Orders/Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        [SwaggerOperation(Summary = "Получить список заказов для мини-библиотек в Excel")]
        public FileContentResult VendingOrders_Excel_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd,
            string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // The paging parameters are accepted but nulls are passed instead. The export
            // therefore holds every row matching the same filters and sort as Orders_Get, not just
            // one page.
            var data = AppDbContext.WebVendingOrdersGet(libraryID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection, null, null).ToList();

            // The mapping is specific to the orders result type; it must follow any change to that
            // procedure's columns.
            var excelFile = excelReportService.GenerateExcelFromList(data, "Заказы мини-библиотек", VendingOrdersGetColumnHeaders.Mapping);

            return File(excelFile, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Vending_Orders_Report.xlsx");
        }
        [HttpGet("History/Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        [SwaggerOperation(Summary = "Получить историю активности для мини-библиотек в Excel")]
        public FileContentResult VendingsHistory_Excel_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd,
            string searchString, int? sortID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // As in the orders export, paging is replaced by nulls, so all matching history rows
            // are written.
            var data = AppDbContext.WebVendingsHistoryGet(libraryID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection, null, null).ToList();

            var excelFile = excelReportService.GenerateExcelFromList(data, "История мини-библиотек", VendingsHistoryGetColumnHeaders.Mapping);

            return File(excelFile, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Vendings_History_Report.xlsx");
        }
        [HttpGet]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Получить список администраторов для мини-библиотек")]
        public List<AppDbContext.WebSafeKeeperMastersGet_Result> Masters_Get(string searchString, int? sortID, int? filterID,
            int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // Administrators use the safekeeper administrator procedure. Here filterID precedes
            // sortDirection, matching this action's parameter order.
            return AppDbContext.WebSafeKeeperMastersGet(UserContext.OwnerID, searchString, sortID, filterID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }
        [HttpPost]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Добавить администратора мини-библиотек")]
        public int? Master_Post([FromBody] SafeKeeperAdministratorDTO a)
        {
            int? newid = -1;
            // Code 1 adds an administrator; newid returns the procedure's value, or -1 if it
            // writes none.
            AppDbContext.WebSafeKeeperMasterModify(1, a.ID, a.Rfid, a.FirstName, a.SecondName, a.LastName, UserContext.OwnerID, ref newid);
            return newid;
        }
        [HttpPut]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Редактировать карточку администратора мини-библиотек")]
        public int? Master_Put([FromBody] SafeKeeperAdministratorDTO a)
        {
            int? newid = -1;
            // Code 2 edits the card identified by a.ID, with the same -1 default.
            AppDbContext.WebSafeKeeperMasterModify(2, a.ID, a.Rfid, a.FirstName, a.SecondName, a.LastName, UserContext.OwnerID, ref newid);
            return newid;
        }
        [HttpDelete]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Удалить карточку администратора мини-библиотек")]
        public int? Master_Delete([FromBody] SafeKeeperAdministratorDTO a)
        {
            int? newid = -1;
            // Code 0 deletes. The full DTO is still sent, and the response is whatever newid holds
            // afterward.
            AppDbContext.WebSafeKeeperMasterModify(0, a.ID, a.Rfid, a.FirstName, a.SecondName, a.LastName, UserContext.OwnerID, ref newid);
            return newid;
        }
        [HttpGet]
        [Route("Administrators/Info")]
        [SwaggerOperation(Summary = "Получить список мини-библиотек, привязанных к администратору")]
        public List<AppDbContext.WebVendingsByMasterIdGet_Result> MasterInfo_Get(int? administratorID)
        {
            // The owner comes first and the administrator second, the reverse of the action's
            // single parameter plus context.
            return AppDbContext.WebVendingsByMasterIdGet(UserContext.OwnerID, administratorID).ToList();
        }
        [HttpPut]
        [Route("Administrators/Info")]
        [SwaggerOperation(Summary = "Редактировать привязку мини-библиотек к администратору")]
        public bool MasterInfo_Put([FromBody] SafekeeperAndAdministratorDTO s)
        {
            // Code 1 creates or updates the link between one safekeeper and one administrator; the
            // action always returns true on PUT.
            AppDbContext.WebSafeKeeperByMasterModify(1, s.SafekeeperID, s.AdministratorID, UserContext.OwnerID);
            return true;
        }
        [HttpDelete]
        [Route("Administrators/Info")]
        [SwaggerOperation(Summary = "Редактировать привязку мини-библиотек к администратору")]
        public bool MasterInfo_Delete([FromBody] SafekeeperAndAdministratorDTO s)
        {
            // Code 0 removes that link for the same pair.
            AppDbContext.WebSafeKeeperByMasterModify(0, s.SafekeeperID, s.AdministratorID, UserContext.OwnerID);
            return true;
        }
        [HttpGet]
        [Route("Monitoring")]
        [SwaggerOperation(Summary = "Получить список мониторинга по мини-библиотекам")]
        public List<AppDbContext.WebStationMonitoringGet_Result> Monitoring_Get(Guid? stationID, DateTime? dateStart,
            DateTime? dateEnd, string searchString, int? sortID, int? filterID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // Monitoring passes filterID between sortID and sortDirection, and the date range
            // bounds the rows before paging.
            return AppDbContext.WebStationMonitoringGet(stationID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, filterID, sortDirection,
                rowsOnPage, rowsOffset).ToList();
        }
    }
}
