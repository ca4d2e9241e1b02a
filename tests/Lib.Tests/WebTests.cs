using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// 002_GarsonWebYeni over HTTP as started by 002_GarsonWebYeni/start.sh on 127.0.0.1:8080: the waiter pages
    /// (LoginController, form posts with a session cookie) and the payment terminal API (ApiController, GET).
    /// Data of db/ornek-veri.sql: waiters 1 Ahmet (1234), 2 Ayşe (5678), manager 9999; hall 1 Bahçe tables
    /// B1-B6 = Id 1-6, hall 2 İç Salon S1-S6 = Id 7-12; products 1 Çay, 2 Türk Kahvesi (add-ons 1, 2), 3 Kola
    /// (sub-category 2), 4 Köfte (add-on 3). Each test works on its own table, so the tests can run again.
    /// </summary>
    [Collection("Web")]
    public class WebTests
    {
        /// <summary>
        /// A separate CookieContainer per client keeps each session's cookie apart, so two tests
        /// never share a logged-in waiter.
        /// </summary>
        static HttpClient Istemci() =>
            new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        /// <summary>
        /// kv alternates field name and value, so an odd count throws on kv[i + 1]. Values go
        /// through Convert.ToString, so ints may be passed as they are. Every post must answer 200,
        /// and the body is HTML-decoded so Turkish letters compare as plain text.
        /// </summary>
        static string Post(HttpClient c, string action, params object[] kv)
        {
            var d = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < kv.Length; i += 2) d.Add(new KeyValuePair<string, string>((string)kv[i], Convert.ToString(kv[i + 1])));
            var r = c.PostAsync("Login/" + action, new FormUrlEncodedContent(d)).Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return WebUtility.HtmlDecode(r.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Logs in as the waiter with password 1234; the reply must list the hall "Bahçe" before
        /// the client is handed back.
        /// </summary>
        static HttpClient Garson()
        {
            var c = Istemci();
            Assert.Contains("Bahçe", Post(c, "GarsonLogin", "parola", "1234"));
            return c;
        }

        /// <summary>
        /// Always sends fisNo 0 and waiter 1, so the line goes onto whatever bill the table has.
        /// The parsed reply carries the line's Id and FisNo, and also its Miktar and Kategori.
        /// </summary>
        static JObject Ekle(HttpClient c, int masaId, int urunId, string mik = "1", string aciklama = "") =>
            JObject.Parse(Post(c, "SepeteEkle", "fisNo", 0, "garsonId", 1, "urunId", urunId, "masaId", masaId, "mik", mik, "aciklama", aciklama));

        /// <summary>
        /// Unwraps a reply that is a JSON string literal, e.g. "\"Adisyon Yazdırıldı\"" becomes
        /// Adisyon Yazdırıldı.
        /// </summary>
        static string Metin(string json) => (string)JToken.Parse(json);

        static JObject Api(string yol)
        {
            // Uses a new client with no login cookie, so the API is tested without a session.
            using (var c = Istemci()) return JObject.Parse(c.GetStringAsync("Api/" + yol).Result);
        }

        static string ApiOk(string yol)
        {
            var r = Api(yol);
            // The server's Message is passed as the assertion text, so a failing call shows why it
            // failed.
            Assert.True((bool)r["Status"], (string)r["Message"]);
            // Message is often itself JSON, which callers such as Satis parse again.
            return (string)r["Message"];
        }

        static string ApiHata(string yol)
        {
            var r = Api(yol);
            Assert.Equal("Error", (string)r["Response"]);
            return (string)r["Message"];
        }

        /// <summary>
        /// fisNo 0 makes the server find the bill by hall and table; a FisNo of 0 in the answer
        /// means the table is free.
        /// </summary>
        static JObject Satis(int salonId, int masaId) => JObject.Parse(ApiOk($"SatisBilgi?salonId={salonId}&masaId={masaId}&fisNo=0"));

        static int ApiEkle(int salonId, int masaId, int urunId, int mik = 1, string ilaveler = "")
        {
            // ilaveler is the comma list of add-on Ids with a trailing comma, e.g. "1,2,".
            Assert.Equal("OK", ApiOk($"SepeteEkle?urunId={urunId}&salonId={salonId}&masaId={masaId}&fisNo=0&garsonId=1&mik={mik}&aciklama=&receiptIds={ilaveler}"));
            // Takes the last row of Satirlar as the line just added, so it relies on the rows
            // coming back in the order they were added.
            return (int)Satis(salonId, masaId)["Satirlar"].Last["Id"];
        }

        // ---- waiter web pages ----

        [Fact]
        public void Web_Sayfa_GarsonListesi_TekKisayollari()
        {
            using (var c = Istemci())
            {
                Assert.Contains("GarsonSeciliMi", c.GetStringAsync("").Result);
                Assert.Contains("/Api/", c.GetStringAsync("Api/Index").Result);
                string liste = Post(c, "GarsonList");
                Assert.Contains("Ahmet", liste);
                Assert.Contains("Ayşe", liste);
                // The manager account must not appear among the selectable waiters.
                Assert.DoesNotContain("Yönetici", liste);
                // The sample data has two waiters and two halls, and with it both checks answer
                // "0".
                Assert.Equal("0", Post(c, "GarsonTekMi"));
                Assert.Equal("0", Post(c, "SalonTekMi"));
            }
        }

        [Fact]
        public void Web_Giris_ParolaListeCikis()
        {
            using (var c = Istemci())
            {
                // The manager's password does not open the waiter pages; the reply is the JSON
                // string "geribas" instead of the hall list.
                Assert.Equal("\"geribas\"", Post(c, "GarsonLogin", "parola", "9999"));
                Assert.Contains("İç Salon", Post(c, "GarsonLogin", "parola", "1234"));
                Assert.Equal("1", Post(c, "GarsonSeciliMi"));
                Assert.Equal("\"Ahmet\"", Post(c, "GarsonAdiBul", "garsonId", 1));
                Assert.Equal("true", Post(c, "GarsonLogout"));
                // After logout, the same check that answered 1 now gives "geribas".
                Assert.Equal("\"geribas\"", Post(c, "GarsonSeciliMi"));
                // LoginControl takes the waiter from the form, not from the session; the Id ends
                // up in the page script.
                Assert.Contains("S.garsonId = 2;", Post(c, "LoginControl", "garsonId", 2));
            }
        }

        [Fact]
        public void Web_SalonMasaAdisyon()
        {
            using (var c = Garson())
            {
                int fisNo = (int)Ekle(c, 1, 1)["FisNo"];
                string masalar = Post(c, "SalonSec", "salonId", 1, "garsonAdi", "Ahmet", "garsonId", 1);
                // The hall page must show the bill number that Ekle returned for table B1.
                Assert.Contains("Fiş " + fisNo, masalar);
                string satis = Post(c, "MasaSec", "_fisNo", 0, "garsonAdi", "Ahmet", "salonAdi", "Bahçe", "salonId", 1, "masaAdi", "B1", "garsonId", 1, "masaId", 1);
                // Opening the table with _fisNo 0 must put its existing bill number into the page
                // script.
                Assert.Contains("S.fisNo = " + fisNo, satis);
                Assert.Contains("Çay", satis);
                Assert.Contains("İç Salon", satis);
            }
        }

        [Fact]
        public void Web_KategoriAltKategoriUrunIlave()
        {
            using (var c = Garson())
            {
                // Form fields shared by the product pages; each call appends its own kategId.
                var p = new object[] { "_fisNo", 0, "masaId", 1, "salonAdi", "Bahçe", "salonId", 1, "garsonId", 1, "masaAdi", "B1", "kategoriAdi", "İçecekler", "garsonAdi", "Ahmet" };
                string kateg = Post(c, "KategSec", "_fisNo", 0, "masaId", 1, "garsonAdi", "Ahmet", "salonAdi", "Bahçe", "masaAdi", "B1", "garsonId", 1, "salonId", 1);
                Assert.Contains("Yemekler", kateg);
                string urunler = Post(c, "UrunSec", p.Concat(new object[] { "kategId", 1 }).ToArray());
                Assert.Contains("Sıcak İçecekler", urunler);
                Assert.Contains("Türk Kahvesi", urunler);
                Assert.Contains("Sütlü", urunler);
                // Here kategId 2 selects a sub-category, so only its product Kola is listed and
                // Çay from the parent category is not.
                string alt = Post(c, "UrunSecAltKateg", p.Concat(new object[] { "kategId", 2 }).ToArray());
                Assert.Contains("Kola", alt);
                Assert.DoesNotContain("Çay", alt);
            }
        }

        [Fact]
        public void Web_SiparisIlaveNot_SilYazdirilmamis_YazdirilmisReddedilir()
        {
            using (var c = Garson())
            {
                // The quantity is sent with a comma decimal, "1,5", and must come back as 1.5.
                var fis = Ekle(c, 2, 2, "1,5", "az şekerli");
                Assert.Equal(1.5m, (decimal)fis["Miktar"]);
                Assert.Equal("İçecekler", (string)fis["Kategori"]);
                // The add-on list uses the same trailing-comma form as the API.
                Assert.Equal("true", Post(c, "FiseIlaveEkle", "receiptIds", "1,2,", "fisId", fis["Id"]));
                string satis = Post(c, "MasaSec", "_fisNo", 0, "garsonAdi", "Ahmet", "salonAdi", "Bahçe", "salonId", 1, "masaAdi", "B2", "garsonId", 1, "masaId", 2);
                Assert.Contains("az şekerli", satis);
                // A line not yet sent to the kitchen can still be deleted.
                Assert.Equal("\"OK\"", Post(c, "SilSiparis", "fisId", fis["Id"]));

                var fis2 = Ekle(c, 2, 1);
                // Sends the session's current bill to the kitchen. After that, its line fis2 can
                // no longer be deleted, and the reply contains "silinemez".
                Assert.Equal("1", Post(c, "MutfakYaz"));
                Assert.Contains("silinemez", Post(c, "SilSiparis", "fisId", fis2["Id"]));
            }
        }

        [Fact]
        public void Web_AdisyonYaz()
        {
            using (var c = Garson())
            {
                Ekle(c, 3, 1);
                Assert.Equal("Adisyon Yazdırıldı", Metin(Post(c, "AdisyonYaz")));
                // The reply is ignored; the call is only made to clear the session's bill, so the
                // next AdisyonYaz prints nothing and answers an empty JSON string.
                Post(c, "GarsonList"); // FisNo = 0
                Assert.Equal("\"\"", Post(c, "AdisyonYaz"));
            }
        }

        [Fact]
        public void Web_MasaBirlestirVeBosMasayaTasi()
        {
            using (var c = Garson())
            {
                Ekle(c, 4, 1);
                Ekle(c, 5, 3);
                // Table 5 holds a bill, so it counts as occupied before the merge.
                Assert.Equal("true", Post(c, "MasaDoluMu", "eskiSalon", 1, "yeniSalon", 1, "ym", 5));
                // Moving table 4 onto occupied table 5 merges the two bills, which leaves table 4
                // free, as the next line checks.
                Assert.Equal("true", Post(c, "MasaTasi", "eskiSalon", 1, "yeniSalon", 1, "em", 4, "ym", 5));
                Assert.Equal("false", Post(c, "MasaDoluMu", "eskiSalon", 1, "yeniSalon", 1, "ym", 4));
                // Moving to the now-empty table 4 moves the merged bill without asking anything.
                Assert.Equal("true", Post(c, "MasaTasi", "eskiSalon", 1, "yeniSalon", 1, "em", 5, "ym", 4));
                var masalar = JArray.Parse(Post(c, "MasalariCek", "salonId", 1, "suankiMasaId", 0));
                Assert.Equal(0, (int)masalar.First(m => (int)m["Id"] == 5)["FisNo"]);
                // ">=" rather than an exact sum, because reruns add more lines to the same bill.
                Assert.True((decimal)masalar.First(m => (int)m["Id"] == 4)["FisTutar"] >= 55);
            }
        }

        [Fact]
        public void Web_OdemeliMasaTasinamaz()
        {
            using (var c = Garson())
            {
                int fisNo = (int)Ekle(c, 6, 1)["FisNo"];
                int fisId = (int)Ekle(c, 6, 1)["Id"];
                // Part of the bill is paid through the API; the receipt list ends with a comma.
                Assert.Equal("OK", ApiOk($"OdemeAlParcali?receiptIds={fisId},&odemeTipi=0&fisNo={fisNo}&kullaniciId=1"));
                // A bill with a payment on it may not be moved, even to a table in the other hall.
                Assert.Equal("false", Post(c, "MasaTasi", "eskiSalon", 1, "yeniSalon", 2, "em", 6, "ym", 12));
            }
        }

        [Fact]
        public void Web_MasaGeciciAd()
        {
            using (var c = Garson())
            {
                // The name is saved trimmed, as the next line shows.
                Assert.Equal("true", Post(c, "MasaGeciciAdKaydet", "masaId", 1, "ad", " Doğum günü "));
                Assert.Equal("Doğum günü", Metin(Post(c, "MasaGeciciAdGetir", "masaId", 1)));
                Assert.Contains("Doğum günü", Post(c, "SalonSec", "salonId", 1, "garsonAdi", "Ahmet", "garsonId", 1));
                // An unknown table Id is refused with false rather than an error status.
                Assert.Equal("false", Post(c, "MasaGeciciAdKaydet", "masaId", 999, "ad", "x"));
            }
        }

        // ---- payment terminal API ----

        [Fact]
        public void Api_Kullanici()
        {
            Assert.Equal("Ahmet", (string)JObject.Parse(ApiOk("Kullanici?parola=1234"))["Ad"]);
            // The manager's password is not found as an API user either.
            Assert.Equal("Hata : Kullanıcı bulunamadı", ApiHata("Kullanici?parola=9999"));
        }

        [Fact]
        public void Api_SalonMasaKategoriUrunDetay()
        {
            Assert.Contains("İç Salon", ApiOk("Salonlar"));
            // The quotes make "S6" match a whole JSON string value, not a part of a longer name.
            Assert.Contains("\"S6\"", ApiOk("Masalar?salonId=2"));
            Assert.Contains("Yemekler", ApiOk("Kategoriler"));
            var kateg = JObject.Parse(ApiOk("Urunler?kategId=1&altKategId=0"));
            Assert.Contains(kateg["AltKategoriler"], a => (string)a["AltKategori"] == "Soğuk İçecekler");
            Assert.Contains(kateg["Urunler"], u => (string)u["UrunAdi"] == "Çay");
            var alt = JObject.Parse(ApiOk("Urunler?kategId=1&altKategId=2"));
            Assert.Equal("Kola", (string)alt["Urunler"].Single()["UrunAdi"]);
            var detay = JObject.Parse(ApiOk("UrunDetay?urunId=2"));
            Assert.Contains(detay["Ilaveler"], i => (string)i["Ilave"] == "Sütlü");
            // A missing product comes back as an error envelope, not as an empty result.
            Assert.Equal("Hata : Ürün bulunamadı.", ApiHata("UrunDetay?urunId=999"));
        }

        [Fact]
        public void Api_SepeteEkle_Sil_Onayla()
        {
            int id = ApiEkle(2, 7, 2, 2, "1,2,");
            var satis = Satis(2, 7);
            Assert.Equal(2m, (decimal)satis["Satirlar"].Last["Miktar"]);
            // Before the bill goes to the kitchen, a line can still be deleted with yetkiTipi 3.
            Assert.Equal("Silindi", ApiOk($"Sil?fisId={id}&yetkiTipi=3"));
            id = ApiEkle(2, 7, 1);
            // Approving the bill sends its lines to the kitchen, after which the same delete is
            // refused with the message below.
            Assert.Equal("OK", ApiOk("Onayla?fisNo=" + (int)Satis(2, 7)["FisNo"]));
            Assert.Equal("Mutfağa gitmiş sipariş kasadan iptal edilir!", ApiHata($"Sil?fisId={id}&yetkiTipi=3"));
        }

        [Fact]
        public void Api_AdisyonBas()
        {
            int id = ApiEkle(2, 8, 1);
            Assert.Equal("Adisyon Yazdırıldı", ApiOk("AdisyonBas?fisNo=0&salonId=2&masaId=8"));
            // The error text is not checked here, only that Sil is refused.
            ApiHata($"Sil?fisId={id}&yetkiTipi=3"); // kitchen ticket approved by the bill print
        }

        [Fact]
        public void Api_MasaTasi_DoluMasaSorar_BirlestirirBosaTasir()
        {
            ApiEkle(2, 9, 1);
            ApiEkle(2, 10, 3);
            int fis9 = (int)Satis(2, 9)["FisNo"];
            // Without onay the server does not merge onto occupied table 10; it answers SOR.
            Assert.Equal("SOR", ApiOk($"MasaTasi?yeniSalonId=2&yeniMasaId=10&fisNo={fis9}&onay=0"));
            // With onay=1 the bill of table 9 is merged into table 10, which frees table 9.
            Assert.Equal("OK", ApiOk($"MasaTasi?yeniSalonId=2&yeniMasaId=10&fisNo={fis9}&onay=1"));
            var birlesik = Satis(2, 10);
            Assert.Contains(birlesik["Satirlar"], s => (int)s["UrunId"] == 1);
            Assert.Equal(0, (int)Satis(2, 9)["FisNo"]);
            // Table 9 is now empty, so onay=0 is enough and the whole merged bill moves back.
            Assert.Equal("OK", ApiOk($"MasaTasi?yeniSalonId=2&yeniMasaId=9&fisNo={(int)birlesik["FisNo"]}&onay=0"));
            Assert.Equal(0, (int)Satis(2, 10)["FisNo"]);
        }

        [Fact]
        public void Api_OdemeAl_NakitKart()
        {
            ApiEkle(2, 11, 1);
            // fisNo 0 lets the server take the bill from hall and table.
            Assert.Equal("Ödeme Alındı", ApiOk("OdemeAl?fisNo=0&odemeTipi=0&salonId=2&masaId=11"));
            Assert.Equal(0, (int)Satis(2, 11)["FisNo"]); // paid: the table is free
            // Paying again at the now-free table fails with the generic error.
            Assert.Equal("Hata : Bir sorun oluştu.", ApiHata("OdemeAl?fisNo=0&odemeTipi=0&salonId=2&masaId=11"));
            ApiEkle(2, 11, 3);
            var satis = Satis(2, 11);
            // The new bill holds only the single new line, so 40 is left to pay.
            Assert.Equal(40m, (decimal)satis["Kalan"]);
            Assert.Equal("Ödeme Alındı", ApiOk("OdemeAl?fisNo=0&odemeTipi=1&salonId=2&masaId=11"));
            Assert.Equal(0, (int)Satis(2, 11)["FisNo"]);
        }

        [Fact]
        public void Api_ParcaliOdeme()
        {
            // Two Köfte with add-on 3, then one Çay.
            ApiEkle(2, 12, 4, 2, "3,");
            ApiEkle(2, 12, 1);
            int fisNo = (int)Satis(2, 12)["FisNo"];
            var liste = JObject.Parse(ApiOk("ParcaliOdemeListe?fisNo=" + fisNo));
            var satirlar = liste["Satirlar"].ToList();
            // The list has three rows, each with quantity "1", so the two-Köfte line is shown as
            // single units.
            Assert.Equal(3, satirlar.Count);
            Assert.All(satirlar, s => Assert.Equal("1", (string)s["MiktarStr"]));
            Assert.Equal(515m, (decimal)liste["Kalan"]);
            Assert.Equal("OK", ApiOk($"OdemeAlParcali?receiptIds={satirlar[0]["Id"]},&odemeTipi=0&fisNo={fisNo}&kullaniciId=1"));
            Assert.Equal("OK", ApiOk($"OdemeAlParcali?receiptIds={satirlar[1]["Id"]},&odemeTipi=1&fisNo={fisNo}&kullaniciId=1"));
            // Paying the last open row settles the bill, and the reply changes from OK to
            // TAMAMIALINDI.
            Assert.Equal("TAMAMIALINDI", ApiOk($"OdemeAlParcali?receiptIds={satirlar[2]["Id"]},&odemeTipi=0&fisNo={fisNo}&kullaniciId=1"));
            // Paying an already paid row again would go over the bill total and is refused.
            Assert.Equal("Hata : Fiş tutarı aşılamaz!", ApiHata($"OdemeAlParcali?receiptIds={satirlar[2]["Id"]},&odemeTipi=0&fisNo={fisNo}&kullaniciId=1"));
            // An empty receipt list is refused with the generic error.
            Assert.Equal("Hata : Bir sorun oluştu.", ApiHata($"OdemeAlParcali?receiptIds=&odemeTipi=0&fisNo={fisNo}&kullaniciId=1"));
        }
    }
}
