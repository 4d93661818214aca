/*
 * Tests the access-control endpoints under api/Skud, signed in as sa, against the shared fixture
 * service. Build makes a library and an entrance through the API, with an entry zone and an exit
 * zone bound to ports 1 and 2 of one reader. Tests then add passes straight into the event history
 * through Passes, since the listings read that table. ForeignSystem adds a whole entrance of
 * another owner through SQL, so tests can check that sa's calls never change it and its rows never
 * show.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// Shares the one fixture instance, and so the database, with the other tests of the "service"
/// collection.
/// </summary>
[Collection("service")]
public class SkudTests(ServiceFixture service)
{
    /// <summary>
    /// Sends a JSON body to api/Skud/{part} with any method. A 204 No Content answer becomes null,
    /// which the tests read as a refused or missed write; any other answer is read as an id.
    /// </summary>
    static async Task<int?> Send(HttpClient sa, HttpMethod method, string part, object body)
    {
        var response = await sa.SendAsync(new HttpRequestMessage(method, $"api/Skud/{part}") { Content = JsonContent.Create(body) });
        return response.StatusCode == HttpStatusCode.NoContent ? null : await response.Content.ReadFromJsonAsync<int?>();
    }

    /// <summary>
    /// A library of sa's owner with one entrance built through the API: an entry zone on reader port
    /// 1 and an exit zone on port 2 of one reader (reader type 1201 is the test's own row).
    /// </summary>
    async Task<(HttpClient sa, Guid library, int entrance, int entryZone, int exitAntenna)> Build()
    {
        var sa = await service.Client("sa", SaPassword);
        // Reader type 1201 with 4 ports is a fixed id, and ON CONFLICT lets each test insert it
        // again.
        await service.Scalar<object>("INSERT INTO acs_readers_types (id, name, ports_count) VALUES (1201, 'Skud reader', 4) ON CONFLICT DO NOTHING");
        var library = await service.NewLibrary("Skud library");
        // Value throws if no entrance id came back, which stops the test there.
        var entrance = (await Send(sa, HttpMethod.Post, "Entrance", new { name = "Main", libraryID = library })).Value;
        // Direction 1 marks an entry zone and 2 an exit zone.
        var entryZone = await Send(sa, HttpMethod.Post, "Zone", new { name = "Street", entranceID = entrance, directionTypeID = 1 });
        var exitZone = await Send(sa, HttpMethod.Post, "Zone", new { name = "Hall", entranceID = entrance, directionTypeID = 2 });
        var reader = await Send(sa, HttpMethod.Post, "Reader", new { name = "R1", ipAddress = "10.2.0.1", ipPort = 5084, readerTypeID = 1201, entranceID = entrance });
        // Each antenna ties one port of the reader to a zone: port 1 to the entry zone here, port
        // 2 to the exit zone below.
        await Send(sa, HttpMethod.Post, "Antenna", new { name = "In", readerPortNumber = 1, zoneID = entryZone, readerID = reader });
        var exitAntenna = await Send(sa, HttpMethod.Post, "Antenna", new { name = "Out", readerPortNumber = 2, zoneID = exitZone, readerID = reader });
        return (sa, library, entrance, entryZone.Value, exitAntenna.Value);
    }

    /// <summary>
    /// Passes on the entrance's reader: port 1 is an entry, port 2 an exit.
    /// </summary>
    Task Passes(int entrance, string values) => service.Scalar<object>(
        $"INSERT INTO acs_events_histories (event_date, rfid_code, client_name, reader_id, reader_port_number) SELECT v.d::timestamp, v.c, 'Client ' || v.c, r.id, v.p FROM (VALUES {values}) v(d, c, p) JOIN acs_readers r ON r.entrance_id = $1", entrance);

    /// <summary>
    /// An entrance with one antenna and one pass in a library of another owner.
    /// </summary>
    Task ForeignSystem() => service.Scalar<object>(@"INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp)
            SELECT '00000000-0000-0000-0000-00000000c012', 'Skud other', now(), 0, internal_id, false FROM owners LIMIT 1 ON CONFLICT DO NOTHING;
        INSERT INTO lib_libraries (id, name, date_created, tag_service_count, owner_id, ts) VALUES (gen_random_uuid(), 'Skud foreign', now(), 0, '00000000-0000-0000-0000-00000000c012', 0);
        WITH e AS (INSERT INTO acs_entrances (name, library_id) SELECT 'Foreign', id FROM lib_libraries WHERE owner_id = '00000000-0000-0000-0000-00000000c012' LIMIT 1 RETURNING id),
             z AS (INSERT INTO acs_zones (name, entrance_id, direction_type_id) SELECT 'FZ', id, 1 FROM e RETURNING id),
             r AS (INSERT INTO acs_readers (name, entrance_id, reader_type_id) SELECT 'FR', id, 1201 FROM e RETURNING id),
             a AS (INSERT INTO acs_reader_antennas (name, reader_port_number, zone_id, reader_id) SELECT 'FA', 1, z.id, r.id FROM z, r)
        INSERT INTO acs_events_histories (event_date, rfid_code, client_name, reader_id, reader_port_number) SELECT '2026-05-01 10:00', 'FOREIGN', 'x', id, 1 FROM r");

    /// <summary>
    /// Lists the direction types and the reader types.
    /// </summary>
    [Fact]
    public async Task Direction_And_Reader_Types_Are_Listed()
    {
        var (sa, _, _, _, _) = await Build();
        var directions = await Json(await sa.GetAsync("api/Skud/Types/Direction"));
        // Exactly two directions are listed, ids 1 and 2, in that order.
        Assert.Equal([(1, "Вход"), (2, "Выход")], directions.EnumerateArray().Select(d => (d.GetProperty("id").GetInt32(), d.GetProperty("name").GetString())));
        var readers = await Json(await sa.GetAsync("api/Skud/Types/Readers"));
        // Contains rather than Equal, since other reader types can be in the shared database.
        Assert.Contains(readers.EnumerateArray(), r => r.GetProperty("id").GetInt32() == 1201 && r.GetProperty("portsCount").GetInt32() == 4);
    }

    [Fact]
    public async Task A_System_Is_Built_Edited_And_Listed_For_A_Library_Or_All_Of_The_Owners()
    {
        var (sa, library, entrance, zone, _) = await Build();
        Assert.Equal(entrance, await Send(sa, HttpMethod.Put, "Entrance", new { id = entrance, name = "Main door", libraryID = library }));
        // A reader can be made without an IP address and given one later by a PUT.
        var idle = await Send(sa, HttpMethod.Post, "Reader", new { name = "Idle", readerTypeID = 1201, entranceID = entrance });
        Assert.Equal(idle, await Send(sa, HttpMethod.Put, "Reader", new { id = idle, name = "Idle", ipAddress = "10.2.0.9", readerTypeID = 1201, entranceID = entrance }));
        // An id with no row, such as -5, gets a 204 and so null.
        Assert.Null(await Send(sa, HttpMethod.Put, "Zone", new { id = -5, name = "None", entranceID = entrance, directionTypeID = 1 }));
        var other = await service.NewLibrary("Skud other library");
        // A second library of sa's owner gets its own entrance, to be found in the owner-wide
        // listing.
        await Send(sa, HttpMethod.Post, "Entrance", new { name = "Back", libraryID = other });
        await ForeignSystem();
        // max(id) takes the newest foreign entrance, since ForeignSystem adds one more each time
        // it runs on the shared database.
        var foreign = await service.Scalar<int>("SELECT max(id) FROM acs_entrances WHERE name = 'Foreign'");
        // Editing another owner's entrance, or moving it into sa's library, is refused.
        Assert.Null(await Send(sa, HttpMethod.Put, "Entrance", new { id = foreign, name = "Taken", libraryID = library }));
        var fz = await service.Scalar<int>("SELECT max(id) FROM acs_zones WHERE name = 'FZ'");
        var fr = await service.Scalar<int>("SELECT max(id) FROM acs_readers WHERE name = 'FR'");
        var fa = await service.Scalar<int>("SELECT max(id) FROM acs_reader_antennas WHERE name = 'FA'");
        // Their zone, reader and antenna cannot be edited into sa's entrance, zone or reader.
        Assert.Null(await Send(sa, HttpMethod.Put, "Zone", new { id = fz, name = "Taken", entranceID = entrance, directionTypeID = 1 }));
        Assert.Null(await Send(sa, HttpMethod.Put, "Reader", new { id = fr, name = "Taken", readerTypeID = 1201, entranceID = entrance }));
        Assert.Null(await Send(sa, HttpMethod.Put, "Antenna", new { id = fa, name = "Taken", readerPortNumber = 3, zoneID = zone, readerID = idle }));
        // Nor can new zones, readers or antennas be added under their entrance, zone or reader.
        Assert.Null(await Send(sa, HttpMethod.Post, "Zone", new { name = "Sent", entranceID = foreign, directionTypeID = 1 }));
        Assert.Null(await Send(sa, HttpMethod.Post, "Reader", new { name = "Sent", readerTypeID = 1201, entranceID = foreign }));
        Assert.Null(await Send(sa, HttpMethod.Post, "Antenna", new { name = "Sent", readerPortNumber = 3, zoneID = fz, readerID = fr }));

        // The library listing gives one row per antenna, plus one row for a reader with no
        // antenna.
        var rows = (await Json(await sa.GetAsync($"api/Skud?libraryID={library}"))).EnumerateArray().ToList();
        Assert.All(rows, r => Assert.Equal("Main door", r.GetProperty("entranceName").GetString()));
        // The idle reader has no antenna but still shows, with null zone and antenna names. Every
        // row's entrance name is the one set by the PUT above.
        Assert.Equal([("Street", "R1", "In"), ("Hall", "R1", "Out"), (null, "Idle", null)],
            rows.Select(r => (r.GetProperty("zoneName").GetString(), r.GetProperty("readerName").GetString(), r.GetProperty("antennaName").GetString())));
        // The exit antenna's row carries the exit direction's name, the reader type's name and
        // port 2.
        Assert.Equal(("Выход", "Skud reader", 2), (rows[1].GetProperty("directionTypeName").GetString(), rows[1].GetProperty("readerTypeName").GetString(), rows[1].GetProperty("readerPortNumber").GetInt32()));
        Assert.Equal((idle, "10.2.0.9"), (rows[2].GetProperty("readerID").GetInt32(), rows[2].GetProperty("ipAddress").GetString()));

        // Without libraryID the listing covers every library of sa's owner, so the second
        // library's entrance appears and the other owner's does not.
        var all = (await Json(await sa.GetAsync("api/Skud"))).EnumerateArray().Select(r => r.GetProperty("entranceName").GetString()).ToList();
        Assert.Contains("Back", all);
        Assert.DoesNotContain("Foreign", all);
    }

    [Fact]
    public async Task Entry_Passes_Are_Paired_With_The_Next_Exit_In_A_Period_Sorted_And_Paged()
    {
        var (sa, library, entrance, _, _) = await Build();
        // Port 1 passes are entries and port 2 passes exits. A enters at 10:00, B at 10:20, A
        // leaves at 11:30 and enters again at 12:00, B leaves the next day at 9:00, and C enters
        // on the third day.
        await Passes(entrance, "('2026-05-01 10:00', 'A', 1), ('2026-05-01 10:20', 'B', 1), ('2026-05-01 11:30', 'A', 2), ('2026-05-01 12:00', 'A', 1), ('2026-05-02 09:00', 'B', 2), ('2026-05-03 09:00', 'C', 1)");
        await ForeignSystem();

        var visits = await Json(await sa.GetAsync($"api/Skud/Events?libraryID={library}&dateStart=2026-05-01&dateEnd=2026-05-02"));
        // Each entry pairs with the next exit of the same code. A from 10:00 to 11:30 gives 90
        // minutes, B from 10:20 to 9:00 the next day gives 22 h 40 min, or 1360, and A's second
        // entry has no later exit, so null. C's entry falls after the period, and exits are not
        // rows of their own.
        Assert.Equal([("A", 90), ("B", 1360), ("A", null)], visits.EnumerateArray().Select(v => (v.GetProperty("rfidCode").GetString(),
            v.GetProperty("minutesBetween").ValueKind == JsonValueKind.Null ? (int?)null : v.GetProperty("minutesBetween").GetInt32())));
        // rowsCount is the 3 visits of the period. The second visit's exit time is B's exit, shown
        // with the entrance and library names.
        Assert.Equal((new DateTime(2026, 5, 2, 9, 0, 0), "Main", "Skud library", 3), (visits[1].GetProperty("dateOut").GetDateTime(),
            visits[1].GetProperty("entranceName").GetString(), visits[1].GetProperty("libraryName").GetString(), visits[1].GetProperty("rowsCount").GetInt32()));

        // Without a period all 4 entries count. rowsOnPage=2 with rowsOffset=1 gives the second
        // and third visits under sort 4, direction 1, with codes A and B.
        var page = await Json(await sa.GetAsync($"api/Skud/Events?libraryID={library}&sortID=4&sortDirection=1&rowsOnPage=2&rowsOffset=1"));
        Assert.Equal(["A", "B"], page.EnumerateArray().Select(v => v.GetProperty("rfidCode").GetString()));
        Assert.Equal(4, page[0].GetProperty("rowsCount").GetInt32());
        // The other owner's pass appears in no row of the owner-wide listing.
        Assert.DoesNotContain("FOREIGN", (await sa.GetStringAsync("api/Skud/Events")));
    }

    [Fact]
    public async Task Passes_Of_One_Entrance_Zone_Or_Antenna_Are_Listed_With_Zone_Direction_And_Antenna()
    {
        var (sa, _, entrance, entryZone, exitAntenna) = await Build();
        // Port 4 has no antenna, and so no zone.
        await Passes(entrance, "('2026-06-01 10:00', 'A', 1), ('2026-06-01 11:00', 'A', 2), ('2026-06-01 12:00', 'B', 1), ('2026-06-02 12:00', 'B', 4)");

        // Level 1 lists an entrance's passes: all four, the one on port 4 with a null zone id.
        var all = await Json(await sa.GetAsync($"api/Skud/Events/Advanced?level=1&levelID={entrance}"));
        Assert.Equal(4, all.GetArrayLength());
        Assert.Single(all.EnumerateArray(), e => e.GetProperty("zoneID").ValueKind == JsonValueKind.Null);
        // Level 2 lists a zone's passes. The entry zone has the two port-1 passes, both on the
        // first day, so rowsCount is 2, and a page of one under sort 2, direction 1 holds B's pass
        // with the entry direction, zone and antenna names.
        var zone = await Json(await sa.GetAsync($"api/Skud/Events/Advanced?level=2&levelID={entryZone}&dateEnd=2026-06-01&sortID=2&sortDirection=1&rowsOnPage=1"));
        Assert.Equal(("B", "Вход", "Street", "In", 2), (zone[0].GetProperty("rfidCode").GetString(), zone[0].GetProperty("directionTypeName").GetString(),
            zone[0].GetProperty("zoneName").GetString(), zone[0].GetProperty("antennaName").GetString(), zone[0].GetProperty("rowsCount").GetInt32()));
        // Level 3 lists an antenna's passes. The exit antenna has only A's 11:00 pass, with
        // direction 2 and the client name that Passes builds from the code.
        var antenna = await Json(await sa.GetAsync($"api/Skud/Events/Advanced?level=3&levelID={exitAntenna}"));
        Assert.Equal([(2, "Client A")], antenna.EnumerateArray().Select(e => (e.GetProperty("directionTypeID").GetInt32(), e.GetProperty("clientName").GetString())));
        // Level 4 matches nothing and gives an empty array, not an error.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/Skud/Events/Advanced?level=4&levelID={entrance}"))).GetArrayLength());
    }
}
