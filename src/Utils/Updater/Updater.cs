using System.IO.Compression;

namespace Service.Utils.Updater
{
    /// <summary>
    /// Software updates: an update folder holds one subfolder per version, named by it (e.g. "2.1.0.5").
    /// </summary>
    public static class Updater
    {
        /// <summary>
        /// Whether the folder holds a version newer than every version the caller has.
        /// </summary>
        public static bool UpdateCheck(string path, List<string> versions) => NewestFolder(path, versions) != null;

        /// <summary>
        /// The files of the newest version newer than the caller's, zipped, positioned at the start;
        /// null when there is none.
        /// </summary>
        public static MemoryStream Update(string path, List<string> versions)
        {
            var folder = NewestFolder(path, versions);
            if (folder == null)
                return null;
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    zip.CreateEntryFromFile(file, Path.GetRelativePath(folder, file).Replace('\\', '/'));
            stream.Position = 0;
            return stream;
        }

        static string NewestFolder(string path, List<string> versions)
        {
            if (!Directory.Exists(path))
                return null;
            var installed = (versions ?? new List<string>()).Select(v => Version.TryParse(v, out var x) ? x : null).Where(x => x != null).ToList();
            return Directory.GetDirectories(path)
                .Select(d => (Folder: d, Version: Version.TryParse(Path.GetFileName(d), out var v) ? v : null))
                .Where(d => d.Version != null && installed.All(i => d.Version > i))
                .OrderByDescending(d => d.Version)
                .Select(d => d.Folder)
                .FirstOrDefault();
        }
    }
}
