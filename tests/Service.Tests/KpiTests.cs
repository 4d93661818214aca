/*
 * Tests the staff service-counting API under api/Personal and api/Mobile/Personal: defining
 * services, recording services given to patrons, and the dashboards and reports built from those
 * records, plus the mobile camera visitor feed. Services seeds two service types and creates a
 * library with one service of each type through whichever client it is given, so both sa and a
 * plain staff login can set up their own data. Most history is recorded through the API, but the
 * report test inserts rows by SQL to fix their times. Owner changes made by SQL then check that a
 * login stops reaching another owner's patrons, libraries, services and staff.
 */
using System.Net.Http.Json;
using System.Text.Json;
using SkiaSharp;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class KpiTests(ServiceFixture service)
{
    /// <summary>
    /// Reads one named property from every element of a JSON array and deserializes it to T, for
    /// example the ids of a service list.
    /// </summary>
    static IEnumerable<T> All<T>(JsonElement list, string name) =>
        list.EnumerateArray().Select(x => x.GetProperty(name).Deserialize<T>());

    /// <summary>
    /// A new library with an identified service (type 2001) and an anonymous one (type 2002).
    /// </summary>
    async Task<(Guid library, int identified, int anonymous)> Services(HttpClient client, string prefix)
    {
        // Type ids 2001 and 2002 are fixed and shared by every test; ON CONFLICT DO NOTHING makes
        // repeated seeding harmless.
        await service.Scalar<object>("INSERT INTO kpi_services_types (id, name) VALUES (2001, 'KPI consult'), (2002, 'KPI event') ON CONFLICT DO NOTHING");
        var library = await service.NewLibrary(prefix + " library");
        // Only this service sets isAuthRequired, so recording it needs an identified patron; the
        // tour leaves the flag out.
        await client.PostAsJsonAsync("api/Personal/Service", new { name = prefix + " consult", typeID = 2001, isAuthRequired = true, libraryID = library });
        await client.PostAsJsonAsync("api/Personal/Service", new { name = prefix + " tour", typeID = 2002, libraryID = library });
        var ids = All<int>(await Json(await client.GetAsync($"api/Personal/Services?libraryID={library}")), "id").ToArray();
        // The first listed id is taken as the identified service and the second as the anonymous
        // one, which relies on the list keeping the order in which they were added.
        return (library, ids[0], ids[1]);
    }

    [Fact]
    public async Task Services_Are_Added_Edited_Deleted_And_Searched()
    {
        var sa = await service.Client("sa", SaPassword);
        var (library, consult, tour) = await Services(sa, "KpiSvc");
        Assert.Contains("KPI consult", All<string>(await Json(await sa.GetAsync("api/Personal/Types")), "name"));

        // PUT returns the number of rows changed: 1 for an existing id here, and 0 for an id that
        // matches nothing, as checked at the end.
        var edit = await sa.PutAsJsonAsync("api/Personal/Service", new { id = tour, name = "KpiSvc walk" });
        Assert.Equal(1, await edit.Content.ReadFromJsonAsync<int?>());
        // searchString matches the name regardless of case: the lower-case "kpisvc walk" finds
        // "KpiSvc walk".
        var walk = Assert.Single((await Json(await sa.GetAsync("api/Personal/Services?searchString=kpisvc walk"))).EnumerateArray());
        // isAuthRequired was never sent for this service, so it reads false.
        Assert.Equal((2002, false, "KpiSvc library"), (walk.GetProperty("typeID").GetInt32(), walk.GetProperty("isAuthRequired").GetBoolean(), walk.GetProperty("libraryName").GetString()));

        // Deleting is a PUT with isDeleted, and the deleted service drops out of the library's
        // list.
        await sa.PutAsJsonAsync("api/Personal/Service", new { id = consult, isDeleted = true });
        Assert.Equal(["KpiSvc walk"], All<string>(await Json(await sa.GetAsync($"api/Personal/Services?libraryID={library}")), "name"));
        Assert.Equal(0, await (await sa.PutAsJsonAsync("api/Personal/Service", new { id = -3, isDeleted = true })).Content.ReadFromJsonAsync<int?>());
    }

    [Fact]
    public async Task Mobile_Staff_Adds_A_Patron_Serves_It_And_Is_Counted()
    {
        // AddLogin returns the new login's id, which is used later for the employee reports and in
        // SQL.
        var staffId = await service.AddLogin("kpi_mobile", "pw");
        var staff = await service.Client("kpi_mobile", "pw");
        var (library, consult, tour) = await Services(staff, "KpiMob");
        Assert.Contains(library, All<Guid>(await Json(await staff.GetAsync("api/Mobile/Personal/Libraries")), "id"));
        Assert.Contains("KPI event", All<string>(await Json(await staff.GetAsync("api/Mobile/Personal/Services/Types")), "name"));
        // The mobile service list comes back in the order the services were added.
        Assert.Equal([consult, tour], All<int>(await Json(await staff.GetAsync($"api/Mobile/Personal/Services?libraryID={library}")), "id"));

        // Posting a patron returns its new id.
        var patron = await (await staff.PostAsJsonAsync("api/Mobile/Personal/Patron", new { name = "Kpi Patron", abisCode = "KPI-ABIS-1", comment = "new" })).Content.ReadFromJsonAsync<int>();
        // A later comment replaces the one given at creation, as Info then shows.
        await staff.PostAsJsonAsync("api/Mobile/Personal/Patron/Comment", new { patronID = patron, comment = "regular" });
        var info = Assert.Single((await Json(await staff.GetAsync("api/Mobile/Personal/Patron/Info?abisCode=KPI-ABIS-1"))).EnumerateArray());
        Assert.Equal((patron, "regular"), (info.GetProperty("id").GetInt32(), info.GetProperty("comment").GetString()));

        await staff.PostAsJsonAsync("api/Mobile/Personal/Services", new { serviceID = consult, patronID = patron });
        await staff.PostAsJsonAsync("api/Mobile/Personal/Services", new { serviceID = consult }); // must identify the patron: refused
        // The anonymous tour is counted without a patron.
        await staff.PostAsJsonAsync("api/Mobile/Personal/Services", new { serviceID = tour });
        // The patron's history holds only the consult: the refused call and the anonymous tour
        // left no entry for it.
        Assert.Equal([consult], All<int>(await Json(await staff.GetAsync($"api/Mobile/Personal/Patron/History?patronID={patron}")), "serviceID"));

        var dashboard = await Json(await staff.GetAsync("api/Mobile/Personal/Dashboard"));
        // Each service is counted once, and that count falls today, since the refused call added
        // nothing.
        Assert.Equal([(consult, 1, 1), (tour, 1, 1)], dashboard.EnumerateArray().Select(x => (x.GetProperty("serviceID").GetInt32(), x.GetProperty("count").GetInt32(), x.GetProperty("countToday").GetInt32())));
        // The web employee dashboard for this login returns exactly the same JSON as the mobile
        // one.
        Assert.Equal(dashboard.ToString(), (await Json(await staff.GetAsync($"api/Personal/Employee/Dashboard?loginID={staffId}"))).ToString());
        // servicesCount totals this staff member's recorded services: 2.
        Assert.Equal([2], All<int>(await Json(await staff.GetAsync("api/Personal?searchString=kpi_mobile")), "servicesCount"));
        Assert.Equal(["Kpi Patron"], All<string>(await Json(await staff.GetAsync($"api/Personal/Service/History?serviceID={consult}")), "patronName"));

        // Once the patron and the library are another owner's, the staff reaches neither.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'Kpi other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id),
            r AS (UPDATE rdr_readers SET owner_id = (SELECT id FROM o) WHERE id = $1)
            UPDATE lib_libraries SET owner_id = (SELECT id FROM o) WHERE id = $2", patron, library);
        // A comment on another owner's patron has no effect, so the stored comment stays the
        // earlier one.
        await staff.PostAsJsonAsync("api/Mobile/Personal/Patron/Comment", new { patronID = patron, comment = "changed" });
        Assert.Equal("regular", await service.Scalar<string>("SELECT comment FROM rdr_readers WHERE id = $1", patron));
        Assert.Empty((await Json(await staff.GetAsync($"api/Mobile/Personal/Patron/History?patronID={patron}"))).EnumerateArray());
        // Deleting a service in another owner's library changes 0 rows.
        Assert.Equal(0, await (await staff.PutAsJsonAsync("api/Personal/Service", new { id = consult, isDeleted = true })).Content.ReadFromJsonAsync<int?>());
        Assert.Empty((await Json(await staff.GetAsync($"api/Personal/Service/Report?serviceID={consult}"))).EnumerateArray());
        Assert.Empty((await Json(await staff.GetAsync($"api/Personal/Service/History?serviceID={consult}"))).EnumerateArray());
        // A fresh library, with services, under the staff login's own owner.
        var (_, own, _) = await Services(staff, "KpiMobOwn");
        await staff.PostAsJsonAsync("api/Mobile/Personal/Services", new { serviceID = tour });
        await staff.PostAsJsonAsync("api/Mobile/Personal/Services", new { serviceID = own, patronID = patron });
        // Both calls above are refused: the tour is in the other owner's library, and the patron
        // belongs to the other owner. The login's history therefore keeps just its two earlier
        // rows.
        Assert.Equal(2L, await service.Scalar<long>("SELECT count(*) FROM kpi_service_histories WHERE login_id = $1", staffId));
        // Once the staff login is another owner's too, sa sees none of its work.
        await service.Scalar<object>("UPDATE auth_logins SET owner_id = (SELECT owner_id FROM lib_libraries WHERE id = $2) WHERE id = $1", staffId, library);
        // Now that the login itself is another owner's, sa gets an empty employee dashboard and an
        // empty report for it.
        var sa = await service.Client("sa", SaPassword);
        Assert.Empty((await Json(await sa.GetAsync($"api/Personal/Employee/Dashboard?loginID={staffId}"))).EnumerateArray());
        Assert.Empty((await Json(await sa.GetAsync($"api/Personal/Employee/Report?loginID={staffId}"))).EnumerateArray());
    }

    [Fact]
    public async Task Reports_Count_Periods_Libraries_Sort_And_Page()
    {
        // This login does no work through the API; all its history rows are inserted below with
        // fixed times.
        var staffId = await service.AddLogin("kpi_reports", "pw");
        var sa = await service.Client("sa", SaPassword);
        var (library, consult, tour) = await Services(sa, "KpiRep");
        var other = await Services(sa, "KpiRepOther");
        // Six rows: a consult and a tour on the period's first day, a tour on its second day, a
        // tour three days later, one row now for the other library's anonymous service, and one
        // tour five years back.
        await service.Scalar<object>(@"INSERT INTO kpi_service_histories (date_created, login_id, service_id) VALUES
            ('2024-03-01 10:00', $1, $2), ('2024-03-01 11:00', $1, $3), ('2024-03-02 09:00', $1, $3), ('2024-03-05 09:00', $1, $3),
            (localtimestamp, $1, $4), (localtimestamp - interval '5 years', $1, $3)", staffId, consult, tour, other.anonymous);

        var period = "dateStart=2024-03-01&dateEnd=2024-03-02";
        // For the two-day period the employee report gives consult 1 and tour 2; the later tour
        // falls outside.
        var employee = await Json(await sa.GetAsync($"api/Personal/Employee/Report?loginID={staffId}&{period}"));
        Assert.Equal([(consult, 1), (tour, 2)], employee.EnumerateArray().Select(x => (x.GetProperty("serviceID").GetInt32(), x.GetProperty("count").GetInt32())));
        var dashboard = await Json(await sa.GetAsync($"api/Personal/Employee/Dashboard?loginID={staffId}"));
        // The dashboard ignores the period, so tour counts all 4 of its rows, and countYear is 1
        // only for the service recorded now. OrderBy sorts by service id so that the dashboard's
        // own order does not matter.
        Assert.Equal([(consult, 1, 0), (tour, 4, 0), (other.anonymous, 1, 1)], dashboard.EnumerateArray()
            .Select(x => (x.GetProperty("serviceID").GetInt32(), x.GetProperty("count").GetInt32(), x.GetProperty("countYear").GetInt32())).OrderBy(x => x.Item1));
        // Filtered by the other library, servicesCount counts only the one row recorded there.
        Assert.Equal([1], All<int>(await Json(await sa.GetAsync($"api/Personal?libraryID={other.library}&searchString=kpi_reports")), "servicesCount"));

        // The expected order fits a descending sort on count under sortID 5: tour with 2 comes
        // ahead of consult with 1.
        var services = await Json(await sa.GetAsync($"api/Personal/Services/Report?libraryID={library}&{period}&sortID=5&sortDirection=1"));
        Assert.Equal([(tour, 2), (consult, 1)], services.EnumerateArray().Select(x => (x.GetProperty("serviceID").GetInt32(), x.GetProperty("count").GetInt32())));
        // A per-day report across the whole year shows one tour on each of three days; the
        // five-years-back row falls outside it.
        var days = await Json(await sa.GetAsync($"api/Personal/Service/Report?serviceID={tour}&dateStart=2024-01-01&dateEnd=2024-12-31"));
        Assert.Equal([(new DateTime(2024, 3, 1), 1), (new DateTime(2024, 3, 2), 1), (new DateTime(2024, 3, 5), 1)], days.EnumerateArray().Select(x => (x.GetProperty("date").GetDateTime(), x.GetProperty("count").GetInt32())));

        // dateStart alone sets a lower bound, so three tours match. The expected page fits newest
        // first: skipping one and taking two gives the second-day and first-day rows.
        var page = await Json(await sa.GetAsync($"api/Personal/Service/History?serviceID={tour}&dateStart=2024-01-01&sortID=2&sortDirection=1&rowsOnPage=2&rowsOffset=1"));
        Assert.Equal([new DateTime(2024, 3, 2, 9, 0, 0), new DateTime(2024, 3, 1, 11, 0, 0)], All<DateTime>(page, "dateCreated"));
        // rowsCount is the total of 3 before paging, and it appears on both rows of the page.
        Assert.Equal([3, 3], All<int>(page, "rowsCount"));
    }

    [Fact]
    public async Task Visitors_Of_The_Cameras_Come_As_Thumbnails()
    {
        var library = await service.NewLibrary();
        // The recorder and cameras are inserted by SQL; only the camera names, library and ids are
        // checked.
        var device = await service.Scalar<int>("INSERT INTO fd_devices (date_created, ip, port, login, password, library_id, last_processed_id) VALUES (now(), 'kpi', 80, 'a', 'b', $1, 0) RETURNING id", library);
        var cameras = new List<int>();
        foreach (var name in new[] { "Kpi door", "Kpi hall", "Kpi back" })
            cameras.Add(await service.Scalar<int>("INSERT INTO fd_device_cameras (name, device_id, channel_no, login, password, is_active, date_created, is_usb, ip, brightness, contrast, sharpness) VALUES ($1, $2, 1, 'a', 'b', true, now(), false, 'kpi', 0, 0, 0) RETURNING id", name, device));
        // An 800x500 solid-colour PNG serves as the photo for every visitor.
        using var bitmap = new SKBitmap(800, 500);
        bitmap.Erase(SKColors.Teal);
        var photo = bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        // Four visitor rows: one for each camera in turn, then a second one for the first camera.
        foreach (var camera in cameras.Append(cameras[0]))
            await service.Scalar<object>("SELECT public.fd_visitor_photo_add($1, NULL, 30, 0, 0, 4, 0, 0, 0, 0, 0, 0, 2, $2, NULL)", camera, photo);
        // The first camera's lowest photo id; the feed returns only rows after it.
        var first = await service.Scalar<int>("SELECT min(id) FROM fd_visitors_photos WHERE camera_id = $1", cameras[0]);

        var client = await service.Client("sa", SaPassword);
        // The cameras come back in the order they were inserted.
        Assert.Equal(["Kpi door", "Kpi hall", "Kpi back"], All<string>(await Json(await client.GetAsync($"api/Mobile/Personal/Cameras?libraryID={library}")), "name"));
        // cameraIds is a comma-separated list, and the unparseable x does not fail the request.
        // Starting after the first camera's first photo, the feed returns the hall photo and then
        // the first camera's second photo, oldest first.
        var visitors = await Json(await client.GetAsync($"api/Mobile/Personal/Visitors?cameraIds={cameras[0]},{cameras[1]},x&lastRecordID={first}"));
        Assert.Equal([cameras[1], cameras[0]], All<int>(visitors, "cameraID"));
        Assert.Equal((30, 2, false), (visitors[0].GetProperty("age").GetInt32(), visitors[0].GetProperty("sex").GetInt32(), visitors[0].GetProperty("isAuthenticated").GetBoolean()));
        using var thumbnail = SKBitmap.Decode(visitors[0].GetProperty("photo").GetBytesFromBase64());
        // The photo comes back scaled to 400x250, half of each side of the 800x500 original.
        Assert.Equal((400, 250), (thumbnail.Width, thumbnail.Height));
        // A list that holds no valid id returns an empty array instead of the visitors of every
        // camera.
        Assert.Empty((await Json(await client.GetAsync("api/Mobile/Personal/Visitors?cameraIds=x,&lastRecordID=0"))).EnumerateArray());
    }
}
