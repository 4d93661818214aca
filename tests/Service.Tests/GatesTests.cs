/*
 * Tests the gate monitoring API under api/Gates as sa: adding and editing gates, per-day alarm and
 * counter totals, searchable alarm history, event monitoring filtered by type, and the two Excel
 * exports. Gate seeds the shared reference tables, creates a fresh library, adds one gate through
 * the API and reads the gate's id back from the list. Data rows are inserted straight into the
 * tables so that counts and sort orders are exact. Several tests then move a library to a newly
 * inserted owner by SQL and check that sa's requests stop reaching that library's gates and data.
 */
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class GatesTests(ServiceFixture service)
{
    /// <summary>
    /// A library of sa's owner with one gate added through the API; the gate and event types are
    /// the test's own rows.
    /// </summary>
    async Task<(HttpClient sa, Guid library, Guid gate)> Gate(string name)
    {
        // Reference rows use fixed ids that the tests refer to by number: gate type 2 with configs
        // 1 and 2, and events 201 (Errors) and 202 (Info). ON CONFLICT DO NOTHING lets every test
        // call this again.
        await service.Scalar<object>(@"INSERT INTO mon_gate_types (id, name) VALUES (1, 'RF'), (2, 'RFID') ON CONFLICT DO NOTHING;
            INSERT INTO mon_gate_cfg_types (id, name, type_id) VALUES (1, 'Single', 2), (2, 'Double', 2) ON CONFLICT DO NOTHING;
            INSERT INTO mon_event_types (id, name) VALUES (1, 'Errors'), (2, 'Info') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) VALUES (201, 'Offline', 1, 1), (202, 'Online', 2, 1) ON CONFLICT DO NOTHING");
        var library = await service.NewLibrary();
        var sa = await service.Client("sa", SaPassword);
        // The POST replies with a bool, which must be true for the gate to count as added.
        Assert.True(await (await sa.PostAsJsonAsync("api/Gates", new { name, ipAddress = "10.0.0.5", ipPort = 4001, typeID = 2, configTypeID = 1, libraryID = library, counterName = "Counter", counterIpAddress = "10.0.0.6", counterIpPort = 4002 })).Content.ReadFromJsonAsync<bool>());
        // The library is new, so the first listed gate is the one just added.
        var gate = (await Json(await sa.GetAsync($"api/Gates/List?libraryID={library}")))[0].GetProperty("id").GetGuid();
        return (sa, library, gate);
    }

    [Fact]
    public async Task Gates_Are_Added_Edited_And_Listed_With_Their_Types()
    {
        var (sa, library, gate) = await Gate("Entrance");
        var types = await Json(await sa.GetAsync("api/Gates/Types"));
        // Types returns rows that pair a typeID with a configTypeName; type 2 must be listed with
        // the Double config seeded above.
        Assert.Contains(types.EnumerateArray(), t => t.GetProperty("typeID").GetInt32() == 2 && t.GetProperty("configTypeName").GetString() == "Double");

        // PUT with the gate's id edits it in place; the listing below shows the new name, address,
        // config and counter fields.
        await sa.PutAsJsonAsync("api/Gates", new { id = gate, name = "Entrance A", ipAddress = "10.0.0.9", ipPort = 4001, typeID = 2, configTypeID = 2, libraryID = library, counterName = "Counter B", counterIpAddress = "10.0.0.6", counterIpPort = 4003 });
        // This gate is sent without counter fields, so its counterName comes back as JSON null.
        await sa.PostAsJsonAsync("api/Gates", new { name = "Back door", ipAddress = "10.0.0.7", typeID = 1, configTypeID = 1, libraryID = library });

        var gates = (await Json(await sa.GetAsync($"api/Gates/List?libraryID={library}"))).EnumerateArray().ToDictionary(g => g.GetProperty("name").GetString());
        // Order sorts the names, so the assertion holds whatever order the list uses.
        Assert.Equal(["Back door", "Entrance A"], gates.Keys.Order());
        var edited = gates["Entrance A"];
        Assert.Equal(("10.0.0.9", "Double", "Counter B", 4003), (edited.GetProperty("ipAddress").GetString(), edited.GetProperty("configTypeName").GetString(),
            edited.GetProperty("counterName").GetString(), edited.GetProperty("counterIpPort").GetInt32()));
        Assert.Equal(JsonValueKind.Null, gates["Back door"].GetProperty("counterName").ValueKind);

        // Another owner's gate is not edited, and no gate is added to or moved into another owner's library.
        var (_, foreign, foreignGate) = await Gate("Foreign");
        // One statement inserts a new owner tied to the first internals row and moves the foreign
        // library to it; the CTE's RETURNING id feeds the UPDATE.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'Gates foreign', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $1", foreign);
        // This line tries to take the foreign gate into sa's library, the next tries to add a gate
        // to the foreign library, and the one after tries to move sa's own gate there.
        await sa.PutAsJsonAsync("api/Gates", new { id = foreignGate, name = "Taken", ipAddress = "10.0.0.8", typeID = 2, configTypeID = 1, libraryID = library });
        await sa.PostAsJsonAsync("api/Gates", new { name = "Sent", ipAddress = "10.0.0.8", typeID = 2, configTypeID = 1, libraryID = foreign });
        await sa.PutAsJsonAsync("api/Gates", new { id = gate, name = "Entrance A", ipAddress = "10.0.0.9", typeID = 2, configTypeID = 2, libraryID = foreign });
        // string_agg over the foreign library's gates yielding only Foreign shows that none of the
        // three requests changed that library.
        Assert.Equal("Foreign", await service.Scalar<string>("SELECT string_agg(name, ',') FROM mon_gates WHERE library_id = $1", foreign));
    }

    [Fact]
    public async Task Alarms_And_Counters_Are_Counted_Per_Day_And_Exported_On_Two_Sheets()
    {
        var (sa, library, gate) = await Gate("Counted");
        // Four alarms: two on the first day, one on the second, and one on the third, which lies
        // outside the period.
        await service.Scalar<object>(@"INSERT INTO mon_gates_eas (gate_id, date_value, uid) VALUES ($1, '2026-12-01 10:00', 'T1'), ($1, '2026-12-01 23:00', 'T2'), ($1, '2026-12-02 09:00', 'T1'), ($1, '2026-12-03 09:00', 'T1')", gate);
        // Two counter rows on the first day and one on the third, which lies outside the period.
        await service.Scalar<object>(@"INSERT INTO mon_gates_counters (gate_id, date_value, value_in, value_out) VALUES ($1, '2026-12-01 10:00', 5, 3), ($1, '2026-12-01 18:00', 2, 4), ($1, '2026-12-03 10:00', 1, 1)", gate);
        // dateEnd names the last day included, so the second day's alarm counts and the third
        // day's does not.
        var period = $"gateID={gate}&dateStart=2026-12-01&dateEnd=2026-12-02";

        var alarms = await Json(await sa.GetAsync($"api/Gates/Alarms?{period}"));
        // One row per day with alarms: 2 for the first day and 1 for the second.
        Assert.Equal([2, 1], alarms.EnumerateArray().Select(a => a.GetProperty("alarmsCount").GetInt32()));
        var counters = (await Json(await sa.GetAsync($"api/Gates/Counters?{period}")))[0];
        // The first counters row holds the first day's two readings summed: 5+2 in and 3+4 out
        // give 7 each.
        Assert.Equal((7, 7), (counters.GetProperty("valueIn").GetInt32(), counters.GetProperty("valueOut").GetInt32()));

        // The Excel report is read back with ClosedXML straight from the response stream.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Gates/Report/Excel?{period}")).Content.ReadAsStreamAsync());
        var sheets = workbook.Worksheets.ToList();
        // Alarms are on the first sheet and counters on the second, in that order.
        Assert.Equal(["Тревоги", "Счётчик посетителей"], sheets.Select(s => s.Name));
        Assert.Equal(("Дата", "Количество тревог"), (sheets[0].Cell(1, 1).GetString(), sheets[0].Cell(1, 2).GetString()));
        // Row 2 holds the first day as a real date cell and its 2 alarms as a number.
        Assert.Equal(new DateTime(2026, 12, 1), sheets[0].Cell(2, 1).GetDateTime());
        Assert.Equal(2, sheets[0].Cell(2, 2).GetDouble());
        // The counter sheet's second column holds the in count, which is 7 for the first day.
        Assert.Equal(("Вошло", 7.0), (sheets[1].Cell(1, 2).GetString(), sheets[1].Cell(2, 2).GetDouble()));

        // Once the library is another owner's, sa gets none of the gate's alarms, counters or events.
        await service.Scalar<object>(@"WITH e AS (INSERT INTO mon_gates_event_histories (date_value, gate_id, event_id, comment, count) VALUES ('2026-12-01 08:00', $2, 201, '', 1)),
            o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'Gates other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $1", library, gate);
        // The event row inserted just above gives Monitoring data to lose, so an empty Monitoring
        // result comes from the ownership change and not from an empty table; the same holds for
        // alarms and counters.
        foreach (var part in new[] { "Alarms", "Counters", "History", "Monitoring" })
            Assert.Empty((await Json(await sa.GetAsync($"api/Gates/{part}?{period}"))).EnumerateArray());
    }

    [Fact]
    public async Task Alarm_History_Is_Searched_Sorted_Paged_And_Exported()
    {
        var (sa, library, gate) = await Gate("Watched");
        // A book whose code equals the TAG1 alarm uid, so those alarm rows carry its name and
        // isBook 1.
        await service.Scalar<object>(@"INSERT INTO lib_books (date_created, book_code, book_name, is_book, library_id, is_special) VALUES (now(), 'TAG1', 'Anna Karenina', 1, $1, false)", library);
        // The search "tag" matches three of the four alarms (TAG1 twice and TAGX) against the
        // upper-case uids; OTHER is left out.
        await service.Scalar<object>(@"INSERT INTO mon_gates_eas (gate_id, date_value, uid) VALUES ($1, '2026-12-01 10:00', 'TAG1'), ($1, '2026-12-01 12:00', 'TAGX'), ($1, '2026-12-02 09:00', 'TAG1'), ($1, '2026-12-02 10:00', 'OTHER')", gate);

        // The expected page fits a newest-first order: second-day TAG1, then TAGX, then first-day
        // TAG1. Skipping one row and taking two gives TAGX and the first-day TAG1.
        var page = await Json(await sa.GetAsync($"api/Gates/History?gateID={gate}&searchString=tag&sortID=3&sortDirection=1&rowsOnPage=2&rowsOffset=1"));
        Assert.Equal(["TAGX", "TAG1"], page.EnumerateArray().Select(h => h.GetProperty("uid").GetString()));
        // rowsCount is the total number of matches before paging, which is 3.
        Assert.Equal(3, page[0].GetProperty("rowsCount").GetInt32());
        Assert.Equal(("Anna Karenina", 1), (page[1].GetProperty("bookName").GetString(), page[1].GetProperty("isBook").GetInt32()));
        // TAGX matches no book code, so isBook is 0.
        Assert.Equal(0, page[0].GetProperty("isBook").GetInt32());

        // Paging does not limit the export: with rowsOnPage=1 the sheet still has a header plus
        // all three matches, so its last used row is 4.
        using var workbook = new XLWorkbook(await (await sa.GetAsync($"api/Gates/History/Excel?gateID={gate}&searchString=tag&sortID=3&sortDirection=1&rowsOnPage=1")).Content.ReadAsStreamAsync());
        var sheet = workbook.Worksheet("История тревог");
        Assert.Equal(["ID ворот", "Дата и время", "Название книги", "RFID"], Enumerable.Range(1, 4).Select(c => sheet.Cell(1, c).GetString()));
        Assert.Equal(4, sheet.LastRowUsed().RowNumber());
        // The first data row is the newest TAG1 alarm, which carries the book's name in column 3.
        Assert.Equal("Anna Karenina", sheet.Cell(2, 3).GetString());
    }

    [Fact]
    public async Task Gate_Events_Are_Filtered_By_Type_Sorted_And_Paged()
    {
        var (sa, _, gate) = await Gate("Monitored");
        // Three Offline events (201, Errors) with counts 1, 3 and 2, and one Online event (202,
        // Info) with count 5, spread over three days.
        await service.Scalar<object>(@"INSERT INTO mon_gates_event_histories (date_value, gate_id, event_id, comment, count)
            VALUES ('2026-12-01 08:00', $1, 201, '', 1), ('2026-12-01 09:00', $1, 202, '', 5), ('2026-12-02 08:00', $1, 201, '', 3), ('2026-12-03 08:00', $1, 201, '', 2)", gate);

        // filterID 1 keeps the Errors events. The expected page fits a descending sort on count,
        // so the counts 3, 2, 1 give 3 and 2 on a two-row page.
        var page = await Json(await sa.GetAsync($"api/Gates/Monitoring?gateID={gate}&filterID=1&sortID=8&sortDirection=1&rowsOnPage=2"));
        Assert.Equal([3, 2], page.EnumerateArray().Select(e => e.GetProperty("count").GetInt32()));
        // rowsCount reports all 3 filtered events, although the page holds only 2.
        Assert.Equal((3, "Offline", "Errors"), (page[0].GetProperty("rowsCount").GetInt32(), page[0].GetProperty("eventName").GetString(), page[0].GetProperty("eventTypeName").GetString()));

        // With a one-day period and no filter, both events of that day come back, Offline and
        // Online.
        var period = await Json(await sa.GetAsync($"api/Gates/Monitoring?gateID={gate}&dateStart=2026-12-01&dateEnd=2026-12-01"));
        Assert.Equal(2, period.GetArrayLength());
    }
}
