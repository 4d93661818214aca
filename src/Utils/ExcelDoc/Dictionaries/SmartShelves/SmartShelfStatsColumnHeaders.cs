/*
 * Maps smart shelf statistics to Russian labels: session length and count, readers, declined and
 * active accounts, borrows, returns, renewals, prints, ratings, books placed, daily averages of
 * several of these, and three percentages.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.SmartShelves
{
    public static class SmartShelfStatsColumnHeaders
    {
        /// <summary>
        /// The unit of keys ending in Sec or Percent is written into their labels, as seconds or
        /// (%).
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"AvgSessionDurationSec", "Средняя длительность сессии (сек)"},
            {"SessionCount", "Количество сессий" },
            {"ReadersCount", "Число читателей" },
            {"ReaderDeclineCount", "Отказы в авторизации" },
            {"ReaderAccountCount", "Активные учётные записи" },
            {"BookBorrowCount", "Снятий с полки" },
            {"BookReturnCount", "Возвратов на полку" },
            {"BookRenewCount", "Продлений" },
            {"PrintCount", "Печать" },
            {"RateCount", "Оценок" },
            {"BooksPutCount", "Книг помещено" },
            {"AvgBookBorrowCountDay", "Сред. снятий в день" },
            {"AvgBookReturnCountDay", "Сред. возвратов в день" },
            {"AvgReadersCountDay", "Сред. читателей в день" },
            {"AvgBooksPutDay", "Сред. книг помещено в день" },
            {"AvgRateCountDay", "Сред. оценок в день" },
            {"RenewCountByAccountPercent", "Продлений от числа аккаунтов (%)" },
            {"PrintCountBySessionPercent", "Печати от числа сессий (%)" },
            {"LoginSuccessPercent", "Успешных входов (%)" },
        };
    }
}
