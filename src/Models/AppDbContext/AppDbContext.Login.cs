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
        public List<WebLoginAccessGet_Result> WebLoginAccessGet(int? pLoginId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.web_login_access_get(@p_login_id)";

            // Выполнение запроса
            return this.Set<WebLoginAccessGet_Result>().FromSqlRaw(queryString, pLoginId_p).ToList();
        }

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

        public List<PropAisGet_Result> PropAisGet(int? pLoginId, Guid? pOwnerId)
        {
            // Входные параметры
            var pLoginId_p = new NpgsqlParameter("@p_login_id", SqlNullIfEmpty(pLoginId));
            var pOwnerId_p = new NpgsqlParameter("@p_owner_id", SqlNullIfEmpty(pOwnerId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.prop_ais_get(@p_login_id, @p_owner_id)";

            // Выполнение запроса
            return this.Set<PropAisGet_Result>().FromSqlRaw(queryString, pLoginId_p, pOwnerId_p).ToList();
        }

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
    }
}
