/*
 * Request bodies for SettingsController, one class per settings group. Each property is passed, in
 * declaration order, as one argument of its group's Prop…Modify call. Every value-type property is
 * nullable, so a field left out of the JSON binds as null and is passed on as null.
 */
namespace Service.Controllers.Web.Settings.Models;



public class PropAisSettingsDTO
{
    public string ServerAddress { get; set; }
    public int? ServerPort { get; set; }
    public string ServerLogin { get; set; }
    public string ServerPassword { get; set; }
    public int? DaysToReturnCount { get; set; }
    public string BooksDB { get; set; }
    public string LocationCode { get; set; }
    public string InstitutionID { get; set; }
    public bool? IsAgeControlEnabled { get; set; }
    public bool? IsOnlyOneProlong { get; set; }
    public bool? IsCheckDebts { get; set; }
    public bool? IsAllowTakeIfDebts { get; set; }
    public bool? IsAllowReturnIfDebts { get; set; }
    public bool? IsAuthRequired { get; set; }
    public bool? IsUseFileLog { get; set; }
    public bool? IsUseSIP2 { get; set; }
}



public class PropCommonSettingsDTO
{
    public bool? IsUseSendChar { get; set; }
    public bool? IsUseEASAlarms { get; set; }
    public bool? IsIgnoreDMCardType { get; set; }
    /// <summary>
    /// Passed straight through as a nullable int; no range is enforced before it reaches
    /// PropCommonModify.
    /// </summary>
    public int? ReceiptWidth { get; set; }
    public bool? IsUseEAS { get; set; }
}



public class PropEmailSettingsDTO
{
    public bool? IsUseEmailSender { get; set; }
    public string SMTPServerAddress { get; set; }
    public int? SMTPServerPort { get; set; }
    public string SenderAddress { get; set; }
    public bool? IsUseSSL { get; set; }
    public string SenderLogin { get; set; }
    public string SenderPassword { get; set; }
    public string EmailSubject { get; set; }
}


public class PropFaceDetectSettingsDTO
{
    public int? CameraID { get; set; }
    public string CameraAddress { get; set; }
    public string RegistratorAddress { get; set; }
    public int? RegistratorPort { get; set; }
    public int? CameraChannel { get; set; }
    public string RegistratorLogin { get; set; }
}

public class PropProxySettingsDTO
{
    public bool? IsUseProxy { get; set; }
    public string ProxyAddress { get; set; }
    public int? ProxyPort { get; set; }
    /// <summary>
    /// This IsAuthRequired belongs to the proxy group and is separate from the AIS property of the
    /// same name; each goes to its own Modify call.
    /// </summary>
    public bool? IsAuthRequired { get; set; }
    public string ProxyLogin { get; set; }
    public string ProxyPassword { get; set; }
}
