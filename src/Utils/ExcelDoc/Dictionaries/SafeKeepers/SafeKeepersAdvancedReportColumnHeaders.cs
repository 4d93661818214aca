/*
 * Maps per-unit fields for storage lockers to Russian labels: ID and name, then keepings, orders
 * and vendings counted for today, the last week, the current month, the current year and overall,
 * and the last operation date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SafeKeepers
{
    public static class SafeKeepersAdvancedReportColumnHeaders
    {
        /// <summary>
        /// Enumeration order of a Dictionary is not guaranteed, so code wanting these columns in
        /// this order should not rely on iterating it.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID"},
            {"Name", "Наименование" },
            {"KeepingsToday", "Хранений сегодня" },
            {"OrdersToday", "Бронирований сегодня" },
            {"VendingsToday", "Выдач из хранения сегодня" },
            {"KeepingsByLastWeek", "Хранений за последнюю неделю" },
            {"OrdersByLastWeek", "Бронирований за последнюю неделю" },
            {"VendingsByLastWeek", "Выдач из хранения за последнюю неделю" },
            {"KeepingsByCurrentMonth", "Хранений за текущий месяц" },
            {"OrdersByCurrentMonth", "Бронирований за текущий месяц" },
            {"VendingsByCurrentMonth", "Выдач из хранения за текущий месяц" },
            {"KeepingsByCurrentYear", "Хранений за текущий год" },
            {"OrdersByCurrentYear", "Бронирований за текущий год" },
            {"VendingsByCurrentYear", "Выдач из хранения за текущий год" },
            {"KeepingsOverall", "Всего хранений" },
            {"OrdersOverall", "Всего бронирований" },
            {"VendingsOverall", "Всего выдач из хранения" },
            {"LastOperationDate", "Дата последней операции" },
        };
    }
}
