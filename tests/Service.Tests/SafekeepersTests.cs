/*
 * Tests the locker endpoints under api/SafeKeepers against the fixture's running service and its
 * database, each test signed in as sa. Every test starts from Lockers, which inserts lookup rows
 * and builds a fresh library holding two lockers and a vending. Tests then call the API, add rows
 * through SQL where no endpoint writes them, and check the JSON, the exported workbooks or the
 * tables. All tests of the collection share one database, so they work in libraries of their own
 * and pick out their rows by the ids they get back, not by counts over whole tables.
 */
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// The collection gives these tests the one ServiceFixture instance, so they share a running
/// service and its database and are not run in parallel with the collection's other tests.
/// </summary>
[Collection("service")]
public class SafekeepersTests(ServiceFixture service)
{
    /// <summary>
    /// A library of sa's owner with lockers A and B and a vending; the type, state and event rows are
    /// the test's own (the devices' API and the installation write them in service).
    /// </summary>
    async Task<(HttpClient sa, Guid library, Guid a, Guid b, Guid vending)> Lockers()
    {
        // Each call signs in again, so every test gets its own bearer token for sa.
        var sa = await service.Client("sa", SaPassword);
        // These lookup rows use fixed ids that the tests refer to later: station type 4 for
        // lockers, 7 for vendings, safekeeper type 401, order state 402 and event types 401 and
        // 402. ON CONFLICT DO NOTHING lets every test run this on the shared database after the
        // first one has inserted them.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (4, 'Safekeeper'), (7, 'Vending') ON CONFLICT DO NOTHING;
            INSERT INTO sk_safekeeper_types (id, name) VALUES (401, 'SK keeping'), (402, 'SK orders') ON CONFLICT DO NOTHING;
            INSERT INTO sk_order_states (id, name) VALUES (1, 'New'), (402, 'SK ready') ON CONFLICT DO NOTHING;
            INSERT INTO sk_event_types (id, name) VALUES (401, 'SK opened'), (402, 'SK closed') ON CONFLICT DO NOTHING");
        // The library belongs to sa's owner, so sa can reach it. The three station ids are new
        // Guids, so no test collides with rows left by another.
        var (library, a, b, vending) = (await service.NewLibrary("SK library"), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        await Locker(a, "Locker A", 4, library);
        await Locker(b, "Locker B", 4, library);
        // The vending is built like a locker, with its own sk_safekeepers row, and differs only in
        // station type 7. The tests check which lists and bindings leave it out.
        await Locker(vending, "Vending", 7, library);
        return (sa, library, a, b, vending);
    }

    /// <summary>
    /// Registers a station and its locker row under the same id, the station first. The 12 cells
    /// and safekeeper type 401 are what the listing test reads back.
    /// </summary>
    async Task Locker(Guid id, string name, int stationType, Guid library)
    {
        // The serial number is built from the id, so each station gets a distinct one: the prefix
        // SK- followed by the Guid's text.
        await service.Scalar<object>("INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id) VALUES ($1, now(), $2, $3, 'SK-' || $1::text, $4)", id, name, stationType, library);
        await service.Scalar<object>("INSERT INTO sk_safekeepers (id, date_created, cells_count, is_deleted, safe_keeper_type_id, cell_shift, is_new_keeper, storage_time) VALUES ($1, now(), 12, false, 401, 0, false, 0)", id);
    }

    /// <summary>
    /// Creates, edits or deletes an order through one URL, with the HTTP method choosing the
    /// action. The answer is read as a nullable int, which tests compare to the order id on success
    /// and to -1 where another owner's order or locker is refused.
    /// </summary>
    static Task<int?> Order(HttpClient sa, HttpMethod method, object order) => Send<int?>(sa, method, "api/SafeKeepers/Orders/Info", order);

    /// <summary>
    /// Lists the locker and order-state types, then renames locker B and moves it to a second
    /// library of the same owner, after which the first library lists only locker A.
    /// </summary>
    [Fact]
    public async Task Lockers_Are_Listed_Without_Vendings_And_Edited()
    {
        var (sa, library, _, b, _) = await Lockers();
        // "SK orders" is safekeeper type 402 and "SK ready" is order state 402, both inserted by
        // Lockers.
        Assert.Contains("SK orders", Column(await Json(await sa.GetAsync("api/SafeKeepers/Types")), "name"));
        Assert.Contains("SK ready", Column(await Json(await sa.GetAsync("api/SafeKeepers/Types/Orders")), "name"));

        var other = await service.NewLibrary("SK branch");
        // The PUT answers with a JSON boolean, true on success.
        Assert.True(await (await sa.PutAsJsonAsync("api/SafeKeepers", new { id = b, name = "Locker B2", libraryID = other })).Content.ReadFromJsonAsync<bool>());

        // Single proves two things at once: the library's vending is not listed, and locker B left
        // with the move. The row carries the type name and the 12 cells set in Locker.
        var a = Assert.Single((await Json(await sa.GetAsync($"api/SafeKeepers?libraryID={library}"))).EnumerateArray());
        Assert.Equal(("Locker A", "SK keeping", 12), (a.GetProperty("name").GetString(), a.GetProperty("safeKeeperTypeName").GetString(), a.GetProperty("cellsCount").GetInt32()));
        // The moved locker shows its new name and the name of the library it went to.
        var moved = Assert.Single((await Json(await sa.GetAsync($"api/SafeKeepers?libraryID={other}"))).EnumerateArray());
        Assert.Equal(("Locker B2", "SK branch"), (moved.GetProperty("name").GetString(), moved.GetProperty("libraryName").GetString()));
    }

    /// <summary>
    /// A cell shows while a keeping in it is open or while an order is placed on it.
    /// </summary>
    [Fact]
    public async Task Cell_Contents_Show_Open_Keepings_And_Orders_By_Cell()
    {
        var (sa, _, a, _, _) = await Lockers();
        // Cell 3 has an open keeping (no close date) and cell 5 a closed one, so only cell 3
        // should show.
        await service.Scalar<object>("INSERT INTO sk_storage_cells (reader_rfid, reader_fio, cell_no, safe_keeper_id, date_open, date_close) VALUES ('SK-R1', 'Ivanov', 3, $1, '2026-03-01 10:00', null), ('SK-R2', 'Petrov', 5, $1, '2026-03-01 09:00', '2026-03-01 12:00')", a);
        var order = await Order(sa, HttpMethod.Post, new { number = "SK-7", cellNumber = 7, readerRFID = "SK-R3", readerFIO = "Orlova", safeKeeperID = a });
        // An order without a cell number should not appear among the cells.
        await Order(sa, HttpMethod.Post, new { number = "SK-none", safeKeeperID = a });

        var cells = await Json(await sa.GetAsync($"api/SafeKeepers/Info?safekeeperID={a}"));
        // Rows come ordered by cell number: 3 from the open keeping and 7 from the order. Cell 5
        // is closed, and the order without a cell has none to show.
        Assert.Equal(["3", "7"], Column(cells, "cellNumber"));
        // A keeping row has the reader's name and a null order id, while the order row carries the
        // order's id, number and reader RFID.
        Assert.Equal(("Ivanov", JsonValueKind.Null), (cells[0].GetProperty("readerFIO").GetString(), cells[0].GetProperty("orderID").ValueKind));
        Assert.Equal((order, "SK-7", "SK-R3"), (cells[1].GetProperty("orderID").GetInt32(), cells[1].GetProperty("orderNumber").GetString(), cells[1].GetProperty("readerRFID").GetString()));
    }

    /// <summary>
    /// Covers the full order cycle: add, edit, read one, search with paging, export, then delete
    /// with its books.
    /// </summary>
    [Fact]
    public async Task Orders_Are_Added_Edited_Listed_Exported_And_Deleted()
    {
        var (sa, library, a, b, _) = await Lockers();
        // Two orders go to lockers A and B of one library, and a third, without cell or RFID, to
        // B.
        var first = await Order(sa, HttpMethod.Post, new { number = "SK-1", cellNumber = 1, readerRFID = "SK-R1", readerFIO = "Orlova", safeKeeperID = a });
        var second = await Order(sa, HttpMethod.Post, new { number = "SK-2", cellNumber = 2, readerRFID = "SK-R2", readerFIO = "Orlov", safeKeeperID = b });
        await Order(sa, HttpMethod.Post, new { number = "SK-3", readerFIO = "Smirnov", safeKeeperID = b });
        // The PUT answers the edited order's id and changes its number, its cell to 4 and its
        // state to 402.
        Assert.Equal(first, await Order(sa, HttpMethod.Put, new { id = first, number = "SK-1b", cellNumber = 4, readerRFID = "SK-R1", readerFIO = "Orlova", stateID = 402, safeKeeperID = a }));

        // The info row joins the state and locker names, and loginLastName equals sa's last name
        // in auth_logins, the login that made the calls.
        var info = Assert.Single((await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Info?orderID={first}"))).EnumerateArray());
        Assert.Equal(("SK-1b", 4, "SK ready", "Locker A", await service.Scalar<string>("SELECT last_name FROM auth_logins WHERE login = 'sa'")), (info.GetProperty("number").GetString(),
            info.GetProperty("cellNumber").GetInt32(), info.GetProperty("stateName").GetString(), info.GetProperty("safeKeeperName").GetString(), info.GetProperty("loginLastName").GetString()));

        // The search text "orlov" matches both reader names regardless of case, so two of the
        // three orders qualify. rowsCount is that total of 2, while rowsOnPage=1 and rowsOffset=1
        // return only the second of them under sort 3, direction 1, which is SK-1b.
        var page = await Json(await sa.GetAsync($"api/SafeKeepers/Orders?libraryID={library}&dateStart=2000-01-01&searchString=orlov&sortID=3&sortDirection=1&rowsOnPage=1&rowsOffset=1"));
        Assert.Equal((2, "SK-1b"), (page[0].GetProperty("rowsCount").GetInt32(), Assert.Single(Column(page, "number"))));

        // The export gets rowsOnPage=1 as well, which the row count below shows it does not apply.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/SafeKeepers/Orders/Excel?libraryID={library}&sortID=3&rowsOnPage=1")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("Заказы камер хранения");
        Assert.Equal(14, Headers(sheet).Count());
        // The last used row is 4, a header row and all three orders of the library, so the sheet
        // is not cut to one row.
        Assert.Equal(("ID заказа", "ФИО читателя", 4), (sheet.Cell(1, 1).GetString(), sheet.Cell(1, 8).GetString(), sheet.LastRowUsed().RowNumber()));

        // A book goes into the second order before it is deleted, so the check below can show that
        // the delete takes the order's books along.
        await Send<bool>(sa, HttpMethod.Post, "api/SafeKeepers/Orders/Body", new { orderID = second, bookRfid = "SK-B1" });
        // Delete answers with the deleted order's id.
        Assert.Equal(second, await Order(sa, HttpMethod.Delete, new { id = second }));
        // Without search or paging, the library lists the two orders left.
        Assert.Equal(2, (await Json(await sa.GetAsync($"api/SafeKeepers/Orders?libraryID={library}"))).GetArrayLength());
        // second.Value unwraps the nullable id for the SQL parameter. No book rows may remain for
        // the deleted order.
        Assert.Equal(0L, await service.Scalar<long>("SELECT count(*) FROM sk_order_bodies WHERE order_id = $1", second.Value));
    }

    /// <summary>
    /// Adds two books to an order, marks one processed and deletes the other.
    /// </summary>
    [Fact]
    public async Task Order_Books_Are_Added_Processed_And_Deleted()
    {
        var (sa, _, a, _, _) = await Lockers();
        var order = await Order(sa, HttpMethod.Post, new { number = "SK-books", safeKeeperID = a });
        foreach (var book in new[] { "SK-B1", "SK-B2" })
            Assert.True(await Send<bool>(sa, HttpMethod.Post, "api/SafeKeepers/Orders/Body", new { orderID = order, bookRfid = book, bookInfo = "Book " + book }));
        // The book to mark is picked by its RFID and order id, both sent in the query with an
        // empty body.
        Assert.True(await (await sa.PostAsync($"api/SafeKeepers/Orders/Body/IsProcessed?bookRfid=SK-B1&orderID={order}", null)).Content.ReadFromJsonAsync<bool>());

        var books = await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Body?orderID={order}"));
        // JsonElement.ToString writes booleans as "True" and "False". The books come in the order
        // they were added, and only the first one is processed.
        Assert.Equal(["True", "False"], Column(books, "isProcessed"));
        // Marking a book also sets its processed date.
        Assert.NotEqual(JsonValueKind.Null, books[0].GetProperty("dateProcessed").ValueKind);
        // The book to delete is given by its row id, taken from the listing, together with its
        // order id.
        await Send<bool>(sa, HttpMethod.Delete, "api/SafeKeepers/Orders/Body", new { id = books[1].GetProperty("id").GetInt32(), orderID = order });
        Assert.Equal(["SK-B1"], Column(await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Body?orderID={order}")), "bookRfid"));
    }

    /// <summary>
    /// Reader and administrator histories are filtered by period and search text, paged, and
    /// exported to workbooks.
    /// </summary>
    [Fact]
    public async Task Histories_Are_Searched_Sorted_Paged_And_Exported()
    {
        var (sa, library, a, b, vending) = await Lockers();
        // Locker A has events on the first and second day, locker B one on the second and one on
        // the fifth, and the vending one on the second. Every reader name here contains the search
        // text used below.
        await service.Scalar<object>(@"INSERT INTO sk_histories (date_created, cell_number, safe_keeper_id, event_type_id, reader_rfid, reader_fio) VALUES
            ('2026-03-01 10:00', 3, $1, 401, 'SK-R1', 'Ivanov'), ('2026-03-02 10:00', 3, $1, 402, 'SK-R1', 'Ivanov'), ('2026-03-02 11:00', 4, $2, 401, 'SK-R2', 'Ivanova'),
            ('2026-03-05 11:00', 4, $2, 401, 'SK-R2', 'Ivanova'), ('2026-03-02 11:00', 1, $3, 401, 'SK-R3', 'Ivanov')", a, b, vending);
        // The administrator card is made through the API, and its id goes into the admin history
        // row.
        var master = await Send<int?>(sa, HttpMethod.Post, "api/SafeKeepers/Administrators", new { rfid = "SK-M1", lastName = "Kuznetsova", firstName = "Anna" });
        // The row's own name column is null, so the name checked later must come from the card.
        await service.Scalar<object>("INSERT INTO sk_history_masters (date_created, cell_number, safe_keeper_id, event_type_id, master_rfid_id, master_rfid_fio) VALUES ('2026-03-03 08:00', 2, $1, 401, $2, null)", a, master.Value);
        // The period covers the first two days. dateEnd takes in the whole of its day, since the
        // second day's rows are counted.
        var period = $"libraryID={library}&dateStart=2026-03-01&dateEnd=2026-03-02";

        var page = await Json(await sa.GetAsync($"api/SafeKeepers/History/User?{period}&searchString=ivanov&sortID=7&sortDirection=1&rowsOnPage=2"));
        // Three rows count: A's two and B's second-day one. B's fifth-day row is outside the
        // period, and the vending's row is not counted even though it is in the period and matches
        // the search.
        Assert.Equal(3, page[0].GetProperty("rowsCount").GetInt32());
        // With rowsOnPage=2 the first page holds two of the three rows under sort 7, direction 1:
        // locker B's row first, then one of locker A's.
        Assert.Equal([("Ivanova", "Locker B"), ("Ivanov", "Locker A")], page.EnumerateArray().Select(h => (h.GetProperty("readerFIO").GetString(), h.GetProperty("safeKeeperName").GetString())));

        // The admin search matches the card's last name.
        var admin = Assert.Single((await Json(await sa.GetAsync($"api/SafeKeepers/History/Admin?libraryID={library}&searchString=kuznetsova"))).EnumerateArray());
        // adminFIO is the card's last and first name joined by a space, and the event type name
        // comes from type 401.
        Assert.Equal(("SK-M1", "Kuznetsova Anna", "SK opened"), (admin.GetProperty("adminRFID").GetString(), admin.GetProperty("adminFIO").GetString(), admin.GetProperty("eventTypeName").GetString()));

        using var users = new XLWorkbook(await (await sa.GetAsync($"api/SafeKeepers/History/User/Excel?{period}&sortID=1&rowsOnPage=1")).Content.ReadAsStreamAsync());
        var sheet = users.Worksheet("История читателей");
        // Although asked for one row per page, the user export has 4 used rows: the header and the
        // three rows of the period. It has 9 columns, with the reader-name title in column 7.
        Assert.Equal((9, "ФИО читателя", 4), (Headers(sheet).Count(), sheet.Cell(1, 7).GetString(), sheet.LastRowUsed().RowNumber()));
        using var admins = new XLWorkbook(await (await sa.GetAsync($"api/SafeKeepers/History/Admin/Excel?libraryID={library}")).Content.ReadAsStreamAsync());
        // In the admin export, column 6 holds the administrator RFID, with the card's RFID in the
        // first data row.
        Assert.Equal(("RFID администратора", "SK-M1"), (admins.Worksheet("История администраторов").Cell(1, 6).GetString(), admins.Worksheet("История администраторов").Cell(2, 6).GetString()));
    }

    /// <summary>
    /// Administrator cards are created, edited, bound to and unbound from stations, filtered and
    /// deleted.
    /// </summary>
    [Fact]
    public async Task Administrators_Are_Added_Edited_Bound_And_Deleted()
    {
        var (sa, _, a, b, vending) = await Lockers();
        var anna = await Send<int?>(sa, HttpMethod.Post, "api/SafeKeepers/Administrators", new { rfid = "SK-M2", lastName = "Kuznetsova", firstName = "Anna" });
        // A card may be made with a last name only.
        var ivan = await Send<int?>(sa, HttpMethod.Post, "api/SafeKeepers/Administrators", new { rfid = "SK-M3", lastName = "Volkov" });
        // PUT answers with the card's id, changes its RFID and adds a first name.
        Assert.Equal(ivan, await Send<int?>(sa, HttpMethod.Put, "api/SafeKeepers/Administrators", new { id = ivan, rfid = "SK-M3b", lastName = "Volkov", firstName = "Ivan" }));

        // Binding succeeds for each of the three stations, the vending included.
        foreach (var locker in new[] { a, b, vending })
            Assert.True(await Send<bool>(sa, HttpMethod.Put, "api/SafeKeepers/Administrators/Info", new { administratorID = anna, safekeeperID = locker }));
        // Unbinding from B leaves A and the vending bound.
        await Send<bool>(sa, HttpMethod.Delete, "api/SafeKeepers/Administrators/Info", new { administratorID = anna, safekeeperID = b });
        // The card's list names only Locker A: B is unbound, and the vending is not listed
        // although it is bound.
        Assert.Equal(["Locker A"], Column(await Json(await sa.GetAsync($"api/SafeKeepers/Administrators/Info?administratorID={anna}")), "name"));

        // Ids are compared as text because Column renders each value with ToString. With filter 4
        // the bound card is in the result and the unbound one is not, although "sk-m" matches both
        // RFIDs.
        var bound = Column(await Json(await sa.GetAsync("api/SafeKeepers/Administrators?searchString=sk-m&filterID=4")), "id").ToList();
        Assert.Equal((true, false), (bound.Contains(anna.ToString()), bound.Contains(ivan.ToString())));
        // A search by last name shows the edited RFID and first name.
        Assert.Contains(("SK-M3b", "Ivan"), (await Json(await sa.GetAsync("api/SafeKeepers/Administrators?searchString=volkov"))).EnumerateArray().Select(m => (m.GetProperty("rfid").GetString(), m.GetProperty("firstName").GetString())));

        Assert.Equal(ivan, await Send<int?>(sa, HttpMethod.Delete, "api/SafeKeepers/Administrators", new { id = ivan }));
        // Deleting answers with the id the first time and with -1 once the card is gone.
        Assert.Equal(-1, await Send<int?>(sa, HttpMethod.Delete, "api/SafeKeepers/Administrators", new { id = ivan }));
        // The deleted card is left out of the unfiltered list.
        Assert.DoesNotContain(ivan.ToString(), Column(await Json(await sa.GetAsync("api/SafeKeepers/Administrators")), "id"));
    }

    /// <summary>
    /// Lists the station event history of a locker for monitoring.
    /// </summary>
    [Fact]
    public async Task Monitoring_Lists_The_Locker_Events()
    {
        var (sa, _, a, _, _) = await Lockers();
        // Event type 12 and event 211 are fixed ids, and ON CONFLICT lets tests insert them again
        // on the shared database.
        await service.Scalar<object>(@"INSERT INTO mon_event_types (id, name) VALUES (12, 'Errors') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (211, 'Printer jam', 12, 1) ON CONFLICT DO NOTHING");
        // The history row ties event 211 to locker A's station.
        await service.Scalar<object>(@"INSERT INTO mon_stations_event_histories (id, station_id, date_event, event_id, message, count) VALUES (41001, $1, '2026-03-01 10:00', 211, 'Door of cell 3', 1)", a);
        var row = Assert.Single((await Json(await sa.GetAsync($"api/SafeKeepers/Monitoring?safekeeperID={a}"))).EnumerateArray());
        // The message comes from the history row, and the type name from the event's type, reached
        // through mon_events.
        Assert.Equal(("Door of cell 3", "Errors"), (row.GetProperty("message").GetString(), row.GetProperty("eventTypeName").GetString()));
    }

    /// <summary>
    /// Every write sa makes against another owner's locker, order, book or card must leave their
    /// rows unchanged, and every read must return nothing.
    /// </summary>
    [Fact]
    public async Task Another_Owners_Lockers_Orders_And_Cards_Are_Out_Of_Reach()
    {
        var (sa, mine, a, _, _) = await Lockers();
        var (owner, library, theirs) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        // The other owner takes its internal_id from any row of internals so its own row can be
        // inserted.
        await service.Scalar<object>(@"INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT $1, 'SK other', now(), 0, id, false FROM internals LIMIT 1", owner);
        await service.Scalar<object>("INSERT INTO lib_libraries (id, name, date_created, tag_service_count, owner_id, ts) VALUES ($2, 'SK other library', now(), 0, $1, 0)", owner, library);
        await Locker(theirs, "Their locker", 4, library);
        // The other owner's card and order are made through SQL, and RETURNING gives their new
        // ids.
        var card = await service.Scalar<int>("INSERT INTO sk_masters_rfids (date_created, rfid, is_deleted, owner_id) VALUES (now(), 'SK-M9', false, $1) RETURNING id", owner);
        var order = await service.Scalar<int>("INSERT INTO sk_orders (date_created, number, cell_number, state_id, safe_keeper_id) VALUES (now(), 'SK-their', 1, 1, $1) RETURNING id", theirs);
        // PostgreSQL runs a data-modifying WITH part even though the main INSERT never reads it,
        // so one command puts a book into their order and binds their card to their locker.
        await service.Scalar<object>(@"WITH b AS (INSERT INTO sk_order_bodies (date_created, book_rfid, is_verified, order_id, is_processed) VALUES (now(), 'SK-B8', false, $1, false))
            INSERT INTO sk_safekeepers_masters_rfids (master_rfid_id, safe_keeper_id, date_created) VALUES ($2, $3, now())", order, card, theirs);

        // Creating an order in their locker, moving their order into sa's locker and deleting
        // their order each answer -1.
        Assert.Equal(-1, await Order(sa, HttpMethod.Post, new { number = "SK-x", safeKeeperID = theirs }));
        Assert.Equal(-1, await Order(sa, HttpMethod.Put, new { id = order, number = "SK-x", safeKeeperID = a }));
        Assert.Equal(-1, await Order(sa, HttpMethod.Delete, new { id = order }));
        // The book add, the binding changes, the processed flag and the locker move are checked
        // through the tables below rather than through their answers.
        await Send<bool>(sa, HttpMethod.Post, "api/SafeKeepers/Orders/Body", new { orderID = order, bookRfid = "SK-B9" });
        // Editing their card answers -1.
        Assert.Equal(-1, await Send<int?>(sa, HttpMethod.Put, "api/SafeKeepers/Administrators", new { id = card, rfid = "SK-x" }));
        await Send<bool>(sa, HttpMethod.Put, "api/SafeKeepers/Administrators/Info", new { administratorID = card, safekeeperID = a });
        await Send<bool>(sa, HttpMethod.Delete, "api/SafeKeepers/Administrators/Info", new { administratorID = card, safekeeperID = theirs });
        await sa.PostAsync($"api/SafeKeepers/Orders/Body/IsProcessed?bookRfid=SK-B8&orderID={order}", null);
        await Send<bool>(sa, HttpMethod.Put, "api/SafeKeepers", new { id = theirs, name = "SK-x", libraryID = mine });

        // The order keeps its one book, still unprocessed, and the card keeps its one binding. The
        // order's number, the locker's name and its library are as the other owner made them.
        Assert.Equal(("SK-B8 false", 1L, "SK-their Their locker SK other library"), (await service.Scalar<string>("SELECT string_agg(book_rfid || ' ' || is_processed, ',') FROM sk_order_bodies WHERE order_id = $1", order),
            await service.Scalar<long>("SELECT count(*) FROM sk_safekeepers_masters_rfids WHERE master_rfid_id = $1", card),
            await service.Scalar<string>("SELECT concat_ws(' ', o.number, s.name, l.name) FROM sk_orders o JOIN mon_stations s ON s.id = o.safe_keeper_id JOIN lib_libraries l ON l.id = s.library_id WHERE o.id = $1", order)));
        // The read endpoints give empty arrays, not errors, for their locker, order and books.
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SafeKeepers/Info?safekeeperID={theirs}"))).GetArrayLength());
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Info?orderID={order}"))).GetArrayLength());
        Assert.Equal(0, (await Json(await sa.GetAsync($"api/SafeKeepers/Orders/Body?orderID={order}"))).GetArrayLength());
    }
}
