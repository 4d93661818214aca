/*
 * Reads and marks vending mini-library data by calling PostgreSQL functions through EF Core raw
 * SQL. Each method passes every argument through SqlNullIfEmpty, wraps it in a named
 * NpgsqlParameter, and runs a SELECT over one function. It then reads the rows into a mapped
 * result type with ToList, so each call is one round trip with no shared state. The list, orders
 * and by-master queries reuse the safe-keeper functions with station type 7 appended; state and
 * history have their own functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of the vending mini-libraries. A vending is a safekeeper of station type 7:
    /// its list, orders and administrators' bindings are the safekeepers' functions called with that type.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Lists the vendings, optionally filtered by library and owner. The literal 7 is what
        /// picks vendings out of the safe keepers.
        /// </summary>
        public List<WebVendingsGet_Result> WebVendingsGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // Parameters bind by the name in the query text. So the placeholder order in the SQL,
            // not the argument order given to FromSqlRaw, must follow the function's signature.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_get(@p_library_id, @p_owner_id, 7)";

            // Выполнение запроса
            return this.Set<WebVendingsGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Reads the state of one vending station with optional search and paging. It calls a
        /// vending-specific function, so no type 7 is passed.
        /// </summary>
        public List<WebVendingStateGet_Result> WebVendingStateGet(Guid? pStationId, Guid? pOwnerId, string pSearchString, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            // Paging values are passed on as given; how rows on page and offset combine is left to
            // the database function.
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_vending_state_get(@p_station_id, @p_owner_id, @p_search_string, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebVendingStateGet_Result>().FromSqlRaw(queryString, pStationId_p, pOwnerId_p, pSearchString_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Gets the vending orders, filtered by library, owner, dates and search, sorted by pSortId
        /// and pSortDirection, and paged. The trailing 7 is the station type argument of the
        /// safe-keeper orders function and must stay last.
        /// </summary>
        public List<WebVendingOrdersGet_Result> WebVendingOrdersGet(Guid? pLibraryId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Each parameter here must have its placeholder in the query, and the reverse. A
            // placeholder with no matching parameter makes the command fail.
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_orders_get(@p_library_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset, 7)";

            // Выполнение запроса
            return this.Set<WebVendingOrdersGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Returns the int from WebSafeKeeperOrderBookProcessedSet unchanged, with no station type
        /// added, so a change to that method changes vendings too.
        /// </summary>
        public int WebVendingOrderBookProcessedSet(string pBookRfid, int? pOrderId, Guid? pOwnerId)
        {
            // Та же отметка, что и для заказа камеры хранения
            return WebSafeKeeperOrderBookProcessedSet(pBookRfid, pOrderId, pOwnerId);
        }

        /// <summary>
        /// Gets the vendings' book history with the same filter, sort and paging arguments as the
        /// orders query. It uses a vending-specific function, with no type argument.
        /// </summary>
        public List<WebVendingsHistoryGet_Result> WebVendingsHistoryGet(Guid? pLibraryId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_vendings_history_get(@p_library_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebVendingsHistoryGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Lists the vendings bound to the administrator pMasterId within an owner. Like the list
        /// query, it appends type 7 to a safe-keeper function.
        /// </summary>
        public List<WebVendingsByMasterIdGet_Result> WebVendingsByMasterIdGet(Guid? pOwnerId, int? pMasterId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // FromSqlRaw maps the function's output by column name, so the result rows must carry
            // the columns WebVendingsByMasterIdGet_Result is mapped to.
            var pMasterId_p = new NpgsqlParameter("@p_master_id", SqlNullIfEmpty(pMasterId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_safe_keepers_by_master_id_get(@p_owner_id, @p_master_id, 7)";

            // Выполнение запроса
            return this.Set<WebVendingsByMasterIdGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pMasterId_p).ToList();
        }
    }
}
