/*
 * Maps a dated row of in and out counts, Date, ValueIn and ValueOut, to Russian labels.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Gates
{
    public static class CountersColumnHeaders
    {
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"Date", "Дата"},
            {"ValueIn", "Вошло" },
            {"ValueOut", "Вышло" },
        };
    }
}
