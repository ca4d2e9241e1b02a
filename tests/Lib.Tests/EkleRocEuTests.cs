/*
 * Integration tests that write rows through EkleRoc and the EU, Ekle and Liste helpers, then read
 * them back with Dapper to check what was stored. Each test tags its rows with a random firm,
 * branch or customer number from YeniNo and filters every query by it, so rows left by earlier
 * runs stay out of Single and count(*). Membership in the xUnit collection "Ayar" makes these
 * tests run one after another with the other tests in that collection.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// EkleRoc's shop-register report rows (ROCMOBIL through dbHelper.conMobilRoc) and EU's cash
    /// carry-over, opening balance and SMS log (RESTORAN through dbHelper.con()), on the SQL stand-in.
    /// </summary>
    [Collection("Ayar")]
    public class EkleRocEuTests
    {
        /// <summary>
        /// Next's upper bound is exclusive, so the draw runs from 100000 to int.MaxValue − 1. A new
        /// Random is made on each call.
        /// </summary>
        static int YeniNo() => new Random().Next(100000, int.MaxValue);

        [Fact]
        public void Roc_RaporSatirlari()
        {
            using (var con = new dbHelper().conMobilRoc())
            {
                int f = YeniNo();
                var bas = new DateTime(2024, 6, 3, 8, 0, 0);
                var ids = new[]
                {
                    EkleRoc.CariEkstre(con, new frRocCariEkstre { FirmaId = f, IslemTipi = "Satış", FisNo = "F1", Tarih = bas, Kullanici = "Ali", Miktar = 2, UrunAdi = "Çay", Fiyat = 7.5m, Tutar = 15, Borc = 15, Bakiye = 15, BonusMusteriFaiz = 2, CariId = 4 }),
                    EkleRoc.Cari(con, new frRocCariler { FirmaId = f, Ad = "Veli", Telefon = "555", Bakiye = -12.5m, Tipi = "Müşteri", CariId = 4 }),
                    EkleRoc.Urun(con, new frRocUrunler { FirmaId = f, UrunAdi = "Çay", AlisFiyat = 3, SatisFiyat = 7.5m, Barkod = "869", Kdv = 10, Stok = 40.25m, DepoId = 1, UrunId = 9 }),
                    EkleRoc.MinimalLog(con, new frRocMinimalLog { FirmaId = f, UrunAdi = "Şeker", Minimal = 5, Stok = 2 }),
                    EkleRoc.RocDepo(con, new frRocDepo { FirmaId = f, DepoAdi = "Ana Depo", DepoId = 1 }),
                    EkleRoc.UrunSatislari(con, new frRocUrunSatislari { FirmaId = f, Bas = bas, Bit = bas.AddHours(10), UrunAdi = "Çay", Miktar = 30, Tutar = 225, Kar = 135, KarYuzde = 60 }),
                    EkleRoc.Z(con, new frRocZ { FirmaId = f, Bas = bas, Bit = bas.AddDays(3), PerakendeFisSatisSayi = 31, PerakendeSatisTutar = 1234.56m, ToplamKar = 400.1m, NakitTahsilat = 800, Sonuc = 1100 }),
                };
                // Each of the seven insert helpers is expected to return a nonzero id. A 0 from
                // any of them fails here, before the column checks.
                Assert.DoesNotContain(0, ids);
                // Dapper fills a value tuple by column position, not by name, so the select list
                // must stay in the same order as the tuple's elements.
                Assert.Equal((2, 7.5m, "Satış"), con.Query<(int, decimal, string)>("select BonusMusteriFaiz, Fiyat, IslemTipi from frRocCariEkstre where FirmaId = @f", new { f }).Single());
                Assert.Equal((-12.5m, "Veli"), con.Query<(decimal, string)>("select Bakiye, Ad from frRocCariler where FirmaId = @f", new { f }).Single());
                Assert.Equal((10, 40.25m), con.Query<(int, decimal)>("select Kdv, Stok from frRocUrunler where FirmaId = @f", new { f }).Single());
                // A single scalar adds the two counts, so exactly one row is expected across
                // frRocMinimalLog and frRocDepo for this firm, one from each insert.
                Assert.Equal(2, con.ExecuteScalar<int>("select (select count(*) from frRocMinimalLog where FirmaId = @f) + (select count(*) from frRocDepo where FirmaId = @f)", new { f }));
                Assert.Equal(60m, con.ExecuteScalar<decimal>("select KarYuzde from frRocUrunSatislari where FirmaId = @f", new { f }));
                // The Z row's period ends at the end of its Bas day, whatever Bit says.
                var z = con.Query<frRocZ>("select * from frRocZ where FirmaId = @f", new { f }).Single();
                // Bas is also cut to midnight. With bas 2024-06-03 08:00 and Bit given as
                // 2024-06-06 08:00, the stored row is expected to hold 2024-06-03 00:00:00 to
                // 2024-06-03 23:59:59.
                Assert.Equal((bas.Date, bas.Date.AddDays(1).AddSeconds(-1), 31, 1234.56m, 400.1m, 800m, 1100m),
                    (z.Bas, z.Bit, z.PerakendeFisSatisSayi, z.PerakendeSatisTutar, z.ToplamKar, z.NakitTahsilat, z.Sonuc));
            }
        }

        [Fact]
        public void KasaDevir_AyniGunTekSatir()
        {
            using (var con = new dbHelper().con())
            {
                int sube = YeniNo();
                // DateTime.Today has no time part, so the stored Tarih can be compared for exact
                // equality below.
                var gun = DateTime.Today.AddDays(-2);
                int id = EU.KasaDevir(con, new frKasaDevir { Tarih = gun, NakitGelir = 500.5m, NakitGider = 20, SubeId = sube }, gun);
                // A second call for the same day and branch must return the first call's id rather
                // than add a row.
                Assert.Equal(id, EU.KasaDevir(con, new frKasaDevir { Tarih = gun, NakitGelir = 600, BankaGelir = 75.25m, SubeId = sube }, gun));
                var k = con.Query<frKasaDevir>("select * from frKasaDevir where SubeId = @sube", new { sube }).Single();
                // NakitGider is expected to be 0, not the first call's 20. The second call's
                // values replace the whole row instead of being merged into it: 600, 0 and 75.25.
                Assert.Equal((gun, 600m, 0m, 75.25m), (k.Tarih, k.NakitGelir, k.NakitGider, k.BankaGelir));
                // A different day for the same branch is expected to get a new id.
                Assert.NotEqual(id, EU.KasaDevir(con, new frKasaDevir { Tarih = gun.AddDays(1), SubeId = sube }, gun.AddDays(1)));
            }
        }

        [Fact]
        public void AcilisBakiye_MutlakDegerVeCariListesi()
        {
            using (var con = new dbHelper().con())
            {
                int sube = YeniNo();
                // The customer name carries the branch number, so each run creates a distinct
                // customer.
                int cari = Ekle.Cari(con, new frCari { Ad = "Açılış " + sube, Tip = 2, Aktif = true });
                int id = EU.AcilisBakiye(con, sube, cari, -250.5m, 0);
                var ab = con.Query<frAcilisBakiye>("select * from frAcilisBakiye where CariId = @cari", new { cari }).Single();
                // The call passed a debt of −250.5, and the stored AcilisBorc is expected to be
                // its absolute value, 250.5, with AcilisAlacak left at 0.
                Assert.Equal((id, 250.5m, 0m), (ab.Id, ab.AcilisBorc, ab.AcilisAlacak));
                // The mobile customer list is expected to show the same 250.5 both as the balance
                // and as the debt balance.
                Assert.Equal((250.5m, 250.5m), Liste.CariMobil(con).Where(c => c.CariId == cari).Select(c => (c.Bakiye, c.BorcBakiye)).Single());

                // A second call updates the same row and rebuilds the balance list.
                Assert.Equal(id, EU.AcilisBakiye(con, sube, cari, 100, -40));
                // Worked values: a debt of 100 and a credit of −40 are stored as 100 and 40, which
                // gives a balance of 100 − 40 = 60 on the row for this branch.
                Assert.Equal((60m, 100m, 40m, sube), Liste.CariMobil(con).Where(c => c.CariId == cari).Select(c => (c.Bakiye, c.BorcBakiye, c.AlacakBakiye, c.SubeId)).Single());
                // The switched-off trigger is on again: another branch's opening balance reaches the list by itself.
                con.Execute("insert into frAcilisBakiye (SubeId, CariId, AcilisBorc, AcilisAlacak) values (@s, @cari, 5, 0)", new { s = sube + 1, cari });
                // The test expects one list row per branch for the same customer: sube and sube +
                // 1.
                Assert.Equal(2, Liste.CariMobil(con).Count(c => c.CariId == cari));
            }
        }

        [Fact]
        public void SmsLog_EklerVeGunceller()
        {
            using (var con = new dbHelper().con())
            {
                int cari = YeniNo();
                // The message contains an apostrophe on purpose, so the check below can see how
                // the stored text treats it.
                var s = new frSmsLog { Tarih = new DateTime(2024, 2, 1, 9, 15, 0), CariId = cari, Mesaj = "Borcunuz'a dair", Telefon = "555" };
                s.Id = EU.SmsLog(con, s);
                // The apostrophe is expected to be removed. On insert, Iletildi is expected to be
                // false and SmsKimlik an empty string, not null. Dapper reads @Id from s.Id.
                Assert.Equal(("Borcunuza dair", false, ""), con.Query<(string, bool, string)>("select Mesaj, Iletildi, SmsKimlik from frSmsLog where Id = @Id", s).Single());
                // With s.Id already set, the next call is expected to update that row and return
                // the same id.
                s.Iletildi = true; s.SmsKimlik = "K1";
                Assert.Equal(s.Id, EU.SmsLog(con, s));
                var o = con.Query<frSmsLog>("select * from frSmsLog where CariId = @cari", new { cari }).Single();
                // After the update, Tarih is expected to keep its original value alongside the new
                // delivery fields.
                Assert.Equal((true, "K1", s.Tarih), (o.Iletildi, o.SmsKimlik, o.Tarih));
            }
        }
    }
}
