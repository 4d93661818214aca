using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using ClosedXML.Excel;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Npgsql;

namespace Service.Tests;

/// <summary>
/// The service on a database of its own (made by the service at start, dropped at the end), with
/// the login log on and a limit of three failed sign-ins.
/// </summary>
public class ServiceFixture : WebApplicationFactory<Program>
{
    public string ConnectionString { get; }

    public ServiceFixture()
    {
        var configured = new ConfigurationBuilder()
            .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
            .AddEnvironmentVariables().Build().GetConnectionString("AppDbContext");
        ConnectionString = new NpgsqlConnectionStringBuilder(configured) { Database = $"service_test_{Guid.NewGuid():N}" }.ConnectionString;
        // A real server on a free port: the callers have an address, and WebSockets work as they do
        // for clients.
        UseKestrel(0);
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:AppDbContext", ConnectionString);
        builder.UseSetting("AppSettings:LoginLogLevel", "Full");
        builder.UseSetting("AppSettings:LoginInvalidCredentialsLimit", "3");
        builder.UseSetting("LoggingSettings:Enabled", "true");
    }

    public async Task<T> Scalar<T>(string sql, params object[] values)
    {
        // The service makes the database at its start.
        _ = Services;
        await using var connection = new NpgsqlConnection(ConnectionString);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        foreach (var value in values) command.Parameters.Add(new NpgsqlParameter { Value = value });
        return (T)await command.ExecuteScalarAsync();
    }

    /// <summary>
    /// A library of sa's owner (libraries come from the test's own rows).
    /// </summary>
    public async Task<Guid> NewLibrary(string name = "Library")
    {
        var id = Guid.NewGuid();
        await Scalar<object>("INSERT INTO lib_libraries (id, name, date_created, tag_service_count, owner_id, ts) SELECT $1, $2, now(), 0, owner_id, 0 FROM auth_logins WHERE login = 'sa'", id, name);
        return id;
    }

    public async Task<HttpResponseMessage> SignIn(string login, string pass) =>
        await CreateClient().PostAsJsonAsync("api/Login", new { login, pass });

    /// <summary>
    /// A client signed in as the given login.
    /// </summary>
    public async Task<HttpClient> Client(string login, string pass)
    {
        var response = await SignIn(login, pass);
        response.EnsureSuccessStatusCode();
        var client = CreateClient();
        var token = (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("accessToken").GetString();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return client;
    }

    public const string SaPassword = "sa";

    /// <summary>
    /// The JSON body of a response that must be 200 OK.
    /// </summary>
    public static async Task<JsonElement> Json(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>
    /// The answer of a call with a JSON body and any method (DELETE and PUT included).
    /// </summary>
    public static async Task<T> Send<T>(HttpClient client, HttpMethod method, string url, object body) =>
        await (await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) })).Content.ReadFromJsonAsync<T>();

    /// <summary>
    /// One member of every row of a JSON array, as text.
    /// </summary>
    public static IEnumerable<string> Column(JsonElement rows, string name) => rows.EnumerateArray().Select(r => r.GetProperty(name).ToString());

    /// <summary>
    /// The titles in the first row of a worksheet.
    /// </summary>
    public static IEnumerable<string> Headers(IXLWorksheet sheet) => sheet.Row(1).CellsUsed().Select(c => c.GetString());

    /// <summary>
    /// Adds a login of the owner through the API (as sa) and returns its id.
    /// </summary>
    public async Task<int> AddLogin(string login, string password, int roleTypeId = 1)
    {
        var sa = await Client("sa", SaPassword);
        var response = await sa.PostAsJsonAsync("api/Login/Info", new { login, password, roleTypeID = roleTypeId });
        return await response.Content.ReadFromJsonAsync<int>();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (!disposing) return;
        NpgsqlConnection.ClearAllPools();
        using var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(ConnectionString) { Database = "postgres" }.ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{new NpgsqlConnectionStringBuilder(ConnectionString).Database}\" WITH (FORCE)", connection);
        command.ExecuteNonQuery();
    }
}

[CollectionDefinition("service")]
public class ServiceCollection : ICollectionFixture<ServiceFixture>
{
}
