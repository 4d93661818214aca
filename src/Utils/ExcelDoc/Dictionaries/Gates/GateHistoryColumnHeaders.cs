/*
 * Maps gate history fields (gate ID, date and time, book name, book code) to Russian labels;
 * BookCode is labelled plainly RFID.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Gates
{
    public static class GateHistoryColumnHeaders
    {
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"GateID", "ID ворот"},
            {"DateValue", "Дата и время" },
            {"BookName", "Название книги" },
            {"BookCode", "RFID" },
        };
    }
}
