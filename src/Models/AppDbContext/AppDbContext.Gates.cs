/*
 * Exposes the PostgreSQL functions for gates, their alarms, visitor counters, history and
 * monitoring as methods on the shared context. Every method follows one path. It wraps each
 * argument in a named NpgsqlParameter after passing the value through SqlNullIfEmpty, and puts
 * matching placeholders in a fixed SELECT * FROM public.<function>(...) string. It then either
 * loads the rows into a list through FromSqlRaw and ToList, or runs the call through
 * Database.ExecuteSqlRaw and returns its count. Values never enter the SQL text; they reach the
 * database only as bound parameters, and the methods keep no state of their own between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of the gates: alarms, visitor counters and events.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// With no arguments, the query has no placeholders and FromSqlRaw receives no parameters.
        /// Set&lt;T&gt; only works when WebGatesTypesGet_Result is part of this context's model,
        /// and ToList runs the query at once, so the list is complete when the method returns.
        /// </summary>
        public List<WebGatesTypesGet_Result> WebGatesTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gates_types_get()";

            // Выполнение запроса
            return this.Set<WebGatesTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// PostgreSQL binds the function call by position, so the placeholder order here (library,
        /// then owner) must follow the function's declared argument order; the C# parameter names
        /// play no part in that. What the function receives for an absent filter is whatever
        /// SqlNullIfEmpty yields for it.
        /// </summary>
        public List<WebGatesGet_Result> WebGatesGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // Each parameter name must match its placeholder in queryString exactly; renaming only
            // one side leaves that placeholder without a value.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gates_get(@p_library_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebGatesGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// ExecuteSqlRaw reads no result rows, so anything public.web_gate_modify returns is
        /// dropped, and the int handed back is the affected-row count the provider reports. The
        /// gate fields and the counter fields are sent together in this one statement.
        /// </summary>
        public int WebGateModify(Guid? pId, string pName, string pIpAddress, int? pIpPort, int? pTypeId, int? pConfigTypeId, Guid? pLibraryId, Guid? pOwnerId, string pCounterName, string pCounterIpAddress, int? pCounterIpPort)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pIpAddress_p = new NpgsqlParameter("@p_ip_address", SqlNullIfEmpty(pIpAddress));
            var pIpPort_p = new NpgsqlParameter("@p_ip_port", SqlNullIfEmpty(pIpPort));
            var pTypeId_p = new NpgsqlParameter("@p_type_id", SqlNullIfEmpty(pTypeId));
            var pConfigTypeId_p = new NpgsqlParameter("@p_config_type_id", SqlNullIfEmpty(pConfigTypeId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pCounterName_p = new NpgsqlParameter("@p_counter_name", SqlNullIfEmpty(pCounterName));
            var pCounterIpAddress_p = new NpgsqlParameter("@p_counter_ip_address", SqlNullIfEmpty(pCounterIpAddress));
            var pCounterIpPort_p = new NpgsqlParameter("@p_counter_ip_port", SqlNullIfEmpty(pCounterIpPort));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gate_modify(@p_id, @p_name, @p_ip_address, @p_ip_port, @p_type_id, @p_config_type_id, @p_library_id, @p_owner_id, @p_counter_name, @p_counter_ip_address, @p_counter_ip_port)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pIpAddress_p, pIpPort_p, pTypeId_p, pConfigTypeId_p, pLibraryId_p, pOwnerId_p, pCounterName_p, pCounterIpAddress_p, pCounterIpPort_p);
        }

        /// <summary>
        /// No check is made that pDateStart precedes pDateEnd or that either is set. Both go to the
        /// function unchanged apart from SqlNullIfEmpty, and the rows come back in the order the
        /// function yields them.
        /// </summary>
        public List<WebGateAlarmsGet_Result> WebGateAlarmsGet(Guid? pGateId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            // Входные параметры
            var pGateId_p = new NpgsqlParameter("@p_gate_id", SqlNullIfEmpty(pGateId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gate_alarms_get(@p_gate_id, @p_owner_id, @p_date_start, @p_date_end)";

            // Выполнение запроса
            return this.Set<WebGateAlarmsGet_Result>().FromSqlRaw(queryString, pGateId_p, pOwnerId_p, pDateStart_p, pDateEnd_p).ToList();
        }

        /// <summary>
        /// Shares its four-argument shape (gate, owner, start, end) with WebGateAlarmsGet and
        /// differs only in the function called and the result type. A change to that argument order
        /// must therefore be made in both query strings.
        /// </summary>
        public List<WebGateCountersGet_Result> WebGateCountersGet(Guid? pGateId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            // Входные параметры
            var pGateId_p = new NpgsqlParameter("@p_gate_id", SqlNullIfEmpty(pGateId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gate_counters_get(@p_gate_id, @p_owner_id, @p_date_start, @p_date_end)";

            // Выполнение запроса
            return this.Set<WebGateCountersGet_Result>().FromSqlRaw(queryString, pGateId_p, pOwnerId_p, pDateStart_p, pDateEnd_p).ToList();
        }

        /// <summary>
        /// Sorting and paging happen nowhere in C#. The sort id, direction, page size and offset
        /// are forwarded as plain integers, and ToList keeps the function's row order. The search
        /// string is a bound parameter, so quotes or percent signs in it do not change the SQL
        /// text.
        /// </summary>
        public List<WebGateHistoryGet_Result> WebGateHistoryGet(Guid? pGateId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pGateId_p = new NpgsqlParameter("@p_gate_id", SqlNullIfEmpty(pGateId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gate_history_get(@p_gate_id, @p_owner_id, @p_date_start, @p_date_end, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebGateHistoryGet_Result>().FromSqlRaw(queryString, pGateId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// The argument order differs from WebGateHistoryGet: there is no search string, and the
        /// filter id sits between the sort id and the sort direction. The two query strings cannot
        /// be copied into each other.
        /// </summary>
        public List<WebGateMonitoringGet_Result> WebGateMonitoringGet(Guid? pGateId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, int? pSortId, int? pFilterId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pGateId_p = new NpgsqlParameter("@p_gate_id", SqlNullIfEmpty(pGateId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pFilterId_p = new NpgsqlParameter("@p_filter_id", SqlNullIfEmpty(pFilterId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_gate_monitoring_get(@p_gate_id, @p_owner_id, @p_date_start, @p_date_end, @p_sort_id, @p_filter_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebGateMonitoringGet_Result>().FromSqlRaw(queryString, pGateId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSortId_p, pFilterId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }
    }
}
