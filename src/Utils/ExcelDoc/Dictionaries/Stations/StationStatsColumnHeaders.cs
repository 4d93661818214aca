using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.Stations
{
    /// <summary>
    /// Maps property names of the station statistics row to the Russian column headers of the
    /// Excel report.
    /// </summary>
    public static class StationStatsColumnHeaders
    {
        /// <summary>
        /// Keys are property names of the row and must stay unique.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"AvgSessionDurationSec", "Средняя длительность сессии (сек)" },
            {"SessionCount", "Количество сессий" },
            {"ReadersCount", "Число читателей" },
            {"ReaderDeclineCount", "Отказы в авторизации" },
            {"ReaderAccountCount", "Активные учётные записи" },
            {"BookBorrowCount", "Выдано книг" },
            {"BookReturnCount", "Возвращено книг" },
            {"BookRenewCount", "Продлений" },
            {"PrintCount", "Печать" },
            {"RateCount", "Оценок" },
            {"BooksPutCount", "Книг помещено" },
            {"AvgBookBorrowCountDay", "Сред. выдач в день" },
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
