/*
 * Exposes PostgreSQL functions in the public schema as typed methods on the database context, with
 * one synchronous and one asynchronous method per function. Each method wraps its arguments in
 * newly created named Npgsql parameters, passing every value through SqlNullIfEmpty first, and
 * builds a fixed SELECT * FROM function(...) text that refers to them by name. Functions whose
 * rows are wanted are read through Set<T>().FromSqlRaw into a list of a result type, which must be
 * part of the EF Core model. The rest run through Database.ExecuteSqlRaw, which returns the
 * provider's affected-row count and does not read the rows the function returns. The methods store
 * nothing in fields between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// Контекст базы данных
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Calls mob_kpi_patron_comment_modify for one owner and patron. The int returned is the
        /// affected-row count that ExecuteSqlRaw reports, not a value computed by the function, so
        /// callers cannot read the function's own result through this method.
        /// </summary>
        public int MobKpiPatronCommentModify(Guid? pOwnerId, int? pPatronId, string pComment)
        {
            // The parameter name must match the @p_owner_id placeholder in the query text exactly,
            // because binding is by name. A mismatch leaves the placeholder unbound and the
            // command fails.
            NpgsqlParameter p_owner_id = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            NpgsqlParameter p_patron_id = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            NpgsqlParameter p_comment = new NpgsqlParameter("@p_comment", SqlNullIfEmpty(pComment));
            // The $ prefix has no holes to fill, so the text is constant. Argument values never
            // enter the SQL string and travel only as parameters. The placeholders follow the
            // positional order of the function's arguments, since the call does not use PostgreSQL
            // named notation.
            string exequery = $"SELECT * FROM public.mob_kpi_patron_comment_modify(@p_owner_id, @p_patron_id, @p_comment)";
            // Parameters bind by name, so reordering this argument list is harmless. Reordering
            // the placeholders in the text, however, changes which function argument receives
            // which value.
            return Database.ExecuteSqlRaw(exequery, p_owner_id, p_patron_id, p_comment);
        }
        /// <summary>
        /// Same call as the synchronous version, but the Task from ExecuteSqlRawAsync is returned
        /// without awaiting. Database errors surface only when the caller awaits it. The context
        /// should not start another operation before then, because a DbContext does not support
        /// concurrent operations.
        /// </summary>
        public Task<int> MobKpiPatronCommentModifyAsync(Guid? pOwnerId, int? pPatronId, string pComment)
        {
            NpgsqlParameter p_owner_id = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            NpgsqlParameter p_patron_id = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            NpgsqlParameter p_comment = new NpgsqlParameter("@p_comment", SqlNullIfEmpty(pComment));
            string exequery = $"SELECT * FROM public.mob_kpi_patron_comment_modify(@p_owner_id, @p_patron_id, @p_comment)";
            return Database.ExecuteSqlRawAsync(exequery, p_owner_id, p_patron_id, p_comment);
        }

        /// <summary>
        /// Reads the rows of mob_kpi_patron_history_get for an owner, a patron and a date range,
        /// and materialises them at once with ToList. Result columns are matched to
        /// MobKpiPatronHistoryGet_Result by the column names the function returns, so renaming a
        /// function column or a mapped property breaks the read.
        /// </summary>
        public List<MobKpiPatronHistoryGet_Result> MobKpiPatronHistoryGet(Guid? pOwnerId, int? pPatronId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            NpgsqlParameter p_owner_id = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            NpgsqlParameter p_patron_id = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            // Start and end dates are passed as supplied. The method does not check that the start
            // precedes the end, so any such rule lives in the function.
            NpgsqlParameter p_date_start = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            NpgsqlParameter p_date_end = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            string exequery = $"SELECT * FROM public.mob_kpi_patron_history_get(@p_owner_id, @p_patron_id, @p_date_start, @p_date_end)";
            // Set<T>() only works when the result type is registered in the model. FromSqlRaw is
            // not composed further here, so the SELECT * text is sent as it stands and the whole
            // result is loaded into memory.
            return Set<MobKpiPatronHistoryGet_Result>().FromSqlRaw(exequery, p_owner_id, p_patron_id, p_date_start, p_date_end).ToList();
        }
        /// <summary>
        /// Asynchronous twin of MobKpiPatronHistoryGet. ToListAsync buffers every row before the
        /// task completes, so a wide date range is held in memory as one list.
        /// </summary>
        public Task<List<MobKpiPatronHistoryGet_Result>> MobKpiPatronHistoryGetAsync(Guid? pOwnerId, int? pPatronId, DateTime? pDateStart, DateTime? pDateEnd)
        {
            NpgsqlParameter p_owner_id = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            NpgsqlParameter p_patron_id = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            NpgsqlParameter p_date_start = new NpgsqlParameter("@p_date_start", SqlNullIfEmpty(pDateStart));
            NpgsqlParameter p_date_end = new NpgsqlParameter("@p_date_end", SqlNullIfEmpty(pDateEnd));
            string exequery = $"SELECT * FROM public.mob_kpi_patron_history_get(@p_owner_id, @p_patron_id, @p_date_start, @p_date_end)";
            return Set<MobKpiPatronHistoryGet_Result>().FromSqlRaw(exequery, p_owner_id, p_patron_id, p_date_start, p_date_end).ToListAsync();
        }

        /// <summary>
        /// Looks up rows by owner and a code string through mob_kpi_patron_info_get and returns
        /// every row the function yields. When nothing matches, the result is an empty list, not
        /// null.
        /// </summary>
        public List<MobKpiPatronInfoGet_Result> MobKpiPatronInfoGet(Guid? pOwnerId, string pAbisCode)
        {
            NpgsqlParameter p_owner_id = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            NpgsqlParameter p_abis_code = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
            string exequery = $"SELECT * FROM public.mob_kpi_patron_info_get(@p_owner_id, @p_abis_code)";
            return Set<MobKpiPatronInfoGet_Result>().FromSqlRaw(exequery, p_owner_id, p_abis_code).ToList();
        }
        /// <summary>
        /// Asynchronous form of MobKpiPatronInfoGet with the same parameters and query. The
        /// returned task yields the buffered list.
        /// </summary>
        public Task<List<MobKpiPatronInfoGet_Result>> MobKpiPatronInfoGetAsync(Guid? pOwnerId, string pAbisCode)
        {
            NpgsqlParameter p_owner_id = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            NpgsqlParameter p_abis_code = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
            string exequery = $"SELECT * FROM public.mob_kpi_patron_info_get(@p_owner_id, @p_abis_code)";
            return Set<MobKpiPatronInfoGet_Result>().FromSqlRaw(exequery, p_owner_id, p_abis_code).ToListAsync();
        }

        /// <summary>
        /// Calls mob_kpi_service_apply with a login id, a service id and a patron id, all nullable
        /// ints sent as PostgreSQL integer values. It returns the affected-row count rather than
        /// anything the function selects.
        /// </summary>
        public int MobKpiServiceApply(int? pLoginId, int? pServiceId, int? pPatronId)
        {
            NpgsqlParameter p_login_id = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            NpgsqlParameter p_service_id = new NpgsqlParameter("@p_service_id", SqlNullIfEmpty(pServiceId));
            NpgsqlParameter p_patron_id = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            string exequery = $"SELECT * FROM public.mob_kpi_service_apply(@p_login_id, @p_service_id, @p_patron_id)";
            return Database.ExecuteSqlRaw(exequery, p_login_id, p_service_id, p_patron_id);
        }
        /// <summary>
        /// Asynchronous form of MobKpiServiceApply. The task is returned unawaited, so the caller
        /// must await it before reusing the context.
        /// </summary>
        public Task<int> MobKpiServiceApplyAsync(int? pLoginId, int? pServiceId, int? pPatronId)
        {
            NpgsqlParameter p_login_id = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            NpgsqlParameter p_service_id = new NpgsqlParameter("@p_service_id", SqlNullIfEmpty(pServiceId));
            NpgsqlParameter p_patron_id = new NpgsqlParameter("@p_patron_id", SqlNullIfEmpty(pPatronId));
            string exequery = $"SELECT * FROM public.mob_kpi_service_apply(@p_login_id, @p_service_id, @p_patron_id)";
            return Database.ExecuteSqlRawAsync(exequery, p_login_id, p_service_id, p_patron_id);
        }

        /// <summary>
        /// Returns the rows of mob_kpi_services_get for one library id as MobKpiServicesGet_Result
        /// objects.
        /// </summary>
        public List<MobKpiServicesGet_Result> MobKpiServicesGet(Guid? pLibraryId)
        {
            NpgsqlParameter p_library_id = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            string exequery = $"SELECT * FROM public.mob_kpi_services_get(@p_library_id)";
            return Set<MobKpiServicesGet_Result>().FromSqlRaw(exequery, p_library_id).ToList();
        }
        /// <summary>
        /// Asynchronous form of MobKpiServicesGet. It builds a fresh parameter on each call,
        /// exactly as the synchronous version does.
        /// </summary>
        public Task<List<MobKpiServicesGet_Result>> MobKpiServicesGetAsync(Guid? pLibraryId)
        {
            NpgsqlParameter p_library_id = new NpgsqlParameter("@p_library_id", SqlNullIfEmpty(pLibraryId));
            string exequery = $"SELECT * FROM public.mob_kpi_services_get(@p_library_id)";
            return Set<MobKpiServicesGet_Result>().FromSqlRaw(exequery, p_library_id).ToListAsync();
        }

        /// <summary>
        /// Takes no arguments, so no parameters are built and FromSqlRaw receives only the SQL
        /// text. Each call queries the database again, because nothing here caches the list.
        /// </summary>
        public List<MobKpiServicesTypesGet_Result> MobKpiServicesTypesGet()
        {
            string exequery = $"SELECT * FROM public.mob_kpi_services_types_get()";
            return Set<MobKpiServicesTypesGet_Result>().FromSqlRaw(exequery).ToList();
        }
        /// <summary>
        /// Asynchronous form of MobKpiServicesTypesGet with the same argument-free query.
        /// </summary>
        public Task<List<MobKpiServicesTypesGet_Result>> MobKpiServicesTypesGetAsync()
        {
            string exequery = $"SELECT * FROM public.mob_kpi_services_types_get()";
            return Set<MobKpiServicesTypesGet_Result>().FromSqlRaw(exequery).ToListAsync();
        }

        /// <summary>
        /// The camera ids arrive as one byte array rather than a list of ids. Npgsql maps a byte[]
        /// value to bytea, so the function's first argument must accept bytea, and how several ids
        /// are laid out in those bytes is not decided here. The last record id goes as a PostgreSQL
        /// integer.
        /// </summary>
        public List<MobKpiVisitorsGet_Result> MobKpiVisitorsGet(byte[] pCameraIds, int? pLastRecordId)
        {
            NpgsqlParameter p_camera_ids = new NpgsqlParameter("@p_camera_ids", SqlNullIfEmpty(pCameraIds));
            NpgsqlParameter p_last_record_id = new NpgsqlParameter("@p_last_record_id", SqlNullIfEmpty(pLastRecordId));
            string exequery = $"SELECT * FROM public.mob_kpi_visitors_get(@p_camera_ids, @p_last_record_id)";
            return Set<MobKpiVisitorsGet_Result>().FromSqlRaw(exequery, p_camera_ids, p_last_record_id).ToList();
        }
        /// <summary>
        /// Asynchronous form of MobKpiVisitorsGet. The byte array is handed to the parameter as
        /// given, so the caller should not change its contents until the returned task has
        /// completed.
        /// </summary>
        public Task<List<MobKpiVisitorsGet_Result>> MobKpiVisitorsGetAsync(byte[] pCameraIds, int? pLastRecordId)
        {
            NpgsqlParameter p_camera_ids = new NpgsqlParameter("@p_camera_ids", SqlNullIfEmpty(pCameraIds));
            NpgsqlParameter p_last_record_id = new NpgsqlParameter("@p_last_record_id", SqlNullIfEmpty(pLastRecordId));
            string exequery = $"SELECT * FROM public.mob_kpi_visitors_get(@p_camera_ids, @p_last_record_id)";
            return Set<MobKpiVisitorsGet_Result>().FromSqlRaw(exequery, p_camera_ids, p_last_record_id).ToListAsync();
        }

        /// <summary>
        /// Calls monitor_device_add with a library id and a device id, both Guid values that Npgsql
        /// sends as uuid, plus a name sent as text and an integer type id.
        /// </summary>
        public int MonitorDeviceAdd(Guid? pLibraryid, Guid? pDeviceid, string pName, int? pTypeid)
        {
            NpgsqlParameter p_libraryid = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
            NpgsqlParameter p_deviceid = new NpgsqlParameter("@p_deviceid", SqlNullIfEmpty(pDeviceid));
            NpgsqlParameter p_name = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            NpgsqlParameter p_typeid = new NpgsqlParameter("@p_typeid", SqlNullIfEmpty(pTypeid));
            string exequery = $"SELECT * FROM public.monitor_device_add(@p_libraryid, @p_deviceid, @p_name, @p_typeid)";
            return Database.ExecuteSqlRaw(exequery, p_libraryid, p_deviceid, p_name, p_typeid);
        }
        /// <summary>
        /// Asynchronous form of MonitorDeviceAdd, returning the unawaited affected-row count task.
        /// </summary>
        public Task<int> MonitorDeviceAddAsync(Guid? pLibraryid, Guid? pDeviceid, string pName, int? pTypeid)
        {
            NpgsqlParameter p_libraryid = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
            NpgsqlParameter p_deviceid = new NpgsqlParameter("@p_deviceid", SqlNullIfEmpty(pDeviceid));
            NpgsqlParameter p_name = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            NpgsqlParameter p_typeid = new NpgsqlParameter("@p_typeid", SqlNullIfEmpty(pTypeid));
            string exequery = $"SELECT * FROM public.monitor_device_add(@p_libraryid, @p_deviceid, @p_name, @p_typeid)";
            return Database.ExecuteSqlRawAsync(exequery, p_libraryid, p_deviceid, p_name, p_typeid);
        }

        /// <summary>
        /// Sends one set of device values: a guid, an int id, the device id, a date, a separate
        /// hour value and three integer counts. All eight inputs are nullable and go through
        /// SqlNullIfEmpty, so the function itself decides how a NULL argument is handled.
        /// </summary>
        public int MonitorDeviceDataAdd(Guid? pInternalguid, int? pId, Guid? pDeviceid, DateTime? pDatevalue, int? pHourvalue, int? pSoftonlinecount, int? pDeviceokcount, int? pDeviceerrorcount)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_deviceid = new NpgsqlParameter("@p_deviceid", SqlNullIfEmpty(pDeviceid));
            // The date and the hour travel as two separate arguments. A DateTime that carries a
            // time part is not reduced to its hour here, and any combining of the two is done by
            // the function.
            NpgsqlParameter p_datevalue = new NpgsqlParameter("@p_datevalue", SqlNullIfEmpty(pDatevalue));
            NpgsqlParameter p_hourvalue = new NpgsqlParameter("@p_hourvalue", SqlNullIfEmpty(pHourvalue));
            NpgsqlParameter p_softonlinecount = new NpgsqlParameter("@p_softonlinecount", SqlNullIfEmpty(pSoftonlinecount));
            NpgsqlParameter p_deviceokcount = new NpgsqlParameter("@p_deviceokcount", SqlNullIfEmpty(pDeviceokcount));
            NpgsqlParameter p_deviceerrorcount = new NpgsqlParameter("@p_deviceerrorcount", SqlNullIfEmpty(pDeviceerrorcount));
            // The eight placeholders follow the function's positional order. Adding or removing an
            // argument means changing the signature, the parameter list, this text and the call
            // below together, in both the synchronous and asynchronous versions.
            string exequery = $"SELECT * FROM public.monitor_device_data_add(@p_internalguid, @p_id, @p_deviceid, @p_datevalue, @p_hourvalue, @p_softonlinecount, @p_deviceokcount, @p_deviceerrorcount)";
            return Database.ExecuteSqlRaw(exequery, p_internalguid, p_id, p_deviceid, p_datevalue, p_hourvalue, p_softonlinecount, p_deviceokcount, p_deviceerrorcount);
        }
        /// <summary>
        /// Asynchronous form of MonitorDeviceDataAdd. Its parameter list and query text must stay
        /// identical to the synchronous version, because the two are maintained separately.
        /// </summary>
        public Task<int> MonitorDeviceDataAddAsync(Guid? pInternalguid, int? pId, Guid? pDeviceid, DateTime? pDatevalue, int? pHourvalue, int? pSoftonlinecount, int? pDeviceokcount, int? pDeviceerrorcount)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_deviceid = new NpgsqlParameter("@p_deviceid", SqlNullIfEmpty(pDeviceid));
            NpgsqlParameter p_datevalue = new NpgsqlParameter("@p_datevalue", SqlNullIfEmpty(pDatevalue));
            NpgsqlParameter p_hourvalue = new NpgsqlParameter("@p_hourvalue", SqlNullIfEmpty(pHourvalue));
            NpgsqlParameter p_softonlinecount = new NpgsqlParameter("@p_softonlinecount", SqlNullIfEmpty(pSoftonlinecount));
            NpgsqlParameter p_deviceokcount = new NpgsqlParameter("@p_deviceokcount", SqlNullIfEmpty(pDeviceokcount));
            NpgsqlParameter p_deviceerrorcount = new NpgsqlParameter("@p_deviceerrorcount", SqlNullIfEmpty(pDeviceerrorcount));
            string exequery = $"SELECT * FROM public.monitor_device_data_add(@p_internalguid, @p_id, @p_deviceid, @p_datevalue, @p_hourvalue, @p_softonlinecount, @p_deviceokcount, @p_deviceerrorcount)";
            return Database.ExecuteSqlRawAsync(exequery, p_internalguid, p_id, p_deviceid, p_datevalue, p_hourvalue, p_softonlinecount, p_deviceokcount, p_deviceerrorcount);
        }

        /// <summary>
        /// Calls monitor_device_data_clear with a guid and an int start id, both passed as given.
        /// What the start id selects is decided entirely by the function.
        /// </summary>
        public int MonitorDeviceDataClear(Guid? pInternalguid, int? pStartid)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_startid = new NpgsqlParameter("@p_startid", SqlNullIfEmpty(pStartid));
            string exequery = $"SELECT * FROM public.monitor_device_data_clear(@p_internalguid, @p_startid)";
            return Database.ExecuteSqlRaw(exequery, p_internalguid, p_startid);
        }
        /// <summary>
        /// Asynchronous form of MonitorDeviceDataClear, with the same int start id.
        /// </summary>
        public Task<int> MonitorDeviceDataClearAsync(Guid? pInternalguid, int? pStartid)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_startid = new NpgsqlParameter("@p_startid", SqlNullIfEmpty(pStartid));
            string exequery = $"SELECT * FROM public.monitor_device_data_clear(@p_internalguid, @p_startid)";
            return Database.ExecuteSqlRawAsync(exequery, p_internalguid, p_startid);
        }

        /// <summary>
        /// Calls monitor_gate_add with a gate's library, id, name, type, address string, port and
        /// last-update time. The IP goes as text and the port as a PostgreSQL integer, so no
        /// address format or port range check happens on the C# side. For example, a port of 70000
        /// is sent unchanged.
        /// </summary>
        public int MonitorGateAdd(Guid? pLibraryid, Guid? pId, string pName, int? pTypeid, string pIp, int? pPort, DateTime? pLastupdate)
        {
            NpgsqlParameter p_libraryid = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_name = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            NpgsqlParameter p_typeid = new NpgsqlParameter("@p_typeid", SqlNullIfEmpty(pTypeid));
            NpgsqlParameter p_ip = new NpgsqlParameter("@p_ip", SqlNullIfEmpty(pIp));
            NpgsqlParameter p_port = new NpgsqlParameter("@p_port", SqlNullIfEmpty(pPort));
            NpgsqlParameter p_lastupdate = new NpgsqlParameter("@p_lastupdate", SqlNullIfEmpty(pLastupdate));
            string exequery = $"SELECT * FROM public.monitor_gate_add(@p_libraryid, @p_id, @p_name, @p_typeid, @p_ip, @p_port, @p_lastupdate)";
            return Database.ExecuteSqlRaw(exequery, p_libraryid, p_id, p_name, p_typeid, p_ip, p_port, p_lastupdate);
        }
        /// <summary>
        /// Asynchronous form of MonitorGateAdd. The seven parameters are rebuilt for each call in
        /// the same order as the query placeholders.
        /// </summary>
        public Task<int> MonitorGateAddAsync(Guid? pLibraryid, Guid? pId, string pName, int? pTypeid, string pIp, int? pPort, DateTime? pLastupdate)
        {
            NpgsqlParameter p_libraryid = new NpgsqlParameter("@p_libraryid", SqlNullIfEmpty(pLibraryid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_name = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            NpgsqlParameter p_typeid = new NpgsqlParameter("@p_typeid", SqlNullIfEmpty(pTypeid));
            NpgsqlParameter p_ip = new NpgsqlParameter("@p_ip", SqlNullIfEmpty(pIp));
            NpgsqlParameter p_port = new NpgsqlParameter("@p_port", SqlNullIfEmpty(pPort));
            NpgsqlParameter p_lastupdate = new NpgsqlParameter("@p_lastupdate", SqlNullIfEmpty(pLastupdate));
            string exequery = $"SELECT * FROM public.monitor_gate_add(@p_libraryid, @p_id, @p_name, @p_typeid, @p_ip, @p_port, @p_lastupdate)";
            return Database.ExecuteSqlRawAsync(exequery, p_libraryid, p_id, p_name, p_typeid, p_ip, p_port, p_lastupdate);
        }

        /// <summary>
        /// Alarm ids are long values, sent as bigint, while MonitorDeviceDataAdd takes int ids. For
        /// example, an id of 3000000000 fits here but cannot even be passed to
        /// MonitorDeviceDataAdd, whose int? stops at 2147483647.
        /// </summary>
        public int MonitorGateAlarmsAdd(Guid? pInternalguid, long? pId, Guid? pGateid, DateTime? pDatevalue, string pUid)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_gateid = new NpgsqlParameter("@p_gateid", SqlNullIfEmpty(pGateid));
            NpgsqlParameter p_datevalue = new NpgsqlParameter("@p_datevalue", SqlNullIfEmpty(pDatevalue));
            NpgsqlParameter p_uid = new NpgsqlParameter("@p_uid", SqlNullIfEmpty(pUid));
            string exequery = $"SELECT * FROM public.monitor_gate_alarms_add(@p_internalguid, @p_id, @p_gateid, @p_datevalue, @p_uid)";
            return Database.ExecuteSqlRaw(exequery, p_internalguid, p_id, p_gateid, p_datevalue, p_uid);
        }
        /// <summary>
        /// Asynchronous form of MonitorGateAlarmsAdd. The uid is a string sent as text, passed
        /// through SqlNullIfEmpty like the other values.
        /// </summary>
        public Task<int> MonitorGateAlarmsAddAsync(Guid? pInternalguid, long? pId, Guid? pGateid, DateTime? pDatevalue, string pUid)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_gateid = new NpgsqlParameter("@p_gateid", SqlNullIfEmpty(pGateid));
            NpgsqlParameter p_datevalue = new NpgsqlParameter("@p_datevalue", SqlNullIfEmpty(pDatevalue));
            NpgsqlParameter p_uid = new NpgsqlParameter("@p_uid", SqlNullIfEmpty(pUid));
            string exequery = $"SELECT * FROM public.monitor_gate_alarms_add(@p_internalguid, @p_id, @p_gateid, @p_datevalue, @p_uid)";
            return Database.ExecuteSqlRawAsync(exequery, p_internalguid, p_id, p_gateid, p_datevalue, p_uid);
        }

        /// <summary>
        /// Clear counterpart for gate alarms. Its start id is a long, matching the bigint ids of
        /// MonitorGateAlarmsAdd, whereas MonitorDeviceDataClear uses an int start id.
        /// </summary>
        public int MonitorGateAlarmsClear(Guid? pInternalguid, long? pStartid)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_startid = new NpgsqlParameter("@p_startid", SqlNullIfEmpty(pStartid));
            string exequery = $"SELECT * FROM public.monitor_gate_alarms_clear(@p_internalguid, @p_startid)";
            return Database.ExecuteSqlRaw(exequery, p_internalguid, p_startid);
        }
        /// <summary>
        /// Asynchronous form of MonitorGateAlarmsClear. The long start id is sent as bigint, just
        /// as in the synchronous version.
        /// </summary>
        public Task<int> MonitorGateAlarmsClearAsync(Guid? pInternalguid, long? pStartid)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_startid = new NpgsqlParameter("@p_startid", SqlNullIfEmpty(pStartid));
            string exequery = $"SELECT * FROM public.monitor_gate_alarms_clear(@p_internalguid, @p_startid)";
            return Database.ExecuteSqlRawAsync(exequery, p_internalguid, p_startid);
        }

        /// <summary>
        /// Calls monitor_gate_counters_add for one gate reading: a guid, a long id like the alarm
        /// ids, the gate id, a timestamp, and separate in and out counts sent as integers. The two
        /// counts are not compared or validated here.
        /// </summary>
        public int MonitorGateCountersAdd(Guid? pInternalguid, long? pId, Guid? pGateid, DateTime? pDatevalue, int? pValuein, int? pValueout)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_gateid = new NpgsqlParameter("@p_gateid", SqlNullIfEmpty(pGateid));
            NpgsqlParameter p_datevalue = new NpgsqlParameter("@p_datevalue", SqlNullIfEmpty(pDatevalue));
            NpgsqlParameter p_valuein = new NpgsqlParameter("@p_valuein", SqlNullIfEmpty(pValuein));
            NpgsqlParameter p_valueout = new NpgsqlParameter("@p_valueout", SqlNullIfEmpty(pValueout));
            string exequery = $"SELECT * FROM public.monitor_gate_counters_add(@p_internalguid, @p_id, @p_gateid, @p_datevalue, @p_valuein, @p_valueout)";
            return Database.ExecuteSqlRaw(exequery, p_internalguid, p_id, p_gateid, p_datevalue, p_valuein, p_valueout);
        }
        /// <summary>
        /// Asynchronous form of MonitorGateCountersAdd. Like every asynchronous method here, it
        /// returns the task from ExecuteSqlRawAsync directly, so completion and any error are
        /// observed only when the caller awaits it.
        /// </summary>
        public Task<int> MonitorGateCountersAddAsync(Guid? pInternalguid, long? pId, Guid? pGateid, DateTime? pDatevalue, int? pValuein, int? pValueout)
        {
            NpgsqlParameter p_internalguid = new NpgsqlParameter("@p_internalguid", SqlNullIfEmpty(pInternalguid));
            NpgsqlParameter p_id = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            NpgsqlParameter p_gateid = new NpgsqlParameter("@p_gateid", SqlNullIfEmpty(pGateid));
            NpgsqlParameter p_datevalue = new NpgsqlParameter("@p_datevalue", SqlNullIfEmpty(pDatevalue));
            NpgsqlParameter p_valuein = new NpgsqlParameter("@p_valuein", SqlNullIfEmpty(pValuein));
            NpgsqlParameter p_valueout = new NpgsqlParameter("@p_valueout", SqlNullIfEmpty(pValueout));
            string exequery = $"SELECT * FROM public.monitor_gate_counters_add(@p_internalguid, @p_id, @p_gateid, @p_datevalue, @p_valuein, @p_valueout)";
            return Database.ExecuteSqlRawAsync(exequery, p_internalguid, p_id, p_gateid, p_datevalue, p_valuein, p_valueout);
        }
    }
}
