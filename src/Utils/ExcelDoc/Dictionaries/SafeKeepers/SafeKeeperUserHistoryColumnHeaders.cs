/*
 * Maps fields of a reader's event in storage-cell history to Russian labels; it matches the admin
 * history mapping except that ReaderRFID and ReaderFIO replace the two admin keys.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SafeKeepers
{
    public static class SafeKeeperUserHistoryColumnHeaders
    {
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"DateCreated", "Дата и время"},
            {"CellNumber", "Номер ячейки" },
            {"SafeKeeperId", "ID камеры хранения" },
            {"SafeKeeperName", "Камера хранения" },
            {"EventTypeName", "Тип события" },
            {"ReaderRFID", "RFID читателя" },
            {"ReaderFIO", "ФИО читателя" },
            {"LibraryID", "ID библиотеки" },
            {"LibraryName", "Библиотека" },
        };
    }
}
