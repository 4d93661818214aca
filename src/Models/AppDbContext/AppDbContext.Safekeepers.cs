/*
 * These methods wrap the PostgreSQL functions behind safe keepers: lookups of types and order
 * states, safe keeper lists and details, orders and their book bodies, user and admin histories,
 * and masters linked to safe keepers. Reads bind SqlNullIfEmpty values to NpgsqlParameters, run
 * SELECT * FROM public.<function>(...) with FromSqlRaw on Set<T>(), and return a list. Writes run
 * the same kind of statement through Database.ExecuteSqlRaw and return its int.
 * WebSafeKeeperOrderModify and WebSafeKeeperMasterModify also send an InputOutput @p_result, which
 * SqlRefResult reads after execution into the caller's ref argument.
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
    /// The database functions of the safekeepers (lockers): cells, orders, histories and administrators.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// This lookup takes no arguments, so the SQL has no placeholders and FromSqlRaw receives
        /// only the string. ToList builds the list before the method returns.
        /// </summary>
        public List<WebSafeKeepersTypesGet_Result> WebSafeKeepersTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_types_get()";

            // Выполнение запроса
            return this.Set<WebSafeKeepersTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// It has the same no-argument shape as the types lookup. The result type must be in the EF
        /// Core model for Set&lt;T&gt;() to query it.
        /// </summary>
        public List<WebSafeKeepersOrdersStatesGet_Result> WebSafeKeepersOrdersStatesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_orders_states_get()";

            // Выполнение запроса
            return this.Set<WebSafeKeepersOrdersStatesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// Library and owner are both optional Guids. Which safe keepers come back when one of them
        /// is missing is left to the SQL function.
        /// </summary>
        public List<WebSafeKeepersGet_Result> WebSafeKeepersGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // The owner placeholder comes second, which matches its position in the SQL call
            // below.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_get(@p_library_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebSafeKeepersGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// The method asks about one safe keeper but still returns a list. An unknown id, or an id
        /// that does not match the owner, yields whatever the function returns, possibly an empty
        /// list; this code raises no exception of its own for either case.
        /// </summary>
        public List<WebSafeKeeperInfoGet_Result> WebSafeKeeperInfoGet(Guid? pSafeKeeperId, Guid? pOwnerId)
        {
            // Входные параметры
            var pSafeKeeperId_p = new NpgsqlParameter("@p_safe_keeper_id", SqlNullIfEmpty(pSafeKeeperId));
            // The owner is sent with the safe keeper id, so the function receives both values on
            // every call.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_info_get(@p_safe_keeper_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebSafeKeeperInfoGet_Result>().FromSqlRaw(queryString, pSafeKeeperId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Search text, sort id, sort direction, page size and offset are forwarded unchanged. Any
        /// paging arithmetic is the caller's job and any ordering is the function's. Library comes
        /// before owner here, unlike in the two history methods.
        /// </summary>
        public List<WebSafeKeepersOrdersGet_Result> WebSafeKeepersOrdersGet(Guid? pLibraryId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            // The search text goes through SqlNullIfEmpty like the other values. Whatever that
            // returns for null or empty text is what reaches @p_search_string.
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            // The nine placeholders in the SQL call must stay in this order, because PostgreSQL
            // binds function arguments by position while Npgsql matches each parameter to its
            // placeholder by name.
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_orders_get(@p_library_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebSafeKeepersOrdersGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Order details are keyed by an int order id, unlike safe keepers, which use Guids, and
        /// are scoped by owner.
        /// </summary>
        public List<WebSafeKeeperOrderInfoGet_Result> WebSafeKeeperOrderInfoGet(int? pOrderId, Guid? pOwnerId)
        {
            // Входные параметры
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_order_info_get(@p_order_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebSafeKeeperOrderInfoGet_Result>().FromSqlRaw(queryString, pOrderId_p, pOwnerId_p).ToList();
        }

        public int WebSafeKeeperOrderModify(int? pOperation, int? pId, string pNumber, int? pCellNumber, string pReaderRfid, string pReaderFio, int? pStateId, Guid? pSafeKeeperId, int? pLoginId, ref int? pResult)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            // pOperation and pId are forwarded unchanged. Which kind of change the function makes
            // for a given operation value is decided in SQL.
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pNumber_p = new NpgsqlParameter("@p_number", SqlNullIfEmpty(pNumber));
            var pCellNumber_p = new NpgsqlParameter("@p_cell_number", SqlNullIfEmpty(pCellNumber));
            var pReaderRfid_p = new NpgsqlParameter("@p_reader_rfid", SqlNullIfEmpty(pReaderRfid));
            var pReaderFio_p = new NpgsqlParameter("@p_reader_fio", SqlNullIfEmpty(pReaderFio));
            var pStateId_p = new NpgsqlParameter("@p_state_id", SqlNullIfEmpty(pStateId));
            var pSafeKeeperId_p = new NpgsqlParameter("@p_safe_keeper_id", SqlNullIfEmpty(pSafeKeeperId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            // This parameter uses the property initializer instead of the two-argument constructor
            // because Direction must be InputOutput. Its starting value is the caller's pResult
            // passed through SqlNullIfEmpty, and it is also the last argument in the SQL call.
            var pResult_p = new NpgsqlParameter { ParameterName = "@p_result", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pResult) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_order_modify(@p_operation, @p_id, @p_number, @p_cell_number, @p_reader_rfid, @p_reader_fio, @p_state_id, @p_safe_keeper_id, @p_login_id, @p_result)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOperation_p, pId_p, pNumber_p, pCellNumber_p, pReaderRfid_p, pReaderFio_p, pStateId_p, pSafeKeeperId_p, pLoginId_p, pResult_p);

            // Получение результата
            SqlRefResult(pResult_p, ref pResult);
            // SqlRefResult runs only after ExecuteSqlRaw has finished, so pResult is updated
            // before this return. If the statement throws, SqlRefResult is never reached and
            // pResult keeps the caller's value.
            return result;
        }

        /// <summary>
        /// Fetches the book rows of one order by int order id and owner, following the same read
        /// path as the order details method.
        /// </summary>
        public List<WebSafeKeeperOrderBodyGet_Result> WebSafeKeeperOrderBodyGet(int? pOrderId, Guid? pOwnerId)
        {
            // Входные параметры
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_order_body_get(@p_order_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebSafeKeeperOrderBodyGet_Result>().FromSqlRaw(queryString, pOrderId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// This write has no result parameter. The function's rows are discarded and only the int
        /// from ExecuteSqlRaw reaches the caller, so no value produced by the function comes back
        /// from this call.
        /// </summary>
        public int WebSafeKeeperOrderBodyModify(int? pOperation, int? pId, int? pOrderId, string pBookRfid, string pBookInfo, bool? pIsVerified, bool? pIsProcessed, int? pLoginId)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));
            var pBookRfid_p = new NpgsqlParameter("@p_book_rfid", SqlNullIfEmpty(pBookRfid));
            var pBookInfo_p = new NpgsqlParameter("@p_book_info", SqlNullIfEmpty(pBookInfo));
            // Both flags are nullable bools. A null flag is still sent as whatever SqlNullIfEmpty
            // yields, so the function receives all eight arguments on every call.
            var pIsVerified_p = new NpgsqlParameter("@p_is_verified", SqlNullIfEmpty(pIsVerified));
            var pIsProcessed_p = new NpgsqlParameter("@p_is_processed", SqlNullIfEmpty(pIsProcessed));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_order_body_modify(@p_operation, @p_id, @p_order_id, @p_book_rfid, @p_book_info, @p_is_verified, @p_is_processed, @p_login_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pOperation_p, pId_p, pOrderId_p, pBookRfid_p, pBookInfo_p, pIsVerified_p, pIsProcessed_p, pLoginId_p);
        }

        /// <summary>
        /// Works on one book RFID within one order, scoped by owner. Unlike the other writes, it
        /// sends neither a login id nor an operation code.
        /// </summary>
        public int WebSafeKeeperOrderBookProcessedSet(string pBookRfid, int? pOrderId, Guid? pOwnerId)
        {
            // Входные параметры
            var pBookRfid_p = new NpgsqlParameter("@p_book_rfid", SqlNullIfEmpty(pBookRfid));
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));
            // The owner is the last of the three arguments, matching the last placeholder in the
            // SQL call.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_order_book_processed_set(@p_book_rfid, @p_order_id, @p_owner_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookRfid_p, pOrderId_p, pOwnerId_p);
        }

        /// <summary>
        /// This has the same nine-argument paging shape as the orders list, but owner comes before
        /// library, and the placeholder order in the SQL follows that. When copying code between
        /// these methods, each SQL call's argument order must still follow its own function.
        /// </summary>
        public List<WebSafeKeeperUserHistoryGet_Result> WebSafeKeeperUserHistoryGet(Guid? pOwnerId, Guid? pLibraryId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            // The search text, sort and paging values are forwarded exactly as in the orders list;
            // nothing here validates them.
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_user_history_get(@p_owner_id, @p_library_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebSafeKeeperUserHistoryGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pLibraryId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Admin history mirrors the user history call except for the function and result type. A
        /// change to one function's signature in the database must be applied to both methods
        /// separately.
        /// </summary>
        public List<WebSafeKeeperAdminHistoryGet_Result> WebSafeKeeperAdminHistoryGet(Guid? pOwnerId, Guid? pLibraryId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            // The offset is the last argument in this call, as in the user history method.
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_admin_history_get(@p_owner_id, @p_library_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebSafeKeeperAdminHistoryGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pLibraryId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// The masters listing adds a filter id between sort id and sort direction. All three are
        /// ints, so a value placed in the wrong slot of the SQL call would be read as its neighbour
        /// without any error.
        /// </summary>
        public List<WebSafeKeeperMastersGet_Result> WebSafeKeeperMastersGet(Guid? pOwnerId, string pSearchString, int? pSortId, int? pFilterId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pFilterId_p = new NpgsqlParameter("@p_filter_id", SqlNullIfEmpty(pFilterId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_masters_get(@p_owner_id, @p_search_string, @p_sort_id, @p_filter_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebSafeKeeperMastersGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pSearchString_p, pSortId_p, pFilterId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        public int WebSafeKeeperMasterModify(int? pOperation, int? pId, string pRfid, string pFirstName, string pSecondName, string pLastName, Guid? pOwnerId, ref int? pResult)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pRfid_p = new NpgsqlParameter("@p_rfid", SqlNullIfEmpty(pRfid));
            var pFirstName_p = new NpgsqlParameter("@p_first_name", SqlNullIfEmpty(pFirstName));
            var pSecondName_p = new NpgsqlParameter("@p_second_name", SqlNullIfEmpty(pSecondName));
            var pLastName_p = new NpgsqlParameter("@p_last_name", SqlNullIfEmpty(pLastName));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // The caller's pResult is sent as the starting value. A caller that reuses a variable
            // from an earlier call therefore sends that old value to the function unless it resets
            // the variable first.
            var pResult_p = new NpgsqlParameter { ParameterName = "@p_result", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pResult) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_master_modify(@p_operation, @p_id, @p_rfid, @p_first_name, @p_second_name, @p_last_name, @p_owner_id, @p_result)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOperation_p, pId_p, pRfid_p, pFirstName_p, pSecondName_p, pLastName_p, pOwnerId_p, pResult_p);

            // Получение результата
            SqlRefResult(pResult_p, ref pResult);
            // This return is reached only after SqlRefResult has read @p_result from the finished
            // command.
            return result;
        }

        /// <summary>
        /// Lists the safe keepers tied to one master, looked up by owner Guid and int master id.
        /// </summary>
        public List<WebSafeKeepersByMasterIdGet_Result> WebSafeKeepersByMasterIdGet(Guid? pOwnerId, int? pMasterId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pMasterId_p = new NpgsqlParameter("@p_master_id", SqlNullIfEmpty(pMasterId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_by_master_id_get(@p_owner_id, @p_master_id)";

            // Выполнение запроса
            return this.Set<WebSafeKeepersByMasterIdGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pMasterId_p).ToList();
        }

        /// <summary>
        /// Changes the pairing of one safe keeper (Guid) and one master (int) under an owner, as
        /// selected by pOperation. There is no result parameter, so only ExecuteSqlRaw's int comes
        /// back.
        /// </summary>
        public int WebSafeKeeperByMasterModify(int? pOperation, Guid? pSafeKeeperId, int? pMasterId, Guid? pOwnerId)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pSafeKeeperId_p = new NpgsqlParameter("@p_safe_keeper_id", SqlNullIfEmpty(pSafeKeeperId));
            var pMasterId_p = new NpgsqlParameter("@p_master_id", SqlNullIfEmpty(pMasterId));
            // The owner is the fourth argument, after the safe keeper and master ids, as written
            // in the SQL call below.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keeper_by_master_modify(@p_operation, @p_safe_keeper_id, @p_master_id, @p_owner_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pOperation_p, pSafeKeeperId_p, pMasterId_p, pOwnerId_p);
        }
    }
}
