/*
 * Maps period summary fields for smart shelves to Russian labels: average, total, max and min
 * daily returns, readers in the period, the most, least and last active shelf with its IDs, and
 * the last return date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SmartShelves
{
    public static class SmartShelvesReportColumnHeaders
    {
        /// <summary>
        /// The Station keys reuse names from the storage locker mapping but carry shelf labels
        /// here.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ReturnsPerDay", "Возвратов на полку в день (сред.)"},
            {"ReturnsByPeriod", "Возвратов за период" },
            {"MaxAVGReturnsPerDay", "Макс. сред. возвратов в день" },
            {"MinAVGReturnsPerDay", "Мин. сред. возвратов в день" },
            {"ReadersByPeriod", "Читателей за период" },
            {"MostActiveStation", "Самая активная полка" },
            {"LeastActiveStation", "Наименее активная полка" },
            {"LastStation", "Последняя полка" },
            {"LastStationID", "ID последней полки" },
            {"LastStationLibraryID", "ID библиотеки последней полки" },
            {"LastReturnDate", "Дата последнего возврата" },
        };
    }
}
