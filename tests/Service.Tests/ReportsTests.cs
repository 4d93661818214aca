/*
 * Seeds a library with devices of each monitored kind and their history over two fixed days, then
 * checks the report endpoints against numbers worked out by hand from those rows. Equipment writes
 * the shared type rows, then one new library with all its history in a single statement, and
 * returns sa's client. Today adds current-day activity, partly through the devices' own endpoints
 * and partly by direct inserts. The dashboard, period, advanced and Excel reports are each read
 * per library, so the expected numbers cover only that library's rows.
 */
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using Service.Utils.ExcelDoc.Dictionaries.DesktopReaders;
using Service.Utils.ExcelDoc.Dictionaries.Gates;
using Service.Utils.ExcelDoc.Dictionaries.SafeKeepers;
using Service.Utils.ExcelDoc.Dictionaries.Skud;
using Service.Utils.ExcelDoc.Dictionaries.SmartShelves;
using Service.Utils.ExcelDoc.Dictionaries.Stations;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class ReportsTests(ServiceFixture service)
{
    /// <summary>
    /// Two whole days; the per-day figures below are period totals divided by 2.
    /// </summary>
    const string Period = "dateStart=2026-03-01&dateEnd=2026-03-02";

    /// <summary>
    /// A new library of sa's owner with two devices of each kind (and a vending) and their rows of
    /// 2026-03-01 and 2026-03-02; the type rows are the test's own.
    /// </summary>
    async Task<(HttpClient sa, Guid library)> Equipment()
    {
        // Type rows use fixed ids with ON CONFLICT DO NOTHING, so calling Equipment from several
        // tests, or against rows that already exist, does not fail.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (1, 'Self-service'), (3, 'Smart shelf'), (4, 'Safekeeper'), (7, 'Vending') ON CONFLICT DO NOTHING;
            INSERT INTO mon_event_types (id, name) VALUES (11, 'Operations') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (3, 'Signed in', 11, 1), (5, 'Issued', 11, 1), (6, 'Returned', 11, 1) ON CONFLICT DO NOTHING;
            INSERT INTO mon_gate_types (id, name) VALUES (1, 'RF') ON CONFLICT DO NOTHING;
            INSERT INTO mon_gate_cfg_types (id, name, type_id) VALUES (1, 'Single', 1) ON CONFLICT DO NOTHING;
            INSERT INTO sk_safekeeper_types (id, name) VALUES (401, 'SK keeping') ON CONFLICT DO NOTHING;
            INSERT INTO sk_order_states (id, name) VALUES (1, 'New') ON CONFLICT DO NOTHING;
            INSERT INTO mon_device_cfg_types (id, name) VALUES (2, 'Reader A') ON CONFLICT DO NOTHING;
            INSERT INTO mon_device_types (id, name, device_cfg_type_id) VALUES (1401, 'Desk reader', 2) ON CONFLICT DO NOTHING;
            INSERT INTO acs_readers_types (id, name, ports_count) VALUES (1201, 'Skud reader', 4) ON CONFLICT DO NOTHING");
        // Each call makes a new library, so seeded counts never add up across tests.
        var library = await service.NewLibrary("Reports");
        // Written as one statement of data-modifying CTEs. PostgreSQL runs each of them even when
        // the final query doesn't read it, and all share one snapshot, so new ids pass between
        // them only through RETURNING. A station's serial number is its name followed by the
        // library id, which is how Today addresses it. Seeded totals: Gate A has 3 alarms and Gate
        // B 1; Locker A has 2 cell openings and Locker B 1; Desk A has 5 OK operations and Desk B
        // 3; Main door has 2 passes and Side door 1.
        await service.Scalar<object>(@"WITH
            g AS (INSERT INTO mon_gates (id, name, ip, type_id, cfg_type_id, library_id, date_created)
                  SELECT gen_random_uuid(), n, '10.0.0.1', 1, 1, $1, now() FROM unnest(ARRAY['Gate A', 'Gate B']) n RETURNING id, name),
            ga AS (INSERT INTO mon_gates_eas (gate_id, date_value, uid) SELECT g.id, v.d::timestamp, v.t FROM g
                   JOIN (VALUES ('Gate A', '2026-03-01 10:00', 'T1'), ('Gate A', '2026-03-02 09:00', 'T1'), ('Gate A', '2026-03-02 10:00', 'T2'),
                                ('Gate B', '2026-03-02 12:00', 'T3')) v(n, d, t) ON v.n = g.name),
            s AS (INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id)
                  SELECT gen_random_uuid(), now(), v.n, v.t, v.n || $1::text, $1
                  FROM (VALUES ('Station A', 1), ('Station B', 1), ('Shelf A', 3), ('Shelf B', 3), ('Locker A', 4), ('Locker B', 4), ('Vending C', 7)) v(n, t)
                  RETURNING id, name),
            se AS (INSERT INTO mon_stations_event_histories (station_id, date_event, event_id, message, count, user_code) SELECT s.id, v.d::timestamp, v.e, v.b, v.c, v.r FROM s
                   JOIN (VALUES ('Station A', '2026-03-01 10:00', 5, 'Book 1', null, 'R1'), ('Station A', '2026-03-02 10:00', 6, 'Book 1', 2, 'R2'),
                                ('Station B', '2026-03-02 11:00', 5, 'Book 2', 1, 'R1'), ('Station B', '2026-03-01 09:00', 3, null, 1, 'R9'),
                                ('Shelf A', '2026-03-01 10:00', 6, 'Book 3', 1, 'R3'), ('Shelf B', '2026-03-02 10:00', 6, 'Book 4', 1, 'R4'),
                                ('Shelf B', '2026-03-02 12:00', 5, 'Book 4', 1, 'R4')) v(n, d, e, b, c, r) ON v.n = s.name),
            k AS (INSERT INTO sk_safekeepers (id, date_created, cells_count, is_deleted, safe_keeper_type_id, cell_shift, is_new_keeper, storage_time)
                  SELECT s.id, now(), 12, false, 401, 0, false, 0 FROM s WHERE s.name IN ('Locker A', 'Locker B', 'Vending C') RETURNING id),
            kc AS (INSERT INTO sk_storage_cells (reader_rfid, cell_no, safe_keeper_id, date_open) SELECT 'R1', 1, s.id, v.d::timestamp FROM s
                   JOIN (VALUES ('Locker A', '2026-03-01 10:00'), ('Locker A', '2026-03-01 11:00'), ('Locker B', '2026-03-02 10:00')) v(n, d) ON v.n = s.name),
            ko AS (INSERT INTO sk_orders (date_created, number, reader_rfid, state_id, safe_keeper_id) SELECT '2026-03-02 12:00', 'O1', 'R1', 1, s.id FROM s WHERE s.name = 'Locker A'),
            m AS (INSERT INTO sk_masters_rfids (date_created, rfid, is_deleted, owner_id) SELECT now(), 'M-' || $1::text, false, owner_id FROM lib_libraries WHERE id = $1 RETURNING id),
            kv AS (INSERT INTO sk_vending_books (vending_station_id, cell_number, book_code, book_name, master_id, user_code, date_in, date_out)
                   SELECT s.id, 1, 'VB1', 'Vending book', m.id, 'R5', '2026-03-01 10:00', '2026-03-02 10:00' FROM s, m WHERE s.name = 'Vending C'),
            d AS (INSERT INTO mon_devices (id, date_created, name, type_id, library_id) SELECT gen_random_uuid(), now(), n, 1401, $1 FROM unnest(ARRAY['Desk A', 'Desk B']) n RETURNING id, name),
            dd AS (INSERT INTO mon_device_data (date_value, hour_value, device_id, soft_online_count, device_ok_count, device_error_count) SELECT v.d::timestamp, v.h, d.id, 1, v.ok, v.err FROM d
                   JOIN (VALUES ('Desk A', '2026-03-01', 10, 5, 0), ('Desk B', '2026-03-02', 11, 3, 1), ('Desk B', '2026-03-02', 12, 0, 2)) v(n, d, h, ok, err) ON v.n = d.name),
            n AS (INSERT INTO acs_entrances (name, library_id) SELECT n, $1 FROM unnest(ARRAY['Main door', 'Side door']) n RETURNING id, name),
            r AS (INSERT INTO acs_readers (name, entrance_id, reader_type_id) SELECT 'Reader ' || n.name, n.id, 1201 FROM n RETURNING id, name)
            INSERT INTO acs_events_histories (event_date, rfid_code, client_name, reader_id, reader_port_number) SELECT v.d::timestamp, v.c, 'Client', r.id, 1 FROM r
            JOIN (VALUES ('Reader Main door', '2026-03-01 09:00', 'C1'), ('Reader Main door', '2026-03-01 10:00', 'C1'), ('Reader Side door', '2026-03-02 10:00', 'C2')) v(n, d, c) ON v.n = r.name", library);
        return (await service.Client("sa", SaPassword), library);
    }

    /// <summary>
    /// Today's operations: through the devices' own calls where they have one, else as the hardware
    /// writes them.
    /// </summary>
    async Task Today(Guid library)
    {
        // A client without a token, calling the service as a device does.
        var device = service.CreateClient();
        // Station A returns Book 5 with count 3 (event 6), Shelf A issues Book 6 (event 5), Locker
        // A stores into cell 2, and Desk A reports 4 OK operations.
        await device.PostAsJsonAsync("api.svc/it/StationEventAdd", new { sn = $"Station A{library}", eventID = 6, userCode = "R7", message = "Book 5", count = 3 });
        await device.PostAsJsonAsync("api.svc/it/StationEventAdd", new { sn = $"Shelf A{library}", eventID = 5, userCode = "R7", message = "Book 6" });
        await device.PostAsJsonAsync("api.svc/it/StoragePutThings", new { sn = $"Locker A{library}", cellNo = 2, readerRFID = "R7", readerFIO = "Ivanov" });
        // The device endpoint takes the desk's id as a string, read here from the seeded row.
        var desk = await service.Scalar<Guid>("SELECT id FROM mon_devices WHERE library_id = $1 AND name = 'Desk A'", library);
        await device.PostAsJsonAsync("api.svc/easybookdll/DeviceDataAdd", new { deviceID = desk.ToString(), softOnlineCount = 1, deviceOKCount = 4, deviceErrorCount = 0 });
        // Gate and ACS rows are written directly at localtimestamp, the database's current local
        // time. This adds one alarm, T4, on Gate B and two passes of C1 at Main door, one row per
        // array element.
        await service.Scalar<object>(@"WITH g AS (INSERT INTO mon_gates_eas (gate_id, date_value, uid) SELECT id, localtimestamp, 'T4' FROM mon_gates WHERE library_id = $1 AND name = 'Gate B')
            INSERT INTO acs_events_histories (event_date, rfid_code, client_name, reader_id, reader_port_number)
            SELECT localtimestamp, c, 'Client', r.id, 1 FROM acs_readers r JOIN acs_entrances n ON n.id = r.entrance_id, unnest(ARRAY['C1', 'C1']) c
            WHERE n.library_id = $1 AND n.name = 'Main door'", library);
    }

    /// <summary>
    /// The named members of a report row, joined with " | ".
    /// </summary>
    static string Row(JsonElement row, params string[] names) => string.Join(" | ", names.Select(n => row.GetProperty(n).ToString()));

    [Fact]
    public async Task Dashboard_Counts_The_Devices_And_Todays_Operations_Of_Each_Kind()
    {
        var (sa, library) = await Equipment();
        await Today(library);

        var dashboard = await Json(await sa.GetAsync($"api/Reports/Dashboard?libraryID={library}"));
        // By the values, the 3 devices are Locker A, Locker B and Vending C. Among today's
        // operations, 3 is Station A's count, 4 the desk's OK count and 2 the two passes at Main
        // door.
        Assert.Equal(["2", "2", "2", "3", "2", "2"], Column(dashboard, "devicesCount"));
        Assert.Equal(["1", "3", "1", "1", "4", "2"], Column(dashboard, "operationsToday"));
        // Once the library is another owner's, sa's login asking for that owner gets none of its rows.
        var owner = Guid.NewGuid();
        // Creates an owner tied to the first internals row and moves the library to it.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT $1, 'Reports other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $2", owner, library);
        var foreign = await Json(await sa.GetAsync($"api/Reports/Dashboard?libraryID={library}&ownerID={owner}"));
        Assert.All(Column(foreign, "devicesCount"), c => Assert.Equal("0", c));
    }

    [Fact]
    public async Task Period_Reports_Count_Each_Kind_Over_Whole_Days_Of_Two_Devices()
    {
        var (sa, library) = await Equipment();
        // Returns the first row of a period report; the period text can be swapped to test its
        // bounds.
        async Task<JsonElement> Report(string kind, string period = Period) => (await Json(await sa.GetAsync($"api/Reports/{kind}?{period}&libraryID={library}")))[0];

        // Gates: 4 alarms over 2 days make 2 per day, Gate A has 3 and Gate B 1. Tags T1, T2 and
        // T3 count as 3 books, and Gate B's 12:00 alarm on the second day is the last.
        Assert.Equal("2 | 4 | 3 | 1 | 3 | Gate A | Gate B | Gate B | 2026-03-02T12:00:00", Row(await Report("Gates"),
            "alarmsPerDay", "alarmsByPeriod", "maxAVGAlarmsPerDay", "minAVGAlarmsPerDay", "booksByPeriod", "mostActiveSystem", "leastActiveSystem", "lastSystem", "lastAlarmDate"));
        // Stations: Station A's issue with a null count and its return with count 2 give 3, and
        // Station B's issue gives 1; its sign-in (event 3) adds nothing. That makes 4 in all and 2
        // per day, with readers R1 and R2, since R9 only signed in.
        Assert.Equal("2 | 4 | 3 | 1 | 2 | Station A | Station B | Station B", Row(await Report("Stations"),
            "operationsPerDay", "operationsByPeriod", "maxAVGOperationsPerDay", "minAVGOperationsPerDay", "readersByPeriod", "mostActiveStation", "leastActiveStation", "lastStation"));
        // Smart shelves count only returns (event 6), one on each shelf: 2 in all, 1 per day,
        // readers R3 and R4. Shelf B's later issue doesn't move the last return date.
        Assert.Equal("1 | 2 | 2 | Shelf B | 2026-03-02T10:00:00", Row(await Report("SmartShelves"),
            "returnsPerDay", "returnsByPeriod", "readersByPeriod", "lastStation", "lastReturnDate"));
        // Safekeepers count the 3 cell openings, 1.5 per day; Locker A's 2 is the most and Locker
        // B's opening is the last.
        Assert.Equal("1.5 | 3 | 2 | 1 | Locker A | Vending C | Locker B", Row(await Report("SafeKeepers"),
            "putThingsPerDay", "putThingsByPeriod", "maxAVGPutThingsPerDay", "minAVGPutThingsPerDay", "mostActiveStation", "leastActiveStation", "lastStation"));
        // Desktop readers sum OK counts, 5 + 3 + 0 = 8, which is 4 per day, with Desk A at 5 and
        // Desk B at 3. The 12:00 hour has no OK operation, so the last operation is the 11:00
        // hour.
        Assert.Equal("4 | 8 | 5 | 3 | Desk A | Desk B | 2026-03-02T11:00:00", Row(await Report("DesktopReaders"),
            "operationsPerDay", "operationsByPeriod", "maxAVGOperationsPerDay", "minAVGOperationsPerDay", "mostActiveDevice", "lastDevice", "lastOperationDate"));
        var skud = await Report("SKUD");
        // Three passes by clients C1 and C2 give 1.5 per day, and C1 and C2 are the two readers
        // counted.
        Assert.Equal("1.5 | 3 | 2 | Main door | Side door", Row(skud, "passesPerDay", "passesByPeriod", "readersByPeriod", "mostActiveEntrance", "lastEntrance"));
        // The last entrance also reports which library it belongs to.
        Assert.Equal(library, skud.GetProperty("lastEntranceLibraryID").GetGuid());

        // The end date is the whole day; an open start takes the first day with alarms.
        Assert.Equal("1 | 1", Row(await Report("Gates", "dateEnd=2026-03-01"), "alarmsPerDay", "alarmsByPeriod"));
    }

    [Fact]
    public async Task Advanced_Reports_Count_Each_Device_Today_This_Week_Month_And_Overall()
    {
        var (sa, library) = await Equipment();
        await Today(library);
        // Advanced reports return one row per device, keyed here by name; today's rows come from
        // Today.
        async Task<Dictionary<string, JsonElement>> Advanced(string kind) =>
            (await Json(await sa.GetAsync($"api/Reports/{kind}/Advanced?libraryID={library}"))).EnumerateArray().ToDictionary(r => r.GetProperty("name").GetString());

        var gates = await Advanced("Gates");
        // Gate B's 2 overall are seeded T3 plus today's T4, which is also its last book.
        Assert.Equal("1 | 1 | 1 | 2 | T4", Row(gates["Gate B"], "alarmsToday", "alarmsByLastWeek", "alarmsByCurrentMonth", "alarmsOverall", "lastBook"));
        var stations = await Advanced("Stations");
        // Station A: today's return counts 3 by its count, overall returns are 2 + 3 = 5, and its
        // seeded issue with a null count counts as 1. Event 6 and Book 5 are the latest.
        Assert.Equal("0 | 3 | 3 | 1 | 5 | 6 | Book 5", Row(stations["Station A"], "checkoutsToday", "checkinsToday", "checkinsByLastWeek", "checkoutsOverall",
            "checkinsOverall", "lastOperationEventID", "lastBook"));
        // Shelf A: today's issue counts as a book take, and the seeded return as a check-in.
        Assert.Equal("1 | 0 | 1 | 1", Row((await Advanced("SmartShelves"))["Shelf A"], "booktakesToday", "checkinsToday", "booktakesOverall", "checkinsOverall"));
        var lockers = await Advanced("SafeKeepers");
        // Locker A: today's put is 1 of 3 keepings along with the two seeded openings, plus its
        // one order. Vending C has no cells but one vending book.
        Assert.Equal("1 | 1 | 3 | 1 | 0", Row(lockers["Locker A"], "keepingsToday", "keepingsByCurrentMonth", "keepingsOverall", "ordersOverall", "vendingsOverall"));
        Assert.Equal("0 | 1", Row(lockers["Vending C"], "keepingsOverall", "vendingsOverall"));
        // Desk A: today's 4 OK plus the seeded 5 make 9.
        Assert.Equal("4 | 9", Row((await Advanced("DesktopReaders"))["Desk A"], "operationsToday", "operationsOverall"));
        // Main door: today's two C1 passes are one unique client; with the two seeded C1 passes
        // that makes 4 overall and still 1 unique.
        Assert.Equal("2 | 1 | 4 | 1", Row((await Advanced("SKUD"))["Main door"], "passesToday", "uniquePassesToday", "passesOverall", "uniquePassesOverall"));
    }

    [Fact]
    public async Task Workbooks_Hold_The_Period_Reports_On_Six_Sheets_And_Each_Advanced_Report()
    {
        var (sa, library) = await Equipment();
        // Loads the response stream as a workbook. This test doesn't call Today, so only seeded
        // rows count.
        async Task<XLWorkbook> Workbook(string url) => new(await (await sa.GetAsync($"api/Reports/{url}")).Content.ReadAsStreamAsync());

        using var dashboard = await Workbook($"Dashboard/Excel?{Period}&libraryID={library}");
        // The period dashboard has one sheet per kind, in this order.
        Assert.Equal(["Противокражные системы", "Станции самообслуживания", "Настольные считыватели", "Камеры хранения", "Умные полки", "СКУД"], dashboard.Worksheets.Select(s => s.Name));
        Assert.Equal(GatesReportColumnHeaders.Mapping.Values, Headers(dashboard.Worksheet(1)));
        // ClosedXML numbers sheets from 1. Cell B2 of the gates, desktop readers and SKUD sheets
        // matches their period totals of 4, 8 and 3.
        Assert.Equal((4, 8, 3), (dashboard.Worksheet(1).Cell(2, 2).GetValue<int>(), dashboard.Worksheet(3).Cell(2, 2).GetValue<int>(), dashboard.Worksheet(6).Cell(2, 2).GetValue<int>()));

        // Each advanced export has a header row and one row per device, so safekeepers have 3 rows
        // for both lockers and the vending. Its sheet title differs from the dashboard's
        // safekeepers sheet.
        foreach (var (kind, title, mapping, rows) in new[] {
            ("Gates", "Противокражные системы", GatesAdvancedReportColumnHeaders.Mapping, 2), ("Stations", "Станции самообслуживания", StationsAdvancedReportColumnHeaders.Mapping, 2),
            ("DesktopReaders", "Настольные считыватели", DesktopReadersAdvancedReportColumnHeaders.Mapping, 2), ("SafeKeepers", "Камеры хранения и бронирования", SafeKeepersAdvancedReportColumnHeaders.Mapping, 3),
            ("SmartShelves", "Умные полки", SmartShelvesAdvancedReportColumnHeaders.Mapping, 2), ("SKUD", "СКУД", SkudAdvancedReportColumnHeaders.Mapping, 2) })
        {
            // Advanced exports take no period, only the library.
            using var workbook = await Workbook($"{kind}/Advanced/Excel?libraryID={library}");
            var sheet = workbook.Worksheet(1);
            Assert.Equal((title, rows + 1), (sheet.Name, sheet.LastRowUsed().RowNumber()));
            Assert.Equal(mapping.Values, Headers(sheet));
        }
    }
}
