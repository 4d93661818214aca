/*
 * Maps the two fields of a daily alarm count, Date and AlarmsCount, to Russian labels.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Gates
{
    public static class AlarmsColumnHeaders
    {
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"Date", "Дата"},
            {"AlarmsCount", "Количество тревог" },

        };
    }
}
