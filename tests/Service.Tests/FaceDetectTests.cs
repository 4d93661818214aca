/*
 * Drives the face-detection endpoints under api.svc/fd through the shared service fixture. Each
 * test builds fresh libraries and filters by them, so its list assertions count only its own rows.
 * Most calls go through Post, which posts a JSON body and parses the reply. Camera builds the
 * recorder-plus-camera setup that several tests start from. Results are checked either through the
 * API's own list endpoints or by reading the tables directly with the fixture's Scalar helper, and
 * some reference rows are seeded by SQL before the API uses them.
 */
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

/// <summary>
/// Shares one ServiceFixture instance with the other classes in the "service" collection, and xUnit
/// runs members of one collection one after another, so the shared reference rows seeded below are
/// not written concurrently.
/// </summary>
[Collection("service")]
public class FaceDetectTests(ServiceFixture service)
{
    /// <summary>
    /// Sends an empty object when no body is given, so the endpoint always receives a JSON object.
    /// The reply is parsed by the fixture's Json helper, and its root kind (number, bool or array)
    /// depends on the endpoint.
    /// </summary>
    async Task<JsonElement> Post(string path, object body = null) =>
        await Json(await service.CreateClient().PostAsJsonAsync("api.svc/fd/" + path, body ?? new { }));

    /// <summary>
    /// A library with a recorder and one camera on it.
    /// </summary>
    async Task<(Guid library, int device, int camera)> Camera()
    {
        var library = await service.NewLibrary();
        // DeviceModify without an id adds a recorder and returns its new id as a bare number.
        var device = (await Post("DeviceModify", new { ip = "10.0.0.5", port = 8000, login = "admin", password = "pw", libraryID = library })).GetInt32();
        // Channel 2, the name Entrance and this camera address are the values later tests compare
        // against.
        Assert.True((await Post("DeviceCameraModify", new { name = "Entrance", ipAddress = "10.0.0.6", deviceID = device, channelNo = 2, isActive = true })).GetBoolean());
        // DeviceCameraByIDGet lists the recorder's cameras; the recorder is new, so element 0 is
        // the camera just added.
        return (library, device, (await Post("DeviceCameraByIDGet", new { id = device }))[0].GetProperty("id").GetInt32());
    }

    [Fact]
    public async Task Recorders_Are_Added_Edited_Listed_And_Marked_Online()
    {
        var library = await service.NewLibrary();
        var id = (await Post("DeviceModify", new { ip = "10.0.0.1", port = 8000, login = "admin", password = "pw", libraryID = library })).GetInt32();
        // Passing an existing id edits that recorder in place and returns the same id, so the
        // listing below sees one recorder with the second address, port and login.
        Assert.Equal(id, (await Post("DeviceModify", new { id, ip = "10.0.0.2", port = 8001, login = "root", password = "pw2", libraryID = library })).GetInt32());
        // An id that matches no recorder returns -1 instead of adding a row, which is why
        // DevicesGet still holds a single device.
        Assert.Equal(-1, (await Post("DeviceModify", new { id = -7, ip = "x", libraryID = library })).GetInt32());
        // DeviceOnlineSet stamps dateLastOnline (checked as non-null below), and
        // DeviceProcessedIdSet stores 42 as lastProcessedID.
        Assert.True((await Post("DeviceOnlineSet", new { deviceID = id })).GetBoolean());
        Assert.True((await Post("DeviceProcessedIdSet", new { deviceID = id, processedID = 42 })).GetBoolean());

        var device = Assert.Single((await Post("DevicesGet", new { libraryID = library })).EnumerateArray());
        Assert.Equal(("10.0.0.2", 8001, "root"), (device.GetProperty("ip").GetString(), device.GetProperty("port").GetInt32(), device.GetProperty("login").GetString()));
        Assert.Equal(42, device.GetProperty("lastProcessedID").GetInt32());
        Assert.NotEqual(JsonValueKind.Null, device.GetProperty("dateLastOnline").ValueKind);
    }

    [Fact]
    public async Task Cameras_Are_Added_Edited_And_Listed_By_Recorder_And_Library()
    {
        var (library, device, camera) = await Camera();
        // An edit by id that sends only name, brightness and isActive keeps the address and
        // channel 2 set in Camera, as the listing checks.
        Assert.True((await Post("DeviceCameraModify", new { id = camera, name = "Hall", brightness = 60, isActive = false })).GetBoolean());
        // A second library with its own recorder and camera, so each per-library listing must
        // return only its own camera.
        var other = await Camera();

        // DeviceCamerasByIDGet takes the recorder id from the query string with no body, so it is
        // called directly instead of through Post.
        var byRecorder = Assert.Single((await Json(await service.CreateClient().PostAsync($"api.svc/fd/DeviceCamerasByIDGet?id={device}", null))).EnumerateArray());
        Assert.Equal(("Hall", "10.0.0.6", 2, 60, false), (byRecorder.GetProperty("name").GetString(), byRecorder.GetProperty("ipAddress").GetString(),
            byRecorder.GetProperty("channelNo").GetInt32(), byRecorder.GetProperty("brightness").GetInt32(), byRecorder.GetProperty("isActive").GetBoolean()));
        Assert.Equal(camera, Assert.Single((await Post("DeviceCamerasGet", new { libraryID = library })).EnumerateArray()).GetProperty("id").GetInt32());
        Assert.Equal(other.camera, Assert.Single((await Post("DeviceCamerasGet", new { libraryID = other.library })).EnumerateArray()).GetProperty("id").GetInt32());
    }

