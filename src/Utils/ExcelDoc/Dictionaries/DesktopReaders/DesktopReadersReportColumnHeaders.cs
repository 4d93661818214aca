/*
 * Maps period summary fields for devices to Russian labels: average, total, max and min daily
 * operations, the most, least and last active device, and that device's IDs and date.
 */
using System.Collections.Generic;

namespace Service.Utils.ExcelDoc.Dictionaries.DesktopReaders
{
    public static class DesktopReadersReportColumnHeaders
    {
        /// <summary>
        /// Each key must be unique; a repeated key makes the initializer's Add throw when the class
        /// is first used.
        /// </summary>
        public static readonly Dictionary<string, string> Mapping = new Dictionary<string, string>()
        {
            {"OperationsPerDay", "Операций в день (сред.)"},
            {"OperationsByPeriod", "Операций за период" },
            {"MaxAVGOperationsPerDay", "Макс. сред. операций в день" },
            {"MinAVGOperationsPerDay", "Мин. сред. операций в день" },
            {"MostActiveDevice", "Самое активное устройство" },
            {"LeastActiveDevice", "Наименее активное устройство" },
            {"LastDevice", "Последнее устройство" },
            {"LastDeviceID", "ID последнего устройства" },
            {"LastDeviceLibraryID", "ID библиотеки последнего устройства" },
            {"LastOperationDate", "Дата последней операции" },
        };
    }
}
