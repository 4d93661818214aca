/*
 * Tests the device-facing calls under api.svc/easybookdll through a plain client. The tests cover
 * the alive check, the licence answer, finding a device's library, adding and finding patrons,
 * keeping other owners' patrons out of reach, hourly health rows and the book cache. Device
 * inserts a device type and a device directly into a fresh library of sa's owner, and each test
 * works through that device's id.
 */
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class EasyBookTests(ServiceFixture service)
{
    readonly HttpClient client = service.CreateClient();

    /// <summary>
    /// A desktop reader in a new library of sa's owner; the device type and device are the test's
    /// own rows (api/DesktopDevices adds them in service).
    /// </summary>
    async Task<(Guid library, Guid device)> Device()
    {
        var (library, device) = (await service.NewLibrary("EasyBook library"), Guid.NewGuid());
        // ON CONFLICT lets every test insert the same type row.
        await service.Scalar<object>("INSERT INTO mon_device_types (id, name) VALUES (16, 'EasyBook reader') ON CONFLICT DO NOTHING");
        await service.Scalar<object>("INSERT INTO mon_devices (id, date_created, name, type_id, library_id) VALUES ($1, now(), 'EasyBook desk', 16, $2)", device, library);
        return (library, device);
    }

    async Task<JsonElement> Post(string job, object body) => await Json(await client.PostAsJsonAsync($"api.svc/easybookdll/{job}", body));

    [Fact]
    public async Task Server_Answers_Alive() =>
        Assert.True((await Post("IsServerAlive", new { })).GetBoolean());

    [Fact]
    public async Task Licence_Is_Refused_On_The_Unpaid_Installation_And_For_Unknown_Devices()
    {
        var (_, device) = await Device();
        // A registered device, an unknown id and text that is no id each get a single row saying
        // the licence is not valid.
        foreach (var id in new[] { device.ToString(), Guid.NewGuid().ToString(), "not a device" })
            Assert.False(Assert.Single((await Post("DeviceIsLicenseValid", new { deviceID = id })).EnumerateArray()).GetProperty("isLicenseValid").GetBoolean());
    }

    [Fact]
    public async Task Library_Of_The_Device_Is_Found_By_Its_Id_In_Either_Case()
    {
        var (library, device) = await Device();
        // The id is sent in upper case and still matches the device.
        var found = Assert.Single((await Post("LibraryInfoGet", new { deviceID = device.ToString().ToUpperInvariant() })).EnumerateArray());
        Assert.Equal((library, "EasyBook library"), (found.GetProperty("libraryID").GetGuid(), found.GetProperty("name").GetString()));
        Assert.Empty((await Post("LibraryInfoGet", new { deviceID = Guid.NewGuid().ToString() })).EnumerateArray());
    }

    [Fact]
    public async Task Patron_Is_Added_Edited_And_Found_By_Id_And_Card()
    {
        var (_, device) = await Device();
        // A name unique to this run lets the search below match a single patron.
        var name = $"EasyBook patron {Guid.NewGuid():N}";
        // opID 1 adds a patron and answers its id; opID 2 edits the patron given by readerID and
        // answers the same id.
        var id = (await Post("ReaderModify", new { deviceID = device, opID = 1, name, abisCode = "EB-A1", rfidCode = $"EB-{name}" })).GetInt32();
        Assert.Equal(id, (await Post("ReaderModify", new { deviceID = device, opID = 2, readerID = id, name, abisCode = "EB-A2", rfidCode = $"EB2-{name}", email = "eb@lib" })).GetInt32());

        var byId = Assert.Single((await Post("ReaderInfoGet", new { deviceID = device, id })).EnumerateArray());
        Assert.Equal(("EB-A2", "eb@lib"), (byId.GetProperty("abisCode").GetString(), byId.GetProperty("email").GetString()));
        // With id 0 the patron is found by card code instead, here the code set by the edit.
        var byCard = Assert.Single((await Post("ReaderInfoGet", new { deviceID = device, id = 0, rfidCode = $"EB2-{name}" })).EnumerateArray());
        Assert.Equal(id, byCard.GetProperty("id").GetInt32());

        var sa = await service.Client("sa", SaPassword);
        // The added patron is also visible to sa through the admin patron search.
        Assert.Equal(id, Assert.Single((await Json(await sa.GetAsync($"api/Patrons/List?searchString={name}"))).EnumerateArray()).GetProperty("id").GetInt32());
    }

    [Fact]
    public async Task Patrons_Of_Other_Owners_Are_Neither_Read_Nor_Written_And_Unknown_Devices_Add_None()
    {
        var (_, device) = await Device();
        // A bare patron row, inserted with no link to the device's owner.
        var stranger = await service.Scalar<int>("INSERT INTO rdr_readers (date_created, name, rfid_code, is_rfid_code_valid) VALUES (now(), 'EasyBook stranger', 'EB-STRANGER', false) RETURNING id");
        // Editing it answers -1 and reading it by id or card finds nothing; its name stays as
        // inserted.
        Assert.Equal(-1, (await Post("ReaderModify", new { deviceID = device, opID = 2, readerID = stranger, name = "Taken" })).GetInt32());
        Assert.Empty((await Post("ReaderInfoGet", new { deviceID = device, id = stranger })).EnumerateArray());
        Assert.Empty((await Post("ReaderInfoGet", new { deviceID = device, rfidCode = "EB-STRANGER" })).EnumerateArray());
        Assert.Equal("EasyBook stranger", await service.Scalar<string>("SELECT name FROM rdr_readers WHERE id = $1", stranger));

        // An unknown device cannot add a patron: the answer is -1 and no row appears.
        Assert.Equal(-1, (await Post("ReaderModify", new { deviceID = Guid.NewGuid(), opID = 1, name = "EasyBook ghost" })).GetInt32());
        Assert.Equal(0L, await service.Scalar<long>("SELECT count(*) FROM rdr_readers WHERE name = 'EasyBook ghost'"));
    }

    [Fact]
    public async Task Health_Row_Holds_The_Counts_And_Address_Of_This_Hour()
    {
        var (_, device) = await Device();
        // The id is sent as text. The expected address is the test client's host. The final flag
        // is true only if the row is for the current date and hour and the device's last_update
        // was set within the last minute.
        Assert.True((await Post("DeviceDataAdd", new { deviceID = device.ToString(), softOnlineCount = 3, deviceOKCount = 2, deviceErrorCount = 1 })).GetBoolean());
        Assert.Equal($"3 2 1 {client.BaseAddress.Host} t", await service.Scalar<string>(@"SELECT concat_ws(' ', soft_online_count, device_ok_count, device_error_count, ip_address,
            date_value = current_date AND hour_value = extract(hour FROM now()) AND (SELECT last_update > now() - interval '1 minute' FROM mon_devices WHERE id = $1))
            FROM mon_device_data WHERE device_id = $1", device));
    }

    [Fact]
    public async Task Read_Book_Stands_Once_Unchecked_In_The_Library_Cache()
    {
        var (library, device) = await Device();
        // Posting the same code twice must leave one cache row, still unchecked, whose update time
        // has moved past its creation time.
        for (var i = 0; i < 2; i++)
            Assert.True((await Post("BooksCacheAddUpdate", new { deviceID = device, rfidCode = "EB-BOOK-1" })).GetBoolean());
        Assert.Equal("1 f t", await service.Scalar<string>(
            "SELECT concat_ws(' ', count(*), bool_or(is_checked), bool_and(date_last_update > date_created)) FROM bk_books_caches WHERE library_id = $1 AND book_code = 'EB-BOOK-1'", library));
    }
}
