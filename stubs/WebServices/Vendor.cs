// Stand-in for the vendor's web API, https://api.vendor.example and https://api.posvendor.example
// (Apim.cs, AutoGuncelle.cs, Ftp.cs, ApiToken.BekoCevap/BekoCevapKapat). Both hosts share one store.
// Replies are the vendor wrapper {Status, Response, Message, SunucuVersiyon}.
//  - /api/Firma, /api/FirmaEkle, /api/OtomatikGuncelleme, /api/DataAdiKontrol: the licence server;
//    this stand-in grants no licence, so it always refuses (Status false).
//  - /api/rapor/gonder stores the posted report; /api/TarihOnlineCek gives the current date;
//    /Api/YedekBas stores the uploaded backup (multipart file + FirmaId).
//  - /Api/BekoKablosuz takes the cash-register cloud's payment callback; /api/BekoCevap (one basket),
//    /api/BekoCevapSepet (a terminal's open results) and /api/BekoCevapSepetKapat (close) hand it back.
// GET and POST are both taken where the callers' transport (RestCek.Veri) leaves the method open.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace WebServices
{
    static class Vendor
    {
        static readonly string[] Hostlar = { "api.vendor.example", "api.posvendor.example" };
        static readonly string[] GetPost = { "GET", "POST" };

        class BekoCallBack
        {
            public int Id { get; set; }
            public DateTime Tarih { get; set; }
            public string TerminalId { get; set; }
            public string BasketId { get; set; }
            public int Status { get; set; }
            public string Message { get; set; }
            public decimal Nakit { get; set; }
            public decimal Kart { get; set; }
            internal bool Kapali;
        }

        static readonly List<BekoCallBack> CallBacklar = new List<BekoCallBack>();

        static IResult Sarmal(bool durum, string mesaj) =>
            Cevap.Json(new { Status = durum, Response = durum ? "Success" : "Error", Message = mesaj, SunucuVersiyon = 0 });

        public static void Map(WebApplication app, string veri)
        {
            foreach (var yol in new[] { "/api/Firma", "/api/FirmaEkle", "/api/OtomatikGuncelleme", "/api/DataAdiKontrol" })
            {
                app.MapMethods(yol, GetPost, (HttpRequest r) =>
                    Sarmal(false, "Lisans doğrulanamadı: " + r.Query["dbAdi"])).RequireHost(Hostlar);
            }

            app.MapMethods("/api/TarihOnlineCek", GetPost, () =>
                Sarmal(true, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))).RequireHost(Hostlar);

            app.MapPost("/api/rapor/gonder", async (HttpRequest r) =>
            {
                string govde = await Cevap.Govde(r);
                if (string.IsNullOrWhiteSpace(govde)) return Sarmal(false, "Rapor boş");
                try { using var _ = JsonDocument.Parse(govde); }
                catch (JsonException) { return Sarmal(false, "Rapor JSON değil"); }
                string klasor = Path.Combine(veri, "rapor");
                Directory.CreateDirectory(klasor);
                string ad = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N")[..6] + ".json";
                await File.WriteAllTextAsync(Path.Combine(klasor, ad), govde);
                return Sarmal(true, "Rapor alındı: " + ad);
            }).RequireHost(Hostlar);

            app.MapPost("/Api/YedekBas", async (HttpRequest r) =>
            {
                if (!r.HasFormContentType) return Sarmal(false, "Dosya yok");
                var form = await r.ReadFormAsync();
                if (!int.TryParse(form["FirmaId"], out int firmaId) || firmaId <= 0) return Sarmal(false, "FirmaId geçersiz");
                var dosya = form.Files.FirstOrDefault();
                if (dosya == null || dosya.Length == 0) return Sarmal(false, "Dosya boş");
                string klasor = Path.Combine(veri, "yedek", firmaId.ToString());
                Directory.CreateDirectory(klasor);
                // The file name may carry the client's (Windows) folder.
                string ad = string.IsNullOrEmpty(dosya.FileName) ? dosya.Name : dosya.FileName;
                ad = ad.Substring(ad.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                using (var hedef = File.Create(Path.Combine(klasor, ad)))
                {
                    await dosya.CopyToAsync(hedef);
                }
                return Sarmal(true, "Yedek alındı: " + ad + " (" + dosya.Length + " bayt)");
            }).RequireHost(Hostlar);

            // Callback body (sent by BekoX30TR.cs on settlement):
            // {"basketID","terminalId","status","message","paymentItems":[{"amount","type",...}]}
            // Amounts are in hundredths; type 1 is cash, 3 is card.
            app.MapPost("/Api/BekoKablosuz", async (HttpRequest r) =>
            {
                JsonNode j;
                try { j = JsonNode.Parse(await Cevap.Govde(r)); }
                catch (JsonException) { return Sarmal(false, "Geçersiz JSON"); }
                string basket = (string)j?["basketID"];
                string terminal = (string)j?["terminalId"];
                if (string.IsNullOrEmpty(basket) || string.IsNullOrEmpty(terminal)) return Sarmal(false, "basketID/terminalId yok");
                decimal nakit = 0, kart = 0;
                foreach (var p in j["paymentItems"]?.AsArray() ?? new JsonArray())
                {
                    decimal tutar = (int)p["amount"] / 100m;
                    if ((int)p["type"] == 1) nakit += tutar; else kart += tutar;
                }
                lock (CallBacklar)
                {
                    var cb = new BekoCallBack
                    {
                        Id = CallBacklar.Count + 1, Tarih = DateTime.Now, TerminalId = terminal, BasketId = basket,
                        Status = (int?)j["status"] ?? 0, Message = (string)j["message"] ?? "", Nakit = nakit, Kart = kart
                    };
                    CallBacklar.Add(cb);
                    return Sarmal(true, cb.Id.ToString());
                }
            }).RequireHost(Hostlar);

            app.MapMethods("/api/BekoCevap", GetPost, (string basketId, string terminal) =>
            {
                lock (CallBacklar)
                {
                    var cb = CallBacklar.LastOrDefault(u => u.BasketId == basketId && u.TerminalId == terminal);
                    return cb == null ? Sarmal(false, "Sonuç yok") : Sarmal(true, Cevap.Yaz(cb));
                }
            }).RequireHost(Hostlar);

            app.MapMethods("/api/BekoCevapSepet", GetPost, (string terminal) =>
            {
                lock (CallBacklar)
                {
                    var liste = CallBacklar.Where(u => u.TerminalId == terminal && !u.Kapali && u.Status == 0 && u.Message == "OK").ToList();
                    return Sarmal(true, Cevap.Yaz(liste));
                }
            }).RequireHost(Hostlar);

            app.MapMethods("/api/BekoCevapSepetKapat", GetPost, (string basketId) =>
            {
                lock (CallBacklar)
                {
                    var acik = CallBacklar.Where(u => u.BasketId == basketId && !u.Kapali).ToList();
                    acik.ForEach(u => u.Kapali = true);
                    return Sarmal(acik.Count > 0, acik.Count > 0 ? "Kapatıldı" : "Açık sonuç yok");
                }
            }).RequireHost(Hostlar);
        }
    }
}
