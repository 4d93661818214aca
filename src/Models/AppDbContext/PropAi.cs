/*
 * Per-login settings bound by LoginId, with no navigation back to the login: optional server
 * address, port, login and password, a DaysToReturnCount, optional BooksDb, LocationCode and
 * InstitutionId, and eight bool switches.
 */
namespace Service.Models.AppDbContext;

public partial class PropAi
{
    public int LoginId { get; set; }

    public string? ServerAddress { get; set; }

    public int? ServerPort { get; set; }

    public string? ServerLogin { get; set; }

    public string? ServerPassword { get; set; }

    public int DaysToReturnCount { get; set; }

    public string? BooksDb { get; set; }

    public string? LocationCode { get; set; }

    public string? InstitutionId { get; set; }

    public bool IsAgeControlEnabled { get; set; }

    public bool IsOnlyOneProlong { get; set; }

    public bool IsCheckDebts { get; set; }

    public bool IsAllowTakeIfDebts { get; set; }

    public bool IsAllowReturnIfDebts { get; set; }

    public bool IsAuthRequired { get; set; }

    public bool IsUseFileLog { get; set; }

    public bool IsUseSip2 { get; set; }
}
