/*
 * Checks the bill rules of VT and DB straight against the RESTORAN tables. Each test first calls
 * Kur, which inserts a new branch with one hall, two tables and one product and writes that branch
 * into the shared Ayar settings. The test then opens a bill with YeniFis, adds lines with the Sat
 * helper or VT.Sat, and reads the results back through VT queries. Because Ayar is static and Kur
 * overwrites it, the class sits in the "Ayar" xUnit collection, so it never runs in parallel with
 * other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Lib;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// The bill rules the waiter and payment-terminal jobs rest on, through VT/DB on the RESTORAN
    /// database of the SQL Server stand-in. Each test works in a branch of its own (a fresh SubeId).
    /// </summary>
    [Collection("Ayar")]
    public class VeriTests
    {
        /// <summary>
        /// Each call returns a new connection to the RESTORAN database on the local SQL Server,
        /// port 1433; callers dispose it with using.
        /// </summary>
        static SqlConnection Con() =>
            new SqlConnection("Server=127.0.0.1,1433;Database=RESTORAN;User Id=sa;Password=<SQL_PASSWORD>");

        // A branch with one table hall of two tables, and a product; returns (subeId, salonId, masa1, masa2, urunId).
        static (int sube, int salon, int masa1, int masa2, int urun) Kur(decimal fiyat = 60)
        {
            using (var con = Con())
            {
                // SCOPE_IDENTITY in the same batch returns the Id of the row just inserted, so
                // each test gets a new branch and never sees rows from earlier runs.
                int sube = con.Query<int>("INSERT INTO frCari (Ad, Tip, MasterSube) VALUES ('Sube', 7, 0) SELECT SCOPE_IDENTITY()").First();
                int salon = con.Query<int>("INSERT INTO frSalon (Salon, Tip, SubeId) VALUES ('Bahce', 1, @sube) SELECT SCOPE_IDENTITY()", new { sube }).First();
                int m1 = DB.EkleMasa(con, new frMasa { Masa = "M1", SalonId = salon, SubeId = sube, Aktif = true });
                int m2 = DB.EkleMasa(con, new frMasa { Masa = "M2", SalonId = salon, SubeId = sube, Aktif = true });
                // SatisDepoId 1 is the value Sat_UcCagiraninSekliniAlir later expects as DepoId on
                // a sold line. The default price of 60 is what FiyatOgren returns in the first
                // test.
                int urun = DB.EkleUrun(con, new frUrun { UrunAdi = "Kebap", MasaFiyat = fiyat, Aktif = true, SatisDepoId = 1 });
                // Sets the process-wide settings; a test that changes YeniIskonto must set it back
                // to false itself.
                Ayar.SubeId = sube;
                Ayar.YeniIskonto = false;
                return (sube, salon, m1, m2, urun);
            }
        }

        /// <summary>
        /// Sends the argument shape with IskontoliMi and a fixed waiter 3, and returns the Id of
        /// the new bill line, which FisIdToFis and OdemeAl's line lists take.
        /// </summary>
        static int Sat(SqlConnection con, int urun, decimal fiyat, decimal miktar, int fisNo, int masa, int sube) =>
            VT.Sat(con, new { UrunId = urun, Fiyat = fiyat, FisNo = fisNo, MasaId = masa, GarsonId = 3, IskontoliMi = false, Miktar = miktar, Aciklama = "", SubeId = sube });

        [Fact]
        public void Masalar_AcikFisiVeDolulugunuVerir_OdemeAlFisiKapatir()
        {
            var k = Kur();
            using (var con = Con())
            {
                int fisNo = VT.YeniFis(con);
                // FiyatOgren gives the product's price of 60; with quantity 2 the table's bill
                // total becomes 120, as checked below.
                Sat(con, k.urun, VT.FiyatOgren(con, k.urun), 2, fisNo, k.masa1, k.sube);

                var masalar = VT.Masalar(con, k.sube, k.salon);
                Assert.Equal(2, masalar.Count);
                Assert.Equal((fisNo, 120m), (masalar.Single(u => u.Id == k.masa1).FisNo, masalar.Single(u => u.Id == k.masa1).FisTutar));
                // FisNo 0 is how Masalar reports a table with no open bill.
                Assert.Equal(0, masalar.Single(u => u.Id == k.masa2).FisNo);
                Assert.Equal(new[] { k.masa1 }, VT.DoluMasalar(con, false, k.salon).Select(u => u.Id));

                // Paying what is left (no line list) marks every line paid and frees the table.
                Assert.True(VT.OdemeAl(con, fisNo, 0, 1, 0, 120, 0, null, k.sube));
                // Every returned line, not only some of them, must have Alindi set after the 120
                // payment, which equals the whole bill.
                Assert.All(VT.SatisBilgi(con, fisNo, 0, k.sube), f => Assert.True(f.Alindi));
                Assert.Empty(VT.DoluMasalar(con, false, k.salon));
            }
        }

        [Fact]
        public void YeniFis_KullanimdakiNumarayiVermez()
        {
            var k = Kur();
            using (var con = Con())
            {
                int n1 = VT.YeniFis(con);
                // Another device (or the POS) wrote a higher bill number meanwhile.
                Sat(con, k.urun, 10, 1, n1 + 5, k.masa1, k.sube);
                Assert.True(VT.YeniFis(con) > n1 + 5);
            }
            // Eight calls, each on its own connection and run concurrently as PLINQ schedules
            // them, must give eight different non-zero numbers.
            var paralel = Enumerable.Range(0, 8).AsParallel().Select(_ => { using (var c = Con()) return VT.YeniFis(c); }).ToList();
            Assert.Equal(8, paralel.Distinct().Count());
            Assert.DoesNotContain(0, paralel);
        }

        [Fact]
        public void Sat_UcCagiraninSekliniAlir()
        {
            var k = Kur();
            using (var con = Con())
            {
                int fisNo = VT.YeniFis(con);
                int web = Sat(con, k.urun, 60, 1.5m, fisNo, k.masa1, k.sube);
                // The second shape of caller uses Indirimli instead of IskontoliMi and adds a line
                // note; the note must come back unchanged.
                int pavo = VT.Sat(con, new { UrunId = k.urun, Fiyat = 25m, FisNo = fisNo, MasaId = k.masa1, GarsonId = 4, Indirimli = false, Miktar = 2m, Aciklama = "acı", SubeId = k.sube });
                // The third shape uses lower-case names, a total (tutar) and a count (adet). The
                // expected unit price of 10 comes from 30 / 3. GarsonId is taken from kullaniciId,
                // and the ikram flag is kept.
                int lib = VT.Sat(con, new { urunId = k.urun, tutar = 30m, fisNo, masaId = k.masa1, kullaniciId = 5, ikram = true, adet = 3, aciklama = "depozito", subeId = k.sube });

                var f = VT.FisIdToFis(con, web);
                Assert.Equal((60m, 1.5m, 3, 1), (f.SatisFiyat, f.Miktar, f.GarsonId, f.DepoId));
                f = VT.FisIdToFis(con, pavo);
                Assert.Equal((25m, 2m, 4, "acı"), (f.SatisFiyat, f.Miktar, f.GarsonId, f.Aciklama));
                f = VT.FisIdToFis(con, lib);
                Assert.Equal((10m, 3m, 5, true, fisNo, k.masa1, k.sube), (f.SatisFiyat, f.Miktar, f.GarsonId, f.Ikram, f.FisNo, f.MasaId, f.SubeId));

                // Kitchen queue: the line's ticket row waits until approved; then the line counts as sent.
                Assert.True(VT.Sepetle(con, VT.FisUrunEkle(con, web, 1.5m, false).Single()) > 0);
                Assert.False(VT.YazdirildiMiFisId(con, web));
                // Approves every kitchen row of the bill at once, because it matches on FisNo and
                // not on the line.
                VT.Exec(con, "update frTabletMutfak set Onaylandi = 1 where FisNo = " + fisNo);
                Assert.True(VT.YazdirildiMiFisId(con, web));
            }
        }

        [Fact]
        public void SatisBilgi_IskontoyuSatirlaraDagitir()
        {
            var k = Kur();
            using (var con = Con())
            {
                int fisNo = VT.YeniFis(con);
                Sat(con, k.urun, 60, 1, fisNo, k.masa1, k.sube);
                Sat(con, k.urun, 20, 2, fisNo, k.masa1, k.sube);
                int iptal = Sat(con, k.urun, 99, 1, fisNo, k.masa1, k.sube);
                // The cancelled 99 line must drop out of every total, so the bill is 60 × 1 + 20 ×
                // 2 = 100.
                VT.Exec(con, "update frFis set Iptal = 1 where Id = " + iptal);
                // An old-style discount of 10 on a bill of 100 is 10 %. SatisBilgi spreads it over
                // the lines: 60 → 54 and 40 → 36. Per unit this gives 54 / 1 = 54 and 36 / 2 = 18.
                con.Execute("INSERT INTO frFisIskonto (FisNo, Tutar, Odeme, SubeId) VALUES (@fisNo, 10, 0, @sube)", new { fisNo, k.sube });
                // An empty line list, unlike null, is also accepted; the 20 paid shows as Odenen
                // on every line.
                VT.OdemeAl(con, fisNo, 0, 1, 0, 20, 0, new List<int>(), k.sube);

                var s = VT.SatisBilgi(con, fisNo, 0, k.sube);
                Assert.Equal(new[] { 60m, 40m }, s.Select(u => u.Tutar));
                Assert.Equal(new[] { 54m, 36m }, s.Select(u => u.TutarIndirimli));
                Assert.Equal(new[] { 54m, 18m }, s.Select(u => u.SatisFiyatIndirimli));
                Assert.All(s, u => Assert.Equal((20m, "Kebap"), (u.Odenen, u.UrunAdi)));
                Assert.Equal(10m, VT.IskontoSor(con, fisNo, k.sube));
                Assert.NotNull(VT.FisIskontoBilgi(con, fisNo, false, k.sube));
                // The inserted discount row has Odeme = 0, and the lookup finds it only when the
                // flag is false.
                Assert.Null(VT.FisIskontoBilgi(con, fisNo, true, k.sube));

                // New-style discount: amount plus a percentage of the bill.
                con.Execute("INSERT INTO frYeniIskonto (FisNo, Tutar, Oran, SubeId) VALUES (@fisNo, 5, 10, @sube)", new { fisNo, k.sube });
                Ayar.YeniIskonto = true;
                // With the new-style rule, only frYeniIskonto counts: 5 plus 10 % of the 100 bill
                // gives 15, and the old 10 is ignored.
                Assert.Equal(15m, VT.IskontoSor(con, fisNo, k.sube));
                // Resets the shared setting so later tests in the collection see the value Kur
                // set.
                Ayar.YeniIskonto = false;
            }
        }

        [Fact]
        public void FazlaParaKontrol_VeParcaliOdeme()
        {
            var k = Kur();
            using (var con = Con())
            {
                int fisNo = VT.YeniFis(con);
                int a = Sat(con, k.urun, 60, 1, fisNo, k.masa1, k.sube);
                int b = Sat(con, k.urun, 40, 1, fisNo, k.masa1, k.sube);
                // A second account row; the card payment below must record this Id as its payment
                // type.
                int kart = con.Query<int>("INSERT INTO frCari (Ad, Tip) VALUES ('Kart', 5) SELECT SCOPE_IDENTITY()").First();

                // The bill is 60 + 40 = 100, so exactly 100 may be taken but one cent more is
                // refused.
                Assert.True(VT.FazlaParaKontrol(con, fisNo, 100, 0, k.sube));
                Assert.False(VT.FazlaParaKontrol(con, fisNo, 100.01m, 0, k.sube));

                // Line a paid by card: only it is marked, and the payment records the bank account.
                Assert.True(VT.OdemeAl(con, fisNo, 1, 1, 0, 60, kart, new List<int> { a }, k.sube));
                Assert.Equal(new[] { true, false }, VT.SatisBilgi(con, fisNo, 0, k.sube).Select(u => u.Alindi));
                Assert.Equal(kart, VT.OdemeBilgi(con, fisNo, k.sube).Single().OdemeTipiId);
                Assert.Contains(VT.OdemeTipleri(con), u => u.Id == kart);
                // After 60 is paid, only 40 is left, and the same one-cent limit applies to the
                // rest.
                Assert.True(VT.FazlaParaKontrol(con, fisNo, 40, 0, k.sube));
                Assert.False(VT.FazlaParaKontrol(con, fisNo, 40.01m, 0, k.sube));
            }
        }
    }
}
