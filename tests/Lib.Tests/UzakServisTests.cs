/*
 * Drives Lib's clients of remote services end to end against local HTTP endpoints and the SQL
 * database, then reads the results back through the same endpoints or through SQL. Most tests
 * first seed state, either by posting rows to the order hub's _test routes with HubEkle or by
 * inserting rows directly. They then call the Lib method, check both its return value and its side
 * effects, and delete what they inserted. Many Lib calls read static Ayar settings, so each test
 * assigns the fields it needs at the start. Random firm ids keep runs against the same hub and
 * database from seeing each other's rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Lib;
using Newtonsoft.Json;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// Lib's clients of remote services against the stand-ins of stubs/WebServices (start.sh maps the
    /// hosts to 127.0.0.1 and trusts its CA) and the SQL Server stand-in: QR menu push and
    /// translations, the order hub, the Beko X30TR cloud and the vendor relay, the licence server,
    /// report/date/backup, the e-despatch service, the public address, KapiyiTiklat and the courier.
    /// Paths that open a message box (Msj) are left out.
    /// </summary>
    [Collection("Ayar")]
    public class UzakServisTests
    {
        /// <summary>
        /// The hub address ends in a slash so that routes can be appended to it; Terminal is both
        /// the configured serial number and the value the assertions expect back.
        /// </summary>
        const string Beko = "https://beko-x30tr.example", Hub = "https://api.orders-hub.example/Bey/", Terminal = "X30TR00001";
        /// <summary>
        /// One HttpClient and one Random are shared by every test in the class.
        /// </summary>
        static readonly HttpClient Http = new HttpClient();
        static readonly Random Zar = new Random();

        static SqlConnection Con() => new dbHelper().con();

        /// <summary>
        /// Blocks on the request and returns the response body whatever the status code, because
        /// PostAsync does not throw on a non-success status.
        /// </summary>
        static string Post(string url, string json = "") =>
            Http.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;

        // Adds rows to the order hub for Ayar.MenuFirmaId, as a guest's QR menu would.
        static List<int> HubEkle(string tur, object satirlar) =>
            JsonConvert.DeserializeObject<List<int>>(Post(Hub + "_test/" + tur + "?FirmaId=" + Ayar.MenuFirmaId, JsonConvert.SerializeObject(satirlar)));

        /// <summary>
        /// Tests expect "[]" here once Lib has fetched the pending rows for the current
        /// MenuFirmaId.
        /// </summary>
        static string HubBekleyen(string yol) => Http.GetStringAsync(Hub + yol + "?FirmaId=" + Ayar.MenuFirmaId).Result;

        /// <summary>
        /// The cast makes SCOPE_IDENTITY, which returns a numeric value, come back as an int for
        /// ExecuteScalar&lt;int&gt;.
        /// </summary>
        static int YeniMasa(SqlConnection con) =>
            con.ExecuteScalar<int>("insert into frMasa (Masa, SalonId, SubeId, Aktif) values (N'QR test', 1, 1, 1) select cast(SCOPE_IDENTITY() as int)");

        static void BekoAyarla()
        {
            Ayar.BekoX30TRTokenUrl = Beko + "/v1/token";
            Ayar.BekoX30TRBaseUrl = Beko;
            Ayar.BekoX30TRClientID = "x30tr-istemci";
            Ayar.BekoX30TRClientSecret = "x30tr-gizli";
            Ayar.BekoX30TRBranchId = "SUBE1";
            Ayar.BekoX30TRKablosuzSeriNo = Terminal;
            Ayar.BekoX30TRSepetModu = "";
            // Must come last: ApiToken.Token uses the URL, client and secret settings assigned
            // above.
            Ayar.BekoX30TRKablosuzToken = ApiToken.Token();
            // The register's VAT sections, as KisimCek fills them (KisimCek itself ends in a message box).
            Genel.Beko0Kisim = 1; Genel.Beko1Kisim = 2; Genel.Beko10Kisim = 3; Genel.Beko20Kisim = 4;
        }

        /// <summary>
        /// The two UrunId 1 lines add up to three teas. The test of TSMGonder expects a total of
        /// 29000 hundredths, which is 45 + 250 − 5, so the UrunId 0 line does not count toward it.
        /// </summary>
        static List<frFis> Sepet() => new List<frFis>
        {
            new frFis { UrunId = 1, UrunAdi = "Çay", SatisFiyat = 15, Miktar = 2, KdvOran = 10 },
            new frFis { UrunId = 1, UrunAdi = "Çay", SatisFiyat = 15, Miktar = 1, KdvOran = 10 },
            new frFis { UrunId = 4, UrunAdi = "Köfte", SatisFiyat = 250, Miktar = 1, KdvOran = 20 },
            new frFis { UrunId = 0, UrunAdi = "Not", SatisFiyat = 1, Miktar = 1, KdvOran = 0 }
        };

        /// <summary>
        /// Categories and products are numbered by position from 1; with az set the names go into
        /// the Az fields and the Tr fields stay null, otherwise the other way round.
        /// </summary>
        static MenuGuncelleModelV2 Menu(int firma, bool az, params (string kategori, (int epId, string ad, decimal fiyat)[] urunler)[] kategoriler) =>
            new MenuGuncelleModelV2
            {
                FirmaId = firma,
                ListeKategori = kategoriler.Select((k, i) => new frMenuKategori
                {
                    Aktif = true, Goster = true, Sira = i + 1, AdTr = az ? null : k.kategori, AdAz = az ? k.kategori : null,
                    Urunler = k.urunler.Select((u, j) => new frMenuUrun
                    {
                        Aktif = true, Goster = true, Sira = j + 1, EpId = u.epId, Fiyat = u.fiyat, AdTr = az ? null : u.ad, AdAz = az ? u.ad : null
                    }).ToList()
                }).ToList()
            };

        /// <summary>
        /// The second push carries only Çay at 17 in İçecekler, so afterwards Kola, Köfte and
        /// Yemekler must be gone and Çay updated in place.
        /// </summary>
        [Fact]
        public void QR_MenuGonder_EklerGunceller_GelmeyeniSiler()
        {
            int firma = Zar.Next(100000, 900000);
            Assert.Equal("Menü Güncellendi", QR.MenuGonder(Menu(firma, false,
                ("İçecekler", new[] { (1, "Çay", 15m), (3, "Kola", 40m) }), ("Yemekler", new[] { (4, "Köfte", 250m) }))));
            Assert.Equal("Menü Güncellendi", QR.MenuGonder(Menu(firma, false, ("İçecekler", new[] { (1, "Çay", 17m) }))));
            using (var con = new dbHelper().conMenu())
            {
                // Single fails if any dropped product is still present.
                var urun = con.Query<frMenuUrun>("select * from frMenuUrun where FirmaId = @firma", new { firma }).Single();
                Assert.Equal(("Çay", 17m), (urun.AdTr, urun.Fiyat));
                Assert.Equal(urun.KategoriId, con.QuerySingle<int>("select Id from frMenuKategori where FirmaId = @firma and AdTr = N'İçecekler'", new { firma }));
                Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from frMenuKategori where FirmaId = @firma", new { firma }));
                con.Execute("delete from frMenuUrun where FirmaId = @firma delete from frMenuKategori where FirmaId = @firma", new { firma });
            }
        }

        /// <summary>
        /// Names arrive only in Azerbaijani; the other language columns must be filled from
        /// QR.Cevir, and the second push must update the stored name.
        /// </summary>
        [Fact]
        public void QR_MenuGonderAzpos_DilleriCevirIleDoldurur()
        {
            int firma = Zar.Next(100000, 900000);
            Assert.Equal("Menü Güncellendi", QR.MenuGonderAzpos(Menu(firma, true, ("İÇKİLƏR", new[] { (1, "QARA ÇAY", 2m) }))));
            Assert.Equal("Menü Güncellendi", QR.MenuGonderAzpos(Menu(firma, true, ("İÇKİLƏR", new[] { (1, "YAŞIL ÇAY", 3m) }))));
            using (var con = new dbHelper().conMenuAzpos())
            {
                var urun = con.Query<frMenuUrun>("select * from frMenuUrun where FirmaId = @firma", new { firma }).Single();
                Assert.Equal(("YAŞIL ÇAY", 3m), (urun.AdAz, urun.Fiyat));
                // The expected text comes from the same QR.Cevir call, so the test checks that the
                // value is used, not its exact wording.
                Assert.Equal(QR.Cevir("YAŞIL ÇAY", "az", "en"), urun.AdEn);
                Assert.Equal(QR.Cevir("İÇKİLƏR", "az", "tr"), con.QuerySingle<string>("select AdTr from frMenuKategori where FirmaId = @firma", new { firma }));
                con.Execute("delete from frMenuUrun where FirmaId = @firma delete from frMenuKategori where FirmaId = @firma", new { firma });
            }
        }

        [Fact]
        public void QR_Cevir5Dil_TekIstek()
        {
            var kategori = QR.Cevir5DilKateg_TekIstek("İçecekler");
            // Translations come back from the local endpoint as the source text prefixed with
            // "[lang] ".
            Assert.Equal("[en] İçecekler", kategori.name.en);
            Assert.Null(kategori.desc);
            var urun = QR.Cevir5Dil_TekIstek("Çay", "Demlik çay", "İçecekler");
            Assert.Equal(("[de] Çay", "[ru] Demlik çay"), (urun.name.de, urun.desc.ru));
            // An empty description gives a null desc rather than a translated empty string.
            Assert.Null(QR.Cevir5Dil_TekIstek("Çay", "", "İçecekler").desc);
            Assert.Equal("[tr] İçkilər", QR.Cevir5DilKateg_TekIstek_Az("İçkilər").name.tr);
            Assert.Equal("[ar] Dəmli çay", QR.Cevir5Dil_TekIstek_Az("Çay", "Dəmli çay", "İçkilər").desc.ar);
        }

        [Fact]
        public async Task QR_CevirChatGpt_CevirYeni_Cevir_GenelCeviri()
        {
            Assert.Equal("[en] Çay", QR.CevirChatGpt("Çay", "tr", "en", "İçecekler"));
            Assert.Equal("[en] Adana Kebap", QR.CevirYeni("ADANA KEBAP", "tr", "en"));
            // When source and target languages are equal, CevirYeni returns the text title-cased
            // with no prefix.
            Assert.Equal("Adana Kebap", QR.CevirYeni("ADANA KEBAP", "tr", "tr"));
            // QR.Cevir from tr to en returns the title-cased text with no prefix, unlike
            // CevirYeni.
            Assert.Equal("Adana Kebap", QR.Cevir("ADANA KEBAP", "tr", "en"));
            Assert.Equal("[tr] Очень вкусно", (await Genel.CevirOpenAIAsync("Очень вкусно")).translated_tr);
        }

        /// <summary>
        /// Basket rows for a known table are written into frQrSiparis, and that table's DurumId
        /// becomes 3; the row for table -1 is dropped, and the hub queue ends up empty.
        /// </summary>
        [Fact]
        public void QR_QrSiparisSor_SiparisleriMasayaYazar_HepsiniAlindiYapar()
        {
            Ayar.MenuFirmaId = Zar.Next(100000, 900000);
            Ayar.QrUyariSayisi = 1;
            using (var con = Con())
            {
                int masa = YeniMasa(con);
                HubEkle("sepet", new object[]
                {
                    new { EpMasaId = masa, EpUrunId = 1, Miktar = 2, Aciklama = "az şekerli" },
                    new { EpMasaId = masa, EpUrunId = 4, Miktar = 1, Aciklama = "" },
                    new { EpMasaId = -1, EpUrunId = 1, Miktar = 1, Aciklama = "bilinmeyen masa" }
                });
                Assert.False(QR.QrSiparisSor(con, Path.GetTempPath()));
                var siparis = con.Query<frQRSiparis>("select * from frQrSiparis where MasaId = @masa order by UrunId", new { masa }).ToList();
                Assert.Equal(new[] { (1, 2, "az şekerli"), (4, 1, "") }, siparis.Select(s => (s.UrunId, s.Miktar, s.Aciklama)));
                Assert.Equal(3, con.ExecuteScalar<int>("select DurumId from frMasa where Id = @masa", new { masa }));
                Assert.Equal(0, con.ExecuteScalar<int>("select count(*) from frQrSiparis where MasaId = -1"));
                Assert.Equal("[]", HubBekleyen("CekSepet"));
                con.Execute("delete from frQrSiparis where MasaId = @masa delete from frMasa where Id = @masa", new { masa });
            }
        }

        [Fact]
        public void QR_QrSiparisSor_SesDosyasiYoksa_LoglarVeSiparisiYazar()
        {
            Ayar.MenuFirmaId = Zar.Next(100000, 900000);
            Ayar.QrUyariSayisi = 1;
            // A new empty folder guarantees that siparis.wav is missing.
            string klasor = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory("C:/ELogs");
            using (var con = Con())
            {
                int masa = YeniMasa(con);
                HubEkle("sepet", new[] { new { EpMasaId = masa, EpUrunId = 1, Miktar = 1, Aciklama = "" } });
                Assert.False(QR.QrSiparisSor(con, klasor));
                Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from frQrSiparis where MasaId = @masa", new { masa }));
                // The missing siparis.wav is caught and logged in SesCal, not on a thread of its own.
                Assert.Contains(LogAyarTests.Oku("Log").Split('\n'), satir => satir.Contains("Qr SesCal : ") && satir.Contains(klasor));
                con.Execute("delete from frQrSiparis where MasaId = @masa delete from frMasa where Id = @masa", new { masa });
            }
        }

        /// <summary>
        /// Three tables ask at once: one with an open receipt asks for the bill with payment type
        /// 2, one calls a waiter, and one with no receipt asks for the bill.
        /// </summary>
        [Fact]
        public void QR_QrSor_HesapAcikFisteVeGarsonCagrisi()
        {
            Ayar.MenuFirmaId = Zar.Next(100000, 900000);
            Ayar.QrUyariSayisi = 1;
            using (var con = Con())
            {
                int acik = YeniMasa(con), garson = YeniMasa(con), bos = YeniMasa(con), fisNo = Zar.Next(100000, 900000);
                con.Execute("insert into frFis (FisNo, UrunId, SatisFiyat, Miktar, MasaId, SubeId) values (@fisNo, 1, 100, 1, @acik, 1)", new { fisNo, acik });
                HubEkle("iste", new object[]
                {
                    new { EpMasaId = acik, Hesap = true, OdemeTipi = 2 },
                    new { EpMasaId = garson, Hesap = false, OdemeTipi = 0 },
                    new { EpMasaId = bos, Hesap = true, OdemeTipi = 1 }
                });
                Assert.False(QR.QrSor(con, Path.GetTempPath()));
                var durum = con.Query<frMasa>("select * from frMasa where Id in @ids order by Id", new { ids = new[] { acik, garson, bos } }).ToList();
                // Rows come back in insert order because the ids increase. The table with the open
                // receipt gets DurumId 2 and Genislik 2, the payment type. The waiter call gets
                // DurumId 1. The table with no receipt is left at 0.
                Assert.Equal(new[] { (2, 2), (1, 0), (0, 0) }, durum.Select(m => (m.DurumId, m.Genislik)));
                Assert.Equal("[]", HubBekleyen("CekIste"));
                con.Execute("delete from frFis where FisNo = @fisNo delete from frMasa where Id in @ids", new { fisNo, ids = new[] { acik, garson, bos } });
            }
        }

        [Fact]
        public void QR_PaketBekleyen_PaketOnaylandi()
        {
            Ayar.MenuFirmaId = Zar.Next(100000, 900000);
            // The hub returns the new package's id, which PaketBekleyen must list until
            // PaketOnaylandi confirms it.
            int id = HubEkle("paket", new[] { new { Musteri = "Ali", Tutar = 120.5 } }).Single();
            Assert.Equal(new[] { id }, QR.PaketBekleyen().Select(p => p.Id));
            Assert.True(QR.PaketOnaylandi(55, id));
            Assert.Empty(QR.PaketBekleyen());
        }

        [Fact]
        public void ApiToken_Token_CallBack_SeriNo_ve_Hatalar()
        {
            BekoAyarla();
            // A valid token is 64 characters long.
            Assert.Equal(64, Ayar.BekoX30TRKablosuzToken.Length);
            Assert.Equal("OK", ApiToken.CallBackAyarla());
            Assert.Equal(Terminal, ApiToken.SeriNoAl());

            // Each following step breaks one more setting, and each failure comes back as an empty
            // string instead of an exception.
            Ayar.BekoX30TRClientSecret = "yanlis";
            Assert.Equal("", ApiToken.Token());
            Ayar.BekoX30TRTokenUrl = "bozuk adres";
            Assert.Equal("", ApiToken.Token());
            Ayar.BekoX30TRKablosuzToken = "gecersiz";
            Assert.Equal("", ApiToken.CallBackAyarla());
            Ayar.BekoX30TRBaseUrl = "https://127.0.0.1:9";
            Assert.Equal("", ApiToken.CallBackAyarla());
        }

        [Fact]
        public void ApiToken_TSMGonder_TokenYeniler_SepetListesi_SepetSil()
        {
            BekoAyarla();
            int fisNo = Zar.Next(100000, 900000);
            using (var con = Con())
            {
                con.Execute("insert into frFis (FisNo, UrunId, SatisFiyat, Miktar, SubeId) values (@fisNo, 1, 15, 3, 1)", new { fisNo });
                Ayar.BekoX30TRKablosuzToken = "suresi-dolmus";
                Assert.Equal("OK", ApiToken.TSMGonder(con, fisNo, Sepet(), 5m, "Bahçe", "B1"));
                Assert.NotEqual("suresi-dolmus", Ayar.BekoX30TRKablosuzToken);
                Assert.Equal(Ayar.BekoX30TRKablosuzToken, VT.ParamCek(con, "BekoX30TRKablosuzToken"));

                // TSMGonder stores the basket id on the receipt's frFis rows.
                string basket = con.QuerySingle<string>("select BasketID from frFis where FisNo = @fisNo", new { fisNo });
                // 3 × 15.00 + 250.00 − 5.00, in hundredths
                Assert.Equal(29000, ApiToken.SepetListesi().result.Single(b => b.basketID == basket).total);

                var ekli = new List<frFis> { new frFis { UrunId = 1, UrunAdi = "Çay", SatisFiyat = 15, Miktar = 1, KdvOran = 10, BasketID = basket } };
                // Sending a line that already carries the basket id replaces the basket's
                // contents: the total becomes 1500 (1 × 15.00), not 30500.
                Assert.Equal("OK", ApiToken.TSMGonder(con, fisNo, ekli, 0m, "Bahçe", "B1"));
                Assert.Equal(1500, ApiToken.SepetListesi().result.Single(b => b.basketID == basket).total);

                Assert.Equal("OK", ApiToken.SepetSil(basket));
                Assert.DoesNotContain(ApiToken.SepetListesi().result, b => b.basketID == basket);
                // Deleting the same basket a second time returns an empty string.
                Assert.Equal("", ApiToken.SepetSil(basket));
                con.Execute("delete from frFis where FisNo = @fisNo", new { fisNo });
            }
        }

        // Sat + the wait form, the register taking payment (the stand-in's settle), then the result
        // through the vendor relay: BekoCevap, BekoCevapKapat.
        [Theory]
        [InlineData("OK")]
        [InlineData("CANCELLED")]
        public async Task ApiToken_SatVeBekleAsync_OdemeSonucu(string sonuc)
        {
            BekoAyarla();
            Assert.Equal("OK", ApiToken.CallBackAyarla());
            Ayar.BekoX30TRSepetModu = "Hemen";
            string basket = Guid.NewGuid().ToString();
            using (var con = Con())
            {
                // Started without awaiting, so that the settle call below can complete the payment
                // while SatVeBekleAsync is waiting.
                var bekle = ApiToken.SatVeBekleAsync(con, 7001, basket, Sepet(), 100m, 195m, 0m);
                // The endpoint reports that its callback to the registered URL returned 200.
                Assert.Contains("callback 200", Post(Beko + "/_test/settle/" + basket + "?sonuc=" + sonuc));
                var odeme = await bekle;
                // Closes the wait form that SatVeBekleAsync leaves open.
                Loader.Kapat();
                Assert.Equal(sonuc == "OK", odeme.Basarili);
                // A cancelled payment reports zero cash and zero card.
                Assert.Equal(sonuc == "OK" ? (100m, 195m) : (0m, 0m), (odeme.Nakit, odeme.Kart));
            }
            Assert.Equal(sonuc == "OK", ApiToken.BekoCevap(Terminal).Any(c => c.BasketId == basket));
            Assert.Equal(sonuc == "OK" ? 100m : 0m, Apim.BekoCevap(basket, Terminal).Nakit);
            // Closing removes the basket from the relay's list, so a second close returns false.
            Assert.True(ApiToken.BekoCevapKapat(basket));
            Assert.DoesNotContain(ApiToken.BekoCevap(Terminal), c => c.BasketId == basket);
            Assert.False(ApiToken.BekoCevapKapat(basket));
            Assert.Null(Apim.BekoCevap("olmayan-sepet", Terminal));
        }

        [Fact]
        public void LisansSunucusu_HepsiniReddeder()
        {
            // Each licence call gets a rejection from the server and returns null.
            Assert.Null(Apim.Firma("RESTORAN"));
            Assert.Null(Apim.FirmaEkle("RESTORAN", "parola", "08:00"));
            Assert.Null(Apim.OtomatikGuncellemeDurum("RESTORAN", "1"));
            Assert.Null(Apim.DataAdiKontrol("RESTORAN"));
            Assert.Null(AutoGuncelle.Firma("RESTORAN", 0));
        }

        [Fact]
        public void Apim_RaporGonder_Ftp_TarihOnayla()
        {
            var cevap = JsonConvert.DeserializeObject<ApiResult>(Apim.RaporGonder(new MobilRaporJsonModel { Garsonlar = new List<frZGarsonMobil>() }));
            Assert.True(cevap.Status);
            Assert.StartsWith("Rapor alındı", cevap.Message);
            // TarihOnayla returns the server's time as text, which must lie within a minute of the
            // local clock.
            Assert.InRange(DateTime.Parse(Ftp.TarihOnayla()), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void AutoYedek_Baslat_FtpBas()
        {
            using (var con = Con())
            {
                string zip = AutoYedek.Baslat(con);
                Assert.EndsWith(".zip", zip);
                // The zip's directory holds the entry names as plain text.
                Assert.Matches("RESTORAN_[0-9]{14}\\.bak", Encoding.UTF8.GetString(File.ReadAllBytes(zip)));
                var yukleme = JsonConvert.DeserializeObject<ApiResult>(Ftp.Bas(zip, 1));
                Assert.True(yukleme.Status);
                // The expected message carries the part of the path after the last backslash, or
                // the whole path if it has none.
                Assert.StartsWith("Yedek alındı: " + zip.Substring(zip.LastIndexOf('\\') + 1), yukleme.Message);
                // A permission value of 0 is refused, and an empty path is rejected before any
                // upload.
                Assert.Equal("Firma İzinlerinde Hata Vardı", Ftp.Bas(zip, 0));
                Assert.Equal("Yol Boştu", Ftp.Bas("", 1));
                File.Delete(zip);
                // A backup the server could not take gives no zip.
                Assert.Equal("", AutoYedek.Baslat(new SqlConnection("Server=127.0.0.1,1;Database=RESTORAN;User Id=sa;Password=x;Connect Timeout=2")));
            }
        }

        [Fact]
        public void TicariEirsaliye_Gonder_NumaraAlir_YanlisSifreReddedilir()
        {
            // Subem is saved and restored in finally because other tests read this shared setting.
            var subem = Ayar.Subem;
            try
            {
                Ayar.Ticari1MusteriId = "1001";
                Ayar.Ticari1ApiKey = "ticari1-api";
                Ayar.Ticari1SecretKey = "ticari1-gizli";
                Ayar.Subem = new frCari { VN = "1234567890" };
                var cari = new frCari { VN = "9876543210", Unvan = "Deneme Gıda Ltd", VD = "Kadıköy", Adres = "Moda Cad. 1", Ilce = "Kadıköy", Il = "İstanbul" };
                var fisler = new List<frFis>
                {
                    new frFis { UrunId = 1, UrunAdi = "Çay", Birim = "Adet", Miktar = 2, SatisFiyat = 15, KdvOran = 10 },
                    new frFis { UrunId = 1, UrunAdi = "Çay", Birim = "Adet", Miktar = 1, SatisFiyat = 15, KdvOran = 10 }
                };
                var sonuc = new TicariEirsaliye().Gonder(cari, DateTime.Now, fisler, "Deneme", "Ali", "Veli", "11111111111", "34ABC123");
                Assert.True(sonuc.DurumSonuc, sonuc.Durum);
                // A successful send returns a series number of IRS followed by 13 digits and a
                // UUID.
                Assert.Matches("^IRS[0-9]{13}$", sonuc.SeriSira);
                Assert.True(Guid.TryParse(sonuc.Uuid, out _));

                // A wrong secret key comes back as a failure result carrying the server's message,
                // not as an exception.
                Ayar.Ticari1SecretKey = "yanlis";
                var red = new TicariEirsaliye().Gonder(cari, DateTime.Now, fisler, "Deneme", "Ali", "Veli", "11111111111", "34ABC123");
                Assert.Equal((false, "Kullanıcı adı veya şifre hatalı"), (red.DurumSonuc, red.Durum));
            }
            finally
            {
                Ayar.Subem = subem;
            }
        }

        [Fact]
        public void KTServis_SiteBulur()
        {
            // A unique DbName keeps the lookup from matching rows left by other runs.
            string data = "KT" + Guid.NewGuid().ToString("N");
            using (var con = Con())
            {
                con.Execute("insert into KapiyiTiklatDB (CustomerName, DbName, SubDomain) values (N'Deneme', @data, N'deneme')", new { data });
                Assert.Equal("deneme", KTServis.KtSiteByData(con, data).SubDomain);
                // An unknown DbName gives null.
                Assert.Null(KTServis.KtSiteByData(con, data + "x"));
                Assert.Equal("var", KTServis.KtBaglantiTest(con));
                con.Execute("delete from KapiyiTiklatDB where DbName = @data", new { data });
            }
        }

        [Fact]
        public void Genel_ExternalOgren_Kurye_LisanssizGondermez()
        {
            // The public-address lookup resolves to the local machine; Trim removes any trailing
            // newline in the response.
            Assert.Equal("127.0.0.1", Genel.ExternalOgren().Trim());

            Ayar.Maxijett = true;
            Ayar.MaxijettKullaniciAdi = "kullanici"; Ayar.MaxijettParola = "parola"; Ayar.MaxijettStoreId = "1";
            using (var con = Con())
            {
                // With these settings Kurye.Maxijett sends nothing and returns an empty string.
                Assert.Equal("", Kurye.Maxijett(con, 1, 100m, "Ali", "5550000000", "Moda Cad. 1", "CASH", 10, "QR"));
            }
            Ayar.Maxijett = false;
        }
    }
}