    [Fact]
    public async Task Station_And_Safekeeper_Cameras_Are_Set_And_Shown()
    {
        var (library, device, camera) = await Camera();
        // A second camera on the same recorder, on channel 3, that is never attached to a station;
        // it is the one left in the unassigned list at the end.
        await Post("DeviceCameraModify", new { name = "Spare", deviceID = device, channelNo = 3 });
        // ON CONFLICT DO NOTHING lets repeated runs and other tests insert the same fixed type ids
        // without failing.
        await service.Scalar<object>("INSERT INTO mon_station_types (id, name) VALUES (1, 'Self-service'), (4, 'Safekeeper') ON CONFLICT DO NOTHING");
        // Two stations in the test's library, one of type 1 and one of type 4, each identified by
        // its serial number; $1 is the library id.
        await service.Scalar<object>(@"INSERT INTO mon_stations (id, date_created, name, station_type_id, sn, library_id) VALUES (gen_random_uuid(), now(), 'Desk', 1, 'FD-SN-1', $1), (gen_random_uuid(), now(), 'Locker', 4, 'FD-SN-4', $1)", library);
        // Before any assignment, both cameras count as being without a station.
        Assert.Equal(2, (await Post("DeviceCamerasWithoutStationsGet", new { libraryID = library })).GetArrayLength());

        // AddCameraToStation reads sn and cameraID from the query string, while
        // StationCameraAddModify on the next line takes them from a JSON body, here for the type-4
        // station.
        Assert.True((await Json(await service.CreateClient().PostAsync($"api.svc/fd/AddCameraToStation?sn=FD-SN-1&cameraID={camera}", null))).GetBoolean());
        Assert.True((await Post("StationCameraAddModify", new { sn = "FD-SN-4", cameraID = camera })).GetBoolean());

        var stations = (await Post("StationsGet", new { libraryID = library })).EnumerateArray().ToList();
        // Both stations report the same Entrance camera, so one camera can serve several stations.
        Assert.Equal([("FD-SN-1", camera, "Entrance"), ("FD-SN-4", camera, "Entrance")],
            stations.Select(s => (s.GetProperty("sn").GetString(), s.GetProperty("cameraID").GetInt32(), s.GetProperty("cameraName").GetString())));
        // The type-1 station is read through the Station endpoint and the type-4 one through the
        // SafeKeeper endpoint; each returns the camera as a one-element array.
        foreach (var (path, sn) in new[] { ("StationCameraGet", "FD-SN-1"), ("SafeKeeperCameraGet", "FD-SN-4") })
        {
            var c = Assert.Single((await Post(path, new { sn })).EnumerateArray());
            Assert.Equal((camera, "Entrance", 2, true), (c.GetProperty("id").GetInt32(), c.GetProperty("name").GetString(), c.GetProperty("channelNo").GetInt32(), c.GetProperty("isActive").GetBoolean()));
        }
        // The full-info variants add the recorder's address, port, login and password to the
        // camera, taken from the recorder that Camera created.
        foreach (var (path, sn) in new[] { ("StationCameraFullInfoGet", "FD-SN-1"), ("SafeKeeperCameraFullInfoGet", "FD-SN-4") })
        {
            var c = Assert.Single((await Post(path, new { sn })).EnumerateArray());
            Assert.Equal(("10.0.0.6", "10.0.0.5", 8000, "admin", "pw"), (c.GetProperty("ipAddress").GetString(), c.GetProperty("deviceIP").GetString(),
                c.GetProperty("devicePort").GetInt32(), c.GetProperty("deviceLogin").GetString(), c.GetProperty("devicePassword").GetString()));
        }
        // Once Entrance is attached, only Spare remains among the cameras without a station.
        Assert.Equal("Spare", Assert.Single((await Post("DeviceCamerasWithoutStationsGet", new { libraryID = library })).EnumerateArray()).GetProperty("name").GetString());
        // An unknown serial number gives an empty array.
        Assert.Empty((await Post("StationCameraGet", new { sn = "FD-SN-none" })).EnumerateArray());
    }

