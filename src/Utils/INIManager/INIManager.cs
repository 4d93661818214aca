namespace Utils
{
    /// <summary>
    /// Writes keys of an INI file ("[Section]" lines, then "Key=Value" lines).
    /// </summary>
    public class INIManager
    {
        private readonly string _path;

        public INIManager(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Sets the key in the section (names compared without case), adding the section or the key
        /// when absent.
        /// </summary>
        public void WritePrivateString(string section, string key, string value)
        {
            var lines = File.Exists(_path) ? File.ReadAllLines(_path).ToList() : new List<string>();
            int start = lines.FindIndex(l => l.Trim().Equals($"[{section}]", StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                lines.Add($"[{section}]");
                start = lines.Count - 1;
            }
            int end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith('['));
            if (end < 0) end = lines.Count;
            int at = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase) && l.Contains('='));
            if (at >= 0) lines[at] = $"{key}={value}";
            else lines.Insert(end, $"{key}={value}");
            File.WriteAllLines(_path, lines);
        }
    }
}
