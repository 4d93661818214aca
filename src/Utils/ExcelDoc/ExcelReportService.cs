/*
 * Builds .xlsx files from lists of objects by reflection, and imports books from a spreadsheet or
 * delimited text into a library. The export methods create a workbook and fill one sheet per list
 * through AddSheet. AddSheet turns each property value into a cell through CellValue, and the
 * saved bytes are returned. The import reads rows with ReadXlsx or ReadCsv and maps them to
 * records in ParseFile. It then runs ProcessBatch on each chunk of BatchSize records, using one
 * database context from the user service, and adds up the counts of every batch.
 */
using System.Collections;
using System.Reflection;
using System.Text;
using ClosedXML.Excel;
using Microsoft.EntityFrameworkCore;
using Service.Core.Storage;
using Service.Models.AppDbContext;

namespace Service.Utils.ExcelDoc
{
    /// <summary>
    /// Excel exports (ClosedXML) and the book import from .xlsx or delimited .csv files.
    /// </summary>
    public class ExcelReportService(UserService userService) : IExcelReportService
    {
        /// <summary>
        /// Each chunk of this many records costs one query for its stored books and one
        /// SaveChangesAsync call.
        /// </summary>
        const int BatchSize = 100;

        public byte[] GenerateExcelFromList<T>(IList<T> data, string sheetName, Dictionary<string, string> columnHeaders = null) where T : class
        {
            using var workbook = new XLWorkbook();
            // The list is passed untyped so this method and GenerateMultiSheetExcel can share
            // AddSheet; the columns still come from typeof(T), not from the items' runtime types.
            AddSheet(workbook, sheetName, typeof(T), (IList)data, columnHeaders);
            return Save(workbook);
        }

        public byte[] GenerateMultiSheetExcel(Dictionary<string, (Type entityType, IList data, Dictionary<string, string> columnHeaders)> sheets)
        {
            using var workbook = new XLWorkbook();
            foreach (var (sheetName, sheet) in sheets)
                AddSheet(workbook, sheetName, sheet.entityType, sheet.data, sheet.columnHeaders);
            return Save(workbook);
        }

        /// <summary>
        /// A header row, then a row per item. The columns are the properties that the header
        /// dictionary names, in its order, or every property when there is no dictionary.
        /// </summary>
        static void AddSheet(XLWorkbook workbook, string sheetName, Type type, IList data, Dictionary<string, string> columnHeaders)
        {
            var sheet = workbook.AddWorksheet(sheetName);
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // A header key that names no public instance property is dropped, so its caption never
            // appears; with no dictionary every property becomes a column headed by its own name.
            var columns = columnHeaders == null
                ? properties.Select(p => (property: p, header: p.Name)).ToList()
                : columnHeaders.Select(h => (property: properties.FirstOrDefault(p => p.Name == h.Key), header: h.Value))
                               .Where(c => c.property != null).ToList();

            for (var c = 0; c < columns.Count; c++)
                sheet.Cell(1, c + 1).Value = columns[c].header;
            sheet.Row(1).Style.Font.Bold = true;

            var row = 2;
            foreach (var item in data)
            {
                for (var c = 0; c < columns.Count; c++)
                    sheet.Cell(row, c + 1).Value = CellValue(columns[c].property.GetValue(item));
                row++;
            }
            sheet.Columns().AdjustToContents();
        }

        /// <summary>
        /// Maps a value to something a cell can hold: every integer and floating type becomes
        /// double, DateOnly becomes that date at midnight, and null leaves the cell blank. Anything
        /// else, such as an enum or a Guid, is written as its ToString text.
        /// </summary>
        static XLCellValue CellValue(object value) => value switch
        {
            null => Blank.Value,
            string s => s,
            bool b => b,
            DateTime d => d,
            DateOnly d => d.ToDateTime(TimeOnly.MinValue),
            TimeSpan t => t,
            byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal => Convert.ToDouble(value),
            _ => value.ToString()
        };

        static byte[] Save(XLWorkbook workbook)
        {
            using var stream = new MemoryStream();
            workbook.SaveAs(stream);
            return stream.ToArray();
        }

        public ImportBooksResult ImportBooks(Guid libraryId, bool isAuthorsName, bool isBookName, bool isBookCode, bool isKeepingPlace, bool isReplace, string delimiter, Stream fileStream, string fileExtension)
        {
            // The whole file is parsed before the first batch is written, so a wrong extension or
            // an unreadable file throws before the database is touched.
            var records = ParseFile(fileStream, fileExtension, delimiter, isAuthorsName, isBookName, isBookCode, isKeepingPlace);
            var context = userService.GetAppDbContext();
            var result = new ImportBooksResult();
            foreach (var batch in records.Chunk(BatchSize))
            {
                var (imported, updated) = ProcessBatch(context, libraryId, batch, isReplace).GetAwaiter().GetResult();
                result.Imported += imported;
                result.Updated += updated;
            }
            return result;
        }

