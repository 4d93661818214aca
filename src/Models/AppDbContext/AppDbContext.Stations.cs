/*
 * Reads and changes the self-service stations and their banners through PostgreSQL functions. Read
 * methods run FromSqlRaw into a mapped result type and return a list; write methods run
 * ExecuteSqlRaw and return its int. Every argument passes through SqlNullIfEmpty before binding.
 * Only WebStationBannerModify reads a value back, copying the InputOutput new id into its ref
 * argument with SqlRefResult after the call. Banners reach stations in two steps: create the
 * banner to get its id, then attach stations to it with WebStationToBannerAttach.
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
    /// The database functions of the self-service stations and their banners.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Runs the parameterless station-types lookup and returns its rows.
        /// </summary>
        public List<WebStationsTypesGet_Result> WebStationsTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_stations_types_get()";

            // Выполнение запроса
            return this.Set<WebStationsTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// Returns the stations of a library and owner; absent filters are handled by the function.
        /// </summary>
        public List<WebStationsGet_Result> WebStationsGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_stations_get(@p_library_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebStationsGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Creates or changes a station by its Guid id. No id is read back, so the caller must
        /// already hold the Guid; the return value is only the count from ExecuteSqlRaw.
        /// </summary>
        public int WebStationModify(Guid? pId, string pName, Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_modify(@p_id, @p_name, @p_library_id, @p_owner_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pLibraryId_p, pOwnerId_p);
        }

        /// <summary>
        /// Returns usage statistics for one station between two dates; no date check is made in C#.
        /// </summary>
        public List<WebStationStatsGet_Result> WebStationStatsGet(Guid? pStationId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            // Входные параметры
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_stats_get(@p_station_id, @p_owner_id, @p_date_start, @p_date_end)";

            // Выполнение запроса
            return this.Set<WebStationStatsGet_Result>().FromSqlRaw(queryString, pStationId_p, pOwnerId_p, pDateStart_p, pDateEnd_p).ToList();
        }

        /// <summary>
        /// Returns a page of history across a library's stations, with search text, sorting and
        /// paging. All nine arguments are nullable and are bound in the order of the function's
        /// signature.
        /// </summary>
        public List<WebStationsHistoryGet_Result> WebStationsHistoryGet(Guid? pLibraryId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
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
            string queryString = @"SELECT * FROM public.web_stations_history_get(@p_library_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebStationsHistoryGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Returns the banners visible to an owner; the owner is the only filter.
        /// </summary>
        public List<WebStationBannersGet_Result> WebStationBannersGet(Guid? pOwnerId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_banners_get(@p_owner_id)";

            // Выполнение запроса
            return this.Set<WebStationBannersGet_Result>().FromSqlRaw(queryString, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Returns the stations a banner is attached to. The banner id is an int, while station ids
        /// are Guids.
        /// </summary>
        public List<WebStationsByBannerIdGet_Result> WebStationsByBannerIdGet(int? pBannerId, Guid? pOwnerId)
        {
            // Входные параметры
            var pBannerId_p = new NpgsqlParameter("@p_banner_id", SqlNullIfEmpty(pBannerId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_stations_by_banner_id_get(@p_banner_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebStationsByBannerIdGet_Result>().FromSqlRaw(queryString, pBannerId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Creates, changes or deletes a banner in one function. It carries the display period, the
        /// interval, the image bytes and the enabled and deleted flags. It also sends the login id
        /// and an operation code, whose meaning is decided by the function. The id it produces
        /// comes back through the ref pNewId.
        /// </summary>
        public int WebStationBannerModify(int? pId, string pName, DateTime? pPeriodFrom, DateTime? pPeriodTo, int? pInterval, byte[] pImage, bool? pIsDeleted, bool? pIsEnabled, int? pLoginId, int? pOperation, ref int? pNewId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pPeriodFrom_p = new NpgsqlParameter("@p_period_from", SqlNullIfEmpty(pPeriodFrom));
            var pPeriodTo_p = new NpgsqlParameter("@p_period_to", SqlNullIfEmpty(pPeriodTo));
            var pInterval_p = new NpgsqlParameter("@p_interval", SqlNullIfEmpty(pInterval));
            // The byte array is bound as the image data itself, so a large image makes a large
            // parameter; nothing here limits its size.
            var pImage_p = new NpgsqlParameter("@p_image", SqlNullIfEmpty(pImage));
            var pIsDeleted_p = new NpgsqlParameter("@p_is_deleted", SqlNullIfEmpty(pIsDeleted));
            var pIsEnabled_p = new NpgsqlParameter("@p_is_enabled", SqlNullIfEmpty(pIsEnabled));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            // InputOutput so the id from the function can be read after execution; the current
            // pNewId is also sent in as the last argument.
            var pNewId_p = new NpgsqlParameter { ParameterName = "@p_new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pNewId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_banner_modify(@p_id, @p_name, @p_period_from, @p_period_to, @p_interval, @p_image, @p_is_deleted, @p_is_enabled, @p_login_id, @p_operation, @p_new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pPeriodFrom_p, pPeriodTo_p, pInterval_p, pImage_p, pIsDeleted_p, pIsEnabled_p, pLoginId_p, pOperation_p, pNewId_p);

            // Получение результата
            SqlRefResult(pNewId_p, ref pNewId);
            // pNewId has already been updated through SqlRefResult; the returned int is
            // ExecuteSqlRaw's count, not the banner id.
            return result;
        }

        /// <summary>
        /// Attaches a station to a banner or detaches it, chosen by pAttach, within one function
        /// call. It needs a banner id such as the one WebStationBannerModify returns in pNewId.
        /// </summary>
        public int WebStationToBannerAttach(int? pBannerId, Guid? pStationId, Guid? pOwnerId, bool? pAttach)
        {
            // Входные параметры
            var pBannerId_p = new NpgsqlParameter("@p_banner_id", SqlNullIfEmpty(pBannerId));
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // A nullable bool; what a null flag does is decided by the function.
            var pAttach_p = new NpgsqlParameter("@p_attach", SqlNullIfEmpty(pAttach));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_to_banner_attach(@p_banner_id, @p_station_id, @p_owner_id, @p_attach)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBannerId_p, pStationId_p, pOwnerId_p, pAttach_p);
        }

        /// <summary>
        /// Returns a page of monitoring rows for one station within a date window, with search,
        /// sorting, a filter id and paging. At ten arguments it has the longest placeholder list
        /// here.
        /// </summary>
        public List<WebStationMonitoringGet_Result> WebStationMonitoringGet(Guid? pStationId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pFilterId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            // The filter id sits between sort id and sort direction; the order of placeholders in
            // queryString must follow the function's argument order, while the names only bind the
            // values.
            var pFilterId_p = new NpgsqlParameter("@p_filter_id", SqlNullIfEmpty(pFilterId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_monitoring_get(@p_station_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_filter_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebStationMonitoringGet_Result>().FromSqlRaw(queryString, pStationId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pFilterId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Returns the alive-monitoring rows for an owner and station on one date. Unlike the other
        /// station methods, the owner comes first in both the C# signature and the function call.
        /// </summary>
        public List<WebStationAliveMonitoringGet_Result> WebStationAliveMonitoringGet(Guid? pOwnerId, Guid? pStationId, DateTime? pDate)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pStationId_p = new NpgsqlParameter("@p_station_id", SqlNullIfEmpty(pStationId));
            var pDate_p = new NpgsqlParameter("@p_date", SqlNullIfEmpty(pDate));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_station_alive_monitoring_get(@p_owner_id, @p_station_id, @p_date)";

            // Выполнение запроса
            return this.Set<WebStationAliveMonitoringGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pStationId_p, pDate_p).ToList();
        }
    }
}
