/*
 * Reads smart-shelf data from PostgreSQL set-returning functions: the list of shelves, the books
 * on a shelf, a dashboard and the returns. Each method binds its arguments as named
 * NpgsqlParameter objects, each passed through SqlNullIfEmpty. It runs the SQL through
 * Set<T>().FromSqlRaw and materializes the rows with ToList. None of them writes data or shares
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of the smart shelves.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Returns the smart shelves of a library and owner; both filters are nullable and are
        /// interpreted by the function.
        /// </summary>
        public List<WebSmartShelvesGet_Result> WebSmartShelvesGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_smart_shelves_get(@p_library_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebSmartShelvesGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Returns a page of the books on one shelf, found by the station Guid, optionally filtered
        /// by a search string. The search string and the paging values are passed through without
        /// checks in C#.
        /// </summary>
        public List<WebSmartShelfBooksOnlineGet_Result> WebSmartShelfBooksOnlineGet(Guid? pStationId, Guid? pOwnerId, string pSearchString, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // The search text is bound as a parameter rather than spliced into queryString, so its
            // characters never change the SQL text.
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_smart_shelf_books_online_get(@p_station_id, @p_owner_id, @p_search_string, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebSmartShelfBooksOnlineGet_Result>().FromSqlRaw(queryString, pStationId_p, pOwnerId_p, pSearchString_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Returns the dashboard rows for one shelf station and owner; the query runs at ToList.
        /// </summary>
        public List<WebSmartShelfDashboardGet_Result> WebSmartShelfDashboardGet(Guid? pStationId, Guid? pOwnerId)
        {
            // Входные параметры
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_smart_shelf_dashboard_get(@p_station_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebSmartShelfDashboardGet_Result>().FromSqlRaw(queryString, pStationId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Returns a page of returns for one shelf station within a date window, filtered by search
        /// text. It combines the date filters and the search-and-paging arguments in one call.
        /// </summary>
        public List<WebSmartShelfReturnsGet_Result> WebSmartShelfReturnsGet(Guid? pStationId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Dates are bound as given; a window whose start is after its end is not rejected
            // here.
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_smart_shelf_returns_get(@p_station_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebSmartShelfReturnsGet_Result>().FromSqlRaw(queryString, pStationId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }
    }
}
