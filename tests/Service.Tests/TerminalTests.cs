/*
 * Tests the station-facing endpoints under api.svc/it by posting JSON bodies from an
 * unauthenticated client and checking the answers. Where an endpoint writes rows, the test reads
 * the database directly through the fixture's Scalar. Each test first calls Station, which seeds
 * station types and events and registers a fresh station with a random serial number in a new
 * library, so tests never share a station. Some checks go through the administrator API with an sa
 * client, to show that data a station wrote or changed appears there.
 */
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// The devices' own API (api.svc/it), called anonymously with the station's serial number.
/// </summary>
[Collection("service")]
public class TerminalTests(ServiceFixture service)
{
    /// <summary>
    /// Creates a new client for every call and sends no credentials. The endpoints identify the
    /// station by the sn in the body, not by a login.
    /// </summary>
    Task<HttpResponseMessage> Send(string path, object body) => service.CreateClient().PostAsJsonAsync($"api.svc/it/{path}", body);

    /// <summary>
    /// Parses the response with Json from ServiceFixture. Used where the endpoint answers a JSON
    /// value, array or scalar.
    /// </summary>
    async Task<JsonElement> Call(string path, object body) => await Json(await Send(path, body));

    /// <summary>
    /// Reads the raw body for endpoints that answer a bare string, such as CoordinatesGet and
    /// StationConfigGet, which Json would not parse as plain text.
    /// </summary>
    async Task<string> Text(string path, object body) => await (await Send(path, body)).Content.ReadAsStringAsync();

