/*
 * Maps per-shelf fields to Russian labels: ID and name, book takes and check-ins for today, the
 * last week, the current month, the current year and overall, then the last operation's date and
 * event ID and the last book.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SmartShelves
{
    public static class SmartShelvesAdvancedReportColumnHeaders
    {
        /// <summary>
        /// Each period pairs a Booktakes key with a Checkins key, in that order.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"ID", "ID"},
            {"Name", "Наименование" },
            {"BooktakesToday", "Снятий с полки сегодня" },
            {"CheckinsToday", "Возвратов на полку сегодня" },
            {"BooktakesByLastWeek", "Снятий с полки за последнюю неделю" },
            {"CheckinsByLastWeek", "Возвратов за последнюю неделю" },
            {"BooktakesByCurrentMonth", "Снятий с полки за текущий месяц" },
            {"CheckinsByCurrentMonth", "Возвратов за текущий месяц" },
            {"BooktakesByCurrentYear", "Снятий с полки за текущий год" },
            {"CheckinsByCurrentYear", "Возвратов за текущий год" },
            {"BooktakesOverall", "Всего снятий с полки" },
            {"CheckinsOverall", "Всего возвратов" },
            {"LastOperationDate", "Дата последней операции" },
            {"LastOperationEventID", "ID последнего события" },
            {"LastBook", "Последняя книга" },
        };
    }
}
