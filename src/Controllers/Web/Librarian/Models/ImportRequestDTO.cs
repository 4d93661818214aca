/*
 * Import form fields gathered in one object; Delimiter defaults to a semicolon when no value is
 * supplied.
 */
using System;
using Microsoft.AspNetCore.Http;

namespace Service.Controllers.Web.Librarian.Models;

public class ImportRequestDTO
{
    public Guid LibraryId { get; set; }
    public bool IsAuthorsName { get; set; }
    public bool IsKeepingPlace { get; set; }
    public bool IsReplace { get; set; }
    public string Delimiter { get; set; } = ";";
    public IFormFile File { get; set; }
}
