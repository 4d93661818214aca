/*
 * Checks the vending routes: the station list, the books inside a vending, orders and their books,
 * history, statistics and monitoring, and administrator cards. Every test starts from Vendings(),
 * which seeds lookup rows and a fresh library with two vendings and a locker in SQL. The test then
 * acts through sa's client and, where a device would, through the devices' API via Put. Results
 * are read back as JSON or, for exports, as ClosedXML workbooks whose sheet name, header count and
 * cells are checked. Moving a library, or creating stations under a new owner row, shows what sa
 * stops seeing.
 */
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class VendingsTests(ServiceFixture service)
{
    /// <summary>
    /// A library of sa's owner with vendings One and Two, a locker, and an administrator card; the type
    /// and state rows are the test's own (the devices' API and the installation write them in service).
    /// </summary>
    async Task<(HttpClient sa, Guid library, Guid one, Guid two, Guid locker, int card)> Vendings()
    {
        var sa = await service.Client("sa", SaPassword);
        // ON CONFLICT DO NOTHING lets every test rerun this seeding on the shared database; type 7
        // is used for vendings and 4 for the locker, which the vending routes leave out.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (4, 'Safekeeper'), (7, 'Vending') ON CONFLICT DO NOTHING;
            INSERT INTO sk_safekeeper_types (id, name) VALUES (701, 'VN vending') ON CONFLICT DO NOTHING;
            INSERT INTO sk_order_states (id, name) VALUES (1, 'New') ON CONFLICT DO NOTHING");
        var (library, one, two, locker) = (await service.NewLibrary("VN library"), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        // Each station gets a monitoring row and a safekeeper row with the same id, 8 cells and
        // type 701.
        foreach (var (id, name, type) in new[] { (one, "Vending One", 7), (two, "Vending Two", 7), (locker, "VN locker", 4) })
        {
            // uuid::text gives the same lowercase hyphenated form as Guid's default ToString, so
            // the sn built in Put matches this one.
            await service.Scalar<object>("INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id) VALUES ($1, now(), $2, $3, 'VN-' || $1::text, $4)", id, name, type, library);
            await service.Scalar<object>("INSERT INTO sk_safekeepers (id, date_created, cells_count, is_deleted, safe_keeper_type_id, cell_shift, is_new_keeper, storage_time) VALUES ($1, now(), 8, false, 701, 0, false, 0)", id);
        }
        // The card takes sa's owner from the sa login row, and its id is what the devices' API
        // takes as masterID.
        var card = await service.Scalar<int>("INSERT INTO sk_masters_rfids (date_created, rfid, last_name, first_name, is_deleted, owner_id) SELECT now(), 'VN-M1', 'Petrova', 'Olga', false, owner_id FROM auth_logins WHERE login = 'sa' RETURNING id");
        return (sa, library, one, two, locker, card);
    }

    /// <summary>
    /// A book put into the vending's cell by the card, through the devices' API; returns its record.
    /// </summary>
    async Task<int> Put(Guid vending, int cell, string code, int card) =>
        await (await service.CreateClient().PostAsJsonAsync("api.svc/it/VendingPutBook", new { sn = $"VN-{vending}", cellNo = cell, bookCode = code, bookName = "Book " + code, masterID = card })).Content.ReadFromJsonAsync<int>();

    [Fact]
    public async Task Vendings_Are_Listed_Without_Lockers_And_Edited()
    {
        var (sa, library, _, two, _, _) = await Vendings();
        var branch = await service.NewLibrary("VN branch");
        // One PUT renames Two and moves it to the other library.
        Assert.True(await (await sa.PutAsJsonAsync("api/Vendings", new { id = two, name = "Vending Two B", libraryID = branch })).Content.ReadFromJsonAsync<bool>());

        // The first library now lists only One: the locker in it is left out. Type name and cell
        // count come from the safekeeper row.
        var one = Assert.Single((await Json(await sa.GetAsync($"api/Vendings?libraryID={library}"))).EnumerateArray());
        Assert.Equal(("Vending One", "VN vending", 8), (one.GetProperty("name").GetString(), one.GetProperty("safeKeeperTypeName").GetString(), one.GetProperty("cellsCount").GetInt32()));
        var moved = Assert.Single((await Json(await sa.GetAsync($"api/Vendings?libraryID={branch}"))).EnumerateArray());
        Assert.Equal(("Vending Two B", "VN branch"), (moved.GetProperty("name").GetString(), moved.GetProperty("libraryName").GetString()));
        // The unfiltered list leaves the locker out as well.
        Assert.DoesNotContain("VN locker", Column(await Json(await sa.GetAsync("api/Vendings")), "name"));
    }

    [Fact]
    public async Task Contents_Show_The_Books_Inside_Searched_And_Paged()
    {
        var (sa, library, one, two, _, card) = await Vendings();
        await Put(one, 1, "VN-B1", card);
        await Put(one, 2, "VN-B2", card);
        // Put returns the record id, which the take call needs as recID.
        var taken = await Put(one, 3, "VN-B3", card);
        await Put(two, 1, "VN-B4", card);
        var device = service.CreateClient();
        // Reader VN-R1 takes VN-B3 out of One, so it drops from the contents.
        await device.PostAsJsonAsync("api.svc/it/VendingTakeBook", new { sn = $"VN-{one}", recID = taken, userCode = "VN-R1" });
        // Ratings of 5 and 3 on VN-B1 give the bookRate 4 and bookRateCount 2 checked below.
        foreach (var (reader, rate) in new[] { ("VN-R1", 5), ("VN-R2", 3) })
            await device.PostAsJsonAsync("api.svc/it/BookUserRatingAdd", new { bookCode = "VN-B1", bookName = "Book VN-B1", userCode = reader, rate, sn = $"VN-{one}" });

        var all = await Json(await sa.GetAsync($"api/Vendings/State?stationID={one}"));
        // Only One's books still inside are listed: B3 was taken and B4 is in Two.
        Assert.Equal(["VN-B1", "VN-B2"], Column(all, "bookCode"));
        Assert.Equal((4, 2, card), (all[0].GetProperty("bookRate").GetInt32(), all[0].GetProperty("bookRateCount").GetInt32(), all[0].GetProperty("masterID").GetInt32()));
        // The search matches book names such as Book VN-B1 regardless of case; two books match,
        // and offset 1 with one row per page yields VN-B2.
        var page = await Json(await sa.GetAsync($"api/Vendings/State?stationID={one}&searchString=book vn-b&rowsOnPage=1&rowsOffset=1"));
        Assert.Equal((2, "VN-B2"), (page[0].GetProperty("rowsCount").GetInt32(), Assert.Single(Column(page, "bookCode"))));

        // Once the library is another owner's, sa sees none of the vending's books.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'VN other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $1", library);
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/Vendings/State?stationID={one}"))).GetArrayLength());
    }

    [Fact]
    public async Task Orders_Are_Added_Edited_Listed_Exported_And_Cancelled()
    {
        var (sa, library, one, two, locker, _) = await Vendings();
        // The first order carries a cell number and a reader card; the second has neither.
        var first = await Send<int?>(sa, HttpMethod.Post, "api/Vendings/Orders/Info", new { number = "VN-1", cellNumber = 5, readerRFID = "VN-R1", readerFIO = "Orlova", safeKeeperID = one });
        var second = await Send<int?>(sa, HttpMethod.Post, "api/Vendings/Orders/Info", new { number = "VN-2", readerFIO = "Orlov", safeKeeperID = two });
        // A locker order in the same library, made through the SafeKeepers route, must stay out of
        // the vending lists and export.
        await Send<int?>(sa, HttpMethod.Post, "api/SafeKeepers/Orders/Info", new { number = "VN-locker", readerFIO = "Orlov", cellNumber = 1, safeKeeperID = locker });
        // PUT answers with the edited order's id.
        Assert.Equal(first, await Send<int?>(sa, HttpMethod.Put, "api/Vendings/Orders/Info", new { id = first, number = "VN-1b", cellNumber = 4, readerRFID = "VN-R1", readerFIO = "Orlova", safeKeeperID = one }));

        var info = Assert.Single((await Json(await sa.GetAsync($"api/Vendings/Orders/Info?orderID={first}"))).EnumerateArray());
        // cellNumber comes back null although the edit sent 4; the state name comes from seeded
        // state 1.
        Assert.Equal(("VN-1b", JsonValueKind.Null, "New", "Vending One"), (info.GetProperty("number").GetString(), info.GetProperty("cellNumber").ValueKind,
            info.GetProperty("stateName").GetString(), info.GetProperty("safeKeeperName").GetString()));

        var today = DateTime.Now.ToString("yyyy-MM-dd");
        // orlov matches Orlova and Orlov but not the locker order, hence rowsCount 2; with
        // sortID=3 and sortDirection=1 VN-2 comes first, so offset 1 gives VN-1b.
        var page = await Json(await sa.GetAsync($"api/Vendings/Orders?libraryID={library}&dateStart={today}&dateEnd={today}&searchString=orlov&sortID=3&sortDirection=1&rowsOnPage=1&rowsOffset=1"));
        Assert.Equal((2, "VN-1b"), (page[0].GetProperty("rowsCount").GetInt32(), Assert.Single(Column(page, "number"))));
        // An end date long before today leaves no orders.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/Vendings/Orders?libraryID={library}&dateEnd=2000-01-01"))).GetArrayLength());

        // The export ignores rowsOnPage=1: a header row and both orders end on row 3, and with no
        // direction VN-1b is the first data row.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Vendings/Orders/Excel?libraryID={library}&sortID=3&rowsOnPage=1")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("Заказы мини-библиотек");
        Assert.Equal((13, "Номер заказа", "VN-1b", 3), (Headers(sheet).Count(), sheet.Cell(1, 3).GetString(), sheet.Cell(2, 3).GetString(), sheet.LastRowUsed().RowNumber()));

        // DELETE answers with the cancelled order's id, and that order leaves the list.
        Assert.Equal(second, await Send<int?>(sa, HttpMethod.Delete, "api/Vendings/Orders/Info", new { id = second }));
        Assert.Equal(["VN-1b"], Column(await Json(await sa.GetAsync($"api/Vendings/Orders?libraryID={library}")), "number"));
    }

    [Fact]
    public async Task Order_Books_Are_Added_Processed_And_Deleted()
    {
        var (sa, _, one, _, _, _) = await Vendings();
        // Book rows are added through the vending route but read through the SafeKeepers one,
        // which returns the same order body.
        var order = await Send<int?>(sa, HttpMethod.Post, "api/Vendings/Orders/Info", new { number = "VN-books", safeKeeperID = one });
        foreach (var book in new[] { "VN-B1", "VN-B2" })
            Assert.True(await Send<bool>(sa, HttpMethod.Post, "api/Vendings/Orders/Body", new { orderID = order, bookRfid = book, bookInfo = "Book " + book }));
        // bookRfid and orderID go in the query string; only VN-B2 is marked.
        Assert.True(await (await sa.PostAsync($"api/Vendings/Orders/Body/IsProcessed?bookRfid=VN-B2&orderID={order}", null)).Content.ReadFromJsonAsync<bool>());

        var books = await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Body?orderID={order}"));
        // Column gives values as text: B1 unprocessed, B2 processed.
        Assert.Equal(["False", "True"], Column(books, "isProcessed"));
        // Deletes VN-B1 by its row id together with the order id.
        await Send<bool>(sa, HttpMethod.Delete, "api/Vendings/Orders/Body", new { id = books[0].GetProperty("id").GetInt32(), orderID = order });
        Assert.Equal(["VN-B2"], Column(await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Body?orderID={order}")), "bookRfid"));
    }

    [Fact]
    public async Task History_Is_Searched_Sorted_Paged_And_Exported()
    {
        var (sa, library, one, two, _, card) = await Vendings();
        // History rows go straight into sk_vending_books: B1, B3 and B4 in One, and B2 in Two with
        // no reader and no date_out.
        await service.Scalar<object>(@"INSERT INTO sk_vending_books (vending_station_id, cell_number, book_code, book_name, master_id, user_code, date_in, date_out) VALUES
            ($1, 1, 'VN-B1', 'Anna Karenina', $3, 'VN-R1', '2026-03-01 10:00', '2026-03-05 12:00'), ($2, 2, 'VN-B2', 'War and Peace', $3, null, '2026-03-05 09:00', null),
            ($1, 3, 'VN-B3', 'Dead Souls', $3, 'VN-R3', '2026-03-05 11:00', '2026-03-06 09:00'), ($1, 4, 'VN-B4', 'Old book', $3, 'VN-R4', '2026-02-01 09:00', '2026-02-02 09:00')", one, two, card);
        // The day 2026-03-05 takes in B1 (put in on 1 March, taken on the 5th), B2 and B3, but not
        // B4 from February.
        var period = $"libraryID={library}&dateStart=2026-03-05&dateEnd=2026-03-05";

        // petrova matches the master's last name on all three rows, so rowsCount is 3; sortID=8
        // with sortDirection=1 puts War and Peace before Dead Souls.
        var page = await Json(await sa.GetAsync($"api/Vendings/History?{period}&searchString=petrova&sortID=8&sortDirection=1&rowsOnPage=2"));
        Assert.Equal(3, page[0].GetProperty("rowsCount").GetInt32());
        // masterFIO joins last name and first name.
        Assert.Equal([("War and Peace", "Vending Two", "Petrova Olga"), ("Dead Souls", "Vending One", "Petrova Olga")],
            page.EnumerateArray().Select(h => (h.GetProperty("bookName").GetString(), h.GetProperty("vendingName").GetString(), h.GetProperty("masterFIO").GetString())));
        // vn-r1 matches only B1's user code.
        Assert.Equal(["VN-B1"], Column(await Json(await sa.GetAsync($"api/Vendings/History?{period}&searchString=vn-r1")), "bookCode"));

        // The export again ignores paging: a header and three rows end on row 4, and with sortID=7
        // and no direction VN-B1 comes first in column 7.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Vendings/History/Excel?{period}&sortID=7&rowsOnPage=1")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("История мини-библиотек");
        Assert.Equal((12, "Код книги", "VN-B1", 4), (Headers(sheet).Count(), sheet.Cell(1, 7).GetString(), sheet.Cell(2, 7).GetString(), sheet.LastRowUsed().RowNumber()));
    }

    [Fact]
    public async Task Stats_Workbook_Counts_The_Vending_Events()
    {
        var (sa, _, one, _, _, _) = await Vendings();
        // Event 10 is named Put and 5 Issued, both of type 11.
        await service.Scalar<object>(@"INSERT INTO mon_event_types (id, name) VALUES (11, 'Operations') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (5, 'Issued', 11, 1), (10, 'Put', 11, 1) ON CONFLICT DO NOTHING");
        // One has three books put on 1 March and one taken on the 2nd, and the period asked for
        // covers both days.
        await service.Scalar<object>(@"INSERT INTO mon_stations_event_histories (station_id, date_event, event_id, message, count) VALUES ($1, '2026-03-01 10:00', 10, 'VN put', 3), ($1, '2026-03-02 10:00', 5, 'VN taken', 1)", one);
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Vendings/Stats/Excel?stationID={one}&dateStart=2026-03-01&dateEnd=2026-03-02")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("Статистика станции");
        // Column 11 holds 3, the count of the Put event row; column 15 holds 1.5.
        Assert.Equal((19, "Книг помещено", 3, 1.5), (Headers(sheet).Count(), sheet.Cell(1, 11).GetString(), sheet.Cell(2, 11).GetValue<int>(), sheet.Cell(2, 15).GetValue<double>()));
    }

    [Fact]
    public async Task Administrators_Are_Added_Edited_Bound_And_Deleted()
    {
        var (sa, _, one, two, locker, _) = await Vendings();
        // POST and the later PUT both answer with the card's id.
        var anna = await Send<int?>(sa, HttpMethod.Post, "api/Vendings/Administrators", new { rfid = "VN-M2", lastName = "Kuznetsova", firstName = "Anna" });
        Assert.Equal(anna, await Send<int?>(sa, HttpMethod.Put, "api/Vendings/Administrators", new { id = anna, rfid = "VN-M2b", lastName = "Kuznetsova", firstName = "Anya" }));
        // Binding answers true for each station, the locker included.
        foreach (var station in new[] { one, two, locker })
            Assert.True(await Send<bool>(sa, HttpMethod.Put, "api/Vendings/Administrators/Info", new { administratorID = anna, safekeeperID = station }));
        await Send<bool>(sa, HttpMethod.Delete, "api/Vendings/Administrators/Info", new { administratorID = anna, safekeeperID = two });

        // After Two is unbound, the info lists One only; the locker, though bound, is not shown.
        Assert.Equal(["Vending One"], Column(await Json(await sa.GetAsync($"api/Vendings/Administrators/Info?administratorID={anna}")), "name"));
        // The search matches the edited rfid, and rowsCount 1 confirms the single match.
        var card = Assert.Single((await Json(await sa.GetAsync("api/Vendings/Administrators?searchString=vn-m2b&filterID=7"))).EnumerateArray());
        Assert.Equal(("Anya", 1), (card.GetProperty("firstName").GetString(), card.GetProperty("rowsCount").GetInt32()));
        Assert.Equal(anna, await Send<int?>(sa, HttpMethod.Delete, "api/Vendings/Administrators", new { id = anna }));
        // Column yields text, so the id is compared as a string.
        Assert.DoesNotContain(anna.ToString(), Column(await Json(await sa.GetAsync("api/Vendings/Administrators")), "id"));
    }

    [Fact]
    public async Task Monitoring_Lists_The_Vending_Events()
    {
        var (sa, _, one, two, _, _) = await Vendings();
        await service.Scalar<object>(@"INSERT INTO mon_event_types (id, name) VALUES (12, 'Errors') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (211, 'Printer jam', 12, 1) ON CONFLICT DO NOTHING");
        // The same event on Two must not appear in One's monitoring.
        await service.Scalar<object>(@"INSERT INTO mon_stations_event_histories (station_id, date_event, event_id, message, count) VALUES ($1, '2026-03-01 10:00', 211, 'VN door stuck', 1), ($2, '2026-03-01 10:00', 211, 'VN other', 1)", one, two);
        var row = Assert.Single((await Json(await sa.GetAsync($"api/Vendings/Monitoring?stationID={one}"))).EnumerateArray());
        Assert.Equal(("VN door stuck", 211), (row.GetProperty("message").GetString(), row.GetProperty("eventID").GetInt32()));
    }

    [Fact]
    public async Task Another_Owners_Vendings_And_Their_History_Are_Out_Of_Reach()
    {
        var (sa, _, _, _, _, card) = await Vendings();
        // A second owner with its own library and vending, all built in SQL with the same sn
        // pattern, so the devices' API finds the vending.
        var (owner, library, theirs) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        await service.Scalar<object>("INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT $1, 'VN other', now(), 0, id, false FROM internals LIMIT 1", owner);
        await service.Scalar<object>("INSERT INTO lib_libraries (id, name, date_created, tag_service_count, owner_id, ts) VALUES ($2, 'VN other library', now(), 0, $1, 0)", owner, library);
        await service.Scalar<object>("INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id) VALUES ($1, now(), 'VN their vending', 7, 'VN-' || $1::text, $2)", theirs, library);
        await service.Scalar<object>("INSERT INTO sk_safekeepers (id, date_created, cells_count, is_deleted, safe_keeper_type_id, cell_shift, is_new_keeper, storage_time) VALUES ($1, now(), 8, false, 701, 0, false, 0)", theirs);
        // sa's card puts a book into that vending and is bound to it, so the data exists and every
        // query below must still hide it from sa.
        await Put(theirs, 1, "VN-their", card);
        await service.Scalar<object>("INSERT INTO sk_safekeepers_masters_rfids (master_rfid_id, safe_keeper_id, date_created) VALUES ($1, $2, now())", card, theirs);

        Assert.DoesNotContain("VN their vending", Column(await Json(await sa.GetAsync("api/Vendings")), "name"));
        Assert.DoesNotContain("VN-their", Column(await Json(await sa.GetAsync("api/Vendings/History?searchString=vn-their")), "bookCode"));
        // The card is bound only to their vending, so sa's info for it is empty.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/Vendings/Administrators/Info?administratorID={card}"))).GetArrayLength());
    }
}
