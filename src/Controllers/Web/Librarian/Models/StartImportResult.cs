/*
 * StartImport overwrites the default random TaskId with the id it registered.
 */
using System;

namespace Service.Controllers.Web.Librarian.Models;

public class StartImportResult
{
    public string TaskId { get; set; }= Guid.NewGuid().ToString();
}
