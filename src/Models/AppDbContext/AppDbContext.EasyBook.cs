/*
 * Wraps the PostgreSQL functions the readers' software calls: licence check, library and reader
 * lookups, status counts, reader changes and book-cache writes. Reads come back as lists from
 * FromSqlRaw. Writes run through ExecuteSqlRaw and return its affected-row count, and
 * EasybookdllReaderModify also returns a patron id through a ref argument. The device id is a
 * string in the first three methods and a Guid in the last three, so @p_device_id goes to the
 * database as text in some calls and as uuid in others.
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
    /// The database functions of the desktop RFID readers' own software.
    /// </summary>
    public partial class AppDbContext : DbContext
    {
        /// <summary>
        /// The licence answer comes back as rows of EasybookdllDeviceIsLicenseValid_Result; an
        /// empty list means the function returned nothing for that device id.
        /// </summary>
        public List<EasybookdllDeviceIsLicenseValid_Result> EasybookdllDeviceIsLicenseValid(string pDeviceId)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.easybookdll_device_is_license_valid(@p_device_id)";

            // Выполнение запроса
            return this.Set<EasybookdllDeviceIsLicenseValid_Result>().FromSqlRaw(queryString, pDeviceId_p).ToList();
        }

        public List<EasybookdllLibraryInfoGet_Result> EasybookdllLibraryInfoGet(string pDeviceId)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.easybookdll_library_info_get(@p_device_id)";

            // Выполнение запроса
            return this.Set<EasybookdllLibraryInfoGet_Result>().FromSqlRaw(queryString, pDeviceId_p).ToList();
        }

        /// <summary>
        /// The three counts are passed separately and are neither summed nor checked here; the IP
        /// address is a plain string.
        /// </summary>
        public int EasybookdllDeviceDataAdd(int? pSoftOnlineCount, int? pDeviceOkCount, int? pDeviceErrorCount, string pDeviceId, string pIpAddress)
        {
            // Входные параметры
            var pSoftOnlineCount_p = new NpgsqlParameter("@p_soft_online_count", SqlNullIfEmpty(pSoftOnlineCount));
            var pDeviceOkCount_p = new NpgsqlParameter("@p_device_ok_count", SqlNullIfEmpty(pDeviceOkCount));
            var pDeviceErrorCount_p = new NpgsqlParameter("@p_device_error_count", SqlNullIfEmpty(pDeviceErrorCount));
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pIpAddress_p = new NpgsqlParameter("@p_ip_address", SqlNullIfEmpty(pIpAddress));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.easybookdll_device_data_add(@p_soft_online_count, @p_device_ok_count, @p_device_error_count, @p_device_id, @p_ip_address)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pSoftOnlineCount_p, pDeviceOkCount_p, pDeviceErrorCount_p, pDeviceId_p, pIpAddress_p);
        }

        /// <summary>
        /// Takes a reader id, an RFID code and a device id together; all three are bound, null or
        /// not, and the function decides which of them it uses.
        /// </summary>
        public List<EasybookdllReaderInfoGet_Result> EasybookdllReaderInfoGet(int? pId, string pRfidCode, Guid? pDeviceId)
        {
            // Входные параметры
            var pId_p = new NpgsqlParameter("@p_id", SqlNullIfEmpty(pId));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.easybookdll_reader_info_get(@p_id, @p_rfid_code, @p_device_id)";

            // Выполнение запроса
            return this.Set<EasybookdllReaderInfoGet_Result>().FromSqlRaw(queryString, pId_p, pRfidCode_p, pDeviceId_p).ToList();
        }

        /// <summary>
        /// pOpId and pReaderId go in as given; pPatronId is both sent and read back, so its value
        /// after the call may differ from the one passed in.
        /// </summary>
        public int EasybookdllReaderModify(int? pOpId, int? pReaderId, string pName, string pAbisCode, string pRfidCode, string pSerialNumber, string pEmail, Guid? pDeviceId, ref int? pPatronId)
        {
            // Входные параметры
            var pOpId_p = new NpgsqlParameter("@p_op_id", SqlNullIfEmpty(pOpId));
            var pReaderId_p = new NpgsqlParameter("@p_reader_id", SqlNullIfEmpty(pReaderId));
            var pName_p = new NpgsqlParameter("@p_name", SqlNullIfEmpty(pName));
            var pAbisCode_p = new NpgsqlParameter("@p_abis_code", SqlNullIfEmpty(pAbisCode));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));
            var pSerialNumber_p = new NpgsqlParameter("@p_serial_number", SqlNullIfEmpty(pSerialNumber));
            var pEmail_p = new NpgsqlParameter("@p_email", SqlNullIfEmpty(pEmail));
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            // InputOutput so the patron id can be read from this parameter once ExecuteSqlRaw has
            // run, which is why SqlRefResult comes after it.
            var pPatronId_p = new NpgsqlParameter { ParameterName = "@p_patron_id", Direction = ParameterDirection.InputOutput, Value = SqlNullIfEmpty(pPatronId) };

            // Формирование запроса
            string queryString = @"SELECT * FROM public.easybookdll_reader_modify(@p_op_id, @p_reader_id, @p_name, @p_abis_code, @p_rfid_code, @p_serial_number, @p_email, @p_device_id, @p_patron_id)";

            // Выполнение запроса
            var result = Database.ExecuteSqlRaw(queryString, pOpId_p, pReaderId_p, pName_p, pAbisCode_p, pRfidCode_p, pSerialNumber_p, pEmail_p, pDeviceId_p, pPatronId_p);

            // Получение результата
            SqlRefResult(pPatronId_p, ref pPatronId);
            // The count from ExecuteSqlRaw is returned; the patron id is available only through
            // the ref argument.
            return result;
        }

        /// <summary>
        /// One call for a device id and an RFID code; any rows the function returns are dropped by
        /// ExecuteSqlRaw.
        /// </summary>
        public int EasybookdllBooksCacheAddUpdate(Guid? pDeviceId, string pRfidCode)
        {
            // Входные параметры
            var pDeviceId_p = new NpgsqlParameter("@p_device_id", SqlNullIfEmpty(pDeviceId));
            var pRfidCode_p = new NpgsqlParameter("@p_rfid_code", SqlNullIfEmpty(pRfidCode));

            // Формирование запроса
            string queryString = @"SELECT * FROM public.easybookdll_books_cache_add_update(@p_device_id, @p_rfid_code)";

            // Выполнение запроса
            return Database.ExecuteSqlRaw(queryString, pDeviceId_p, pRfidCode_p);
        }
    }
}