    /// <summary>
    /// A station of a new library of sa's owner, registered through StationAdd; the station types
    /// and events are the test's own rows (named as StationsTests names them).
    /// </summary>
    async Task<(string sn, Guid library, Guid id)> Station(int type = 1)
    {
        service.CreateClient().Dispose(); // the service makes its database when it starts
        // ON CONFLICT DO NOTHING lets every test run this seeding against the same database. Event
        // ids 1 to 10 take their names from the array by index, so 1 is Session start, 2 Session
        // end, 5 Issued and 10 Put. Later tests rely on these ids.
        await service.Scalar<object>(@"INSERT INTO mon_station_types (id, name) VALUES (1, 'Self-service'), (3, 'Smart shelf'), (7, 'Vending') ON CONFLICT DO NOTHING;
            INSERT INTO mon_event_types (id, name) VALUES (11, 'Operations') ON CONFLICT DO NOTHING;
            INSERT INTO mon_events (id, name, event_type_id, is_single_event) SELECT i, (ARRAY['Session start', 'Session end', 'Signed in', 'Refused',
                'Issued', 'Returned', 'Renewed', 'Printed', 'Rated', 'Put'])[i], 11, 1 FROM generate_series(1, 10) i ON CONFLICT DO NOTHING");
        // The N format drops the hyphens from the guid, so each call gets a serial number no other
        // test uses.
        var (sn, library) = ($"IT-{Guid.NewGuid():N}", await service.NewLibrary("Terminal library"));
        // StationAdd answers the new station's guid. The type defaults to 1, Self-service.
        return (sn, library, (await Call("StationAdd", new { sn, libraryID = library, typeID = type, name = "Terminal" })).GetGuid());
    }

    [Fact]
    public async Task Libraries_For_A_Login_And_A_Station_Registered_Edited_And_Shown()
    {
        await service.AddLogin("it_terminal", "it-pass");
        var (sn, library, id) = await Station();
        // The login created above must see the new library. A wrong password yields an empty array
        // rather than an error status.
        Assert.Contains((await Call("LibrariesGet", new { login = "it_terminal", pass = "it-pass" })).EnumerateArray(), l => l.GetProperty("id").GetGuid() == library);
        Assert.Equal(0, (await Call("LibrariesGet", new { login = "it_terminal", pass = "wrong" })).GetArrayLength());

        // Adding a serial number that is already registered returns the existing station's id
        // instead of creating a second one.
        Assert.Equal(id, (await Call("StationAdd", new { sn, libraryID = library, typeID = 3, name = "Again" })).GetGuid());
        var other = await service.NewLibrary("Terminal branch");
        // Renames the station and moves it to the second library in one call.
        Assert.True((await Call("StationModify", new { stationID = id, name = "Hall", libraryID = other })).GetBoolean());
        // Set directly in the table, as none of the endpoints used here writes coordinates.
        await service.Scalar<object>("UPDATE mon_stations SET coordinates = '55.7,37.6' WHERE id = $1", id);

        var sa = await service.Client("sa", SaPassword);
        // The administrator's station list for the second library holds exactly this serial
        // number, which proves the move.
        Assert.Equal(sn, Assert.Single((await Json(await sa.GetAsync($"api/Stations?libraryID={other}"))).EnumerateArray()).GetProperty("sn").GetString());
        foreach (var path in new[] { "StationInfoGet", "StationsWithCoordinatesGet" })
        {
            // Both endpoints answer an array for one serial number. Each must show the new name,
            // the new library's name and the coordinates.
            var station = Assert.Single((await Call(path, new { sn })).EnumerateArray());
            Assert.Equal(("Hall", "Terminal branch", "55.7,37.6"), (station.GetProperty("name").GetString(), station.GetProperty("libraryName").GetString(), station.GetProperty("coordinates").GetString()));
        }
        // Still type 1, although the repeated StationAdd passed typeID 3, so re-registering did
        // not change the type.
        Assert.Equal(1, Assert.Single((await Call("StationTypeGet", new { sn })).EnumerateArray()).GetProperty("id").GetInt32());
        Assert.Equal("55.7,37.6", await Text("CoordinatesGet", new { sn }));
    }

    [Fact]
    public async Task Station_Config_Is_Stored_And_Replaced()
    {
        var (sn, _, _) = await Station();
        // One config is JSON and one is not, so the value is stored as opaque text. The second set
        // must replace the first rather than append to it.
        foreach (var config in new[] { "{\"lang\":\"ru\"}", "v2" })
        {
            Assert.True((await Call("StationConfigSet", new { sn, config })).GetBoolean());
            Assert.Equal(config, await Text("StationConfigGet", new { sn }));
        }
    }

    [Fact]
    public async Task Station_Events_Count_In_Statistics_And_Pings_In_Monitoring()
    {
        var (sn, _, id) = await Station();
        // For reader IT-R1 the events are Session start, Signed in, Issued with count 2, then
        // Session end. A null count is sent for the others.
        foreach (var (eventID, count) in new[] { (1, (int?)null), (3, null), (5, 2), (2, null) })
            await Call("StationEventAdd", new { sn, eventID, userCode = "IT-R1", count });
        await Call("StationStatesUpdate", new { sn, part1 = true, part2 = false });

        var sa = await service.Client("sa", SaPassword);
        var stats = (await Json(await sa.GetAsync($"api/Stations/Stats?stationID={id}")))[0];
        // One start/end pair gives one session and one reader. The Issued event contributes its
        // count of 2 to borrows, not 1.
        Assert.Equal((1, 1, 2), (stats.GetProperty("sessionCount").GetInt32(), stats.GetProperty("readersCount").GetInt32(), stats.GetProperty("bookBorrowCount").GetInt32()));
        // The duration must be a number and not null, which needs the start to be paired with the
        // end.
        Assert.Equal(JsonValueKind.Number, stats.GetProperty("avgSessionDurationSec").ValueKind);
        Assert.Single((await Json(await sa.GetAsync($"api/Stations/Monitoring/Alive?stationID={id}"))).EnumerateArray());
        // part1 true is stored as a non-null monitor_part1 and false as null. The station's ip is
        // recorded from the requests.
        Assert.Equal(1L, await service.Scalar<long>("SELECT count(*) FROM mon_stations WHERE id = $1 AND monitor_part1 IS NOT NULL AND monitor_part2 IS NULL AND ip IS NOT NULL", id));
    }

    [Fact]
    public async Task Hourly_Events_Add_Up_And_A_Session_End_Pairs_With_The_Last_Open_Start()
    {
        var (sn, _, id) = await Station();
        // Two hourly Put events, with counts 3 and 4, then two session starts followed by two
        // session ends.
        foreach (var e in new object[] { new { sn, eventID = 10, count = 3, isHourType = true }, new { sn, eventID = 10, count = 4, isHourType = true },
                                         new { sn, eventID = 1 }, new { sn, eventID = 1 }, new { sn, eventID = 2 }, new { sn, eventID = 2 } })
            await Call("StationEventAdd", e);

        // The hourly posts merge into one row whose count is summed: 3 + 4 gives "1:7".
        Assert.Equal("1:7", await service.Scalar<string>("SELECT count(*) || ':' || sum(count) FROM mon_stations_event_histories WHERE station_id = $1 AND event_id = 10", id));
        // Numbers the starts by id (1 and 2) and lists, for each end in id order, the number of
        // the start in its pair_id. "2,1" means the first end closed the later start and the
        // second end the earlier one.
        Assert.Equal("2,1", await service.Scalar<string>(@"SELECT string_agg(s.n::text, ',' ORDER BY e.id) FROM mon_stations_event_histories e
            JOIN (SELECT h.id, row_number() OVER (ORDER BY h.id) AS n FROM mon_stations_event_histories h WHERE h.station_id = $1 AND h.event_id = 1) s ON s.id = e.pair_id
            WHERE e.station_id = $1 AND e.event_id = 2", id));
    }

    [Fact]
    public async Task Banners_On_The_Station_Are_Its_Enabled_Ones_Of_Today()
    {
        var (sn, _, id) = await Station();
        var sa = await service.Client("sa", SaPassword);
        var today = DateTime.Today;
        // Only the first banner is enabled and has a period containing today. The second is
        // disabled and the third ended three days ago.
        foreach (var banner in new object[] { new { name = "IT shown", periodFrom = today.AddDays(-1), periodTo = today.AddDays(1), interval = 15, image = new byte[] { 1, 2 }, isEnabled = true },
                                              new { name = "IT off", interval = 5, isEnabled = false }, new { name = "IT past", periodTo = today.AddDays(-3), interval = 5, isEnabled = true } })
        {
            // The create call answers the new banner's id, read as a nullable int.
            var bannerID = await (await sa.PostAsJsonAsync("api/Stations/Banners", banner)).Content.ReadFromJsonAsync<int?>();
            // Every banner is attached to the station, so the filtering in BannersGet is what
            // leaves just one.
            await sa.PostAsync($"api/Stations/Banners/Station?bannerID={bannerID}&stationID={id}", null);
        }

        var shown = Assert.Single((await Call("BannersGet", new { sn })).EnumerateArray());
        // This endpoint answers PascalCase property names, unlike most others here.
        Assert.Equal(("IT shown", 15), (shown.GetProperty("Name").GetString(), shown.GetProperty("Interval").GetInt32()));
        // The image comes back as an array of numbers, one per byte.
        Assert.Equal([1, 2], shown.GetProperty("Image").EnumerateArray().Select(b => b.GetInt32()));
    }

    [Fact]
    public async Task Stored_Books_Are_Found_With_Their_Case_And_Cached()
    {
        var (sn, library, _) = await Station();
        await service.Scalar<object>("INSERT INTO bk_book_states (id, name) VALUES (1, 'Stored') ON CONFLICT DO NOTHING");
        // Builds one section with two cases, one marked deleted. Only the live case gets a shelf
        // and cell number 7. Both books are placed in that cell with state 1.
        await service.Scalar<object>(@"WITH s AS (INSERT INTO bk_book_case_sections (name, library_id, date_created) VALUES ('IT section', $1, now()) RETURNING id),
            c AS (INSERT INTO bk_book_cases (name, library_id, is_deleted, coordinates, book_case_section_id, date_created)
                  SELECT x.name, $1, x.gone, '10,20', s.id, now() FROM s, (VALUES ('IT case', false), ('IT old case', true)) x(name, gone) RETURNING id, is_deleted),
            sh AS (INSERT INTO bk_book_shelves (name, book_case_id, date_created) SELECT 'IT shelf', id, now() FROM c WHERE NOT is_deleted RETURNING id),
            ce AS (INSERT INTO bk_book_cells (id, number, book_shelf_id, date_created) SELECT gen_random_uuid(), 7, id, now() FROM sh RETURNING id),
            b AS (INSERT INTO lib_books (date_created, book_code, book_name, authors_name, is_book, library_id, is_special)
                  VALUES (now(), 'IT-B1', 'War and Peace', 'Tolstoy', 1, $1, false), (now(), 'IT-B2', 'Anna Karenina', 'Tolstoy', 1, $1, false) RETURNING id)
            INSERT INTO bk_books (book_id, date_created, state_id, cell_id) SELECT b.id, now(), 1, ce.id FROM b, ce", library);

        // The deleted case is left out, so exactly one case comes back, with its section name and
        // coordinates.
        var bookCase = Assert.Single((await Call("BookCasesGet", new { sn })).EnumerateArray());
        Assert.Equal(("IT case", "IT section", "10,20"), (bookCase.GetProperty("name").GetString(), bookCase.GetProperty("sectionName").GetString(), bookCase.GetProperty("coordinates").GetString()));
        // A lowercase fragment matches Anna Karenina but not War and Peace, so the search is
        // case-insensitive and matches part of a title.
        var found = Assert.Single((await Call("BookKeepingSearch", new { sn, searchString = "karenin" })).EnumerateArray());
        Assert.Equal(("IT-B2", "IT case", "IT shelf", 7), (found.GetProperty("bookCode").GetString(), found.GetProperty("bookCaseName").GetString(),
            found.GetProperty("bookShelfName").GetString(), found.GetProperty("cellNumber").GetInt32()));
        // Both books share the author, so the full-text search on the author returns two rows.
        Assert.Equal(2, (await Call("BookFullTextSearch", new { sn, searchString = "tolstoy" })).GetArrayLength());
        // With rank = 1 one row comes back, carrying a positive rank value.
        Assert.True(Assert.Single((await Call("BookFullTextSearch", new { sn, searchString = "tolstoy", rank = 1 })).EnumerateArray()).GetProperty("rank").GetDouble() > 0);

        foreach (var _ in new[] { 1, 2 })
            Assert.True((await Call("BooksCacheAddUpdate", new { sn, bookCode = "IT-B9" })).GetBoolean());
        Assert.Equal(1L, await service.Scalar<long>("SELECT count(*) FROM bk_books_caches WHERE library_id = $1 AND book_code = 'IT-B9'", library));
    }

    [Fact]
    public async Task Book_Ratings_Of_Readers_Give_Average_And_Count()
    {
        var (sn, library, _) = await Station();
        // A book nobody rated yet still gives one row, with count 0.
        Assert.Equal(0, Assert.Single((await Call("BookRate2Get", new { sn, bookCode = "IT-RB" })).EnumerateArray()).GetProperty("bookRateCount").GetInt32());
        await Call("BookUserRatingAdd", new { sn, bookCode = "IT-RB", bookName = "Rated", userCode = "IT-CARD-1", userName = "Ivan", rate = 5 });
        // The same card rates again, without book or reader names. The average of 5 and 4 is 4.5
        // with count 2, so the second rating is added rather than replacing the first.
        await Call("BookUserRatingAdd", new { sn, bookCode = "IT-RB", userCode = "IT-CARD-1", rate = 4 });

        Assert.Equal(4.5, (await Call("BookRateGet", new { sn, bookCode = "IT-RB" })).GetDouble());
        var rate = Assert.Single((await Call("BookRate2Get", new { sn, bookCode = "IT-RB" })).EnumerateArray());
        Assert.Equal((4.5, 2), (rate.GetProperty("bookRate").GetDouble(), rate.GetProperty("bookRateCount").GetInt32()));
        // The names from the first call are kept on the book and the reader created then.
        Assert.Equal("Rated:Ivan", await service.Scalar<string>(@"SELECT string_agg(DISTINCT b.book_name || ':' || r.name, ',') FROM lib_book_user_ratings x
            JOIN lib_books b ON b.id = x.book_id JOIN rdr_readers r ON r.id = x.reader_id WHERE b.library_id = $1", library));
    }

    [Fact]
    public async Task Smart_Shelf_Books_Are_Set_Taken_Offline_And_Reset()
    {
        // Type 3 is the smart shelf.
        var (sn, _, id) = await Station(3);
        await Call("BookShelvesEventAdd", new { sn, bookCode = "IT-S1", bookName = "Shelf book", isOnShelf = 1, takesCount = 2 });
        // The second event for IT-S1 sets its takes to 3 instead of adding to 2.
        await Call("BookShelvesEventAdd", new { sn, bookCode = "IT-S1", isOnShelf = 1, takesCount = 3 });
        await Call("BookShelvesEventAdd", new { sn, bookCode = "IT-S2", isOnShelf = 0, takesCount = 1 });
        // Formats each row as code:online:takes, sorted by book code, for the station under test.
        Task<string> Rows() => service.Scalar<string>(@"SELECT string_agg(b.book_code || ':' || t.is_online || ':' || t.count_takes, ',' ORDER BY b.book_code)
            FROM mon_book_shelves_stats t JOIN lib_books b ON b.id = t.book_id WHERE t.station_id = $1", id);
        // isOnShelf 1 is stored as online true and 0 as false.
        Assert.Equal("IT-S1:true:3,IT-S2:false:1", await Rows());

        // Marks every book offline, then zeroes the takes, giving false:0 for both books.
        await Call("SmartShelfAllBooksOfflineSet", new { sn });
        await Call("SmartShelfCountTakesReset", new { sn });
        Assert.Equal("IT-S1:false:0,IT-S2:false:0", await Rows());
    }

    [Fact]
    public async Task Special_Books_Come_With_Covers()
    {
        var (sn, library, _) = await Station();
        // Both books get a cover. Only the one flagged is_special should be returned.
        await service.Scalar<object>(@"WITH b AS (INSERT INTO lib_books (date_created, book_code, book_name, description, is_book, library_id, is_special)
            VALUES (now(), 'IT-SP1', 'Special', 'About', 1, $1, true), (now(), 'IT-SP2', 'Plain', null, 1, $1, false) RETURNING id)
            INSERT INTO lib_books_covers (book_id, cover) SELECT id, decode('0909', 'hex') FROM b", library);

        var book = Assert.Single((await Call("SpecialBooksGet", new { sn })).EnumerateArray());
        Assert.Equal(("Special", "About"), (book.GetProperty("BookName").GetString(), book.GetProperty("Description").GetString()));
        // The cover written as hex 0909 comes back as the bytes 9 and 9.
        Assert.Equal([9, 9], book.GetProperty("Cover").EnumerateArray().Select(b => b.GetInt32()));
    }

    [Fact]
    public async Task Readers_Are_Added_Edited_Found_With_Photo_And_Updated_By_Rfid()
    {
        var (sn, _, _) = await Station();
        // opID 1 adds a reader and answers its id. opID 2 edits the reader given by readerID and
        // answers the same id.
        var id = (await Call("ReaderModify", new { sn, opID = 1, name = "IT Petr", abisCode = "IT-AB7", rfidCode = "IT-RF7" })).GetInt32();
        Assert.Equal(id, (await Call("ReaderModify", new { sn, opID = 2, readerID = id, name = "IT Petr I", abisCode = "IT-AB7", rfidCode = "IT-RF7" })).GetInt32());
        // Editing an unknown reader id answers -1.
        Assert.Equal(-1, (await Call("ReaderModify", new { sn, opID = 2, readerID = -5, name = "none" })).GetInt32());
        var sa = await service.Client("sa", SaPassword);
        // Searching the patron list by the RFID code finds the edited name.
        Assert.Equal("IT Petr I", (await Json(await sa.GetAsync("api/Patrons/List?searchString=IT-RF7")))[0].GetProperty("name").GetString());
        await sa.PutAsJsonAsync("api/Patrons/Photo", new { patronID = id, photo = new byte[] { 5, 6 } });

        // The reader is fetched once by id and once by RFID code. Both must give the name, code
        // and the photo set through the administrator API.
        foreach (var body in new object[] { new { sn, id }, new { sn, rfidCode = "IT-RF7" } })
        {
            var reader = Assert.Single((await Call("ReaderInfoGet", body)).EnumerateArray());
            Assert.Equal(("IT Petr I", "IT-RF7"), (reader.GetProperty("Name").GetString(), reader.GetProperty("RFIDCode").GetString()));
            Assert.Equal([5, 6], reader.GetProperty("Photo").EnumerateArray().Select(b => b.GetInt32()));
        }
        Assert.Contains((await Call("ReadersGet", new { sn })).EnumerateArray(), r => r.GetProperty("id").GetInt32() == id);

        // Updates the existing reader found by RFID, including its font size.
        await Call("ReaderInfoUpdate", new { sn, rfid = "IT-RF7", name = "IT Petr II", fontSizeID = 2 });
        await Call("ReaderInfoUpdate", new { sn, rfid = "IT-RF9", name = "IT Nina" });
        Assert.Equal("IT Petr II:2,IT Nina:", await service.Scalar<string>("SELECT string_agg(name || ':' || coalesce(fontsize_id::text, ''), ',' ORDER BY id) FROM rdr_readers WHERE rfid_code IN ('IT-RF7', 'IT-RF9')"));
    }

    [Fact]
    public async Task Voice_Templates_Of_The_Station_And_Interactions_Using_Them()
    {
        var (sn, library, id) = await Station();
        // $1 is the library, $2 the question and $3 whether the template is active.
        const string template = "INSERT INTO gpt_voice_response_templates (library_id, question_text, answer_text, is_active, date_created, font_size) VALUES ($1, $2, 'Answer', $3, now(), 14) RETURNING id";
        var active = await service.Scalar<int>(template, library, "Where is the cloakroom?", true);
        var inactive = await service.Scalar<int>(template, library, "Opening hours?", false);
        // Both templates are linked to the station as active, yet only the one active itself is
        // returned.
        await service.Scalar<object>("INSERT INTO gpt_voice_template_stations (template_id, station_id, is_active) VALUES ($1, $3, true), ($2, $3, true)", active, inactive, id);
        Assert.Equal(active, Assert.Single((await Call("gpt/ActiveTemplatesForStationGet", new { sn })).EnumerateArray()).GetProperty("id").GetInt32());

        await Call("gpt/VoiceInteractionInsert", new { sn, requestText = "where is the cloakroom? ", responseText = "Answer", sessionDuration = 12.5m, rfidCode = "IT-RF1" });
        // An unmatched request is stored with a null template_id, which shows as the empty part of
        // ":3".
        await Call("gpt/VoiceInteractionInsert", new { sn, requestText = "A joke", responseText = "...", sessionDuration = 3 });
        Assert.Equal($"{active}:12.5,:3", await service.Scalar<string>("SELECT string_agg(coalesce(template_id::text, '') || ':' || session_duration, ',' ORDER BY id) FROM gpt_voice_interactions WHERE station_id = $1", id));
    }

    [Fact]
    public async Task Visitor_Photo_Is_Stored_With_Values_And_Frame()
    {
        // A device and a camera not tied to any station. VisitorPhotoAdd identifies the source by
        // camera id alone.
        var camera = await service.Scalar<int>(@"WITH d AS (INSERT INTO fd_devices (hardware_id, date_created, ip, port, last_processed_id) VALUES ('IT-HW', now(), '10.0.0.1', 80, 0) RETURNING id)
            INSERT INTO fd_device_cameras (name, device_id, channel_no, is_active, date_created, is_usb, brightness, contrast, sharpness)
            SELECT 'IT cam', id, 1, true, now(), false, 0, 0, 0 FROM d RETURNING id");
        Assert.True((await Call("VisitorPhotoAdd", new { cameraID = camera, age = 30, sex = 1, photo = new[] { 1, 2, 255 }, fullCadre = new[] { 7, 8 } })).GetBoolean());
        // bytea renders as hex text, so the photo bytes 1, 2, 255 become \x0102ff. Age and sex go
        // to one table and the full frame to another.
        Assert.Equal(@"\x0102ff:30:1:\x0708", await service.Scalar<string>(@"SELECT p.photo::text || ':' || v.age || ':' || v.sex || ':' || f.full_cadre::text FROM fd_visitors_photos p
            JOIN fd_visitors_values v ON v.visitor_photo_id = p.id JOIN fd_visitors_full_cadres f ON f.visitor_photo_id = p.id WHERE p.camera_id = $1", camera));
    }

    [Fact]
    public async Task Vending_Books_Are_Put_Listed_Taken_And_Cancelled()
    {
        var (sn, _, id) = await Station(7);
        // The safekeeper takes the station's id ($1) and type 7. The master RFID belongs to sa's
        // owner, and its id is what the vending calls get as masterID.
        var master = await service.Scalar<int>(@"WITH t AS (INSERT INTO sk_safekeeper_types (id, name) VALUES (7, 'Vending') ON CONFLICT DO NOTHING),
            k AS (INSERT INTO sk_safekeepers (id, date_created, cells_count, is_deleted, safe_keeper_type_id, cell_shift, is_new_keeper, storage_time) VALUES ($1, now(), 10, false, 7, 0, false, 0))
            INSERT INTO sk_masters_rfids (date_created, rfid, last_name, is_deleted, owner_id) SELECT now(), 'IT-M1', 'Master', false, owner_id FROM auth_logins WHERE login = 'sa' RETURNING id", id);
        // Each put answers the new record's id.
        var first = (await Call("VendingPutBook", new { sn, cellNo = 1, bookCode = "IT-V1", bookName = "Vended", masterID = master })).GetInt32();
        var second = (await Call("VendingPutBook", new { sn, cellNo = 2, bookCode = "IT-V2", bookName = "Vended 2", masterID = master })).GetInt32();
        // An unknown serial number answers -1.
        Assert.Equal(-1, (await Call("VendingPutBook", new { sn = "IT-unknown", cellNo = 1, masterID = master })).GetInt32());
        // Listed in the order the books were put.
        Assert.Equal([first, second], (await Call("VendingBooksGet", new { sn })).EnumerateArray().Select(b => b.GetProperty("id").GetInt32()));

        await Call("VendingTakeBook", new { sn, recID = first, userCode = "IT-CARD-1" });
        await Call("VendingCancel", new { sn, recID = second, masterID = master });
        // A take and a cancel both remove the book from the list.
        Assert.Equal(0, (await Call("VendingBooksGet", new { sn })).GetArrayLength());
        // The taken record keeps the reader's card and gets date_out set.
        Assert.Equal("IT-CARD-1", await service.Scalar<string>("SELECT user_code FROM sk_vending_books WHERE id = $1 AND date_out IS NOT NULL", first));
    }
}
