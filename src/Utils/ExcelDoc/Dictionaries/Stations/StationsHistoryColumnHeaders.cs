using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Stations
{
    /// <summary>
    /// Maps property names of the station operation history row to Russian column headers.
    /// </summary>
    public static class StationsHistoryColumnHeaders
    {
        /// <summary>
        /// Keys are property names of the row and must stay unique.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"StationName", "Станция" },
            {"DateEvent", "Дата и время" },
            {"EventName", "Событие" },
            {"UserCode", "Код читателя" },
            {"Message", "Сообщение" },
            {"Count", "Количество" },
        };
    }
}
