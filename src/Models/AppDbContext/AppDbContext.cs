/*
 * Entity Framework Core context for a PostgreSQL database, reached through Npgsql. It is built
 * either from DbContextOptions or from a bare connection string; OnConfiguring supplies the
 * provider, snake_case naming and the shared logger only when the options have not already
 * configured a provider. OnModelCreating declares the keys EF cannot infer, the one-to-one links
 * that share a primary key, and keyless types for database-function results, which it finds by
 * reflection. Two static helpers convert values going into Npgsql parameters and coming back out
 * of them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Npgsql;

namespace Service.Models.AppDbContext;

public partial class AppDbContext : DbContext
{
    /// <summary>
    /// The connection string given to the string constructor; OnConfiguring connects with it when
    /// no options configured a provider.
    /// </summary>
    private string ConnStr;
    /// <summary>
    /// Static, so every instance passes the same factory. EF Core caches its internal service
    /// provider per options configuration, and a new factory for each context would defeat that
    /// cache.
    /// </summary>
    private static readonly LoggerFactory DbLogger = new LoggerFactory([new DbLogging.LoggerProvider_PostgreSQL()]);
    /// <summary>
    /// Fixed at PostgreSQL for every instance, whichever constructor built it.
    /// </summary>
    public readonly Core.DatabaseType DatabaseType = Core.DatabaseType.PostgreSQL;

    /// <summary>
    /// Provider, naming convention and logging come entirely from these options. If they already
    /// configure a provider, OnConfiguring adds nothing, so snake_case names and the logger apply
    /// only if the options set them.
    /// </summary>
    public AppDbContext(DbContextOptions<AppDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Calls the parameterless base constructor, so the options start with no provider and
    /// OnConfiguring connects with this string.
    /// </summary>
    public AppDbContext(string connectionString)
    {
        ConnStr = connectionString;
    }

    /// <summary>
    /// DateTime maps to "timestamp without time zone", so both the local and the UTC times that
    /// the code writes are accepted. Set once, before the first connection.
    /// </summary>
    static AppDbContext()
    {
        // An AppContext switch is process-wide, so it changes timestamp handling for all Npgsql
        // use in the process, not only this context. The static constructor runs before the first
        // instance is created.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // When the options already name a provider, configuring a second one here would conflict.
        if (optionsBuilder.IsConfigured) return;

        // UseSnakeCaseNamingConvention maps PascalCase members to snake_case names, for example
        // BookId to book_id, so mapped names must follow that rule.
        optionsBuilder
            .UseNpgsql(ConnStr)
            .UseSnakeCaseNamingConvention()
            .UseLoggerFactory(DbLogger);
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // EF's convention only recognises a property named Id or <TypeName>Id as the key. BookId
        // is not BkBookId, so the key must be declared, and the same reasoning applies to the
        // single-column keys below.
        modelBuilder.Entity<BkBook>().HasKey(x => x.BookId);
        // Composite key whose order is BookCode, then LibraryId. Find on this set takes the values
        // in that order, and each book code may appear once per library.
        modelBuilder.Entity<BkBooksCache>().HasKey(x => new { x.BookCode, x.LibraryId });
        modelBuilder.Entity<DirDay>().HasKey(x => x.DayValue);
        modelBuilder.Entity<DirHoursDay>().HasKey(x => x.HourValue);
        modelBuilder.Entity<FdVisitorsFullCadre>().HasKey(x => x.VisitorPhotoId);
        modelBuilder.Entity<FdVisitorsValue>().HasKey(x => x.VisitorPhotoId);
        modelBuilder.Entity<GptVoiceAssistantSetting>().HasKey(x => x.StationId);
        modelBuilder.Entity<GptVoiceTemplateStation>().HasKey(x => new { x.TemplateId, x.StationId });
        modelBuilder.Entity<LibBooksCover>().HasKey(x => x.BookId);
        modelBuilder.Entity<MonStationsBannersTask>().HasKey(x => new { x.BannerId, x.StationId });
        modelBuilder.Entity<MonStationsConfig>().HasKey(x => x.StationId);
        // Keyless entity: it can be queried, but SaveChanges cannot insert, update or delete its
        // rows, and its instances are not change-tracked.
        modelBuilder.Entity<MonStationsStatesUpdateLog>().HasNoKey();
        modelBuilder.Entity<MonitorDevice>().HasKey(x => x.DeviceId);
        modelBuilder.Entity<MonitorInternal>().HasKey(x => x.Guid);
        // One snapshot row per Guid and DateCreated. Two snapshots for the same Guid with an
        // identical timestamp would violate the key.
        modelBuilder.Entity<MonitorInternalsSnapshot>().HasKey(x => new { x.Guid, x.DateCreated });
        // Key order is MasterRfidId, then SafeKeeperId, so each master RFID is linked to a given
        // safekeeper at most once.
        modelBuilder.Entity<SkSafekeepersMastersRfid>().HasKey(x => new { x.MasterRfidId, x.SafeKeeperId });
        modelBuilder.Entity<UpdVersionDescription>().HasKey(x => x.VersionId);
        // Both types have an Id property that convention alone would make the key. This composite
        // key with IdKey first replaces that, so Id values may repeat across different IdKey
        // values.
        modelBuilder.Entity<MonitorDeviceDatum>().HasKey(x => new { x.IdKey, x.Id });
        modelBuilder.Entity<MonitorGatesCounter>().HasKey(x => new { x.IdKey, x.Id });
        modelBuilder.Entity<AuthLoginRolesExt>().HasKey(x => x.LoginId);
        modelBuilder.Entity<PropAi>().HasKey(x => x.LoginId);
        modelBuilder.Entity<PropCommon>().HasKey(x => x.LoginId);
        modelBuilder.Entity<PropEmail>().HasKey(x => x.LoginId);
        modelBuilder.Entity<PropFaceDetect>().HasKey(x => x.LoginId);
        modelBuilder.Entity<PropProxyServer>().HasKey(x => x.LoginId);

        // One row per login (or version), keyed by the foreign key itself.
        modelBuilder.Entity<PropCommon>().HasOne(x => x.Login).WithOne().HasForeignKey<PropCommon>(x => x.LoginId);
        // WithOne() with no argument leaves the principal side without a back navigation. Because
        // LoginId is both key and foreign key, at most one such row exists per login.
        modelBuilder.Entity<PropEmail>().HasOne(x => x.Login).WithOne().HasForeignKey<PropEmail>(x => x.LoginId);
        modelBuilder.Entity<PropFaceDetect>().HasOne(x => x.Login).WithOne().HasForeignKey<PropFaceDetect>(x => x.LoginId);
        modelBuilder.Entity<PropProxyServer>().HasOne(x => x.Login).WithOne().HasForeignKey<PropProxyServer>(x => x.LoginId);
        // Here VersionId is both the key and the foreign key to the Version row, giving at most
        // one description per version.
        modelBuilder.Entity<UpdVersionDescription>().HasOne(x => x.Version).WithOne().HasForeignKey<UpdVersionDescription>(x => x.VersionId);

        // The results of the database functions: read with FromSqlRaw, no table of their own.
        foreach (var type in typeof(AppDbContext).Assembly.GetTypes()
                     .Where(t => t.Namespace == typeof(AppDbContext).Namespace && t.Name.EndsWith("_Result")))
            modelBuilder.Entity(type).HasNoKey().ToTable((string)null);
    }

    /// <summary>
    /// The value of a function argument: null, and an empty string, go as a database NULL.
    /// </summary>
    public static object SqlNullIfEmpty(object value)
    {
        // && binds tighter than ||, so the test reads as null, or an empty string. A whitespace
        // string such as " " is not empty and is passed on unchanged.
        if (value == null || value is string s && s.Length == 0) return DBNull.Value;
        // Any other value, including 0 or false, goes through as it is.
        return value;
    }

    /// <summary>
    /// Reads back an InputOutput parameter into the caller's ref argument.
    /// </summary>
    public static void SqlRefResult<T>(NpgsqlParameter parameter, ref T value)
    {
        // NULL or DBNull gives default(T): 0 for int, null for a reference or nullable type.
        // Otherwise the cast unboxes, so T must match the runtime type Npgsql returns; a boxed int
        // read as long throws InvalidCastException, while int into int? works.
        value = parameter.Value == null || parameter.Value == DBNull.Value ? default : (T)parameter.Value;
    }

    /// <summary>
    /// The DbSet properties are virtual so a test double can override them; EF Core assigns each
    /// set when the context is constructed.
    /// </summary>
    public virtual DbSet<AcsDirectionType> AcsDirectionTypes { get; set; }

    public virtual DbSet<AcsEntrance> AcsEntrances { get; set; }

    public virtual DbSet<AcsEventsHistory> AcsEventsHistories { get; set; }

    public virtual DbSet<AcsReader> AcsReaders { get; set; }

    public virtual DbSet<AcsReaderAntenna> AcsReaderAntennas { get; set; }

    public virtual DbSet<AcsReadersType> AcsReadersTypes { get; set; }

    public virtual DbSet<AcsZone> AcsZones { get; set; }

    public virtual DbSet<AttachFile> AttachFiles { get; set; }

    public virtual DbSet<AuthApiKey> AuthApiKeys { get; set; }

    public virtual DbSet<AuthLogin> AuthLogins { get; set; }

    public virtual DbSet<AuthLoginLog> AuthLoginLogs { get; set; }

    public virtual DbSet<AuthLoginLogWarning> AuthLoginLogWarnings { get; set; }

    public virtual DbSet<AuthLoginRole> AuthLoginRoles { get; set; }

    public virtual DbSet<AuthLoginRolesExt> AuthLoginRolesExts { get; set; }

    public virtual DbSet<AuthRoleType> AuthRoleTypes { get; set; }

    public virtual DbSet<AuthSession> AuthSessions { get; set; }

    public virtual DbSet<BkBackground> BkBackgrounds { get; set; }

    public virtual DbSet<BkBook> BkBooks { get; set; }

    public virtual DbSet<BkBookCase> BkBookCases { get; set; }

    public virtual DbSet<BkBookCaseSection> BkBookCaseSections { get; set; }

    public virtual DbSet<BkBookCell> BkBookCells { get; set; }

    public virtual DbSet<BkBookInvState> BkBookInvStates { get; set; }

    public virtual DbSet<BkBookShelf> BkBookShelves { get; set; }

    public virtual DbSet<BkBookState> BkBookStates { get; set; }

    /// <summary>
    /// Find here takes BookCode, then LibraryId, matching the composite key declared in
    /// OnModelCreating.
    /// </summary>
    public virtual DbSet<BkBooksCache> BkBooksCaches { get; set; }

    public virtual DbSet<BkEnvironment> BkEnvironments { get; set; }

    public virtual DbSet<BkHistory> BkHistories { get; set; }

    public virtual DbSet<CallLog> CallLogs { get; set; }

    public virtual DbSet<DirColor> DirColors { get; set; }

    public virtual DbSet<DirDay> DirDays { get; set; }

    public virtual DbSet<DirHoursDay> DirHoursDays { get; set; }

    public virtual DbSet<FdDevice> FdDevices { get; set; }

    public virtual DbSet<FdDeviceCamera> FdDeviceCameras { get; set; }

    public virtual DbSet<FdLog> FdLogs { get; set; }

    public virtual DbSet<FdVisitorsFullCadre> FdVisitorsFullCadres { get; set; }

    public virtual DbSet<FdVisitorsPhoto> FdVisitorsPhotos { get; set; }

    public virtual DbSet<FdVisitorsValue> FdVisitorsValues { get; set; }

    public virtual DbSet<GptLanguage> GptLanguages { get; set; }

    public virtual DbSet<GptVoiceAssistantSetting> GptVoiceAssistantSettings { get; set; }

    public virtual DbSet<GptVoiceInteraction> GptVoiceInteractions { get; set; }

    public virtual DbSet<GptVoiceResponseTemplate> GptVoiceResponseTemplates { get; set; }

    public virtual DbSet<GptVoiceTemplateStation> GptVoiceTemplateStations { get; set; }

    public virtual DbSet<GptVoiceType> GptVoiceTypes { get; set; }

    public virtual DbSet<Internal> Internals { get; set; }

    public virtual DbSet<KpiService> KpiServices { get; set; }

    public virtual DbSet<KpiServiceHistory> KpiServiceHistories { get; set; }

    public virtual DbSet<KpiServicesType> KpiServicesTypes { get; set; }

    public virtual DbSet<LibBook> LibBooks { get; set; }

    public virtual DbSet<LibBookUserRating> LibBookUserRatings { get; set; }

    public virtual DbSet<LibBooksCover> LibBooksCovers { get; set; }

    public virtual DbSet<LibLibrary> LibLibraries { get; set; }

    public virtual DbSet<LogCommon> LogCommons { get; set; }

    public virtual DbSet<LogEasybookrfid> LogEasybookrfids { get; set; }

    public virtual DbSet<LogGate> LogGates { get; set; }

    public virtual DbSet<LogLogin> LogLogins { get; set; }

    public virtual DbSet<LogPatron> LogPatrons { get; set; }

    public virtual DbSet<LogSafekeeper> LogSafekeepers { get; set; }

    public virtual DbSet<LogSmartshelf> LogSmartshelves { get; set; }

    public virtual DbSet<LogStat> LogStats { get; set; }

    public virtual DbSet<LogStation> LogStations { get; set; }

    public virtual DbSet<LogUnknown> LogUnknowns { get; set; }
    public virtual DbSet<LogUser> LogUsers { get; set; }

    public virtual DbSet<LogVending> LogVendings { get; set; }

    public virtual DbSet<MainModule> MainModules { get; set; }

    public virtual DbSet<MonBookShelvesStat> MonBookShelvesStats { get; set; }

    public virtual DbSet<MonDevice> MonDevices { get; set; }

    public virtual DbSet<MonDeviceCfgType> MonDeviceCfgTypes { get; set; }

    /// <summary>
    /// MonDeviceDatum is a separate entity type from MonitorDeviceDatum below. Only the latter has
    /// the composite IdKey/Id key declared in this context.
    /// </summary>
    public virtual DbSet<MonDeviceDatum> MonDeviceData { get; set; }

    public virtual DbSet<MonDeviceType> MonDeviceTypes { get; set; }

    public virtual DbSet<MonEvent> MonEvents { get; set; }

    public virtual DbSet<MonEventType> MonEventTypes { get; set; }

    public virtual DbSet<MonGate> MonGates { get; set; }

    public virtual DbSet<MonGateCfgType> MonGateCfgTypes { get; set; }

    public virtual DbSet<MonGateType> MonGateTypes { get; set; }

    public virtual DbSet<MonGatesCounter> MonGatesCounters { get; set; }

    public virtual DbSet<MonGatesEa> MonGatesEas { get; set; }

    public virtual DbSet<MonGatesEventHistory> MonGatesEventHistories { get; set; }

    public virtual DbSet<MonMonoGateCountDevice> MonMonoGateCountDevices { get; set; }

    public virtual DbSet<MonService> MonServices { get; set; }

    public virtual DbSet<MonServiceType> MonServiceTypes { get; set; }

    public virtual DbSet<MonStation> MonStations { get; set; }

    public virtual DbSet<MonStationType> MonStationTypes { get; set; }

    public virtual DbSet<MonStationsBanner> MonStationsBanners { get; set; }

    public virtual DbSet<MonStationsBannersTask> MonStationsBannersTasks { get; set; }

    public virtual DbSet<MonStationsConfig> MonStationsConfigs { get; set; }

    public virtual DbSet<MonStationsEventHistory> MonStationsEventHistories { get; set; }

    public virtual DbSet<MonStationsMonitoring> MonStationsMonitorings { get; set; }

    /// <summary>
    /// Keyless, as configured in OnModelCreating, so this set is for reading only; adding to it and
    /// calling SaveChanges fails.
    /// </summary>
    public virtual DbSet<MonStationsStatesUpdateLog> MonStationsStatesUpdateLogs { get; set; }

    public virtual DbSet<MonitorDevice> MonitorDevices { get; set; }

    /// <summary>
    /// Rows are identified by IdKey together with Id, not by Id alone.
    /// </summary>
    public virtual DbSet<MonitorDeviceDatum> MonitorDeviceData { get; set; }

    public virtual DbSet<MonitorDeviceType> MonitorDeviceTypes { get; set; }

    public virtual DbSet<MonitorGate> MonitorGates { get; set; }

    public virtual DbSet<MonitorGatesCounter> MonitorGatesCounters { get; set; }

    public virtual DbSet<MonitorGatesEa> MonitorGatesEas { get; set; }

    public virtual DbSet<MonitorGatesEventHistory> MonitorGatesEventHistories { get; set; }

    public virtual DbSet<MonitorInternal> MonitorInternals { get; set; }

    /// <summary>
    /// Key is Guid plus DateCreated, so a Guid's history is a series of rows over time.
    /// </summary>
    public virtual DbSet<MonitorInternalsSnapshot> MonitorInternalsSnapshots { get; set; }

    public virtual DbSet<MonitorLibrariesSnapshot> MonitorLibrariesSnapshots { get; set; }

    public virtual DbSet<MonitorLibrary> MonitorLibraries { get; set; }

    public virtual DbSet<MonitorOwner> MonitorOwners { get; set; }

    public virtual DbSet<MonitorOwnersSnapshot> MonitorOwnersSnapshots { get; set; }

    public virtual DbSet<MonitorServicesSnapshot> MonitorServicesSnapshots { get; set; }

    public virtual DbSet<MonitorStation> MonitorStations { get; set; }

    public virtual DbSet<MonitorStationsEventHistory> MonitorStationsEventHistories { get; set; }

    public virtual DbSet<Owner> Owners { get; set; }

    public virtual DbSet<PropAi> PropAis { get; set; }

    /// <summary>
    /// Shares its primary key with the login row through LoginId, as configured in OnModelCreating.
    /// </summary>
    public virtual DbSet<PropCommon> PropCommons { get; set; }

    public virtual DbSet<PropEmail> PropEmails { get; set; }

    public virtual DbSet<PropFaceDetect> PropFaceDetects { get; set; }

    public virtual DbSet<PropProxyServer> PropProxyServers { get; set; }

    public virtual DbSet<RdrReader> RdrReaders { get; set; }

    public virtual DbSet<RdrReaderPhoto> RdrReaderPhotos { get; set; }

    public virtual DbSet<SkEventType> SkEventTypes { get; set; }

    public virtual DbSet<SkHistory> SkHistories { get; set; }

    public virtual DbSet<SkHistoryMaster> SkHistoryMasters { get; set; }

    public virtual DbSet<SkMastersRfid> SkMastersRfids { get; set; }

    public virtual DbSet<SkOrder> SkOrders { get; set; }

    public virtual DbSet<SkOrderBody> SkOrderBodies { get; set; }

    public virtual DbSet<SkOrderState> SkOrderStates { get; set; }

    public virtual DbSet<SkReturn> SkReturns { get; set; }

    public virtual DbSet<SkReturnsBody> SkReturnsBodies { get; set; }

    public virtual DbSet<SkSafekeeper> SkSafekeepers { get; set; }

    public virtual DbSet<SkSafekeeperType> SkSafekeeperTypes { get; set; }

    /// <summary>
    /// Link rows keyed by MasterRfidId and SafeKeeperId together.
    /// </summary>
    public virtual DbSet<SkSafekeepersMastersRfid> SkSafekeepersMastersRfids { get; set; }

    public virtual DbSet<SkStorageCell> SkStorageCells { get; set; }

    public virtual DbSet<SkVendingBook> SkVendingBooks { get; set; }

    public virtual DbSet<UpdVersion> UpdVersions { get; set; }

    /// <summary>
    /// Each description's VersionId is also the foreign key to its UpdVersion row.
    /// </summary>
    public virtual DbSet<UpdVersionDescription> UpdVersionDescriptions { get; set; }
}
