/*
 * Tests the update endpoints by writing version folders under the test host's base directory, then
 * asking the service whether an update exists and what it sends. Files writes the files in code
 * page 1251 and returns a Folders that deletes them on dispose. Each test therefore checks the
 * same calls once inside a using block and once after it, with no files present. Available reads a
 * boolean answer, and Zip unpacks the archive answered, treating 204 as no update.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Text;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class UpdateTests(ServiceFixture service)
{
    /// <summary>
    /// One client is shared by every call the test instance makes.
    /// </summary>
    readonly HttpClient client = service.CreateClient();

    /// <summary>
    /// Writes the files (path relative to the test host's base directory: text) and returns a
    /// disposable that removes the top folders again.
    /// </summary>
    static Folders Files(params (string path, string text)[] files)
    {
        foreach (var (path, text) in files)
        {
            var full = Path.Combine(AppContext.BaseDirectory, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllBytes(full, Encoding.GetEncoding(1251).GetBytes(text));
        }
        return new Folders(files.Select(f => f.path.Split('/')[0]).Distinct().ToArray());
    }

    sealed class Folders(string[] tops) : IDisposable
    {
        public void Dispose()
        {
            // Deletes recursively, which also removes the version subfolders.
            foreach (var top in tops)
                Directory.Delete(Path.Combine(AppContext.BaseDirectory, top), true);
        }
    }

    async Task<bool> Available(string path, object body) => (await Json(await client.PostAsJsonAsync("api.svc/" + path, body))).GetBoolean();

    /// <summary>
    /// The entries of the zip answered (name: text), empty for 204.
    /// </summary>
    async Task<Dictionary<string, string>> Zip(string path, object body)
    {
        var response = await client.PostAsJsonAsync("api.svc/" + path, body);
        // 204 means there is nothing newer, so an empty dictionary stands for no update.
        if (response.StatusCode == HttpStatusCode.NoContent)
            return [];
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
        // FullName keeps subfolders, so the entry in lib appears as "lib/x.dll".
        return zip.Entries.ToDictionary(e => e.FullName, e => new StreamReader(e.Open()).ReadToEnd());
    }

    [Fact]
    public async Task Admin_Application_Gets_The_Newest_Version_Newer_Than_All_It_Has()
    {
        // notes is not a version folder and must be ignored.
        using (Files(("Update/2.0.0.0/app.txt", "old"), ("Update/2.1.0.5/app.txt", "new"), ("Update/2.1.0.5/lib/x.dll", "x"), ("Update/notes/readme.txt", "-")))
        {
            Assert.True(await Available("las/upd_IsUpdateAvailable", new[] { "2.0.0.0", "1.0" }));
            // The newest version is already present, so no update.
            Assert.False(await Available("las/upd_IsUpdateAvailable", new[] { "1.0", "2.1.0.5" }));
            // Only the newest folder is zipped, with paths relative to it.
            Assert.Equal(new Dictionary<string, string> { ["app.txt"] = "new", ["lib/x.dll"] = "x" }, await Zip("las/upd_Update", new[] { "2.0.0.0" }));
            // 3.0 is newer than anything on disk, so the answer is 204.
            Assert.Empty(await Zip("las/upd_Update", new[] { "3.0" }));
        }
        Assert.False(await Available("las/upd_IsUpdateAvailable", new[] { "1.0" }));
        Assert.Empty(await Zip("las/upd_Update", new[] { "1.0" }));
    }

    [Fact]
    public async Task Update_Log_Is_Read_In_Code_Page_1251()
    {
        // The file is written in code page 1251. Each line is answered as one string.
        using (Files(("Update/update_log.txt", "Версия 2.1\nИсправлен вход")))
            Assert.Equal(["Версия 2.1", "Исправлен вход"], (await Json(await client.GetAsync("api.svc/las/upd_UpdateInfoGet"))).EnumerateArray().Select(l => l.GetString()));
        // Without the log file the endpoint answers 204.
        Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("api.svc/las/upd_UpdateInfoGet")).StatusCode);
    }

    [Fact]
    public async Task Stations_Get_The_Update_Of_Their_Type()
    {
        var library = await service.NewLibrary();
        await service.Scalar<object>("INSERT INTO mon_station_types (id, name) VALUES (1, 'Self-service'), (4, 'Safekeeper'), (7, 'Vending') ON CONFLICT DO NOTHING");
        // Adds one station for each of types 1, 4 and 7, with serial number UPD-SN- followed by
        // the type.
        await service.Scalar<object>(@"INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id)
            SELECT gen_random_uuid(), now(), 'Upd', t, 'UPD-SN-' || t, $1 FROM unnest(ARRAY[1, 4, 7]) t", library);
        // The SmartStand folder serves type 1 and Safekeeper serves type 4. Type 7 has no folder,
        // and UPD-SN-X is not a registered station.
        using (Files(("StationsUpdate/SmartStand/1.2.0.0/stand.bin", "stand"), ("StationsUpdate/Safekeeper/5.0.0.0/safe.bin", "safe")))
            foreach (var (sn, file) in new[] { ("UPD-SN-1", "stand.bin"), ("UPD-SN-4", "safe.bin"), ("UPD-SN-7", null), ("UPD-SN-X", null) })
            {
                var request = new { serialNumber = sn, versions = new[] { "1.0" } };
                Assert.Equal(file != null, await Available("it/IsUpdateAvailable", request));
                Assert.Equal(file == null ? [] : new[] { file }, (await Zip("it/Update", request)).Keys);
            }
    }
}
