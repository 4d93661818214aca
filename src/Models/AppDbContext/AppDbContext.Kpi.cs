/*
 * Exposes the staff service (KPI) functions: service types and services, staff lists, per-employee
 * counts, and the reports and history by employee or by service. Each method binds its arguments
 * as named NpgsqlParameters, passing each value through SqlNullIfEmpty, and calls one public
 * function through a fixed SELECT string. Readers return lists through FromSqlRaw and ToList,
 * while WebKpiServiceModify runs through Database.ExecuteSqlRaw. That writer also carries an
 * InputOutput parameter that is handed to SqlRefResult for the caller's ref argument, a step that
 * must come after the statement runs. Services and logins are keyed by int, libraries and owners
 * by Guid.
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
    /// The database functions of the staff services (KPI) in the admin panel: services, staff and reports.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Takes no arguments, so FromSqlRaw gets the bare query. The result type must be part of
        /// this context's model for Set&lt;T&gt; to work.
        /// </summary>
        public List<WebKpiServicesTypesGet_Result> WebKpiServicesTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_services_types_get()";

            // Выполнение запроса
            return this.Set<WebKpiServicesTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// The argument order is library, search string, owner, while WebKpiEployeesGet uses
        /// library, owner, search string. Each query string mirrors its own function, so copying
        /// one into the other would bind values to the wrong positions.
        /// </summary>
        public List<WebKpiServicesGet_Result> WebKpiServicesGet(Guid? pLibraryId, string pSearchString, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_services_get(@p_library_id, @p_search_string, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebKpiServicesGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pSearchString_p, pOwnerId_p).ToList();
        }

        public int WebKpiServiceModify(int? pId, string pName, int? pTypeId, bool? pIsAuthRequired, bool? pIsDeleted, Guid? pLibraryId, Guid? pOwnerId, ref int? pRowscount)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pTypeId_p = new NpgsqlParameter("@p_type_id", SqlNullIfEmpty(pTypeId));
            var pIsAuthRequired_p = new NpgsqlParameter("@p_is_auth_required", SqlNullIfEmpty(pIsAuthRequired));
            var pIsDeleted_p = new NpgsqlParameter("@p_is_deleted", SqlNullIfEmpty(pIsDeleted));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Marked InputOutput so the provider can write a value into this parameter when the
            // statement runs. It starts with the caller's pRowscount and is handed to SqlRefResult
            // only after ExecuteSqlRaw, since before that it holds just the input value.
            var pRowscount_p = new NpgsqlParameter { ParameterName = "@p_rowscount", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pRowscount) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_service_modify(@p_id, @p_name, @p_type_id, @p_is_auth_required, @p_is_deleted, @p_library_id, @p_owner_id, @p_rowscount)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pTypeId_p, pIsAuthRequired_p, pIsDeleted_p, pLibraryId_p, pOwnerId_p, pRowscount_p);

            // Получение результата
            SqlRefResult(pRowscount_p, ref pRowscount);
            // result is the count from ExecuteSqlRaw, not the @p_rowscount value; that value
            // reaches the caller only through the ref argument.
            return result;
        }

        /// <summary>
        /// Takes the same three values as WebKpiServicesGet, but the owner comes second and the
        /// search string last, matching this function's argument order.
        /// </summary>
        public List<WebKpiEployeesGet_Result> WebKpiEployeesGet(Guid? pLibraryId, Guid? pOwnerId, string pSearchString)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_eployees_get(@p_library_id, @p_owner_id, @p_search_string)";

            // Выполнение запроса
            return this.Set<WebKpiEployeesGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pSearchString_p).ToList();
        }

        /// <summary>
        /// Keyed by the int login id rather than a Guid, with the owner id sent alongside it.
        /// Returns the function's rows as a list, which may be empty.
        /// </summary>
        public List<WebKpiServicesCountByEmployeeGet_Result> WebKpiServicesCountByEmployeeGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_services_count_by_employee_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebKpiServicesCountByEmployeeGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Builds the report for one login over a date range. No check is made that the start
        /// precedes the end before both are bound.
        /// </summary>
        public List<WebKpiReportByEmployeeGet_Result> WebKpiReportByEmployeeGet(int? pLoginId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_report_by_employee_get(@p_login_id, @p_owner_id, @p_date_start, @p_date_end)";

            // Выполнение запроса
            return this.Set<WebKpiReportByEmployeeGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p, pDateStart_p, pDateEnd_p).ToList();
        }

        /// <summary>
        /// Carries search and sort values but no page size or offset, so every row the function
        /// yields is loaded into the list in one go.
        /// </summary>
        public List<WebKpiReportServicesGet_Result> WebKpiReportServicesGet(Guid? pLibraryId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_report_services_get(@p_library_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction)";

            // Выполнение запроса
            return this.Set<WebKpiReportServicesGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p).ToList();
        }

        /// <summary>
        /// Mirrors WebKpiReportByEmployeeGet with an int service id in place of the login id. The
        /// four placeholders keep the same order: id, owner, start, end.
        /// </summary>
        public List<WebKpiReportByServiceGet_Result> WebKpiReportByServiceGet(int? pServiceId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            // Входные параметры
            var pServiceId_p = new NpgsqlParameter("@p_service_id", SqlNullIfEmpty(pServiceId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_report_by_service_get(@p_service_id, @p_owner_id, @p_date_start, @p_date_end)";

            // Выполнение запроса
            return this.Set<WebKpiReportByServiceGet_Result>().FromSqlRaw(queryString, pServiceId_p, pOwnerId_p, pDateStart_p, pDateEnd_p).ToList();
        }

        /// <summary>
        /// pSortDirection is a plain int here, unlike the nullable sort direction of the other list
        /// methods, so callers can't pass null for it. The sort id, page size and offset remain
        /// nullable.
        /// </summary>
        public List<WebKpiHistoryByServiceGet_Result> WebKpiHistoryByServiceGet(int? pServiceId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, int? pSortId, int pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pServiceId_p = new NpgsqlParameter("@p_service_id", SqlNullIfEmpty(pServiceId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_kpi_history_by_service_get(@p_service_id, @p_owner_id, @p_date_start, @p_date_end, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebKpiHistoryByServiceGet_Result>().FromSqlRaw(queryString, pServiceId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }
    }
}
