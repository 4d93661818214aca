/*
 * Integration tests for api/Stations. They cover station types, listing and editing with owner
 * checks, session and operation statistics with an Excel export, the operation history, banners
 * and their stations, and event monitoring with alive pings. Stations seeds the lookup rows once
 * for all tests, then builds a new library holding Hall (type 1) and Reading room (type 2). Events
 * inserts history rows with explicit ids taken from NextId, so an end event can point at its start
 * through pair_id. ToOtherOwner moves a library to a new owner so a test can check that sa then
 * loses access to its stations.
 */
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// Shares the ServiceFixture of the "service" collection, whose tests xUnit does not run in
/// parallel.
/// </summary>
[Collection("service")]
public class StationsTests(ServiceFixture service)
{
    /// <summary>
    /// A library of sa's owner with two stations; the station types and events are the test's own
    /// rows (the stations' own API writes them in service).
    /// </summary>
    async Task<(HttpClient sa, Guid library, Guid first, Guid second)> Stations()
    {
        // The ids are fixed and the database is shared, so ON CONFLICT DO NOTHING keeps this
        // seeding repeatable. Events 1 to 10 are operations of type 11, and 211 is an error of
        // type 12.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (1, 'Self-service'), (2, 'Smart shelf') ON CONFLICT DO NOTHING;
            INSERT INTO mon_event_types (id, name) VALUES (11, 'Operations'), (12, 'Errors') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (1, 'Session start', 11, 1), (2, 'Session end', 11, 1),
                (3, 'Signed in', 11, 1), (4, 'Refused', 11, 1), (5, 'Issued', 11, 1), (6, 'Returned', 11, 1), (7, 'Renewed', 11, 1),
                (8, 'Printed', 11, 1), (9, 'Rated', 11, 1), (10, 'Put', 11, 1), (211, 'Printer jam', 12, 1) ON CONFLICT DO NOTHING");
        var (library, first, second) = (await service.NewLibrary(), Guid.NewGuid(), Guid.NewGuid());
        // The parameters bind in order as $1 first, $2 second, $3 library.
        await service.Scalar<object>("INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id) VALUES ($1, now(), 'Hall', 1, 'SN-1', $3), ($2, now(), 'Reading room', 2, 'SN-2', $3)", first, second, library);
        return (await service.Client("sa", SaPassword), library, first, second);
    }

    /// <summary>
    /// Unlike the other test classes, each tuple here carries its own id and pair_id; only the
    /// station is bound, as $1.
    /// </summary>
    Task Events(Guid station, string values) => service.Scalar<object>(
        $"INSERT INTO mon_stations_event_histories (id, station_id, date_event, event_id, message, count, user_code, pair_id) VALUES {values}", station);

    /// <summary>
    /// Gives the library, with its stations, to a new owner (other owners' rows come from no API).
    /// </summary>
    Task ToOtherOwner(Guid library) => service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'Stations other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
        UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $1", library);

    /// <summary>
    /// Interlocked.Increment hands out a distinct id to every caller, even across threads, starting
    /// from 1001. The ids must be known in advance because pair_id rows refer to them.
    /// </summary>
    static int NextId => Interlocked.Increment(ref nextId);
    static int nextId = 1000;

    [Fact]
    public async Task Stations_Are_Listed_With_Types_And_Edited()
    {
        var (sa, library, first, second) = await Stations();
        Assert.Contains((await Json(await sa.GetAsync("api/Stations/Types"))).EnumerateArray(), t => t.GetProperty("name").GetString() == "Smart shelf");

        var other = await service.NewLibrary("Branch");
        // Renames Reading room and moves it to Branch; the endpoint answers true.
        Assert.True(await (await sa.PutAsJsonAsync("api/Stations", new { id = second, name = "Reading room 2", libraryID = other })).Content.ReadFromJsonAsync<bool>());

        // Only Hall remains in the first library, with its type's name joined in as
        // stationTypeName.
        var hall = Assert.Single((await Json(await sa.GetAsync($"api/Stations?libraryID={library}"))).EnumerateArray());
        Assert.Equal(("Hall", "SN-1", "Self-service"), (hall.GetProperty("name").GetString(), hall.GetProperty("sn").GetString(), hall.GetProperty("stationTypeName").GetString()));
        var moved = Assert.Single((await Json(await sa.GetAsync($"api/Stations?libraryID={other}"))).EnumerateArray());
        Assert.Equal(("Reading room 2", "Branch"), (moved.GetProperty("name").GetString(), moved.GetProperty("libraryName").GetString()));

        // Once Branch is another owner's, its station is not renamed and none of sa's moves there.
        await ToOtherOwner(other);
        // Tries to rename Reading room and move it back into sa's library.
        await sa.PutAsJsonAsync("api/Stations", new { id = second, name = "Taken", libraryID = library });
        // Tries to move Hall into the now foreign Branch library.
        await sa.PutAsJsonAsync("api/Stations", new { id = first, name = "Hall", libraryID = other });
        // Read straight from the database, since the listing no longer shows Branch's station to
        // sa.
        Assert.Equal("Reading room 2", await service.Scalar<string>("SELECT name FROM mon_stations WHERE id = $1", second));
        // Hall is still the first library's only station: it did not leave, and Reading room did
        // not return.
        Assert.Single((await Json(await sa.GetAsync($"api/Stations?libraryID={library}"))).EnumerateArray());
    }

