/*
 * Maps period summary fields for entrances to Russian labels: average, total, max and min daily
 * passes, readers in the period, the most, least and last active entrance with its IDs, and the
 * last pass date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Skud
{
    public static class SkudReportColumnHeaders
    {
        /// <summary>
        /// Keys must stay unique or type initialization fails.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"PassesPerDay", "Проходов в день (сред.)"},
            {"PassesByPeriod", "Проходов за период" },
            {"MaxAVGPassesPerDay", "Макс. сред. проходов в день" },
            {"MinAVGPassesPerDay", "Мин. сред. проходов в день" },
            {"ReadersByPeriod", "Читателей за период" },
            {"MostActiveEntrance", "Самый активный вход" },
            {"LeastActiveEntrance", "Наименее активный вход" },
            {"LastEntrance", "Последний вход" },
            {"LastEntranceID", "ID последнего входа" },
            {"LastEntranceLibraryID", "ID библиотеки последнего входа" },
            {"LastPassDate", "Дата последнего прохода" },
        };
    }
}
