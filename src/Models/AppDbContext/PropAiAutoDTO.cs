/*
 * Field-for-field mirror of PropAi, all seventeen properties with the same types and nullability,
 * plus implicit conversions that copy every one of them into a new object in either direction.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class PropAiAutoDTO
{
    public int LoginId { get; set; }

    public string? ServerAddress { get; set; }

    public int? ServerPort { get; set; }

    public string? ServerLogin { get; set; }

    /// <summary>
    /// Copied as is by both conversions, so whatever the entity stores here also reaches anyone
    /// holding the DTO.
    /// </summary>
    public string? ServerPassword { get; set; }

    /// <summary>
    /// Not nullable: a DTO built without setting it holds 0, and that 0 is copied to the entity on
    /// conversion.
    /// </summary>
    public int DaysToReturnCount { get; set; }

    public string? BooksDb { get; set; }

    public string? LocationCode { get; set; }

    public string? InstitutionId { get; set; }

    /// <summary>
    /// The eight bool switches default to false when a DTO is created without setting them, and
    /// false is what the conversion then passes on.
    /// </summary>
    public bool IsAgeControlEnabled { get; set; }

    public bool IsOnlyOneProlong { get; set; }

    public bool IsCheckDebts { get; set; }

    public bool IsAllowTakeIfDebts { get; set; }

    public bool IsAllowReturnIfDebts { get; set; }

    public bool IsAuthRequired { get; set; }

    public bool IsUseFileLog { get; set; }

    public bool IsUseSip2 { get; set; }

    public static implicit operator PropAiAutoDTO(PropAi entity)
    {
        // Null gives null rather than throwing, so a missing settings row maps to a null DTO.
        if(entity == null) return null;

        return new PropAiAutoDTO()
        {
            LoginId = entity.LoginId,
            ServerAddress = entity.ServerAddress,
            ServerPort = entity.ServerPort,
            ServerLogin = entity.ServerLogin,
            ServerPassword = entity.ServerPassword,
            DaysToReturnCount = entity.DaysToReturnCount,
            BooksDb = entity.BooksDb,
            LocationCode = entity.LocationCode,
            InstitutionId = entity.InstitutionId,
            IsAgeControlEnabled = entity.IsAgeControlEnabled,
            IsOnlyOneProlong = entity.IsOnlyOneProlong,
            IsCheckDebts = entity.IsCheckDebts,
            IsAllowTakeIfDebts = entity.IsAllowTakeIfDebts,
            IsAllowReturnIfDebts = entity.IsAllowReturnIfDebts,
            IsAuthRequired = entity.IsAuthRequired,
            IsUseFileLog = entity.IsUseFileLog,
            IsUseSip2 = entity.IsUseSip2
        };
    }

    public static implicit operator PropAi(PropAiAutoDTO entity)
    {
        // Null gives null; otherwise a new PropAi is built, so later changes to it do not reach
        // the DTO, and the other way round.
        if(entity == null) return null;

        return new PropAi()
        {
            LoginId = entity.LoginId,
            ServerAddress = entity.ServerAddress,
            ServerPort = entity.ServerPort,
            ServerLogin = entity.ServerLogin,
            ServerPassword = entity.ServerPassword,
            DaysToReturnCount = entity.DaysToReturnCount,
            BooksDb = entity.BooksDb,
            LocationCode = entity.LocationCode,
            InstitutionId = entity.InstitutionId,
            IsAgeControlEnabled = entity.IsAgeControlEnabled,
            IsOnlyOneProlong = entity.IsOnlyOneProlong,
            IsCheckDebts = entity.IsCheckDebts,
            IsAllowTakeIfDebts = entity.IsAllowTakeIfDebts,
            IsAllowReturnIfDebts = entity.IsAllowReturnIfDebts,
            IsAuthRequired = entity.IsAuthRequired,
            IsUseFileLog = entity.IsUseFileLog,
            IsUseSip2 = entity.IsUseSip2
        };
    }
}
