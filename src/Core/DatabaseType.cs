namespace Service.Core
{
    /// <summary>
    /// Тип СУБД, к которой подключается приложение.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>Не определено.</summary>
        Unknown = 0,

        /// <summary>Microsoft SQL Server.</summary>
        MSSQL = 1,

        /// <summary>PostgreSQL.</summary>
        PostgreSQL = 2
    }
}
