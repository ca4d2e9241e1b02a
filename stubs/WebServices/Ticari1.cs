// Stand-in for the Ticari1 e-document REST service, https://api.ticari1.com (and apitest.ticari1.com),
// as TicariEirsaliye.Gonder (001_Lib/src/TicariEirsaliye.cs) uses it:
// POST /rest/edoc/sendeDoc/customerId/{customerId} with HTTP Basic (API key : secret) and
// {"despatch":{...}}. It checks the credentials against the customer, checks the note's fields and
// totals, stores it under data/ticari1/, and answers {"Result":{IS_SUCCESS, ERRORMSG, STATUSCODE,
// RESP_DESPATCH:{MSG, DESPATCH_NUMBER, RESPONSE_ID, ...}}}.
// Accounts: TICARI1_ACCOUNTS "apikey:secret:customerId,..." (default ticari1-api:ticari1-gizli:1001).
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace WebServices
{
    static class Ticari1
    {
        static readonly List<string[]> Hesaplar = (Environment.GetEnvironmentVariable("TICARI1_ACCOUNTS") ?? "ticari1-api:ticari1-gizli:1001")
            .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(h => h.Split(':')).ToList();
        static int sira = -1;

        static IResult Sonuc(bool basarili, int kod, string hata, object resp = null) => Cevap.Json(new
        {
            Result = new { IS_SUCCESS = basarili, ISSUCCESS = basarili, STATUSCODE = kod, STATUSMESSAGE = basarili ? "OK" : "ERROR", ERRORMSG = hata, RESP_DESPATCH = resp }
        }, kod);

        static bool VknTckn(string s) => s != null && (s.Length == 10 || s.Length == 11) && s.All(char.IsDigit);
        static double Sayi(JsonNode n) => n == null ? double.NaN : (double)n;
        static bool Esit(double a, double b) => Math.Abs(a - b) < 0.005;

        // Returns the first fault of the note, or null when it can be issued.
        static string Hata(JsonObject d)
        {
            if (d == null) return "despatch alanı yok";
            if (!VknTckn((string)d["GONDERICI_VKN_TCKN"])) return "GONDERICI_VKN_TCKN geçersiz";
            string alici = (string)d["ALICI_VKN_TCKN"];
            if (!VknTckn(alici)) return "ALICI_VKN_TCKN geçersiz";
            if (alici.Length == 10 && string.IsNullOrWhiteSpace((string)d["ALICI_UNVANI"])) return "ALICI_UNVANI zorunlu";
            if (alici.Length == 11 && string.IsNullOrWhiteSpace((string)d["ALICI_AD"])) return "ALICI_AD zorunlu";
            foreach (var alan in new[] { "ALICI_CADDE_SOKAK", "ALICI_ILCE", "ALICI_IL", "SEVK_ADRES", "IRSALIYE_TIPI", "SENARYO_TURU" })
                if (string.IsNullOrWhiteSpace((string)d[alan])) return alan + " zorunlu";
            if (!DateTime.TryParseExact((string)d["IRSALIYE_TARIHI"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                return "IRSALIYE_TARIHI geçersiz";
            var satirlar = d["IRSALIYE_SATIRLARI"] as JsonArray;
            if (satirlar == null || satirlar.Count == 0) return "IRSALIYE_SATIRLARI boş";
            double mal = 0, kdv = 0;
            foreach (var s in satirlar)
            {
                if (string.IsNullOrWhiteSpace((string)s["URUN_ADI"])) return "URUN_ADI zorunlu";
                double miktar = Sayi(s["URUN_MIKTARI"]), fiyat = Sayi(s["URUN_BIRIM_FIYATI"]), tutar = Sayi(s["MAL_HIZMET_TUTARI"]);
                if (!(miktar > 0)) return "URUN_MIKTARI sıfırdan büyük olmalı: " + (string)s["URUN_ADI"];
                if (!Esit(Math.Round(miktar * fiyat, 2), tutar)) return "MAL_HIZMET_TUTARI tutmuyor: " + (string)s["URUN_ADI"];
                mal += tutar;
                kdv += Sayi(s["KDV_TUTARI"]);
            }
            if (!Esit(mal, Sayi(d["IRSALIYE_MAL_HIZMET_TOPLAMI"]))) return "IRSALIYE_MAL_HIZMET_TOPLAMI tutmuyor";
            if (!Esit(mal + kdv, Sayi(d["IRSALIYE_ODENECEK_TOPLAM"]))) return "IRSALIYE_ODENECEK_TOPLAM tutmuyor";
            return null;
        }

        public static void Map(WebApplication app, string veri)
        {
            app.MapPost("/rest/edoc/sendeDoc/customerId/{customerId}", async (HttpRequest r, string customerId) =>
            {
                string[] hesap = null;
                string yetki = r.Headers.Authorization;
                if (yetki != null && yetki.StartsWith("Basic "))
                {
                    try
                    {
                        var p = Encoding.UTF8.GetString(Convert.FromBase64String(yetki.Substring(6).Trim())).Split(':', 2);
                        hesap = Hesaplar.FirstOrDefault(h => p.Length == 2 && h[0] == p[0] && h[1] == p[1]);
                    }
                    catch (FormatException) { }
                }
                if (hesap == null) return Sonuc(false, 401, "Kullanıcı adı veya şifre hatalı");
                if (hesap[2] != customerId) return Sonuc(false, 403, "Bu müşteri numarası için yetkiniz yok");

                string govde = await Cevap.Govde(r);
                JsonObject d;
                try { d = JsonNode.Parse(govde)?["despatch"] as JsonObject; }
                catch (System.Text.Json.JsonException) { return Sonuc(false, 400, "İstek JSON değil"); }
                string hata = Hata(d);
                if (hata != null)
                    return Sonuc(false, 200, hata, new { IS_OK = false, RESP_CODE = 1, ERR_DETAIL = hata, MSG = "" });

                string klasor = Path.Combine(veri, "ticari1", customerId);
                Directory.CreateDirectory(klasor);
                int no;
                lock (Hesaplar)
                {
                    if (sira < 0) sira = Directory.GetFiles(klasor, "*.json").Length;
                    no = ++sira;
                }
                string numara = "IRS" + DateTime.Now.Year + no.ToString("D9");
                string ettn = Guid.NewGuid().ToString();
                d["IRSALIYE_NUMARASI"] = numara;
                d["IRSALIYE_ETTN"] = ettn;
                await File.WriteAllTextAsync(Path.Combine(klasor, numara + ".json"), d.ToJsonString());
                return Sonuc(true, 200, "", new { IS_OK = true, RESP_CODE = 0, MSG = "İrsaliye kuyruğa alındı", DESPATCH_NUMBER = numara, RESPONSE_ID = ettn, RESPONSE_LNK = "", ERR_DETAIL = "" });
            }).RequireHost("api.ticari1.com", "apitest.ticari1.com");
        }
    }
}
