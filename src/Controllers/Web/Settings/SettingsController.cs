/*
 * Serves api/Settings, where a user reads and replaces stored settings groups: the AIS connection,
 * common options, email sending, face detection and proxy. Each group has a GET that returns the
 * rows of its PropXGet call for the caller's login and owner ids, and a PUT that passes every DTO
 * field to PropXModify and returns true. Eas_Put changes one flag taken from the query string.
 * Put, which has no route of its own, writes all five groups in one request by making the same
 * five Modify calls in sequence. No field is checked here, so nulls reach the procedures
 * unchanged.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Web.Base.Models;
using Service.Controllers.Web.Settings.Models;
using Service.Core.Storage;
using Service.Core.Permission;
using Service.Models;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Settings;

using AppDbContext = Service.Models.AppDbContext;

/// <summary>
/// Each group action appends its own Route to api/Settings; Put has none and so answers PUT
/// api/Settings.
/// </summary>
[Route("api/Settings")]
[Permission(Role.Any)]
public class SettingsController : ApiController
{
    /// <summary>
    /// Only hands userService to the base class; the controller keeps no state, so every action
    /// reads caller data from UserContext.
    /// </summary>
    public SettingsController(UserService userService) : base(userService) { }


    /// <summary>
    /// Получить настройки подключения к АБИС
    /// </summary>
    [Route("AIS")]
    [SwaggerOperation(
        Summary = "Получить настройки подключения к АБИС"
        )]
    [HttpGet]
    public List<AppDbContext.PropAisGet_Result> AIS_Get()
    {
        // The login id comes before the owner id, here and in every group call. ToList returns
        // whatever rows the call yields, even an empty list, without picking one.
        return AppDbContext.PropAisGet(UserContext.LoginId, UserContext.OwnerID).ToList();
    }

    /// <summary>
    /// Изменить настройки подключения к АБИС
    /// </summary>
    [Route("AIS")]
    [SwaggerOperation(
        Summary = "Изменить настройки подключения к АБИС"
        )]
    [HttpPut]
    public bool AIS_Put([FromBody] PropAisSettingsDTO ais)
    {
        // Arguments are positional and follow PropAisSettingsDTO's property order. Since many are
        // bool? or string, a reordering would still compile and send values to the wrong settings.
        AppDbContext.PropAisModify(
                                   UserContext.LoginId,
                                   UserContext.OwnerID,
                                   ais.ServerAddress,
                                   ais.ServerPort,
                                   ais.ServerLogin,
                                   ais.ServerPassword,
                                   ais.DaysToReturnCount,
                                   ais.BooksDB,
                                   ais.LocationCode,
                                   ais.InstitutionID,
                                   ais.IsAgeControlEnabled,
                                   ais.IsOnlyOneProlong,
                                   ais.IsCheckDebts,
                                   ais.IsAllowTakeIfDebts,
                                   ais.IsAllowReturnIfDebts,
                                   ais.IsAuthRequired,
                                   ais.IsUseFileLog,
                                   ais.IsUseSIP2);
        // true is returned whenever PropAisModify returns without throwing. Its outcome is not
        // checked, so a failure reaches the client only as an exception.
        return true;
    }

    /// <summary>
    /// Получить общие настройки для пользователя
    /// </summary>
    [Route("Common")]
    [SwaggerOperation(
        Summary = "Получить общие настройки для пользователя"
        )]
    [HttpGet]
    public List<AppDbContext.PropCommonGet_Result> Common_Get()
    {
        // Uses the same login-then-owner argument pair as AIS_Get.
        return AppDbContext.PropCommonGet(UserContext.LoginId, UserContext.OwnerID).ToList();
    }


    /// <summary>
    /// Изменить общие настройки для пользователя
    /// </summary>
    [Route("Common")]
    [SwaggerOperation(
        Summary = "Изменить общие настройки для пользователя"
        )]
    [HttpPut]
    public bool Common_Put([FromBody] PropCommonSettingsDTO common)
    {
        // ReceiptWidth and IsUseEAS go through as sent. IsUseEAS here is a separate argument from
        // the value Eas_Put passes to PropEasModify.
        AppDbContext.PropCommonModify(UserContext.LoginId,
                                      UserContext.OwnerID,
                                      common.IsUseSendChar,
                                      common.IsUseEASAlarms,
                                      common.IsIgnoreDMCardType,
                                      common.ReceiptWidth,
                                      common.IsUseEAS);
        return true;
    }


    /// <summary>
    /// Получить настройки отправки email
    /// </summary>
    [Route("Email")]
    [SwaggerOperation(
        Summary = "Получить настройки отправки email"
        )]
    [HttpGet]
    public List<AppDbContext.PropEmailGet_Result> Email_Get()
    {
        return AppDbContext.PropEmailGet(UserContext.LoginId, UserContext.OwnerID).ToList();
    }


    /// <summary>
    /// Изменить  настройки отправки email
    /// </summary>
    [Route("Email")]
    [SwaggerOperation(
        Summary = "Изменить  настройки отправки email"
        )]
    [HttpPut]
    public bool Email_Put([FromBody] PropEmailSettingsDTO email)
    {
        // SenderPassword is forwarded as the client sent it, alongside the login and SSL flag,
        // with no change made in this action.
        AppDbContext.PropEmailModify(UserContext.LoginId,
                                     UserContext.OwnerID,
                                     email.IsUseEmailSender,
                                     email.SMTPServerAddress,
                                     email.SMTPServerPort,
                                     email.SenderAddress,
                                     email.IsUseSSL,
                                     email.SenderLogin,
                                     email.SenderPassword,
                                     email.EmailSubject);
        return true;
    }


    /// <summary>
    /// Получить настройки FaceDetect
    /// </summary>
    [Route("FaceDetect")]
    [SwaggerOperation(
        Summary = "Получить настройки FaceDetect"
        )]
    [HttpGet]
    public List<AppDbContext.PropFaceDetectGet_Result> FaceDetect_Get()
    {
        // Uses the same login and owner ids that FaceDetect_Put passes when writing.
        return AppDbContext.PropFaceDetectGet(UserContext.LoginId, UserContext.OwnerID).ToList();
    }


    /// <summary>
    /// Изменить настройки FaceDetect
    /// </summary>
    [Route("FaceDetect")]
    [SwaggerOperation(
        Summary = "Изменить  настройки отправки email"
        )]
    [HttpPut]
    public bool FaceDetect_Put([FromBody] PropFaceDetectSettingsDTO fd)
    {
        // The six face-detect fields follow the login and owner ids, in DTO order.
        AppDbContext.PropFaceDetectModify(UserContext.LoginId,
                                          UserContext.OwnerID,
                                          fd.CameraID,
                                          fd.CameraAddress,
                                          fd.RegistratorAddress,
                                          fd.RegistratorPort,
                                          fd.CameraChannel,
                                          fd.RegistratorLogin);
        return true;
    }



    /// <summary>
    /// Получить настройки прокси-сервера
    /// </summary>
    [Route("Proxy")]
    [SwaggerOperation(
        Summary = "Получить настройки прокси-сервера"
        )]
    [HttpGet]
    public List<AppDbContext.PropProxyGet_Result> Proxy_Get()
    {
        return AppDbContext.PropProxyGet(UserContext.LoginId, UserContext.OwnerID).ToList();
    }


    /// <summary>
    /// Изменить  настройки прокси-сервера
    /// </summary>
    [Route("Proxy")]
    [SwaggerOperation(
        Summary = "Изменить  настройки прокси-сервера"
        )]
    [HttpPut]
    public bool Proxy_Put([FromBody] PropProxySettingsDTO proxy)
    {
        // IsAuthRequired, ProxyLogin and ProxyPassword are sent even when IsUseProxy is false or
        // null; any link between them is left to PropProxyModify.
        AppDbContext.PropProxyModify(UserContext.LoginId,
                                     UserContext.OwnerID,
                                     proxy.IsUseProxy,
                                     proxy.ProxyAddress,
                                     proxy.ProxyPort,
                                     proxy.IsAuthRequired,
                                     proxy.ProxyLogin,
                                     proxy.ProxyPassword);
        return true;
    }


    /// <summary>
    /// Изменить  настройки противокражного бита
    /// </summary>
    [Route("Eas")]
    [SwaggerOperation(
        Summary = "Изменить  настройки противокражного бита"
        )]
    [HttpPut]
    public bool Eas_Put(bool? isUseEas)
    {
        // isUseEas has no FromBody, so it binds from the query string, as in PUT
        // api/Settings/Eas?isUseEas=true; if omitted, it is null. Unlike the other writes, the
        // value comes first, only UserContext.LoginID follows, and no owner id is sent.
        AppDbContext.PropEasModify(isUseEas, UserContext.LoginID);
        return true;
    }


    /// <summary>
    /// Изменить  все настройки
    /// </summary>
    [SwaggerOperation(
        Summary = "Изменить  все настройки"
        )]
    [HttpPut]
    public bool Put([FromBody] SettingsDTO s)
    {
        // Groups are written one after another: AIS, common, email, face detect, proxy. Each uses
        // the same call as its group PUT but passes UserContext.LoginID where those pass LoginId,
        // and C# treats the two as distinct members. If a group is missing from the body, reading
        // its first field throws a NullReferenceException after the earlier groups were already
        // passed to their Modify calls. With a null AIS, nothing is written.
        var ais = s.AIS;
        AppDbContext.PropAisModify(
                                   UserContext.LoginID,
                                   UserContext.OwnerID,
                                   ais.ServerAddress,
                                   ais.ServerPort,
                                   ais.ServerLogin,
                                   ais.ServerPassword,
                                   ais.DaysToReturnCount,
                                   ais.BooksDB,
                                   ais.LocationCode,
                                   ais.InstitutionID,
                                   ais.IsAgeControlEnabled,
                                   ais.IsOnlyOneProlong,
                                   ais.IsCheckDebts,
                                   ais.IsAllowTakeIfDebts,
                                   ais.IsAllowReturnIfDebts,
                                   ais.IsAuthRequired,
                                   ais.IsUseFileLog,
                                   ais.IsUseSIP2);

        // Common settings are written only after PropAisModify has returned.
        var common = s.Common;
        AppDbContext.PropCommonModify(UserContext.LoginID,
                                      UserContext.OwnerID,
                                      common.IsUseSendChar,
                                      common.IsUseEASAlarms,
                                      common.IsIgnoreDMCardType,
                                      common.ReceiptWidth,
                                      common.IsUseEAS);

        var email = s.Email;
        AppDbContext.PropEmailModify(UserContext.LoginID,
                                     UserContext.OwnerID,
                                     email.IsUseEmailSender,
                                     email.SMTPServerAddress,
                                     email.SMTPServerPort,
                                     email.SenderAddress,
                                     email.IsUseSSL,
                                     email.SenderLogin,
                                     email.SenderPassword,
                                     email.EmailSubject);

        // Face-detect settings go through PropFaceDetectModify with the same six fields
        // FaceDetect_Put sends.
        var fd = s.FaceDetect;
        AppDbContext.PropFaceDetectModify(UserContext.LoginID,
                                          UserContext.OwnerID,
                                          fd.CameraID,
                                          fd.CameraAddress,
                                          fd.RegistratorAddress,
                                          fd.RegistratorPort,
                                          fd.CameraChannel,
                                          fd.RegistratorLogin);

        // Proxy is written last, so an exception from any earlier call means this request makes no
        // proxy call at all.
        var proxy = s.Proxy;
        AppDbContext.PropProxyModify(UserContext.LoginID,
                                     UserContext.OwnerID,
                                     proxy.IsUseProxy,
                                     proxy.ProxyAddress,
                                     proxy.ProxyPort,
                                     proxy.IsAuthRequired,
                                     proxy.ProxyLogin,
                                     proxy.ProxyPassword);
        // true only tells the client that all five calls returned without throwing.
        return true;
    }

}
