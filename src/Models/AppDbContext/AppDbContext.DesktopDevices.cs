/*
 * Wraps the PostgreSQL functions behind the desktop reader screens: device types, the device list,
 * adding or changing a device, its history and its monitoring data. Reads go through FromSqlRaw
 * and come back as lists. The one write, WebDesktopDeviceModify, runs through ExecuteSqlRaw and
 * hands the device id back through a ref argument. Library and owner ids are passed to the
 * functions unchanged, so any filtering by them happens in SQL.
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
    /// The database functions of the desktop RFID readers (workplaces) and their hourly data.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// The only call here without parameters, so FromSqlRaw gets the query text alone.
        /// </summary>
        public List<WebDesktopDevicesTypesGet_Result> WebDesktopDevicesTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_desktop_devices_types_get()";

            // Выполнение запроса
            return this.Set<WebDesktopDevicesTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// A null owner or library id still reaches the function as a bound argument after
        /// SqlNullIfEmpty; what rows it then selects is up to the function.
        /// </summary>
        public List<WebDesktopDevicesGet_Result> WebDesktopDevicesGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_desktop_devices_get(@p_library_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebDesktopDevicesGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// pOperation is passed to the function as given, with no check here; pId and pDeviceId are
        /// separate arguments, and only pDeviceId is read back after the call.
        /// </summary>
        public int WebDesktopDeviceModify(int? pOperation, Guid? pId, string pName, int? pTypeId, string pCfg, string pCfg2, Guid? pLibraryId, Guid? pOwnerId, ref Guid? pDeviceId)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pTypeId_p = new NpgsqlParameter("@p_type_id", SqlNullIfEmpty(pTypeId));
            var pCfg_p = new NpgsqlParameter("@p_cfg", SqlNullIfEmpty(pCfg));
            var pCfg2_p = new NpgsqlParameter("@p_cfg2", SqlNullIfEmpty(pCfg2));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // InputOutput sends the caller's pDeviceId in and lets the value the function returns
            // be read from this parameter once the command has run.
            var pDeviceId_p = new NpgsqlParameter { ParameterName = "@p_device_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pDeviceId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_desktop_device_modify(@p_operation, @p_id, @p_name, @p_type_id, @p_cfg, @p_cfg2, @p_library_id, @p_owner_id, @p_device_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOperation_p, pId_p, pName_p, pTypeId_p, pCfg_p, pCfg2_p, pLibraryId_p, pOwnerId_p, pDeviceId_p);

            // Получение результата
            SqlRefResult(pDeviceId_p, ref pDeviceId);
            // SqlRefResult runs only after ExecuteSqlRaw, when the parameter holds what the
            // command returned; the count returned here says nothing of the device id, which the
            // caller reads from the ref argument.
            return result;
        }

        /// <summary>
        /// Sorting and paging are not done in C#: sort id, direction, page size and offset all go
        /// to the function, and the list holds whatever rows it returns.
        /// </summary>
        public List<WebDesktopDevicesHistoryGet_Result> WebDesktopDevicesHistoryGet(Guid? pLibraryId, Guid? pOwnerId, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_desktop_devices_history_get(@p_library_id, @p_owner_id, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebDesktopDevicesHistoryGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// The DateTime is bound as it is, time part and all; nothing here trims it to a day.
        /// </summary>
        public List<WebDesktopDeviceMonitoringGet_Result> WebDesktopDeviceMonitoringGet(Guid? pDeviceId, DateTime? pSelectedDate, Guid? pOwnerId)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pSelectedDate_p = new NpgsqlParameter("@p_selected_date", SqlNullIfEmpty(pSelectedDate));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_desktop_device_monitoring_get(@p_device_id, @p_selected_date, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebDesktopDeviceMonitoringGet_Result>().FromSqlRaw(queryString, pDeviceId_p, pSelectedDate_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Returns a list even for one device, so a caller wanting a single row must take it from
        /// the list and handle an empty one.
        /// </summary>
        public List<WebDesktopDeviceCurrentGet_Result> WebDesktopDeviceCurrentGet(Guid? pDeviceId, Guid? pOwnerId)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_desktop_device_current_get(@p_device_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebDesktopDeviceCurrentGet_Result>().FromSqlRaw(queryString, pDeviceId_p, pOwnerId_p).ToList();
        }
    }
}
