/*
 * Request bodies that the book endpoints bind from JSON: book details, a book's keeping state, a
 * service's library and version, and a bare library ID.
 */
using System;

namespace Service.Controllers.Services.BookUpdaterService.Models
{
    /// <summary>
    /// Bound by both book update actions; the shorter update ignores AuthorsName and StateID.
    /// </summary>
    public class BookFullInfoDTO
    {
        public string BookCode { get; set; }
        public string BookName { get; set; }
        public string AuthorsName { get; set; }
        public string BookPlace { get; set; }
        public int? IsBook { get; set; }
        public Guid? LibraryID { get; set; }
        public int? StateID { get; set; }
    }

    public class BookKeepingDTO
    {
        public Guid? LibraryID { get; set; }
        public string BookCode { get; set; }
        public int? StateID { get; set; }
    }

    public class BookUpdaterServiceDTO
    {
        public Guid? LibraryID { get; set; }
        public string Version { get; set; }
    }

    public class LibraryDTO
    {
        public Guid? LibraryID { get; set; }
    }  
}
