// Stand-in for the remote web services that 001_Lib calls and these machines cannot reach.
// One Kestrel process on https://127.0.0.1:443 (certificate made by start.sh) and http://127.0.0.1:80;
// start.sh maps every host name below to 127.0.0.1, and each service answers only for its own
// Host header (RequireHost):
//   Vendor.cs     api.vendor.example, api.posvendor.example (licence calls refused, report, date,
//                 backup upload, Beko X30TR payment-callback relay)
//   BekoX30TR.cs  beko-x30tr.example (Beko X30TR cash-register cloud: Ayar.BekoX30TRTokenUrl/BaseUrl)
//   OrdersHub.cs  api.orders-hub.example/Bey (QR-menu table orders, calls, delivery orders)
//   Ticari1.cs    api.ticari1.com, apitest.ticari1.com (e-despatch note)
//   AcikServisler.cs api.openai.com, translate.googleapis.com, icanhazip.com
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Encodings.Web;
using System.Text.Json;
using WebServices;

string veri = Environment.GetEnvironmentVariable("WEBSVC_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
Directory.CreateDirectory(veri);

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Logging.AddSimpleConsole();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k =>
{
    var sertifika = X509Certificate2.CreateFromPemFile(Path.Combine(veri, "server.crt"), Path.Combine(veri, "server.key"));
    k.Listen(IPAddress.Loopback, 443, l => l.UseHttps(sertifika));
    // http://icanhazip.com; start.sh sets WEBSVC_HTTP=0 when another program holds port 80.
    if (Environment.GetEnvironmentVariable("WEBSVC_HTTP") != "0") k.Listen(IPAddress.Loopback, 80);
});
builder.Services.AddHttpClient();

var app = builder.Build();
// One line per request in the log, so a run can be followed.
app.Use(async (ctx, next) =>
{
    await next();
    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {ctx.Request.Method} {ctx.Request.Host}{ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
});

Vendor.Map(app, veri);
BekoX30TR.Map(app);
OrdersHub.Map(app);
Ticari1.Map(app, veri);
GenelServisler.Map(app);

app.Run();

namespace WebServices
{
    static class Cevap
    {
        // Property names exactly as written (no camel-casing): the callers' classes decide them.
        public static readonly JsonSerializerOptions Ayar = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static IResult Json(object o, int durum = 200) => Results.Json(o, Ayar, "application/json; charset=utf-8", durum);

        public static string Yaz(object o) => JsonSerializer.Serialize(o, Ayar);

        public static async Task<string> Govde(HttpRequest r)
        {
            using var okur = new StreamReader(r.Body);
            return await okur.ReadToEndAsync();
        }
    }
}
