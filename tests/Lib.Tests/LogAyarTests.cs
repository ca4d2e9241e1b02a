using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dapper;
using DevExpress.XtraSplashScreen;
using Lib;
using Microsoft.Win32;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// Log's text and database logs, the registry (as Mono keeps it, under ~/.mono/registry), Ayar's edition
    /// branding and language, dbHelper's local connection, and the windows (needs DISPLAY, e.g. Xvfb).
    /// Text logs need MONO_IOMAP=all: Mono then opens C:\ELogs\x as ./C:/ELogs/x under the working folder
    /// (File.Exists/Delete and Directory.CreateDirectory are not mapped, so the test uses the mapped path).
    /// </summary>
    [Collection("Ayar")]
    public class LogAyarTests
    {
        /// <summary>
        /// CreateSubKey opens the key, or creates it if it is missing, so tests can set values
        /// before any library call reads them; the handle is held for the life of the class.
        /// </summary>
        static readonly RegistryKey Anahtar = Registry.CurrentUser.CreateSubKey(@"Software\DalvoLin");

        static LogAyarTests()
        {
            // On Linux "C:/ELogs" is a relative path, so this makes the same ./C:/ELogs folder
            // that the mapped log writes land in, and it exists before any test writes a log.
            Directory.CreateDirectory("C:/ELogs");
        }

        /// <summary>
        /// Defaults to RESTORAN; the central and mobile log tests pass the other database name.
        /// </summary>
        static SqlConnection Con(string db = "RESTORAN") =>
            new SqlConnection("Server=127.0.0.1,1433;Database=" + db + ";User Id=sa;Password=<SQL_PASSWORD>");

        /// <summary>
        /// Rebuilds the daily file name as &lt;yyyyMMdd&gt;_&lt;ProgramAdi&gt;_&lt;kanal&gt;.txt
        /// and decodes it as Windows-1254, the Turkish code page, so ğ, ş and İ compare equal to
        /// the written text. It is internal so other test classes can read logs too.
        /// </summary>
        internal static string Oku(string kanal) =>
            File.ReadAllText("C:/ELogs/" + DateTime.Now.ToString("yyyyMMdd") + "_" + Ayar.ProgramAdi + "_" + kanal + ".txt", Encoding.GetEncoding("windows-1254"));

        [Fact]
        public void Log_GunlukMetinLoglari()
        {
            // The GUID keeps the message unique across runs, and the Turkish letters check the
            // encoding round trip.
            string m = "Türkçe ğüşİ " + Guid.NewGuid();
            Assert.True(Log.YazTxt(m));
            Assert.True(Log.YazBeko(m));
            Assert.True(Log.Yz("a b " + m));
            // The detail entry goes to the ErrorLog channel with a "Detay: " prefix before the
            // detail text.
            Assert.True(Log.YazTxtDetay(new frLog { Detay = m, Form = "Form1", Islem = "Kaydet" }));

            Assert.Contains(m, Oku("Log"));
            Assert.Contains(m, Oku("BekoX30TRLog"));
            Assert.Contains("a\u00A0b\u00A0Türkçe", Oku("FaturaLog"));
            Assert.Contains("Detay: " + m, Oku("ErrorLog"));
        }

        [Fact]
        public void Log_GwDosyasi_YazilanOkunur()
        {
            // Keeps any existing gw.txt content, or null when the file is absent, so finally can
            // restore it or delete the test's file.
            string eski = File.Exists("C:/ELogs/gw.txt") ? File.ReadAllText("C:/ELogs/gw.txt") : null;
            try
            {
                Assert.True(Log.YazGw("Server=127.0.0.1,1433;Database=RESTORAN"));
                // The second write replaces the first: OkuGw returns only "Server=x" plus a
                // newline, so YazGw overwrites rather than appends.
                Assert.True(Log.YazGw("Server=x"));
                Assert.Equal("Server=x" + Environment.NewLine, Log.OkuGw());
            }
            finally
            {
                if (eski == null) File.Delete("C:/ELogs/gw.txt"); else File.WriteAllText("C:/ELogs/gw.txt", eski);
            }
        }

        [Fact]
        public void Log_DbLoglari_MnMenuLcTestV1()
        {
            string g = Guid.NewGuid().ToString();
            using (var con = Con())
            {
                // MnLog stores the firm id and operation name with the exception text; the
                // null-exception call below returns false instead of throwing.
                Assert.True(Log.MnLog(con, new Exception(g), "MenuGonder", 7));
                // MenuLog takes the calling MethodBase, and the frMenuLog query shows its name
                // stored in the Form column.
                Assert.True(Log.MenuLog(con, MethodBase.GetCurrentMethod(), g));
                // LcYaz maps the exception message to Exc, g to Detay, 3 to MusteriId and 4 to
                // TerminalId.
                Assert.True(Log.LcYaz(con, new Exception("lisans"), "Form1", "Kontrol", g, 3, 4));
                Assert.True(Log.TestLog(con, g));
                Assert.False(Log.MnLog(con, null, "x", 1));

                Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from mnLog where Log = @g and FirmaId = 7 and Islem = 'MenuGonder'", new { g }));
                Assert.Equal(nameof(Log_DbLoglari_MnMenuLcTestV1), con.ExecuteScalar<string>("select Form from frMenuLog where Aciklama = @g", new { g }));
                Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from lcLog where Detay = @g and Exc = 'lisans' and MusteriId = 3 and TerminalId = 4", new { g }));
                Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from frTestLog where Detay = @g", new { g }));
            }

            // V1Logla opens its own connection to the central database and records the data name
            // in DataAdi; the Method column receives the declaring type's name, not the method's.
            Assert.True(Log.V1Logla(MethodBase.GetCurrentMethod(), "RESTORAN", g));
            using (var merkez = Con("DALVOLIN"))
                Assert.Equal(nameof(LogAyarTests), merkez.ExecuteScalar<string>("select Method from MobilV1Log where Detay = @g and DataAdi = 'RESTORAN'", new { g }));
        }

        [Fact]
        public void Log_Yzdb_HataSatiriFrLogaYazilir()
        {
            string g = Guid.NewGuid().ToString();
            // Yzdb takes the Kullanici column from this static field, so the value leaks to any
            // later test that reads it.
            Login.KullaniciId = 3;
            using (var con = Con())
            {
                Assert.True(Log.Yzdb(con, new Exception("hata " + g), "Bilgi", "Masa"));
                // The string overload puts its third argument in Detay and leaves Exc as an empty
                // string.
                Assert.True(Log.Yzdb(con, "Liste", "Fis", g));

                var hata = con.QuerySingle<frLog>("select * from frLog where Exc = @e", new { e = "hata " + g });
                // The exception overload leaves Detay empty and fills LocalIp.
                Assert.Equal(("Bilgi", "Masa", "", 3), (hata.Form, hata.Islem, hata.Detay, hata.Kullanici));
                Assert.False(string.IsNullOrEmpty(hata.LocalIp));
                var bilgi = con.QuerySingle<frLog>("select * from frLog where Detay = @g", new { g });
                Assert.Equal(("Liste", "Fis", ""), (bilgi.Form, bilgi.Islem, bilgi.Exc));
            }
            // Port 1 with a one-second timeout makes the connection fail fast, and Yzdb reports
            // this as false rather than throwing.
            Assert.False(Log.Yzdb(new SqlConnection("Server=127.0.0.1,1;Connect Timeout=1;User Id=sa;Password=x"), new Exception("x"), "F", "I"));
        }

        [Fact]
        public void Log_YazMobil_FrMobilLogaYazilir()
        {
            string g = Guid.NewGuid().ToString();
            using (var con = Con("DALVOLIN"))
            {
                Assert.True(Log.YazMobil(con, new Exception("mobil " + g), "detay", "Rapor", "Z", "Firma", "Şube", 5, 6));
                // The apostrophe is removed before storage: the row is found by "Onun " + g, with
                // an empty Exc.
                Assert.True(Log.YazMobil(con, "O'nun " + g, "Rapor", "Kasa", "Firma", "Şube", 5, 6));
                // No Tarih is set on the object, yet the query below expects one, so YazDBMobil
                // fills the date itself.
                Assert.True(Log.YazDBMobil(con, new frMobilLog { Detay = g, Form = "Api", Islem = "Token", FirmaId = 9 }));

                var satir = con.QuerySingle<frMobilLog>("select * from frMobilLog where Exc = @e", new { e = "mobil " + g });
                Assert.Equal(("detay", "Rapor", "Z", "Firma", "Şube", 5, 6), (satir.Detay, satir.Form, satir.Islem, satir.FirmaAdi, satir.SubeAdi, satir.FirmaId, satir.SubeId));
                Assert.Equal("", con.ExecuteScalar<string>("select Exc from frMobilLog where Detay = @d", new { d = "Onun " + g }));
                Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from frMobilLog where Detay = @g and FirmaId = 9 and Tarih is not null", new { g }));
            }
        }

        [Fact]
        public void Log_FisSil_SatirlarFrFisTempseArsivlenir()
        {
            // Random.Next excludes the upper bound, giving 100000 to 899999, so receipt numbers
            // from earlier runs rarely collide.
            int fisNo = new Random().Next(100000, 900000);
            using (var con = Con())
            {
                // Appends SCOPE_IDENTITY to each insert so the new row's id comes back from the
                // same batch; for the frFis inserts the returned value is ignored.
                int id(string sql) => con.ExecuteScalar<int>(sql + " SELECT CAST(SCOPE_IDENTITY() AS int)");
                int birim = id("INSERT INTO frBirim (Birim) VALUES (N'Adet')");
                int urun = id($"INSERT INTO frUrun (UrunAdi, TezgahFiyat, BirimId) VALUES (N'Çay', 45, {birim})");
                int salon = id("INSERT INTO frSalon (Salon, Tip, SubeId) VALUES (N'Bahçe', 1, 1)");
                // Salon "Bahçe" and table "B9" are expected to join as "Bahçe B9" in the archived
                // SalonMasa.
                int masa = id($"INSERT INTO frMasa (Masa, SalonId, SubeId) VALUES (N'B9', {salon}, 1)");
                int garson = id("INSERT INTO frKullanici (Ad) VALUES (N'Ahmet')");
                id($"INSERT INTO frFis (FisNo, UrunId, SatisFiyat, Miktar, MasaId, GarsonId, SubeId, Aciklama) VALUES ({fisNo}, {urun}, 50, 2, {masa}, {garson}, 1, N'az şekerli')");
                id($"INSERT INTO frFis (FisNo, UrunId, SatisFiyat, Miktar, MasaId, GarsonId, SubeId, Ikram) VALUES ({fisNo}, {urun}, 60, 1, {masa}, {garson}, 1, 1)");
                // A line sold at 0 is archived at the product's counter price.
                id($"INSERT INTO frFis (FisNo, UrunId, SatisFiyat, Miktar, SubeId) VALUES ({fisNo}, {urun}, 0, 1, 1)");

                // FisSil copies the receipt's lines into frFisTemps with the delete type and
                // cashier; receipt number 0 on the next line is refused with false.
                Assert.True(Log.FisSil(con, fisNo, 1, "Sil", "Kasiyer1"));
                Assert.False(Log.FisSil(con, 0, 1, "Sil", "Kasiyer1"));

                var arsiv = con.Query<frFisTemps>("select * from frFisTemps where FisNo = @fisNo order by Fiyat", new { fisNo }).ToList();
                // Ordered by price, the zero-price line sits first at the 45 counter price, then
                // 50 and 60, so arsiv[1] is the described line and arsiv[2] is the complimentary
                // (Ikram) one.
                Assert.Equal(new[] { 45m, 50m, 60m }, arsiv.Select(a => a.Fiyat));
                Assert.Equal((2m, "Çay", "Adet", "Bahçe B9", "Ahmet", "az şekerli"), (arsiv[1].Miktar, arsiv[1].UrunAdi, arsiv[1].Birim, arsiv[1].SalonMasa, arsiv[1].GarsonAdi, arsiv[1].Aciklama));
                Assert.True(arsiv[2].Ikram);
                // Every archived line carries the delete type, the deleting cashier and the
                // operating-system user name.
                Assert.All(arsiv, a => Assert.Equal(("Sil", "Kasiyer1", Environment.UserName), (a.Tipi, a.SilenKasiyer, a.PcKullanici)));
            }
        }

        [Fact]
        public void Reg_KayitDefterindenOkur_YoksaBos()
        {
            Anahtar.SetValue("TestDeger", "abc");
            // Reg.Oku reads the same key the test writes; a missing value comes back as "" rather
            // than null.
            Assert.Equal("abc", Reg.Oku("TestDeger"));
            Assert.Equal("", Reg.Oku("Olmayan"));
            // Relies on SQLData already holding RESTORAN in the test registry.
            Assert.Equal("RESTORAN", Reg.OkuSQL("SQLData"));
            Anahtar.DeleteValue("TestDeger");
        }

        /// <summary>
        /// Each row gives a PRG edition code and the branding expected for it; the null row deletes
        /// PRG and gets the same names as "NP" but one colour for all three.
        /// </summary>
        [Theory]
        [InlineData("VP", "EvveRel", "evverel", "www.evverel.example", "#029939", "#FF3414", "#263547", "")]
        [InlineData("TP", "MileVan", "milevan", "www.milevan.example", "#B31313", "#B31313", "#B31313", "www.milevan.example")]
        [InlineData("EM", "LorbeVik", "lorbevik", "www.lorbevik.example", "#FF3414", "#FF3414", "#FF3414", "www.lorbevik.example")]
        [InlineData("NT", "CymeRa", "cymera", "www.cymera.example", "#FF3414", "#FF3414", "#FF3414", "www.cymera.example")]
        [InlineData("WD", "WD Barkod", "calletix", "www.pelrevo.example", "#00A4B9", "#00A4B9", "#00A4B9", "www.pelrevo.example")]
        [InlineData("NP", "DalvoLin", "dalvolin", "www.dalvolin.example", "#FF3414", "#52ACE0", "#52ACE0", "dalvolin.example  -  0850 000 00 00")]
        [InlineData(null, "DalvoLin", "dalvolin", "www.dalvolin.example", "#FF3414", "#FF3414", "#FF3414", "dalvolin.example  -  0850 000 00 00")]
        public void Ayar_SurumMarkasi(string prg, string ad, string logo, string web, string renk1, string turuncu, string renk2, string fisAlt)
        {
            // Saves the current PRG value, which may be null, for finally.
            object eski = Anahtar.GetValue("PRG");
            try
            {
                if (prg == null) Anahtar.DeleteValue("PRG", false); else Anahtar.SetValue("PRG", prg);
                // ProgramAdiGuncelleme is the same for every edition; the other names follow PRG.
                Assert.Equal((ad, logo, web, fisAlt, "dalvolin"), (Ayar.ProgramAdi, Ayar.ProgramAdiFirmaLogo, Ayar.Web, Ayar.FisAltMarka, Ayar.ProgramAdiGuncelleme));
                // Compares ARGB integers because Color equality also compares the name state, and
                // FromHtml can return named colours.
                Assert.Equal(new[] { renk1, turuncu, renk2 }.Select(r => ColorTranslator.FromHtml(r).ToArgb()), new[] { Ayar.Renk1, Ayar.RenkTuruncu, Ayar.Renk2 }.Select(r => r.ToArgb()));
            }
            finally
            {
                if (eski == null) Anahtar.DeleteValue("PRG", false); else Anahtar.SetValue("PRG", eski);
            }
        }

        [Fact]
        public void Ayar_DilAyarla_KayittakiKulturuKullanir()
        {
            // DilAyarla changes the thread culture, so both cultures are saved and put back in
            // finally.
            CultureInfo eski = Thread.CurrentThread.CurrentCulture, eskiUi = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (var con = Con())
                {
                    // Adds a new language row each run and takes its identity as the id to select.
                    int en = con.ExecuteScalar<int>("INSERT INTO frDil (Dil, CultureCode) VALUES (N'English', 'en-US') SELECT CAST(SCOPE_IDENTITY() AS int)");
                    Assert.True(Ayar.DilAyarla(con, en));
                    Assert.Equal(("en-US", "en-US"), (CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name));
                    // An id with no row still returns true and falls back to tr-TR.
                    Assert.True(Ayar.DilAyarla(con, -1));
                    Assert.Equal("tr-TR", CultureInfo.CurrentCulture.Name);
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = eski; Thread.CurrentThread.CurrentUICulture = eskiUi; }
        }

        [Fact]
        public void DbHelper_YerelBaglanti_KayitDefterindenVeVarsayilanlar()
        {
            // With the registry values the other tests restore, the local connection opens on
            // RESTORAN.
            using (var con = new dbHelper().con())
            {
                con.Open();
                Assert.Equal("RESTORAN", con.ExecuteScalar<string>("select DB_NAME()"));
            }
            try
            {
                // Empty server and user values make dbHelper fall back to built-in defaults: the
                // .\SQL2008R2 instance, user sa and catalog RESTORAN.
                Anahtar.SetValue("SQLServer", "");
                Anahtar.SetValue("SQLUser", "");
                var s = new SqlConnectionStringBuilder(new dbHelper().con().ConnectionString);
                Assert.Equal((@".\SQL2008R2", "sa", "<SQL_PASSWORD>", "RESTORAN"), (s.DataSource, s.UserID, s.Password, s.InitialCatalog));
                // The central login's password comes from the MerkezParola setting.
                Anahtar.SetValue("MerkezParola", "merkez-parola");
                Assert.Equal("merkez-parola", new SqlConnectionStringBuilder(new dbHelper().conMobil().ConnectionString).Password);
            }
            finally
            {
                // Restores fixed values that other tests depend on, not the values read before the
                // test.
                Anahtar.SetValue("SQLServer", "127.0.0.1,1433");
                Anahtar.SetValue("SQLUser", "sa");
                Anahtar.SetValue("MerkezParola", "<SQL_PASSWORD>");
            }
        }

        [Fact]
        public void Loader_BekleVeAcilisFormu_BirerBirer()
        {
            // The wait form shows the title as given and appends "..." to the description.
            Assert.True(Loader.Ac("Yazarkasa", "bekleniyor"));
            var form = Application.OpenForms.OfType<WaitForm1>().Single();
            Assert.Equal(("Yazarkasa", "bekleniyor..."), (form.lblBaslik.Text, form.lblAciklama.Text));
            // Only one loader form may be open, so a second Ac returns false.
            Assert.False(Loader.Ac());
            Assert.True(Loader.Kapat());
            Assert.Null(SplashScreenManager.Default);
            // Closing when nothing is open still returns true, after the default splash manager
            // has been cleared.
            Assert.True(Loader.Kapat());

            Assert.True(Loader.Ac());
            // Ac without arguments uses the localized "please wait" text.
            Assert.Equal(Dil.LutfenBekleyiniz + "...", Application.OpenForms.OfType<WaitForm1>().Single().lblAciklama.Text);
            Assert.True(Loader.Kapat());

            Assert.True(Loader.SplashAc());
            Assert.True(SplashScreenManager.Default.IsSplashFormVisible);
            // The splash form follows the same one-at-a-time rule.
            Assert.False(Loader.SplashAc());
            Assert.True(Loader.Kapat());
            // Nothing is left open, so the message-box test starts with no stray forms.
            Assert.Empty(Application.OpenForms.OfType<Form>());
        }

        [Fact]
        public void FNT_CalismaKlasorundenYazitipi_YoksaCalibri11()
        {
            // Copies a DejaVu font under the file name fontla looks for, so loading works and the
            // family is reported as DejaVu Sans.
            File.Copy("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", "Roboto-Regular.ttf", true);
            Font roboto = FNT.fontla(FontTipi.Roboto, 14);
            Assert.Equal(("DejaVu Sans", 14f), (roboto.FontFamily.Name, roboto.Size));

            // No file exists for the Digital type, so fontla falls back to 11 point whatever size
            // is asked.
            Font yedek = FNT.fontla(FontTipi.Digital, 30);
            Assert.Equal(11f, yedek.Size);
            // Size depends on text length: 18 characters give 10 points and 22 give 9; MenuFont
            // gives 13 for this name.
            Assert.Equal((10f, 9f, 13f), (FNT.font(new string('x', 18)).Size, FNT.font(new string('x', 22)).Size, FNT.MenuFont("Izgaralar").Size));
        }

        [Fact]
        public void Msj_MesajKutulari_BaslikVeKapanis()
        {
            // Message boxes are modal, so a WinForms timer, which still ticks inside the modal
            // loop, finds the box, records its title and closes it, letting kutu return.
            string Goster(Action kutu)
            {
                string baslik = null;
                var zaman = new System.Windows.Forms.Timer { Interval = 200 };
                zaman.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.OfType<Form>().LastOrDefault();
                    // Before the box appears there is no form yet, so it keeps ticking.
                    if (f == null) return;
                    // Stops before closing so the next tick cannot close another form.
                    zaman.Stop();
                    baslik = f.Text;
                    f.Close();
                };
                zaman.Start();
                kutu();
                zaman.Dispose();
                return baslik;
            }

            // Warning and information boxes are expected to carry the titles "Uyarı" and "Bilgi".
            Assert.Equal("Uyarı", Goster(() => Msj.UyariGoster("Beko X30TR Yazarkasada Satış uygulaması açın!")));
            Assert.Equal("Bilgi", Goster(() => Msj.BilgiGoster("Tamam")));
        }
    }
}
