/*
 * Maps per-gate fields to Russian labels: ID, name, alarm counts for today, the last week, the
 * current month, the current year and overall, then the last alarm and last book.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Gates
{
    public static class GatesAdvancedReportColumnHeaders
    {
        /// <summary>
        /// Keys are matched case-sensitively.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID"},
            {"Name", "Наименование" },
            {"AlarmsToday", "Тревог сегодня" },
            {"AlarmsByLastWeek", "Тревог за последнюю неделю" },
            {"AlarmsByCurrentMonth", "Тревог за текущий месяц" },
            {"AlarmsByCurrentYear", "Тревог за текущий год" },
            {"AlarmsOverall", "Всего тревог" },
            {"LastAlarm", "Последняя тревога" },
            {"LastBook", "Последняя книга" },
        };
    }
}
