using System.Text;
using Microsoft.Extensions.Options;
using Service.Core;
using Service.Core.Storage;
using Service.CoreCustomization.Logging;
using Service.CoreCustomization.Middleware;
using Service.Utils.Converters;
using Service.Utils.ExcelDoc;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

var builder = WebApplication.CreateBuilder(args);

var appSettings = builder.Configuration.GetSection(nameof(AppSettings)).Get<AppSettings>() ?? new AppSettings();
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls(appSettings.HostUrl);

// One AppSettings instance: the token secret that UserService signs with (a new one each start
// unless configured) is the one that JwtMiddleware checks.
builder.Services.AddSingleton(sp => Options.Create(sp.GetRequiredService<UserService>().AppSettings));
builder.Services.Configure<LoggingSettings>(builder.Configuration.GetSection(nameof(LoggingSettings)));

builder.Services.AddHttpContextAccessor();
builder.Services.AddSingleton<UserService>();
builder.Services.AddSingleton<IIpAddressService, IpAddressService>();
builder.Services.AddSingleton<ILoggingDbContextFactory, LoggingDbContextFactory>();
builder.Services.AddSingleton<IHttpCallLogger, HttpCallLogger>();
builder.Services.AddSingleton<IExcelReportService, ExcelReportService>();

builder.Services.AddControllers().AddJsonOptions(options =>
{
    options.JsonSerializerOptions.Converters.Add(new DateOnlyJsonConverter());
    options.JsonSerializerOptions.Converters.Add(new TimeOnlyJsonConverter());
});
builder.Services.AddSwaggerGen(options =>
{
    options.EnableAnnotations();
    options.SchemaFilter<ByteArraySchemaFilter>();
});

var app = builder.Build();

// The database is made (or checked) at start, not on the first request.
app.Services.GetRequiredService<UserService>();

app.UseSwagger();
app.UseSwaggerUI();

app.UseWebSockets();
// JwtMiddleware buffers the request body that the call logger reads; the response buffering runs
// inside the call logger, so the response body is in Items when the logger ends the call.
app.UseMiddleware<JwtMiddleware>();
if (app.Services.GetRequiredService<IOptions<LoggingSettings>>().Value.Enabled)
    HttpLoggingMiddlewareExtensions.UseHttpLogging(app);
ResponseBufferingMiddlewareExtensions.UseResponseBuffering(app);

app.MapControllers();

app.Run();

public partial class Program { }
