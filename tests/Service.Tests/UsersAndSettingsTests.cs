/*
 * Drives the service over HTTP to check user listing, role types, per-login module access and
 * settings groups. The fixture's sa client does the administration, and other clients log in as
 * logins each test adds for itself. Results are read back through the API, or straight from the
 * database with Scalar. Owner boundaries are tested by moving a login under a new owner row in SQL
 * and checking that sa's calls no longer reach it.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class UsersAndSettingsTests(ServiceFixture service)
{
    [Fact]
    public async Task Users_Are_Searched_Filtered_Sorted_And_Paged()
    {
        // The third argument is what filterID matches below: only listed_b, added with 2, comes
        // back for filterID=2.
        await service.AddLogin("listed_a", "p", 1);
        await service.AddLogin("listed_b", "p", 2);
        await service.AddLogin("listed_c", "p", 1);
        var sa = await service.Client("sa", ServiceFixture.SaPassword);

        // The search ignores case, so LISTED_ finds the lowercase logins; with sortID=2 and
        // sortDirection=1 the two-row page holds listed_c, then listed_b.
        var page = await Json(await sa.GetAsync("api/Users?searchString=LISTED_&sortID=2&sortDirection=1&rowsOnPage=2&rowsOffset=0"));
        Assert.Equal(["listed_c", "listed_b"], page.EnumerateArray().Select(x => x.GetProperty("login").GetString()));
        // rowsCount on each row is the full match count, 3, not the page size of 2.
        Assert.Equal(3, page[0].GetProperty("rowsCount").GetInt32());

        // Offset 2 skips the first page's two rows and leaves the one remaining match.
        var next = await Json(await sa.GetAsync("api/Users?searchString=listed_&sortID=2&sortDirection=1&rowsOnPage=2&rowsOffset=2"));
        Assert.Equal("listed_a", Assert.Single(next.EnumerateArray()).GetProperty("login").GetString());

        var filtered = await Json(await sa.GetAsync("api/Users?searchString=listed_&filterID=2"));
        Assert.Equal("listed_b", Assert.Single(filtered.EnumerateArray()).GetProperty("login").GetString());
    }

    [Fact]
    public async Task RoleTypes_Lists_One_Row_Per_Role()
    {
        var sa = await service.Client("sa", ServiceFixture.SaPassword);
        var roles = await Json(await sa.GetAsync("api/Users/RoleTypes"));
        // Five role rows, ids -1 through 3, in this order.
        Assert.Equal([-1, 0, 1, 2, 3], roles.EnumerateArray().Select(x => x.GetProperty("id").GetInt32()));
    }

    [Fact]
    public async Task Module_Access_Is_Set_And_Replaced()
    {
        var id = await service.AddLogin("viewer", "p");
        var sa = await service.Client("sa", ServiceFixture.SaPassword);

        // POST sets the flags it is given and leaves every flag it omits false, as isViewUsers
        // shows.
        Assert.True(await (await sa.PostAsJsonAsync("api/Users/Access", new { loginID = id, isViewMonitoring = true, isViewFaceDetect = true })).Content.ReadFromJsonAsync<bool>());
        var access = (await Json(await sa.GetAsync($"api/Users/ModulesAccess?loginID={id}")))[0];
        Assert.True(access.GetProperty("isViewMonitoring").GetBoolean());
        Assert.True(access.GetProperty("isViewFaceDetect").GetBoolean());
        Assert.False(access.GetProperty("isViewUsers").GetBoolean());

        // PUT replaces rather than merges: afterwards only isViewUsers is true and the earlier
        // isViewMonitoring is cleared, as the viewer's own Login route shows.
        await sa.PutAsJsonAsync("api/Users/Access", new { loginID = id, isViewUsers = true });
        var own = (await Json(await (await service.Client("viewer", "p")).GetAsync("api/Login/ModulesAccess")))[0];
        Assert.True(own.GetProperty("isViewUsers").GetBoolean());
        Assert.False(own.GetProperty("isViewMonitoring").GetBoolean());

        // A user without the administrator role sets no access, and another owner's login is out of reach.
        var user = await service.AddLogin("plain_user", "p", 2);
        var plain = await service.Client("plain_user", "p");
        // This login was added with 2, not the administrator role, so the call is refused with
        // 403.
        Assert.Equal(HttpStatusCode.Forbidden, (await plain.PutAsJsonAsync("api/Users/Access", new { loginID = user, isViewUsers = true })).StatusCode);
        // Adds a second owner row tied to an existing internals row and moves the viewer login
        // under it in one statement, so it no longer shares sa's owner.
        await service.Scalar<object>(@"WITH o AS (INSERT INTO owners (id, name, date_created, version, internal_id, is_use_ekp) SELECT gen_random_uuid(), 'Users other', now(), 0, id, false FROM internals LIMIT 1 RETURNING id)
            UPDATE auth_logins SET owner_id = (SELECT id FROM o) WHERE id = $1", id);
        await sa.PutAsJsonAsync("api/Users/Access", new { loginID = id, isViewSettings = true });
        // The PUT result is not checked; the stored flag staying false, and the empty
        // ModulesAccess answer, show that sa cannot reach the moved login.
        Assert.False(await service.Scalar<bool>("SELECT is_view_settings FROM auth_login_roles_exts WHERE login_id = $1", id));
        Assert.Empty((await Json(await sa.GetAsync($"api/Users/ModulesAccess?loginID={id}"))).EnumerateArray());
    }

    [Fact]
    public async Task Settings_Groups_Are_Written_And_Read_Back()
    {
        await service.AddLogin("configured", "p");
        var client = await service.Client("configured", "p");
        // A client with no login gets 401 on settings.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.CreateClient().GetAsync("api/Settings/AIS")).StatusCode);

        await client.PutAsJsonAsync("api/Settings/AIS", new { serverAddress = "ais.local", serverPort = 210, daysToReturnCount = 14, isUseSIP2 = true });
        await client.PutAsJsonAsync("api/Settings/Common", new { isUseSendChar = true, receiptWidth = 58 });
        await client.PutAsJsonAsync("api/Settings/Email", new { smtpServerAddress = "smtp.local", smtpServerPort = 25, isUseSSL = true });
        await client.PutAsJsonAsync("api/Settings/FaceDetect", new { cameraID = 3, cameraAddress = "cam" });
        await client.PutAsJsonAsync("api/Settings/Proxy", new { isUseProxy = true, proxyAddress = "proxy", proxyPort = 3128 });
        // EAS is set through the query string with no body, and is read back as isUseEAS inside
        // the Common group.
        await client.PutAsync("api/Settings/Eas?isUseEas=true", null);

        Assert.Equal("ais.local", (await Json(await client.GetAsync("api/Settings/AIS")))[0].GetProperty("serverAddress").GetString());
        var common = (await Json(await client.GetAsync("api/Settings/Common")))[0];
        Assert.Equal(58, common.GetProperty("receiptWidth").GetDouble());
        Assert.True(common.GetProperty("isUseEAS").GetBoolean());
        Assert.Equal(25, (await Json(await client.GetAsync("api/Settings/Email")))[0].GetProperty("smtpServerPort").GetInt32());
        Assert.Equal("cam", (await Json(await client.GetAsync("api/Settings/FaceDetect")))[0].GetProperty("cameraAddress").GetString());
        Assert.Equal(3128, (await Json(await client.GetAsync("api/Settings/Proxy")))[0].GetProperty("proxyPort").GetInt32());

        // Takes all groups as one JSON document and edits its raw text; the receiptWidth
        // replacement only matches if the server writes no space after the colon.
        var all = (await Json(await client.GetAsync("api/Login/Settings"))).GetRawText()
            .Replace("ais.local", "ais2.local").Replace("\"receiptWidth\":58", "\"receiptWidth\":80.5").Replace("\"cam\"", "\"cam2\"");
        // PUT of the whole document writes every group at once and answers true.
        Assert.True(await (await client.PutAsync("api/Settings", new StringContent(all, System.Text.Encoding.UTF8, "application/json"))).Content.ReadFromJsonAsync<bool>());

        var settings = await Json(await client.GetAsync("api/Login/Settings"));
        Assert.Equal("ais2.local", settings.GetProperty("ais").GetProperty("serverAddress").GetString());
        Assert.Equal(80.5, settings.GetProperty("common").GetProperty("receiptWidth").GetDouble());
        Assert.Equal("cam2", settings.GetProperty("faceDetect").GetProperty("cameraAddress").GetString());
        // Email and proxy went back unchanged and keep their earlier values.
        Assert.Equal("smtp.local", settings.GetProperty("email").GetProperty("smtpServerAddress").GetString());
        Assert.Equal("proxy", settings.GetProperty("proxy").GetProperty("proxyAddress").GetString());
    }
}
