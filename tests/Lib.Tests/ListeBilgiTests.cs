/*
 * Runs Liste's list queries and Bilgi's single-record lookups against live SQL Server databases.
 * Each test first writes its own rows through Ekle, which turns an anonymous object into an insert
 * and returns the new identity. It then checks the filtering, ordering and joins, and the text the
 * reads build, such as labels, relative times and opening balances. Fresh names from Yeni and
 * random ids from Sayi keep a test's rows apart from rows that other runs left. Filters such as
 * Where(i >= first id) cut the shared tables down to the rows just written. Tests that change the
 * static Ayar settings or the thread culture put them back in finally blocks.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dapper;
using Lib;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// Liste's list reads and Bilgi's single-record reads over rows the tests write, in the POS database
    /// (dbHelper.con) and the central ones (conMenu, conMobil); each test uses fresh firm/branch/user ids.
    /// </summary>
    [Collection("Ayar")]
    public class ListeBilgiTests
    {
        /// <summary>
        /// Opens the connection and hands it back, so it can be used straight in a using statement.
        /// </summary>
        static SqlConnection Ac(SqlConnection con) { con.Open(); return con; }
        static SqlConnection Pos() => Ac(new dbHelper().con());
        /// <summary>
        /// Ten hex characters of a new Guid, used for names, links, logins and keys that must not
        /// match rows from other runs.
        /// </summary>
        static string Yeni() => Guid.NewGuid().ToString("N").Substring(0, 10);
        static readonly Random Zar = new Random();
        /// <summary>
        /// Random ids from 100000 up, for columns that need an id with no row behind it, such as a
        /// firm, group or cheque number.
        /// </summary>
        static int Sayi() => Zar.Next(100000, int.MaxValue - 10);
        static DateTime Bugun => DateTime.Today;

        // Inserts one row (columns = the anonymous object's properties) and returns its Id.
        static int Ekle(SqlConnection con, string tablo, object satir)
        {
            // Property names become both the column list and the @-parameter names, and Dapper
            // binds the parameters from the same object.
            var ad = satir.GetType().GetProperties().Select(p => p.Name).ToList();
            // SCOPE_IDENTITY returns the identity made by this insert, and it is cast because it
            // comes back as numeric. Columns left out keep their database defaults, and the tests
            // rely on this: rows inserted without Aktif are expected back as active.
            return con.ExecuteScalar<int>($"insert into {tablo} ({string.Join(",", ad)}) values ({string.Join(",", ad.Select(x => "@" + x))}) select cast(SCOPE_IDENTITY() as int)", satir);
        }

        /// <summary>
        /// A frCari row with Tip 7 stands for a branch; its name starts with "Şube ", which later
        /// asserts check through the SubeAdi and Sube fields.
        /// </summary>
        static int Sube(SqlConnection con) => Ekle(con, "frCari", new { Ad = "Şube " + Yeni(), Tip = 7 });

        [Fact]
        public void QRMenu_AktifAgacSiraylaEtkinlikStoryPuanVeTekKayitlar()
        {
            using (var con = Ac(new dbHelper().conMenu()))
            {
                string link = "kafe" + Yeni();
                // Link and Parola are kept because the firm is looked up and logged in with them
                // at the end of the test.
                int f = Ekle(con, "frMenuFirma", new { Ad = "Kafe", Link = link, Parola = "p1" });
                // k2 is inserted before k1, so a list in Id order would come out k2, k1; the
                // asserts expect Sira order instead.
                int k2 = Ekle(con, "frMenuKategori", new { FirmaId = f, Sira = 2, AdTr = "Tatlı" });
                int k1 = Ekle(con, "frMenuKategori", new { FirmaId = f, Sira = 1, AdTr = "Çorba" });
                // kBos has Sira 3 and no products, to tell the public tree apart from the
                // management one.
                int kBos = Ekle(con, "frMenuKategori", new { FirmaId = f, Sira = 3 });
                Ekle(con, "frMenuKategori", new { FirmaId = f, Aktif = false });
                int u1 = Ekle(con, "frMenuUrun", new { FirmaId = f, KategoriId = k1, Sira = 1, Fiyat = 80m });
                int u2 = Ekle(con, "frMenuUrun", new { FirmaId = f, KategoriId = k2, Sira = 1 });
                Ekle(con, "frMenuUrun", new { FirmaId = f, KategoriId = k2, Aktif = false });
                // o2 gets the lower Id but Sira 2, so the option order below can only come from
                // Sira.
                int o2 = Ekle(con, "frMenuOpsiyon", new { FirmaId = f, UrunId = u1, Sira = 2 });
                int o1 = Ekle(con, "frMenuOpsiyon", new { FirmaId = f, UrunId = u1, Sira = 1, AdTr = "Ekmek" });
                Ekle(con, "frMenuOpsiyon", new { FirmaId = f, UrunId = u1, Aktif = false });

                // Public tree: active rows by Sira, categories without products left out.
                var menu = Liste.MenuKategori(con, f, true);
                // In the public tree kBos drops out for having no products, and the inactive
                // category never shows.
                Assert.Equal(new[] { k1, k2 }, menu.Select(k => k.Id));
                Assert.Equal(new[] { u1 }, menu[0].Urunler.Select(u => u.Id));
                Assert.Equal(new[] { o1, o2 }, menu[0].Urunler[0].Opsiyonlar.Select(o => o.Id));
                // The only active product of k2 has no options, and its option list is empty
                // rather than null.
                Assert.Empty(menu[1].Urunler.Single().Opsiyonlar);
                // With false the empty category stays in the tree, after the others by its Sira 3.
                Assert.Equal(new[] { k1, k2, kBos }, Liste.MenuKategori(con, f, false).Select(k => k.Id));
                var yonetim = Liste.MenuKategoriForYonetim(con, f, true);
                Assert.Equal(new[] { k1, k2, kBos }, yonetim.Select(k => k.Id));
                Assert.Empty(yonetim[2].Urunler);
                // Sorted here because only the members are checked; the inactive product of k2 is
                // left out.
                Assert.Equal(new[] { u1, u2 }, Liste.MenuUrun(con, f).Select(u => u.Id).OrderBy(i => i));
                Assert.Equal(2, Liste.MenuOpsiyon(con, f, u1).Count);

                // Events: only active future ones, with Turkish names; management sees all, newest first.
                int e1 = Ekle(con, "frMenuEtkinlik", new { FirmaId = f, Tarih = new DateTime(2030, 3, 15, 20, 0, 0), Baslik = "Konser" });
                // e2 was yesterday, so it is past and drops out of the public list.
                int e2 = Ekle(con, "frMenuEtkinlik", new { FirmaId = f, Tarih = DateTime.Now.AddDays(-1) });
                int e3 = Ekle(con, "frMenuEtkinlik", new { FirmaId = f, Tarih = new DateTime(2029, 1, 1), Aktif = false });
                var etk = Liste.MenuEtkinlik(con, f).Single();
                Assert.Equal((e1, "Mart", "Cuma"), (etk.Id, etk.AyAdi, etk.GunAdi));
                // Management lists every event, including the inactive e3 and the past e2, with
                // the latest Tarih first: 2030, then 2029, then yesterday.
                Assert.Equal(new[] { e1, e3, e2 }, Liste.MenuEtkinlikYonetim(con, f).Select(e => e.Id));

                int s1 = Ekle(con, "frMenuStory", new { FirmaId = f });
                Ekle(con, "frMenuStory", new { FirmaId = f, Aktif = false });
                Assert.Equal(new[] { s1 }, Liste.MenuStory(con, f).Select(s => s.Id));
                int p1 = Ekle(con, "frMenuPuan", new { FirmaId = f, Puan = 5, Tarih = DateTime.Now.AddDays(-2) });
                int p2 = Ekle(con, "frMenuPuan", new { FirmaId = f, Puan = 3, Yorum = "İdare", Tarih = DateTime.Now });
                // Ratings come newest first: p2 (now) before p1 (two days ago).
                Assert.Equal(new[] { (p2, 3), (p1, 5) }, Liste.MenuPuan(con, f).Select(p => (p.Id, p.Puan)));

                // Bilgi's single-record reads; the firm logs in with its Link.
                Assert.Equal(("Çorba", 80m, "Ekmek", "Konser"), (Bilgi.MenuKategori(con, k1).AdTr, Bilgi.MenuUrun(con, u1).Fiyat, Bilgi.MenuOpsiyon(con, o1).AdTr, Bilgi.MenuEtkinlik(con, e1).Baslik));
                // The padded link and password still match, so the login lookup trims both values.
                Assert.Equal((link, f, f), (Bilgi.MenuFirma(con, f).Link, Bilgi.MenuFirmaByLink(con, link).Id, Bilgi.MenuFirmaByLogin(con, " " + link, "p1 ").Id));
                Assert.Null(Bilgi.MenuFirmaByLogin(con, link, "p2"));
            }
        }

        [Fact]
        public void BayiPaneli_FirmalarGirisPuanAbonelik()
        {
            using (var con = Ac(new dbHelper().conMenu()))
            {
                // pasifBayi is an inactive dealer, used to check that MenuBayi leaves it out.
                int bayi = 0, pasifBayi = Ekle(con, "frMenuBayi", new { Aktif = false });
                while (bayi <= 5) bayi = Ekle(con, "frMenuBayi", new { Ad = "Bayi" }); // 2-5 have links of their own, 3 sees all
                string link = "a" + Yeni();
                int fa = Ekle(con, "frMenuFirma", new { Ad = "A", Link = link, BayiId = bayi });
                int fb = Ekle(con, "frMenuFirma", new { Ad = "B", BayiId = bayi, Aktif = false });
                // Two visits now and one on the last day of the previous month (the 1st minus a
                // day): total 3, today 2, this month 2.
                foreach (var t in new[] { DateTime.Now, DateTime.Now, new DateTime(Bugun.Year, Bugun.Month, 1).AddDays(-1) })
                    Ekle(con, "frMenuGirisLog", new { FirmaId = fa, Tarih = t });
                Ekle(con, "frMenuUrun", new { FirmaId = fa, Resim = "" });
                // Rus counts 1: the product with an empty Resim is not counted as having an image.
                Ekle(con, "frMenuUrun", new { FirmaId = fa, Resim = "x.jpg" });
                int p1 = Ekle(con, "frMenuPuan", new { FirmaId = fa, Puan = 4, Tarih = DateTime.Now.AddHours(-1) });
                // Ratings of 4 and 5 give an average OrtPuan of 4.5.
                int p2 = Ekle(con, "frMenuPuan", new { FirmaId = fa, Puan = 5, Tarih = DateTime.Now });

                // Single also shows that the inactive firm fb is not listed for its own dealer.
                var a = Liste.MenuFirma(con, bayi).Single();
                Assert.Equal((fa, 3, 2, 2, 1, 4.5m), (a.Id, a.GirisSayi, a.GirisSayiGun, a.GirisSayiAy, a.Rus, a.OrtPuan));
                Assert.Equal("https://menu.vendor-one.example/" + link, a.GorLink);
                // Dealer 3 sees every active firm of every dealer, with the visit count only.
                var hepsi = Liste.MenuFirma(con, 3);
                // Dealer 3 gets the visit count (3) but an OrtPuan of 0, so the average is not
                // worked out in that view.
                Assert.Equal((3, 0m), hepsi.Where(x => x.Id == fa).Select(x => (x.GirisSayi, x.OrtPuan)).Single());
                Assert.DoesNotContain(hepsi, x => x.Id == fb);

                var bayiler = Liste.MenuBayi(con).Select(b => b.Id).ToList();
                Assert.Contains(bayi, bayiler);
                Assert.DoesNotContain(pasifBayi, bayiler);
                Assert.Equal(bayi, Bilgi.MenuBayi(con, bayi).Id);
                // Ratings across all of the dealer's firms, newest first, each with its firm's
                // name.
                Assert.Equal(new[] { (p2, "A"), (p1, "A") }, Liste.MenuPuanTumu(con, bayi).Select(p => (p.Id, p.FirmaAd)));

                // Subscription history: newest first, the CRM user's name or "".
                string kAdi = "crm" + Yeni();
                int kul = Ekle(con, "frMenuKullanici", new { KullaniciAdi = kAdi, Parola = "s1", BayiId = bayi });
                Ekle(con, "frMenuAbonelik", new { FirmaId = fa, IslemTarihi = Bugun.AddDays(-30), EkGun = 365, CrmKullaniciId = kul });
                Ekle(con, "frMenuAbonelik", new { FirmaId = fa, IslemTarihi = Bugun, EkGun = 30 });
                // The newer row (today, 30 days) comes first. It has no CRM user, so its
                // KullaniciAdi is "" rather than null.
                Assert.Equal(new[] { (30, ""), (365, kAdi) }, Liste.FirmaHareket(con, fa).Select(h => (h.EkGun, h.KullaniciAdi)));
                // The CRM login also trims both values: the padded name and password still find
                // kul.
                Assert.Equal((kul, kAdi), (Bilgi.MenuKullaniciByLogin(con, kAdi + " ", " s1").Id, Bilgi.MenuKullanici(con, kul).KullaniciAdi));
                // A wrong password gives null.
                Assert.Null(Bilgi.MenuKullaniciByLogin(con, kAdi, "s2"));
            }
        }

        [Fact]
        public void MenuGiris_AralikGunlukVeSaatlik()
        {
            using (var con = Ac(new dbHelper().conMenu()))
            {
                int bayi = Ekle(con, "frMenuBayi", new { Ad = "Bayi" });
                int f1 = Ekle(con, "frMenuFirma", new { Ad = "Bir", BayiId = bayi }), f2 = Ekle(con, "frMenuFirma", new { Ad = "İki", BayiId = bayi });
                // Five visits over four days. The window below runs from the 5th at 15:00 to the
                // 7th at 08:00.
                foreach (var t in new[] { "2025-01-04 10:00", "2025-01-05 10:15", "2025-01-05 11:00", "2025-01-07 23:30", "2025-01-08 00:00" })
                    Ekle(con, "frMenuGirisLog", new { FirmaId = f1, Tarih = DateTime.Parse(t, CultureInfo.InvariantCulture) });
                DateTime bas = new DateTime(2025, 1, 5, 15, 0, 0), bit = new DateTime(2025, 1, 7, 8, 0, 0);

                // f1 counts 3: the 10:15 and 11:00 visits on the 5th and 23:30 on the 7th, though
                // they lie outside the clock times, so only the dates of bas and bit bound the
                // range. f2 has no visits and still shows with 0.
                Assert.Equal(new[] { (f1, 3), (f2, 0) }, Liste.MenuGirisRapor(con, bayi, bas, bit).Select(x => (x.Id, x.GirisSayi)));
                // One row per day with visits; the date is in Tarih and the count in Id. The 6th
                // has none and is left out.
                Assert.Equal(new[] { (new DateTime(2025, 1, 5), 2), (new DateTime(2025, 1, 7), 1) }, Liste.MenuGirisGunluk(con, f1, bas, bit).Select(x => (x.Tarih, x.Id)));
                // Takes no range, so all five visits count: hour 0 gets 1, hour 10 gets 2 (the 4th
                // and the 5th), and hours 11 and 23 get 1 each. The hour is returned in Id and the
                // count in FirmaId.
                Assert.Equal(new[] { (0, 1), (10, 2), (11, 1), (23, 1) }, Liste.MenuGirisYogunluk(con, f1).Select(x => (x.Id, x.FirmaId)));
            }
        }

        [Fact]
        public void ApiFirmaLisansGorevVeMobilToken()
        {
            using (var con = Ac(new dbHelper().conMobil()))
            {
                string data = "DB_" + Yeni(), mail = data + "@x.example";
                // SonGuncelleme 185 minutes ago gives "3 saat önce", so the 5 leftover minutes are
                // dropped. LicBitis ten days ahead gives "10 gün".
                int f1 = Ekle(con, "frApiFirma", new { FirmaAdi = "Kuru Fasulye", SqlData = data, SqlParola = "p", Gsm = "5320000000", Email = mail, Parola = "gizli", SonGuncelleme = DateTime.Now.AddMinutes(-185), LicBitis = Bugun.AddDays(10) });
                int f2 = Ekle(con, "frApiFirma", new { FirmaAdi = "Bakü", SqlParola = "x-belrivex-1", SonGuncelleme = DateTime.Now, LicBitis = new DateTime(2023, 5, 1) });
                var hepsi = Liste.ApiFirma(con, false);
                var a = hepsi.Single(x => x.Id == f1);
                // FirmaAdi comes back in capitals, and the licence date is written dd.MM.yyyy.
                Assert.Equal(("KURU FASULYE", "3 saat önce", Bugun.AddDays(10).ToString("dd.MM.yyyy"), "10 gün"), (a.FirmaAdi, a.strSonGuncellemeFark, a.strLicBitis, a.strLicBitisFark));
                // f2's licence ran out years ago, and both licence texts are empty for it.
                Assert.Equal(("", ""), hepsi.Where(x => x.Id == f2).Select(x => (x.strLicBitis, x.strLicBitisFark)).Single());
                // Ids above f1 limit the check to this test's rows: with the flag set, f2 is
                // listed and f1 is not.
                Assert.Equal(new[] { f2 }, Liste.ApiFirma(con, true).Select(x => x.Id).Where(i => i >= f1));

                int grup = Sayi();
                Ekle(con, "frApiFirmaGrup", new { GrupNo = grup, ApiFirmaId = f1 });
                Ekle(con, "frApiFirmaGrup", new { GrupNo = grup, ApiFirmaId = f2 });
                // Both firms share a GrupNo; asked for f2, the group lists f2 first with IsCurrent
                // set, then f1.
                Assert.Equal(new[] { (f2, true), (f1, false) }, Liste.ApiFirmaGrup(con, f2).Select(x => (x.Id, x.IsCurrent)));

                // Bilgi: by database name, by Id, and the login by Gsm, else by Email.
                Assert.Equal((f1, f1, f1), (Bilgi.ApiFirma(con, data).Id, Bilgi.ApiFirma(con, f1).Id, Bilgi.ApiFirma(con, mail, "gizli").Id));
                // The same login works with the Gsm, and that read also fills the relative update
                // time.
                Assert.Equal("3 saat önce", Bilgi.ApiFirma(con, "5320000000", "gizli").strSonGuncellemeFark);
                Assert.Null(Bilgi.ApiFirma(con, "5320000000", "yanlis"));

                // Licences: numbered from the oldest, and found through the licence user's password.
                string parola = "";
                int kul = 0;
                // parola is reassigned inside the insert, so after the loop it belongs to the last
                // user added, the one whose Id passed 3.
                while (kul <= 3) // licence user 3's licences are the belrivex ones
                    kul = Ekle(con, "frLisansKullanici", new { Kullanici = "u" + (parola = "lic" + Yeni()), Parola = parola });
                int l1 = Ekle(con, "frLisans", new { KullaniciId = kul, Tarih = new DateTime(2025, 2, 1), SKT = new DateTime(2026, 2, 1) });
                int l2 = Ekle(con, "frLisans", new { KullaniciId = kul, Tarih = new DateTime(2025, 3, 1), SKT = new DateTime(2026, 3, 1) });
                // l3 belongs to licence user 3 and is dated today.
                int l3 = Ekle(con, "frLisans", new { KullaniciId = 3, Tarih = Bugun, SKT = Bugun });
                var tum = Liste.enderposLisanslar(con);
                var y2 = tum.Single(x => x.Id == l2);
                // SiraNo counts from the oldest licence, so l2 is one more than l1; both dates are
                // written dd.MM.yyyy.
                Assert.Equal((tum.Single(x => x.Id == l1).SiraNo + 1, "01.03.2025", "01.03.2026"), (y2.SiraNo, y2.strTarih, y2.strSkt));
                // belrivexLisanslar lists licence user 3's licences, and among this test's rows
                // that is l3 only.
                Assert.Equal(new[] { l3 }, Liste.belrivexLisanslar(con).Select(x => x.Id).Where(i => i >= l1));
                // Lisanslar finds a user's licences through the password alone; an unknown
                // password gives an empty list.
                Assert.Equal(new[] { l1, l2 }, Liste.Lisanslar(con, parola).Select(x => x.Id).OrderBy(i => i));
                Assert.Empty(Liste.Lisanslar(con, parola + "x"));
                // The full list comes back in the reverse of the order the rows were inserted
                // here.
                Assert.Equal(new[] { l3, l2, l1 }, Liste.Lisans(con).Select(x => x.Id).Where(i => i >= l1));
                Assert.Equal((kul, l2), (Bilgi.LisansKullanici(con, "u" + parola, parola).Id, Bilgi.Lisans(con, l2).Id));

                // Remote tasks of a firm: newest first with labels; the pending ones of a client database.
                int g1 = Ekle(con, "frGorev", new { FirmaId = f1, Tip = "LicKapat", Yapildi = true, Tarih = Bugun, YapilisTarihi = DateTime.Now.AddMinutes(-10.1), DataAdi = data });
                int g2 = Ekle(con, "frGorev", new { FirmaId = f1, Tip = "Uyari", Tarih = Bugun, DataAdi = data });
                // Newest first; the task not yet done has an empty time text, and Uyari becomes
                // Uyarı.
                Assert.Equal(new[] { (g2, "Uyarı", ""), (g1, "Lisans Kapat", "10 dakika önce") }, Liste.enderposGorev(con, f1).Select(x => (x.Id, x.strTip, x.strYapilisTarihiFark)));
                // belrivexGorev labels the same LicKapat task differently from enderposGorev.
                Assert.Equal("Lisans Bağla", Liste.belrivexGorev(con, f1).Single(x => x.Id == g1).strTip);
                // Only the pending task g2 of the client database is returned; g1 is marked done.
                Assert.Equal(new[] { g2 }, Liste.Gorev(con, data).Select(x => x.Id));

                string token = "tok" + Yeni();
                int t = Ekle(con, "MobilToken", new { Token = token, FirmaId = f1 });
                Assert.Contains(Liste.MobilToken(con), x => x.Id == t);
                Assert.Equal(f1, Bilgi.MobilTokenByToken(con, token).FirmaId);
            }
        }

        [Fact]
        public void Bilgi_CihazKayitlariVeTesisGirisi()
        {
            using (var con = Ac(new dbHelper().conMobil()))
            {
                string k = Yeni();
                // The same fresh key goes into a different column in each table, and each Bilgi
                // read below finds its row through it.
                int lic = Ekle(con, "frLic", new { Md5 = k }), tria = Ekle(con, "frTriaKasa", new { CDS = k }), don = Ekle(con, "frLisansDonanim", new { LisansId = lic });
                int yk = Ekle(con, "frYazarkasa", new { SqlData = k, SN = "SN" + k }), tic = Ekle(con, "frTicari1", new { SqlData = k });
                Assert.Equal((lic, tria, don), (Bilgi.Lic(con, k).Id, Bilgi.TriaLic(con, k).Id, Bilgi.LisansDonanim(con, lic).Id));
                // The cash register is found both by its SqlData and by its SN.
                Assert.Equal((yk, yk, tic), (Bilgi.Yazarkasa(con, k).Id, Bilgi.YazarkasaBySN(con, "SN" + k).Id, Bilgi.Ticari1(con, k).Id));

                // Facility dashboard: the facility user first, else personnel on the linked account.
                int ku = Ekle(con, "Kullanici", new { KullaniciAdi = "t" + k, Sifre = "1", AdSoyad = "Tesis" });
                Ekle(con, "KullaniciIliskiliVeritabani", new { KullaniciID = ku, Dashboard = true });
                Ekle(con, "KullaniciIliskiliVeritabani", new { KullaniciID = ku, Dashboard = false });
                Ekle(con, "FmPersonel", new { KullaniciAdi = "p" + k, Parola = "2", KullaniciId = ku, PersonelAdi = "Veli" });
                // The facility user is matched first. ProjeSayisi is 1 although there are two
                // linked databases, so only the one with Dashboard set is counted.
                var tesis = Bilgi.SpsKullanici(con, "t" + k, "1");
                Assert.Equal((ku, 1, "Tesis", true), (tesis.Id, tesis.ProjeSayisi, tesis.Tipi, tesis.Raporlar));
                // With a leading space the personnel login still matches. It returns the linked
                // Kullanici's Id, but the personnel name, and Raporlar is false.
                var per = Bilgi.SpsKullanici(con, " p" + k, "2");
                Assert.Equal((ku, "Veli", "Personel", false), (per.Id, per.AdSoyad, per.Tipi, per.Raporlar));
                // The personnel name with the facility user's password matches neither table, so
                // the result is null.
                Assert.Null(Bilgi.SpsKullanici(con, "p" + k, "1"));
            }
        }

        [Fact]
        public void MobilVeriler_MenuUrunCariKasaVarlik()
        {
            using (var con = Pos())
            {
                string tip = "T" + Yeni();
                int m2 = Ekle(con, "MobilMenu", new { ProgramTipi = tip, SiraNo = 2 }), m1 = Ekle(con, "MobilMenu", new { ProgramTipi = tip, SiraNo = 1 });
                Ekle(con, "MobilMenu", new { ProgramTipi = tip, Aktif = false });
                // Ordered by SiraNo, not by Id, and the inactive row is left out.
                Assert.Equal(new[] { m1, m2 }, Liste.MobilMenu(con, tip).Select(x => x.Id));

                int sube = Sube(con);
                // Set before the mobile reads below, which take no branch argument.
                Ayar.SubeId = sube;
                int kat = Ekle(con, "frKategori", new { Kategori = "Mezeler" });
                int urun = Ekle(con, "frUrun", new { UrunAdi = "Humus", TezgahFiyat = 90m, KategoriId = kat });
                int fat = Ekle(con, "frFatura", new { SubeId = sube, Tip = 1, Tarih = DateTime.Now.AddDays(-1) });
                Ekle(con, "frFaturaDetay", new { FaturaId = fat, UrunId = urun, Miktar = 10m });
                Ekle(con, "frFis", new { FisNo = 1, UrunId = urun, Miktar = 3m, SubeId = sube, Tarih = DateTime.Now.AddMinutes(-5) });
                var z = Liste.UrunlerMobil(con).Single(x => x.UrunId == urun);
                // Stock 7 is the 10 received on the purchase invoice less the 3 sold on the
                // receipt.
                Assert.Equal(("Humus", 90m, "Mezeler", 7m), (z.UrunAdi, z.Fiyat, z.Kategori, z.Stok));

                string bankaAdi = "Banka " + Yeni();
                // A Tip 5 frCari row is listed by CariMobil with Tip "Banka" and its balance from
                // frListCari.
                int banka = Ekle(con, "frCari", new { Ad = bankaAdi, Tip = 5 });
                Ekle(con, "frListCari", new { CariId = banka, SubeId = sube, Bakiye = 300m, BorcBakiye = 300m });
                Assert.Equal(("Banka", 300m, sube), Liste.CariMobil(con).Where(x => x.CariId == banka).Select(x => (x.Tip, x.Bakiye, x.SubeId)).Single());

                // Till: the day's movements in time order with icon/colour; assets: banks plus the cash row.
                Ekle(con, "frOdeme", new { FisNo = 1, Tutar = 50m, OdemeTipiId = banka, SubeId = sube, Tarih = Bugun.AddHours(10) });
                Ekle(con, "frOdeme", new { FisNo = 2, Tutar = 100m, SubeId = sube, Tarih = Bugun.AddHours(9.5) });
                var kasa = Liste.KasaMobil(con, sube, 77, Bugun);
                // Sira numbers the rows 1, 2 in time order. The cash payment has no OdemeTipiId
                // and gets the arrow icon; the bank payment gets bankagelir. FirmaId repeats the
                // 77 passed in.
                Assert.Equal(new[] { (1, "09:30-", 100m, "arrow-circle-right", "green", 77), (2, "10:00-", 50m, "bankagelir", "green", 77) },
                    kasa.Select(x => (x.Sira, x.Saat, x.Tutar, x.icon, x.renk, x.FirmaId)));
                var varlik = Liste.VarliklarMobil(con, sube, 77);
                // The cash row comes first with Sira 0; its balance of 100 is only the cash
                // payment, and the 50 paid through the bank is not in it.
                Assert.Equal((0, 100m, "coins"), varlik.Where(x => x.Ad == "NAKİT KASA").Select(x => (x.Sira, x.Bakiye, x.icon)).Single());
                // The bank row shows the 300 balance from frListCari, not the 50 taken today.
                Assert.Equal((300m, "university"), varlik.Where(x => x.Ad == bankaAdi).Select(x => (x.Bakiye, x.icon)).Single());

                int zm = Ekle(con, "frZMobil", new { FirmaId = 77, Toplam = 1500m });
                // TestQuavorio reads frZMobil rows back with their totals.
                Assert.Equal(1500m, Liste.TestQuavorio(con).Single(x => x.Id == zm).Toplam);
            }
        }

        [Fact]
        public void Ceviriler_SeciliDilYoksaVarsayilan()
        {
            using (var con = Pos())
            {
                int q = Ekle(con, "frQuavorioPosDil", new { tr = "Masa", az = "", en = "Table" });
                int b = Ekle(con, "frBelrivexDil", new { az = "Stol", tr = "Masa" });
                int e = Ekle(con, "frEpDil", new { tr = "Hesap", de = "Rechnung" });
                // az is empty, so the QuavorioPos text falls back to tr; en has a value and is
                // used as it is.
                Assert.Equal(("Masa", "Table"), (Liste.QuavorioPosDil(con, "az").Single(x => x.Id == q).snc, Liste.QuavorioPosDil(con, "en").Single(x => x.Id == q).snc));
                // BelrivexDil has no en text for this row and falls back to az ("Stol"), not tr;
                // asked for tr it gives "Masa".
                Assert.Equal(("Stol", "Masa"), (Liste.BelrivexDil(con, "en").Single(x => x.Id == b).snc, Liste.BelrivexDil(con, "tr").Single(x => x.Id == b).snc));
                // The overloads without a language return whole rows with every language column.
                Assert.Equal(("Rechnung", "Stol", "Table"), (Liste.EpDil(con).Single(x => x.Id == e).de, Liste.BelrivexDil(con).Single(x => x.Id == b).az, Liste.QuavorioPosDil(con).Single(x => x.Id == q).en));
            }
        }

        [Fact]
        public void Pos_FisOdemeSilinenQRMasaOpsiyonFiyatSaatVeTekKayitlar()
        {
            using (var con = Pos())
            {
                int sube = Sube(con);
                int birim = Ekle(con, "frBirim", new { Birim = "Porsiyon" });
                int kat = Ekle(con, "frKategori", new { Kategori = "Pide" });
                int alt = Ekle(con, "frAltKategori", new { KategoriId = kat, AltKategori = "Kıymalı" });
                string kod = Yeni();
                int urun = Ekle(con, "frUrun", new { UrunAdi = "Lahmacun", UrunKodu = kod, BirimId = birim, KategoriId = kat, AltKategoriId = alt });
                // VT.YeniFis hands out a receipt number, which the rows below share.
                int fisNo = VT.YeniFis(con);
                int s1 = Ekle(con, "frFis", new { FisNo = fisNo, UrunId = urun, SubeId = sube }), s2 = Ekle(con, "frFis", new { FisNo = fisNo, UrunId = urun, SubeId = sube });
                Ekle(con, "frFis", new { FisNo = fisNo, UrunId = urun, SubeId = Sube(con) });
                // The line on another branch with the same number is left out; the other two come
                // back in Id order.
                Assert.Equal(new[] { s1, s2 }, Liste.FisDetayByFisNo(con, fisNo, sube).Select(x => x.Id));

                int kart = Ekle(con, "frCari", new { Ad = "Kart", Tip = 5 }), musteri = Ekle(con, "frCari", new { Ad = "Ali Veli", Tip = 2 });
                int o1 = Ekle(con, "frOdeme", new { FisNo = fisNo, Tutar = 100m, OdemeTipiId = kart, CariId = musteri, SubeId = sube, Tarih = Bugun.AddHours(1) });
                int o2 = Ekle(con, "frOdeme", new { FisNo = fisNo, Tutar = 80m, SubeId = sube, Tarih = Bugun.AddHours(23) });
                Ekle(con, "frOdeme", new { FisNo = fisNo, Tutar = 1m, SubeId = sube, Tarih = Bugun.AddDays(-1) });
                // From now to now still covers the whole of today: the payment at 23:00 is in, and
                // yesterday's is out.
                var od = Liste.Odemeler(con, DateTime.Now, DateTime.Now).Where(x => x.SubeId == sube).OrderBy(x => x.Id).ToList();
                // With no OdemeTipiId the type reads "Nakit", else the payment-type account's
                // name. With no customer CariAdi is "". FisSatirSayisi counts only this branch's
                // two lines.
                Assert.Equal(new[] { (o1, "Ali Veli", "Kart", 2), (o2, "", "Nakit", 2) }, od.Select(x => (x.Id, x.CariAdi, x.OdemeTipi, x.FisSatirSayisi)));
                Assert.StartsWith("Şube ", od[0].SubeAdi);

                int silinen = Ekle(con, "frFisTemps", new { FisNo = fisNo, SilinmeTarihi = DateTime.Now.AddMinutes(-30) });
                Ekle(con, "frFisTemps", new { FisNo = fisNo, SilinmeTarihi = DateTime.Now.AddHours(-3) });
                // Deleted 30 minutes ago is inside the last hour; three hours ago is not.
                Assert.Equal(new[] { silinen }, Liste.SilinenFis(con, DateTime.Now.AddHours(-1), DateTime.Now).Select(x => x.Id).Where(i => i >= silinen));

                int salon = Ekle(con, "frSalon", new { Salon = "Teras", Tip = 1, SubeId = sube });
                int masa = Ekle(con, "frMasa", new { Masa = "T1", SalonId = salon, SubeId = sube });
                Assert.Equal(new[] { masa }, Liste.MasaByName(con, salon, "T1").Select(x => x.Id));
                int q1 = Ekle(con, "frQrSiparis", new { MasaId = masa, UrunId = urun, Miktar = 2, Aciklama = "acısız" });
                Ekle(con, "frQrSiparis", new { MasaId = masa, UrunId = urun, Onaylandi = true });
                Ekle(con, "frQrSiparis", new { MasaId = masa, UrunId = urun, Vazgecildi = true });
                // Only pending QR orders are listed, neither approved nor cancelled. The note is
                // added to the product name in parentheses, and the unit name comes from frBirim.
                Assert.Equal(new[] { (q1, "Lahmacun (acısız)", "Porsiyon", 2) }, Liste.QRSiparis(con, masa).Select(x => (x.Id, x.UrunAdi, x.Birim, x.Miktar)));

                int op = Ekle(con, "frOpsiyon", new { UrunId = urun, OpsiyonAdi = "Limonlu" });
                Assert.Equal(new[] { op }, Liste.Opsiyon(con, urun).Select(x => x.Id));
                int sf = Ekle(con, "frSubeFiyat", new { UrunId = urun, SubeId = sube, MasaFiyat = 70m });
                var fiyat = Liste.SubeFiyat(con).Single(x => x.Id == sf);
                // The branch price row comes with the product's name, code, category and
                // subcategory joined in.
                Assert.Equal(("Lahmacun", kod, "Pide", "Kıymalı", 70m), (fiyat.UrunAdi, fiyat.UrunKodu, fiyat.Kategori, fiyat.AltKategori, fiyat.MasaFiyat));
                int gs = Ekle(con, "frGonderimSaat", new { GonderimSaat = "12:00-13:00", SubeId = sube });
                Ekle(con, "frGonderimSaat", new { SubeId = sube, Aktif = false });
                // The inactive delivery slot is left out.
                Assert.Equal(new[] { gs }, Liste.GonderimSaat(con, sube).Select(x => x.Id));

                // Bilgi's single-record reads of the same rows.
                var m = Bilgi.Masa(con, masa);
                // The table read also fills the nested Salon.
                Assert.Equal(("T1", "Teras"), (m.Masa, m.Salon.Salon));
                Assert.Equal(("Lahmacun", "Pide", "Limonlu"), (Bilgi.Urun(con, urun).UrunAdi, Bilgi.Kategori(con, kat).Kategori, Bilgi.Opsiyon(con, op).OpsiyonAdi));
                Assert.Equal((sf, "Ali Veli", "12:00-13:00"), (Bilgi.SubeFiyat(con, urun, sube).Id, Bilgi.Cari(con, musteri).Ad, Bilgi.GonderimSaat(con, gs).GonderimSaat));
                Ekle(con, "frPaketFis", new { FisNo = fisNo, SubeId = sube, GonderimSaatId = gs });
                // The package receipt read fills the nested delivery slot through GonderimSaatId.
                Assert.Equal("12:00-13:00", Bilgi.PaketFis(con, sube, fisNo).GonderimSaat.GonderimSaat);
                int kl = Ekle(con, "frSubeKodsuzList", new { UrunId = urun, SubeId = sube, Tip = "Getir" });
                Assert.Equal(kl, Bilgi.SubeKodsuz(con, urun, sube, "Getir").Id);
                Ekle(con, "frYeniIskonto", new { FisNo = fisNo, SubeId = sube });
                int isk = Ekle(con, "frYeniIskonto", new { FisNo = fisNo, SubeId = sube, Tutar = 15m });
                // The receipt has two discount rows, and the one inserted last is returned.
                Assert.Equal(isk, Bilgi.YeniIskontoByFisNo(con, fisNo, sube).Id);
                string sira = "S" + Yeni();
                int fat = Ekle(con, "frFatura", new { SubeId = sube, SiraNo = sira }), cek = Sayi(), co = Ekle(con, "frCekOdeme", new { CekId = cek });
                int tepsi = Ekle(con, "frTepsi", new { Ad = "Tepsi" }), yaz = Ekle(con, "frYazici", new { Ad = "Mutfak" });
                Assert.Equal((fat, fat, co, tepsi, yaz), (Bilgi.Fatura(con, fat).Id, Bilgi.FaturaBySiraNo(con, sira).Id, Bilgi.CekOdemeByCekId(con, cek).Id, Bilgi.Tepsi(con, tepsi).Id, Bilgi.Yazici(con, yaz).Id));
                // BaglantiTest returns 1 on a working connection.
                Assert.Equal(1, Bilgi.BaglantiTest(con));
            }
        }

        [Fact]
        public void Bilgi_MasaSuresiKuverVeBekoGeriDonus()
        {
            using (var con = Pos())
            {
                // FisSureSalon reads branch 1's open lines on active tables of a table hall.
                int salon = Ekle(con, "frSalon", new { Salon = "Süre", Tip = 1, SubeId = 1 });
                int masa = Ekle(con, "frMasa", new { Masa = "Z1", SalonId = salon, SubeId = 1 });
                int fisNo = VT.YeniFis(con);
                // The single line that counts: DepoId 1 and no KasiyerId.
                int acik = Ekle(con, "frFis", new { FisNo = fisNo, MasaId = masa, DepoId = 1, SubeId = 1 });
                // DepoId 0 keeps this line out of the hall read.
                Ekle(con, "frFis", new { FisNo = fisNo, MasaId = masa, DepoId = 0, SubeId = 1 });
                // A line with a KasiyerId is left out of the hall read too.
                Ekle(con, "frFis", new { FisNo = fisNo, MasaId = masa, DepoId = 1, SubeId = 1, KasiyerId = 2 });
                Assert.Equal(new[] { acik }, Bilgi.FisSureSalon(con, salon).Select(x => x.Id));
                // FisSure reads by receipt number and counts two of the three lines.
                Assert.Equal(2, Bilgi.FisSure(con, fisNo).Count);

                Ekle(con, "frUrun", new { UrunAdi = "KUVER", TezgahFiyat = 10m });
                var kuver = Bilgi.KuverUrun(con);
                // The check accepts any KUVER product that is active and priced above zero, since
                // earlier runs may have left one.
                Assert.True(kuver.UrunAdi == "KUVER" && kuver.Aktif && kuver.TezgahFiyat > 0);

                string terminal = "T" + Yeni();
                int b1 = Ekle(con, "frBekoCallBack", new { TerminalId = terminal, BasketId = "S1", Status = 0, Message = "OK" });
                Ekle(con, "frBekoCallBack", new { TerminalId = terminal, BasketId = "S2", Status = 1, Message = "OK" });
                // Looked up by basket and terminal together.
                Assert.Equal(b1, Bilgi.BekoCallBack(con, "S1", terminal).Id);
                // Only the callback with Status 0 is listed for the terminal.
                Assert.Equal(new[] { b1 }, Bilgi.BekoCallBackSepet(con, terminal).Select(x => x.Id));
            }
        }

        [Fact]
        public void Entegrasyonlar_ArayanPavoTyzBktsReferansLog()
        {
            using (var con = Pos())
            {
                int firma = Sayi();
                int a1 = Ekle(con, "frAndroidCallerLog", new { FirmaId = firma });
                Ekle(con, "frAndroidCallerLog", new { FirmaId = firma, Alindi = true });
                // Only caller logs not yet received are listed.
                Assert.Equal(new[] { a1 }, Liste.AndroidCallerLog(con, firma).Select(x => x.Id));
                int p = Ekle(con, "frPavo", new { Ad = "Pavo" }), pp = Ekle(con, "frPavo", new { Aktif = false });
                // Ids from p up limit the check to this test's rows; the inactive one is left out.
                Assert.Equal(new[] { p }, Liste.Pavo(con).Select(x => x.Id).Where(i => i >= p));
                int r = Ekle(con, "wbReferanslar", new { Ad = "Ref" }), rp = Ekle(con, "wbReferanslar", new { Aktif = false });
                Assert.Equal(new[] { r }, Liste.WebReferanslar(con).Select(x => x.Id).Where(i => i >= r));
                int t = Ekle(con, "frTyz", new { MrkKod = "M1" });
                Assert.Equal("M1", Liste.Tyz(con).Single(x => x.Id == t).MrkKod);

                int b = Ekle(con, "frBktsGelenBildirim", new { GonderenFirma = "Ecza" });
                int d1 = Ekle(con, "frBktsGelenBildirimDetay", new { GelenBildirimId = b }), d2 = Ekle(con, "frBktsGelenBildirimDetay", new { GelenBildirimId = b });
                // Asked for one notification, the read comes back with its detail rows attached.
                Assert.Equal(new[] { d1, d2 }, Liste.BktsGelenBildirim(con, b).Single().Detaylar.Select(x => x.Id).OrderBy(i => i));
                // With 0, every notification is listed.
                Assert.Contains(Liste.BktsGelenBildirim(con, 0), x => x.Id == b);

                // Log rows not yet sent: Gon 0 or NULL.
                int l1 = Ekle(con, "frLog", new { Form = "T" }), l2 = Ekle(con, "frLog", new { Gon = false }), l3 = Ekle(con, "frLog", new { Gon = true });
                var gon = Liste.LogForGon(con).Select(x => x.Id).ToList();
                // Contains checks are used because other unsent log rows may exist.
                Assert.True(gon.Contains(l1) && gon.Contains(l2) && !gon.Contains(l3));
            }
        }

        [Fact]
        public void PaketRaporu_OdenmemisSiparislerUrunToplamlariVeExcel()
        {
            // The culture is set to tr-TR for the texts the report builds, such as the quantities
            // and NAKİT, and is put back in finally.
            CultureInfo eski = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                using (var con = Pos())
                {
                    int sube = Sube(con);
                    Ayar.SubeId = sube;
                    int lah = Ekle(con, "frUrun", new { UrunAdi = "Lahmacun" }), ayran = Ekle(con, "frUrun", new { UrunAdi = "Ayran" });
                    int kurye = Ekle(con, "frMasa", new { Masa = "Kurye 1", SubeId = sube });
                    int cari = Ekle(con, "frCari", new { Ad = "Ayşe", Tip = 2, Gsm1 = "5551112233", Adres = "Çarşı Sk." });
                    DateTime saat = Bugun.AddHours(12);
                    // Four receipt numbers: a package order, a pickup order, a paid order and an
                    // order from two days ago.
                    int[] n = Enumerable.Range(0, 4).Select(_ => VT.YeniFis(con)).ToArray();
                    int fis = n[0], fis1 = n[1];
                    // Writes the package-receipt header with customer, courier table and pickup
                    // flag, and then one receipt line per tuple at a price of 10.
                    void Siparis(int no, bool gelAl, DateTime t, params (int urun, decimal mik, bool iptal)[] satirlar)
                    {
                        Ekle(con, "frPaketFis", new { FisNo = no, SubeId = sube, CariId = cari, PaketciId = kurye, GelAl = gelAl, GonderimTarihi = t });
                        foreach (var s in satirlar)
                            Ekle(con, "frFis", new { FisNo = no, UrunId = s.urun, Miktar = s.mik, SatisFiyat = 10m, Iptal = s.iptal, SubeId = sube });
                    }
                    // The cancelled Ayran line of 5 must not count.
                    Siparis(fis, false, saat, (lah, 2, false), (ayran, 1, false), (ayran, 5, true));
                    Siparis(fis1, true, saat, (lah, 1, false));
                    Siparis(n[2], false, saat, (lah, 4, false));
                    // This payment marks n[2] as paid, so it drops out of the report.
                    Ekle(con, "frOdeme", new { FisNo = n[2], Tutar = 40m, SubeId = sube });
                    // Two days back, outside today-to-tomorrow.
                    Siparis(n[3], false, saat.AddDays(-2), (lah, 9, false));

                    var rapor = Liste.PaketGonderimRaporModel(con, Bugun, Bugun.AddDays(1));
                    // Pickup lines, from fis1 only.
                    Assert.Equal(new[] { ("Lahmacun", 1m) }, rapor.GelAlSatirlar.Select(x => (x.UrunAdi, x.Miktar)));
                    Assert.Equal(new[] { ("Lahmacun", 2m), ("Ayran", 1m) }, rapor.PaketSatirlar.Select(x => (x.UrunAdi, x.Miktar)));
                    // Totals: Lahmacun 2 + 1 = 3 and Ayran 1, written as text.
                    Assert.Equal(new[] { ("Lahmacun", "3"), ("Ayran", "1") }, rapor.Toplamlar.Select(x => (x.UrunAdi, x.MiktarStr)));

                    // Another branch's receipt with the same number adds nothing to the product text.
                    Ekle(con, "frFis", new { FisNo = fis1, UrunId = ayran, Miktar = 3m, SatisFiyat = 10m, SubeId = sube + 1 });
                    var excel = Liste.PaketGonderimExcel(con, Bugun, Bugun.AddDays(1));
                    // Sorted by FisNo because only the two unpaid orders in range matter. Tipi
                    // comes from the GelAl flag.
                    Assert.Equal(new[] { (fis, "PAKET"), (fis1, "GEL-AL") }, excel.Select(x => (x.FisNo, x.Tipi)).OrderBy(x => x.FisNo));
                    var g = excel.Single(x => x.FisNo == fis1);
                    // The courier table's name is the Bolge. Tutar is 1 × 10, and the product text
                    // "1 Lahmacun - " leaves out the other branch's Ayran line.
                    Assert.Equal(("Kurye 1", "Ayşe", "5551112233", "Çarşı Sk.", "NAKİT", 10m, "1 Lahmacun - ", saat.ToString("dd.MM.yyyy")),
                        (g.Bolge, g.Musteri, g.Gsm1, g.Adres, g.OdemeSekli, g.Tutar, g.Urun, g.Tarih));
                }
            }
            finally { Thread.CurrentThread.CurrentCulture = eski; }
        }

        [Fact]
        public void Fatura_KdvVadeFiltreVeEFatura()
        {
            using (var con = Pos())
            {
                int sube = Sube(con);
                Ayar.SubeId = sube;
                int cari = Ekle(con, "frCari", new { Ad = "Toptancı", Tip = 1 });
                int f1 = Ekle(con, "frFatura", new { SubeId = sube, CariId = cari, Tarih = DateTime.Now, EvrakTipi = 3, Tip = 2, VadeTarihi = Bugun.AddDays(10) });
                // 2 × 50 = 100 net, and 20% VAT gives 20, so 120 in all.
                Ekle(con, "frFaturaDetay", new { FaturaId = f1, Miktar = 2m, Fiyat = 50m, KdvOran = 20 });
                // f2 is 40 days old, so only a read that skips the date range can find it.
                int f2 = Ekle(con, "frFatura", new { SubeId = sube, CariId = cari, Tarih = Bugun.AddDays(-40), EvrakTipi = 2, Tip = 1, Elektronik = true, FatNo = "EF1", Tutar = 30m });

                // With true the date range holds and 0, 0 filters nothing, so only f1 is left. The
                // due date ten days ahead gives GunSayisi 10.
                var a = Liste.Fatura(con, Bugun, Bugun, true, 0, 0).Single();
                Assert.Equal((f1, 20m, 120m, 100m, 10), (a.Id, a.Kdv, a.KdvliTutar, a.ToplamTutar, a.GunSayisi));
                Assert.Equal(("Satış", "Fatura", "Toptancı"), (a.GirisCikisTipi, a.EvrakTipiAciklama, a.CariAdi));
                // With false f2 is found despite its age; 2 and 1 match its EvrakTipi and Tip.
                var b = Liste.Fatura(con, Bugun, Bugun, false, 2, 1).Single();
                Assert.Equal((f2, "Alış", "İrsaliye"), (b.Id, b.GirisCikisTipi, b.EvrakTipiAciklama));
                // EvrakTipi 3 with Tip 1 matches neither invoice.
                Assert.Empty(Liste.Fatura(con, Bugun, Bugun, false, 3, 1));

                var ef = Liste.eFatura(con);
                Assert.Equal(("EF1", "Toptancı", 30m), ef.Where(x => x.Id == f2).Select(x => (x.FatNo, x.Cari, x.Tutar)).Single());
                // Only invoices marked Elektronik are listed, so f1 is absent.
                Assert.DoesNotContain(ef, x => x.Id == f1);
            }
        }

        [Fact]
        public void CariEkstre_AcilisBakiyesiBastanOncekiSonBakiye()
        {
            using (var con = Pos())
            {
                int sube = Sube(con), cari = Ekle(con, "frCari", new { Ad = "Müşteri", Tip = 2 });
                DateTime bas = new DateTime(2025, 6, 1), bit = new DateTime(2025, 6, 30);
                Ekle(con, "frCariEkstre", new { CariId = cari, SubeId = sube, Tarih = bas.AddDays(-10), Borc = 100m, Bakiye = 100m });
                Ekle(con, "frCariEkstre", new { CariId = cari, SubeId = sube, Tarih = bas.AddDays(-5), Alacak = 30m, Bakiye = 70m });
                int ic = Ekle(con, "frCariEkstre", new { CariId = cari, SubeId = sube, Tarih = bas.AddDays(1), Borc = 50m, Bakiye = 120m });
                // One day after bit, so it is outside the range.
                Ekle(con, "frCariEkstre", new { CariId = cari, SubeId = sube, Tarih = bit.AddDays(1), Borc = 1m, Bakiye = 121m });

                var e = Liste.CariEkstre(con, cari, sube, bas, bit);
                // The opening row has Id 0, is dated bas, and carries 70, the balance of the
                // latest movement before bas. Then comes the period row; the 100 row and the row
                // after bit are left out.
                Assert.Equal(new[] { (0, 70m, bas), (ic, 120m, bas.AddDays(1)) }, e.Select(x => (x.Id, x.Bakiye, x.Tarih)));
                Assert.Equal("Açılış Bakiyesi 01.06.2025", e[0].Aciklama);
                // Without a range, all four movements.
                Assert.Equal(4, Liste.CariEkstre(con, cari, sube).Count);
                // With nothing earlier the plain statement still opens with a zero row.
                Assert.Equal((0, 0m), Liste.CariEkstre(con, cari, sube, bas.AddDays(-20), bit).Select(x => (x.Id, x.Bakiye)).First());

                int fa = Ekle(con, "frCariFaturaliEkstre", new { CariId = cari, SubeId = sube, Tarih = bas.AddDays(-3), SatisTutari = 200m, Bakiye = 200m });
                int fi = Ekle(con, "frCariFaturaliEkstre", new { CariId = cari, SubeId = sube, Tarih = bas.AddDays(2), Tahsilat = 150m, Bakiye = 50m });
                // The opening row takes 200 from fa, three days before bas, then comes fi.
                Assert.Equal(new[] { (0, 200m), (fi, 50m) }, Liste.CariFaturaliEkstre(con, cari, sube, bas, bit).Select(x => (x.Id, x.Bakiye)));
                // The invoiced statement leaves the opening row out when nothing came before.
                Assert.Equal(new[] { fa, fi }, Liste.CariFaturaliEkstre(con, cari, sube, bas.AddDays(-4), bit).Select(x => x.Id));
                // Without a range, both invoiced rows.
                Assert.Equal(2, Liste.CariFaturaliEkstre(con, cari, sube).Count);

                // A movement dated exactly at bas is a period row; the opening row copies the
                // latest earlier movement, whatever order they were entered in.
                int cari2 = Ekle(con, "frCari", new { Ad = "Müşteri", Tip = 2 });
                Ekle(con, "frCariEkstre", new { CariId = cari2, SubeId = sube, Tarih = bas.AddDays(-1), Borc = 10m, Bakiye = 40m });
                // Inserted after the row from the day before bas, but dated earlier; the opening
                // row must still take 40 and not 30.
                Ekle(con, "frCariEkstre", new { CariId = cari2, SubeId = sube, Tarih = bas.AddDays(-9), Borc = 30m, Bakiye = 30m });
                int tam = Ekle(con, "frCariEkstre", new { CariId = cari2, SubeId = sube, Tarih = bas, Borc = 5m, Bakiye = 45m });
                Assert.Equal(new[] { (0, 40m), (tam, 45m) }, Liste.CariEkstre(con, cari2, sube, bas, bit).Select(x => (x.Id, x.Bakiye)));
                int fTam = Ekle(con, "frCariFaturaliEkstre", new { CariId = cari2, SubeId = sube, Tarih = bas, SatisTutari = 5m, Bakiye = 5m });
                // Only a row dated exactly at bas and nothing earlier: no opening row.
                Assert.Equal(new[] { fTam }, Liste.CariFaturaliEkstre(con, cari2, sube, bas, bit).Select(x => x.Id));
            }
        }

        [Fact]
        public void Personel_MolalarVeKullaniciHareketleri()
        {
            using (var con = Pos())
            {
                int sube = Sube(con);
                int k1 = Ekle(con, "frKullanici", new { Ad = "Garson", SubeId = sube }), k2 = Ekle(con, "frKullanici", new { Ad = "Kasiyer", SubeId = sube });
                DateTime gun = new DateTime(2025, 4, 10, 14, 0, 0);
                // Yesterday's finished break, outside the day read below.
                Ekle(con, "frMola", new { KullaniciId = k1, SubeId = sube, BaslangicTarihi = gun.AddDays(-1), BitisTarihi = gun.AddDays(-1).AddMinutes(15) });
                int bitmis = Ekle(con, "frMola", new { KullaniciId = k1, SubeId = sube, BaslangicTarihi = gun, BitisTarihi = gun.AddMinutes(20) });
                int acik = Ekle(con, "frMola", new { KullaniciId = k1, SubeId = sube, BaslangicTarihi = gun.AddHours(2) });
                // k2's open break starts tomorrow.
                int acik2 = Ekle(con, "frMola", new { KullaniciId = k2, SubeId = sube, BaslangicTarihi = gun.AddDays(1) });

                Assert.Equal(acik, Liste.AktifMola(con, k1).Id);
                // A negative id matches no user, giving null.
                Assert.Null(Liste.AktifMola(con, -k1));
                // Every open break of the branch, whatever its date.
                Assert.Equal(new[] { acik, acik2 }, Liste.AktifMolalar(con, sube).Select(x => x.Id).OrderBy(i => i));
                // The day's breaks, open or finished, with the later start first; yesterday's
                // break and k2's break tomorrow are out.
                Assert.Equal(new[] { acik, bitmis }, Liste.Molalar(con, sube, gun.Date, gun.Date).Select(x => x.Id));

                // Dated a year ahead, so it tops the newest-first list whatever rows other tests
                // left.
                int h = Ekle(con, "frKullaniciLog", new { KullaniciId = k2, SubeId = sube, Islem = "Sil", Tarih = DateTime.Now.AddYears(1) });
                var ilk = Liste.KullaniciHareketleri(con).First();
                Assert.Equal((h, "Kasiyer", "Sil"), (ilk.Id, ilk.Kullanici, ilk.Islem));
                Assert.StartsWith("Şube ", ilk.Sube);
            }
        }

        [Fact]
        public void PinGirisi_AktifGarsonVeyaKasiyerSayisalParolayla()
        {
            using (var con = Pos())
            {
                // Six-digit PINs; the two users added next get pin + 1 and pin + 2.
                int pin = Zar.Next(100000, 999999);
                int g = Ekle(con, "frKullanici", new { Ad = "Pin", Parola = pin.ToString(), YetkiTipi = 4 });
                Ekle(con, "frKullanici", new { Ad = "Yönetici", Parola = (pin + 1).ToString(), YetkiTipi = 1 });
                Ekle(con, "frKullanici", new { Ad = "Ayrılan", Parola = (pin + 2).ToString(), YetkiTipi = 3, Aktif = false });
                // The active YetkiTipi 4 user is found by the number.
                Assert.Equal(g, Bilgi.KullaniciMobilPavo(con, pin).Id);
                // A YetkiTipi 1 user is not accepted by PIN.
                Assert.Null(Bilgi.KullaniciMobilPavo(con, pin + 1));
                // An inactive user is refused even with a YetkiTipi of 3.
                Assert.Null(Bilgi.KullaniciMobilPavo(con, pin + 2));
                Assert.Null(Bilgi.KullaniciMobilPavo(con, pin + 3));
            }
        }

        [Fact]
        public void Depozito_EksikKadarTekSatirHerCagridaYenidenKurulur()
        {
            // The Ayar statics are saved and put back in finally, since other tests read them.
            decimal eskiMin = Ayar.DepozitoMinTutar;
            bool eskiSor = Ayar.KisiSayisiSor;
            try
            {
                using (var con = Pos())
                {
                    int sube = Sube(con), fisNo = VT.YeniFis(con);
                    int urun = Ekle(con, "frUrun", new { UrunAdi = "Kebap" });
                    // The bill is 2 × 40 = 80.
                    Ekle(con, "frFis", new { FisNo = fisNo, UrunId = urun, Miktar = 2m, SatisFiyat = 40m, MasaId = 5, SubeId = sube });
                    // Reads the amounts of the receipt's deposit lines; the deposit product is
                    // looked up again on each call.
                    Func<decimal[]> depozitolar = () => VT.SatisBilgi(con, fisNo, 0, sube).Where(f => f.UrunId == Bilgi.DepozitoUrun(con).Id).Select(f => f.Tutar).ToArray();

                    Ayar.DepozitoMinTutar = 0;
                    // A minimum of 0 asks for no deposit.
                    Assert.False(Bilgi.DepozitoKontrolEt(con, fisNo, 3, 5, sube));
                    Ayar.DepozitoMinTutar = 50;
                    Ayar.KisiSayisiSor = true;
                    // 3 people x 50 = 150, the bill has 80: one deposit line of 70.
                    Assert.True(Bilgi.DepozitoKontrolEt(con, fisNo, 3, 5, sube));
                    Assert.Equal(new[] { 70m }, depozitolar());
                    // No guest count given: the stored one (2) is used and the old deposit line is replaced.
                    Ekle(con, "frFisKuver", new { FisNo = fisNo, Kuver = 2, SubeId = sube });
                    Assert.True(Bilgi.DepozitoKontrolEt(con, fisNo, 0, 5, sube));
                    Assert.Equal(new[] { 20m }, depozitolar());
                    // Without the guest-count setting it is one person: 50 <= 80, the deposit goes away.
                    Ayar.KisiSayisiSor = false;
                    Assert.False(Bilgi.DepozitoKontrolEt(con, fisNo, 3, 5, sube));
                    Assert.Empty(depozitolar());
                    // Without the Depozito setting the deposit product is named DEPOZITO.
                    Assert.Equal("DEPOZITO", Bilgi.DepozitoUrunGetirVeyaOlustur(con).UrunAdi);

                    // A deposit product named by the "Depozito" setting is created once, under that name.
                    string ad = "Depozito " + Yeni();
                    // The Depozito setting names the deposit product; the row is deleted in
                    // finally so that later tests get the default name.
                    int prm = Ekle(con, "frParametre", new { Ad = "Depozito", Deger = ad });
                    try
                    {
                        Ayar.DepozitoMinTutar = 100;
                        Assert.True(Bilgi.DepozitoKontrolEt(con, fisNo, 0, 5, sube));
                        // A second call must replace the deposit line, not add another one.
                        Assert.True(Bilgi.DepozitoKontrolEt(con, fisNo, 0, 5, sube));
                        // The guest-count setting is off, so one person: 100 − 80 = 20.
                        Assert.Equal(new[] { 20m }, depozitolar());
                        // The product under the new name exists once after both calls.
                        Assert.Equal(1, con.ExecuteScalar<int>("select count(*) from frUrun where UrunAdi = @ad", new { ad }));
                    }
                    finally { con.Execute("delete from frParametre where Id = @prm", new { prm }); }
                }
            }
            finally { Ayar.DepozitoMinTutar = eskiMin; Ayar.KisiSayisiSor = eskiSor; }
        }
    }
}
