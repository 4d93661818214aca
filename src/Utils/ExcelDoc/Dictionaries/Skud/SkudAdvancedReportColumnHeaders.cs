/*
 * Maps per-entrance fields to Russian labels: ID and name, then passes and unique passes for
 * today, the last week, the current month, the current year and overall, and the last operation
 * date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Skud
{
    public static class SkudAdvancedReportColumnHeaders
    {
        /// <summary>
        /// Each period has a pair of keys, the plain count followed by its Unique counterpart.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID"},
            {"Name", "Наименование" },
            {"PassesToday", "Проходов сегодня" },
            {"UniquePassesToday", "Уникальных проходов сегодня" },
            {"PassesByLastWeek", "Проходов за последнюю неделю" },
            {"UniquePassesByLastWeek", "Уникальных проходов за последнюю неделю" },
            {"PassesByCurrentMonth", "Проходов за текущий месяц" },
            {"UniquePassesByCurrentMonth", "Уникальных проходов за текущий месяц" },
            {"PassesByCurrentYear", "Проходов за текущий год" },
            {"UniquePassesByCurrentYear", "Уникальных проходов за текущий год" },
            {"PassesOverall", "Всего проходов" },
            {"UniquePassesOverall", "Всего уникальных проходов" },
            {"LastOperationDate", "Дата последней операции" },
        };
    }
}
