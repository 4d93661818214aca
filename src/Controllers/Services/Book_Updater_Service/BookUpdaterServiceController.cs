/*
 * Exposes POST endpoints under api.svc/book through which a book-updater service fetches lists of
 * book codes, writes back book details or keeping state, and reports its library and version
 * online. Each action binds a DTO from the JSON body and passes its fields to one AppDbContext
 * call. The action then either projects the returned rows to a list of codes or returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using Service.Core.Storage;
using Service.Models;
using Service.Controllers.Services.BookUpdaterService.Models;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Services.Book_Updater_Service
{
    [Route("api.svc/book")]
    [AllowAnonymous]
    public class BookUpdaterServiceController : ApiController
    {
        public BookUpdaterServiceController(UserService userService) : base(userService) { }

        [Route("BookCodeGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список RFID-кодов книг, у которых не обновлена информация в БД")]
        public List<string> BookCode_Get([FromBody] LibraryDTO l)
        {
            // Only BookCode is kept from each row, and ToList runs the query inside the action, so
            // the response is a complete list that is empty when nothing matches.
            return AppDbContext.BookBookCodeGet(l.LibraryID).Select(b => b.BookCode).ToList();
        }

        [Route("BookFullInfoUpdate")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Обновить информацию о книге со списком авторов")]
        public bool BookFullInfoUpdate([FromBody] BookFullInfoDTO b)
        {
            // True is returned once the call completes; an exception from it propagates instead,
            // so true means only that nothing threw.
            AppDbContext.BookBookFullInfoUpdate(b.BookCode, b.BookName, b.AuthorsName, b.BookPlace, b.IsBook, b.LibraryID, b.StateID);
            return true;
        }

        [Route("BookInfoUpdate")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Обновить информацию о книге")]
        public bool BookInfoUpdate([FromBody] BookFullInfoDTO b)
        {
            // Of the shared DTO only code, name, place, IsBook and library are passed, so
            // AuthorsName and StateID in the body are ignored.
            AppDbContext.BookBookInfoUpdate(b.BookCode, b.BookName, b.BookPlace, b.IsBook, b.LibraryID);
            return true;
        }

        [Route("BookKeepingUpdate")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Обновить информацию о книге в хранении фонда")]
        public bool BookKeepingUpdate([FromBody] BookKeepingDTO b)
        {
            AppDbContext.BookBookKeepingUpdate(b.LibraryID, b.BookCode, b.StateID);
            return true;
        }

        [Route("BookCacheGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список RFID-кодов книг, у которых не обновлена информация в БД для хранения фонда")]
        public List<string> BooksCache_Get([FromBody] LibraryDTO l)
        {
            return AppDbContext.BookBooksCacheGet(l.LibraryID).Select(b => b.BookCode).ToList();
        }

        [Route("NewBooksFromBooksCacheGet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Получить список RFID-кодов книг, у которых не обновлена информация в БД для хранения фонда", Description = "Новый метод для отсечки старых служб")]
        public List<string> NewBooksFromBooksCache_Get([FromBody] LibraryDTO l)
        {
            // Same query and projection as BooksCache_Get, so both routes return identical lists.
            return AppDbContext.BookBooksCacheGet(l.LibraryID).Select(b => b.BookCode).ToList();
        }

        [Route("ServiceOnlineSet")]
        [HttpPost]
        [SwaggerOperation(null, null, Summary = "Установить статус службы BookUpdater онлайн")]
        public bool ServiceOnlineSet([FromBody] BookUpdaterServiceDTO s)
        {
            // The library ID and version are passed as received; either is null when the body
            // omits it.
            AppDbContext.BookServiceOnlineSet(s.LibraryID, s.Version);
            return true;
        }
    }
}
