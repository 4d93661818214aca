/*
 * Checks the sign-in service end to end through HTTP calls and direct reads of its tables. Most
 * tests add their own login through the fixture, sign in with it, act through the returned client,
 * and then confirm the result by signing in again or by reading auth_logins, auth_login_logs or
 * log_login with Scalar. Token packs from sign-in carry a one-use refresh token that Refresh
 * exchanges and LogOut ends. Failed sign-ins are logged and counted toward a limit. One test
 * switches the process time zone and restores it in a finally block, so the tests that follow see
 * the original zone.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using static Service.Tests.ServiceFixture;

namespace Service.Tests;

[Collection("service")]
public class LoginTests(ServiceFixture service)
{
    [Fact]
    public async Task SignIn_Refresh_And_LogOut_End_The_Session()
    {
        // An unauthenticated client: Refresh and LogOut take the refresh token itself as a JSON
        // string body, not a bearer header.
        var client = service.CreateClient();
        var pack = await Json(await service.SignIn("sa", ServiceFixture.SaPassword));
        Assert.False(string.IsNullOrEmpty(pack.GetProperty("accessToken").GetString()));
        var refreshToken = pack.GetProperty("refreshToken").GetString();

        // Refresh answers a new pack whose refresh token differs from the one sent.
        var refreshed = await Json(await client.PostAsJsonAsync("api/Login/Refresh", refreshToken));
        var newToken = refreshed.GetProperty("refreshToken").GetString();
        Assert.NotEqual(refreshToken, newToken);
        // A refresh token is used once.
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("api/Login/Refresh", refreshToken)).StatusCode);

        // Log-out of the current token answers 1, and that token then can't be refreshed either.
        Assert.Equal(1, await (await client.PostAsJsonAsync("api/Login/LogOut", newToken)).Content.ReadFromJsonAsync<int>());
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("api/Login/Refresh", newToken)).StatusCode);

        // The first sign-ins of a login at the same time all get a session.
        await service.AddLogin("together", "pw");
        // Eight parallel first sign-ins of a fresh login must each get 200, so concurrent first
        // sessions of one login must not fail against each other.
        var signIns = await Task.WhenAll(Enumerable.Range(0, 8).Select(_ => service.SignIn("together", "pw")));
        Assert.All(signIns, response => Assert.Equal(HttpStatusCode.OK, response.StatusCode));
    }

    [Fact]
    public async Task Failed_SignIns_Are_Logged_And_Past_The_Limit_Even_The_Right_Password_Is_Refused()
    {
        await service.AddLogin("limited", "right");
        // Each of three wrong passwords answers 401 with the body 'wrong credentials'.
        for (var i = 0; i < 3; i++)
        {
            var response = await service.SignIn("limited", "wrong");
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.Equal("wrong credentials", await response.Content.ReadAsStringAsync());
        }
        // Each failure is stored in auth_login_logs with is_success false.
        Assert.Equal(3L, await service.Scalar<long>("SELECT count(*) FROM auth_login_logs WHERE login = 'limited' AND NOT is_success"));

        // After three failures even the right password answers 401 with 'request limit', so the
        // limit is reached by the third failure.
        var blocked = await service.SignIn("limited", "right");
        Assert.Equal(HttpStatusCode.Unauthorized, blocked.StatusCode);
        Assert.Equal("request limit", await blocked.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task A_Login_Added_With_Capitals_Signs_In_In_Any_Case_And_Stays_Unique()
    {
        // AddLogin returns the new id, checked to be above 1. Adding the same name in lower case
        // returns -1, so names are unique regardless of case.
        Assert.True(await service.AddLogin("Boss", "pw") > 1);
        Assert.Equal(-1, await service.AddLogin("boss", "pw"));
        // Sign-in then matches the login in either case.
        Assert.Equal(HttpStatusCode.OK, (await service.SignIn("Boss", "pw")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await service.SignIn("boss", "pw")).StatusCode);
    }

    [Fact]
    public async Task Outside_UTC_The_Session_Refreshes_And_Call_Durations_Are_Not_Negative()
    {
        // On Unix, .NET reads TZ for the local zone, and ClearCachedData makes TimeZoneInfo.Local
        // read it again. This changes the zone for the whole process until the finally block.
        var tz = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
        TimeZoneInfo.ClearCachedData();
        try
        {
            var pack = await Json(await service.CreateClient().PostAsJsonAsync("api/Login", new { login = "sa", pass = ServiceFixture.SaPassword, isRememberMe = false }));
            // Without remember-me, the refresh lifetime must fall within 1 to 7200 seconds. Mixing
            // local and UTC time at UTC+9 would be off by 32400 seconds and fall outside that
            // range, at sign-in and again at refresh.
            Assert.InRange(pack.GetProperty("refreshExpiresInSeconds").GetInt64(), 1, 7200);
            var refreshed = await Json(await service.CreateClient().PostAsJsonAsync("api/Login/Refresh", pack.GetProperty("refreshToken").GetString()));
            Assert.InRange(refreshed.GetProperty("refreshExpiresInSeconds").GetInt64(), 1, 7200);
            // No call logged in log_login may have a negative duration in this zone.
            Assert.Equal(0L, await service.Scalar<long>("SELECT count(*) FROM log_login WHERE duration_ms < 0"));
        }
        finally
        {
            // Setting null removes TZ when it was unset before, and clearing the cache again lets
            // later tests see the restored zone.
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public async Task ChangePass_Replaces_The_Password()
    {
        await service.AddLogin("changer", "old");
        var client = await service.Client("changer", "old");

        // Without a token ChangePass answers 401; the new password is sent as a bare JSON string.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.CreateClient().PostAsJsonAsync("api/Login/ChangePass", "new")).StatusCode);
        Assert.Equal(1, await (await client.PostAsJsonAsync("api/Login/ChangePass", "new")).Content.ReadFromJsonAsync<int>());

        // Afterwards only the new password signs in.
        Assert.Equal(HttpStatusCode.OK, (await service.SignIn("changer", "new")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.SignIn("changer", "old")).StatusCode);
    }

    [Fact]
    public async Task Accounts_Are_Added_Edited_And_Marked_Deleted()
    {
        var sa = await service.Client("sa", ServiceFixture.SaPassword);
        // The account is added with a third argument of 2. The id must be above 1, and a second
        // add of the same name answers -1.
        var id = await service.AddLogin("clerk", "pw", 2);
        Assert.True(id > 1);
        Assert.Equal(-1, await service.AddLogin("clerk", "pw"));
        // Adding an account without roleTypeID answers 400 and writes no row.
        var noRole = await sa.PostAsJsonAsync("api/Login/Info", new { login = "norole", password = "pw" });
        Assert.Equal(HttpStatusCode.BadRequest, noRole.StatusCode);
        Assert.Equal(0L, await service.Scalar<long>("SELECT count(*) FROM auth_logins WHERE login = 'norole'"));

        // Edit finds the account by login and answers its id; an unknown login answers -2.
        var edit = await sa.PutAsJsonAsync("api/Login/Info", new { login = "clerk", roleTypeID = 1, firstName = "Anna", lastName = "Ivanova" });
        Assert.Equal(id, await edit.Content.ReadFromJsonAsync<int>());
        var unknown = await sa.PutAsJsonAsync("api/Login/Info", new { login = "nobody", roleTypeID = 1 });
        Assert.Equal(-2, await unknown.Content.ReadFromJsonAsync<int>());

        // The clerk's own Info shows the edited names and role 1, in place of the 2 given when the
        // account was added.
        var info = (await Json(await (await service.Client("clerk", "pw")).GetAsync("api/Login/Info")))[0];
        Assert.Equal("Anna", info.GetProperty("firstName").GetString());
        Assert.Equal("Ivanova", info.GetProperty("lastName").GetString());
        Assert.Equal(1, info.GetProperty("roleTypeID").GetInt32());

        // DeleteAsync can't carry a body, so the request is built by hand with the login as JSON
        // content.
        var delete = new HttpRequestMessage(HttpMethod.Delete, "api/Login/Info") { Content = JsonContent.Create(new { login = "clerk" }) };
        Assert.Equal(id, await (await sa.SendAsync(delete)).Content.ReadFromJsonAsync<int>());
        // Delete answers the id and only sets is_deleted; the row stays and can still be read by
        // id.
        Assert.True(await service.Scalar<bool>("SELECT is_deleted FROM auth_logins WHERE id = $1", id));
    }

    [Fact]
    public async Task ModulesAccess_And_Settings_Of_The_Signed_In_Login()
    {
        var sa = await service.Client("sa", ServiceFixture.SaPassword);
        // sa's module access includes viewing settings.
        var access = (await Json(await sa.GetAsync("api/Login/ModulesAccess")))[0];
        Assert.True(access.GetProperty("isViewSettings").GetBoolean());

        // Settings come back as one object with a nested object for each group.
        var settings = await Json(await sa.GetAsync("api/Login/Settings"));
        foreach (var group in new[] { "ais", "common", "email", "faceDetect", "proxy" })
            Assert.Equal(JsonValueKind.Object, settings.GetProperty(group).ValueKind);
    }

    [Fact]
    public async Task Only_SA_Signs_In_As_Another_Login()
    {
        var id = await service.AddLogin("target", "pw");
        var sa = await service.Client("sa", ServiceFixture.SaPassword);

        // Both the by-id and the by-login route answer a token pack, and a fresh client using its
        // access token is signed in as target.
        foreach (var url in new[] { $"api/Login/LoginAsById?loginID={id}", "api/Login/LoginAsByLogin?login=target" })
        {
            var client = service.CreateClient();
            client.DefaultRequestHeaders.Authorization = new("Bearer", (await Json(await sa.PostAsync(url, null))).GetProperty("accessToken").GetString());
            Assert.Equal("target", (await Json(await client.GetAsync("api/Login/Info")))[0].GetProperty("login").GetString());
        }

        // An id with no login answers 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await sa.PostAsync("api/Login/LoginAsById?loginID=999999", null)).StatusCode);

        var other = await service.Client("target", "pw");
        // A login other than sa gets 403 from the same route.
        Assert.Equal(HttpStatusCode.Forbidden, (await other.PostAsync("api/Login/LoginAsById?loginID=1", null)).StatusCode);
    }

    [Fact]
    public async Task TimeZone_Handshake_Returns_The_Service_Offset()
    {
        var sa = await service.Client("sa", ServiceFixture.SaPassword);
        // The handshake answers the service's UTC offset in minutes, not the 180 sent. Comparing
        // it with this process's local zone assumes the service runs under the same zone. Without
        // a token the call answers 401.
        var offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        Assert.Equal(offset, await (await sa.PostAsJsonAsync("api/ServiceTimeZone", 180)).Content.ReadFromJsonAsync<double>());
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.CreateClient().PostAsJsonAsync("api/ServiceTimeZone", 180)).StatusCode);
    }

    [Fact]
    public async Task A_Call_Is_Logged_In_The_Table_Of_Its_Controller()
    {
        // The login doesn't exist, so the sign-in fails, yet the call is still written to
        // log_login.
        await service.SignIn("logged", "nothing");
        // Joins method, full request URL, stored body and whether a duration was recorded into one
        // string; PostgreSQL renders the boolean as true.
        var row = await service.Scalar<string>(
            "SELECT http_method || ' ' || request_url || ' ' || request_body_json || ' ' || (duration_ms IS NOT NULL) FROM log_login WHERE request_body_json LIKE '%logged%'");
        Assert.Equal($"POST {service.CreateClient().BaseAddress}api/Login " + "{\"login\":\"logged\",\"pass\":\"nothing\"} true", row);
    }

    [Fact]
    public async Task Swagger_Describes_The_Operations()
    {
        var client = service.CreateClient();
        // The Swagger JSON carries each operation's summary, checked here on Refresh's post, and
        // the UI page must also load.
        var doc = await Json(await client.GetAsync("swagger/v1/swagger.json"));
        Assert.Equal("Обновить сессию пользователя", doc.GetProperty("paths").GetProperty("/api/Login/Refresh").GetProperty("post").GetProperty("summary").GetString());
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("swagger/index.html")).StatusCode);
    }
}
