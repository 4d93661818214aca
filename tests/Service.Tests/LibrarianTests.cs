/*
 * Exercises the librarian endpoints over HTTP as sa: patron records with their card code and
 * photo, the patron dashboard counters, and book imports from CSV and XLSX files. An import starts
 * with a multipart upload that returns a task id. Its progress is then read over a WebSocket until
 * the service closes it, and the last message carries the outcome. Books are listed per library
 * and keyed by code. Dashboard checks compare counts before and after a change rather than
 * absolute totals.
 */
using System.Net;
using System.Net.Http.Json;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using ClosedXML.Excel;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class LibrarianTests(ServiceFixture service)
{
    /// <summary>
    /// Signs in anew on each call and returns a client whose Authorization header holds sa's token,
    /// which Progress reuses for the socket.
    /// </summary>
    async Task<HttpClient> Sa() => await service.Client("sa", SaPassword);

    /// <summary>
    /// Returns only the first row of a patron search, so the search text must put the wanted patron
    /// first; a search with no match throws on the index.
    /// </summary>
    async Task<JsonElement> Patron(HttpClient client, string search) =>
        (await Json(await client.GetAsync($"api/Patrons/List?searchString={search}")))[0];

    [Fact]
    public async Task Patrons_Are_Added_Edited_Searched_Sorted_And_Paged()
    {
        var sa = await Sa();
        // Each add answers 1 in its body.
        foreach (var name in new[] { "Reader Alpha", "Reader Beta", "Reader Gamma" })
            Assert.Equal(1, await (await sa.PostAsJsonAsync("api/Patrons", new { name, abisCode = "abis-" + name })).Content.ReadFromJsonAsync<int?>());

        // The search text 'reader' matches all three names in spite of the capital R. The expected
        // page is what a descending order by name gives: Gamma, Beta, Alpha, with offset 1
        // skipping Gamma and two rows per page leaving Beta and Alpha.
        var page = await Json(await sa.GetAsync("api/Patrons/List?searchString=reader&sortID=2&sortDirection=1&rowsOnPage=2&rowsOffset=1"));
        Assert.Equal(["Reader Beta", "Reader Alpha"], page.EnumerateArray().Select(x => x.GetProperty("name").GetString()));
        // rowsCount is the number of matches before paging, 3, repeated on each row of the page.
        Assert.Equal(3, page[0].GetProperty("rowsCount").GetInt32());

        var beta = await Patron(sa, "Reader Beta");
        // The edit finds the row by id, replaces its name, code and email, and answers 1.
        var edit = await sa.PutAsJsonAsync("api/Patrons", new { id = beta.GetProperty("id").GetInt32(), name = "Reader Beta II", abisCode = "b2", email = "b@lib" });
        Assert.Equal(1, await edit.Content.ReadFromJsonAsync<int?>());
        // Searching by part of the new name proves the rename took and the email came with it.
        Assert.Equal("b@lib", (await Patron(sa, "Beta II")).GetProperty("email").GetString());
        // An id with no row answers 0 rather than an error status.
        Assert.Equal(0, await (await sa.PutAsJsonAsync("api/Patrons", new { id = -5, name = "none" })).Content.ReadFromJsonAsync<int?>());
    }

    [Fact]
    public async Task Extra_Card_And_Photo_Are_Set_Removed_And_Counted()
    {
        var sa = await Sa();
        // Counts are read before and after, so only the rise by one is checked, not totals that
        // other tests also change.
        var before = (await Json(await sa.GetAsync("api/Patrons/Dashboard")))[0];
        await sa.PostAsJsonAsync("api/Patrons", new { name = "Card Holder" });
        var id = (await Patron(sa, "Card Holder")).GetProperty("id").GetInt32();

        // Card code and photo are set through separate PUTs keyed by patronID.
        await sa.PutAsJsonAsync("api/Patrons/Rfid", new { patronID = id, rfidCode = "E0040100" });
        await sa.PutAsJsonAsync("api/Patrons/Photo", new { patronID = id, photo = new byte[] { 1, 2, 3 } });
        var patron = await Patron(sa, "Card Holder");
        Assert.Equal("E0040100", patron.GetProperty("rfidCode").GetString());
        // System.Text.Json sends the byte array as a base64 string, and the list returns the photo
        // in the same form.
        Assert.Equal([1, 2, 3], patron.GetProperty("photo").GetBytesFromBase64());

        var after = (await Json(await sa.GetAsync("api/Patrons/Dashboard")))[0];
        // The new patron adds one reader and, with both values set, one to each of the card and
        // photo counts.
        foreach (var count in new[] { "readersCount", "withRfidCount", "withPhotoCount" })
            Assert.Equal(before.GetProperty(count).GetInt32() + 1, after.GetProperty(count).GetInt32());

        // Sending null for the code and the photo clears them, and the list then shows JSON nulls.
        await sa.PutAsJsonAsync("api/Patrons/Rfid", new { patronID = id, rfidCode = (string)null });
        await sa.PutAsJsonAsync("api/Patrons/Photo", new { patronID = id, photo = (byte[])null });
        patron = await Patron(sa, "Card Holder");
        Assert.Equal(JsonValueKind.Null, patron.GetProperty("rfidCode").ValueKind);
        Assert.Equal(JsonValueKind.Null, patron.GetProperty("photo").ValueKind);
    }

    /// <summary>
    /// Uploads the bytes as the multipart field 'file' under the given name; the tests use .csv and
    /// .xlsx names, and a .txt name is refused. The query turns on author names and kept places,
    /// and sets a semicolon delimiter. The returned task id is what Progress and CancelImport take.
    /// </summary>
    async Task<string> StartImport(HttpClient client, Guid library, string fileName, byte[] file, bool isReplace)
    {
        var form = new MultipartFormDataContent { { new ByteArrayContent(file), "file", fileName } };
        var response = await client.PostAsync($"api/Patrons/Books/StartImport?libraryId={library}&isAuthorsName=true&isKeepingPlace=true&isReplace={isReplace}&delimiter=;", form);
        return (await Json(response)).GetProperty("taskId").GetString();
    }

    /// <summary>
    /// The progress messages of an import, read over its WebSocket (with the token as a browser
    /// sends it) until the service closes it.
    /// </summary>
    async Task<List<JsonElement>> Progress(string taskId, HttpClient client) => await Progress(taskId, client.DefaultRequestHeaders.Authorization.Parameter);

    /// <summary>
    /// Builds the ws or wss address by swapping the scheme prefix of the base address, and passes
    /// the token in access_token the way a browser must. A refused handshake surfaces as
    /// WebSocketException.
    /// </summary>
    async Task<List<JsonElement>> Progress(string taskId, string token)
    {
        using var socket = new ClientWebSocket();
        await socket.ConnectAsync(new Uri(service.CreateClient().BaseAddress.ToString().Replace("http", "ws") + $"ws/import/{taskId}?access_token={token}"), CancellationToken.None);
        var messages = new List<JsonElement>();
        var buffer = new byte[4096];
        while (true)
        {
            // Each receive gets its own 60-second limit and is parsed as one whole JSON message,
            // so a message must fit the 4096-byte buffer. A Close frame ends the loop and returns
            // everything received before it.
            var result = await socket.ReceiveAsync(buffer, new CancellationTokenSource(TimeSpan.FromSeconds(60)).Token);
            if (result.MessageType == WebSocketMessageType.Close) return messages;
            messages.Add(JsonDocument.Parse(Encoding.UTF8.GetString(buffer, 0, result.Count)).RootElement);
        }
    }

    /// <summary>
    /// Keys the library's books by code; two books with the same code would make ToDictionary
    /// throw.
    /// </summary>
    async Task<Dictionary<string, JsonElement>> Books(HttpClient client, Guid library) =>
        (await Json(await client.GetAsync($"api/Patrons/Books?libraryID={library}"))).EnumerateArray()
            .ToDictionary(b => b.GetProperty("bookCode").GetString());

    [Fact]
    public async Task Books_Are_Imported_From_Csv_And_Xlsx_With_Progress_And_Listed()
    {
        var sa = await Sa();
        // A fresh library per test keeps these book codes apart from other imports.
        var library = await service.NewLibrary();

        // Two semicolon-separated rows of author, title, code and place.
        var csv = Encoding.UTF8.GetBytes("Пушкин;Евгений Онегин;B1;Полка 1\nТолстой;Война и мир;B2;Полка 2\n");
        var taskId = await StartImport(sa, library, "books.csv", csv, false);
        // Only the signed-in login's token opens the socket.
        foreach (var token in new[] { "", "not.a.token" })
            await Assert.ThrowsAsync<WebSocketException>(() => Progress(taskId, token));
        // The socket is opened only after the rejected attempts, when the import may already be
        // done, yet the last message still reports completion with 2 added.
        var done = (await Progress(taskId, sa)).Last();
        Assert.True(done.GetProperty("Completed").GetBoolean());
        Assert.Equal(2, done.GetProperty("Added").GetInt32());

        // The workbook repeats code B1 with a new title and adds B3. With isReplace true, B1 is
        // updated rather than added, giving 1 added and 1 updated.
        using var workbook = new XLWorkbook();
        var sheet = workbook.AddWorksheet("Books");
        sheet.Cell(1, 1).Value = "Pushkin A."; sheet.Cell(1, 2).Value = "Onegin"; sheet.Cell(1, 3).Value = "B1"; sheet.Cell(1, 4).Value = "Shelf 9";
        sheet.Cell(2, 1).Value = "Gogol"; sheet.Cell(2, 2).Value = "Dead Souls"; sheet.Cell(2, 3).Value = "B3"; sheet.Cell(2, 4).Value = "Shelf 3";
        using var xlsx = new MemoryStream();
        workbook.SaveAs(xlsx);
        done = (await Progress(await StartImport(sa, library, "books.xlsx", xlsx.ToArray(), true), sa)).Last();
        Assert.Equal((1, 1), (done.GetProperty("Added").GetInt32(), done.GetProperty("Updated").GetInt32()));

        var books = await Books(sa, library);
        // B2 from the CSV survives the second import, and B1 now shows the title from the
        // workbook.
        Assert.Equal(["B1", "B2", "B3"], books.Keys.Order());
        Assert.Equal("Onegin", books["B1"].GetProperty("bookName").GetString());
        Assert.Equal("Полка 2", books["B2"].GetProperty("bookPlace").GetString());

        // Search 'o' matches B1 (Onegin) and B3 (Gogol, Dead Souls) but not B2, whose text is
        // Cyrillic. With one row per page and offset 1, only B3 is left, while rowsCount still
        // counts both.
        var page = await Json(await sa.GetAsync($"api/Patrons/Books?libraryID={library}&searchstring=o&rowsOnPage=1&rowsOffset=1"));
        Assert.Equal("B3", Assert.Single(page.EnumerateArray()).GetProperty("bookCode").GetString());
        Assert.Equal(2, page[0].GetProperty("rowsCount").GetInt32());

        // A .txt upload sent with no delimiter is refused with a non-success status.
        var refused = new MultipartFormDataContent { { new ByteArrayContent([1, 2]), "file", "books.txt" } };
        Assert.False((await sa.PostAsync($"api/Patrons/Books/StartImport?libraryId={library}&isAuthorsName=true&isKeepingPlace=true&isReplace=true", refused)).IsSuccessStatusCode);
    }

    [Fact]
    public async Task A_Running_Import_Is_Cancelled()
    {
        var sa = await Sa();
        var library = await service.NewLibrary();
        // 30000 rows make the import long enough to still be running when the cancel arrives.
        var csv = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Range(0, 30000).Select(i => $"Author;Title {i};C{i};P\n")));

        var taskId = await StartImport(sa, library, "many.csv", csv, false);
        // Cancel answers true for a task the service knows.
        Assert.True(await (await sa.PostAsync($"api/Patrons/Books/CancelImport/{taskId}", null)).Content.ReadFromJsonAsync<bool>());
        // The socket opens after the cancel, so the cancelled task must still deliver a final
        // message, marked IsCancelled.
        Assert.True((await Progress(taskId, sa)).Last().GetProperty("IsCancelled").GetBoolean());
        // Fewer than 30000 stored books show the import stopped before its end.
        Assert.True((await Books(sa, library)).Count < 30000);

        // A task id the service never issued answers false.
        Assert.False(await (await sa.PostAsync($"api/Patrons/Books/CancelImport/{Guid.NewGuid()}", null)).Content.ReadFromJsonAsync<bool>());
    }
}
