/*
 * Copy of PropEmail minus the Login navigation; the implicit conversions copy all nine scalar
 * fields into a new object in either direction and map null to null.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class PropEmailAutoDTO
{
    public int LoginId { get; set; }

    public bool IsUseEmailSender { get; set; }

    public string? SmtpServerAddress { get; set; }

    /// <summary>
    /// Nullable like the entity's, so an unset port stays null through conversion rather than
    /// turning into 0.
    /// </summary>
    public int? SmtpServerPort { get; set; }

    public string? SenderAddress { get; set; }

    public bool IsUseSsl { get; set; }

    public string? SenderLogin { get; set; }

    /// <summary>
    /// Carried over unchanged by both conversions, like the other sender fields.
    /// </summary>
    public string? SenderPassword { get; set; }

    public string? EmailSubject { get; set; }

    public static implicit operator PropEmailAutoDTO(PropEmail entity)
    {
        if(entity == null) return null;

        return new PropEmailAutoDTO()
        {
            LoginId = entity.LoginId,
            IsUseEmailSender = entity.IsUseEmailSender,
            SmtpServerAddress = entity.SmtpServerAddress,
            SmtpServerPort = entity.SmtpServerPort,
            SenderAddress = entity.SenderAddress,
            IsUseSsl = entity.IsUseSsl,
            SenderLogin = entity.SenderLogin,
            SenderPassword = entity.SenderPassword,
            EmailSubject = entity.EmailSubject
        };
    }

    public static implicit operator PropEmail(PropEmailAutoDTO entity)
    {
        if(entity == null) return null;

        // The new PropEmail has a null Login; only LoginId keeps the link, and no field is checked
        // or defaulted on the way.
        return new PropEmail()
        {
            LoginId = entity.LoginId,
            IsUseEmailSender = entity.IsUseEmailSender,
            SmtpServerAddress = entity.SmtpServerAddress,
            SmtpServerPort = entity.SmtpServerPort,
            SenderAddress = entity.SenderAddress,
            IsUseSsl = entity.IsUseSsl,
            SenderLogin = entity.SenderLogin,
            SenderPassword = entity.SenderPassword,
            EmailSubject = entity.EmailSubject
        };
    }
}
