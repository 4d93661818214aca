using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Vendings
{
    /// <summary>
    /// Column headers for the vending orders export; a vending order has no cell, so there is no cell
    /// column.
    /// </summary>
    public static class VendingOrdersGetColumnHeaders
    {
        /// <summary>
        /// Keys must match the order row's property names.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"Id", "ID заказа"},
            {"DateCreated", "Дата создания" },
            {"Number", "Номер заказа" },
            {"ReaderRFID", "RFID читателя" },
            {"StateName", "Статус" },
            {"SafeKeeperId", "ID мини-библиотеки" },
            {"ReaderFIO", "ФИО читателя" },
            {"LoginLastName", "Фамилия создателя заказа" },
            {"LoginFirstName", "Имя создателя заказа" },
            {"LoginSecondName", "Отчество создателя заказа" },
            {"SafeKeeperName", "Мини-библиотека" },
            {"LibraryID", "ID библиотеки" },
            {"LibraryName", "Библиотека" },
        };
    }
}