    [Fact]
    public async Task Station_Statistics_Count_The_Operations_Of_The_Period_And_Export()
    {
        var (sa, library, station, _) = await Stations();
        // Both start ids are drawn first so the matching end rows can name them in pair_id.
        int start1 = NextId, start2 = NextId;
        // Session R1 runs from 10:00 to 10:02 (120 s) with a sign-in, an issue of count 2 and a
        // print. Session R2 runs from 11:00 to 11:04 (240 s) with a refusal and a return of count
        // 1. The last issue falls outside the period.
        await Events(station, $@"({start1}, $1, '2026-12-01 10:00', 1, null, null, 'R1', null), ({NextId}, $1, '2026-12-01 10:02', 2, null, null, 'R1', {start1}),
            ({NextId}, $1, '2026-12-01 10:00', 3, null, null, 'R1', null), ({NextId}, $1, '2026-12-01 10:01', 5, 'Anna Karenina', 2, 'R1', null),
            ({NextId}, $1, '2026-12-01 10:01', 8, null, null, 'R1', null), ({start2}, $1, '2026-12-02 11:00', 1, null, null, 'R2', null),
            ({NextId}, $1, '2026-12-02 11:04', 2, null, null, 'R2', {start2}), ({NextId}, $1, '2026-12-02 11:00', 4, null, null, 'R2', null),
            ({NextId}, $1, '2026-12-02 11:01', 6, 'War and Peace', 1, 'R2', null), ({NextId}, $1, '2026-12-05 11:01', 5, 'Outside', 9, 'R3', null)");
        var period = $"stationID={station}&dateStart=2026-12-01&dateEnd=2026-12-02";

        var stats = (await Json(await sa.GetAsync($"api/Stations/Stats?{period}")))[0];
        // (120 + 240) / 2 = 180 seconds.
        Assert.Equal(180, stats.GetProperty("avgSessionDurationSec").GetDouble());
        // Two session starts give sessionCount 2, the single sign-in gives readersCount 1, and the
        // single refusal gives readerDeclineCount 1.
        Assert.Equal((2, 1, 1, 2), (stats.GetProperty("sessionCount").GetInt32(), stats.GetProperty("readersCount").GetInt32(),
            stats.GetProperty("readerDeclineCount").GetInt32(), stats.GetProperty("readerAccountCount").GetInt32()));
        // Borrows sum the issue's count of 2; returns and prints count 1 each.
        Assert.Equal((2, 1, 1), (stats.GetProperty("bookBorrowCount").GetInt32(), stats.GetProperty("bookReturnCount").GetInt32(), stats.GetProperty("printCount").GetInt32()));
        // Worked: 2 borrows over 2 days gives 1.0, 1 print in 2 sessions gives 50, and 1 sign-in
        // against 1 refusal gives 50.
        Assert.Equal((1.0, 50.0, 50.0), (stats.GetProperty("avgBookBorrowCountDay").GetDouble(), stats.GetProperty("printCountBySessionPercent").GetDouble(),
            stats.GetProperty("loginSuccessPercent").GetDouble()));

        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Stations/Stats/Excel?{period}")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("Статистика станции");
        // Column 1 holds the average session length and column 6 the issued books, with headers in
        // row 1 and values in row 2.
        Assert.Equal(("Средняя длительность сессии (сек)", 180.0), (sheet.Cell(1, 1).GetString(), sheet.Cell(2, 1).GetDouble()));
        Assert.Equal(("Выдано книг", 2.0), (sheet.Cell(1, 6).GetString(), sheet.Cell(2, 6).GetDouble()));

        // Another owner's station counts nothing for sa, on screen or in the workbook.
        await ToOtherOwner(library);
        // The export is fetched again after the transfer, so both the JSON answer and the workbook
        // are checked for the foreign station.
        using var foreign = new XLWorkbook(await (await sa.GetAsync($"api/Stations/Stats/Excel?{period}")).Content.ReadAsStreamAsync());
        Assert.Equal((0, 0.0), ((await Json(await sa.GetAsync($"api/Stations/Stats?{period}")))[0].GetProperty("sessionCount").GetInt32(),
            foreign.Worksheet("Статистика станции").Cell(2, 6).GetDouble()));
    }

    [Fact]
    public async Task Operation_History_Is_Searched_Sorted_Paged_And_Exported()
    {
        var (sa, library, first, second) = await Stations();
        // Hall gets two Anna Karenina events on the first two days and a Dead Souls issue on the
        // third. Reading room gets one Anna Karenina issue on the second day.
        await Events(first, $"({NextId}, $1, '2026-12-01 10:00', 5, 'Anna Karenina', 1, 'R1', null), ({NextId}, $1, '2026-12-02 10:00', 6, 'Anna Karenina', 1, 'R1', null), ({NextId}, $1, '2026-12-03 10:00', 5, 'Dead Souls', 1, 'R2', null)");
        await Events(second, $"({NextId}, $1, '2026-12-02 12:00', 5, 'Anna Karenina', 1, 'R3', null)");

        // The library filter spans both stations. "karenina" matches messages regardless of case,
        // and the dates drop the third day's row, leaving 3 matches. With this sort, offset 1 and
        // two rows per page give the last two, both Hall's.
        var page = await Json(await sa.GetAsync($"api/Stations/History?libraryID={library}&dateStart=2026-12-01&dateEnd=2026-12-02&searchString=karenina&sortID=4&sortDirection=1&rowsOnPage=2&rowsOffset=1"));
        Assert.Equal(3, page[0].GetProperty("rowsCount").GetInt32());
        Assert.Equal([("Returned", "Hall"), ("Issued", "Hall")], page.EnumerateArray().Select(h => (h.GetProperty("eventName").GetString(), h.GetProperty("stationName").GetString())));

        // The export carries no dates, so all three Karenina rows match. It still writes them all
        // despite rowsOnPage=1: header plus 3 rows gives a last used row of 4.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Stations/History/Excel?libraryID={library}&searchString=karenina&sortID=4&sortDirection=1&rowsOnPage=1")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("История операций станций");
        Assert.Equal(["Станция", "Дата и время", "Событие", "Код читателя", "Сообщение", "Количество"], Enumerable.Range(1, 6).Select(c => sheet.Cell(1, c).GetString()));
        Assert.Equal(4, sheet.LastRowUsed().RowNumber());
        // The first data row is Reading room's R3 event, the same row the paged call skipped.
        Assert.Equal(("Reading room", "R3"), (sheet.Cell(2, 1).GetString(), sheet.Cell(2, 4).GetString()));
    }

    [Fact]
    public async Task Banners_Are_Added_Edited_And_Deleted()
    {
        var (sa, _, _, _) = await Stations();
        // Creating a banner answers its new id.
        var id = await (await sa.PostAsJsonAsync("api/Stations/Banners", new { name = "Winter reading", periodFrom = "2026-12-01T00:00:00", interval = 15, image = new byte[] { 1, 2 }, isEnabled = true })).Content.ReadFromJsonAsync<int?>();
        // A minimal banner, created only to be deleted.
        var gone = await (await sa.PostAsJsonAsync("api/Stations/Banners", new { name = "Autumn", interval = 5 })).Content.ReadFromJsonAsync<int?>();

        // The update answers the id it changed.
        Assert.Equal(id, await (await sa.PutAsJsonAsync("api/Stations/Banners", new { id, name = "Winter reading 2026", periodFrom = "2026-12-01T00:00:00", interval = 20, image = new byte[] { 3 }, isEnabled = false })).Content.ReadFromJsonAsync<int?>());
        // HttpClient.DeleteAsync cannot send a body, so the request is built by hand to carry the
        // id as JSON. The delete answers the removed id.
        var delete = new HttpRequestMessage(HttpMethod.Delete, "api/Stations/Banners") { Content = JsonContent.Create(new { id = gone }) };
        Assert.Equal(gone, await (await sa.SendAsync(delete)).Content.ReadFromJsonAsync<int?>());

        var banners = (await Json(await sa.GetAsync("api/Stations/Banners"))).EnumerateArray().ToList();
        Assert.DoesNotContain(banners, b => b.GetProperty("id").GetInt32() == gone);
        var banner = Assert.Single(banners, b => b.GetProperty("id").GetInt32() == id);
        // The update's name, interval and disabled flag are stored, and loginName records sa as
        // the caller.
        Assert.Equal(("Winter reading 2026", 20, false, "sa"), (banner.GetProperty("name").GetString(), banner.GetProperty("interval").GetInt32(),
            banner.GetProperty("isEnabled").GetBoolean(), banner.GetProperty("loginName").GetString()));
        // The image comes back base64-encoded and decodes to the replaced single byte.
        Assert.Equal([3], banner.GetProperty("image").GetBytesFromBase64());
    }

    [Fact]
    public async Task Banners_Are_Shown_On_Chosen_Stations()
    {
        var (sa, _, first, second) = await Stations();
        var banner = await (await sa.PostAsJsonAsync("api/Stations/Banners", new { name = "Shown", interval = 10, isEnabled = true })).Content.ReadFromJsonAsync<int?>();

        // Reading room is posted twice, and every call answers true, so a repeated assignment is
        // accepted.
        foreach (var station in new[] { first, second, second })
            Assert.True(await (await sa.PostAsync($"api/Stations/Banners/Station?bannerID={banner}&stationID={station}", null)).Content.ReadFromJsonAsync<bool>());
        // Unassigns Hall, leaving only Reading room.
        await sa.DeleteAsync($"api/Stations/Banners/Station?bannerID={banner}&stationID={first}");

        var stations = await Json(await sa.GetAsync($"api/Stations/Banners/Stations?bannerID={banner}"));
        // Reading room is listed once, despite being assigned twice.
        Assert.Equal("Reading room", Assert.Single(stations.EnumerateArray()).GetProperty("stationName").GetString());
    }

    [Fact]
    public async Task Monitoring_Filters_Events_And_Lists_Alive_Pings_Of_A_Day()
    {
        var (sa, library, first, second) = await Stations();
        // Two error events (type 12) and one issue on Hall.
        await Events(first, $"({NextId}, $1, '2026-12-01 10:00', 211, 'Paper out', 1, null, null), ({NextId}, $1, '2026-12-02 10:00', 211, 'Jammed', 3, null, null), ({NextId}, $1, '2026-12-02 11:00', 5, 'Book', 1, 'R1', null)");
        // Hall pings twice on the second day and once on the third; Reading room pings once on the
        // second day.
        await service.Scalar<object>("INSERT INTO mon_stations_monitorings (date_created, station_id) VALUES ('2026-12-02 09:00', $1), ('2026-12-02 10:00', $1), ('2026-12-02 10:30', $2), ('2026-12-03 09:00', $1)", first, second);

        // Filter 12 keeps the two error rows, so rowsCount is 2. With this sort and one row per
        // page, Jammed comes first.
        var page = await Json(await sa.GetAsync($"api/Stations/Monitoring?stationID={first}&filterID=12&sortID=9&sortDirection=1&rowsOnPage=1"));
        var row = Assert.Single(page.EnumerateArray());
        Assert.Equal(("Jammed", "Errors", 2), (row.GetProperty("message").GetString(), row.GetProperty("eventTypeName").GetString(), row.GetProperty("rowsCount").GetInt32()));
        // Without a filter, "paper" matches only the Paper out message, regardless of case.
        Assert.Equal(1, (await Json(await sa.GetAsync($"api/Stations/Monitoring?stationID={first}&searchString=paper"))).GetArrayLength());

        // Only Hall's two pings of that day count; its ping on the next day is left out.
        Assert.Equal(2, (await Json(await sa.GetAsync($"api/Stations/Monitoring/Alive?stationID={first}&date=2026-12-02"))).GetArrayLength());
        // Without stationID, pings from every station on that day are listed, Reading room's among
        // them.
        var day = await Json(await sa.GetAsync("api/Stations/Monitoring/Alive?date=2026-12-02"));
        Assert.Contains(day.EnumerateArray(), p => p.GetProperty("stationName").GetString() == "Reading room");

        await ToOtherOwner(library);
        // After the transfer, sa sees no monitoring rows for Hall.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/Stations/Monitoring?stationID={first}"))).GetArrayLength());
    }
}
