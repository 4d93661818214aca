/*
 * Gives the Excel export of the vendings' history its Russian column headers, keyed by the row's
 * property names.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Vendings
{
    /// <summary>
    /// Column headers for the vendings' history of books put in and taken out.
    /// </summary>
    public static class VendingsHistoryGetColumnHeaders
    {
        /// <summary>
        /// The initializer calls Add, so a duplicate key throws when the class is first used. A row
        /// property with no key here gets no header from this mapping.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID записи"},
            {"VendingID", "ID мини-библиотеки" },
            {"VendingName", "Мини-библиотека" },
            {"LibraryID", "ID библиотеки" },
            {"LibraryName", "Библиотека" },
            {"CellNumber", "Номер ячейки" },
            {"BookCode", "Код книги" },
            {"BookName", "Название книги" },
            {"MasterFIO", "ФИО администратора" },
            {"DateIn", "Дата закладки" },
            {"UserCode", "Код читателя" },
            {"DateOut", "Дата выдачи" },
        };
    }
}
