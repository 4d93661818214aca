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

        public Task<List<ItStationTypeGet_Result>> ItStationTypeGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_station_type_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationTypeGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }

        /// <summary>
        /// The sync and async forms share the same SQL text and parameter names. Change them
        /// together, or the two callers will see different results.
        /// </summary>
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


        public List<ItStationsWithCoordinatesGet_Result> ItStationsWithCoordinatesGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_stations_with_coordinates_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationsWithCoordinatesGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

        public Task<List<ItStationsWithCoordinatesGet_Result>> ItStationsWithCoordinatesGetAsync(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_stations_with_coordinates_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStationsWithCoordinatesGet_Result>().FromSqlRaw(queryString, pSn_p).ToListAsync();
        }


        public List<ItStorageOccupiedCellsByLibraryGet_Result> ItStorageOccupiedCellsByLibraryGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_occupied_cells_by_library_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItStorageOccupiedCellsByLibraryGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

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
        /// ExecuteSqlRaw returns the driver's affected-row figure, not any value the function
        /// produces. Callers that need the function's output must read it by other means.
        /// </summary>
        public int ItStoragePickupThings(string pSn, int? pRecid, DateTime? pDateclose)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
           // pRecid is nullable. It passes through SqlNullIfEmpty, so a null here reaches the
           // function as whatever that helper yields.
           var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
           // The close time is sent as given. This method does not convert time zones.
           var pDateclose_p = new NpgsqlParameter("@p_dateclose", SqlNullIfEmpty(pDateclose));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_pickup_things(@p_sn, @p_recid, @p_dateclose)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSn_p, pRecid_p, pDateclose_p);
        }

        /// <summary>
        /// This is the async twin of the pickup call. The query text and parameter order must stay
        /// identical to the sync form.
        /// </summary>
        public Task<int> ItStoragePickupThingsAsync(string pSn, int? pRecid, DateTime? pDateclose)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pRecid_p = new NpgsqlParameter("@p_recid", SqlNullIfEmpty(pRecid));
                var pDateclose_p = new NpgsqlParameter("@p_dateclose", SqlNullIfEmpty(pDateclose));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_pickup_things(@p_sn, @p_recid, @p_dateclose)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pSn_p, pRecid_p, pDateclose_p);
        }


        /// <summary>
        /// There is no async variant here because C# async methods cannot take ref parameters. An
        /// async form would have to return newId some other way.
        /// </summary>
        public int ItStoragePutThings(string pSn, int? pCellno, string pReaderrfid, string pReaderfio, DateTime? pDateopen, ref int? newId)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));
                var pCellno_p = new NpgsqlParameter("@p_cellno", SqlNullIfEmpty(pCellno));
                var pReaderrfid_p = new NpgsqlParameter("@p_readerrfid", SqlNullIfEmpty(pReaderrfid));
                var pReaderfio_p = new NpgsqlParameter("@p_readerfio", SqlNullIfEmpty(pReaderfio));
                var pDateopen_p = new NpgsqlParameter("@p_dateopen", SqlNullIfEmpty(pDateopen));
                // InputOutput sends the caller's newId in and lets the function write it back.
                // Value is set directly, without SqlNullIfEmpty, unlike the other arguments.
                var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = newId, Size = Int32.MaxValue };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_storage_put_things(@p_sn, @p_cellno, @p_readerrfid, @p_readerfio, @p_dateopen, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pCellno_p, pReaderrfid_p, pReaderfio_p, pDateopen_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // SqlRefResult runs after execution, so newId is updated only if ExecuteSqlRaw did not
            // throw. On an exception the caller's value stays as it was.
            return result;
        }


        public List<ItVendingBooksGet_Result> ItVendingBooksGet(string pSn)
        {
            // Входные параметры
            var pSn_p = new NpgsqlParameter("@p_sn", SqlNullIfEmpty(pSn));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_books_get(@p_sn)";

            // Выполнение запроса
            return this.Set<ItVendingBooksGet_Result>().FromSqlRaw(queryString, pSn_p).ToList();
        }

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
        /// Cancel takes both a record id and a master id. Both are nullable, and each is converted
        /// through SqlNullIfEmpty on its own.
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
        /// This is the async form of cancel. Keep the argument order in the SQL in step with the
        /// sync version.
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
                var pBookcode_p = new NpgsqlParameter("@p_bookcode", SqlNullIfEmpty(pBookcode));
                var pBookname_p = new NpgsqlParameter("@p_bookname", SqlNullIfEmpty(pBookname));
                var pMasterid_p = new NpgsqlParameter("@p_masterid", SqlNullIfEmpty(pMasterid));
                // Size is set to Int32.MaxValue on an integer output, the same as the other output
                // parameters in this file. Keep it consistent if this is changed.
                var newId_p = new NpgsqlParameter { ParameterName = "@new_id", Direction = ParameterDirection.InputOutput, Value = newId, Size = Int32.MaxValue };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_vending_put_book(@p_sn, @p_cellno, @p_bookcode, @p_bookname, @p_masterid, @new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pSn_p, pCellno_p, pBookcode_p, pBookname_p, pMasterid_p, newId_p);

            // Получение результата
            SqlRefResult(newId_p, ref newId);
            // The returned count comes from ExecuteSqlRaw. The new record id reaches the caller
            // only through newId.
            return result;
        }


        /// <summary>
        /// pUsercode identifies who takes the book. It is bound as text through SqlNullIfEmpty.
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
        /// The fifteen placeholders must stay in the same order as the function's signature in the
        /// database. The C# argument list only has to match the parameter names.
        /// </summary>
        public int ItVisitorPhotoAdd(int? pCameraid, int? pReaderid, int? pAge, int? pAttraction, int? pBeard, int? pEmotion, int? pEyes, int? pGlasses, int? pMask, int? pMouth, int? pSimilarity, int? pRace, int? pSex, byte[] pPhoto, byte[] pFullcadre)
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
                // The photo and the full frame are byte arrays, sent through SqlNullIfEmpty like
                // the scalar values. Large images travel in a single command.
                var pPhoto_p = new NpgsqlParameter("@p_photo", SqlNullIfEmpty(pPhoto));
                var pFullcadre_p = new NpgsqlParameter("@p_fullcadre", SqlNullIfEmpty(pFullcadre));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_visitor_photo_add(@p_cameraid, @p_readerid, @p_age, @p_attraction, @p_beard, @p_emotion, @p_eyes, @p_glasses, @p_mask, @p_mouth, @p_similarity, @p_race, @p_sex, @p_photo, @p_fullcadre)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pCameraid_p, pReaderid_p, pAge_p, pAttraction_p, pBeard_p, pEmotion_p, pEyes_p, pGlasses_p, pMask_p, pMouth_p, pSimilarity_p, pRace_p, pSex_p, pPhoto_p, pFullcadre_p);
        }

        /// <summary>
        /// The async form repeats the full parameter set. Any new attribute must be added here and
        /// in the sync method.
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
                var pFullcadre_p = new NpgsqlParameter("@p_fullcadre", SqlNullIfEmpty(pFullcadre));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.it_visitor_photo_add(@p_cameraid, @p_readerid, @p_age, @p_attraction, @p_beard, @p_emotion, @p_eyes, @p_glasses, @p_mask, @p_mouth, @p_similarity, @p_race, @p_sex, @p_photo, @p_fullcadre)";

            // Выполнение запроса
            return Database.ExecuteSqlRawAsync(queryString, pCameraid_p, pReaderid_p, pAge_p, pAttraction_p, pBeard_p, pEmotion_p, pEyes_p, pGlasses_p, pMask_p, pMouth_p, pSimilarity_p, pRace_p, pSex_p, pPhoto_p, pFullcadre_p);
        }


        /// <summary>
        /// pBooks is passed as a single string. Its format is whatever mob_books_cache_add_update
        /// expects; this method does no validation.
        /// </summary>
        public int MobBooksCacheAddUpdate(Guid? pLibraryid, string pBooks)
        {
            // Входные параметры
            var pLibraryid_p = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
                var pBooks_p = new NpgsqlParameter("@p_books", SqlNullIfEmpty(pBooks));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_books_cache_add_update(@p_libraryid, @p_books)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLibraryid_p, pBooks_p);
        }

        /// <summary>
        /// The async form of the cache update uses the same two parameters.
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
        /// The dashboard is selected by login id, not by library or owner.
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

        public Task<List<MobKpiDashboardGet_Result>> MobKpiDashboardGetAsync(int? pLoginId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_dashboard_get(@p_login_id)";

            // Выполнение запроса
            return this.Set<MobKpiDashboardGet_Result>().FromSqlRaw(queryString, pLoginId_p).ToListAsync();
        }


        /// <summary>
        /// The libraries list is filtered by the owner Guid.
        /// </summary>
        public List<MobKpiLibrariesGet_Result> MobKpiLibrariesGet(Guid? pOwnerId)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_libraries_get(@p_owner_id)";

            // Выполнение запроса
            return this.Set<MobKpiLibrariesGet_Result>().FromSqlRaw(queryString, pOwnerId_p).ToList();
        }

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
                var pAbisCode_p = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
                var pComment_p = new NpgsqlParameter("@p_comment", SqlNullIfEmpty(pComment));
                // The caller's pNewId is sent in as the initial value and replaced after the call
                // by SqlRefResult.
                var pNewId_p = new NpgsqlParameter { ParameterName = "@p_new_id", Direction = ParameterDirection.InputOutput, Value = pNewId, Size = Int32.MaxValue };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.mob_kpi_patron_add(@p_owner_id, @p_name, @p_abis_code, @p_comment, @p_new_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOwnerId_p, pName_p, pAbisCode_p, pComment_p, pNewId_p);

            // Получение результата
            SqlRefResult(pNewId_p, ref pNewId);
            // Only the affected-row figure is returned. The id of the added patron is available
            // through pNewId.
            return result;
        }


    }
}
