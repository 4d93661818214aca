/*
 * Wraps the book-updater's PostgreSQL functions, one method per function. Each method builds an
 * NpgsqlParameter per argument and runs SELECT * FROM public.<function>(...) with the values bound
 * by name. It then either maps the rows into a result type with FromSqlRaw, or runs the call with
 * ExecuteSqlRaw and returns the affected-row count. Calls run at once and do not wait for
 * SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of the book-updater service: book info, the checked book cache and the
    /// service's online status.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// The query runs when ToList is called and every row becomes a BookBookCodeGet_Result; the
        /// function's column names must match that type's mapped properties or the mapping fails.
        /// </summary>
        public List<BookBookCodeGet_Result> BookBookCodeGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.book_book_code_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<BookBookCodeGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// Like BookBookInfoUpdate but also sends the authors' names and a state id. The argument
        /// order in the query text follows the function's signature, so a new argument must be
        /// added both as a parameter and at the right place in the text.
        /// </summary>
        public int BookBookFullInfoUpdate(string pBookCode, string pBookName, string pAuthorsName, string pBookPlace, int? pIsBook, Guid? pLibraryId, int? pStateId)
        {
            // Входные параметры
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pBookName_p = new NpgsqlParameter("@p_book_name", SqlNullIfEmpty(pBookName));
            var pAuthorsName_p = new NpgsqlParameter("@p_authors_name", SqlNullIfEmpty(pAuthorsName));
            var pBookPlace_p = new NpgsqlParameter("@p_book_place", SqlNullIfEmpty(pBookPlace));
            var pIsBook_p = new NpgsqlParameter("@p_is_book", SqlNullIfEmpty(pIsBook));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pStateId_p = new NpgsqlParameter("@p_state_id", SqlNullIfEmpty(pStateId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.book_book_full_info_update(@p_book_code, @p_book_name, @p_authors_name, @p_book_place, @p_is_book, @p_library_id, @p_state_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookCode_p, pBookName_p, pAuthorsName_p, pBookPlace_p, pIsBook_p, pLibraryId_p, pStateId_p);
        }

        /// <summary>
        /// ExecuteSqlRaw drops any rows the function returns; the caller gets only the affected-row
        /// count, not a result of the update.
        /// </summary>
        public int BookBookInfoUpdate(string pBookCode, string pBookName, string pBookPlace, int? pIsBook, Guid? pLibraryId)
        {
            // Входные параметры
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pBookName_p = new NpgsqlParameter("@p_book_name", SqlNullIfEmpty(pBookName));
            var pBookPlace_p = new NpgsqlParameter("@p_book_place", SqlNullIfEmpty(pBookPlace));
            var pIsBook_p = new NpgsqlParameter("@p_is_book", SqlNullIfEmpty(pIsBook));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.book_book_info_update(@p_book_code, @p_book_name, @p_book_place, @p_is_book, @p_library_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookCode_p, pBookName_p, pBookPlace_p, pIsBook_p, pLibraryId_p);
        }

        /// <summary>
        /// Returns the library's book cache in one list; an empty list means the function returned
        /// no rows.
        /// </summary>
        public List<BookBooksCacheGet_Result> BookBooksCacheGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.book_books_cache_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<BookBooksCacheGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        /// <summary>
        /// Takes the library id first, unlike the other updates here, so its placeholder order in
        /// the text differs from theirs.
        /// </summary>
        public int BookBookKeepingUpdate(Guid? pLibraryId, string pBookCode, int? pStateId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pStateId_p = new NpgsqlParameter("@p_state_id", SqlNullIfEmpty(pStateId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.book_book_keeping_update(@p_library_id, @p_book_code, @p_state_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLibraryId_p, pBookCode_p, pStateId_p);
        }

        /// <summary>
        /// Sends a version string with the library id; same arguments as FdServiceOnlineSet, but it
        /// calls a different function.
        /// </summary>
        public int BookServiceOnlineSet(Guid? pLibraryId, string pVersion)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pVersion_p = new NpgsqlParameter("@p_version", SqlNullIfEmpty(pVersion));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.book_service_online_set(@p_library_id, @p_version)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLibraryId_p, pVersion_p);
        }
    }
}
