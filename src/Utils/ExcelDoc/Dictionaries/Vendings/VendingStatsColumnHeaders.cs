using System.Collections.Generic;
using Service.Utils.ExcelDoc.Dictionaries.Stations;

namespace Service.Utils.ExcelDoc.Dictionaries.Vendings
{
    /// <summary>
    /// Column headers of the vending statistics report: a vending's statistics row is the stations'
    /// one, with the same headers.
    /// </summary>
    public static class VendingStatsColumnHeaders
    {
        /// <summary>
        /// Keys are the property names of WebStationStatsGet_Result.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = StationStatsColumnHeaders.Mapping;
    }
}
