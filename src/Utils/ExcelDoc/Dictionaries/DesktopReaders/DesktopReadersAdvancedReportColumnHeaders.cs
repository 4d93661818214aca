/*
 * Maps per-device field names to Russian labels: ID and name, operation counts for today, the last
 * week, the current month, the current year and overall, and the last operation.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.DesktopReaders
{
    public static class DesktopReadersAdvancedReportColumnHeaders
    {
        /// <summary>
        /// Lookups are case-sensitive, and a key not listed makes the indexer throw.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID"},
            {"Name", "Наименование" },
            {"OperationsToday", "Операций сегодня" },
            {"OperationsByLastWeek", "Операций за последнюю неделю" },
            {"OperationsByCurrentMonth", "Операций за текущий месяц" },
            {"OperationsByCurrentYear", "Операций за текущий год" },
            {"OperationsOverall", "Всего операций" },
            {"LastOperation", "Последняя операция" },
        };
    }
}
