/*
 * Exposes the patron and book catalogue functions: paged patron lists, patron edits, RFID code and
 * photo updates, patron statistics and a paged book list. Readers bind their arguments as named
 * NpgsqlParameters, after SqlNullIfEmpty, and load rows with FromSqlRaw and ToList. Writers run
 * through Database.ExecuteSqlRaw and return its count. WebLibReaderModify also sends an
 * InputOutput row count that is handed to SqlRefResult after the call and returned through a ref
 * argument.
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
    /// The database functions of patrons and the book catalogue.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Scoped by owner only. The search, sort and paging values are forwarded as given, and no
        /// ordering is applied in C#.
        /// </summary>
        public List<WebLibReadersGet_Result> WebLibReadersGet(Guid? pOwnerId, string pSearchString, int? pSortId, int? pSortDirection, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_lib_readers_get(@p_owner_id, @p_search_string, @p_sort_id, @p_sort_direction, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebLibReadersGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pSearchString_p, pSortId_p, pSortDirection_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// pOperation is forwarded untouched; this method doesn't branch on it. The ref row count
        /// sits before the owner id, both in the signature and in the query, following the
        /// function's positional arguments. It takes the same InputOutput-then-SqlRefResult path as
        /// WebKpiServiceModify.
        /// </summary>
        public int WebLibReaderModify(int? pOperation, int? pId, string pName, string pAbisCode, string pRfidCode, string pSerialNumber, string pEmail, ref int? pRowscount, Guid? pOwnerId)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pAbisCode_p = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));
            var pSerialNumber_p = new NpgsqlParameter("@p_serial_number", SqlNullIfEmpty(pSerialNumber));
            var pEmail_p = new NpgsqlParameter("@p_email", SqlNullIfEmpty(pEmail));
            // InputOutput, so the provider can write into it while the statement runs; it is
            // handed to SqlRefResult only after ExecuteSqlRaw.
            var pRowscount_p = new NpgsqlParameter { ParameterName = "@p_rowscount", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pRowscount) };
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_lib_reader_modify(@p_operation, @p_id, @p_name, @p_abis_code, @p_rfid_code, @p_serial_number, @p_email, @p_rowscount, @p_owner_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOperation_p, pId_p, pName_p, pAbisCode_p, pRfidCode_p, pSerialNumber_p, pEmail_p, pRowscount_p, pOwnerId_p);

            // Получение результата
            SqlRefResult(pRowscount_p, ref pRowscount);
            // Returns ExecuteSqlRaw's count; the function's row count reaches the caller through
            // pRowscount.
            return result;
        }

        /// <summary>
        /// Sets the RFID code for one patron id. The string is bound as given, with no format check
        /// here.
        /// </summary>
        public int WebReaderRfidCodeSet(int? pPatronId, string pRfidCode)
        {
            // Входные параметры
            var pPatronId_p = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_reader_rfid_code_set(@p_patron_id, @p_rfid_code)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pPatronId_p, pRfidCode_p);
        }

        /// <summary>
        /// The photo bytes go in one parameter, which Npgsql maps to bytea, so the whole array is
        /// held in memory for the call.
        /// </summary>
        public int WebReaderPhotoModify(int? pPatronId, byte[] pPhoto)
        {
            // Входные параметры
            var pPatronId_p = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            var pPhoto_p = new NpgsqlParameter("@p_photo", SqlNullIfEmpty(pPhoto));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_reader_photo_modify(@p_patron_id, @p_photo)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pPatronId_p, pPhoto_p);
        }

        /// <summary>
        /// Statistics keyed only by owner id; returns the function's rows as a list.
        /// </summary>
        public List<WebReadersStatsGet_Result> WebReadersStatsGet(Guid? pOwnerId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_readers_stats_get(@p_owner_id)";

            // Выполнение запроса
            return this.Set<WebReadersStatsGet_Result>().FromSqlRaw(queryString, pOwnerId_p).ToList();
        }

        /// <summary>
        /// The owner comes before the library here, the reverse of WebGatesGet, matching this
        /// function's argument order. The search and paging values are forwarded as given.
        /// </summary>
        public List<WebLibBooksGet_Result> WebLibBooksGet(Guid? pOwnerId, Guid? pLibraryId, string pSearchString, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_lib_books_get(@p_owner_id, @p_library_id, @p_search_string, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebLibBooksGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pLibraryId_p, pSearchString_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }
    }
}
