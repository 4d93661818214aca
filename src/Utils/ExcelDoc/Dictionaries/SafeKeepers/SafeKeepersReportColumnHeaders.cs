/*
 * Maps period summary fields for storage lockers to Russian labels: average, total, max and min
 * daily use for storage, the most, least and last active locker with its IDs, and the last
 * placement date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SafeKeepers
{
    public static class SafeKeepersReportColumnHeaders
    {
        /// <summary>
        /// A key missing here makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"PutThingsPerDay", "Использований под хранение в день (сред.)"},
            {"PutThingsByPeriod", "Использований под хранение за период" },
            {"MaxAVGPutThingsPerDay", "Макс. сред. использований под хранение в день" },
            {"MinAVGPutThingsPerDay", "Мин. сред. Использований под хранение в день" },
            {"MostActiveStation", "Самая активная камера" },
            {"LeastActiveStation", "Наименее активная камера" },
            {"LastStation", "Последняя камера" },
            {"LastStationID", "ID последней камеры" },
            {"LastStationLibraryID", "ID библиотеки последней камеры" },
            {"LastPutThingsDate", "Дата последнего помещения" },
        };
    }
}
