/*
 * Tests the desktop workplace API as the sa user. The tests cover types and lists with an online
 * flag; adding, editing, showing and deleting a workplace; decoding its stored reader settings;
 * downloading its configuration archive; paging activity history; and keeping another owner's
 * workplaces out of reach. Workplace creates each device through the API. Data writes hourly
 * activity rows straight into the database for the list, history and monitoring checks.
 */
using System.IO.Compression;
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class DesktopDevicesTests(ServiceFixture service)
{
    /// <summary>
    /// Reader settings shared by the tests: Workplace posts Master as the main reader every time,
    /// and Slave only where a test passes it.
    /// </summary>
    static readonly object Master = new { typeCFGID = 2, is15693SN = true, is14443SN = true, port = "3", afi = "12AB", afion = "07", afioff = "C2" };
    static readonly object Slave = new { typeCFGID = 3, is15693DM = true, port = "5" };

    /// <summary>
    /// A library of sa's owner with one workplace (type 1401, configuration type 2) added through the
    /// API; the type rows are the test's own (signing in first makes the database).
    /// </summary>
    async Task<(HttpClient sa, Guid library, Guid device)> Workplace(string name, object slave = null)
    {
        var sa = await service.Client("sa", SaPassword);
        // Both configuration types and both device types are inserted together, since one test
        // moves a workplace from type 1401 to 1402; ON CONFLICT lets every call repeat the insert.
        await service.Scalar<object>(@"INSERT INTO mon_device_cfg_types (id, name) VALUES (2, 'Reader A'), (3, 'Reader B') ON CONFLICT DO NOTHING;
            INSERT INTO mon_device_types (id, name, device_cfg_type_id) VALUES (1401, 'Desk reader', 2), (1402, 'Desk reader B', 3) ON CONFLICT DO NOTHING");
        var library = await service.NewLibrary("Desk library");
        var response = await sa.PostAsJsonAsync("api/DesktopDevices", new { name, typeID = 1401, libraryID = library, workplace = new { desktopReaderMaster = Master, desktopReaderSlave = slave } });
        // The POST answers with the new device's id.
        return (sa, library, await response.Content.ReadFromJsonAsync<Guid>());
    }

    /// <summary>
    /// rows is raw VALUES text that refers to the device as $1; each tuple is one hour of counts
    /// for that device.
    /// </summary>
    Task Data(Guid device, string rows) =>
        service.Scalar<object>($"INSERT INTO mon_device_data (date_value, hour_value, device_id, soft_online_count, device_ok_count, device_error_count, ip_address) VALUES {rows}", device);

    [Fact]
    public async Task Types_And_Workplaces_Are_Listed_Online_When_Data_Came_This_Hour()
    {
        var (sa, library, device) = await Workplace("Desk 1");
        var (_, _, quiet) = await Workplace("Desk 2");
        // Both desks are put into one library so a single list shows them side by side.
        await service.Scalar<object>("UPDATE mon_devices SET library_id = $1 WHERE id = $2", library, quiet);
        // Only Desk 1 gets a row for the current hour; Desk 2's row is from the previous day, so
        // it is listed as offline.
        await Data(device, "(date_trunc('day', localtimestamp), extract(hour FROM localtimestamp)::int, $1, 1, 1, 0, '10.0.0.1')");
        await Data(quiet, "(date_trunc('day', localtimestamp) - interval '1 day', 0, $1, 1, 1, 0, '10.0.0.2')");

        var types = await Json(await sa.GetAsync("api/DesktopDevices/Types"));
        // Contains rather than Equal, since other tests add their own types.
        Assert.Contains(types.EnumerateArray(), t => t.GetProperty("id").GetInt32() == 1401 && t.GetProperty("typeCFGID").GetInt32() == 2);

        var list = (await Json(await sa.GetAsync($"api/DesktopDevices/List?libraryID={library}"))).EnumerateArray().ToList();
        Assert.Equal([("Desk 1", 1), ("Desk 2", 0)], list.Select(d => (d.GetProperty("name").GetString(), d.GetProperty("isOnline").GetInt32())));
        Assert.Equal((1401, "Desk reader", 2), (list[0].GetProperty("typeID").GetInt32(), list[0].GetProperty("typeName").GetString(), list[0].GetProperty("typeCFGID").GetInt32()));
    }

    [Fact]
    public async Task Workplace_Is_Added_Edited_Shown_And_Deleted()
    {
        var (sa, library, device) = await Workplace("Counter desk", Slave);
        // Current answers an array whose first element is the device with its encoded
        // configuration.
        var current = (await Json(await sa.GetAsync($"api/DesktopDevices/Current?deviceID={device}")))[0];
        Assert.Equal(40, current.GetProperty("cfg").GetString().Length);

        var edit = new { deviceID = device, name = "Counter desk 2", typeID = 1402, libraryID = library, workplace = new { desktopReaderMaster = Master } };
        // PUT answers with the id of the edited device.
        Assert.Equal(device, await (await sa.PutAsJsonAsync("api/DesktopDevices", edit)).Content.ReadFromJsonAsync<Guid>());
        current = (await Json(await sa.GetAsync($"api/DesktopDevices/Current?deviceID={device}")))[0];
        Assert.Equal(("Counter desk 2", 1402), (current.GetProperty("name").GetString(), current.GetProperty("typeID").GetInt32()));
        // The slave of the first post is not carried into the edit that has none.
        var info = await Json(await sa.GetAsync($"api/DesktopDevices/Info?id={device}&typeID=1402&libraryID={library}&cfg={current.GetProperty("cfg").GetString()}&cfg2={current.GetProperty("cfG2").GetString()}"));
        Assert.Equal(JsonValueKind.Null, info[0].GetProperty("desktopReaderSlave").ValueKind);

        // A data row is added first so that the delete can be seen to remove the device's history
        // as well.
        await Data(device, "('2026-12-01', 9, $1, 1, 1, 0, null)");
        // HttpClient.DeleteAsync takes no body, so the request is built by hand to carry the JSON.
        var delete = new HttpRequestMessage(HttpMethod.Delete, "api/DesktopDevices") { Content = JsonContent.Create(edit) };
        Assert.Equal(device, await (await sa.SendAsync(delete)).Content.ReadFromJsonAsync<Guid>());
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/DesktopDevices/Current?deviceID={device}"))).GetArrayLength());
        Assert.Equal(0L, await service.Scalar<long>("SELECT count(*) FROM mon_device_data WHERE device_id = $1", device));
    }

    [Fact]
    public async Task Info_Decodes_The_Posted_Readers_And_Nothing_Without_A_Config()
    {
        var (sa, library, device) = await Workplace("Info desk", Slave);
        var row = (await Json(await sa.GetAsync($"api/DesktopDevices/List?libraryID={library}")))[0];
        // These query fields mirror a list row; the reader settings come from cfg and cfg2 alone.
        var fields = $"id={device}&name=Info%20desk&isOnline=0&typeCFGID=2&typeID=1401&libraryID={library}";

        var wp = (await Json(await sa.GetAsync($"api/DesktopDevices/Info?{fields}&cfg={row.GetProperty("cfg").GetString()}&cfg2={row.GetProperty("cfG2").GetString()}")))[0];
        var master = wp.GetProperty("desktopReaderMaster");
        Assert.Equal((1401, "Info desk", true, false, true), (master.GetProperty("id").GetInt32(), master.GetProperty("name").GetString(),
            master.GetProperty("is15693SN").GetBoolean(), master.GetProperty("is15693DM").GetBoolean(), master.GetProperty("is14443SN").GetBoolean()));
        // The AFI value comes back padded to eight characters, and isAFI is set because a value
        // was posted.
        Assert.Equal(("3", "12AB0000", "07", "C2", true), (master.GetProperty("port").GetString(), master.GetProperty("afi").GetString(),
            master.GetProperty("afion").GetString(), master.GetProperty("afioff").GetString(), master.GetProperty("isAFI").GetBoolean()));
        var slave = wp.GetProperty("desktopReaderSlave");
        Assert.Equal((3, "5", true), (slave.GetProperty("typeCFGID").GetInt32(), slave.GetProperty("port").GetString(), slave.GetProperty("is15693DM").GetBoolean()));

        // Without cfg and cfg2, Info answers an empty array rather than default readers.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/DesktopDevices/Info?{fields}"))).GetArrayLength());

        // A slave of type 7 keeps its own BSA connector.
        (_, library, device) = await Workplace("Radel desk", new { typeCFGID = 7, port = "5", portAdditional = "9" });
        row = (await Json(await sa.GetAsync($"api/DesktopDevices/List?libraryID={library}")))[0];
        wp = (await Json(await sa.GetAsync($"api/DesktopDevices/Info?id={device}&typeID=1401&libraryID={library}&cfg={row.GetProperty("cfg").GetString()}&cfg2={row.GetProperty("cfG2").GetString()}")))[0];
        Assert.Equal("9", wp.GetProperty("desktopReaderSlave").GetProperty("portAdditional").GetString());
    }

    [Fact]
    public async Task Config_Is_A_Zip_With_The_Device_And_Service_Url()
    {
        var (sa, _, device) = await Workplace("Config desk");
        // The service address is passed in the query and written into the configuration file.
        var response = await sa.GetAsync($"api/DesktopDevices/Config?deviceID={device}&connectionString=http://10.0.0.9:8080/");
        using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
        using var reader = new StreamReader(Assert.Single(zip.Entries, e => e.Name == "easybook_rfid.cfg3").Open());
        var text = await reader.ReadToEndAsync();
        // The file holds the device id in upper case.
        Assert.Contains($"DeviceID={device.ToString().ToUpper()}", text);
        Assert.Contains("ServiceURL=http://10.0.0.9:8080/", text);
    }

    [Fact]
    public async Task History_Is_Sorted_And_Paged_And_Monitoring_Shows_One_Day()
    {
        var (sa, library, first) = await Workplace("Alpha desk");
        var (_, _, second) = await Workplace("Beta desk");
        await service.Scalar<object>("UPDATE mon_devices SET library_id = $1 WHERE id = $2", library, second);
        // Three rows for Alpha and one for Beta make four history rows. Alpha's first-hour row has
        // no OK count, and Beta's row has no software count.
        await Data(first, "('2026-12-01', 9, $1, 1, 0, 3, '10.0.0.1'), ('2026-12-01', 10, $1, 2, 2, 0, '10.0.0.1'), ('2026-12-02', 8, $1, 1, 1, 0, '10.0.0.1')");
        await Data(second, "('2026-12-01', 11, $1, 0, 4, 0, '10.0.0.2')");

        // rowsCount is the total before paging. With this sort the Beta row comes first, so
        // skipping one row and taking two gives Alpha's two latest hours.
        var page = await Json(await sa.GetAsync($"api/DesktopDevices/History?libraryID={library}&sortID=2&sortDirection=1&rowsOnPage=2&rowsOffset=1"));
        Assert.Equal(4, page[0].GetProperty("rowsCount").GetInt32());
        Assert.Equal([("Alpha desk", "2026-12-02T08:00:00"), ("Alpha desk", "2026-12-01T10:00:00")],
            page.EnumerateArray().Select(h => (h.GetProperty("deviceName").GetString(), h.GetProperty("lastSoftwareActivity").GetString())));
        Assert.Equal("Desk library", page[0].GetProperty("libraryName").GetString());
        var beta = (await Json(await sa.GetAsync($"api/DesktopDevices/History?libraryID={library}&sortID=2&sortDirection=1&rowsOnPage=1")))[0];
        // A zero software count leaves lastSoftwareActivity null, while the device activity time
        // is still set.
        Assert.Equal(("2026-12-01T11:00:00", JsonValueKind.Null), (beta.GetProperty("lastDeviceActivity").GetString(), beta.GetProperty("lastSoftwareActivity").ValueKind));

        var day = await Json(await sa.GetAsync($"api/DesktopDevices/Monitoring?deviceID={first}&selectedDate=2026-12-01"));
        // Monitoring gives only the chosen day's hours with their error counts; Alpha's row for
        // the following day is left out.
        Assert.Equal([(9, 3), (10, 0)], day.EnumerateArray().Select(m => (m.GetProperty("hourValue").GetInt32(), m.GetProperty("deviceErrorCount").GetInt32())));
    }

    [Fact]
    public async Task Another_Owners_Workplace_Is_Neither_Listed_Nor_Shown()
    {
        var (sa, foreign, device) = await Workplace("Foreign desk");
        var owner = Guid.NewGuid();
        // The new owner copies internal_id from an existing owner row, and the device's library is
        // then moved to that owner.
        await service.Scalar<object>("INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT $1, 'Desk other owner', now(), 0, internal_id, false FROM owners LIMIT 1", owner);
        await service.Scalar<object>("UPDATE lib_libraries SET owner_id = $1 WHERE id = (SELECT library_id FROM mon_devices WHERE id = $2)", owner, device);
        await Data(device, "('2026-12-01', 9, $1, 1, 1, 0, null)");

        // The device's data row means it would appear in History if the owner filter let it
        // through.
        Assert.DoesNotContain((await Json(await sa.GetAsync("api/DesktopDevices/List"))).EnumerateArray(), d => d.GetProperty("id").GetGuid() == device);
        Assert.DoesNotContain((await Json(await sa.GetAsync("api/DesktopDevices/History"))).EnumerateArray(), d => d.GetProperty("deviceID").GetGuid() == device);
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/DesktopDevices/Current?deviceID={device}"))).GetArrayLength());
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/DesktopDevices/Monitoring?deviceID={device}&selectedDate=2026-12-01"))).GetArrayLength());

        // Nor is it edited or deleted, and no workplace is added to or moved into its library.
        var (_, own, mine) = await Workplace("Own desk");
        var master = new { desktopReaderMaster = Master };
        // These calls try to rename and delete the foreign desk, add a desk into its library, and
        // move the own desk there; their answers go unchecked, only the outcome below.
        await sa.PutAsJsonAsync("api/DesktopDevices", new { deviceID = device, name = "Taken", typeID = 1401, libraryID = own, workplace = master });
        await sa.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "api/DesktopDevices") { Content = JsonContent.Create(new { deviceID = device }) });
        await sa.PostAsJsonAsync("api/DesktopDevices", new { name = "Sent", typeID = 1401, libraryID = foreign, workplace = master });
        await sa.PutAsJsonAsync("api/DesktopDevices", new { deviceID = mine, name = "Own desk", typeID = 1401, libraryID = foreign, workplace = master });
        // The foreign library still holds just its own desk under its old name, so none of the
        // four calls took effect.
        Assert.Equal("Foreign desk", await service.Scalar<string>("SELECT string_agg(name, ',') FROM mon_devices WHERE library_id = $1", foreign));
    }
}
