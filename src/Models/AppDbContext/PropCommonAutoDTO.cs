/*
 * Copy of PropCommon without the Login navigation, converted implicitly both ways by copying
 * LoginId, the four flags and ReceiptWidth into a new object.
 */
using System.ComponentModel.DataAnnotations;

namespace Service.Models.AppDbContext;

public partial class PropCommonAutoDTO
{
    public int LoginId { get; set; }

    public bool IsUseSendChar { get; set; }

    public bool IsUseEasAlarms { get; set; }

    public bool IsIgnoreDmCardType { get; set; }

    /// <summary>
    /// Stays null when the entity has none; the conversion fills in no default width.
    /// </summary>
    public double? ReceiptWidth { get; set; }

    public bool IsUseEas { get; set; }

    public static implicit operator PropCommonAutoDTO(PropCommon entity)
    {
        if(entity == null) return null;

        return new PropCommonAutoDTO()
        {
            LoginId = entity.LoginId,
            IsUseSendChar = entity.IsUseSendChar,
            IsUseEasAlarms = entity.IsUseEasAlarms,
            IsIgnoreDmCardType = entity.IsIgnoreDmCardType,
            ReceiptWidth = entity.ReceiptWidth,
            IsUseEas = entity.IsUseEas
        };
    }

    public static implicit operator PropCommon(PropCommonAutoDTO entity)
    {
        if(entity == null) return null;

        // Null gives null; the built entity's Login is null, leaving LoginId as its only tie to
        // the login.
        return new PropCommon()
        {
            LoginId = entity.LoginId,
            IsUseSendChar = entity.IsUseSendChar,
            IsUseEasAlarms = entity.IsUseEasAlarms,
            IsIgnoreDmCardType = entity.IsIgnoreDmCardType,
            ReceiptWidth = entity.ReceiptWidth,
            IsUseEas = entity.IsUseEas
        };
    }
}
