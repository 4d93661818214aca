/*
 * Builds Excel workbooks from lists and imports book records into a library.
 * GenerateMultiSheetExcel takes, per sheet name, an element type, an untyped list and header
 * labels. ImportBooks takes column flags, a delimiter and a file extension. ParseFile and
 * ProcessBatch expose parsing and batched saving separately, and ProcessBatch returns the imported
 * and updated counts.
 */
using Service.Models.AppDbContext;

namespace Service.Utils.ExcelDoc
{
    public interface IExcelReportService
    {
        byte[] GenerateExcelFromList<T>(IList<T> data, string sheetName, Dictionary<string, string> columnHeaders = null) where T : class;
        byte[] GenerateMultiSheetExcel(Dictionary<string, (Type entityType, System.Collections.IList data, Dictionary<string, string> columnHeaders)> sheets);
        ImportBooksResult ImportBooks(Guid libraryId, bool isAuthorsName, bool isBookName, bool isBookCode, bool isKeepingPlace, bool isReplace, string delimiter, Stream fileStream, string fileExtension);
        List<LibBookImportRecord> ParseFile(Stream stream, string extension, string delimiter, bool hasAuthors, bool hasName, bool hasCode, bool hasPlace);
        Task<(int imported, int updated)> ProcessBatch(Service.Models.AppDbContext.AppDbContext context, Guid libraryId, IReadOnlyList<LibBookImportRecord> batch, bool isReplace);
    }
}
