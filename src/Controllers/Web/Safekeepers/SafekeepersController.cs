/*
 * Exposes HTTP endpoints for storage and booking lockers: lookup lists, locker cards, locker
 * contents, orders and the books in them, reader and administrator history, administrators and
 * their locker bindings, and monitoring. Each action passes its request values straight to one
 * AppDbContext method, adds the current user's UserContext.OwnerID or UserContext.LoginId, and
 * returns the rows as a list. Modify calls take a leading mode number. Add routes pass 1 and
 * delete or cancel routes pass 0. The order and administrator edit routes pass 2, while the
 * locker-to-administrator binding PUT passes 1. The three Excel actions rerun a list query without
 * paging and hand the rows to the injected report service. Apart from that service, the actions
 * share no state and can be called in any order.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Web.Safekeepers.Models;
using Service.Core.Permission;
using Service.Models.AppDbContext;
using Service.Utils.ExcelDoc;
using Service.Utils.ExcelDoc.Dictionaries.SafeKeepers;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Safekeepers
{
    /// <summary>
    /// The Permission attribute with Role.Any sits on the class, so it applies to every action
    /// below; no action sets its own.
    /// </summary>
    [Permission(Role.Any)]
    [Route("api/SafeKeepers")]
    public class SafekeepersController(
        Core.Storage.UserService userService,
        IExcelReportService reportService
    ) : ApiController(userService)
    {
        /// <summary>
        /// Holds the injected report service. Only the three Excel export actions use it.
        /// </summary>
        private readonly IExcelReportService excelService = reportService;

        [HttpGet]
        [Route("Types")]
        [SwaggerOperation(Summary = "Получить типы камер хранения и бронирования")]
        public List<WebSafeKeepersTypesGet_Result> Types_Get()
        {
            // ToList runs the query and collects the rows before the action returns, so all
            // database work completes inside the request. The same pattern is used by every list
            // action here.
            return AppDbContext.WebSafeKeepersTypesGet().ToList();
        }

        [HttpGet]
        [Route("Types/Orders")]
        [SwaggerOperation(Summary = "Получить состояния заказов на камеры хранения и бронирования")]
        public List<WebSafeKeepersOrdersStatesGet_Result> OrdersStates_Get()
        {
            return AppDbContext.WebSafeKeepersOrdersStatesGet().ToList();
        }

        [HttpGet]
        [SwaggerOperation(Summary = "Получить список камер хранения и бронирования")]
        public List<WebSafeKeepersGet_Result> List_Get(Guid? libraryID)
        {
            // A null libraryID is passed through unchanged, so how a missing library is treated
            // depends on the database call. OwnerID always comes from the current user rather than
            // from the request.
            return AppDbContext.WebSafeKeepersGet(libraryID, UserContext.OwnerID).ToList();

        }

        [HttpPut]
        [SwaggerOperation(Summary = "Редактировать карточку камеры хранения и бронирования")]
        public bool Info_Put([FromBody] SafeKeeperDTO s)
        {
            // Unlike the other modify calls, this one takes no mode number, so this route only
            // edits. It returns true once the call completes; a failure inside the call surfaces
            // as an exception, not as false.
            AppDbContext.WebStationModify(s.ID, s.Name, s.LibraryID, UserContext.OwnerID);
            return true;
        }

        [HttpGet]
        [Route("Info")]
        [SwaggerOperation(Summary = "Получить информацию о содержимом ячеек определённой камеры хранения и бронирования")]
        public List<WebSafeKeeperInfoGet_Result> Info_Get(Guid? safekeeperID)
        {
            // The nullable locker id is forwarded as-is, together with the caller's OwnerID.
            return AppDbContext.WebSafeKeeperInfoGet(safekeeperID, UserContext.OwnerID).ToList();
        }

        [HttpGet]
        [Route("Orders")]
        [SwaggerOperation(Summary = "Получить список заказов для камер бронирования")]
        public List<WebSafeKeepersOrdersGet_Result> Orders_Get(
            Guid? libraryID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string searchString,
            int? sortID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
        {
            // Argument order here is libraryID, then OwnerID. The history queries below take
            // OwnerID first, so keep the order exact when editing these calls. Paging values go
            // straight to the database call.
            return AppDbContext.WebSafeKeepersOrdersGet(
                libraryID,
                UserContext.OwnerID,
                dateStart,
                dateEnd,
                searchString,
                sortID,
                sortDirection,
                rowsOnPage,
                rowsOffset).ToList();
        }

        [HttpGet("Orders/Excel")]
        [SwaggerOperation(Summary = "Получить список заказов для камер бронирования в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult Orders_Excel_Get(
            Guid? libraryID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string searchString,
            int? sortID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
        {
            // Runs the same query as Orders_Get, but passes null for page size and offset. As a
            // result, the request's rowsOnPage and rowsOffset are accepted and have no effect on
            // the export.
            List<WebSafeKeepersOrdersGet_Result> data = AppDbContext.WebSafeKeepersOrdersGet(
                libraryID,
                UserContext.OwnerID,
                dateStart,
                dateEnd,
                searchString,
                sortID,
                sortDirection,
                null,
                null).ToList();

            // The column header mapping controls which result fields become columns and how they
            // are titled. The second argument is the sheet title.
            byte[] content = excelService.GenerateExcelFromList(data, "Заказы камер хранения", SafeKeepersOrdersColumnHeaders.Mapping);

            // The content type matches the Produces attribute above. The download name is fixed,
            // so every export gets the same file name.
            return File(
                content,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "SafeKeepers_Orders_Report.xlsx");
        }

        [HttpGet]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Получить информацию о заказе для камеры бронирования")]
        public List<WebSafeKeeperOrderInfoGet_Result> OrderInfo_Get(int? orderID)
        {
            // The result is returned as a list even though it is looked up by a single order id.
            return AppDbContext.WebSafeKeeperOrderInfoGet(orderID, UserContext.OwnerID).ToList();
        }

        [HttpPost]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Добавить заказ для камеры бронирования")]
        public int? OrderInfo_Post(
            [FromBody] OrderDTO o
        )
        {
            // The result is seeded with -1 and passed by ref, so the database call can overwrite
            // it. If the call leaves it untouched, the client receives -1.
            int? result = -1;
            // Mode 1 adds an order. The state argument is fixed at 1, so o.StateID from the body
            // is ignored and every new order starts in state 1. The operator is identified by
            // LoginId, not OwnerID.
            AppDbContext.WebSafeKeeperOrderModify(1, o.ID, o.Number, o.CellNumber, o.ReaderRFID, o.ReaderFIO, 1, o.SafeKeeperID, UserContext.LoginId, ref result);
            return result;
        }

        [HttpPut]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Редактировать заказ для камеры бронирования")]
        public int? OrderInfo_Put(
            [FromBody] OrderDTO o
        )
        {
            int? result = -1;
            // Mode 2 edits an order. Unlike the add route, it forwards the client's StateID, so
            // this is the route that changes an order's state.
            AppDbContext.WebSafeKeeperOrderModify(2, o.ID, o.Number, o.CellNumber, o.ReaderRFID, o.ReaderFIO, o.StateID, o.SafeKeeperID, UserContext.LoginId, ref result);
            return result;
        }

        [HttpDelete]
        [Route("Orders/Info")]
        [SwaggerOperation(Summary = "Отменить заказ для камеры бронирования")]
        public int? OrderInfo_Delete(
            [FromBody] OrderDTO o
        )
        {
            int? result = -1;
            // Mode 0 cancels the order. The whole OrderDTO is read from the DELETE request body,
            // so clients must send a body with this verb.
            AppDbContext.WebSafeKeeperOrderModify(0, o.ID, o.Number, o.CellNumber, o.ReaderRFID, o.ReaderFIO, o.StateID, o.SafeKeeperID, UserContext.LoginId, ref result);
            return result;
        }


        [HttpGet]
        [Route("Orders/Body")]
        [SwaggerOperation(Summary = "Получить список книг в заказе")]
        public List<WebSafeKeeperOrderBodyGet_Result> OrderBody_Get(int? orderID)
        {
            // Books are listed per order id and scoped by OwnerID.
            return AppDbContext.WebSafeKeeperOrderBodyGet(orderID, UserContext.OwnerID).ToList();
        }

        [HttpPost]
        [Route("Orders/Body")]
        [SwaggerOperation(Summary = "Добавить книгу в заказ для камеры бронирования")]
        public bool OrderBody_Put(
            [FromBody] OrderBodyDTO b
        )
        {
            // Mode 1 adds a book line. The two boolean arguments are always false from this route.
            // The action reports true regardless of what the call did, unless it throws.
            AppDbContext.WebSafeKeeperOrderBodyModify(1, b.ID, b.OrderID, b.BookRfid, b.BookInfo, false, false, UserContext.LoginId);
            return true;
        }

        [HttpDelete]
        [Route("Orders/Body")]
        [SwaggerOperation(Summary = "Удалить книгу из заказа для камеры бронирования")]
        public bool OrderBody_Delete(
            [FromBody] OrderBodyDTO b
        )
        {
            // Mode 0 removes the book line. The same fixed false flags are passed as when adding.
            AppDbContext.WebSafeKeeperOrderBodyModify(0, b.ID, b.OrderID, b.BookRfid, b.BookInfo, false, false, UserContext.LoginId);
            return true;
        }

        [HttpPost]
        [Route("Orders/Body/IsProcessed")]
        [SwaggerOperation(Summary = "Установить книге в заказе статус IsProcessed")]
        public bool BookProcessed_Post(
            string bookRfid,
            int? orderID)
        {
            // Both values come from the query string, not the body. This call is scoped by
            // OwnerID, while the order body modifications use LoginId.
            AppDbContext.WebSafeKeeperOrderBookProcessedSet(bookRfid, orderID, UserContext.OwnerID);
            return true;
        }



        [HttpGet]
        [Route("History/User")]
        [SwaggerOperation(Summary = "Получить историю активности читателей для камер хранения и бронирования")]
        public List<WebSafeKeeperUserHistoryGet_Result> UserHistory_Get(
            Guid? libraryID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string searchString,
            int? sortID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
        {
            // OwnerID comes first and libraryID second here, the reverse of the orders query.
            return AppDbContext.WebSafeKeeperUserHistoryGet(
                UserContext.OwnerID,
                libraryID,
                dateStart,
                dateEnd,
                searchString,
                sortID,
                sortDirection,
                rowsOnPage,
                rowsOffset).ToList();
        }

        [HttpGet]
        [Route("History/Admin")]
        [SwaggerOperation(Summary = "Получить историю активности администраторов для камер хранения и бронирования")]
        public List<WebSafeKeeperAdminHistoryGet_Result> AdminHistory_Get(
            Guid? libraryID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string searchString,
            int? sortID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
            {
            // This call uses the same argument order and paging pass-through as the reader history
            // call.
            return AppDbContext.WebSafeKeeperAdminHistoryGet(
                UserContext.OwnerID,
                libraryID,
                dateStart,
                dateEnd,
                searchString,
                sortID,
                sortDirection,
                rowsOnPage,
                rowsOffset).ToList();
        }


        [HttpGet("History/User/Excel")]
        [SwaggerOperation(Summary = "Получить историю активности читателей для камер хранения и бронирования в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult UserHistory_Excel_Get(
            Guid? libraryID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string searchString,
            int? sortID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
        {
            // Paging is replaced with null, so the export covers the whole filtered result rather
            // than one page.
            List<WebSafeKeeperUserHistoryGet_Result> data = AppDbContext.WebSafeKeeperUserHistoryGet(
                UserContext.OwnerID,
                libraryID,
                dateStart,
                dateEnd,
                searchString,
                sortID,
                sortDirection,
                null,
                null).ToList();

            // The reader history mapping sets this sheet's columns. Sheet and file names differ
            // from the admin export below.
            byte[] content = excelService.GenerateExcelFromList(data, "История читателей", SafeKeeperUserHistoryColumnHeaders.Mapping);

            return File(
                content,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "SafeKeeper_User_History_Report.xlsx");
        }

        [HttpGet("History/Admin/Excel")]
        [SwaggerOperation(Summary = "Получить историю активности администраторов для камер хранения и бронирования в Excel")]
        [Produces("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        public FileContentResult AdminHistory_Excel_Get(
            Guid? libraryID,
            DateTime? dateStart,
            DateTime? dateEnd,
            string searchString,
            int? sortID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
        {
            // This is the admin history counterpart of the reader export, again with page size and
            // offset forced to null.
            List<WebSafeKeeperAdminHistoryGet_Result> data = AppDbContext.WebSafeKeeperAdminHistoryGet(
                UserContext.OwnerID,
                libraryID,
                dateStart,
                dateEnd,
                searchString,
                sortID,
                sortDirection,
                null,
                null).ToList();

            // This export uses the admin history header mapping, so columns differ from the reader
            // export.
            byte[] content = excelService.GenerateExcelFromList(data, "История администраторов", SafeKeeperAdminHistoryColumnHeaders.Mapping);

            return File(
                content,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                "SafeKeeper_Admin_History_Report.xlsx");
        }



        [HttpGet]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Получить список администраторов для камер хранения и бронирования")]
        public List<WebSafeKeeperMastersGet_Result> Masters_Get(
            string searchString,
            int? sortID,
            int? filterID,
            int? sortDirection,
            int? rowsOnPage,
            int? rowsOffset)
        {
            // filterID sits between sortID and sortDirection in both the action signature and the
            // database call. Keep that position if parameters change.
            return AppDbContext.WebSafeKeeperMastersGet(
                UserContext.OwnerID,
                searchString,
                sortID,
                filterID,
                sortDirection,
                rowsOnPage,
                rowsOffset).ToList();
        }

        [HttpPost]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Добавить администратора камер бронирования")]
        public int? Master_Post(
            [FromBody] SafeKeeperAdministratorDTO a
        )
        {
            // The result starts at -1 and is returned unchanged if the database call does not set
            // it.
            int? result = -1;
            // Mode 1 adds an administrator. Name parts are passed as FirstName, SecondName,
            // LastName, which is not the DTO's declaration order. This call is scoped by OwnerID
            // rather than LoginId.
            AppDbContext.WebSafeKeeperMasterModify(1, a.ID, a.Rfid, a.FirstName, a.SecondName, a.LastName, UserContext.OwnerID, ref result);
            return result;
        }

        [HttpPut]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Редактировать карточку администратора камер бронирования")]
        public int? Master_Put(
            [FromBody] SafeKeeperAdministratorDTO a
        )
        {
            int? result = -1;
            // Mode 2 edits the administrator card, with the same argument layout as the add call.
            AppDbContext.WebSafeKeeperMasterModify(2, a.ID, a.Rfid, a.FirstName, a.SecondName, a.LastName, UserContext.OwnerID, ref result);
            return result;
        }

        [HttpDelete]
        [Route("Administrators")]
        [SwaggerOperation(Summary = "Удалить карточку администратора камер бронирования")]
        public int? Master_Delete(
            [FromBody] SafeKeeperAdministratorDTO a
        )
        {
            int? result = -1;
            // Mode 0 deletes the administrator. The DTO comes from the DELETE request body.
            AppDbContext.WebSafeKeeperMasterModify(0, a.ID, a.Rfid, a.FirstName, a.SecondName, a.LastName, UserContext.OwnerID, ref result);
            return result;
        }

        [HttpGet]
        [Route("Administrators/Info")]
        [SwaggerOperation(Summary = "Получить список камер хранения и бронирования, привязанных к администратору")]
        public List<WebSafeKeepersByMasterIdGet_Result> MasterInfo_Get(int? administratorID)
        {
            // Here OwnerID precedes administratorID. A null administratorID is forwarded
            // unchanged.
            return AppDbContext.WebSafeKeepersByMasterIdGet(UserContext.OwnerID, administratorID).ToList();
        }

        [HttpPut]
        [Route("Administrators/Info")]
        [SwaggerOperation(Summary = "Редактировать привязку камер хранения и бронирования к администратору")]
        public bool MasterInfo_Put(
            [FromBody] SafekeeperAndAdministratorDTO s
        )
        {
            // This PUT passes mode 1, not 2, so it creates a locker-administrator binding rather
            // than editing one.
            AppDbContext.WebSafeKeeperByMasterModify(1, s.SafekeeperID, s.AdministratorID, UserContext.OwnerID);
            return true;
        }

        [HttpDelete]
        [Route("Administrators/Info")]
        [SwaggerOperation(Summary = "Редактировать привязку камер хранения и бронирования к администратору")]
        public bool MasterInfo_Delete(
            [FromBody] SafekeeperAndAdministratorDTO s
        )
        {
            // Mode 0 removes the binding identified by the locker and administrator pair.
            AppDbContext.WebSafeKeeperByMasterModify(0, s.SafekeeperID, s.AdministratorID, UserContext.OwnerID);
            return true;
        }



        [HttpGet]
        [Route("Monitoring")]
        [SwaggerOperation(Summary = "Получить список мониторинга по камерам хранения и бронирования")]
        public List<WebStationMonitoringGet_Result> Monitoring_Get(Guid? safekeeperID, DateTime? dateStart, DateTime? dateEnd, string searchString, int? sortID, int? filterID, int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // safekeeperID comes before OwnerID, and filterID follows sortID. All values,
            // including the paging ones, are forwarded unchanged.
            return AppDbContext.WebStationMonitoringGet(
                safekeeperID,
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
