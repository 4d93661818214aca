/*
 * Maps period summary fields for gates to Russian labels: average, total, max and min daily
 * alarms, books in the period, the most, least and last active system, and its IDs and alarm date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Gates
{
    public static class GatesReportColumnHeaders
    {
        /// <summary>
        /// A repeated key would make the initializer throw when the class is first used.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"AlarmsPerDay", "Тревог в день (сред.)"},
            {"AlarmsByPeriod", "Тревог за период" },
            {"MaxAVGAlarmsPerDay", "Макс. сред. тревог в день" },
            {"MinAVGAlarmsPerDay", "Мин. сред. тревог в день" },
            {"BooksByPeriod", "Книг за период" },
            {"MostActiveSystem", "Самая активная система" },
            {"LeastActiveSystem", "Наименее активная система" },
            {"LastSystem", "Последняя система" },
            {"LastSystemID", "ID последней системы" },
            {"LastSystemLibraryID", "ID библиотеки последней системы" },
            {"LastAlarmDate", "Дата последней тревоги" },
        };
    }
}
