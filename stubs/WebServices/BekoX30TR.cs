// Stand-in for the Beko X30TR cash-register cloud (ApiToken.cs), host beko-x30tr.example; the
// POS points Ayar.BekoX30TRTokenUrl at https://beko-x30tr.example/v1/token and Ayar.BekoX30TRBaseUrl
// at https://beko-x30tr.example. Replies are {"status","description","result"}; status 0 = done.
//  - POST /v1/token (Basic client id:secret) gives a bearer token for an hour.
//  - Every other call needs a live bearer token (or the Basic client credentials); an unknown or
//    expired token gets status 3 "Token validation error".
//  - client-settings keeps the client's payment callback; terminal lists a branch's terminals;
//    fiscal-parameters gives a terminal's receipt limit and VAT sections; basket (POST/PUT/DELETE),
//    instant-basket and basket/open-basket keep the baskets the POS sends.
//  - POST /_test/settle/{basketId}?sonuc=OK|CANCELLED stands for the cashier taking payment on the
//    register: it closes the basket and posts the result to the client's callback URL.
// Device set-up: BEKO_X30TR_CLIENTS "id:secret,..." (default x30tr-istemci:x30tr-gizli) and
// BEKO_X30TR_TERMINALS "branch:terminal,..." (default SUBE1:X30TR00001).
using System.Text;
using System.Text.Json.Nodes;

namespace WebServices
{
    static class BekoX30TR
    {
        const string Host = "beko-x30tr.example";

        static readonly Dictionary<string, string> Istemciler = Ciftler("BEKO_X30TR_CLIENTS", "x30tr-istemci:x30tr-gizli")
            .ToDictionary(c => c.Key, c => c.Value);
        static readonly List<KeyValuePair<string, string>> SubeTerminal = Ciftler("BEKO_X30TR_TERMINALS", "SUBE1:X30TR00001");
        // VAT sections of the register: taxPercent is scaled by 100 (1000 = %10).
        static readonly (int sectionNo, int taxPercent)[] Kisimlar = { (1, 0), (2, 100), (3, 1000), (4, 2000) };
        const int FisLimiti = 500000; // hundredths

        static readonly Dictionary<string, (string istemci, DateTime bitis)> Tokenlar = new Dictionary<string, (string, DateTime)>();
        static readonly Dictionary<string, (string url, string yetki)> CallBacklar = new Dictionary<string, (string, string)>();
        static readonly Dictionary<string, Sepet> Sepetler = new Dictionary<string, Sepet>();
        static readonly DateTime Kurulum = DateTime.Now;

        class Sepet
        {
            public string Istemci, BranchId, TerminalId, Title, Filter;
            public int CheckNumber;
            public JsonArray Items, PaymentItems;
            public int Indirim;
            public DateTime CreatedAt;
            public int Total => Items.Sum(i => (int)(Math.Round((long)i["price"] * (long)i["quantity"] / 1000m))) - Indirim;
        }

        static List<KeyValuePair<string, string>> Ciftler(string degisken, string varsayilan) =>
            (Environment.GetEnvironmentVariable(degisken) ?? varsayilan).Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(c => c.Split(':', 2)).Select(p => new KeyValuePair<string, string>(p[0], p[1])).ToList();

        static IResult Yanit(int status, string description, object result = null, int http = 200) =>
            Cevap.Json(new { status, description, result }, http);

        static IResult TokenHatasi() => Yanit(3, "Token validation error", null, 401);

        static string BasicIstemci(string yetki)
        {
            if (yetki == null || !yetki.StartsWith("Basic ")) return null;
            try
            {
                var p = Encoding.UTF8.GetString(Convert.FromBase64String(yetki.Substring(6).Trim())).Split(':', 2);
                return p.Length == 2 && Istemciler.TryGetValue(p[0], out var gizli) && gizli == p[1] ? p[0] : null;
            }
            catch (FormatException) { return null; }
        }

        static string Istemci(HttpRequest r)
        {
            string yetki = r.Headers.Authorization;
            if (yetki != null && yetki.StartsWith("Bearer "))
            {
                lock (Tokenlar)
                {
                    return Tokenlar.TryGetValue(yetki.Substring(7).Trim(), out var t) && t.bitis > DateTime.Now ? t.istemci : null;
                }
            }
            return BasicIstemci(yetki);
        }

        static string SubeninTerminali(string sube) => SubeTerminal.FirstOrDefault(s => s.Key == sube).Value;
        static string TerminalinSubesi(string terminal) => SubeTerminal.FirstOrDefault(s => s.Value == terminal).Key;

