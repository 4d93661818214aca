/*
 * Serves api/Skud with lookups of direction and reader types, passage-event queries, the list of
 * access-control systems, and create and edit actions for entrances, zones, readers and antennas.
 * Each action passes its request values straight to one AppDbContext method, and every call except
 * the two type lookups adds UserContext.OwnerID. Create and edit share one Modify method per
 * entity: POST passes null as the id, PUT passes the DTO's ID, and both return the id written back
 * through a ref argument seeded with -1. No input is checked here, so nulls and out-of-range
 * values are forwarded as sent.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Core.Storage;
using Service.Controllers.Web.SKUD.Models;
using Service.Models;
using Swashbuckle.AspNetCore.Annotations;
using Service.Core.Permission;

namespace Service.Controllers.Web.SKUD
{
    using AppDbContext = Service.Models.AppDbContext;

    /// <summary>
    /// Each action appends its own Route to api/Skud, and List_Get, which has none, answers GET
    /// api/Skud itself. Paths shared by two actions, such as Entrance, are told apart by their
    /// HttpPost or HttpPut attribute.
    /// </summary>
    [Route("api/Skud")]
    [Permission(Role.Any)]
    public class SkudController : ApiController
    {
        /// <summary>
        /// Only hands userService to the base class; the controller keeps no fields of its own and
        /// reads caller data through UserContext.
        /// </summary>
        public SkudController(UserService userService) : base(userService) { }


        /// <summary>
        /// Получить типы направлений движения
        /// </summary>
        [Route("Types/Direction")]
        [SwaggerOperation(
            Summary = "Получить типы направлений движения",
            Description = "Вход/выход"
            )]
        [HttpGet]
        public List<AppDbContext.WebAcsDirectionTypesGet_Result> DirectionTypes_Get()
        {
            // ToList copies the call's results into a new List, so the response holds a finished
            // list rather than a lazy sequence.
            return AppDbContext.WebAcsDirectionTypesGet().ToList();
        }



        /// <summary>
        /// Получить типы стационарных RFID-считывателей
        /// </summary>
        [Route("Types/Readers")]
        [SwaggerOperation(
            Summary = "Получить типы стационарных RFID-считывателей"
            )]
        [HttpGet]
        public List<AppDbContext.WebAcsReadersTypesGet_Result> ReadersTypes_Get()
        {
            // Like DirectionTypes_Get, this takes no arguments, so nothing from the caller's
            // context reaches the lookup.
            return AppDbContext.WebAcsReadersTypesGet().ToList();
        }


        /// <summary>
        /// Получить события проходов посетителей по всем системам СКУД с учётом времени, проведённого внутри
        /// </summary>
        [Route("Events")]
        [SwaggerOperation(
            Summary = "Получить события проходов посетителей по всем системам СКУД с учётом времени, проведённого внутри"
            )]
        [HttpGet]
        public List<AppDbContext.WebAcsEventsGet_Result> Events_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd, int? sortID = null, int? sortDirection = null, int? rowsOnPage = null, int? rowsOffset = null)
        {
            // UserContext.OwnerID is inserted between libraryID and dateStart, so the argument
            // order differs from the action's signature. Sorting and paging values are optional
            // and stay null when omitted. Nothing is checked: rowsOnPage=20&rowsOffset=40 arrives
            // as 20 and 40, and a dateStart later than dateEnd is sent as is.
            return AppDbContext.WebAcsEventsGet(libraryID, UserContext.OwnerID, dateStart, dateEnd, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }



        /// <summary>
        /// Получить события проходов посетителей по определённой СКУД
        /// </summary>
        [Route("Events/Advanced")]
        [SwaggerOperation(
            Summary = "Получить события проходов посетителей по определённой СКУД",
            Description = "level: 1 - по проходу, level: 2 - по зоне, level: 3 - по антенне"
            )]
        [HttpGet]
        public List<AppDbContext.WebAcsAdvancedEventsGet_Result> EventsAdvanced_Get(int? level, int? levelID, DateTime? dateStart, DateTime? dateEnd, int? sortID = null, int? sortDirection = null, int? rowsOnPage = null, int? rowsOffset = null)
        {
            // levelID only has meaning together with level, and neither is checked: a level
            // outside 1 to 3 or a null levelID reaches WebAcsAdvancedEventsGet exactly as
            // received. The owner id is placed after levelID.
            return AppDbContext.WebAcsAdvancedEventsGet(level, levelID, UserContext.OwnerID, dateStart, dateEnd, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }



        /// <summary>
        /// Получить список СКУД
        /// </summary>
        /// <param name="libraryID">Если libraryID: null, то получить список по всем библиотекам</param>
        [SwaggerOperation(
            Summary = "Получить список СКУД",
            Description = "Если libraryID: null, то получить список по всем библиотекам"
            )]
        [HttpGet]
        public List<AppDbContext.WebAcsGet_Result> List_Get(Guid? libraryID)
        {
            // Even when libraryID is null and all libraries are requested, the call still carries
            // the caller's OwnerID.
            return AppDbContext.WebAcsGet(libraryID, UserContext.OwnerID).ToList();
        }


        /// <summary>
        /// Добавить новый проход
        /// </summary>
        /// <returns>При успешном выполнении возвращает entranceID</returns>
        [Route("Entrance")]
        [SwaggerOperation(
            Summary = "Добавить новый проход",
            Description = "При успешном выполнении возвращает entranceID"
            )]
        [HttpPost]
        public int? Entrance_Post([FromBody] EntranceDTO e)
        {
            // -1 seeds the ref argument. If WebAcsEntranceModify leaves it unchanged, the client
            // receives -1 instead of an id; if the method writes back null, null is returned.
            int? entranceID = -1;
            // The null id separates this create path from Entrance_Put, which calls the same
            // method with e.ID. Any ID in the body is ignored here.
            AppDbContext.WebAcsEntranceModify(null, e.Name, e.LibraryID, UserContext.OwnerID, ref entranceID);
            return entranceID;
        }


        /// <summary>
        /// Редактировать карточку прохода
        /// </summary>
        /// <returns>При успешном выполнении возвращает entranceID</returns>
        [Route("Entrance")]
        [SwaggerOperation(
            Summary = "Редактировать карточку прохода",
            Description = "При успешном выполнении возвращает entranceID"
            )]
        [HttpPut]
        public int? Entrance_Put([FromBody] EntranceDTO e)
        {
            int? entranceID = -1;
            // If the body omits ID, e.ID is null and this call becomes identical to the one in
            // Entrance_Post.
            AppDbContext.WebAcsEntranceModify(e.ID, e.Name, e.LibraryID, UserContext.OwnerID, ref entranceID);
            return entranceID;
        }


        /// <summary>
        /// Добавить новую зону
        /// </summary>
        /// <returns>При успешном выполнении возвращает zoneID</returns>
        [Route("Zone")]
        [SwaggerOperation(
            Summary = "Добавить новую зону",
            Description = "При успешном выполнении возвращает zoneID"
            )]
        [HttpPost]
        public int? Zone_Post([FromBody] ZoneDTO z)
        {
            int? zoneID = -1;
            // Arguments go in the order id, name, entrance, direction type, owner. POST passes
            // null for the id and ignores z.ID.
            AppDbContext.WebAcsZoneModify(null, z.Name, z.EntranceID, z.DirectionTypeID, UserContext.OwnerID, ref zoneID);
            return zoneID;
        }


        /// <summary>
        /// Редактировать зону
        /// </summary>
        /// <returns>При успешном выполнении возвращает zoneID</returns>
        [Route("Zone")]
        [SwaggerOperation(
            Summary = "Редактировать зону",
            Description = "При успешном выполнении возвращает zoneID"
            )]
        [HttpPut]
        public int? Zone_Put([FromBody] ZoneDTO z)
        {
            int? zoneID = -1;
            // As with entrances, a missing z.ID turns this edit into the same call that Zone_Post
            // makes.
            AppDbContext.WebAcsZoneModify(z.ID, z.Name, z.EntranceID, z.DirectionTypeID, UserContext.OwnerID, ref zoneID);
            return zoneID;
        }


        /// <summary>
        /// Добавить новый RFID-считыватель
        /// </summary>
        /// <returns>При успешном выполнении возвращает readerID</returns>
        [Route("Reader")]
        [SwaggerOperation(
            Summary = "Добавить новый RFID-считыватель",
            Description = "При успешном выполнении возвращает readerID"
            )]
        [HttpPost]
        public int? Reader_Post([FromBody] RfidReaderDTO r)
        {
            int? readerID = -1;
            // ReaderTypeID is passed before EntranceID, the reverse of their order in
            // RfidReaderDTO. Both are int?, so swapping them would still compile.
            AppDbContext.WebAcsReaderModify(null, r.Name, r.IpAddress, r.IpPort, r.ReaderTypeID, r.EntranceID, UserContext.OwnerID, ref readerID);
            return readerID;
        }



        /// <summary>
        /// Редактировать RFID-считыватель
        /// </summary>
        /// <returns>При успешном выполнении возвращает readerID</returns>
        [Route("Reader")]
        [SwaggerOperation(
            Summary = "Редактировать RFID-считыватель",
            Description = "При успешном выполнении возвращает readerID"
            )]
        [HttpPut]
        public int? Reader_Put([FromBody] RfidReaderDTO r)
        {
            int? readerID = -1;
            // Uses the same argument order as Reader_Post, with r.ID instead of null.
            AppDbContext.WebAcsReaderModify(r.ID, r.Name, r.IpAddress, r.IpPort, r.ReaderTypeID, r.EntranceID, UserContext.OwnerID, ref readerID);
            return readerID;
        }


        /// <summary>
        /// Добавить новую антенну для RFID-считывателя
        /// </summary>
        /// <returns>При успешном выполнении возвращает antennaID</returns>
        [Route("Antenna")]
        [SwaggerOperation(
            Summary = "Добавить новую антенну для RFID-считывателя",
            Description = "При успешном выполнении возвращает antennaID"
            )]
        [HttpPost]
        public int? Antenna_Post([FromBody] RfidReaderAntennaDTO a)
        {
            int? antennaID = -1;
            // ReaderPortNumber comes before ZoneID and ReaderID, so one call places the antenna on
            // a reader port and ties it to a zone. All three are int? and would still compile if
            // reordered.
            AppDbContext.WebAcsAntennaModify(null, a.Name, a.ReaderPortNumber, a.ZoneID, a.ReaderID, UserContext.OwnerID, ref antennaID);
            return antennaID;
        }


        /// <summary>
        /// Редактировать антенну RFID-считывателя
        /// </summary>
        /// <returns>При успешном выполнении возвращает antennaID</returns>
        [Route("Antenna")]
        [SwaggerOperation(
            Summary = "Редактировать антенну RFID-считывателя",
            Description = "При успешном выполнении возвращает antennaID"
            )]
        [HttpPut]
        public int? Antenna_Put([FromBody] RfidReaderAntennaDTO a)
        {
            int? antennaID = -1;
            AppDbContext.WebAcsAntennaModify(a.ID, a.Name, a.ReaderPortNumber, a.ZoneID, a.ReaderID, UserContext.OwnerID, ref antennaID);
            return antennaID;
        }

    }
}
