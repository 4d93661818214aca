/*
 * Serves anonymous POST endpoints under api.svc/it that stations call to read and write library,
 * book, order, storage-cell, vending and visitor data. Nearly every action takes a JSON body DTO,
 * passes its fields straight to one AppDbContext method, and either returns that method's rows as
 * a list or returns true once the call comes back without throwing. Several writes pass an int? or
 * Guid? to the database call by ref, seeded with -1 or Guid.Empty, and return whatever value it
 * holds afterwards. Three readers build anonymous projections and serialize them by hand with
 * Newtonsoft settings, and only Libraries_Get checks credentials itself.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Service.Controllers.Services.FaceDetectService.Models;
using Service.Controllers.Interactive_Terminal.Models;
using Service.Core;
using Service.Core.Models;
using Service.Core.Storage;
using Service.Models;
using Service.Models.AppDbContext;
using Service.Utils.Converters;
using Swashbuckle.AspNetCore.Annotations;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.Extensions.Configuration;

namespace Service.Controllers.Interactive_Terminal;

/// <summary>
/// AllowAnonymous on the class lets every action run without an authenticated caller; Libraries_Get
/// is the one action that checks a login and password taken from its body.
/// </summary>
[Route("api.svc/it")]
[AllowAnonymous]
public class InteractiveTerminal(UserService userService, IIpAddressService ipAddressService) : ApiController(userService)
{
    /// <summary>
    /// Used only by StationStatesUpdate, which attaches the value of GetCurrentIpAddress to the
    /// monitoring record instead of any address carried in the DTO.
    /// </summary>
    private readonly IIpAddressService _ipAddressService = ipAddressService;

    #region Методы ПО ПДК

    /// <summary>
    /// Authenticates with the body's login and password, takes the LoginId claim from the access
    /// token Auth just issued, loads that login's user context and returns libraries for its
    /// OwnerID. A null auth pack, a non-empty error message or a missing user context all end in an
    /// empty list rather than an error status, so a caller sees the same response for bad
    /// credentials as for an owner with no libraries.
    /// </summary>
    [HttpPost]
    [Route("LibrariesGet")]
    [SwaggerOperation(Summary = "Получить библиотеки для станции")]
    public List<ItLibrariesGet_Result> Libraries_Get([FromBody] AuthenticateModel model)
    {
        // Request metadata from HttpContext goes to Auth alongside the credentials, and
        // IsRememberMe is forwarded exactly as sent.
        var meta = new ClientMetaData(HttpContext);
        (var authPack, var errorMessage) = UserServiceInstance.Auth(model.Login, model.Pass, model.IsRememberMe, meta);
        if (authPack is null || !string.IsNullOrEmpty(errorMessage))
        {
            return [];
        }
        // ReadJwtToken only parses the token, which is enough here because it reads claims from a
        // token this request just received from Auth. First throws if the LoginId claim is absent,
        // and int.Parse throws if its value is not an integer, so those cases surface as
        // exceptions rather than as the empty list.
        var jwtHandler = new JwtSecurityTokenHandler();
        var token = jwtHandler.ReadJwtToken(authPack.AccessToken);
        int loginId = int.Parse(token.Claims.First(c => c.Type == JwtClaimTypeCustom.LoginId).Value);
        var userContext = UserServiceInstance.GetUserContext(loginId);

        if (userContext is null)
        {
            return [];
        }

        return AppDbContext.ItLibrariesGet(userContext.OwnerID).ToList();
    }

    /// <summary>
    /// No check of SN happens here; the list is exactly what the database call yields for it,
    /// possibly empty.
    /// </summary>
    [HttpPost]
    [Route("BookCasesGet")]
    [SwaggerOperation(Summary = "Получить список стеллажей хранения фонда для станции СО")]
    public List<ItBookCasesGet_Result> BookCases_Get([FromBody] ItStationDTO s)
    {
        return AppDbContext.ItBookCasesGet(s.SN).ToList();
    }

    /// <summary>
    /// Only the first row of the result is used, and the response is whatever text that row's
    /// ToString produces; any further rows are dropped.
    /// </summary>
    [HttpPost]
    [Route("CoordinatesGet")]
    [SwaggerOperation(Summary = "Получить координаты станции СО для хранения фонда")]
    public string Coordinates_Get([FromBody] ItStationDTO s)
    {
        return AppDbContext.ItCoordinatesGet(s.SN).FirstOrDefault().ToString();
    }

    /// <summary>
    /// Only the BookRate of the first row is returned. BookRate2_Get calls the paired database
    /// method with the same BookCode and SN and returns every row unchanged.
    /// </summary>
    [HttpPost]
    [Route("BookRateGet")]
    [SwaggerOperation(Summary = "Получить средний балл книги и количество оценок")]
    public double? BookRate_Get([FromBody] ItBookDTO b)
    {
        return AppDbContext.ItBookRateGet(b.BookCode, b.SN).FirstOrDefault().BookRate;
    }

    /// <summary>
    /// Like every other write action here, the result is true whenever the database call returns; a
    /// failing call throws, so these actions never answer false themselves.
    /// </summary>
    [HttpPost]
    [Route(nameof(BookUserRatingAdd))]
    [SwaggerOperation(Summary = "Добавить книге оценку от читателя")]
    public bool BookUserRatingAdd([FromBody] ItBookDTO b)
    {
        AppDbContext.ItBookUserRatingAdd(b.BookCode, b.BookName, b.UserCode, b.UserName, b.Rate, b.VolumeComplete, b.SN);
        return true;
    }

    /// <summary>
    /// Whether the cache entry is added or updated is left to the database call; this action only
    /// forwards SN and BookCode.
    /// </summary>
    [HttpPost]
    [Route(nameof(BooksCacheAddUpdate))]
    [SwaggerOperation(Summary = "Добавить/обновить кэш книг в хранении фонда")]
    public bool BooksCacheAddUpdate([FromBody] ItBookDTO b)
    {
        AppDbContext.ItBooksCacheAddUpdate(b.SN, b.BookCode);
        return true;
    }

    /// <summary>
    /// IsOnShelf and TakesCount are passed through as the shelf reported them, together with the
    /// book's code and name.
    /// </summary>
    [HttpPost]
    [Route(nameof(BookShelvesEventAdd))]
    [SwaggerOperation(Summary = "Обновить состояние книги на умной полке")]
    public bool BookShelvesEventAdd([FromBody] ItBookDTO b)
    {
        AppDbContext.ItBookShelvesEventAdd(b.BookCode, b.BookName, b.IsOnShelf, b.SN, b.TakesCount);
        return true;
    }

    /// <summary>
    /// SearchString is forwarded without trimming or length checks, so any matching rules are those
    /// of the database call.
    /// </summary>
    [HttpPost]
    [Route(nameof(BookKeepingSearch))]
    [SwaggerOperation(Summary = "Получить результат поиска книги в хранении фонда")]
    public List<ItBookKeepingSearch_Result> BookKeepingSearch([FromBody] ItBookDTO b)
    {
        return AppDbContext.ItBookKeepingSearch(b.SearchString, b.SN).ToList();
    }

    /// <summary>
    /// Takes the same inputs as BookKeepingSearch plus Rank, which goes to the full-text call
    /// unchanged; results keep the order the call returns.
    /// </summary>
    [HttpPost]
    [Route(nameof(BookFullTextSearch))]
    [SwaggerOperation(Summary = "Получить полнотескстовый результат поиска книги в хранении фонда")]
    public List<ItBookFullTextSearch_Result> BookFullTextSearch([FromBody] ItBookDTO b)
    {
        return AppDbContext.ItBookFullTextSearch(b.SearchString, b.SN, b.Rank).ToList();
    }

    [HttpPost]
    [Route("BookRate2Get")]
    [SwaggerOperation(Summary = "Получить средний балл книги и количество оценок")]
    public List<ItBookRate2Get_Result> BookRate2_Get([FromBody] ItBookDTO b)
    {
        return AppDbContext.ItBookRate2Get(b.BookCode, b.SN).ToList();
    }

    /// <summary>
    /// Acts on every book of the shelf identified by SN in a single call, not on individual books.
    /// </summary>
    [HttpPost]
    [Route(nameof(SmartShelfAllBooksOfflineSet))]
    [SwaggerOperation(Summary = "Установить книгам на умной полке статус 'офлайн'")]
    public bool SmartShelfAllBooksOfflineSet([FromBody] ItStationDTO dto)
    {
        AppDbContext.ItSmartShelfAllBooksOfflineSet(dto.SN);
        return true;
    }

    /// <summary>
    /// Resets take counts for the SN's shelf as a whole; later BookShelvesEventAdd calls keep
    /// supplying their own TakesCount.
    /// </summary>
    [HttpPost]
    [Route(nameof(SmartShelfCountTakesReset))]
    [SwaggerOperation(Summary = "Обнулить количество взятых с умной полки книг")]
    public bool SmartShelfCountTakesReset([FromBody] ItStationDTO dto)
    {
        AppDbContext.ItSmartShelfCountTakesReset(dto.SN);
        return true;
    }

    #endregion Методы ПО ПДК

    #region Методы камеры хранения и бронирования

    /// <summary>
    /// The gpt/ route prefix groups this lookup with VoiceInteractionInsert; the lookup needs only
    /// SN.
    /// </summary>
    [HttpPost]
    [Route("gpt/ActiveTemplatesForStationGet")]
    [SwaggerOperation(Summary = "Получить шаблоны вопросов и ответов по станции")]
    public List<ItGptGetActiveTemplatesForStation_Result> GetActiveTemplatesForStation([FromBody] ItStationDTO s)
    {
        return AppDbContext.ItGptGetActiveTemplatesForStation(s.SN).ToList();
    }

    /// <summary>
    /// Stores request and response text, session duration, RFID code and reader id against the SN,
    /// all as received.
    /// </summary>
    [HttpPost]
    [Route("gpt/VoiceInteractionInsert")]
    [SwaggerOperation(Summary = "Добавить запись события вопросов и ответов по станции")]
    public bool VoiceInteractionInsert([FromBody] ItAssistentHistoryDTO dto)
    {
        AppDbContext.ItGptInsertVoiceInteraction(dto.SN, dto.RequestText, dto.ResponseText, dto.SessionDuration, dto.RFIDCode, dto.ReaderID);
        return true;
    }

    /// <summary>
    /// OrderBookProcessedSet and OrderBookVerifiedSet take the same BookRFID and OrderID pair and
    /// differ only in which database call they make.
    /// </summary>
    [HttpPost]
    [Route(nameof(OrderBookProcessedSet))]
    [SwaggerOperation(Summary = "Установить статус книги IsProcessed", Description = "Книга приложена мастером к считывателю при закладке заказа")]
    public bool OrderBookProcessedSet([FromBody] ItBookDTO b)
    {
        AppDbContext.ItOrderBookProcessedSet(b.BookRFID, b.OrderID);
        return true;
    }

    [HttpPost]
    [Route(nameof(OrderBookVerifiedSet))]
    [SwaggerOperation(Summary = "Установить статус книги IsVerified", Description = "Читатель забрал книгу из камеры хранения")]
    public bool OrderBookVerifiedSet([FromBody] ItBookDTO b)
    {
        AppDbContext.ItOrderBookVerifiedSet(b.BookRFID, b.OrderID);
        return true;
    }

    [HttpPost]
    [Route("OrdersBodiesBySafeKeeperGet")]
    [SwaggerOperation(Summary = "Получить сожержимое возвратов для камеры хранения и бронирования")]
    public List<ItOrdersBodiesBySafeKeeperGet_Result> OrdersBodiesBySafeKeeper_Get([FromBody] ItStationDTO s)
    {
        return AppDbContext.ItOrdersBodiesBySafeKeeperGet(s.SN).ToList();
    }

    /// <summary>
    /// The lookup passes SN first and RfidCode second; it uses the DTO's RfidCode, not its
    /// BookRFID.
    /// </summary>
    [HttpPost]
    [Route("OrdersByRfidCodeGet")]
    [SwaggerOperation(Summary = "Получить заказы для камеры хранения и бронирования по коду читательского билета")]
    public List<ItOrdersByRfidCodeGet_Result> OrdersByRfidCode_Get([FromBody] ItBookDTO b)
    {
        return AppDbContext.ItOrdersByRfidCodeGet(b.SN, b.RfidCode).ToList();
    }

    [HttpPost]
    [Route("OrdersBySafeKeeperGet")]
    [SwaggerOperation(Summary = "Получить заказы для камеры хранения и бронирования")]
    public List<ItOrdersBySafeKeeperGet_Result> OrdersBySafeKeeper_Get([FromBody] ItStationDTO s)
    {
        return AppDbContext.ItOrdersBySafeKeeperGet(s.SN).ToList();
    }

    /// <summary>
    /// StateID is applied to the order given by OrderID and SN; no check of the state value or of
    /// allowed transitions happens here.
    /// </summary>
    [HttpPost]
    [Route(nameof(OrderStateModify))]
    [SwaggerOperation(Summary = "Установить статус заказа")]
    public bool OrderStateModify([FromBody] ItOrderDTO dto)
    {
        AppDbContext.ItOrderStateModify(dto.OrderID, dto.SN, dto.StateID);
        return true;
    }

    [HttpPost]
    [Route("ReadersGet")]
    [SwaggerOperation(Summary = "Получить список читателей")]
    public List<ItReadersGet_Result> Readers_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItReadersGet(dto.SN).ToList();
    }

    /// <summary>
    /// ReaderModify covers the same add-or-update through a call that also hands back a reader id.
    /// </summary>
    [HttpPost]
    [Route(nameof(ReaderInfoUpdate))]
    [SwaggerOperation(Summary = "Добавить/обновить карточку читателя", Description = "Устарел")]
    public bool ReaderInfoUpdate([FromBody] ItPatronDTO dto)
    {
        AppDbContext.ItReaderInfoUpdate(dto.Rfid, dto.Name, dto.Email, dto.FontSizeID, dto.LangID, dto.SN);
        return true;
    }

    /// <summary>
    /// Looks a reader up by ID, RfidCode and SN, copies each row into an anonymous object and
    /// serializes the list by hand, so the custom settings apply to this response only. A null
    /// photo becomes an empty array, so the byte converter always receives an array, and
    /// MicrosoftDateFormat writes DateCreated in the \/Date(...)\/ form.
    /// </summary>
    [HttpPost]
    [Route("ReaderInfoGet")]
    [SwaggerOperation(Summary = "Получить информацию о читателе по читательскому билету")]
    public IActionResult ReaderInfo_Get([FromBody] ItPatronDTO dto)
    {
        // Получаем читателя
        var readerInfoGet = AppDbContext.ItReaderInfoGet(dto.ID, dto.RfidCode, dto.SN)
            .Select(b => new
            {
                Id = b.ID,
                DateCreated = b.DateCreated,
                Name = b.Name,
                AbisCode = b.AbisCode,
                RFIDCode = b.RFIDCode,
                SerialNumber = b.SerialNumber,
                Email = b.Email,
                Photo = b.Photo ?? []
            })
            .ToList();

        // Создаем настройки для сериализатора
        var settings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
            Converters = [new ByteArrayConverter()]
        };

        // Сериализуем
        string jsonString = JsonConvert.SerializeObject(readerInfoGet, settings);

        // Возвращаем результат
        return Content(jsonString, "application/json");
    }

    /// <summary>
    /// OpID is forwarded to select the database operation. readerID starts at -1 and is passed by
    /// ref, so the response is the value the call writes back, or -1 if the call leaves it
    /// untouched.
    /// </summary>
    [HttpPost]
    [Route(nameof(ReaderModify))]
    [SwaggerOperation(Summary = "Добавить/обновить карточку читателя")]
    public int? ReaderModify([FromBody] ItPatronDTO dto)
    {
        int? readerID = -1;
        AppDbContext.ItReaderModify(dto.OpID, dto.ReaderID, dto.Name, dto.AbisCode, dto.RfidCode, dto.SerialNumber, dto.Email, dto.SN, ref readerID);
        return readerID;
    }

    [HttpPost]
    [Route("SafeKeeperReturnBodiesGet")]
    [SwaggerOperation(Summary = "Получить содержимое возвратов для камеры хранения и бронирования")]
    public List<ItSafeKeeperReturnBodiesGet_Result> SafeKeeperReturnBodies_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeeperReturnBodiesGet(dto.SN).ToList();
    }

    /// <summary>
    /// Each body row is tied to a return through ReturnID; SafeKeeperReturnModify is the action
    /// that hands such ids back.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperReturnBodyAdd))]
    [SwaggerOperation(Summary = "Добавить содержимое возвратов для камеры хранения и бронирования")]
    public bool SafeKeeperReturnBodyAdd([FromBody] ItReturnDTO dto)
    {
        AppDbContext.ItSafeKeeperReturnBodyAdd(dto.SN, dto.BookCode, dto.BookName, dto.ReturnID);
        return true;
    }

    /// <summary>
    /// The only action that reads UserContext.OwnerID; every other argument comes from the DTO.
    /// returnID starts at -1, and the response is the value left in it after the ref call.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperReturnModify))]
    [SwaggerOperation(Summary = "Добавить/закрыть возврат для камеры хранения и бронирования")]
    public int? SafeKeeperReturnModify([FromBody] ItReturnDTO dto)
    {
        int? returnID = -1;
        AppDbContext.ItSafeKeeperReturnModify(dto.SN, dto.ReturnID, dto.CellNumber, dto.PatronCode, dto.PatronName, dto.MasterCode, UserContext.OwnerID, ref returnID);
        return returnID;
    }

    [HttpPost]
    [Route("SafeKeeperReturnsGet")]
    [SwaggerOperation(Summary = "Получить возвраты для камеры хранения и бронирования")]
    public List<ItSafeKeeperReturnsGet_Result> SafeKeeperReturns_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeeperReturnsGet(dto.SN).ToList();
    }

    /// <summary>
    /// StationID is seeded with Guid.Empty and passed by ref, so a response of Guid.Empty means the
    /// call did not assign an id. ParentID and ControllerIP are passed here but not by
    /// SafeKeeperModify.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperAdd))]
    [SwaggerOperation(Summary = "Добавить камеру хранения и бронирования")]
    public Guid? SafeKeeperAdd([FromBody] ItSafeKeeperDTO dto)
    {
        Guid? StationID = Guid.Empty;

        AppDbContext.ItSafeKeeperAdd(dto.SN,
                                     dto.LibraryID,
                                     dto.StationTypeID,
                                     dto.SafeKeeperTypeID,
                                     dto.Name,
                                     dto.ParentID,
                                     dto.CellsCount,
                                     dto.CellsShift,
                                     dto.IpAddress,
                                     dto.ControllerIP,
                                     ref StationID);

        return StationID;
    }

    /// <summary>
    /// Success is judged only by whether the ref StationID ends up different from Guid.Empty. Under
    /// lifted comparison a null output also counts as different, so that case returns true as well.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperModify))]
    [SwaggerOperation(Summary = "Добавить/редактировать камеру хранения и бронирования")]
    public bool SafeKeeperModify([FromBody] ItSafeKeeperDTO dto)
    {
        Guid? StationID = Guid.Empty;

        AppDbContext.ItSafeKeeperModify(dto.OpID,
                                        dto.Name,
                                        dto.CellsCount,
                                        dto.CellsShift,
                                        dto.SN,
                                        dto.IpAddress,
                                        dto.StationTypeID,
                                        dto.SafeKeeperTypeID,
                                        dto.LibraryID,
                                        ref StationID);

        return StationID != Guid.Empty;
    }

    [HttpPost]
    [Route("SafeKeeperGet")]
    [SwaggerOperation(Summary = "Получить информацию о камере хранения и бронирования")]
    public List<ItSafeKeeperGet_Result> SafeKeeper_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeeperGet(dto.SN).ToList();
    }

    [HttpPost]
    [Route("SafeKeeperChildsGet")]
    [SwaggerOperation(Summary = "Получить слэйвы для мастер-станции хранения и бронирования")]
    public List<ItSafeKeeperChildsGet_Result> SafeKeeperChilds_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeeperChildsGet(dto.SN).ToList();
    }

    [HttpPost]
    [Route("SafeKeeperCameraGet")]
    [SwaggerOperation(Summary = "Получить информацию о видеокамере для станции хранения и бронирования")]
    public List<ItSafeKeeperCameraGet_Result> SafeKeeperCamera_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeeperCameraGet(dto.SN).ToList();
    }

    [HttpPost]
    [Route("SafeKeeperMastersGet")]
    [SwaggerOperation(Summary = "Получить администраторов для камеры хранения и бронирования")]
    public List<ItSafeKeeperMastersGet_Result> SafeKeeperMasters_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeeperMastersGet(dto.SN).ToList();
    }

    /// <summary>
    /// EventDate is taken from the DTO rather than set here, along with the reader's RFID and name.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperHistoryAdd))]
    [SwaggerOperation(Summary = "Добавить событие в историю по станции хранения и бронирования")]
    public bool SafeKeeperHistoryAdd([FromBody] ItSafeKeeperHistoryDTO dto)
    {
        AppDbContext.ItSafeKeeperHistoryAdd(dto.CellNumber,
                                            dto.SN,
                                            dto.EventTypeId,
                                            dto.ReaderRFID,
                                            dto.ReaderFIO,
                                            dto.EventDate);
        return true;
    }

    /// <summary>
    /// The lookup reads dto.Cell, while both history add actions write dto.CellNumber; both are
    /// properties of the same DTO type.
    /// </summary>
    [HttpPost]
    [Route("SafeKeeperHistoryByCellNumberGet")]
    [SwaggerOperation(Summary = "Получить историю по ячейке камеры хранения и бронирования")]
    public List<ItSafeKeeperHistoryByCellNumberGet_Result> SafeKeeperHistoryByCellNumber_Get([FromBody] ItSafeKeeperHistoryDTO dto)
    {
        return AppDbContext.ItSafeKeeperHistoryByCellNumberGet(dto.SN, dto.Cell).ToList();
    }

    /// <summary>
    /// Master events pass MasterRfidId in place of the reader RFID and name that
    /// SafeKeeperHistoryAdd sends.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperHistoryMasterAdd))]
    [SwaggerOperation(Summary = "Добавить событие администратора в историю по станции хранения и бронирования")]
    public bool SafeKeeperHistoryMasterAdd([FromBody] ItSafeKeeperHistoryDTO dto)
    {
        AppDbContext.ItSafeKeeperHistoryMasterAdd(dto.CellNumber,
                                                  dto.SN,
                                                  dto.EventTypeId,
                                                  dto.MasterRfidId,
                                                  dto.EventDate);
        return true;
    }

    /// <summary>
    /// The null-conditional access returns null when the call yields no rows instead of throwing.
    /// </summary>
    [HttpPost]
    [Route("SafeKeepersCountGet")]
    [SwaggerOperation(Summary = "Получить количество камер хранения и бронирования по библиотеке")]
    public int? SafeKeepersCount_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItSafeKeepersCountGet(dto.SN).FirstOrDefault()?.Count;
    }

    /// <summary>
    /// Reassigns the station given by SN to the DTO's LibraryID in one call.
    /// </summary>
    [HttpPost]
    [Route(nameof(SafeKeeperLibraryModify))]
    [SwaggerOperation(Summary = "Сменить библиотеку станции хранения и бронирования")]
    public bool SafeKeeperLibraryModify([FromBody] ItStationDTO dto)
    {
        AppDbContext.ItSafeKeeperLibraryModify(dto.SN, dto.LibraryID);
        return true;
    }

    [HttpPost]
    [Route("StorageOccupiedCellsGet")]
    [SwaggerOperation(Summary = "Получить занятые ячейки в камерах хранения")]
    public List<ItStorageOccupiedCellsGet_Result> StorageOccupiedCells_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItStorageOccupiedCellsGet(dto.SN).ToList();
    }

    [HttpPost]
    [Route("StorageOccupiedCellsByLibraryGet")]
    [SwaggerOperation(Summary = "Получить занятые ячейки в камерах хранения по библиотеке")]
    public List<ItStorageOccupiedCellsByLibraryGet_Result> StorageOccupiedCellsByLibrary_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItStorageOccupiedCellsByLibraryGet(dto.SN).ToList();
    }

    /// <summary>
    /// StorageID starts at -1 and is returned as int?, so a caller can receive -1, an assigned id
    /// or null if the call writes null. StoragePickupThings later closes a record through its RecID
    /// and DateClose.
    /// </summary>
    [HttpPost]
    [Route(nameof(StoragePutThings))]
    [SwaggerOperation(Summary = "Зафиксировать закладку вещей в камеру хранения")]
    public int? StoragePutThings([FromBody] ItStorageOperationDTO dto)
    {
        int? StorageID = -1;
        AppDbContext.ItStoragePutThings(dto.SN, dto.CellNo, dto.ReaderRFID, dto.ReaderFIO, dto.DateOpen, ref StorageID);
        return StorageID;
    }

    [HttpPost]
    [Route(nameof(StoragePickupThings))]
    [SwaggerOperation(Summary = "Зафиксировать забор вещей из камеры хранения")]
    public bool StoragePickupThings([FromBody] ItStorageOperationDTO dto)
    {
        AppDbContext.ItStoragePickupThings(dto.SN, dto.RecID, dto.DateClose);
        return true;
    }

    [HttpPost]
    [Route("StationInfoGet")]
    [SwaggerOperation(Summary = "Получить ифнормацию для станции самообслуживания")]
    public List<ItStationInfoGet_Result> StationInfo_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItStationInfoGet(dto.SN).ToList();
    }

    [HttpPost]
    [Route(nameof(StationTypeGet))]
    [SwaggerOperation(Summary = "Получить тип станции")]
    public List<ItStationTypeGet_Result> StationTypeGet([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItStationTypeGet(dto.SN).ToList();
    }

    /// <summary>
    /// Part1 to Part11 are forwarded positionally, followed by the address from _ipAddressService,
    /// so reordering these arguments would store values under the wrong part.
    /// </summary>
    [HttpPost]
    [Route(nameof(StationStatesUpdate))]
    [SwaggerOperation(Summary = "Добавить мониторинг для станции самообслуживания")]
    public bool StationStatesUpdate([FromBody] ItStationMonitoringDTO dto)
    {
        AppDbContext.ItStationStatesUpdate(dto.SN,
                                           dto.Part1,
                                           dto.Part2,
                                           dto.Part3,
                                           dto.Part4,
                                           dto.Part5,
                                           dto.Part6,
                                           dto.Part7,
                                           dto.Part8,
                                           dto.Part9,
                                           dto.Part10,
                                           dto.Part11,
                                           _ipAddressService.GetCurrentIpAddress());
        return true;
    }

    /// <summary>
    /// Uses the same Guid.Empty seeding as SafeKeeperAdd, so Guid.Empty in the response means no id
    /// was assigned.
    /// </summary>
    [HttpPost]
    [Route(nameof(StationAdd))]
    [SwaggerOperation(Summary = "Добавить станцию самообслуживания")]
    public Guid? StationAdd([FromBody] ItStationDTO dto)
    {
        Guid? StationID = Guid.Empty;
        AppDbContext.ItStationAdd(dto.SN, dto.LibraryID, dto.TypeID, dto.Name, ref StationID);
        return StationID;
    }

    /// <summary>
    /// Declared as bool? but always returns true after the call; StationID rather than SN
    /// identifies the station here.
    /// </summary>
    [HttpPost]
    [Route(nameof(StationModify))]
    [SwaggerOperation(Summary = "Изменить станцию самообслуживания")]
    public bool? StationModify([FromBody] ItStationDTO dto)
    {
        AppDbContext.ItStationModify(dto.StationID, dto.Name, dto.LibraryID);
        return true;
    }

    /// <summary>
    /// Count and IsHourType are passed through unchanged together with the event id, user code and
    /// message.
    /// </summary>
    [HttpPost]
    [Route(nameof(StationEventAdd))]
    [SwaggerOperation(Summary = "Добавить событие в историю для станции самообслуживания")]
    public bool StationEventAdd([FromBody] ItStationHistoryDTO dto)
    {
        AppDbContext.ItStationEventAdd(dto.SN, dto.EventID, dto.UserCode, dto.Message, dto.Count, dto.IsHourType);
        return true;
    }

    [HttpPost]
    [Route(nameof(StationsWithCoordinatesGet))]
    [SwaggerOperation(Summary = "Получить инфомрацию по станции вместе с координатами для станции самообслуживания")]
    public List<ItStationsWithCoordinatesGet_Result> StationsWithCoordinatesGet([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItStationsWithCoordinatesGet(dto.SN).ToList();
    }

    /// <summary>
    /// Config is handled as an opaque string; nothing here parses or validates it before storing.
    /// </summary>
    [HttpPost]
    [Route(nameof(StationConfigSet))]
    [SwaggerOperation(Summary = "Установить настройки для станции самообслуживания")]
    public bool StationConfigSet([FromBody] ItStationDTO dto)
    {
        AppDbContext.ItStationConfigSet(dto.SN, dto.Config);
        return true;
    }

    /// <summary>
    /// Returns null when the call yields no rows or the first row's Config is null.
    /// </summary>
    [HttpPost]
    [Route("StationConfigGet")]
    [SwaggerOperation(Summary = "Получить настройки для станции самообслуживания")]
    public string StationConfig_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItStationConfigGet(dto.SN).FirstOrDefault()?.Config;
    }

    /// <summary>
    /// Uses the same by-hand serialization as ReaderInfo_Get: a null image becomes an empty array,
    /// and PeriodFrom and PeriodTo use MicrosoftDateFormat.
    /// </summary>
    [HttpPost]
    [Route("BannersGet")]
    [SwaggerOperation(Summary = "Получить баннеры для станции самообслуживания")]
    public IActionResult StationsBannersGet([FromBody] ItStationDTO dto)
    {
        var banners = AppDbContext.ItStationsBannersGet(dto.SN)
            .Select(b => new
            {
                Id = b.ID,
                Name = b.Name,
                PeriodFrom = b.PeriodFrom,
                PeriodTo = b.PeriodTo,
                Interval = b.Interval,
                Image = b.Image ?? []
            })
            .ToList();

        // Создаем настройки для сериализации
        var settings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
            Converters = [new ByteArrayConverter()]
        };

        string json = JsonConvert.SerializeObject(banners, settings);

        return Content(json, "application/json");
    }

    /// <summary>
    /// The projection is materialized with ToList before serializing; a null cover becomes an empty
    /// array, as in the other hand-serialized readers.
    /// </summary>
    [HttpPost]
    [Route(nameof(SpecialBooksGet))]
    [SwaggerOperation(Summary = "Получить специальные книги для выкладки")]
    public IActionResult SpecialBooksGet([FromBody] ItStationDTO dto)
    {
        var source = AppDbContext.ItSpecialBooksGet(dto.SN);

        var anonymousList = source.Select(b => new
        {
            Id = b.ID,
            BookCode = b.BookCode,
            BookName = b.BookName,
            AuthorsName = b.AuthorsName,
            Description = b.Description,
            Cover = b.Cover ?? []
        }).ToList();

        // Создаем настройки для сериализации
        var settings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
            Converters = [new ByteArrayConverter()]
        };

        // Сериализация в JSON с использованием настроек
        string json = JsonConvert.SerializeObject(anonymousList, settings);

        // Возвращаем JSON клиенту
        return Content(json, "application/json");
    }

    [HttpPost]
    [Route("VendingBooksGet")]
    [SwaggerOperation(Summary = "Получить книги в станции вендинга")]
    public List<ItVendingBooksGet_Result> VendingBooks_Get([FromBody] ItStationDTO dto)
    {
        return AppDbContext.ItVendingBooksGet(dto.SN).ToList();
    }

    /// <summary>
    /// Unlike StoragePutThings this returns a plain int: a null output from the ref call is mapped
    /// to -1, so -1 covers both an unassigned and a null result.
    /// </summary>
    [HttpPost]
    [Route(nameof(VendingPutBook))]
    [SwaggerOperation(Summary = "Заложить книгу в ячейку вендинга")]
    public int VendingPutBook([FromBody] ItVendingOperationDTO dto)
    {
        int? RecID = -1;
        AppDbContext.ItVendingPutBook(dto.SN, dto.CellNo, dto.BookCode, dto.BookName, dto.MasterID, ref RecID);
        return RecID ?? -1;
    }

    /// <summary>
    /// Cancel records MasterID, while VendingTakeBook records UserCode; both address the cell
    /// record by SN and RecID.
    /// </summary>
    [HttpPost]
    [Route(nameof(VendingCancel))]
    [SwaggerOperation(Summary = "Удалить книгу из вендинга")]
    public bool VendingCancel([FromBody] ItVendingOperationDTO dto)
    {
        AppDbContext.ItVendingCancel(dto.SN, dto.RecID, dto.MasterID);
        return true;
    }

    [HttpPost]
    [Route(nameof(VendingTakeBook))]
    [SwaggerOperation(Summary = "Забрать книгу из вендинга")]
    public bool VendingTakeBook([FromBody] ItVendingOperationDTO dto)
    {
        AppDbContext.ItVendingTakeBook(dto.SN, dto.RecID, dto.UserCode);
        return true;
    }

    /// <summary>
    /// Photo and FullCadre are copied element by element into new byte arrays through casts. For
    /// int elements in the default unchecked context, out-of-range values wrap, so 300 becomes 44
    /// and -1 becomes 255; the face attributes are passed as received.
    /// </summary>
    [HttpPost]
    [Route(nameof(VisitorPhotoAdd))]
    [SwaggerOperation(Summary = "Добавить фото посетителя со станции")]
    public bool VisitorPhotoAdd([FromBody] FaceDetectVisitorDTO v)
    {
        AppDbContext.ItVisitorPhotoAdd(v.CameraID,
                                       v.ReaderID,
                                       v.Age,
                                       v.Attraction,
                                       v.Beard,
                                       v.Emotion,
                                       v.Eyes,
                                       v.Glasses,
                                       v.Mask,
                                       v.Mouth,
                                       v.Similarity,
                                       v.Race,
                                       v.Sex,
                                       [.. v.Photo.Select(i => (byte)i)],
                                       [.. v.FullCadre.Select(i => (byte)i)]);
        return true;
    }

    #endregion Методы камеры хранения и бронирования
}
