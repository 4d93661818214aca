using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Stations
{
    /// <summary>
    /// Maps property names of the per-station advanced report to Russian column headers; one row per
    /// station, with issues and returns for today, week, month, year and overall.
    /// </summary>
    public static class StationsAdvancedReportColumnHeaders
    {
        /// <summary>
        /// Keys are property names of the row and must stay unique.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID" },
            {"Name", "Наименование" },
            {"CheckoutsToday", "Выдач сегодня" },
            {"CheckinsToday", "Возвратов сегодня" },
            {"CheckoutsByLastWeek", "Выдач за последнюю неделю" },
            {"CheckinsByLastWeek", "Возвратов за последнюю неделю" },
            {"CheckoutsByCurrentMonth", "Выдач за текущий месяц" },
            {"CheckinsByCurrentMonth", "Возвратов за текущий месяц" },
            {"CheckoutsByCurrentYear", "Выдач за текущий год" },
            {"CheckinsByCurrentYear", "Возвратов за текущий год" },
            {"CheckoutsOverall", "Всего выдач" },
            {"CheckinsOverall", "Всего возвратов" },
            {"LastOperationDate", "Дата последней операции" },
            {"LastOperationEventID", "ID последнего события" },
            {"LastBook", "Последняя книга" },
        };
    }
}
