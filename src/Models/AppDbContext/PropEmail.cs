/*
 * Per-login email sending settings: an on/off flag, optional SMTP address and port, sender
 * address, login, password and subject, an SSL flag, and the Login navigation.
 */
namespace Service.Models.AppDbContext;

public partial class PropEmail
{
    public int LoginId { get; set; }

    public bool IsUseEmailSender { get; set; }

    public string? SmtpServerAddress { get; set; }

    public int? SmtpServerPort { get; set; }

    public string? SenderAddress { get; set; }

    public bool IsUseSsl { get; set; }

    public string? SenderLogin { get; set; }

    public string? SenderPassword { get; set; }

    public string? EmailSubject { get; set; }

    public virtual AuthLogin Login { get; set; } = null!;
}
