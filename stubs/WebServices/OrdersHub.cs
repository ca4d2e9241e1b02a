// Stand-in for the QR-menu order hub, https://api.orders-hub.example/Bey/ (QrSor.cs). Per firm it
// holds table orders (CekSepet rows), bill and waiter calls (CekIste rows) and delivery orders
// (CekPaketBekleyen rows); the Cek* calls hand out the rows not yet taken, and UpdateSepet,
// UpdateIste and PaketOnaylandi mark them taken.
// POST /Bey/_test/sepet | iste | paket (a JSON object or array, FirmaId in it or in the query) adds
// rows, as the guest's QR menu would; each gets an Id, Alindi=false and, when missing, Tarih=now.
using System.Text.Json.Nodes;

namespace WebServices
{
    static class OrdersHub
    {
        const string Host = "api.orders-hub.example";
        static readonly string[] GetPost = { "GET", "POST" };
        static readonly Dictionary<string, List<JsonObject>> Kayitlar = new Dictionary<string, List<JsonObject>>
        {
            ["sepet"] = new List<JsonObject>(), ["iste"] = new List<JsonObject>(), ["paket"] = new List<JsonObject>()
        };
        static int sonId;

        static IResult Bekleyen(string tur, int firmaId)
        {
            lock (Kayitlar)
            {
                var liste = Kayitlar[tur].Where(k => (int)k["FirmaId"] == firmaId && !(bool)k["Alindi"]).Select(k => k.DeepClone()).ToList();
                return Cevap.Json(liste);
            }
        }

        // Marks the firm's rows with the given ids as taken; true when any was still waiting.
        static IResult Alindi(string tur, int firmaId, string idler, Action<JsonObject> ek = null)
        {
            var ids = (idler ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(i => int.TryParse(i, out int n) ? n : 0).ToHashSet();
            lock (Kayitlar)
            {
                var bulunan = Kayitlar[tur].Where(k => (int)k["FirmaId"] == firmaId && ids.Contains((int)k["Id"]) && !(bool)k["Alindi"]).ToList();
                foreach (var k in bulunan)
                {
                    k["Alindi"] = true;
                    ek?.Invoke(k);
                }
                return Cevap.Json(bulunan.Count > 0);
            }
        }

        public static void Map(WebApplication app)
        {
            app.MapMethods("/Bey/CekSepet", GetPost, (int FirmaId) => Bekleyen("sepet", FirmaId)).RequireHost(Host);
            app.MapMethods("/Bey/CekIste", GetPost, (int FirmaId) => Bekleyen("iste", FirmaId)).RequireHost(Host);
            app.MapMethods("/Bey/CekPaketBekleyen", GetPost, (int FirmaId) => Bekleyen("paket", FirmaId)).RequireHost(Host);
            app.MapMethods("/Bey/UpdateSepet", GetPost, (int FirmaId, string Id) => Alindi("sepet", FirmaId, Id)).RequireHost(Host);
            app.MapMethods("/Bey/UpdateIste", GetPost, (int FirmaId, string Id) => Alindi("iste", FirmaId, Id)).RequireHost(Host);
            app.MapMethods("/Bey/PaketOnaylandi", GetPost, (int FirmaId, int DalvoLinFisId, string Id) =>
                Alindi("paket", FirmaId, Id, k => k["DalvoLinFisId"] = DalvoLinFisId)).RequireHost(Host);

            app.MapPost("/Bey/_test/{tur}", async (HttpRequest r, string tur, int? FirmaId) =>
            {
                if (!Kayitlar.ContainsKey(tur)) return Results.NotFound();
                var govde = JsonNode.Parse(await Cevap.Govde(r));
                var yeni = (govde is JsonArray a ? a.Select(x => x.DeepClone()) : new[] { govde }).OfType<JsonObject>().ToList();
                lock (Kayitlar)
                {
                    foreach (var k in yeni)
                    {
                        k["Id"] = ++sonId;
                        k["FirmaId"] = FirmaId ?? (int?)k["FirmaId"] ?? 0;
                        k["Alindi"] = false;
                        if (k["Tarih"] == null) k["Tarih"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                        Kayitlar[tur].Add(k);
                    }
                }
                return Cevap.Json(yeni.Select(k => (int)k["Id"]).ToList());
            }).RequireHost(Host);
        }
    }
}
