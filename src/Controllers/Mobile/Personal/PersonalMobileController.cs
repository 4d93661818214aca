/*
 * Serves the mobile endpoints under api/Mobile/Personal, and each action wraps a single
 * AppDbContext call. GET actions copy that call's rows into a list. The user's identity is read
 * from UserContext, not from the request. Patron actions and the library list use OwnerID, while
 * the dashboard and service application use LoginID. Camera and service lists take a library ID
 * from the client instead. The POST actions return a fixed true or a patron ID. Only the visitors
 * action has its own logic: it parses a comma-separated camera list, encodes it with
 * CameraIdsConverter and shrinks returned photos with ImageProcessor.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Mobile.Personal.Models;
using Service.Core.Permission;
using Service.Utils.Converters;
using Service.Utils.Images;
using Swashbuckle.AspNetCore.Annotations;
using Service.Controllers.Mobile.PersonalMobile.Models;
using Service.Core.Storage;
using Service.Models;
using Service.Models.AppDbContext;

namespace Service.Controllers.Mobile.Personal;

/// <summary>
/// Role.Any on the class applies to every action below.
/// </summary>
[Permission(Role.Any)]
[Route("api/Mobile/Personal")]
public class PersonalMobileController : ApiController
{
    public PersonalMobileController(UserService userService) : base(userService) { }

    [HttpGet]
    [Route("Libraries")]
    [SwaggerOperation(Summary = "Получить библиотеки")]
    public List<MobKpiLibrariesGet_Result> Libraries_Get()
    {
        // The list is scoped by the caller's OwnerID, and the action reads no query input.
        return AppDbContext.MobKpiLibrariesGet(UserContext.OwnerID).ToList();
    }

    [HttpGet]
    [Route("Cameras")]
    [SwaggerOperation(Summary = "Получить камеры по библиотеке")]
    public List<MobKpiCamerasGet_Result> Cameras_Get(Guid? libraryID)
    {
        // libraryID is optional and is forwarded as-is, null included.
        return AppDbContext.MobKpiCamerasGet(libraryID).ToList();
    }

    [HttpGet]
    [Route("Dashboard")]
    [SwaggerOperation(Summary = "Получить дашборд библиотекаря")]
    public List<MobKpiDashboardGet_Result> Dashboard_Get()
    {
        // Keyed by LoginID (the individual login), not by the OwnerID that the patron actions use.
        return AppDbContext.MobKpiDashboardGet(UserContext.LoginID).ToList();
    }

    [HttpPost]
    [Route("Patron")]
    [SwaggerOperation(Summary = "Добавить читателя")]
    public int? Patron_Post(
        [FromBody] MobileKpiPatronDTO dto)
    {
        // -1 seeds the ref output, and whatever the call writes back replaces it.
        int? patronID = -1;
        AppDbContext.MobKpiPatronAdd(UserContext.OwnerID, dto.Name, dto.AbisCode, dto.Comment, ref patronID);
        // If the call leaves patronID null, the client still gets -1, so -1 is the value for no
        // ID.
        return patronID ?? -1;
    }

    [HttpPost]
    [Route("Patron/Comment")]
    [SwaggerOperation(Summary = "Добавить/редактировать комментарий к читателю")]
    public bool PatronComment_Post(
        [FromBody] MobileKpiPatronCommentDTO dto)
    {
        AppDbContext.MobKpiPatronCommentModify(UserContext.OwnerID, dto.PatronID, dto.Comment);
        // Returns true whenever the call completes; a failure surfaces as an exception, not as
        // false.
        return true;
    }

    [HttpGet]
    [Route("Patron/History")]
    [SwaggerOperation(Summary = "Получить историю по читателю")]
    public List<MobKpiPatronHistoryGet_Result> PatronHistory_Get(int? patronID, DateTime? dateStart, DateTime? dateEnd)
    {
        // All three filters are nullable and forwarded unchanged, so the call decides how a
        // missing range bound is treated.
        return AppDbContext.MobKpiPatronHistoryGet(UserContext.OwnerID, patronID, dateStart, dateEnd).ToList();
    }

    [HttpGet]
    [Route("Patron/Info")]
    [SwaggerOperation(Summary = "Получить информацию по читателю")]
    public List<MobKpiPatronInfoGet_Result> PatronInfo_Get(string abisCode)
    {
        // abisCode may be null or empty and is forwarded unchanged together with the caller's
        // OwnerID.
        return AppDbContext.MobKpiPatronInfoGet(UserContext.OwnerID, abisCode).ToList();
    }

    [HttpPost]
    [Route("Services")]
    [SwaggerOperation(Summary = "Оказать услугу")]
    public bool Service_Post(
        [FromBody] MobileKpiServiceDTO dto)
    {
        // The service is applied under LoginID, while patrons are created under OwnerID.
        AppDbContext.MobKpiServiceApply(UserContext.LoginID, dto.ServiceID, dto.PatronID);
        return true;
    }

    [HttpGet]
    [Route("Services/Types")]
    [SwaggerOperation(Summary = "Получить типы услуг")]
    public List<MobKpiServicesTypesGet_Result> ServicesTypes_Get()
    {
        // No user context is passed, so every caller gets the same types.
        return AppDbContext.MobKpiServicesTypesGet().ToList();
    }

    [HttpGet]
    [Route("Services")]
    [SwaggerOperation(Summary = "Получить список услуг")]
    public List<MobKpiServicesGet_Result> Services_Get(Guid? libraryID)
    {
        // Same pattern as Cameras_Get: an optional libraryID forwarded as-is.
        return AppDbContext.MobKpiServicesGet(libraryID).ToList();
    }

    [HttpGet]
    [Route("Visitors")]
    [SwaggerOperation(Summary = "Получить список посетителей")]
    public List<MobKpiVisitorsGet_Result> Visitors_Get(string cameraIds, int? lastRecordID)
    {
        // Преобразуем строку с идентификаторами камер в массив
        var cameraIdsArray = cameraIds?.Split(',', StringSplitOptions.RemoveEmptyEntries)
                                       .Select(id => int.TryParse(id.Trim(), out var idInt) ? (int?)idInt : null)
                                       .Where(id => id.HasValue)
                                       .Cast<int>()
                                       .ToArray() ?? Array.Empty<int>();

        // For example "3, x,,7" becomes [3, 7]: the empty entry is dropped by RemoveEmptyEntries,
        // and "x" fails TryParse after Trim. A null or fully invalid string yields an empty array.
        if (cameraIdsArray.Length == 0)
        {
            // Returns early without calling the database when no valid camera ID remains.
            return new List<MobKpiVisitorsGet_Result>();
        }

        // Конвертируем массив в varbinary для передачи в хранимую процедуру
        var cameraIdsVarbinary = CameraIdsConverter.ConvertToVarbinary(cameraIdsArray.Select(id => (int?)id).ToArray());

        // Вызываем хранимую процедуру
        var result = AppDbContext.MobKpiVisitorsGet(cameraIdsVarbinary, lastRecordID).ToList();
        
        // Обработка поля Photo
        foreach (var visitor in result.Where(r => r.Photo != null && r.Photo.Length > 0))
        {
            // Преобразование в миниатюру
            visitor.Photo = ImageProcessor.ResizeImageToMultiple(visitor.Photo, 400);
        }
        // Rows whose Photo is null or empty come back unchanged; every other photo has been
        // replaced by the resized bytes.
        return result;
    }
}
