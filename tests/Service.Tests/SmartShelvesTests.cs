/*
 * Integration tests for the smart-shelf endpoints under api/SmartShelves. They cover listing and
 * editing shelves, a shelf's books, dashboard counts, returns, statistics with an Excel export,
 * and event monitoring. Each test first calls Shelves, which seeds the shared lookup rows and then
 * builds a fresh library holding its own stations and book-state rows. Tests then add history rows
 * through Events and read every answer through the fixture's Json helper. Every station and book
 * hangs off a library made for that test, so rows left by other tests in the shared database never
 * change these counts.
 */
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// The collection attribute gives this class the shared ServiceFixture; xUnit does not run tests of
/// one collection in parallel.
/// </summary>
[Collection("service")]
public class SmartShelvesTests(ServiceFixture service)
{
    /// <summary>
    /// A library of sa's owner with two smart shelves and a self-service station, three books the
    /// first shelf reports and one the second does; types, events, book states and events are the
    /// test's own rows (the devices' own API writes them in service).
    /// </summary>
    async Task<(HttpClient sa, Guid library, Guid shelf, Guid other)> Shelves()
    {
        var sa = await service.Client("sa", SaPassword);
        // Lookup rows have fixed ids and the database outlives each test, so ON CONFLICT DO
        // NOTHING lets every test re-run this seeding. Station type 3 marks smart shelves; the
        // kiosk's type 1 lets the tests check that other stations are left out.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (1, 'Self-service'), (3, 'Smart shelf') ON CONFLICT DO NOTHING;
            INSERT INTO mon_event_types (id, name) VALUES (11, 'Operations'), (12, 'Errors') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (5, 'Issued', 11, 1), (6, 'Returned', 11, 1), (211, 'Printer jam', 12, 1) ON CONFLICT DO NOTHING");
        // Station ids are made here rather than by the database so they can be bound as parameters
        // and returned to the tests.
        var (library, shelf, other) = (await service.NewLibrary(), Guid.NewGuid(), Guid.NewGuid());
        // The parameters bind in order as $1 shelf, $2 other, $3 library. The kiosk's random id is
        // never used; it exists only so the listings can be shown to omit it.
        await service.Scalar<object>(@"INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id) VALUES
                ($1, now(), 'Shelf A', 3, 'SMS-1', $3), ($2, now(), 'Shelf B', 3, 'SMS-2', $3), (gen_random_uuid(), now(), 'Kiosk', 1, 'SMS-3', $3)", shelf, other, library);
        await service.Scalar<object>(@"INSERT INTO lib_books (date_created, book_code, book_name, authors_name, is_book, library_id, is_special) VALUES
                (now(), 'SMB1', 'Anna Karenina', 'Tolstoy', 1, $1, false), (now(), 'SMB2', 'War and Peace', 'Tolstoy', 1, $1, false),
                (now(), 'SMB3', 'Dead Souls', 'Gogol', 1, $1, false)", library);
        // Joining the VALUES list to lib_books by code within this library turns codes into book
        // ids. Shelf gets three books: online, offline and online, with 2, 3 and 4 takes. Other
        // gets one book of unknown (null) state with 6 takes.
        await service.Scalar<object>(@"INSERT INTO mon_book_shelves_stats (date_created, station_id, book_id, is_online, count_takes)
            SELECT now(), v.station, b.id, v.online, v.takes
            FROM (VALUES ($1, 'SMB1', true, 2), ($1, 'SMB2', false, 3), ($1, 'SMB3', true, 4), ($2, 'SMB3', null, 6)) v(station, code, online, takes)
            JOIN lib_books b ON b.book_code = v.code AND b.library_id = $3", shelf, other, library);
        return (sa, library, shelf, other);
    }

    /// <summary>
    /// The caller's text is spliced in as the VALUES list while the station is bound as $1, so
    /// every tuple must write $1 for its station.
    /// </summary>
    Task Events(Guid station, string values) => service.Scalar<object>(
        $"INSERT INTO mon_stations_event_histories (station_id, date_event, event_id, message, count, user_code) VALUES {values}", station);

    /// <summary>
    /// Takes one string member from each element of a JSON array; GetProperty throws if an element
    /// lacks it.
    /// </summary>
    static IEnumerable<string> Names(JsonElement rows, string member) => rows.EnumerateArray().Select(r => r.GetProperty(member).GetString());

    [Fact]
    public async Task Smart_Shelves_Are_Listed_Without_Other_Stations_And_Edited()
    {
        var (sa, library, _, other) = await Shelves();
        var branch = await service.NewLibrary("Branch");
        // Renames Shelf B and moves it to the Branch library; the endpoint answers true.
        Assert.True(await (await sa.PutAsJsonAsync("api/SmartShelves", new { id = other, name = "Shelf B2", libraryID = branch })).Content.ReadFromJsonAsync<bool>());

        var shelves = await Json(await sa.GetAsync($"api/SmartShelves?libraryID={library}"));
        // Only Shelf A is left: Shelf B has moved away and the kiosk is not a smart shelf.
        Assert.Equal(["Shelf A"], Names(shelves, "name"));
        Assert.Equal((3, "SMS-1"), (shelves[0].GetProperty("stationTypeID").GetInt32(), shelves[0].GetProperty("sn").GetString()));
        // The moved shelf now lists under Branch, with Branch's name joined in as libraryName.
        var moved = Assert.Single((await Json(await sa.GetAsync($"api/SmartShelves?libraryID={branch}"))).EnumerateArray());
        Assert.Equal(("Shelf B2", "Branch"), (moved.GetProperty("name").GetString(), moved.GetProperty("libraryName").GetString()));

        // Without libraryID the listing spans libraries, so the moved shelf appears, but it still
        // holds no kiosk.
        var all = await Json(await sa.GetAsync("api/SmartShelves"));
        Assert.Contains("Shelf B2", Names(all, "name"));
        Assert.DoesNotContain("Kiosk", Names(all, "name"));
    }

    [Fact]
    public async Task Books_Of_A_Shelf_Are_Searched_And_Paged_With_Their_State()
    {
        var (sa, _, shelf, _) = await Shelves();
        var books = await Json(await sa.GetAsync($"api/SmartShelves/Books?stationID={shelf}"));
        // Books come ordered by name, so books[2] is SMB2, the offline book with 3 takes.
        Assert.Equal(["Anna Karenina", "Dead Souls", "War and Peace"], Names(books, "bookName"));
        Assert.Equal(("SMB2", "Tolstoy", false, 3), (books[2].GetProperty("bookCode").GetString(), books[2].GetProperty("authorsName").GetString(),
            books[2].GetProperty("isOnline").GetBoolean(), books[2].GetProperty("countTakes").GetInt32()));

        // The lowercase "smb" matches the codes SMB1 to SMB3, so search ignores case. rowsCount
        // gives the total of 3 before paging, and offset 1 with one row per page yields the second
        // name, Dead Souls.
        var page = await Json(await sa.GetAsync($"api/SmartShelves/Books?stationID={shelf}&searchString=smb&rowsOnPage=1&rowsOffset=1"));
        Assert.Equal((3, "Dead Souls"), (page[0].GetProperty("rowsCount").GetInt32(), Assert.Single(Names(page, "bookName"))));
        // Search also matches the book name: "peace" finds only War and Peace.
        Assert.Equal(["War and Peace"], Names(await Json(await sa.GetAsync($"api/SmartShelves/Books?stationID={shelf}&searchString=peace")), "bookName"));
    }

    [Fact]
    public async Task Dashboard_Counts_Books_On_And_Off_The_Shelf_And_Takes()
    {
        var (sa, _, shelf, other) = await Shelves();
        var row = Assert.Single((await Json(await sa.GetAsync($"api/SmartShelves/Dashboard?stationID={shelf}"))).EnumerateArray());
        // Worked from the seeded rows: 3 books, 2 online (SMB1, SMB3), 1 offline (SMB2), and 2 + 3
        // + 4 = 9 takes.
        Assert.Equal((3, 2, 1, 9), (row.GetProperty("booksCount").GetInt32(), row.GetProperty("booksOnlineCount").GetInt32(),
            row.GetProperty("booksOfflineCount").GetInt32(), row.GetProperty("countTakes").GetInt32()));

        // A book of unknown state is neither on nor off the shelf; a shelf without books still answers one row.
        row = (await Json(await sa.GetAsync($"api/SmartShelves/Dashboard?stationID={other}")))[0];
        Assert.Equal((1, 0, 0, 6), (row.GetProperty("booksCount").GetInt32(), row.GetProperty("booksOnlineCount").GetInt32(),
            row.GetProperty("booksOfflineCount").GetInt32(), row.GetProperty("countTakes").GetInt32()));
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SmartShelves/Dashboard?stationID={Guid.NewGuid()}")))[0].GetProperty("booksCount").GetInt32());
    }

    [Fact]
    public async Task Returns_Of_The_Period_Are_Searched_And_Paged_Newest_First()
    {
        var (sa, library, shelf, other) = await Shelves();
        // Event 6 is a return and event 5 an issue. The returns in the queried period are Anna
        // Karenina, War and Peace and Dead Souls (count 2, late on the end day). The issue and the
        // Anna Karenina return on the following day fall outside the answer.
        await Events(shelf, @"($1, '2026-12-01 10:00', 6, 'Anna Karenina', 1, 'SMR1'), ($1, '2026-12-02 10:00', 6, 'War and Peace', 1, 'SMR2'),
            ($1, '2026-12-02 11:00', 5, 'War and Peace', 1, 'SMR2'), ($1, '2026-12-03 23:00', 6, 'Dead Souls', 2, 'SMR1'), ($1, '2026-12-04 10:00', 6, 'Anna Karenina', 1, 'SMR1')");
        // A return on the other shelf, which must not show up among this shelf's returns.
        await Events(other, "($1, '2026-12-02 12:00', 6, 'Anna Karenina', 1, 'SMR1')");

        // The Dead Souls return late on the end day is included, so dateEnd covers that whole day.
        var returns = await Json(await sa.GetAsync($"api/SmartShelves/Returns?stationID={shelf}&dateStart=2026-12-01&dateEnd=2026-12-03"));
        Assert.Equal(["Dead Souls", "War and Peace", "Anna Karenina"], Names(returns, "message"));
        // The newest row is the Dead Souls return by SMR1 with count 2, and rowsCount is the total
        // of 3.
        Assert.Equal(("SMR1", 2, 3), (returns[0].GetProperty("userCode").GetString(), returns[0].GetProperty("count").GetInt32(), returns[0].GetProperty("rowsCount").GetInt32()));

        // With no dateStart, "smr1" matches the user code. Up to dateEnd only two SMR1 returns
        // remain, so rowsCount is 2; newest first with offset 1 leaves Anna Karenina.
        var page = await Json(await sa.GetAsync($"api/SmartShelves/Returns?stationID={shelf}&dateEnd=2026-12-03&searchString=smr1&rowsOnPage=1&rowsOffset=1"));
        Assert.Equal((2, "Anna Karenina"), (page[0].GetProperty("rowsCount").GetInt32(), Assert.Single(Names(page, "message"))));

        // Once the library is another owner's, sa reaches none of the shelf's returns, books or counts.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'Shelves other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $1", library);
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SmartShelves/Returns?stationID={shelf}"))).GetArrayLength());
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SmartShelves/Books?stationID={shelf}"))).GetArrayLength());
        // The dashboard still answers its single row, now counting zero books.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SmartShelves/Dashboard?stationID={shelf}")))[0].GetProperty("booksCount").GetInt32());
    }

    [Fact]
    public async Task Statistics_Count_The_Shelf_Events_And_Export()
    {
        var (sa, _, shelf, _) = await Shelves();
        // One return with count 2 and one issue fall inside the period; the return with count 5
        // falls outside it.
        await Events(shelf, @"($1, '2026-12-01 10:00', 6, 'Anna Karenina', 2, 'SMR1'), ($1, '2026-12-02 10:00', 5, 'War and Peace', 1, 'SMR2'), ($1, '2026-12-09 10:00', 6, 'Outside', 5, 'SMR1')");
        var period = $"stationID={shelf}&dateStart=2026-12-01&dateEnd=2026-12-02";

        var stats = (await Json(await sa.GetAsync($"api/SmartShelves/Stats?{period}")))[0];
        // bookReturnCount is 2 from a single return row, so it sums the count column rather than
        // counting rows. The daily average is 2 returns over the 2-day period, which gives 1.0.
        Assert.Equal((2, 1, 1.0), (stats.GetProperty("bookReturnCount").GetInt32(), stats.GetProperty("bookBorrowCount").GetInt32(), stats.GetProperty("avgBookReturnCountDay").GetDouble()));

        // The export takes the same query string, and ClosedXML reads the workbook straight from
        // the response stream.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/SmartShelves/Stats/Excel?{period}")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("Статистика умной полки");
        // Column 7 holds the return count: header in row 1, value in row 2.
        Assert.Equal(("Возвратов на полку", 2.0), (sheet.Cell(1, 7).GetString(), sheet.Cell(2, 7).GetDouble()));
    }

    [Fact]
    public async Task Monitoring_Filters_Sorts_And_Pages_The_Shelf_Events()
    {
        var (sa, _, shelf, _) = await Shelves();
        // Two events of 211 (type 12, Errors) and one return (Operations).
        await Events(shelf, @"($1, '2026-12-01 10:00', 211, 'Jammed', 1, null), ($1, '2026-12-02 10:00', 211, 'Door open', 4, null), ($1, '2026-12-02 11:00', 6, 'Book', 1, 'SMR1')");

        // filterID 12 is the Errors event type id seeded above, so both error rows match and
        // rowsCount is 2. With this sort and one row per page, Door open comes first.
        var page = await Json(await sa.GetAsync($"api/SmartShelves/Monitoring?stationID={shelf}&filterID=12&sortID=9&sortDirection=1&rowsOnPage=1"));
        var row = Assert.Single(page.EnumerateArray());
        Assert.Equal(("Door open", "Errors", 2), (row.GetProperty("message").GetString(), row.GetProperty("eventTypeName").GetString(), row.GetProperty("rowsCount").GetInt32()));
    }
}
