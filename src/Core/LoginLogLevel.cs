namespace Service.Core
{
    /// <summary>
    /// Настройка окружения. Определяет, какие попытки авторизации записывать в журнал.
    /// </summary>
    public enum LoginLogLevel
    {
        /// <summary>Не записывать попытки авторизации.</summary>
        None = 0,

        /// <summary>Записывать только успешные авторизации.</summary>
        SuccessOnly = 1,

        /// <summary>Записывать только неуспешные попытки авторизации.</summary>
        FailOnly = 2,

        /// <summary>Записывать все попытки авторизации.</summary>
        Full = 3
    }
}
