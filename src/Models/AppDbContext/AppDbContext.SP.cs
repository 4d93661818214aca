/*
 * Exposes PostgreSQL functions in the public schema as methods on the EF Core context. Each method
 * wraps its arguments in named NpgsqlParameter objects, passing every value through
 * SqlNullIfEmpty, and runs a fixed SELECT * FROM public.function(...) text that names those
 * parameters. List-returning methods read rows through Set<T>().FromSqlRaw, or through
 * Database.SqlQueryRaw<string> in ItCoordinatesGet. Int-returning methods run ExecuteSqlRaw and
 * return its count, never a row. Methods with a ref id add an InputOutput parameter and call
 * SqlRefResult after the statement has run. Async twins repeat the SQL and return EF's task
 * unawaited.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using NpgsqlTypes;


namespace Service.Models.AppDbContext
{
    public partial class AppDbContext : DbContext
    {

        public List<ItStationTypeGet_Result> ItStationTypeGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_type_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationTypeGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Asynchronous twin of ItStationTypeGet with the same SQL text, so a change to the
        /// function call must be made in both. The task comes straight from ToListAsync without
        /// await. The context must not start another operation until the caller has awaited it,
        /// because a DbContext does not support concurrent operations.
        /// </summary>
        public Task<List<ItStationTypeGet_Result>> ItStationTypeGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_type_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationTypeGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }

        public List<ItStationsBannersGet_Result> ItStationsBannersGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_stations_banners_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationsBannersGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        // Вызов для работы ассинхронно Задачи
        public Task<List<ItStationsBannersGet_Result>> ItStationsBannersGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_stations_banners_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationsBannersGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }


        /// <summary>
        /// Reads public.it_stations_with_coordinates_get for pSn into
        /// ItStationsWithCoordinatesGet_Result. The query text is a constant and pSn travels only
        /// as a parameter value, so it is never spliced into the SQL string itself.
        /// </summary>
        public List<ItStationsWithCoordinatesGet_Result> ItStationsWithCoordinatesGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_stations_with_coordinates_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationsWithCoordinatesGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Async counterpart of ItStationsWithCoordinatesGet. The SQL text is duplicated and has to
        /// be kept identical to the synchronous version.
        /// </summary>
        public Task<List<ItStationsWithCoordinatesGet_Result>> ItStationsWithCoordinatesGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_stations_with_coordinates_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationsWithCoordinatesGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }


        /// <summary>
        /// Returns the rows of public.it_storage_occupied_cells_by_library_get for pSn as
        /// ItStorageOccupiedCellsByLibraryGet_Result. With SELECT *, the column set comes entirely
        /// from the function's definition, so the result type and the function have to change
        /// together.
        /// </summary>
        public List<ItStorageOccupiedCellsByLibraryGet_Result> ItStorageOccupiedCellsByLibraryGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_occupied_cells_by_library_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStorageOccupiedCellsByLibraryGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Async twin of ItStorageOccupiedCellsByLibraryGet with the same SQL text. Database errors
        /// reach the caller when the returned task is awaited.
        /// </summary>
        public Task<List<ItStorageOccupiedCellsByLibraryGet_Result>> ItStorageOccupiedCellsByLibraryGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_occupied_cells_by_library_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStorageOccupiedCellsByLibraryGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }


        public List<ItStorageOccupiedCellsGet_Result> ItStorageOccupiedCellsGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_occupied_cells_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStorageOccupiedCellsGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Async twin of ItStorageOccupiedCellsGet. An error while building the parameter is thrown
        /// directly by this method, because it is not itself async. Errors from the query surface
        /// only when the task is awaited.
        /// </summary>
        public Task<List<ItStorageOccupiedCellsGet_Result>> ItStorageOccupiedCellsGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_occupied_cells_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStorageOccupiedCellsGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }


        /// <summary>
        /// Calls public.it_storage_pickup_things with three arguments in the order sn, recid,
        /// dateclose. ExecuteSqlRaw discards any rows the function returns. The int it hands back
        /// is the row count reported for the statement, so callers should not read it as the
        /// function's own return value.
        /// </summary>
        public int ItStoragePickupThings(string pSn, int? pRecid, DateTime? pDateclose)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
           // Nullable ints go through the same SqlNullIfEmpty helper as the string above, so one
           // helper name serves both value types and reference types here.
           var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
           // No NpgsqlDbType is set on any parameter in this file. Npgsql therefore infers the
           // PostgreSQL type from the value it receives, and that type has to be one the
           // function's p_dateclose argument accepts.
           var pDateclose_p = new NpgsqlParameter("@p_dateclose", SqlNullIfEmpty(pDateclose));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_pickup_things(@p_sn, @p_recid, @p_dateclose)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pRecid_p, pDateclose_p);
        }

        /// <summary>
        /// Async form of ItStoragePickupThings. ExecuteSqlRawAsync is returned unawaited, so the
        /// count is available only once the caller awaits the task.
        /// </summary>
        public Task<int> ItStoragePickupThingsAsync(string pSn, int? pRecid, DateTime? pDateclose)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                // The order of the placeholders in the SQL text decides which function argument
                // each value reaches. The order of the ExecuteSqlRawAsync argument list does not
                // matter for binding, since the parameters are named.
                var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
                var pDateclose_p = new NpgsqlParameter("@p_dateclose", SqlNullIfEmpty(pDateclose));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_pickup_things(@p_sn, @p_recid, @p_dateclose)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pSn_p, pRecid_p, pDateclose_p);
        }


        public int ItStoragePutThings(string pSn, int? pCellno, string pReaderrfid, string pReaderfio, DateTime? pDateopen, ref int? newId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                // pCellno is the second function argument, after @p_sn. Adding an argument means
                // editing both the parameter list and the SQL text, or the call no longer lines up
                // with the function.
                var pCellno_p = new NpgsqlParameter("@p_cellno", SqlNullIfEmpty(pCellno));
                // pReaderrfid and pReaderfio are both strings. Swapping them at the call site
                // still compiles and silently sends each value to the other function argument.
                var pReaderrfid_p = new NpgsqlParameter("@p_readerrfid", SqlNullIfEmpty(pReaderrfid));
                var pReaderfio_p = new NpgsqlParameter("@p_readerfio", SqlNullIfEmpty(pReaderfio));
                // pDateopen is handled like pDateclose in ItStoragePickupThings: its database type
                // is inferred from the value, not declared.
                var pDateopen_p = new NpgsqlParameter("@p_dateopen", SqlNullIfEmpty(pDateopen));
                // InputOutput sends the caller's newId in and lets the function write it back.
                // Value goes through SqlNullIfEmpty like the other arguments: Npgsql refuses a
                // plain null.
                var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId), Size = Int32.MaxValue };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_put_things(@p_sn, @p_cellno, @p_readerrfid, @p_readerfio, @p_dateopen, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pCellno_p, pReaderrfid_p, pReaderfio_p, pDateopen_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // result is the count from ExecuteSqlRaw; the id reaches the caller only through
            // newId. SqlRefResult has to run after ExecuteSqlRaw, because an InputOutput
            // parameter's value is refreshed only once the command has executed.
            return result;
        }


        /// <summary>
        /// Reads public.it_vending_books_get for pSn into ItVendingBooksGet_Result. An unmatched
        /// pSn gives whatever the function returns, and no rows become an empty list, not null.
        /// </summary>
        public List<ItVendingBooksGet_Result> ItVendingBooksGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_books_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItVendingBooksGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Async twin of ItVendingBooksGet. Keep its SQL text identical to the synchronous method.
        /// </summary>
        public Task<List<ItVendingBooksGet_Result>> ItVendingBooksGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_books_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItVendingBooksGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }


        /// <summary>
        /// Calls public.it_vending_cancel with sn, recid and masterid in that order. pRecid and
        /// pMasterid are both int?, so only the parameter names guard their order at the call site.
        /// </summary>
        public int ItVendingCancel(string pSn, int? pRecid, int? pMasterid)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
                var pMasterid_p = new NpgsqlParameter("@p_masterid", SqlNullIfEmpty(pMasterid));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_cancel(@p_sn, @p_recid, @p_masterid)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pRecid_p, pMasterid_p);
        }

        /// <summary>
        /// Async twin of ItVendingCancel. The count arrives when the returned task is awaited.
        /// </summary>
        public Task<int> ItVendingCancelAsync(string pSn, int? pRecid, int? pMasterid)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
                var pMasterid_p = new NpgsqlParameter("@p_masterid", SqlNullIfEmpty(pMasterid));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_cancel(@p_sn, @p_recid, @p_masterid)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pSn_p, pRecid_p, pMasterid_p);
        }


        public int ItVendingPutBook(string pSn, int? pCellno, string pBookcode, string pBookname, int? pMasterid, ref int? newId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pCellno_p = new NpgsqlParameter("@p_cellno", SqlNullIfEmpty(pCellno));
                // pBookcode and pBookname are adjacent strings. Swapping them compiles and reaches
                // the function as swapped arguments.
                var pBookcode_p = new NpgsqlParameter("@p_bookcode", SqlNullIfEmpty(pBookcode));
                var pBookname_p = new NpgsqlParameter("@p_bookname", SqlNullIfEmpty(pBookname));
                var pMasterid_p = new NpgsqlParameter("@p_masterid", SqlNullIfEmpty(pMasterid));
                // @new_id is the sixth and last placeholder in the SQL text. Moving it in one
                // place but not the other misaligns it with the function's arguments.
                var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId), Size = Int32.MaxValue };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_put_book(@p_sn, @p_cellno, @p_bookcode, @p_bookname, @p_masterid, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pCellno_p, pBookcode_p, pBookname_p, pMasterid_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // This is the row count, not the id. Read the id from newId after the call.
            return result;
        }


        /// <summary>
        /// Calls public.it_vending_take_book with sn, recid and usercode. The int result is
        /// ExecuteSqlRaw's count, not a value from the function.
        /// </summary>
        public int ItVendingTakeBook(string pSn, int? pRecid, string pUsercode)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
                var pUsercode_p = new NpgsqlParameter("@p_usercode", SqlNullIfEmpty(pUsercode));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_take_book(@p_sn, @p_recid, @p_usercode)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pRecid_p, pUsercode_p);
        }

        /// <summary>
        /// Async twin of ItVendingTakeBook with the same three placeholders in the same order.
        /// </summary>
        public Task<int> ItVendingTakeBookAsync(string pSn, int? pRecid, string pUsercode)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
                var pUsercode_p = new NpgsqlParameter("@p_usercode", SqlNullIfEmpty(pUsercode));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_take_book(@p_sn, @p_recid, @p_usercode)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pSn_p, pRecid_p, pUsercode_p);
        }


        /// <summary>
        /// Passes fifteen values to public.it_visitor_photo_add: thirteen int? values followed by
        /// two byte arrays. Any permutation of the thirteen same-typed int? arguments still
        /// compiles. The SQL text fixes which function argument each one reaches; for example,
        /// pSimilarity is the eleventh and pSex the thirteenth.
        /// </summary>
        public int ItVisitorPhotoAdd(int? pCameraid, int? pReaderid, int? pAge, int? pAttraction, int? pBeard, int? pEmotion, int? pEyes, int? pGlasses, int? pMask, int? pMouth, int? pSimilarity, int? pRace, int? pSex, byte[] pPhoto, byte[] pFullcadre)
        {
            // Входные параметры
            var pCameraid_p = new NpgsqlParameter("@p_cameraid", SqlNullIfEmpty(pCameraid));
                // pCameraid and pReaderid are the first two function arguments, matching their
                // order in the SQL text below.
                var pReaderid_p = new NpgsqlParameter("@p_readerid", SqlNullIfEmpty(pReaderid));
                var pAge_p = new NpgsqlParameter("@p_age", SqlNullIfEmpty(pAge));
                var pAttraction_p = new NpgsqlParameter("@p_attraction", SqlNullIfEmpty(pAttraction));
                var pBeard_p = new NpgsqlParameter("@p_beard", SqlNullIfEmpty(pBeard));
                var pEmotion_p = new NpgsqlParameter("@p_emotion", SqlNullIfEmpty(pEmotion));
                var pEyes_p = new NpgsqlParameter("@p_eyes", SqlNullIfEmpty(pEyes));
                var pGlasses_p = new NpgsqlParameter("@p_glasses", SqlNullIfEmpty(pGlasses));
                var pMask_p = new NpgsqlParameter("@p_mask", SqlNullIfEmpty(pMask));
                var pMouth_p = new NpgsqlParameter("@p_mouth", SqlNullIfEmpty(pMouth));
                // pSimilarity is the eleventh placeholder, directly after @p_mouth.
                var pSimilarity_p = new NpgsqlParameter("@p_similarity", SqlNullIfEmpty(pSimilarity));
                var pRace_p = new NpgsqlParameter("@p_race", SqlNullIfEmpty(pRace));
                var pSex_p = new NpgsqlParameter("@p_sex", SqlNullIfEmpty(pSex));
                // pPhoto is passed as a byte array in a single parameter, so the whole array is
                // held in memory and sent with the statement.
                var pPhoto_p = new NpgsqlParameter("@p_photo", SqlNullIfEmpty(pPhoto));
                // pFullcadre is bound the same way as pPhoto and is the fifteenth and last
                // argument.
                var pFullcadre_p = new NpgsqlParameter("@p_fullcadre", SqlNullIfEmpty(pFullcadre));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_visitor_photo_add(@p_cameraid, @p_readerid, @p_age, @p_attraction, @p_beard, @p_emotion, @p_eyes, @p_glasses, @p_mask, @p_mouth, @p_similarity, @p_race, @p_sex, @p_photo, @p_fullcadre)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pCameraid_p, pReaderid_p, pAge_p, pAttraction_p, pBeard_p, pEmotion_p, pEyes_p, pGlasses_p, pMask_p, pMouth_p, pSimilarity_p, pRace_p, pSex_p, pPhoto_p, pFullcadre_p);
        }

        /// <summary>
        /// Async twin of ItVisitorPhotoAdd. Both copies of the fifteen-parameter list and the SQL
        /// text must change together.
        /// </summary>
        public Task<int> ItVisitorPhotoAddAsync(int? pCameraid, int? pReaderid, int? pAge, int? pAttraction, int? pBeard, int? pEmotion, int? pEyes, int? pGlasses, int? pMask, int? pMouth, int? pSimilarity, int? pRace, int? pSex, byte[] pPhoto, byte[] pFullcadre)
        {
            // Входные параметры
            var pCameraid_p = new NpgsqlParameter("@p_cameraid", SqlNullIfEmpty(pCameraid));
                var pReaderid_p = new NpgsqlParameter("@p_readerid", SqlNullIfEmpty(pReaderid));
                var pAge_p = new NpgsqlParameter("@p_age", SqlNullIfEmpty(pAge));
                var pAttraction_p = new NpgsqlParameter("@p_attraction", SqlNullIfEmpty(pAttraction));
                var pBeard_p = new NpgsqlParameter("@p_beard", SqlNullIfEmpty(pBeard));
                var pEmotion_p = new NpgsqlParameter("@p_emotion", SqlNullIfEmpty(pEmotion));
                var pEyes_p = new NpgsqlParameter("@p_eyes", SqlNullIfEmpty(pEyes));
                var pGlasses_p = new NpgsqlParameter("@p_glasses", SqlNullIfEmpty(pGlasses));
                var pMask_p = new NpgsqlParameter("@p_mask", SqlNullIfEmpty(pMask));
                var pMouth_p = new NpgsqlParameter("@p_mouth", SqlNullIfEmpty(pMouth));
                var pSimilarity_p = new NpgsqlParameter("@p_similarity", SqlNullIfEmpty(pSimilarity));
                var pRace_p = new NpgsqlParameter("@p_race", SqlNullIfEmpty(pRace));
                var pSex_p = new NpgsqlParameter("@p_sex", SqlNullIfEmpty(pSex));
                var pPhoto_p = new NpgsqlParameter("@p_photo", SqlNullIfEmpty(pPhoto));
                // As in the synchronous method, pFullcadre stays last so that it lines up with
                // @p_fullcadre at the end of the SQL text.
                var pFullcadre_p = new NpgsqlParameter("@p_fullcadre", SqlNullIfEmpty(pFullcadre));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_visitor_photo_add(@p_cameraid, @p_readerid, @p_age, @p_attraction, @p_beard, @p_emotion, @p_eyes, @p_glasses, @p_mask, @p_mouth, @p_similarity, @p_race, @p_sex, @p_photo, @p_fullcadre)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pCameraid_p, pReaderid_p, pAge_p, pAttraction_p, pBeard_p, pEmotion_p, pEyes_p, pGlasses_p, pMask_p, pMouth_p, pSimilarity_p, pRace_p, pSex_p, pPhoto_p, pFullcadre_p);
        }


        /// <summary>
        /// Calls public.mob_books_cache_add_update with a Guid? library id and a string pBooks.
        /// pBooks is sent whole as one parameter value; nothing here parses or splits its content.
        /// </summary>
        public int MobBooksCacheAddUpdate(Guid? pLibraryid, string pBooks)
        {
            // Входные параметры
            var pLibraryid_p = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
                // pBooks is the second and last placeholder, after @p_libraryid.
                var pBooks_p = new NpgsqlParameter("@p_books", SqlNullIfEmpty(pBooks));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_books_cache_add_update(@p_libraryid, @p_books)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLibraryid_p, pBooks_p);
        }

        /// <summary>
        /// Async twin of MobBooksCacheAddUpdate. The task is returned unawaited.
        /// </summary>
        public Task<int> MobBooksCacheAddUpdateAsync(Guid? pLibraryid, string pBooks)
        {
            // Входные параметры
            var pLibraryid_p = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
                var pBooks_p = new NpgsqlParameter("@p_books", SqlNullIfEmpty(pBooks));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_books_cache_add_update(@p_libraryid, @p_books)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pLibraryid_p, pBooks_p);
        }


        public List<MobKpiCamerasGet_Result> MobKpiCamerasGet(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_cameras_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<MobKpiCamerasGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToList();
        }

        public Task<List<MobKpiCamerasGet_Result>> MobKpiCamerasGetAsync(Guid? pLibraryId)
        {
            // Входные параметры
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_cameras_get(@p_library_id)";

            // Выполнение запроса
            return this.Set<MobKpiCamerasGet_Result>().FromSqlRaw(queryString, pLibraryId_p).ToListAsync();
        }


        /// <summary>
        /// Reads public.mob_kpi_dashboard_get for a single int? login id into
        /// MobKpiDashboardGet_Result. A null id is still sent as an argument rather than omitted.
        /// </summary>
        public List<MobKpiDashboardGet_Result> MobKpiDashboardGet(int? pLoginId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_dashboard_get(@p_login_id)";

            // Выполнение запроса
            return this.Set<MobKpiDashboardGet_Result>().FromSqlRaw(queryString, pLoginId_p).ToList();
        }

        /// <summary>
        /// Async twin of MobKpiDashboardGet.
        /// </summary>
        public Task<List<MobKpiDashboardGet_Result>> MobKpiDashboardGetAsync(int? pLoginId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_dashboard_get(@p_login_id)";

            // Выполнение запроса
            return this.Set<MobKpiDashboardGet_Result>().FromSqlRaw(queryString, pLoginId_p).ToListAsync();
        }


        public List<MobKpiLibrariesGet_Result> MobKpiLibrariesGet(Guid? pOwnerId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_libraries_get(@p_owner_id)";

            // Выполнение запроса
            return this.Set<MobKpiLibrariesGet_Result>().FromSqlRaw(queryString, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Async twin of MobKpiLibrariesGet.
        /// </summary>
        public Task<List<MobKpiLibrariesGet_Result>> MobKpiLibrariesGetAsync(Guid? pOwnerId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_libraries_get(@p_owner_id)";

            // Выполнение запроса
            return this.Set<MobKpiLibrariesGet_Result>().FromSqlRaw(queryString, pOwnerId_p).ToListAsync();
        }


        public int MobKpiPatronAdd(Guid? pOwnerId, string pName, string pAbisCode, string pComment, ref int? pNewId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
                var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
                // pAbisCode sits between pName and pComment, and all three are strings, so their
                // order at the call site is not checked by the compiler.
                var pAbisCode_p = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
                var pComment_p = new NpgsqlParameter("@p_comment", SqlNullIfEmpty(pComment));
                // Size is set to Int32.MaxValue, as in ItStoragePutThings and ItVendingPutBook.
                // The reader, safe-keeper and station methods further down leave Size unset on
                // their InputOutput parameters.
                var pNewId_p = new NpgsqlParameter { ParameterName = "@p_new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pNewId), Size = Int32.MaxValue };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_patron_add(@p_owner_id, @p_name, @p_abis_code, @p_comment, @p_new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOwnerId_p, pName_p, pAbisCode_p, pComment_p, pNewId_p);

            // Получение результата
            SqlRefResult(pNewId_p, ref pNewId);
            // result is the row count; the id written back is in pNewId.
            return result;
        }

        /// <summary>
        /// Reads public.it_libraries_get for an owner Guid into ItLibrariesGet_Result. This method
        /// and every method after it in this class is synchronous only, so callers on async paths
        /// block on ToList.
        /// </summary>
        public List<ItLibrariesGet_Result> ItLibrariesGet(Guid? pOwnerId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_libraries_get(@p_owner_id)";

            // Выполнение запроса
            return this.Set<ItLibrariesGet_Result>().FromSqlRaw(queryString, pOwnerId_p).ToList();
        }

        public List<ItBookCasesGet_Result> ItBookCasesGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_cases_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItBookCasesGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Needs no mapped result type, unlike the other reads: SqlQueryRaw&lt;string&gt; turns
        /// each returned row into one string. The function's result therefore has to be readable as
        /// a single string column per row.
        /// </summary>
        public List<string> ItCoordinatesGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_coordinates_get(@p_sn)";

            // Выполнение запроса
            return Database.SqlQueryRaw<string>(queryString, pSn_p).ToList();
        }

        public List<ItBookRateGet_Result> ItBookRateGet(string pBookCode, string pSn)
        {
            // Входные параметры
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_rate_get(@p_book_code, @p_sn)";

            // Выполнение запроса
            return this.Set<ItBookRateGet_Result>().FromSqlRaw(queryString, pBookCode_p, pSn_p).ToList();
        }

        /// <summary>
        /// Sends seven values to public.it_book_user_rating_add in the order book code, book name,
        /// user code, user name, rate, volume complete, sn. Four of them are strings and two are
        /// int?, so swaps within either group compile silently. The return value is ExecuteSqlRaw's
        /// count.
        /// </summary>
        public int ItBookUserRatingAdd(string pBookCode, string pBookName, string pUserCode, string pUserName, int? pRate, int? pVolumeComplete, string pSn)
        {
            // Входные параметры
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pBookName_p = new NpgsqlParameter("@p_book_name", SqlNullIfEmpty(pBookName));
            var pUserCode_p = new NpgsqlParameter("@p_user_code", SqlNullIfEmpty(pUserCode));
            var pUserName_p = new NpgsqlParameter("@p_user_name", SqlNullIfEmpty(pUserName));
            // pRate is forwarded as given. No range check happens on this side.
            var pRate_p = new NpgsqlParameter("@p_rate", SqlNullIfEmpty(pRate));
            var pVolumeComplete_p = new NpgsqlParameter("@p_volume_complete", SqlNullIfEmpty(pVolumeComplete));
            // pSn is the seventh and last placeholder in this call.
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_user_rating_add(@p_book_code, @p_book_name, @p_user_code, @p_user_name, @p_rate, @p_volume_complete, @p_sn)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookCode_p, pBookName_p, pUserCode_p, pUserName_p, pRate_p, pVolumeComplete_p, pSn_p);
        }

        /// <summary>
        /// Calls public.it_books_cache_add_update with sn first and book code second, and returns
        /// the statement's count.
        /// </summary>
        public int ItBooksCacheAddUpdate(string pSn, string pBookCode)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_books_cache_add_update(@p_sn, @p_book_code)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pBookCode_p);
        }

        /// <summary>
        /// Sends book code, name, pIsOnShelf, sn and pTakesCount to
        /// public.it_book_shelves_event_add. pIsOnShelf is declared int?, not bool?, so callers
        /// pass a number for it.
        /// </summary>
        public int ItBookShelvesEventAdd(string pBookCode, string pBookName, int? pIsOnShelf, string pSn, int? pTakesCount)
        {
            // Входные параметры
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pBookName_p = new NpgsqlParameter("@p_book_name", SqlNullIfEmpty(pBookName));
            var pIsOnShelf_p = new NpgsqlParameter("@p_is_on_shelf", SqlNullIfEmpty(pIsOnShelf));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            // pTakesCount is the fifth and last argument, after @p_sn.
            var pTakesCount_p = new NpgsqlParameter("@p_takes_count", SqlNullIfEmpty(pTakesCount));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_shelves_event_add(@p_book_code, @p_book_name, @p_is_on_shelf, @p_sn, @p_takes_count)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookCode_p, pBookName_p, pIsOnShelf_p, pSn_p, pTakesCount_p);
        }

        /// <summary>
        /// Reads public.it_book_keeping_search with the search text as a parameter value. The text
        /// reaches the function unchanged, because no trimming or escaping happens here.
        /// </summary>
        public List<ItBookKeepingSearch_Result> ItBookKeepingSearch(string pSearchString, string pSn)
        {
            // Входные параметры
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_keeping_search(@p_search_string, @p_sn)";

            // Выполнение запроса
            return this.Set<ItBookKeepingSearch_Result>().FromSqlRaw(queryString, pSearchString_p, pSn_p).ToList();
        }

        /// <summary>
        /// Like ItBookKeepingSearch, but it calls public.it_book_full_text_search with a third int?
        /// pRank. A null pRank is still sent as an argument, and how it is treated is left to the
        /// function.
        /// </summary>
        public List<ItBookFullTextSearch_Result> ItBookFullTextSearch(string pSearchString, string pSn, int? pRank)
        {
            // Входные параметры
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pRank_p = new NpgsqlParameter("@p_rank", SqlNullIfEmpty(pRank));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_full_text_search(@p_search_string, @p_sn, @p_rank)";

            // Выполнение запроса
            return this.Set<ItBookFullTextSearch_Result>().FromSqlRaw(queryString, pSearchString_p, pSn_p, pRank_p).ToList();
        }

        /// <summary>
        /// Takes the same arguments as ItBookRateGet but calls public.it_book_rate2_get and maps to
        /// ItBookRate2Get_Result. The result types are separate, so a column change in one function
        /// affects only its own method.
        /// </summary>
        public List<ItBookRate2Get_Result> ItBookRate2Get(string pBookCode, string pSn)
        {
            // Входные параметры
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_book_rate2_get(@p_book_code, @p_sn)";

            // Выполнение запроса
            return this.Set<ItBookRate2Get_Result>().FromSqlRaw(queryString, pBookCode_p, pSn_p).ToList();
        }

        /// <summary>
        /// Calls public.it_smart_shelf_all_books_offline_set for pSn and returns the count from
        /// ExecuteSqlRaw; no rows are read back.
        /// </summary>
        public int ItSmartShelfAllBooksOfflineSet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_smart_shelf_all_books_offline_set(@p_sn)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p);
        }

        /// <summary>
        /// Uses the same single-argument command shape for public.it_smart_shelf_count_takes_reset,
        /// returning the row count.
        /// </summary>
        public int ItSmartShelfCountTakesReset(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_smart_shelf_count_takes_reset(@p_sn)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p);
        }

        /// <summary>
        /// Reads public.it_gpt_get_active_templates_for_station for pSn into
        /// ItGptGetActiveTemplatesForStation_Result.
        /// </summary>
        public List<ItGptGetActiveTemplatesForStation_Result> ItGptGetActiveTemplatesForStation(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_gpt_get_active_templates_for_station(@p_sn)";

            // Выполнение запроса
            return this.Set<ItGptGetActiveTemplatesForStation_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Sends six values to public.it_gpt_insert_voice_interaction: sn, request text, response
        /// text, a decimal? session duration, rfid code and an int? reader id. The two text values
        /// are passed whole, whatever their length.
        /// </summary>
        public int ItGptInsertVoiceInteraction(string pSn, string pRequestText, string pResponseText, decimal? pSessionDuration, string pRfidCode, int? pReaderId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pRequestText_p = new NpgsqlParameter("@p_request_text", SqlNullIfEmpty(pRequestText));
            var pResponseText_p = new NpgsqlParameter("@p_response_text", SqlNullIfEmpty(pResponseText));
            // pSessionDuration is a decimal? rather than an int?, so callers can pass fractional
            // durations.
            var pSessionDuration_p = new NpgsqlParameter("@p_session_duration", SqlNullIfEmpty(pSessionDuration));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_gpt_insert_voice_interaction(@p_sn, @p_request_text, @p_response_text, @p_session_duration, @p_rfid_code, @p_reader_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pRequestText_p, pResponseText_p, pSessionDuration_p, pRfidCode_p, pReaderId_p);
        }

        /// <summary>
        /// Calls public.it_order_book_processed_set with the book rfid string first and the order
        /// id second.
        /// </summary>
        public int ItOrderBookProcessedSet(string pBookRfid, int? pOrderId)
        {
            // Входные параметры
            var pBookRfid_p = new NpgsqlParameter("@p_book_rfid", SqlNullIfEmpty(pBookRfid));
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_order_book_processed_set(@p_book_rfid, @p_order_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookRfid_p, pOrderId_p);
        }

        /// <summary>
        /// Takes the same arguments as ItOrderBookProcessedSet but calls
        /// public.it_order_book_verified_set. The two methods differ only in the function name, so
        /// check which one a caller needs.
        /// </summary>
        public int ItOrderBookVerifiedSet(string pBookRfid, int? pOrderId)
        {
            // Входные параметры
            var pBookRfid_p = new NpgsqlParameter("@p_book_rfid", SqlNullIfEmpty(pBookRfid));
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_order_book_verified_set(@p_book_rfid, @p_order_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pBookRfid_p, pOrderId_p);
        }

        /// <summary>
        /// Reads public.it_orders_bodies_by_safe_keeper_get for pSn. ItOrdersBySafeKeeperGet calls
        /// a separate function with the same argument.
        /// </summary>
        public List<ItOrdersBodiesBySafeKeeperGet_Result> ItOrdersBodiesBySafeKeeperGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_orders_bodies_by_safe_keeper_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItOrdersBodiesBySafeKeeperGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Reads public.it_orders_by_rfid_code_get with pSn and pRfidCode. Both are strings, so
        /// their order at the call site is not checked by the compiler.
        /// </summary>
        public List<ItOrdersByRfidCodeGet_Result> ItOrdersByRfidCodeGet(string pSn, string pRfidCode)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_orders_by_rfid_code_get(@p_sn, @p_rfid_code)";

            // Выполнение запроса
            return this.Set<ItOrdersByRfidCodeGet_Result>().FromSqlRaw(queryString, pSn_p, pRfidCode_p).ToList();
        }

        /// <summary>
        /// Reads public.it_orders_by_safe_keeper_get for pSn into ItOrdersBySafeKeeperGet_Result.
        /// </summary>
        public List<ItOrdersBySafeKeeperGet_Result> ItOrdersBySafeKeeperGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_orders_by_safe_keeper_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItOrdersBySafeKeeperGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Calls public.it_order_state_modify with order id, sn and state id. The two int? values
        /// sit on either side of pSn in the SQL text.
        /// </summary>
        public int ItOrderStateModify(int? pOrderId, string pSn, int? pStateId)
        {
            // Входные параметры
            var pOrderId_p = new NpgsqlParameter("@p_order_id", SqlNullIfEmpty(pOrderId));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pStateId_p = new NpgsqlParameter("@p_state_id", SqlNullIfEmpty(pStateId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_order_state_modify(@p_order_id, @p_sn, @p_state_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pOrderId_p, pSn_p, pStateId_p);
        }

        /// <summary>
        /// Reads public.it_readers_get for pSn into ItReadersGet_Result.
        /// </summary>
        public List<ItReadersGet_Result> ItReadersGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_readers_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItReadersGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Sends rfid, name, email, font size id, language id and sn to
        /// public.it_reader_info_update, with pSn last of the six. The three leading strings can be
        /// swapped at the call site without a compile error.
        /// </summary>
        public int ItReaderInfoUpdate(string pRfid, string pName, string pEmail, int? pFontSizeId, int? pLangId, string pSn)
        {
            // Входные параметры
            var pRfid_p = new NpgsqlParameter("@p_rfid", SqlNullIfEmpty(pRfid));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pEmail_p = new NpgsqlParameter("@p_email", SqlNullIfEmpty(pEmail));
            var pFontSizeId_p = new NpgsqlParameter("@p_font_size_id", SqlNullIfEmpty(pFontSizeId));
            var pLangId_p = new NpgsqlParameter("@p_lang_id", SqlNullIfEmpty(pLangId));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_reader_info_update(@p_rfid, @p_name, @p_email, @p_font_size_id, @p_lang_id, @p_sn)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pRfid_p, pName_p, pEmail_p, pFontSizeId_p, pLangId_p, pSn_p);
        }

        /// <summary>
        /// Reads public.it_reader_info_get by pId, pRfidCode and pSn. All three are sent even when
        /// null, so which one selects the rows is decided inside the function.
        /// </summary>
        public List<ItReaderInfoGet_Result> ItReaderInfoGet(int? pId, string pRfidCode, string pSn)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_reader_info_get(@p_id, @p_rfid_code, @p_sn)";

            // Выполнение запроса
            return this.Set<ItReaderInfoGet_Result>().FromSqlRaw(queryString, pId_p, pRfidCode_p, pSn_p).ToList();
        }

        public int ItReaderModify(int? pOperation, int? pReaderId, string pName, string pAbisCode, string pRfidCode, string pSerialNumber, string pEmail, string pSn, ref int? newId)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pAbisCode_p = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));
            // pSerialNumber is a separate argument from pSn, and both are strings; the SQL text
            // places pSerialNumber sixth and pSn eighth.
            var pSerialNumber_p = new NpgsqlParameter("@p_serial_number", SqlNullIfEmpty(pSerialNumber));
            var pEmail_p = new NpgsqlParameter("@p_email", SqlNullIfEmpty(pEmail));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            // Unlike the InputOutput parameters in ItStoragePutThings, ItVendingPutBook and
            // MobKpiPatronAdd, this one sets no Size.
            var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_reader_modify(@p_operation, @p_reader_id, @p_name, @p_abis_code, @p_rfid_code, @p_serial_number, @p_email, @p_sn, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOperation_p, pReaderId_p, pName_p, pAbisCode_p, pRfidCode_p, pSerialNumber_p, pEmail_p, pSn_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // This is the row count; the id written back is in newId.
            return result;
        }

        /// <summary>
        /// Reads public.it_safe_keeper_return_bodies_get for pSn into
        /// ItSafeKeeperReturnBodiesGet_Result.
        /// </summary>
        public List<ItSafeKeeperReturnBodiesGet_Result> ItSafeKeeperReturnBodiesGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_return_bodies_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperReturnBodiesGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Calls public.it_safe_keeper_return_body_add with sn, book code, book name and return id,
        /// with pReturnId as the last argument.
        /// </summary>
        public int ItSafeKeeperReturnBodyAdd(string pSn, string pBookCode, string pBookName, int? pReturnId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pBookCode_p = new NpgsqlParameter("@p_book_code", SqlNullIfEmpty(pBookCode));
            var pBookName_p = new NpgsqlParameter("@p_book_name", SqlNullIfEmpty(pBookName));
            var pReturnId_p = new NpgsqlParameter("@p_return_id", SqlNullIfEmpty(pReturnId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_return_body_add(@p_sn, @p_book_code, @p_book_name, @p_return_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pBookCode_p, pBookName_p, pReturnId_p);
        }

        public int ItSafeKeeperReturnModify(string pSn, int? pReturnId, int? pCellNumber, string pPatronCode, string pPatronName, string pMasterCode, Guid? pOwnerId, ref int? newId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pReturnId_p = new NpgsqlParameter("@p_return_id", SqlNullIfEmpty(pReturnId));
            var pCellNumber_p = new NpgsqlParameter("@p_cell_number", SqlNullIfEmpty(pCellNumber));
            // pPatronCode, pPatronName and pMasterCode are consecutive strings, so their order is
            // guarded only by the parameter names.
            var pPatronCode_p = new NpgsqlParameter("@p_patron_code", SqlNullIfEmpty(pPatronCode));
            var pPatronName_p = new NpgsqlParameter("@p_patron_name", SqlNullIfEmpty(pPatronName));
            var pMasterCode_p = new NpgsqlParameter("@p_master_code", SqlNullIfEmpty(pMasterCode));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // No Size is set, as in ItReaderModify.
            var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_return_modify(@p_sn, @p_return_id, @p_cell_number, @p_patron_code, @p_patron_name, @p_master_code, @p_owner_id, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pReturnId_p, pCellNumber_p, pPatronCode_p, pPatronName_p, pMasterCode_p, pOwnerId_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // result is the row count; read the id from newId.
            return result;
        }

        /// <summary>
        /// Reads public.it_safe_keeper_returns_get for pSn into ItSafeKeeperReturnsGet_Result.
        /// </summary>
        public List<ItSafeKeeperReturnsGet_Result> ItSafeKeeperReturnsGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_returns_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperReturnsGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        public int ItSafeKeeperAdd(string pSn, Guid? pLibraryId, int? pStationTypeId, int? pSafeKeeperTypeId, string pName, Guid? pParentId, int? pCellsCount, int? pCellsShift, string pIpAddress, string pControllerIp, ref Guid? newId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pStationTypeId_p = new NpgsqlParameter("@p_station_type_id", SqlNullIfEmpty(pStationTypeId));
            var pSafeKeeperTypeId_p = new NpgsqlParameter("@p_safe_keeper_type_id", SqlNullIfEmpty(pSafeKeeperTypeId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            // pParentId is a Guid?. A null parent is still sent as an argument rather than
            // dropped.
            var pParentId_p = new NpgsqlParameter("@p_parent_id", SqlNullIfEmpty(pParentId));
            // pCellsCount and pCellsShift are adjacent int? values, so swapping them at the call
            // site compiles.
            var pCellsCount_p = new NpgsqlParameter("@p_cells_count", SqlNullIfEmpty(pCellsCount));
            var pCellsShift_p = new NpgsqlParameter("@p_cells_shift", SqlNullIfEmpty(pCellsShift));
            var pIpAddress_p = new NpgsqlParameter("@p_ip_address", SqlNullIfEmpty(pIpAddress));
            var pControllerIp_p = new NpgsqlParameter("@p_controller_ip", SqlNullIfEmpty(pControllerIp));
            // This InputOutput parameter starts with the caller's Guid? and sets no Size.
            var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_add(@p_sn, @p_library_id, @p_station_type_id, @p_safe_keeper_type_id, @p_name, @p_parent_id, @p_cells_count, @p_cells_shift, @p_ip_address, @p_controller_ip, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pLibraryId_p, pStationTypeId_p, pSafeKeeperTypeId_p, pName_p, pParentId_p, pCellsCount_p, pCellsShift_p, pIpAddress_p, pControllerIp_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // result is the row count; the new Guid is in newId.
            return result;
        }

        /// <summary>
        /// Calls public.it_safe_keeper_modify with ten arguments in a different order from
        /// ItSafeKeeperAdd: pOperation is first and pSn fifth. An argument list copied from one
        /// method to the other has to be reordered.
        /// </summary>
        public int ItSafeKeeperModify(int? pOperation, string pName, int? pCellsCount, int? pCellsShift, string pSn, string pIpAddress, int? pStationTypeId, int? pSafeKeeperTypeId, Guid? pLibraryId, ref Guid? newId)
        {
            // Входные параметры
            var pOperation_p = new NpgsqlParameter("@p_operation", SqlNullIfEmpty(pOperation));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pCellsCount_p = new NpgsqlParameter("@p_cells_count", SqlNullIfEmpty(pCellsCount));
            var pCellsShift_p = new NpgsqlParameter("@p_cells_shift", SqlNullIfEmpty(pCellsShift));
            // pSn is the fifth placeholder here, after the two cell values.
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pIpAddress_p = new NpgsqlParameter("@p_ip_address", SqlNullIfEmpty(pIpAddress));
            var pStationTypeId_p = new NpgsqlParameter("@p_station_type_id", SqlNullIfEmpty(pStationTypeId));
            var pSafeKeeperTypeId_p = new NpgsqlParameter("@p_safe_keeper_type_id", SqlNullIfEmpty(pSafeKeeperTypeId));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            // As in ItSafeKeeperAdd, the id is a Guid? and no Size is set.
            var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_modify(@p_operation, @p_name, @p_cells_count, @p_cells_shift, @p_sn, @p_ip_address, @p_station_type_id, @p_safe_keeper_type_id, @p_library_id, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOperation_p, pName_p, pCellsCount_p, pCellsShift_p, pSn_p, pIpAddress_p, pStationTypeId_p, pSafeKeeperTypeId_p, pLibraryId_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // This is the row count; the id written back is in newId.
            return result;
        }

        /// <summary>
        /// Reads public.it_safe_keeper_get for pSn into ItSafeKeeperGet_Result.
        /// </summary>
        public List<ItSafeKeeperGet_Result> ItSafeKeeperGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Reads public.it_safe_keeper_childs_get for pSn into ItSafeKeeperChildsGet_Result.
        /// </summary>
        public List<ItSafeKeeperChildsGet_Result> ItSafeKeeperChildsGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_childs_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperChildsGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Reads public.it_safe_keeper_camera_get for pSn into ItSafeKeeperCameraGet_Result.
        /// </summary>
        public List<ItSafeKeeperCameraGet_Result> ItSafeKeeperCameraGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_camera_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperCameraGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Reads public.it_safe_keeper_masters_get for pSn into ItSafeKeeperMastersGet_Result.
        /// </summary>
        public List<ItSafeKeeperMastersGet_Result> ItSafeKeeperMastersGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_masters_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperMastersGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Sends cell number, sn, event type id, reader rfid, reader fio and event date to
        /// public.it_safe_keeper_history_add. pSn is second here, after the cell number.
        /// </summary>
        public int ItSafeKeeperHistoryAdd(int? pCellNumber, string pSn, int? pEventTypeId, string pReaderRfid, string pReaderFio, DateTime? pEventDate)
        {
            // Входные параметры
            var pCellNumber_p = new NpgsqlParameter("@p_cell_number", SqlNullIfEmpty(pCellNumber));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pEventTypeId_p = new NpgsqlParameter("@p_event_type_id", SqlNullIfEmpty(pEventTypeId));
            var pReaderRfid_p = new NpgsqlParameter("@p_reader_rfid", SqlNullIfEmpty(pReaderRfid));
            var pReaderFio_p = new NpgsqlParameter("@p_reader_fio", SqlNullIfEmpty(pReaderFio));
            // pEventDate's database type is inferred from the value, as with the other DateTime?
            // arguments.
            var pEventDate_p = new NpgsqlParameter("@p_event_date", SqlNullIfEmpty(pEventDate));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_history_add(@p_cell_number, @p_sn, @p_event_type_id, @p_reader_rfid, @p_reader_fio, @p_event_date)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pCellNumber_p, pSn_p, pEventTypeId_p, pReaderRfid_p, pReaderFio_p, pEventDate_p);
        }

        /// <summary>
        /// Reads history for one cell with pSn first and pCellNumber second, the reverse of the
        /// order ItSafeKeeperHistoryAdd uses.
        /// </summary>
        public List<ItSafeKeeperHistoryByCellNumberGet_Result> ItSafeKeeperHistoryByCellNumberGet(string pSn, int? pCellNumber)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pCellNumber_p = new NpgsqlParameter("@p_cell_number", SqlNullIfEmpty(pCellNumber));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_history_by_cell_number_get(@p_sn, @p_cell_number)";

            // Выполнение запроса
            return this.Set<ItSafeKeeperHistoryByCellNumberGet_Result>().FromSqlRaw(queryString, pSn_p, pCellNumber_p).ToList();
        }

        /// <summary>
        /// Like ItSafeKeeperHistoryAdd, but it identifies the master by an int? pMasterRfidId
        /// instead of rfid and fio strings, giving five arguments instead of six.
        /// </summary>
        public int ItSafeKeeperHistoryMasterAdd(int? pCellNumber, string pSn, int? pEventTypeId, int? pMasterRfidId, DateTime? pEventDate)
        {
            // Входные параметры
            var pCellNumber_p = new NpgsqlParameter("@p_cell_number", SqlNullIfEmpty(pCellNumber));
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pEventTypeId_p = new NpgsqlParameter("@p_event_type_id", SqlNullIfEmpty(pEventTypeId));
            var pMasterRfidId_p = new NpgsqlParameter("@p_master_rfid_id", SqlNullIfEmpty(pMasterRfidId));
            var pEventDate_p = new NpgsqlParameter("@p_event_date", SqlNullIfEmpty(pEventDate));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_history_master_add(@p_cell_number, @p_sn, @p_event_type_id, @p_master_rfid_id, @p_event_date)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pCellNumber_p, pSn_p, pEventTypeId_p, pMasterRfidId_p, pEventDate_p);
        }

        /// <summary>
        /// Reads public.it_safe_keepers_count_get for pSn and returns its rows as a list of
        /// ItSafeKeepersCountGet_Result.
        /// </summary>
        public List<ItSafeKeepersCountGet_Result> ItSafeKeepersCountGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keepers_count_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSafeKeepersCountGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Calls public.it_safe_keeper_library_modify with pSn and a Guid? library id, and returns
        /// the count.
        /// </summary>
        public int ItSafeKeeperLibraryModify(string pSn, Guid? pLibraryId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_safe_keeper_library_modify(@p_sn, @p_library_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pLibraryId_p);
        }

        /// <summary>
        /// Reads public.it_station_info_get for pSn into ItStationInfoGet_Result.
        /// </summary>
        public List<ItStationInfoGet_Result> ItStationInfoGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_info_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationInfoGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Sends pSn, eleven bool? flags and pIp to public.it_station_states_update, thirteen
        /// arguments in all. All eleven flags share one type, so any misordering compiles. For
        /// example, a call with only pPart3 set to true sends true as the fourth function argument
        /// and null for the other flags, as produced by SqlNullIfEmpty.
        /// </summary>
        public int ItStationStatesUpdate(string pSn, bool? pPart1, bool? pPart2, bool? pPart3, bool? pPart4, bool? pPart5, bool? pPart6, bool? pPart7, bool? pPart8, bool? pPart9, bool? pPart10, bool? pPart11, string pIp)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            // p_part1 is the second function argument after p_sn, so p_partN is argument N+1;
            // pPart11 is the twelfth.
            var pPart1_p = new NpgsqlParameter("@p_part1", SqlNullIfEmpty(pPart1));
            var pPart2_p = new NpgsqlParameter("@p_part2", SqlNullIfEmpty(pPart2));
            var pPart3_p = new NpgsqlParameter("@p_part3", SqlNullIfEmpty(pPart3));
            var pPart4_p = new NpgsqlParameter("@p_part4", SqlNullIfEmpty(pPart4));
            var pPart5_p = new NpgsqlParameter("@p_part5", SqlNullIfEmpty(pPart5));
            var pPart6_p = new NpgsqlParameter("@p_part6", SqlNullIfEmpty(pPart6));
            var pPart7_p = new NpgsqlParameter("@p_part7", SqlNullIfEmpty(pPart7));
            var pPart8_p = new NpgsqlParameter("@p_part8", SqlNullIfEmpty(pPart8));
            var pPart9_p = new NpgsqlParameter("@p_part9", SqlNullIfEmpty(pPart9));
            var pPart10_p = new NpgsqlParameter("@p_part10", SqlNullIfEmpty(pPart10));
            var pPart11_p = new NpgsqlParameter("@p_part11", SqlNullIfEmpty(pPart11));
            // pIp is the thirteenth and last argument, after all eleven flags.
            var pIp_p = new NpgsqlParameter("@p_ip", SqlNullIfEmpty(pIp));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_states_update(@p_sn, @p_part1, @p_part2, @p_part3, @p_part4, @p_part5, @p_part6, @p_part7, @p_part8, @p_part9, @p_part10, @p_part11, @p_ip)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pPart1_p, pPart2_p, pPart3_p, pPart4_p, pPart5_p, pPart6_p, pPart7_p, pPart8_p, pPart9_p, pPart10_p, pPart11_p, pIp_p);
        }

        public int ItStationAdd(string pSn, Guid? pLibraryId, int? pTypeId, string pName, ref Guid? newId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            var pTypeId_p = new NpgsqlParameter("@p_type_id", SqlNullIfEmpty(pTypeId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            // No Size is set, matching the other Guid? id parameters.
            var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(newId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_add(@p_sn, @p_library_id, @p_type_id, @p_name, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pLibraryId_p, pTypeId_p, pName_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // result is the row count; the new id is in newId.
            return result;
        }

        /// <summary>
        /// Calls public.it_station_modify keyed by a Guid? pId rather than by pSn, together with
        /// the new name and library id.
        /// </summary>
        public int ItStationModify(Guid? pId, string pName, Guid? pLibraryId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pLibraryId_p = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_modify(@p_id, @p_name, @p_library_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pId_p, pName_p, pLibraryId_p);
        }

        /// <summary>
        /// Sends sn, event id, user code, message, count and a bool? hour flag to
        /// public.it_station_event_add, and returns the row count.
        /// </summary>
        public int ItStationEventAdd(string pSn, int? pEventId, string pUserCode, string pMessage, int? pCount, bool? pIsHourType)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pEventId_p = new NpgsqlParameter("@p_event_id", SqlNullIfEmpty(pEventId));
            var pUserCode_p = new NpgsqlParameter("@p_user_code", SqlNullIfEmpty(pUserCode));
            var pMessage_p = new NpgsqlParameter("@p_message", SqlNullIfEmpty(pMessage));
            var pCount_p = new NpgsqlParameter("@p_count", SqlNullIfEmpty(pCount));
            var pIsHourType_p = new NpgsqlParameter("@p_is_hour_type", SqlNullIfEmpty(pIsHourType));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_event_add(@p_sn, @p_event_id, @p_user_code, @p_message, @p_count, @p_is_hour_type)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pEventId_p, pUserCode_p, pMessage_p, pCount_p, pIsHourType_p);
        }

        /// <summary>
        /// Calls public.it_station_config_set with pConfig sent as one string value. Its content is
        /// passed through unchanged and not parsed here.
        /// </summary>
        public int ItStationConfigSet(string pSn, string pConfig)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
            var pConfig_p = new NpgsqlParameter("@p_config", SqlNullIfEmpty(pConfig));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_config_set(@p_sn, @p_config)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pConfig_p);
        }

        /// <summary>
        /// Reads public.it_station_config_get for pSn into ItStationConfigGet_Result.
        /// </summary>
        public List<ItStationConfigGet_Result> ItStationConfigGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_config_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationConfigGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        /// <summary>
        /// Reads public.it_special_books_get for pSn into ItSpecialBooksGet_Result. Like the other
        /// reads after ItLibrariesGet, it has no async twin.
        /// </summary>
        public List<ItSpecialBooksGet_Result> ItSpecialBooksGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_special_books_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItSpecialBooksGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

    }
}
