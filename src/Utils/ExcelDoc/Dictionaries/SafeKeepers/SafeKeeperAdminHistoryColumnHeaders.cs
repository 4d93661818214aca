/*
 * Maps fields of an administrator event in storage-cell history to Russian labels: time, cell,
 * storage unit ID and name, event type, the administrator's RFID and full name, and library.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SafeKeepers
{
    public static class SafeKeeperAdminHistoryColumnHeaders
    {
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"DateCreated", "Дата и время"},
            {"CellNumber", "Номер ячейки" },
            {"SafeKeeperId", "ID камеры хранения" },
            {"SafeKeeperName", "Камера хранения" },
            {"EventTypeName", "Тип события" },
            {"AdminRFID", "RFID администратора" },
            {"AdminFIO", "ФИО администратора" },
            {"LibraryID", "ID библиотеки" },
            {"LibraryName", "Библиотека" },
        };
    }
}