        // Checks the lines the register would print: name, price, quantity, and a section whose
        // VAT matches the line's taxPercent.
        static string SatirHatasi(JsonArray items)
        {
            if (items == null || items.Count == 0) return "Basket has no items";
            foreach (var i in items)
            {
                if (string.IsNullOrWhiteSpace((string)i["name"])) return "Item name is empty";
                if ((int)i["price"] <= 0 || (int)i["quantity"] <= 0) return "Item price/quantity must be positive";
                var kisim = Kisimlar.Where(k => k.sectionNo == (int)i["sectionNo"]).ToList();
                if (kisim.Count == 0) return "Section " + (int)i["sectionNo"] + " not defined";
                if (kisim[0].taxPercent != (int)i["taxPercent"]) return "Section " + (int)i["sectionNo"] + " tax mismatch";
            }
            return null;
        }

        public static void Map(WebApplication app)
        {
            app.MapPost("/v1/token", (HttpRequest r) =>
            {
                string istemci = BasicIstemci(r.Headers.Authorization);
                if (istemci == null) return Yanit(1, "Invalid client credentials", null, 401);
                string token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                lock (Tokenlar) Tokenlar[token] = (istemci, DateTime.Now.AddSeconds(3600));
                return Yanit(0, "", new { accessToken = token, expiresIn = 3600, tokenType = "Bearer" });
            }).RequireHost(Host);

            app.MapPost("/v1/client-settings", async (HttpRequest r) =>
            {
                string istemci = Istemci(r);
                if (istemci == null) return TokenHatasi();
                var j = JsonNode.Parse(await Cevap.Govde(r));
                string url = (string)j?["callbackUrl"];
                if (!Uri.TryCreate(url, UriKind.Absolute, out _)) return Yanit(1, "callbackUrl is not valid");
                lock (CallBacklar) CallBacklar[istemci] = (url, (string)j["callbackAuthHeader"] ?? "");
                return Yanit(0, "success", new { callbackUrl = url });
            }).RequireHost(Host);

            app.MapGet("/v1/terminal", (HttpRequest r) =>
            {
                if (Istemci(r) == null) return TokenHatasi();
                string sube = r.Headers["branch-id"];
                var liste = SubeTerminal.Where(s => s.Key == sube).Select(s => new { id = s.Value, branchId = s.Key, mode = 0 }).ToList();
                return liste.Count == 0 ? Yanit(1, "Branch not found: " + sube) : Yanit(0, "", liste);
            }).RequireHost(Host);

            app.MapGet("/v1/fiscal-parameters", (HttpRequest r) =>
            {
                if (Istemci(r) == null) return TokenHatasi();
                string terminal = r.Headers["terminal-id"];
                if (TerminalinSubesi(terminal) == null) return Yanit(1, "Terminal not found: " + terminal);
                return Yanit(0, "", new
                {
                    terminal, createdAt = Kurulum, currencies = (object)null, receiptLimit = FisLimiti,
                    sections = Kisimlar.Select(k => new { k.sectionNo, k.taxPercent }), updatedAt = Kurulum
                });
            }).RequireHost(Host);

            app.MapPost("/v1/basket", (HttpRequest r) => SepetAl(r, null, false)).RequireHost(Host);
            app.MapPost("/v1/instant-basket", (HttpRequest r) => SepetAl(r, null, true)).RequireHost(Host);
            app.MapPut("/v1/basket/{id}", (HttpRequest r, string id) => SepetAl(r, id, false)).RequireHost(Host);

            app.MapDelete("/v1/basket/{id}", (HttpRequest r, string id) =>
            {
                string istemci = Istemci(r);
                if (istemci == null) return TokenHatasi();
                lock (Sepetler)
                {
                    if (!Sepetler.TryGetValue(id, out var s) || s.Istemci != istemci) return Yanit(2, "Basket not found: " + id);
                    Sepetler.Remove(id);
                }
                return Yanit(0, "Successfully Deleted");
            }).RequireHost(Host);

            app.MapGet("/v1/basket/open-basket", (HttpRequest r) =>
            {
                string istemci = Istemci(r);
                if (istemci == null) return TokenHatasi();
                string terminal = r.Headers["terminal-id"];
                string sube = TerminalinSubesi(terminal);
                if (sube == null) return Yanit(1, "Terminal not found: " + terminal);
                lock (Sepetler)
                {
                    var liste = Sepetler.Where(s => s.Value.Istemci == istemci && (s.Value.TerminalId == terminal || s.Value.BranchId == sube))
                        .OrderBy(s => s.Value.CreatedAt)
                        .Select(s => new
                        {
                            basketID = s.Key, checkNumber = s.Value.CheckNumber, filter = s.Value.Filter, total = s.Value.Total,
                            branchId = s.Value.BranchId ?? sube, title = s.Value.Title, isLocked = false, createdAt = s.Value.CreatedAt,
                            lockedBy = (string)null
                        }).ToList();
                    return Yanit(0, "", liste);
                }
            }).RequireHost(Host);

            app.MapPost("/_test/settle/{id}", async (string id, string sonuc, IHttpClientFactory hf) =>
            {
                Sepet s;
                lock (Sepetler)
                {
                    if (!Sepetler.Remove(id, out s)) return Yanit(2, "Basket not found: " + id);
                }
                sonuc = string.IsNullOrEmpty(sonuc) ? "OK" : sonuc;
                var odemeler = s.PaymentItems != null && s.PaymentItems.Count > 0
                    ? s.PaymentItems.Select(p => new { amount = (int)p["amount"], description = (string)p["description"], type = (int)p["type"] }).ToList()
                    : new[] { new { amount = s.Total, description = "Kredi Kartı", type = 3 } }.ToList();
                var govde = new
                {
                    basketID = id,
                    terminalId = s.TerminalId ?? SubeninTerminali(s.BranchId),
                    status = sonuc == "OK" ? 0 : 1,
                    message = sonuc,
                    paymentItems = sonuc == "OK" ? odemeler.Select(p => new { p.amount, p.description, p.type, status = 0, currencyId = 949, operatorId = 1, BatchNo = 1, TxnNo = 1 }) : null
                };
                (string url, string yetki) cb;
                lock (CallBacklar)
                {
                    if (!CallBacklar.TryGetValue(s.Istemci, out cb)) return Yanit(0, "Settled; no callback registered");
                }
                var istek = new HttpRequestMessage(HttpMethod.Post, cb.url) { Content = new StringContent(Cevap.Yaz(govde), Encoding.UTF8, "application/json") };
                istek.Headers.TryAddWithoutValidation("Authorization", cb.yetki);
                var yanit = await hf.CreateClient().SendAsync(istek);
                return Yanit(0, "Settled; callback " + (int)yanit.StatusCode, JsonNode.Parse(await yanit.Content.ReadAsStringAsync()));
            }).RequireHost(Host);
        }

