/*
 * Per-login settings: four bool flags and an optional ReceiptWidth, linked to the AuthLogin
 * through LoginId and Login.
 */
namespace Service.Models.AppDbContext;

public partial class PropCommon
{
    public int LoginId { get; set; }

    public bool IsUseSendChar { get; set; }

    public bool IsUseEasAlarms { get; set; }

    public bool IsIgnoreDmCardType { get; set; }

    public double? ReceiptWidth { get; set; }

    public bool IsUseEas { get; set; }

    public virtual AuthLogin Login { get; set; } = null!;
}
