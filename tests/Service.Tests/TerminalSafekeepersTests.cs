/*
 * Integration tests for the lockers' device API. Each operation is a JSON POST to
 * api.svc/it/{name}, and the locker is named by its serial number sn. Locker seeds the lookup rows
 * and adds a locker with a unique sn through SafeKeeperAdd, then tests exercise adding, reading,
 * modifying, moving, counting and deleting lockers, cameras and master cards, cell history,
 * returns, orders and storage cells. Calls run through an anonymous client from CreateClient
 * unless a login's client is passed in. The return tests pass sa's client or a foreign login's
 * client to check ownership.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// The lockers' calls of the devices' API (api.svc/it), named by the locker's serial number.
/// </summary>
[Collection("service")]
public class TerminalSafekeepersTests(ServiceFixture service)
{
    /// <summary>
    /// A fresh anonymous client is used when none is given. The raw response is returned so a test
    /// can check its status code.
    /// </summary>
    Task<HttpResponseMessage> Send(string path, object body, HttpClient client = null) => (client ?? service.CreateClient()).PostAsJsonAsync($"api.svc/it/{path}", body);

    /// <summary>
    /// Parses the response body as JSON through the fixture's Json helper.
    /// </summary>
    async Task<JsonElement> Call(string path, object body, HttpClient client = null) => await Json(await Send(path, body, client));

    /// <summary>
    /// Projects every element of a JSON array through the given selector.
    /// </summary>
    static IEnumerable<T> Rows<T>(JsonElement rows, Func<JsonElement, T> select) => rows.EnumerateArray().Select(select);

    /// <summary>
    /// A locker added through SafeKeeperAdd (in a new library of sa's owner unless given); the type,
    /// event and order-state rows are the test's own.
    /// </summary>
    async Task<(string sn, Guid library, Guid id)> Locker(Guid? library = null, Guid? parentID = null)
    {
        service.CreateClient().Dispose(); // the service makes its database when it starts
        // Fixed ids in the 1701 range, seeded with ON CONFLICT DO NOTHING so every test can repeat
        // them.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (4, 'Safekeeper') ON CONFLICT DO NOTHING;
            INSERT INTO sk_safekeeper_types (id, name) VALUES (1701, 'TSK keeping') ON CONFLICT DO NOTHING;
            INSERT INTO sk_event_types (id, name) VALUES (1701, 'TSK opened'), (1702, 'TSK closed') ON CONFLICT DO NOTHING;
            INSERT INTO sk_order_states (id, name) VALUES (1701, 'TSK new'), (1702, 'TSK ready') ON CONFLICT DO NOTHING");
        // The N format writes the Guid as 32 hex digits with no hyphens, so every locker's sn is
        // unique.
        var (sn, lib) = ($"TSK-{Guid.NewGuid():N}", library ?? await service.NewLibrary("TSK library"));
        // The locker gets 12 cells with a shift of 1; a non-null parentID makes it a child of that
        // locker. The answer is the new locker's Guid id.
        var id = await Call("SafeKeeperAdd", new { sn, libraryID = lib, stationTypeID = 4, safeKeeperTypeID = 1701, name = "TSK locker", parentID, cellsCount = 12, cellsShift = 1 });
        return (sn, lib, id.GetGuid());
    }

    /// <summary>
    /// Adds a master RFID card under sa's owner and returns its id; deleted sets is_deleted, so
    /// tests can check filtering.
    /// </summary>
    Task<int> Master(string rfid, bool deleted = false) => service.Scalar<int>(@"INSERT INTO sk_masters_rfids (date_created, rfid, last_name, first_name, is_deleted, owner_id)
        SELECT now(), $1, 'Petrova', 'Olga', $2, owner_id FROM auth_logins WHERE login = 'sa' RETURNING id", rfid, deleted);

    [Fact]
    public async Task Lockers_Are_Added_Read_Changed_Moved_Counted_And_Deleted()
    {
        var (sn, library, id) = await Locker();
        // Adding an sn that already exists answers the existing id, and no second locker appears:
        // the count below stays 2.
        Assert.Equal(id, (await Call("SafeKeeperAdd", new { sn, libraryID = library, stationTypeID = 4, safeKeeperTypeID = 1701, name = "Again" })).GetGuid());
        // The child shares the library and names the first locker as its parent.
        var (child, _, childID) = await Locker(library, id);
        var got = Assert.Single((await Call("SafeKeeperGet", new { sn })).EnumerateArray());
        // The reply names the shift cellShift, and safeKeeperTypeName is joined in from the type
        // row.
        Assert.Equal((12, 1, "TSK keeping", 4), (got.GetProperty("cellsCount").GetInt32(), got.GetProperty("cellShift").GetInt32(), got.GetProperty("safeKeeperTypeName").GetString(), got.GetProperty("stationTypeID").GetInt32()));
        Assert.Equal(childID, Assert.Single((await Call("SafeKeeperChildsGet", new { sn })).EnumerateArray()).GetProperty("id").GetGuid());
        // At this point the count is two: the parent and its child.
        Assert.Equal(2, (await Call("SafeKeepersCountGet", new { sn })).GetInt32());

        // opID 2 modifies the named locker, here renaming the child and raising its cellsCount to
        // 20.
        Assert.True((await Call("SafeKeeperModify", new { opID = 2, sn = child, name = "TSK renamed", cellsCount = 20 })).GetBoolean());
        // An unknown sn answers false.
        Assert.False((await Call("SafeKeeperModify", new { opID = 2, sn = "TSK-unknown", name = "x" })).GetBoolean());
        var other = await service.NewLibrary("TSK branch");
        // The new library belongs to sa's owner, so sa's stations listing shows the moved child
        // there.
        Assert.True((await Call("SafeKeeperLibraryModify", new { sn = child, libraryID = other })).GetBoolean());
        var sa = await service.Client("sa", SaPassword);
        var listed = Assert.Single((await Json(await sa.GetAsync($"api/Stations?libraryID={other}"))).EnumerateArray());
        Assert.Equal((child, "TSK renamed"), (listed.GetProperty("sn").GetString(), listed.GetProperty("name").GetString()));
        // The cellsCount change from opID 2 is kept.
        Assert.Equal(20, (await Call("SafeKeeperGet", new { sn = child }))[0].GetProperty("cellsCount").GetInt32());

        // opID 0 deletes the locker. A second delete of the same sn answers false, and
        // SafeKeeperGet then returns an empty array.
        Assert.True((await Call("SafeKeeperModify", new { opID = 0, sn })).GetBoolean());
        Assert.False((await Call("SafeKeeperModify", new { opID = 0, sn })).GetBoolean());
        Assert.Equal(0, (await Call("SafeKeeperGet", new { sn })).GetArrayLength());
        // The child survives its parent's deletion and now counts 1.
        Assert.Equal(1, (await Call("SafeKeepersCountGet", new { sn = child })).GetInt32());
    }

    [Fact]
    public async Task Camera_And_Undeleted_Masters_Of_The_Locker()
    {
        var (sn, library, id) = await Locker();
        // Creates a device and its camera in one statement and returns the camera's id.
        var camera = await service.Scalar<int>(@"WITH d AS (INSERT INTO fd_devices (date_created, ip, port, last_processed_id, library_id) VALUES (now(), '10.17.0.1', 8017, 0, $1) RETURNING id)
            INSERT INTO fd_device_cameras (name, device_id, channel_no, is_active, date_created, is_usb, ip, brightness, contrast, sharpness)
            SELECT 'TSK camera', d.id, 2, true, now(), true, '10.17.0.2', 50, 40, 30 FROM d RETURNING id", library);
        // The locker's id is a mon_stations row, so the camera is attached through that table.
        await service.Scalar<object>("UPDATE mon_stations SET device_camera_id = $1 WHERE id = $2", camera, id);
        var cam = Assert.Single((await Call("SafeKeeperCameraGet", new { sn })).EnumerateArray());
        // The camera's own fields come back together with its device's ip and port.
        Assert.Equal(("TSK camera", "10.17.0.2", true, "10.17.0.1", 8017), (cam.GetProperty("name").GetString(), cam.GetProperty("ip").GetString(), cam.GetProperty("isUsb").GetBoolean(), cam.GetProperty("deviceIp").GetString(), cam.GetProperty("devicePort").GetInt32()));

        // One active card and one marked deleted; both are linked below.
        var (bound, deleted) = (await Master(sn + "-M1"), await Master(sn + "-M2", true));
        // Never linked to the locker, so it must not be listed.
        await Master(sn + "-M3");
        // unnest spreads the id array into one link row per card.
        await service.Scalar<object>("INSERT INTO sk_safekeepers_masters_rfids (master_rfid_id, safe_keeper_id, date_created) SELECT unnest($1::int[]), $2, now()", new[] { bound, deleted }, id);
        // Only the active linked card is returned: the deleted card and the unlinked one are left
        // out.
        var master = Assert.Single((await Call("SafeKeeperMastersGet", new { sn })).EnumerateArray());
        Assert.Equal((bound, "Petrova"), (master.GetProperty("id").GetInt32(), master.GetProperty("lastName").GetString()));
    }

    [Fact]
    public async Task History_Of_A_Cell_Newest_First_And_Master_Events_With_The_Cards_Name()
    {
        var (sn, library, _) = await Locker();
        // Cell 5 is opened with an explicit eventDate and then closed with none; cell 6 is opened.
        // Each call answers true.
        foreach (var (eventTypeId, cellNumber, eventDate) in new[] { (1701, 5, (DateTime?)new DateTime(2020, 1, 1)), (1702, 5, null), (1701, 6, null) })
            Assert.True((await Call("SafeKeeperHistoryAdd", new { sn, cellNumber, eventTypeId, readerRFID = "TSK-R1", readerFIO = "Ivanov", eventDate })).GetBoolean());
        // A master-card event on cell 5, kept apart from the reader history.
        await Call("SafeKeeperHistoryMasterAdd", new { sn, cellNumber = 5, eventTypeId = 1701, masterRfidId = await Master(sn + "-M") });

        var events = await Call("SafeKeeperHistoryByCellNumberGet", new { sn, cell = 5 });
        // The exact two names show the cell-5 history is newest first and holds neither cell 6 nor
        // the master event.
        Assert.Equal(["TSK closed", "TSK opened"], Rows(events, e => e.GetProperty("eventTypeName").GetString()));
        // The explicit eventDate is stored as dateCreated.
        Assert.Equal(new DateTime(2020, 1, 1), events[1].GetProperty("dateCreated").GetDateTime());
        var sa = await service.Client("sa", SaPassword);
        // The web API's admin history for the library returns the master event, with adminFIO
        // built as last name then first name.
        var admin = Assert.Single((await Json(await sa.GetAsync($"api/SafeKeepers/History/Admin?libraryID={library}"))).EnumerateArray());
        Assert.Equal(("Petrova Olga", 5), (admin.GetProperty("adminFIO").GetString(), admin.GetProperty("cellNumber").GetInt32()));
    }

    [Fact]
    public async Task Returns_Open_With_The_Owners_Patron_And_Master_Take_Books_And_Close()
    {
        var (sn, _, _) = await Locker();
        // The locker's calls in this test carry sa's login, whose owner the return is checked
        // against.
        var locker = await service.Client("sa", SaPassword);
        // Registers a patron card under sa's owner so the first return finds a known reader.
        await service.Scalar<object>("INSERT INTO rdr_readers (date_created, name, rfid_code, is_rfid_code_valid, owner_id) SELECT now(), 'TSK known', $1, true, owner_id FROM auth_logins WHERE login = 'sa'", sn + "-P1");
        var master = await Master(sn + "-M");
        // Opens a return on cell 2 for the known patron together with a master card code; the
        // answer is the return's id.
        var first = (await Call("SafeKeeperReturnModify", new { sn, cellNumber = 2, patronCode = sn + "-P1", masterCode = sn + "-M" }, locker)).GetInt32();
        // A patron code with no reader row, given with a name, still opens a return.
        var second = (await Call("SafeKeeperReturnModify", new { sn, cellNumber = 3, patronCode = sn + "-P2", patronName = "TSK new patron" }, locker)).GetInt32();
        Assert.True((await Call("SafeKeeperReturnBodyAdd", new { sn, returnID = second, bookCode = sn + "-B", bookName = "TSK book" })).GetBoolean());
        // The masterCode was resolved to the master card's id.
        Assert.Equal(master, await service.Scalar<int>("SELECT master_id FROM sk_returns WHERE id = $1", first));
        // Another owner's login can't close it.
        var (other, login) = (Guid.NewGuid(), $"tsk-{Guid.NewGuid():N}");
        // Creates a new owner and moves the freshly added login into it.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT $1, 'TSK other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE auth_logins SET owner_id = (SELECT id FROM o) WHERE id = $2", other, await service.AddLogin(login, "tsk"));
        // The foreign owner's login gets -1 and the return stays open.
        Assert.Equal(-1, (await Call("SafeKeeperReturnModify", new { sn, returnID = first }, await service.Client(login, "tsk"))).GetInt32());
        // sa's client closes the return; the answer is its id.
        Assert.Equal(first, (await Call("SafeKeeperReturnModify", new { sn, returnID = first }, locker)).GetInt32());

        // Only the second return is still open.
        var open = Assert.Single((await Call("SafeKeeperReturnsGet", new { sn })).EnumerateArray());
        Assert.Equal((second, 3, "TSK new patron", sn + "-P2"), (open.GetProperty("id").GetInt32(), open.GetProperty("cellNumber").GetInt32(), open.GetProperty("patronName").GetString(), open.GetProperty("patronCode").GetString()));
        var body = Assert.Single((await Call("SafeKeeperReturnBodiesGet", new { sn })).EnumerateArray());
        Assert.Equal((second, sn + "-B", "TSK book"), (body.GetProperty("returnID").GetInt32(), body.GetProperty("bookCode").GetString(), body.GetProperty("bookName").GetString()));
        // Opening a return with no login answers HTTP 500.
        Assert.Equal(HttpStatusCode.InternalServerError, (await Send("SafeKeeperReturnModify", new { sn, cellNumber = 4, patronCode = "x" })).StatusCode);
    }

    [Fact]
    public async Task Orders_Of_The_Locker_Show_Their_State_And_Books()
    {
        var (sn, _, id) = await Locker();
        var (otherSn, _, otherID) = await Locker();
        // Inserts an order in state 1701 with one unprocessed, unverified book and returns the
        // order id.
        async Task<int> Order(Guid locker, string reader) => await service.Scalar<int>(@"WITH o AS (INSERT INTO sk_orders (date_created, number, cell_number, reader_rfid, state_id, safe_keeper_id)
                VALUES (now(), 'TSK', 1, $2, 1701, $1) RETURNING id)
            INSERT INTO sk_order_bodies (date_created, book_rfid, book_info, is_verified, order_id, is_processed) SELECT now(), 'TSK-BOOK', 'TSK book', false, o.id, false FROM o RETURNING order_id", locker, reader);
        // a and b belong to the first locker and foreign to the second, while a and foreign share
        // a reader code.
        var (a, b, foreign) = (await Order(id, "TSK-RA"), await Order(id, "TSK-RB"), await Order(otherID, "TSK-RA"));
        // Both calls name the first locker and both answer true. The second locker's order still
        // keeps its first state, as checked below.
        foreach (var order in new[] { a, foreign })
            Assert.True((await Call("OrderStateModify", new { sn, orderID = order, stateID = 1702 })).GetBoolean());
        // The body is addressed by book RFID and order id alone, without sn.
        await Call("OrderBookProcessedSet", new { bookRFID = "TSK-BOOK", orderID = a });
        await Call("OrderBookVerifiedSet", new { bookRFID = "TSK-BOOK", orderID = b });

        // Only this locker's orders are listed, a now ready and b still new.
        Assert.Equal([(a, "TSK ready"), (b, "TSK new")], Rows(await Call("OrdersBySafeKeeperGet", new { sn }), o => (o.GetProperty("id").GetInt32(), o.GetProperty("stateName").GetString())));
        Assert.Equal("TSK new", Assert.Single((await Call("OrdersBySafeKeeperGet", new { sn = otherSn })).EnumerateArray()).GetProperty("stateName").GetString());
        // Among this locker's orders, only b has reader TSK-RB.
        Assert.Equal(b, Assert.Single((await Call("OrdersByRfidCodeGet", new { sn, rfidCode = "TSK-RB" })).EnumerateArray()).GetProperty("id").GetInt32());
        // Each flag is set only on the body it was called for.
        Assert.Equal([(a, true, false), (b, false, true)], Rows(await Call("OrdersBodiesBySafeKeeperGet", new { sn }),
            x => (x.GetProperty("orderID").GetInt32(), x.GetProperty("isProcessed").GetBoolean(), x.GetProperty("isVerified").GetBoolean())));
    }

    [Fact]
    public async Task Storage_Cells_Are_Occupied_Listed_By_Locker_And_Library_And_Freed_By_Their_Locker()
    {
        var (sn, library, _) = await Locker();
        var (second, _, _) = await Locker(library);
        // Occupies cell 3 with reader data and an explicit dateOpen; the answer is the record's
        // id.
        var kept = (await Call("StoragePutThings", new { sn, cellNo = 3, readerRFID = "TSK-R1", readerFIO = "Ivanov", dateOpen = new DateTime(2020, 2, 2) })).GetInt32();
        var other = (await Call("StoragePutThings", new { sn = second, cellNo = 1 })).GetInt32();
        // An unknown sn answers -1.
        Assert.Equal(-1, (await Call("StoragePutThings", new { sn = "TSK-unknown", cellNo = 1 })).GetInt32());

        var cell = Assert.Single((await Call("StorageOccupiedCellsGet", new { sn })).EnumerateArray());
        Assert.Equal((kept, 3, new DateTime(2020, 2, 2)), (cell.GetProperty("id").GetInt32(), cell.GetProperty("cellNo").GetInt32(), cell.GetProperty("dateOpen").GetDateTime()));
        // Both lockers share a library, so the library list holds both records. The ids are sorted
        // because the response order is not checked.
        Assert.Equal([(kept, sn), (other, second)], Rows(await Call("StorageOccupiedCellsByLibraryGet", new { sn }), c => (c.GetProperty("id").GetInt32(), c.GetProperty("sn").GetString())).OrderBy(c => c.Item1));

        // The second locker tries to free the first locker's record.
        await Call("StoragePickupThings", new { sn = second, recID = kept });
        // The record is still occupied, since it was not freed by its own locker.
        Assert.Single((await Call("StorageOccupiedCellsGet", new { sn })).EnumerateArray());
        // Its own locker frees it and answers true.
        Assert.True((await Call("StoragePickupThings", new { sn, recID = kept })).GetBoolean());
        // Only the second locker's record remains in the library.
        Assert.Equal(other, Assert.Single((await Call("StorageOccupiedCellsByLibraryGet", new { sn })).EnumerateArray()).GetProperty("id").GetInt32());
    }
}