    [Fact]
    public async Task Patron_Photos_Are_Added_Listed_Sent_Xored_And_Deleted()
    {
        var library = await service.NewLibrary();
        // The patron is created through the main API as sa and then looked up by name to learn its
        // reader id.
        var sa = await service.Client("sa", SaPassword);
        await sa.PostAsJsonAsync("api/Patrons", new { name = "FD Patron" });
        var reader = (await Json(await sa.GetAsync("api/Patrons/List?searchString=FD Patron")))[0].GetProperty("id").GetInt32();
        // Highest photo id before this test. Listings given this start id return only later
        // photos, which keeps rows from earlier runs out of view.
        var start = await service.Scalar<int>("SELECT coalesce(max(id), 0) FROM rdr_reader_photos");
        // 1200 ints cycling through 0 to 255, so each one fits in a byte and the array runs past
        // the 1000 values that the sent copy alters.
        var photo = Enumerable.Range(0, 1200).Select(i => i % 256).ToArray();
        Assert.True((await Post("ReaderPhotoAdd", new { readerID = reader, intPhoto = photo })).GetBoolean());

        // ReaderPhotosGet returns the stored photo as base64 bytes, matching the posted ints one
        // for one.
        var row = (await Post("ReaderPhotosGet", new { startID = start, libraryID = library })).EnumerateArray().Single(r => r.GetProperty("readerID").GetInt32() == reader);
        Assert.Equal(photo.Select(i => (byte)i), row.GetProperty("photo").GetBytesFromBase64());
        var id = row.GetProperty("id").GetInt32();
        Assert.Contains((await Post("ReaderWithPhotosIdsGet", new { startID = start, libraryID = library })).EnumerateArray(), r => r.GetProperty("id").GetInt32() == id && r.GetProperty("readerID").GetInt32() == reader);
        // startID is exclusive: asking from the photo's own id leaves that photo out.
        Assert.DoesNotContain((await Post("ReaderPhotosGet", new { startID = id, libraryID = library })).EnumerateArray(), r => r.GetProperty("id").GetInt32() == id);

        // ReaderPhotoByIDGet returns an array holding one int array, which is the photo in its
        // sent form.
        var sent = Assert.Single((await Post("ReaderPhotoByIDGet", new { readerID = reader })).EnumerateArray()).EnumerateArray().Select(x => x.GetInt32()).ToArray();
        // Only the first 1000 values are XORed with 123, and the rest pass unchanged. For example,
        // value 1 at index 1 comes back as 122, while index 1000 holds 1000 % 256 = 232 and stays
        // 232.
        Assert.Equal(photo.Select((b, i) => i < 1000 ? b ^ 123 : b), sent);

        Assert.True((await Post("ReaderPhotoDelete", new { readerID = reader })).GetBoolean());
        // After deletion, the reader appears among the deleted-photo ids, and both lookup
        // endpoints below stop returning its photo.
        Assert.Contains(reader, (await Post("ReaderDeletedPhotoIdsGet", new { libraryID = library })).EnumerateArray().Select(r => r.GetInt32()));
        Assert.Empty((await Post("ReaderPhotoByIDGet", new { readerID = reader })).EnumerateArray());
        Assert.DoesNotContain((await Post("ReaderPhotosGet", new { startID = start, libraryID = library })).EnumerateArray(), r => r.GetProperty("readerID").GetInt32() == reader);
    }

    [Fact]
    public async Task Visitor_Photos_And_Logs_Are_Stored()
    {
        var (_, device, camera) = await Camera();
        // One call fills three tables: the photo, the age/emotion/sex values and the full frame,
        // each linked by visitor_photo_id.
        Assert.True((await Post("VisitorPhotoAdd", new { cameraID = camera, age = 31, emotion = 2, sex = 1, photo = new[] { 1, 2, 255 }, fullCadre = new[] { 9, 8 } })).GetBoolean());
        // concat_ws joins the fields with spaces, and PostgreSQL prints bytea as hex behind a \x
        // prefix, so bytes 1, 2, 255 read as \x0102ff.
        Assert.Equal("31 2 1 \\x0102ff \\x0908", await service.Scalar<string>(@"SELECT concat_ws(' ', v.age, v.emotion, v.sex, p.photo, f.full_cadre) FROM fd_visitors_photos p
            JOIN fd_visitors_values v ON v.visitor_photo_id = p.id JOIN fd_visitors_full_cadres f ON f.visitor_photo_id = p.id WHERE p.camera_id = $1", camera));

        // LogAdd stores logType and message against both the recorder and the camera.
        Assert.True((await Post("LogAdd", new { deviceID = device, cameraID = camera, logType = 3, message = "FD camera lost" })).GetBoolean());
        Assert.Equal("3 FD camera lost", await service.Scalar<string>("SELECT log_type || ' ' || message FROM fd_logs WHERE device_id = $1 AND device_camera_id = $2", device, camera));
    }

    [Fact]
    public async Task Service_Online_Is_Recorded_Once_Per_Library_With_Its_Version()
    {
        var library = await service.NewLibrary();
        Assert.True((await Post("ServiceOnlineSet", new { libraryID = library, version = "1.0" })).GetBoolean());
        // A second call for the same library updates the existing row instead of adding one,
        // replacing its version.
        Assert.True((await Post("ServiceOnlineSet", new { libraryID = library, version = "1.1" })).GetBoolean());
        // The expected text reads: one row, type_id 2, version 1.1, and a last-online time within
        // the last minute (t is PostgreSQL's text form of true).
        Assert.Equal("1 2 1.1 t", await service.Scalar<string>(
            "SELECT concat_ws(' ', count(*), min(type_id), min(version), min(date_last_online) > now()::timestamp - interval '1 minute') FROM mon_services WHERE library_id = $1", library));
    }
}
