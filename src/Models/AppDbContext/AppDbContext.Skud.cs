/*
 * Calls the access-control (SKUD) set-returning functions in the public schema of the PostgreSQL
 * database and gives their rows or outcome to the caller. Read methods build named NpgsqlParameter
 * objects, run the SQL through Set<T>().FromSqlRaw and materialize the rows with ToList, so the
 * query runs before the method returns. Modify methods run the SQL through Database.ExecuteSqlRaw
 * instead, which returns an int rather than rows. They send the new record's id as an InputOutput
 * parameter and copy it back into the caller's ref argument with SqlRefResult. The methods share
 * no state beyond the context's Database and model, and need no order of calls between them.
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
    /// The database functions of the access-control systems (SKUD): entrances, zones, readers,
    /// antennas and pass events.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Runs the parameterless lookup function and returns its rows as a list; Set&lt;T&gt;
        /// requires WebAcsDirectionTypesGet_Result to be part of the context's model, or FromSqlRaw
        /// cannot map the rows.
        /// </summary>
        public List<WebAcsDirectionTypesGet_Result> WebAcsDirectionTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_direction_types_get()";

            // Выполнение запроса
            return this.Set<WebAcsDirectionTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// Same lookup pattern as WebAcsDirectionTypesGet, for the reader types function; the
        /// result type must likewise be in the model.
        /// </summary>
        public List<WebAcsReadersTypesGet_Result> WebAcsReadersTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_readers_types_get()";

            // Выполнение запроса
            return this.Set<WebAcsReadersTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// Returns the access-control records for a library and owner. Both filters are nullable
        /// and pass through SqlNullIfEmpty before binding, so what an absent filter means is
        /// decided inside the database function, not here.
        /// </summary>
        public List<WebAcsGet_Result> WebAcsGet(Guid? pLibraryId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // Each ParameterName must match a placeholder in queryString; Npgsql binds by these
            // names, so adding an argument means changing both the string and the argument list of
            // FromSqlRaw.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_get(@p_library_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebAcsGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Returns pass events for a library and owner inside a date window, with sorting and
        /// paging values passed through unchanged. Every argument is nullable, and none is checked
        /// or defaulted in C#.
        /// </summary>
        public List<WebAcsEventsGet_Result> WebAcsEventsGet(Guid? pLibraryId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // The start and end dates are bound as given; whether the bounds are inclusive is
            // decided by the function.
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            // Rows per page and offset are not range-checked here, so zero or negative values
            // reach the function as they are.
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_events_get(@p_library_id, @p_owner_id, @p_date_start, @p_date_end, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebAcsEventsGet_Result>().FromSqlRaw(queryString, pLibraryId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Variant of WebAcsEventsGet that filters by a level and level id instead of a library
        /// Guid; the sorting, paging and date arguments are bound the same way.
        /// </summary>
        public List<WebAcsAdvancedEventsGet_Result> WebAcsAdvancedEventsGet(int? pLevel, int? pLevelId, Guid? pOwnerId, DateTime? pDateStart, DateTime? pDateEnd, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pLevel_p = new NpgsqlParameter("@p_level", SqlNullIfEmpty(pLevel));
            // Level and level id are both ints, unlike the Guid library filter of WebAcsEventsGet;
            // which rows they select is decided inside the function.
            var pLevelId_p = new NpgsqlParameter("@p_level_id", SqlNullIfEmpty(pLevelId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pDateStart_p = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            var pDateEnd_p = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_advanced_events_get(@p_level, @p_level_id, @p_owner_id, @p_date_start, @p_date_end, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebAcsAdvancedEventsGet_Result>().FromSqlRaw(queryString, pLevel_p, pLevelId_p, pOwnerId_p, pDateStart_p, pDateEnd_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// Creates or changes an entrance through web_acs_entrance_modify. ExecuteSqlRaw discards
        /// any rows the SELECT returns, so the only data sent back to the caller is the ref
        /// pEntranceId, which is set from the InputOutput parameter after the call. If
        /// ExecuteSqlRaw throws, SqlRefResult is never reached and pEntranceId keeps its old value.
        /// </summary>
        public int WebAcsEntranceModify(int? pId, string pName, Guid? pLibraryId, Guid? pOwnerId, ref int? pEntranceId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // InputOutput lets the caller's current pEntranceId go in as the last function
            // argument and lets its Value be read after execution; the object initializer is used
            // because the two-argument constructor does not set Direction.
            var pEntranceId_p = new NpgsqlParameter { ParameterName = "@p_entrance_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pEntranceId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_entrance_modify(@p_id, @p_name, @p_library_id, @p_owner_id, @p_entrance_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pLibraryId_p, pOwnerId_p, pEntranceId_p);

            // Получение результата
            SqlRefResult(pEntranceId_p, ref pEntranceId);
            // The returned int is the count reported by ExecuteSqlRaw, not the entrance id;
            // callers that need the id must read the ref argument.
            return result;
        }

        /// <summary>
        /// Creates or changes a zone, tying it to an entrance and a direction type (see
        /// WebAcsDirectionTypesGet). The zone id comes back through the ref pZoneId in the same way
        /// as in WebAcsEntranceModify.
        /// </summary>
        public int WebAcsZoneModify(int? pId, string pName, int? pEntranceId, int? pDirectionTypeId, Guid? pOwnerId, ref int? pZoneId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pEntranceId_p = new NpgsqlParameter("@p_entrance_id", SqlNullIfEmpty(pEntranceId));
            var pDirectionTypeId_p = new NpgsqlParameter("@p_direction_type_id", SqlNullIfEmpty(pDirectionTypeId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Read back through SqlRefResult only after ExecuteSqlRaw has run; reading it earlier
            // would give back the value that was sent.
            var pZoneId_p = new NpgsqlParameter { ParameterName = "@p_zone_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pZoneId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_zone_modify(@p_id, @p_name, @p_entrance_id, @p_direction_type_id, @p_owner_id, @p_zone_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pEntranceId_p, pDirectionTypeId_p, pOwnerId_p, pZoneId_p);

            // Получение результата
            SqlRefResult(pZoneId_p, ref pZoneId);
            // Count from ExecuteSqlRaw; the zone id is in pZoneId.
            return result;
        }

        /// <summary>
        /// Creates or changes a reader with its network address, reader type (see
        /// WebAcsReadersTypesGet) and entrance. The address is sent as a string and the port as an
        /// int, with no format check in C#.
        /// </summary>
        public int WebAcsReaderModify(int? pId, string pName, string pIpAddress, int? pIpPort, int? pReaderTypeId, int? pEntranceId, Guid? pOwnerId, ref int? pReaderId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pIpAddress_p = new NpgsqlParameter("@p_ip_address", SqlNullIfEmpty(pIpAddress));
            // The port is not range-checked here; a value such as 70000 reaches the function
            // unchanged.
            var pIpPort_p = new NpgsqlParameter("@p_ip_port", SqlNullIfEmpty(pIpPort));
            var pReaderTypeId_p = new NpgsqlParameter("@p_reader_type_id", SqlNullIfEmpty(pReaderTypeId));
            var pEntranceId_p = new NpgsqlParameter("@p_entrance_id", SqlNullIfEmpty(pEntranceId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Holds the reader id both ways, following the same InputOutput pattern as the other
            // modify methods.
            var pReaderId_p = new NpgsqlParameter { ParameterName = "@p_reader_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pReaderId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_reader_modify(@p_id, @p_name, @p_ip_address, @p_ip_port, @p_reader_type_id, @p_entrance_id, @p_owner_id, @p_reader_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pIpAddress_p, pIpPort_p, pReaderTypeId_p, pEntranceId_p, pOwnerId_p, pReaderId_p);

            // Получение результата
            SqlRefResult(pReaderId_p, ref pReaderId);
            // Count from ExecuteSqlRaw; the reader id is in pReaderId.
            return result;
        }

        /// <summary>
        /// Creates or changes an antenna, tying a port number on a reader to a zone, so it links
        /// the records made by WebAcsReaderModify and WebAcsZoneModify. The antenna id comes back
        /// through the ref pAntennaId.
        /// </summary>
        public int WebAcsAntennaModify(int? pId, string pName, int? pReaderPortNumber, int? pZoneId, int? pReaderId, Guid? pOwnerId, ref int? pAntennaId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            // Bound as given; it is not checked here against the ports the reader has.
            var pReaderPortNumber_p = new NpgsqlParameter("@p_reader_port_number", SqlNullIfEmpty(pReaderPortNumber));
            var pZoneId_p = new NpgsqlParameter("@p_zone_id", SqlNullIfEmpty(pZoneId));
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Read back after execution into pAntennaId through SqlRefResult.
            var pAntennaId_p = new NpgsqlParameter { ParameterName = "@p_antenna_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pAntennaId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_acs_antenna_modify(@p_id, @p_name, @p_reader_port_number, @p_zone_id, @p_reader_id, @p_owner_id, @p_antenna_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pReaderPortNumber_p, pZoneId_p, pReaderId_p, pOwnerId_p, pAntennaId_p);

            // Получение результата
            SqlRefResult(pAntennaId_p, ref pAntennaId);
            // Count from ExecuteSqlRaw; the antenna id is in pAntennaId.
            return result;
        }
    }
}