        /// <summary>
        /// Reads the books of an .xlsx (first sheet) or .csv file (split by the delimiter, ";" when
        /// none is given). The flags say which columns the file holds, in this order: authors, name,
        /// code, keeping place. Rows without a book code are left out.
        /// </summary>
        public List<LibBookImportRecord> ParseFile(Stream stream, string extension, string delimiter, bool hasAuthors, bool hasName, bool hasCode, bool hasPlace)
        {
            var rows = extension?.ToLowerInvariant() switch
            {
                ".xlsx" => ReadXlsx(stream),
                ".csv" => ReadCsv(stream, string.IsNullOrEmpty(delimiter) ? ";" : delimiter),
                _ => throw new ArgumentException("Only .csv and .xlsx")
            };

            var records = new List<LibBookImportRecord>();
            foreach (var cells in rows)
            {
                var column = 0;
                // Next hands out cells from left to right, but only to the columns a flag marks
                // present; an absent column takes no cell and stays null. E.g. with only name and
                // code set, the row "Idiot;BU-2" gives BookName "Idiot" and BookCode "BU-2", while
                // a row with one cell gives a null code and is dropped. Present cells are trimmed,
                // so a blank cell gives empty text rather than null.
                string Next(bool present) => present ? (column < cells.Count ? cells[column++].Trim() : null) : null;

                var record = new LibBookImportRecord
                {
                    AuthorsName = Next(hasAuthors),
                    BookName = Next(hasName),
                    BookCode = Next(hasCode),
                    BookPlace = Next(hasPlace)
                };
                if (!string.IsNullOrEmpty(record.BookCode))
                    records.Add(record);
            }
            return records;
        }

        static IEnumerable<List<string>> ReadXlsx(Stream stream)
        {
            using var workbook = new XLWorkbook(stream);
            var sheet = workbook.Worksheets.First();
            // Every row is padded to the widest used column of the sheet, so cells keep their
            // positions when a row ends early; cells are read as formatted text.
            var lastColumn = sheet.LastColumnUsed()?.ColumnNumber() ?? 0;
            return sheet.RowsUsed()
                .Select(r => Enumerable.Range(1, lastColumn).Select(c => r.Cell(c).GetFormattedString()).ToList())
                .ToList();
        }

        static IEnumerable<List<string>> ReadCsv(Stream stream, string delimiter)
        {
            // Lines are split on the delimiter string as it is, with no quoting, so a delimiter
            // inside a value splits that value; blank and whitespace-only lines are skipped.
            using var reader = new StreamReader(stream, Encoding.UTF8);
            var rows = new List<List<string>>();
            string line;
            while ((line = reader.ReadLine()) != null)
                if (line.Trim().Length > 0)
                    rows.Add(line.Split(delimiter).ToList());
            return rows;
        }

        /// <summary>
        /// Adds the books of the batch that the library lacks (by book code) and, with isReplace,
        /// writes the file's values over the ones it has. Returns the two counts.
        /// </summary>
        public async Task<(int imported, int updated)> ProcessBatch(AppDbContext context, Guid libraryId, IReadOnlyList<LibBookImportRecord> batch, bool isReplace)
        {
            // The distinct codes go into one query on the library's books; the dictionary then
            // serves both the stored books and the ones added earlier in this batch.
            var codes = batch.Select(r => r.BookCode).Distinct().ToList();
            var books = await context.LibBooks.Where(b => b.LibraryId == libraryId && codes.Contains(b.BookCode))
                                              .ToDictionaryAsync(b => b.BookCode);
            int imported = 0, updated = 0;
            var now = DateTime.Now;

            foreach (var record in batch)
            {
                if (books.TryGetValue(record.BookCode, out var book))
                {
                    if (!isReplace) continue;
                    // Only a null field, from a column the file lacks, keeps the stored value; an
                    // empty cell is empty text and overwrites it. The book code itself is never
                    // changed.
                    book.AuthorsName = record.AuthorsName ?? book.AuthorsName;
                    book.BookName = record.BookName ?? book.BookName;
                    book.BookPlace = record.BookPlace ?? book.BookPlace;
                    book.DateUpdated = now;
                    updated++;
                    continue;
                }

                book = new LibBook
                {
                    LibraryId = libraryId,
                    DateCreated = now,
                    BookCode = record.BookCode,
                    BookName = record.BookName,
                    AuthorsName = record.AuthorsName,
                    BookPlace = record.BookPlace,
                    IsBook = 1
                };
                context.LibBooks.Add(book);
                // Registering the new book makes a later record with the same code in this batch
                // count as existing: updated with isReplace, skipped without it, and never added
                // twice.
                books[record.BookCode] = book;
                imported++;
            }

            await context.SaveChangesAsync();
            return (imported, updated);
        }
    }
}
