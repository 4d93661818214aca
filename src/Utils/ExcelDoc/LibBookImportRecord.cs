namespace Service.Utils.ExcelDoc
{
    /// <summary>
    /// One book read from an import file; the fields that the file does not hold stay null.
    /// </summary>
    public class LibBookImportRecord
    {
        public string AuthorsName { get; set; }
        public string BookName { get; set; }
        public string BookCode { get; set; }
        public string BookPlace { get; set; }
    }

    /// <summary>
    /// What an import did: the books it added and the ones it replaced.
    /// </summary>
    public class ImportBooksResult
    {
        public int Imported { get; set; }
        public int Updated { get; set; }
    }
}
