/*
 * Each method runs one PostgreSQL reporting function and returns its rows as a list: a dashboard,
 * plus a pair of methods for each of gates, stations, smart shelves, safe keepers, desktop readers
 * and skud. Every method follows the same path. Each argument goes through SqlNullIfEmpty and is
 * bound to an NpgsqlParameter named like a placeholder in a SELECT * FROM public.<function>(...)
 * string, and the string runs through FromSqlRaw on Set<T>() followed by ToList. In each pair, the
 * dated form also sends a start and end date; the advanced form and the dashboard send only the
 * library, owner and login filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of the reports over all equipment.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// The dashboard has the same three-filter shape as the advanced methods. Its result type
        /// must be part of the EF Core model, because Set&lt;T&gt;() cannot query a type the model
        /// does not know.
        /// </summary>
        public List<WebReportDashboardGet_Result> WebReportDashboardGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // Each filter is nullable and is sent as whatever SqlNullIfEmpty returns for it. How a
            // missing filter narrows or widens the report is decided in the SQL function, not
            // here.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // The login is an int while library and owner are Guids. Npgsql infers each
            // parameter's type from its value, so changing a CLR type here changes what the
            // function is called with.
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_dashboard_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportDashboardGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// PostgreSQL matches the arguments of a function call by position, while Npgsql matches
        /// each parameter object to its placeholder by name. So the order of the placeholders
        /// inside the SQL string decides which value lands in which function argument; the order of
        /// the objects passed to FromSqlRaw does not.
        /// </summary>
        public List<WebReportGatesGet_Result> WebReportGatesGet(DateTime? pDateStart, DateTime? pDateEnd, Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            // For example, WebReportGatesGet(start, end, lib, null, 7) binds @p_owner_id to
            // SqlNullIfEmpty(null), and the function still receives all five arguments.
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            // All five parameters are created on every call, whether or not the caller supplied a
            // value, so the SQL call always has the argument count written in the string.
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_gates_get(@p_date_start, @p_date_end, @p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportGatesGet_Result>().FromSqlRaw(queryString, pDateStart_p, pDateEnd_p, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Advanced gates report: no date range is sent at all, so the rows are not limited by any
        /// period chosen by the caller.
        /// </summary>
        public List<WebReportGatesAdvancedGet_Result> WebReportGatesAdvancedGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // The owner and login filters are built exactly as in the dated gates method, so the
            // two calls filter by the same values when given the same arguments.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_gates_advanced_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportGatesAdvancedGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// ToList runs the query before returning. The caller gets a finished list, and any error
        /// raised by the SQL function surfaces inside this method rather than later during
        /// enumeration.
        /// </summary>
        public List<WebReportStationsGet_Result> WebReportStationsGet(DateTime? pDateStart, DateTime? pDateEnd, Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            // Start and end are forwarded as given. Nothing here checks that the start precedes
            // the end, so an inverted range reaches the function unchanged.
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_stations_get(@p_date_start, @p_date_end, @p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportStationsGet_Result>().FromSqlRaw(queryString, pDateStart_p, pDateEnd_p, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Advanced stations report: the same three filters as the dashboard and no dates.
        /// </summary>
        public List<WebReportStationsAdvancedGet_Result> WebReportStationsAdvancedGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // The owner Guid is sent as a separate filter from the library Guid; the method does
            // not check that the two are related.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_stations_advanced_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportStationsAdvancedGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// New NpgsqlParameter objects are built on every call. An Npgsql parameter can belong to
        /// only one command's parameter collection at a time, so sharing instances between calls
        /// would fail.
        /// </summary>
        public List<WebReportSmartShelvesGet_Result> WebReportSmartShelvesGet(DateTime? pDateStart, DateTime? pDateEnd, Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            // The end date gets its own placeholder. Leaving it null still sends an argument, so
            // the five-argument function signature is always met.
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_smart_shelves_get(@p_date_start, @p_date_end, @p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportSmartShelvesGet_Result>().FromSqlRaw(queryString, pDateStart_p, pDateEnd_p, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Advanced smart shelves report: the three filters only, read through FromSqlRaw and
        /// materialized with ToList.
        /// </summary>
        public List<WebReportSmartShelvesAdvancedGet_Result> WebReportSmartShelvesAdvancedGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_smart_shelves_advanced_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportSmartShelvesAdvancedGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Dated safe keepers report: it has the same five-argument shape and placeholder order as
        /// the other dated reports.
        /// </summary>
        public List<WebReportSafeKeepersGet_Result> WebReportSafeKeepersGet(DateTime? pDateStart, DateTime? pDateEnd, Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            // The date values are passed through SqlNullIfEmpty like every other argument, so a
            // null date reaches the function as that method's result.
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_safe_keepers_get(@p_date_start, @p_date_end, @p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportSafeKeepersGet_Result>().FromSqlRaw(queryString, pDateStart_p, pDateEnd_p, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Advanced safe keepers report. Its result type differs from that of the dated method, so
        /// each has its own set in the model.
        /// </summary>
        public List<WebReportSafeKeepersAdvancedGet_Result> WebReportSafeKeepersAdvancedGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_safe_keepers_advanced_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportSafeKeepersAdvancedGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Dated desktop readers report. Only the function name and the result type differ from the
        /// other dated methods.
        /// </summary>
        public List<WebReportDesktopReadersGet_Result> WebReportDesktopReadersGet(DateTime? pDateStart, DateTime? pDateEnd, Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            // The date range, library, owner and login are bound in the same order as they are
            // written in the SQL string below.
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_desktop_readers_get(@p_date_start, @p_date_end, @p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportDesktopReadersGet_Result>().FromSqlRaw(queryString, pDateStart_p, pDateEnd_p, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Advanced desktop readers report, with the three filters and no date range.
        /// </summary>
        public List<WebReportDesktopReadersAdvancedGet_Result> WebReportDesktopReadersAdvancedGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_desktop_readers_advanced_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportDesktopReadersAdvancedGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Dated skud report. It has the same parameter set and order as the other dated reports,
        /// so one call pattern serves all six.
        /// </summary>
        public List<WebReportSkudGet_Result> WebReportSkudGet(DateTime? pDateStart, DateTime? pDateEnd, Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            // The end date is bound under @p_date_end. If this name no longer matched the
            // placeholder, the query would fail instead of silently sending null.
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_skud_get(@p_date_start, @p_date_end, @p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportSkudGet_Result>().FromSqlRaw(queryString, pDateStart_p, pDateEnd_p, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }

        /// <summary>
        /// Advanced skud report: the last of the pairs, with the same three-filter call as the
        /// dashboard.
        /// </summary>
        public List<WebReportSkudAdvancedGet_Result> WebReportSkudAdvancedGet(Guid? pLibraryId, Guid? pOwnerId, int? pLoginId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // The owner and login parameters are built the same way as in every other method of
            // this class.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_report_skud_advanced_get(@p_library_id, @p_owner_id, @p_login_id)";

            // Выполнение запроса
            return this.Set<WebReportSkudAdvancedGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pLoginId_p).ToList();
        }
    }
}
