/*
 * Maps order fields to Russian labels: order ID, creation date, number, cell, the reader's RFID
 * and full name, status, storage unit, the creator's last, first and second names, and library.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SafeKeepers
{
    public static class SafeKeepersOrdersColumnHeaders
    {
        /// <summary>
        /// Lookups are case-sensitive, so Id and SafeKeeperId here do not match ID elsewhere.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"Id", "ID заказа"},
            {"DateCreated", "Дата создания" },
            {"Number", "Номер заказа" },
            {"CellNumber", "Номер ячейки" },
            {"ReaderRFID", "RFID читателя" },
            {"StateName", "Статус" },
            {"SafeKeeperId", "ID камеры хранения" },
            {"ReaderFIO", "ФИО читателя" },
            {"LoginLastName", "Фамилия создателя заказа" },
            {"LoginFirstName", "Имя создателя заказа" },
            {"LoginSecondName", "Отчество создателя заказа" },
            {"SafeKeeperName", "Камера хранения" },
            {"LibraryID", "ID библиотеки" },
            {"LibraryName", "Библиотека" },
        };
    }
}
