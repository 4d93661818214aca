/*
 * Exercises the book updater calls under api.svc/book through the shared service fixture. The
 * tests list the codes of books that still lack details, write those details, clear cached codes
 * once a book is kept, and record the service as online. Each test builds its own library, so the
 * lists it checks hold only its own rows.
 */
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class BookUpdaterTests(ServiceFixture service)
{
    readonly HttpClient client = service.CreateClient();

    async Task<JsonElement> Post(string job, object body) => await Json(await client.PostAsJsonAsync("api.svc/book/" + job, body));

    /// <summary>
    /// Posts only the library id and reads the answer as an array of strings.
    /// </summary>
    async Task<string[]> Codes(string job, Guid library) => (await Post(job, new { libraryID = library })).EnumerateArray().Select(c => c.GetString()).ToArray();

    /// <summary>
    /// A library with the catalogue's books of those codes, none updated yet.
    /// </summary>
    async Task<Guid> Library(params string[] codes)
    {
        var library = await service.NewLibrary();
        // unnest yields one row per code, so the books get ids in the order the codes are given.
        await service.Scalar<object>("INSERT INTO lib_books (date_created, book_code, is_book, library_id, is_special) SELECT now(), unnest($2::text[]), 1, $1, false", library, codes);
        return library;
    }

    [Fact]
    public async Task Book_Info_Is_Written_Once_And_The_Code_Drops_Off()
    {
        // A second library that also holds BU-1 shows that the updates touch only the library
        // named in the call.
        var (library, other) = (await Library("BU-1", "BU-2", "BU-3"), await Library("BU-1"));
        Assert.Equal(["BU-1", "BU-2", "BU-3"], await Codes("BookCodeGet", library));
        Assert.True((await Post("BookFullInfoUpdate", new { libraryID = library, bookCode = "BU-1", bookName = "Война и мир", authorsName = "Толстой Л.Н.", bookPlace = "A-1", isBook = 1, stateID = 3 })).GetBoolean());
        Assert.True((await Post("BookInfoUpdate", new { libraryID = library, bookCode = "BU-2", bookName = "Idiot", bookPlace = "B-2", isBook = 0 })).GetBoolean());
        // BU-9 is not in the library, yet the call succeeds and the book is added with these
        // details, as the listing below shows.
        Assert.True((await Post("BookInfoUpdate", new { libraryID = library, bookCode = "BU-9", bookName = "New", bookPlace = "C-3", isBook = 1 })).GetBoolean());
        Assert.Equal(["BU-3"], await Codes("BookCodeGet", library));
        Assert.Equal(["BU-1"], await Codes("BookCodeGet", other));

        var sa = await service.Client("sa", SaPassword);
        var books = (await Json(await sa.GetAsync($"api/Patrons/Books?libraryID={library}"))).EnumerateArray()
            .Select(b => string.Join("|", b.GetProperty("bookCode").GetString(), b.GetProperty("bookName").GetString(), b.GetProperty("authorsName").GetString(), b.GetProperty("bookPlace").GetString()));
        // Missing fields read as null and join as nothing, so BU-3, which was never updated, gives
        // "BU-3|||".
        Assert.Equal(["BU-1|Война и мир|Толстой Л.Н.|A-1", "BU-2|Idiot||B-2", "BU-3|||", "BU-9|New||C-3"], books);
        // concat_ws skips nulls, so in id order BU-1 gives "1 3", BU-2 (no state) gives "0" and
        // the added BU-9 gives "1".
        Assert.Equal("1 3, 0, 1", await service.Scalar<string>("SELECT string_agg(concat_ws(' ', is_book, state_id), ', ' ORDER BY id) FROM lib_books WHERE library_id = $1 AND book_code <> 'BU-3'", library));
    }

    [Fact]
    public async Task Cached_Codes_Are_Listed_Until_Kept()
    {
        var (library, device) = (await Library("BU-1"), Guid.NewGuid());
        await service.Scalar<object>("INSERT INTO mon_device_types (id, name) VALUES (16, 'EasyBook reader') ON CONFLICT DO NOTHING");
        await service.Scalar<object>("INSERT INTO mon_devices (id, date_created, name, type_id, library_id) VALUES ($1, now(), 'Book updater desk', 16, $2)", device, library);
        foreach (var code in new[] { "BU-1", "BU-7" })
            await Json(await client.PostAsJsonAsync("api.svc/easybookdll/BooksCacheAddUpdate", new { deviceID = device, rfidCode = code }));
        Assert.Equal(["BU-1", "BU-7"], await Codes("BookCacheGet", library));

        Assert.True((await Post("BookKeepingUpdate", new { libraryID = library, bookCode = "BU-1", stateID = 5 })).GetBoolean());
        // Keeping BU-1 sets its state and marks its cache row checked, which drops it from the
        // cache list.
        Assert.Equal(["BU-7"], await Codes("BookCacheGet", library));
        Assert.Equal(["BU-7"], await Codes("NewBooksFromBooksCacheGet", library));
        Assert.Equal(5, await service.Scalar<int>("SELECT state_id FROM lib_books WHERE library_id = $1 AND book_code = 'BU-1'", library));
        Assert.True(await service.Scalar<bool>("SELECT date_checked IS NOT NULL FROM bk_books_caches WHERE library_id = $1 AND book_code = 'BU-1'", library));
    }

    [Fact]
    public async Task Service_Is_Recorded_Online_With_Its_Last_Version()
    {
        var library = await service.NewLibrary();
        foreach (var version in new[] { "1.0.0", "1.0.1" })
            Assert.True((await Post("ServiceOnlineSet", new { libraryID = library, version })).GetBoolean());
        // Two calls leave one row for the library, holding the later version; t is PostgreSQL's
        // text for true.
        Assert.Equal("1 1.0.1 t", await service.Scalar<string>(
            "SELECT concat_ws(' ', count(*), max(version), bool_and(date_last_online IS NOT NULL AND type_id = 1)) FROM mon_services WHERE library_id = $1", library));
    }
}
