using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Stations
{
    /// <summary>
    /// Maps property names of the summary self-service stations report to Russian column headers.
    /// </summary>
    public static class StationsReportColumnHeaders
    {
        /// <summary>
        /// Keys are property names of the row and must stay unique.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"OperationsPerDay", "Операций в день (сред.)" },
            {"OperationsByPeriod", "Операций за период" },
            {"MaxAVGOperationsPerDay", "Макс. сред. операций в день" },
            {"MinAVGOperationsPerDay", "Мин. сред. операций в день" },
            {"ReadersByPeriod", "Читателей за период" },
            {"MostActiveStation", "Самая активная станция" },
            {"LeastActiveStation", "Наименее активная станция" },
            {"LastStation", "Последняя станция" },
            {"LastStationID", "ID последней станции" },
            {"LastStationLibraryID", "ID библиотеки последней станции" },
            {"LastOperationDate", "Дата последней операции" },
        };
    }
}
