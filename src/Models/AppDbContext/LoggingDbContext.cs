/*
 * Maps HTTP call log entries to a table whose name comes from the constructor instead of being
 * fixed in the model. OnModelCreating applies that name and sets the key and column names. It also
 * sets the required flags, length limits and text column types for the logged fields. The name is
 * read only when the model is built.
 */
using Microsoft.EntityFrameworkCore;
using Service.CoreCustomization.Logging;

namespace Service.Models.AppDbContext;

/// <summary>
/// DbContext для работы с таблицей логов HTTP-вызовов.
/// Использует динамическое имя таблицы.
/// </summary>
public class LoggingDbContext : DbContext
{
    /// <summary>
    /// Set once in the constructor and read by OnModelCreating for ToTable.
    /// </summary>
    private readonly string _tableName;

    public string TableName => _tableName;

    /// <summary>
    /// EF Core by default builds the model once per context type and reuses it. Using several table
    /// names therefore depends on the model cache key including the table name.
    /// </summary>
    public LoggingDbContext(DbContextOptions<LoggingDbContext> options, string tableName)
        : base(options)
    {
        // A null table name fails at construction with ArgumentNullException, before any model is
        // built.
        _tableName = tableName ?? throw new ArgumentNullException(nameof(tableName));
    }

    /// <summary>
    /// null! only satisfies nullable checks; DbContext assigns its DbSet properties when the
    /// instance is created.
    /// </summary>
    public DbSet<HttpCallLogEntry> HttpCallLogs { get; set; } = null!;

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<HttpCallLogEntry>(entity =>
        {
            // Динамическое имя таблицы
            entity.ToTable(_tableName);

            entity.HasKey(e => e.Id);

            entity.Property(e => e.Id)
                .HasColumnName("id");

            // A method name longer than 10 characters exceeds the column length set here.
            entity.Property(e => e.HttpMethod)
                .IsRequired()
                .HasMaxLength(10)
                .HasColumnName("http_method");

            entity.Property(e => e.RequestUrl)
                .IsRequired()
                .HasMaxLength(2000)
                .HasColumnName("request_url");

            entity.Property(e => e.ControllerName)
                .IsRequired()
                .HasMaxLength(100)
                .HasColumnName("controller_name");

            entity.Property(e => e.ActionName)
                .IsRequired()
                .HasMaxLength(100)
                .HasColumnName("action_name");

            // No IsRequired here, so the address may be missing; 45 characters fits the longest
            // textual form of an IPv6 address.
            entity.Property(e => e.IpAddress)
                .HasMaxLength(45)
                .HasColumnName("ip_address");

            entity.Property(e => e.StartTime)
                .IsRequired()
                .HasColumnName("start_time");

            // Unlike StartTime, EndTime and DurationMs are configured only with column names.
            entity.Property(e => e.EndTime)
                .HasColumnName("end_time");

            entity.Property(e => e.DurationMs)
                .HasColumnName("duration_ms");

            // Both bodies use the text column type, so this model puts no length limit on them.
            entity.Property(e => e.RequestBodyJson)
                .HasColumnType("text")
                .HasColumnName("request_body_json");

            entity.Property(e => e.ResponseBodyJson)
                .HasColumnType("text")
                .HasColumnName("response_body_json");
        });
    }
}