        // POST basket (new, id in body), POST instant-basket (new, straight to a terminal) and
        // PUT basket/{id} (replace the lines of an open basket).
        static async Task<IResult> SepetAl(HttpRequest r, string putId, bool aninda)
        {
            string istemci = Istemci(r);
            if (istemci == null) return TokenHatasi();
            JsonNode j;
            try { j = JsonNode.Parse(await Cevap.Govde(r)); }
            catch (System.Text.Json.JsonException) { return Yanit(1, "Body is not valid JSON"); }
            string sube = r.Headers["branch-id"], terminal = r.Headers["terminal-id"];
            // A basket goes to a branch (branch-id) or to one terminal (terminal-id); an instant
            // basket only to a terminal.
            bool subeVar = !aninda && SubeninTerminali(sube) != null, terminalVar = TerminalinSubesi(terminal) != null;
            if (!subeVar && !terminalVar)
                return Yanit(1, aninda ? "Terminal not found: " + terminal : "Branch not found: " + sube);
            string hata = SatirHatasi(j?["items"] as JsonArray);
            if (hata != null) return Yanit(4, hata);
            string id = putId ?? (string)j["basketID"];
            if (string.IsNullOrEmpty(id)) return Yanit(1, "basketID is required");
            var s = new Sepet
            {
                Istemci = istemci, BranchId = subeVar ? sube : null, TerminalId = subeVar ? null : terminal,
                CheckNumber = (int?)j["checkNumber"] ?? 0, Title = (string)j["title"], Filter = (string)j["filter"],
                Items = (JsonArray)j["items"].DeepClone(), PaymentItems = j["paymentItems"]?.DeepClone() as JsonArray,
                Indirim = (int?)j["adjust"]?["value"] ?? 0, CreatedAt = DateTime.Now
            };
            if (s.Total > FisLimiti) return Yanit(4, "Receipt limit exceeded");
            lock (Sepetler)
            {
                if (putId != null)
                {
                    if (!Sepetler.TryGetValue(putId, out var eski) || eski.Istemci != istemci) return Yanit(2, "Basket not found: " + putId);
                    s.CreatedAt = eski.CreatedAt;
                }
                else if (Sepetler.ContainsKey(id)) return Yanit(2, "Basket already exists: " + id);
                Sepetler[id] = s;
            }
            return Yanit(0, "");
        }
    }
}
