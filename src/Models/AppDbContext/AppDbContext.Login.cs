/*
 * Exposes the functions behind accounts and their settings: access rights, account info, the
 * account list, role types, and the AIS, common, email, face detection, proxy and EAS settings.
 * Most methods take a login id and an owner id, bind each value as a named NpgsqlParameter after
 * SqlNullIfEmpty, and call one public function through a fixed SELECT string. Readers return rows
 * through FromSqlRaw and ToList. Writers run through Database.ExecuteSqlRaw and return only its
 * count, so anything a writer function returns is not read. The placeholder order must follow each
 * function's positional arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Service.Models.AppDbContext
{
    /// <summary>
    /// The database functions of sign-in, accounts and settings.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// Reads the access rows for one login under one owner. The list is returned exactly as the
        /// function yields it, and the method doesn't reduce it to a single record.
        /// </summary>
        public List<WebLoginAccessGet_Result> WebLoginAccessGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_login_access_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebLoginAccessGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Uses the same login and owner pair as WebLoginAccessGet but calls a different function
        /// and maps to WebLoginInfoGet_Result. Both result types must be part of this context's
        /// model for Set&lt;T&gt; to work.
        /// </summary>
        public List<WebLoginInfoGet_Result> WebLoginInfoGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_login_info_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<WebLoginInfoGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// First of five settings readers (AIS, common, email, face detection, proxy) that share
        /// this exact shape: login id and owner id in, a list of rows back. Each has a matching
        /// Prop...Modify writer below that also takes the login and owner first.
        /// </summary>
        public List<PropAisGet_Result> PropAisGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            // Uses the same two parameter names as every other reader in this file; each method
            // builds its own instances on every call.
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_ais_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<PropAisGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Calls prop_common_get with the same login and owner pair. Nothing is filtered or mapped
        /// beyond what Set&lt;T&gt; does.
        /// </summary>
        public List<PropCommonGet_Result> PropCommonGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_common_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<PropCommonGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Email settings reader with the same login and owner pair; rows come back exactly as the
        /// function yields them.
        /// </summary>
        public List<PropEmailGet_Result> PropEmailGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_email_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<PropEmailGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Face detection settings reader, with the same two arguments and the same FromSqlRaw and
        /// ToList path.
        /// </summary>
        public List<PropFaceDetectGet_Result> PropFaceDetectGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_face_detect_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<PropFaceDetectGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

        /// <summary>
        /// Proxy settings reader, with the same two arguments as the other settings readers.
        /// </summary>
        public List<PropProxyGet_Result> PropProxyGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_proxy_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<PropProxyGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }
    

        /// <summary>
        /// Account list scoped by owner only, with no login id. The filter id sits between the sort
        /// direction and the page size here, unlike WebGateMonitoringGet where it follows the sort
        /// id, so each query string must mirror its own function.
        /// </summary>
        public List<WebLoginsGet_Result> WebLoginsGet(Guid? pOwnerId, string pSearchString, int? pSortId, int? pSortDirection, int? pFilterId, int? pRowsOnPage, int? pRowsOffset)
        {
            // Входные параметры
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pSearchString_p = new NpgsqlParameter("@p_search_string", SqlNullIfEmpty(pSearchString));
            var pSortId_p = new NpgsqlParameter("@p_sort_id", SqlNullIfEmpty(pSortId));
            var pSortDirection_p = new NpgsqlParameter("@p_sort_direction", SqlNullIfEmpty(pSortDirection));
            var pFilterId_p = new NpgsqlParameter("@p_filter_id", SqlNullIfEmpty(pFilterId));
            var pRowsOnPage_p = new NpgsqlParameter("@p_rows_on_page", SqlNullIfEmpty(pRowsOnPage));
            var pRowsOffset_p = new NpgsqlParameter("@p_rows_offset", SqlNullIfEmpty(pRowsOffset));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_logins_get(@p_owner_id, @p_search_string, @p_sort_id, @p_sort_direction, @p_filter_id, @p_rows_on_page, @p_rows_offset)";

            // Выполнение запроса
            return this.Set<WebLoginsGet_Result>().FromSqlRaw(queryString, pOwnerId_p, pSearchString_p, pSortId_p, pSortDirection_p, pFilterId_p, pRowsOnPage_p, pRowsOffset_p).ToList();
        }

        /// <summary>
        /// No arguments, so FromSqlRaw gets the bare query and the list holds every row the
        /// function yields.
        /// </summary>
        public List<WebRoleTypesGet_Result> WebRoleTypesGet()
        {
            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_role_types_get()";

            // Выполнение запроса
            return this.Set<WebRoleTypesGet_Result>().FromSqlRaw(queryString).ToList();
        }

        /// <summary>
        /// Writes fourteen nullable view flags for one login under one owner in a single call.
        /// Adding or removing a flag means changing four places together: the signature, an
        /// NpgsqlParameter, its placeholder at the matching position in queryString, and the
        /// ExecuteSqlRaw argument list. A placeholder out of position would set the wrong flag
        /// without any error, since every flag has the same type.
        /// </summary>
        public int WebLoginAccessModify(int? pLoginId, Guid? pOwnerId, bool? pIsViewMonitoring, bool? pIsViewEas, bool? pIsViewSafeKeepers, bool? pIsViewStations, bool? pIsViewSmartShelves, bool? pIsViewDesktopReaders, bool? pIsViewAcs, bool? pIsViewLibrarian, bool? pIsViewBookKeeping, bool? pIsViewReports, bool? pIsViewKpiAnalytic, bool? pIsViewFaceDetect, bool? pIsViewUsers, bool? pIsViewSettings)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            // Each flag is bound by name, so the order of these lines doesn't matter. Only the
            // placeholder order in queryString decides which function argument receives which
            // flag.
            var pIsViewMonitoring_p = new NpgsqlParameter("@p_is_view_monitoring", SqlNullIfEmpty(pIsViewMonitoring));
            var pIsViewEas_p = new NpgsqlParameter("@p_is_view_eas", SqlNullIfEmpty(pIsViewEas));
            var pIsViewSafeKeepers_p = new NpgsqlParameter("@p_is_view_safe_keepers", SqlNullIfEmpty(pIsViewSafeKeepers));
            var pIsViewStations_p = new NpgsqlParameter("@p_is_view_stations", SqlNullIfEmpty(pIsViewStations));
            var pIsViewSmartShelves_p = new NpgsqlParameter("@p_is_view_smart_shelves", SqlNullIfEmpty(pIsViewSmartShelves));
            var pIsViewDesktopReaders_p = new NpgsqlParameter("@p_is_view_desktop_readers", SqlNullIfEmpty(pIsViewDesktopReaders));
            var pIsViewAcs_p = new NpgsqlParameter("@p_is_view_acs", SqlNullIfEmpty(pIsViewAcs));
            var pIsViewLibrarian_p = new NpgsqlParameter("@p_is_view_librarian", SqlNullIfEmpty(pIsViewLibrarian));
            var pIsViewBookKeeping_p = new NpgsqlParameter("@p_is_view_book_keeping", SqlNullIfEmpty(pIsViewBookKeeping));
            var pIsViewReports_p = new NpgsqlParameter("@p_is_view_reports", SqlNullIfEmpty(pIsViewReports));
            var pIsViewKpiAnalytic_p = new NpgsqlParameter("@p_is_view_kpi_analytic", SqlNullIfEmpty(pIsViewKpiAnalytic));
            var pIsViewFaceDetect_p = new NpgsqlParameter("@p_is_view_face_detect", SqlNullIfEmpty(pIsViewFaceDetect));
            var pIsViewUsers_p = new NpgsqlParameter("@p_is_view_users", SqlNullIfEmpty(pIsViewUsers));
            // Last of the fourteen flags; its placeholder is the final argument of
            // web_login_access_modify.
            var pIsViewSettings_p = new NpgsqlParameter("@p_is_view_settings", SqlNullIfEmpty(pIsViewSettings));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_login_access_modify(@p_login_id, @p_owner_id, @p_is_view_monitoring, @p_is_view_eas, @p_is_view_safe_keepers, @p_is_view_stations, @p_is_view_smart_shelves, @p_is_view_desktop_readers, @p_is_view_acs, @p_is_view_librarian, @p_is_view_book_keeping, @p_is_view_reports, @p_is_view_kpi_analytic, @p_is_view_face_detect, @p_is_view_users, @p_is_view_settings)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLoginId_p, pOwnerId_p, pIsViewMonitoring_p, pIsViewEas_p, pIsViewSafeKeepers_p, pIsViewStations_p, pIsViewSmartShelves_p, pIsViewDesktopReaders_p, pIsViewAcs_p, pIsViewLibrarian_p, pIsViewBookKeeping_p, pIsViewReports_p, pIsViewKpiAnalytic_p, pIsViewFaceDetect_p, pIsViewUsers_p, pIsViewSettings_p);
        }

        /// <summary>
        /// Writes the AIS connection settings and loan rules for one login under one owner. There
        /// are eighteen arguments in all: sixteen settings after the login and owner ids.
        /// ExecuteSqlRaw's count is the only result; the function's own return rows are not read.
        /// </summary>
        public int PropAisModify(int? pLoginId, Guid? pOwnerId, string pServerAddress, int? pServerPort, string pServerLogin, string pServerPassword, int? pDaysToReturnCount, string pBooksDb, string pLocationCode, string pInstitutionId, bool? pIsAgeControlEnabled, bool? pIsOnlyOneProlong, bool? pIsCheckDebts, bool? pIsAllowTakeIfDebts, bool? pIsAllowReturnIfDebts, bool? pIsAuthRequired, bool? pIsUseFileLog, bool? pIsUseSip2)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pServerAddress_p = new NpgsqlParameter("@p_server_address", SqlNullIfEmpty(pServerAddress));
            var pServerPort_p = new NpgsqlParameter("@p_server_port", SqlNullIfEmpty(pServerPort));
            var pServerLogin_p = new NpgsqlParameter("@p_server_login", SqlNullIfEmpty(pServerLogin));
            // The server password is bound as given, as a text parameter; this method doesn't
            // transform it.
            var pServerPassword_p = new NpgsqlParameter("@p_server_password", SqlNullIfEmpty(pServerPassword));
            // The days-to-return value is a nullable int forwarded unchanged; no range check
            // happens here.
            var pDaysToReturnCount_p = new NpgsqlParameter("@p_days_to_return_count", SqlNullIfEmpty(pDaysToReturnCount));
            var pBooksDb_p = new NpgsqlParameter("@p_books_db", SqlNullIfEmpty(pBooksDb));
            var pLocationCode_p = new NpgsqlParameter("@p_location_code", SqlNullIfEmpty(pLocationCode));
            var pInstitutionId_p = new NpgsqlParameter("@p_institution_id", SqlNullIfEmpty(pInstitutionId));
            // The eight flags from here on are all nullable bools, so their positions in
            // queryString alone decide which setting each value lands in.
            var pIsAgeControlEnabled_p = new NpgsqlParameter("@p_is_age_control_enabled", SqlNullIfEmpty(pIsAgeControlEnabled));
            var pIsOnlyOneProlong_p = new NpgsqlParameter("@p_is_only_one_prolong", SqlNullIfEmpty(pIsOnlyOneProlong));
            var pIsCheckDebts_p = new NpgsqlParameter("@p_is_check_debts", SqlNullIfEmpty(pIsCheckDebts));
            var pIsAllowTakeIfDebts_p = new NpgsqlParameter("@p_is_allow_take_if_debts", SqlNullIfEmpty(pIsAllowTakeIfDebts));
            var pIsAllowReturnIfDebts_p = new NpgsqlParameter("@p_is_allow_return_if_debts", SqlNullIfEmpty(pIsAllowReturnIfDebts));
            var pIsAuthRequired_p = new NpgsqlParameter("@p_is_auth_required", SqlNullIfEmpty(pIsAuthRequired));
            var pIsUseFileLog_p = new NpgsqlParameter("@p_is_use_file_log", SqlNullIfEmpty(pIsUseFileLog));
            // The last AIS flag. @p_is_use_sip2 is the final placeholder, so a setting added after
            // it goes at the end of queryString and in the ExecuteSqlRaw list.
            var pIsUseSip2_p = new NpgsqlParameter("@p_is_use_sip2", SqlNullIfEmpty(pIsUseSip2));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_ais_modify(@p_login_id, @p_owner_id, @p_server_address, @p_server_port, @p_server_login, @p_server_password, @p_days_to_return_count, @p_books_db, @p_location_code, @p_institution_id, @p_is_age_control_enabled, @p_is_only_one_prolong, @p_is_check_debts, @p_is_allow_take_if_debts, @p_is_allow_return_if_debts, @p_is_auth_required, @p_is_use_file_log, @p_is_use_sip2)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLoginId_p, pOwnerId_p, pServerAddress_p, pServerPort_p, pServerLogin_p, pServerPassword_p, pDaysToReturnCount_p, pBooksDb_p, pLocationCode_p, pInstitutionId_p, pIsAgeControlEnabled_p, pIsOnlyOneProlong_p, pIsCheckDebts_p, pIsAllowTakeIfDebts_p, pIsAllowReturnIfDebts_p, pIsAuthRequired_p, pIsUseFileLog_p, pIsUseSip2_p);
        }

        public int PropCommonModify(int? pLoginId, Guid? pOwnerId, bool? pIsUseSendChar, bool? pIsUseEasAlarms, bool? pIsIgnoreDmCardType, double? pReceiptWidth, bool? pIsUseEas)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pIsUseSendChar_p = new NpgsqlParameter("@p_is_use_send_char", SqlNullIfEmpty(pIsUseSendChar));
            var pIsUseEasAlarms_p = new NpgsqlParameter("@p_is_use_eas_alarms", SqlNullIfEmpty(pIsUseEasAlarms));
            var pIsIgnoreDmCardType_p = new NpgsqlParameter("@p_is_ignore_dm_card_type", SqlNullIfEmpty(pIsIgnoreDmCardType));
            var pReceiptWidth_p = new NpgsqlParameter("@p_receipt_width", SqlNullIfEmpty(pReceiptWidth));
            // pIsUseEas comes last here, after pReceiptWidth; in PropEasModify the same flag comes
            // first.
            var pIsUseEas_p = new NpgsqlParameter("@p_is_use_eas", SqlNullIfEmpty(pIsUseEas));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_common_modify(@p_login_id, @p_owner_id, @p_is_use_send_char, @p_is_use_eas_alarms, @p_is_ignore_dm_card_type, @p_receipt_width, @p_is_use_eas)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLoginId_p, pOwnerId_p, pIsUseSendChar_p, pIsUseEasAlarms_p, pIsIgnoreDmCardType_p, pReceiptWidth_p, pIsUseEas_p);
        }

        /// <summary>
        /// Writes the SMTP sender settings. The port is a nullable int, and the password is bound
        /// as a plain string parameter, like the proxy and AIS passwords.
        /// </summary>
        public int PropEmailModify(int? pLoginId, Guid? pOwnerId, bool? pIsUseEmailSender, string pSmtpServerAddress, int? pSmtpServerPort, string pSenderAddress, bool? pIsUseSsl, string pSenderLogin, string pSenderPassword, string pEmailSubject)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pIsUseEmailSender_p = new NpgsqlParameter("@p_is_use_email_sender", SqlNullIfEmpty(pIsUseEmailSender));
            var pSmtpServerAddress_p = new NpgsqlParameter("@p_smtp_server_address", SqlNullIfEmpty(pSmtpServerAddress));
            var pSmtpServerPort_p = new NpgsqlParameter("@p_smtp_server_port", SqlNullIfEmpty(pSmtpServerPort));
            var pSenderAddress_p = new NpgsqlParameter("@p_sender_address", SqlNullIfEmpty(pSenderAddress));
            var pIsUseSsl_p = new NpgsqlParameter("@p_is_use_ssl", SqlNullIfEmpty(pIsUseSsl));
            var pSenderLogin_p = new NpgsqlParameter("@p_sender_login", SqlNullIfEmpty(pSenderLogin));
            var pSenderPassword_p = new NpgsqlParameter("@p_sender_password", SqlNullIfEmpty(pSenderPassword));
            // The subject string closes the argument list; an empty subject passes through
            // SqlNullIfEmpty like every other string.
            var pEmailSubject_p = new NpgsqlParameter("@p_email_subject", SqlNullIfEmpty(pEmailSubject));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_email_modify(@p_login_id, @p_owner_id, @p_is_use_email_sender, @p_smtp_server_address, @p_smtp_server_port, @p_sender_address, @p_is_use_ssl, @p_sender_login, @p_sender_password, @p_email_subject)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLoginId_p, pOwnerId_p, pIsUseEmailSender_p, pSmtpServerAddress_p, pSmtpServerPort_p, pSenderAddress_p, pIsUseSsl_p, pSenderLogin_p, pSenderPassword_p, pEmailSubject_p);
        }

        /// <summary>
        /// Writes the camera and registrator settings. The camera id and channel are nullable ints,
        /// and the addresses are strings forwarded unchanged.
        /// </summary>
        public int PropFaceDetectModify(int? pLoginId, Guid? pOwnerId, int? pCameraId, string pCameraAddress, string pRegistratorAddress, int? pRegistratorPort, int? pCameraChannel, string pRegistratorLogin)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pCameraId_p = new NpgsqlParameter("@p_camera_id", SqlNullIfEmpty(pCameraId));
            var pCameraAddress_p = new NpgsqlParameter("@p_camera_address", SqlNullIfEmpty(pCameraAddress));
            var pRegistratorAddress_p = new NpgsqlParameter("@p_registrator_address", SqlNullIfEmpty(pRegistratorAddress));
            var pRegistratorPort_p = new NpgsqlParameter("@p_registrator_port", SqlNullIfEmpty(pRegistratorPort));
            var pCameraChannel_p = new NpgsqlParameter("@p_camera_channel", SqlNullIfEmpty(pCameraChannel));
            // The registrator login is the final argument; the registrator port above is a
            // nullable int, like the SMTP and proxy ports.
            var pRegistratorLogin_p = new NpgsqlParameter("@p_registrator_login", SqlNullIfEmpty(pRegistratorLogin));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_face_detect_modify(@p_login_id, @p_owner_id, @p_camera_id, @p_camera_address, @p_registrator_address, @p_registrator_port, @p_camera_channel, @p_registrator_login)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLoginId_p, pOwnerId_p, pCameraId_p, pCameraAddress_p, pRegistratorAddress_p, pRegistratorPort_p, pCameraChannel_p, pRegistratorLogin_p);
        }

        public int PropProxyModify(int? pLoginId, Guid? pOwnerId, bool? pIsUseProxy, string pProxyAddress, int? pProxyPort, bool? pIsAuthRequired, string pProxyLogin, string pProxyPassword)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));
            var pIsUseProxy_p = new NpgsqlParameter("@p_is_use_proxy", SqlNullIfEmpty(pIsUseProxy));
            var pProxyAddress_p = new NpgsqlParameter("@p_proxy_address", SqlNullIfEmpty(pProxyAddress));
            var pProxyPort_p = new NpgsqlParameter("@p_proxy_port", SqlNullIfEmpty(pProxyPort));
            var pIsAuthRequired_p = new NpgsqlParameter("@p_is_auth_required", SqlNullIfEmpty(pIsAuthRequired));
            var pProxyLogin_p = new NpgsqlParameter("@p_proxy_login", SqlNullIfEmpty(pProxyLogin));
            // The proxy password is bound as a plain string parameter, last in the argument list.
            var pProxyPassword_p = new NpgsqlParameter("@p_proxy_password", SqlNullIfEmpty(pProxyPassword));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_proxy_modify(@p_login_id, @p_owner_id, @p_is_use_proxy, @p_proxy_address, @p_proxy_port, @p_is_auth_required, @p_proxy_login, @p_proxy_password)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pLoginId_p, pOwnerId_p, pIsUseProxy_p, pProxyAddress_p, pProxyPort_p, pIsAuthRequired_p, pProxyLogin_p, pProxyPassword_p);
        }

        /// <summary>
        /// The argument order is flag first, login id second, the reverse of the other
        /// Prop...Modify writers, and no owner id is sent. The placeholder order follows
        /// prop_eas_modify's own arguments.
        /// </summary>
        public int PropEasModify(bool? pIsUseEas, int? pLoginId)
        {
            // Входные параметры
            var pIsUseEas_p = new NpgsqlParameter("@p_is_use_eas", SqlNullIfEmpty(pIsUseEas));
            // The login id goes second here. Swapping these two lines changes nothing, since
            // binding is by name, but swapping the placeholders in queryString would.
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_eas_modify(@p_is_use_eas, @p_login_id)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pIsUseEas_p, pLoginId_p);
        }
    }
}
