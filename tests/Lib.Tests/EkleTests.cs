/*
 * Exercises the Ekle write methods against three databases reached through one shared dbHelper:
 * con for the POS tables, conMenu for the QR menu tables and conMobil for the mobile, licence and
 * translation tables. Each test inserts rows keyed by fresh random names or numbers and reads them
 * back through Bilgi, Liste, VT or raw Dapper queries via Tek. Many tests then call the same Ekle
 * method again with the Id set, to check that it updates the row and adds none. Several asserts
 * pin values the insert fills in itself, such as Aktif true, today's date or a flag forced to
 * false, rather than values taken from the object. The Cari test changes the static Ayar.SubeId
 * and Login.Kullanicim, and the xUnit Collection attribute keeps this class from running in
 * parallel with other classes in that collection.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Xunit;

namespace Lib.Tests
{
    /// <summary>Ekle's writes on the SQL stand-in (POS: dbHelper.con(); QRMENU, DALVOLIN: MerkezSunucu), read back through Bilgi/Liste or Dapper.</summary>
    [Collection("Ayar")]
    public class EkleTests
    {
        /// <summary>
        /// One dbHelper serves every test; each test opens its own connection in a using block, so
        /// the connection is disposed when the test ends.
        /// </summary>
        static readonly dbHelper Db = new dbHelper();
        /// <summary>
        /// Twelve hex characters of a new GUID, used as names and keys that no earlier run left in
        /// the database, so read-back queries that filter on them find exactly one row.
        /// </summary>
        static string Yeni() => Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// A random number from 100000 up to int.MaxValue - 1, used as ids of firms, branches,
        /// products, users and receipts that are not meant to exist yet, so lists filtered by them
        /// hold only this test's rows.
        /// </summary>
        static int YeniNo() => new Random().Next(100000, int.MaxValue);
        /// <summary>
        /// Runs a Dapper query and takes its only row; Single throws when there are none or more
        /// than one, so each use also checks the row count.
        /// </summary>
        static T Tek<T>(SqlConnection c, string sql, object p = null) => c.Query<T>(sql, p).Single();

        [Fact]
        public void QrMenu_EklerVeIdIleGunceller()
        {
            using (var con = Db.conMenu())
            {
                string ad = Yeni();
                // Aktif is not set on the object, yet the read-back below expects true, so the
                // insert turns new firms on.
                int f = Ekle.MenuFirma(con, new frMenuFirma { Ad = ad, SKT = DateTime.Today.AddDays(30), Link = ad, BayiId = 4, TemaId = 2 });
                var firma = Bilgi.MenuFirma(con, f);
                Assert.Equal((ad, true, DateTime.Today.AddDays(30), 4), (firma.Ad, firma.Aktif, firma.SKT, firma.BayiId));
                // Id > 0 updates that row and adds none.
                firma.Ad = "Yeni " + ad; firma.Aktif = false;
                // With f now in firma.Id the same method updates; the count by Link below, which
                // still holds ad, proves no second row was added.
                Assert.Equal(f, Ekle.MenuFirma(con, firma));
                firma = Bilgi.MenuFirma(con, f);
                Assert.Equal(("Yeni " + ad, false), (firma.Ad, firma.Aktif));
                Assert.Equal(1, Tek<int>(con, "select count(*) from frMenuFirma where Link = @ad", new { ad }));

                Ekle.FirmaHareket(con, new frMenuAbonelik { FirmaId = f, EkGun = 365, Tutar = 1250.5m, Kaynak = "Havale" });
                // Single fails if the subscription movement was not stored, or was stored twice,
                // for this firm.
                Assert.Equal((365, 1250.5m), Liste.FirmaHareket(con, f).Select(h => (h.EkGun, h.Tutar)).Single());

                // Goster is sent as false, but the read-back expects both Goster and Aktif true,
                // so the insert sets them itself.
                int k = Ekle.MenuKategori(con, new frMenuKategori { FirmaId = f, AdTr = "İçecek", Goster = false, Resim = "k.png" });
                var kat = Bilgi.MenuKategori(con, k);
                Assert.Equal(("İçecek", true, true, "k.png"), (kat.AdTr, kat.Aktif, kat.Goster, kat.Resim));

                // Goster is left unset and still reads back as true, as it does for the category.
                int u = Ekle.MenuUrun(con, new frMenuUrun { FirmaId = f, KategoriId = k, AdTr = "Çay", AciklamaEn = "Tea", Fiyat = 12.5m, Sure = 5 });
                var urun = Bilgi.MenuUrun(con, u);
                Assert.Equal((k, "Çay", "Tea", 12.5m, true), (urun.KategoriId, urun.AdTr, urun.AciklamaEn, urun.Fiyat, urun.Goster));

                // The int 2 converts to decimal 2m; Aktif comes back true without being set.
                int o = Ekle.MenuOpsiyon(con, new frMenuOpsiyon { FirmaId = f, UrunId = u, AdTr = "Limonlu", Fiyat = 2 });
                var op = Bilgi.MenuOpsiyon(con, o);
                Assert.Equal((u, "Limonlu", 2m, true), (op.UrunId, op.AdTr, op.Fiyat, op.Aktif));

                int e = Ekle.MenuEtkinlik(con, new frMenuEtkinlik { FirmaId = f, Tarih = DateTime.Today, Baslik = "Canlı müzik" });
                Assert.Equal(DateTime.Today, Bilgi.MenuEtkinlik(con, e).Tarih);
            }
        }

        [Fact]
        public void IptalVeIkramSebepleri()
        {
            using (var con = Db.con())
            {
                string ad = Yeni();
                // Both reasons share the same Ad, so the reads by Id below show that updating one
                // leaves the other untouched.
                int i = Ekle.IptalSebep(con, new frIptalSebep { Ad = ad });
                int k = Ekle.IkramSebep(con, new frIkramSebep { Ad = ad });
                // Passing Id makes this an update, which returns the same Id and writes the new Ad
                // and the false Aktif.
                Assert.Equal(i, Ekle.IptalSebep(con, new frIptalSebep { Id = i, Ad = ad + "x", Aktif = false }));
                Assert.Equal((ad + "x", false), Tek<(string, bool)>(con, "select Ad, Aktif from frIptalSebep where Id = @i", new { i }));
                // The untouched ikram reason keeps the Aktif true that its insert set.
                Assert.Equal((ad, true), Tek<(string, bool)>(con, "select Ad, Aktif from frIkramSebep where Id = @k", new { k }));
            }
        }

        [Fact]
        public void FisIlaveVeYeniIskonto()
        {
            using (var con = Db.con())
            {
                // Receipt id and receipt number are separate random values; FisIlaveBilgi looks up
                // by id, and the discount is read back by number.
                int fisId = YeniNo(), fisNo = YeniNo();
                // Gon is sent as true but read back as false below, so the insert stores a new
                // extra as not yet sent.
                Ekle.FisIlave(con, new frFisIlave { FisId = fisId, FisNo = fisNo, UrunId = 2, IlaveId = 1, Fiyat = 10.25m, SubeId = 1, Gon = true });
                var ilave = VT.FisIlaveBilgi(con, fisId).Single();
                Assert.Equal((fisNo, 1, 10.25m, false), (ilave.FisNo, ilave.IlaveId, ilave.Fiyat, ilave.Gon));

                // Tarih is not set on the object; the read-back expects today's date, so the
                // insert stamps it.
                int id = Ekle.YeniIskonto(con, new frYeniIskonto { FisNo = fisNo, KullaniciId = 3, Tutar = 15.5m, Oran = 10, SubeId = 1 });
                // Looks up by receipt number and branch 1, the SubeId given above.
                var isk = Bilgi.YeniIskontoByFisNo(con, fisNo, 1);
                Assert.Equal((id, 15.5m, 10, DateTime.Today), (isk.Id, isk.Tutar, isk.Oran, isk.Tarih.Date));
            }
        }

        [Fact]
        public void FisTemps_SilinenSatiriArsivler()
        {
            using (var con = Db.con())
            {
                string ad = Yeni();
                // The list window runs from one minute before the insert to one minute after it;
                // the unique UrunAdi picks this row out of any other deleted lines in that window.
                var bas = DateTime.Now.AddMinutes(-1);
                // The row lands in the deleted-items list read by Liste.SilinenFis, carrying
                // amount, table and the cashier who deleted it.
                int id = Ekle.FisTemps(con, new frFisTemps { FisNo = 70, UrunAdi = ad, Miktar = 1.5m, SalonMasa = "Bahçe B1", Iptal = true, SilenKasiyer = "Ayşe" });
                var s = Liste.SilinenFis(con, bas, DateTime.Now.AddMinutes(1)).Single(f => f.UrunAdi == ad);
                Assert.Equal((id, 1.5m, "Bahçe B1", true, "Ayşe"), (s.Id, s.Miktar, s.SalonMasa, s.Iptal, s.SilenKasiyer));
                // With Id already set the call returns that Id, here 5, instead of a new one.
                Assert.Equal(5, Ekle.FisTemps(con, new frFisTemps { Id = 5 }));
            }
        }

        [Fact]
        public void QRSiparis_OnaylaninceListedenCikar()
        {
            using (var con = Db.con())
            {
                // Creates a unit with raw SQL; SCOPE_IDENTITY returns the key this statement
                // created, which Tek reads as int.
                int birim = Tek<int>(con, "INSERT INTO frBirim (Birim) VALUES (N'Porsiyon') SELECT SCOPE_IDENTITY()");
                int urun = DB.EkleUrun(con, new frUrun { UrunAdi = "Mantı", BirimId = birim, Aktif = true });
                int masa = YeniNo();
                // Onaylandi is set to true here, yet the list below shows false, so the insert
                // stores a new order as unapproved.
                var t = new frQRSiparis { MasaId = masa, UrunId = urun, Miktar = 2, Aciklama = "Acısız", Tarih = DateTime.Now, Onaylandi = true };
                t.Id = Ekle.QRSiparis(con, t);
                var q = Liste.QRSiparis(con, masa).Single();
                // The list joins the product name with the note in parentheses, giving "Mantı
                // (Acısız)", and takes the unit name from frBirim.
                Assert.Equal((t.Id, 2, false, "Mantı (Acısız)", "Porsiyon"), (q.Id, q.Miktar, q.Onaylandi, q.UrunAdi, q.Birim));
                // Setting OnayTarih and calling again with the Id updates the order, after which
                // it no longer appears in the open list for the table.
                t.OnayTarih = DateTime.Now;
                Assert.Equal(t.Id, Ekle.QRSiparis(con, t));
                Assert.Empty(Liste.QRSiparis(con, masa));
            }
        }

        [Fact]
        public void Cari_SpVeKullaniciLogu_Ekstreler()
        {
            using (var con = Db.con())
            {
                // Creates a real user and a branch row, so the log entries can be checked against
                // their ids.
                int kul = Tek<int>(con, "INSERT INTO frKullanici (Ad) VALUES (N'Kasiyer') SELECT SCOPE_IDENTITY()");
                Ayar.SubeId = Tek<int>(con, "INSERT INTO frCari (Ad, Tip) VALUES (N'Şube', 7) SELECT SCOPE_IDENTITY()");
                // The log rows below take user id, PC name and branch from these statics; the
                // later case that writes no log leaves these workstation fields out.
                Login.Kullanicim = new frKullanici { Id = kul, LocalIp = "10.0.0.5", PcAdi = "KASA1", PcKullanici = "pos" };
                var c = new frCari { Ad = "Ali Veli", Tip = 1, Aktif = true, Gsm1 = "5551112233" };
                // Each Ekle.Cari call also writes a user-log row for frCari, first Ekle and then
                // Güncelle, as the ordered check below shows.
                c.Id = Ekle.Cari(con, c);
                Assert.Equal("5551112233", Bilgi.Cari(con, c.Id).Gsm1);
                c.Ad = "Ali Veli Ltd";
                Assert.Equal(c.Id, Ekle.Cari(con, c));
                Assert.Equal("Ali Veli Ltd", Bilgi.Cari(con, c.Id).Ad);
                // Ordering by log Id gives the order of insertion, so the insert's entry comes
                // first.
                var log = Liste.KullaniciHareketleri(con).Where(h => h.Tablo == "frCari" && h.TabloId == c.Id).OrderBy(h => h.Id).ToList();
                Assert.Equal(new[] { "Ekle", "Güncelle" }, log.Select(h => h.Islem));
                Assert.All(log, h => Assert.Equal((kul, "KASA1", Ayar.SubeId), (h.KullaniciId, h.PcAdi, h.SubeId)));
                // Without a workstation no log row is written.
                Login.Kullanicim = new frKullanici { Id = kul };
                Assert.Equal(0, Ekle.KullaniciLog(con, Islem.Sil, "frCari", c.Id));
                // Cleared so that no later code writes log rows under this test user.
                Login.Kullanicim = null;

                // The statement entry is filed under branch 1 and read back with the same cari and
                // branch.
                Ekle.CariEkstre(con, new frCariEkstre { CariId = c.Id, SubeId = 1, Tarih = DateTime.Today, Aciklama = "Satış", Borc = 100 });
                Assert.Equal((100m, "Satış"), Liste.CariEkstre(con, c.Id, 1).Select(x => (x.Borc, x.Aciklama)).Single());
                // Sale 80 less collection 30 gives the balance 50; all three are stored as given
                // and read back as decimals.
                Ekle.CariFaturaliEkstre(con, new frCariFaturaliEkstre { CariId = c.Id, SubeId = 1, Tarih = DateTime.Today, SatisTutari = 80, Tahsilat = 30, Bakiye = 50 });
                Assert.Equal((80m, 30m, 50m), Liste.CariFaturaliEkstre(con, c.Id, 1).Select(x => (x.SatisTutari, x.Tahsilat, x.Bakiye)).Single());
            }
        }

        [Fact]
        public void UrunStokVeSubeVerileri()
        {
            using (var con = Db.con())
            {
                // Neither number names a real product or branch; they only group this test's rows.
                int urun = YeniNo(), sube = YeniNo();
                int o = Ekle.Opsiyon(con, new frOpsiyon { UrunId = urun, OpsiyonAdi = "Büyük", Fiyat = 7.5m, SiraNo = 2 });
                Assert.Equal(7.5m, Bilgi.Opsiyon(con, o).Fiyat);

                int d = Ekle.DepoTransfer(con, new frDepoTransfer { UrunId = urun, Miktar = 3.25m, Donusum = true, Tarih = DateTime.Today });
                Assert.Equal((3.25m, true), Tek<(decimal, bool)>(con, "select Miktar, Donusum from frDepoTransfer where Id = @d", new { d }));

                int sf = Ekle.SubeFiyat(con, new frSubeFiyat { UrunId = urun, SubeId = sube, MasaFiyat = 55.5m, PaketFiyat = 60 });
                // Same Id, so the second call overwrites the price, and MasaFiyat then reads 58
                // instead of 55.5.
                Ekle.SubeFiyat(con, new frSubeFiyat { Id = sf, UrunId = urun, SubeId = sube, MasaFiyat = 58, PaketFiyat = 60 });
                Assert.Equal(58m, Bilgi.SubeFiyat(con, urun, sube).MasaFiyat);

                // The last argument false adds the row.
                Ekle.SubeKodsuz(con, new frSubeKodsuzList { UrunId = urun, SubeId = sube, Tip = "Getir", Kod = "G1", Ad = "Çorba" }, false);
                Assert.Equal("G1", Bilgi.SubeKodsuz(con, urun, sube, "Getir").Kod);
                // With true the call returns 1, and afterwards the lookup for this product, branch
                // and type returns null, so the row is deleted.
                Assert.Equal(1, Ekle.SubeKodsuz(con, new frSubeKodsuzList { UrunId = urun, SubeId = sube }, true));
                Assert.Null(Bilgi.SubeKodsuz(con, urun, sube, "Getir"));

                string barkod = Yeni();
                // Fiyat is a string with a comma as decimal mark and comes back unchanged as text.
                Ekle.BarkodBas(con, new frBarkodBas { UrunAdi = "Su", Fiyat = "5,00", Barkod = barkod });
                Assert.Equal("5,00", Tek<string>(con, "select Fiyat from frBarkodBas where Barkod = @barkod", new { barkod }));

                int g = Ekle.GonderimSaat(con, new frGonderimSaat { GonderimSaat = "23:30", SubeId = sube });
                // Aktif is not set on the object but reads true, so the insert sets it.
                Assert.True(Bilgi.GonderimSaat(con, g).Aktif);

                // A fixed time with hours and minutes checks that Tarih keeps its time part and
                // not only the date.
                var tarih = new DateTime(2024, 3, 5, 14, 30, 0);
                int a = Ekle.AracSatis(con, new frAracSatis { FisNo = 9, UrunId = urun, Miktar = 4, Fiyat = 12.5m, Tarih = tarih });
                Assert.Equal((4, 12.5m, tarih), Tek<(int, decimal, DateTime)>(con, "select Miktar, Fiyat, Tarih from frAracSatis where Id = @a", new { a }));

                string mrk = Yeni();
                Ekle.Tyz(con, new frTyz { MrkAd = mrk, MrkKod = "M1", BarAd = "Bar", BarKod = "B1" });
                // The unique MrkAd picks this row out of the full Tyz list.
                Assert.Equal(("M1", "B1"), Liste.Tyz(con).Where(t => t.MrkAd == mrk).Select(t => (t.MrkKod, t.BarKod)).Single());
            }
        }

        [Fact]
        public void Mola_BitirinceDakikasiniYazar()
        {
            using (var con = Db.con())
            {
                int kul = YeniNo(), sube = YeniNo();
                // The new break has no end yet, so AktifMola for this user finds it.
                int id = Ekle.MolaBaslat(con, new frMola { KullaniciId = kul, KullaniciAdi = "Ahmet", PlanlananSure = 15, MolaTipi = "Yemek", SubeId = sube });
                Assert.Equal(id, Liste.AktifMola(con, kul).Id);
                // Started 25 minutes before the current minute began; DATEDIFF counts minute boundaries.
                var n = DateTime.Now;
                // Example: at 14:37:50 the start becomes 14:12:00; MolaBitir then gives 25 if it
                // runs within the same minute, and 26 if the clock has passed 14:38.
                var bas = new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, 0).AddMinutes(-25);
                // Rewrites the stored start directly, so the duration that MolaBitir computes is
                // known.
                con.Execute("update frMola set BaslangicTarihi = @bas where Id = @id", new { bas, id });
                // Returns 1 for the one break it ended; after that the user has no open break.
                Assert.Equal(1, Ekle.MolaBitir(con, id));
                Assert.Null(Liste.AktifMola(con, kul));
                // The range from yesterday to today takes in today's break, and the random branch
                // makes it the only row.
                var m = Liste.Molalar(con, sube, DateTime.Today.AddDays(-1), DateTime.Today).Single();
                // Because bas lies on a minute boundary, the whole minutes from bas to the stored
                // end equal the minutes counted into Sure.
                Assert.Equal(((int)(m.BitisTarihi.Value - bas).TotalMinutes, 15, "Yemek"), (m.Sure, m.PlanlananSure, m.MolaTipi));
                Assert.InRange(m.Sure, 25, 26);
            }
        }

        [Fact]
        public void MobilRaporAnlikGoruntuleri()
        {
            using (var con = Db.conMobil())
            {
                // One random firm id tags all twenty rows, so the counts below see only this run.
                int f = YeniNo();
                // b and s span today, from midnight to 23:59:59.
                DateTime b = DateTime.Today, s = DateTime.Today.AddDays(1).AddSeconds(-1);
                var ids = new[]
                {
                    Ekle.ZMobil(con, new frZMobil { FirmaId = f, Bas = b, Bit = s, Toplam = 1500.75m, FisSayisi = 12, NakitKalan = 300 }),
                    Ekle.ZMasalarSatis(con, new frZMasalarSatis { FirmaId = f, Masa = "B1", Sayi = 3, Toplam = 90 }),
                    Ekle.ZPaketciRaporu(con, new frZPaketciRaporuMobil { FirmaId = f, Paketci = "Can", Sayi = 2 }),
                    Ekle.ZStokHareket(con, new frZStokHareket { FirmaId = f, UrunAdi = "Un", Miktar = 2.5m }),
                    Ekle.ZUrunler(con, new frZUrunler { FirmaId = f, UrunAdi = "Çay", Stok = 40 }),
                    Ekle.ZGarsonFaiz(con, new frZGarsonFaiz { FirmaId = f, Garson = "Ayşe", Toplam = 50 }),
                    Ekle.ZKuver(con, new frZKuverMobil { FirmaId = f, Tarih = b, FisNo = 4, Kuver = 3 }),
                    Ekle.ZAcikHesapSatislarMobil(con, new frZAcikHesapSatislarMobil { FirmaId = f, CariAdi = "Ali", Tutar = 70, Tarih = b }),
                    Ekle.ZCariGelirlerMobil(con, new frZCariGelirlerMobil { FirmaId = f, Tarih = b, CariAdi = "Ali", Tutar = 20 }),
                    Ekle.ZCariGiderlerMobil(con, new frZCariGiderlerMobil { FirmaId = f, Tarih = b, CariAdi = "Toptancı", Tutar = 200 }),
                    Ekle.ZGarsonMobil(con, new frZGarsonMobil { FirmaId = f, Garson = "Ahmet", Sayi = 5, Tutar = 400, Oran = 26.67m }),
                    Ekle.ZSilinenFisMobil(con, new frZSilinenFisMobil { FirmaId = f, UrunAdi = "Kola", Miktar = 1, SilinmeTarihi = b, Iptal = true }),
                    Ekle.ZGelirlerMobil(con, new frZGelirlerMobil { FirmaId = f, Tip = "Kart", Oran = 60, Tutar = 900 }),
                    Ekle.ZIptalIkramMobil(con, new frZIptalIkramMobil { FirmaId = f, Tip = "İkram", UrunAdi = "Çay", Tarih = b, Tutar = 15 }),
                    Ekle.ZKategoriCirolarMobil(con, new frZKategoriCirolarMobil { FirmaId = f, Kategori = "Yemek", Tutar = 1000 }),
                    Ekle.ZMasrafDetaylarMobil(con, new frZMasrafDetaylarMobil { FirmaId = f, Aciklama = "Ekmek", Tutar = 30, Tarih = b }),
                    Ekle.ZUrunSatisDetaylarMobil(con, new frZUrunSatisDetaylarMobil { FirmaId = f, UrunAdi = "Pizza", Miktar = 3 }),
                    Ekle.ListCariMobil(con, new frListCariMobil { FirmaId = f, CariAdi = "Ali", Bakiye = -20, Tip = "Müşteri" }),
                    Ekle.ListKasaMobil(con, new frListKasaMobil { FirmaId = f, Tarih = b, Kaynak = "Kasa", Tutar = 100 }),
                    Ekle.ListVarliklar(con, new frListVarliklar { FirmaId = f, Ad = "Nakit", Bakiye = 300, Yuzde = "25" }),
                };
                // A zero id would mean that an insert did not return a new key.
                Assert.DoesNotContain(0, ids);
                var tablolar = new[] { "frZMobil", "frZMasalarSatis", "frZPaketciRaporuMobil", "frZStokHareket", "frZUrunler", "frZGarsonFaiz", "frZKuverMobil",
                    "frZAcikHesapSatislarMobil", "frZCariGelirlerMobil", "frZCariGiderlerMobil", "frZGarsonMobil", "frZSilinenFisMobil", "frZGelirlerMobil",
                    "frZIptalIkramMobil", "frZKategoriCirolarMobil", "frZMasrafDetaylarMobil", "frZUrunSatisDetaylarMobil", "frListCariMobil", "frListKasaMobil", "frListVarliklar" };
                // Builds one SELECT that adds up a count(*) subquery per table, such as "(select
                // count(*) from frZMobil where FirmaId = @f) + ...", and expects 20, one row per
                // insert; the table names are fixed strings and only f is a parameter.
                Assert.Equal(20, Tek<int>(con, "select " + string.Join(" + ", tablolar.Select(t => $"(select count(*) from {t} where FirmaId = @f)")), new { f }));
                // Reads the summary row back by firm id and checks the amounts, the receipt count
                // and both ends of the period.
                var z = Liste.TestQuavorio(con).Single(u => u.FirmaId == f);
                Assert.Equal((1500.75m, 12, 300m, b, s), (z.Toplam, z.FisSayisi, z.NakitKalan, z.Bas, z.Bit));
                // Oran keeps both of its decimals.
                Assert.Equal(26.67m, Tek<decimal>(con, "select Oran from frZGarsonMobil where FirmaId = @f", new { f }));
            }
        }

        [Fact]
        public void MobilApiServisSatirlari()
        {
            using (var con = Db.conMobil())
            {
                string data = Yeni();
                // OlusturmaTarihi is not set here, yet the read-back expects today, so the insert
                // stamps it.
                int t = Ekle.MobilToken(con, new MobilToken { Token = data, FirmaId = 3, SonGecerlilik = DateTime.Today.AddDays(7) });
                var tok = Bilgi.MobilTokenByToken(con, data);
                Assert.Equal((t, 3, DateTime.Today.AddDays(7), DateTime.Today), (tok.Id, tok.FirmaId, tok.SonGecerlilik, tok.OlusturmaTarihi.Date));

                int l = Ekle.MobilV1Log(con, new MobilV1Log { Method = "Giris", DataAdi = data, Detay = "hata" });
                Assert.Equal(("Giris", "hata"), Tek<(string, string)>(con, "select Method, Detay from MobilV1Log where Id = @l", new { l }));

                int p = Ekle.ApiPushBildirim(con, new frApiPushBildirim { FirmaId = 3, ExpoId = "ExponentPushToken[" + data + "]" });
                Assert.Equal("ExponentPushToken[" + data + "]", Tek<string>(con, "select ExpoId from frApiPushBildirim where Id = @p", new { p }));

                int lg = Ekle.LogMobil(con, new frLog { Detay = data, Kullanici = 4, Tarih = DateTime.Now });
                // LogForGon must include the new log row; the unique Detay picks it out.
                Assert.Equal((lg, 4), Liste.LogForGon(con).Where(x => x.Detay == data).Select(x => (x.Id, x.Kullanici)).Single());

                int g = Ekle.Gorev(con, new frGorev { Tip = "Yedek", DataAdi = data, Tarih = DateTime.Today });
                // A new task is listed with Yapildi false.
                Assert.Equal(("Yedek", false), Liste.Gorev(con, data).Select(x => (x.Tip, x.Yapildi)).Single());
                // Updating with Yapildi true and a YapilisTarihi removes the task from what
                // Liste.Gorev returns for this data name.
                Ekle.Gorev(con, new frGorev { Id = g, Yapildi = true, Tip = "Yedek", DataAdi = data, Tarih = DateTime.Today, YapilisTarihi = DateTime.Now });
                Assert.Empty(Liste.Gorev(con, data));

                // Takes the four fields as arguments instead of an object and returns the new
                // wbDemoTalebi Id.
                int dt = Ekle.MobilDemoTalep(con, "Ayşe Kaya", "Kaya Lokanta", data + "@ornek.com", "555");
                Assert.Equal(("Ayşe Kaya", "Kaya Lokanta"), Tek<(string, string)>(con, "select AdSoyad, FirmaAdi from wbDemoTalebi where Id = @dt", new { dt }));
            }
        }

        [Fact]
        public void ApiFirma_EklerGuncellerMukerreriReddeder()
        {
            using (var con = Db.conMobil())
            {
                string data = Yeni();
                var a = new frApiFirma { FirmaAdi = "Lokanta", SqlData = data, GosterStok = true };
                a.Id = Ekle.ApiFirma(con, a);
                var okunan = Bilgi.ApiFirma(con, data);
                // GosterStok was sent as true but reads false, and Aktif, VeriAl and
                // GecmisGunSayisi 3 were never set, so the insert fills in all four.
                Assert.Equal((a.Id, true, false, true, 3), (okunan.Id, okunan.Aktif, okunan.GosterStok, okunan.VeriAl, okunan.GecmisGunSayisi));
                // The same SqlData again is refused with 0 and adds no row.
                Assert.Equal(0, Ekle.ApiFirma(con, new frApiFirma { FirmaAdi = "Başka", SqlData = data }));
                Assert.Equal(1, Tek<int>(con, "select count(*) from frApiFirma where SqlData = @data", new { data }));
                okunan.FirmaAdi = "Lokanta 2"; okunan.LicBitis = DateTime.Today.AddMonths(6); okunan.GecmisGunSayisi = 7;
                // okunan carries the Id, so this call updates the firm and returns the same Id.
                Assert.Equal(a.Id, Ekle.ApiFirma(con, okunan));
                // Read by Id this time, through the other Bilgi.ApiFirma overload.
                var son = Bilgi.ApiFirma(con, a.Id);
                Assert.Equal(("Lokanta 2", DateTime.Today.AddMonths(6), 7), (son.FirmaAdi, son.LicBitis, son.GecmisGunSayisi));
            }
        }

        [Fact]
        public void LisansVeCihazKayitlari()
        {
            using (var con = Db.conMobil())
            {
                string k = Yeni();
                int term = Ekle.LcTerminal(con, new lcTerminal { Ad = k, LocalIp = "10.0.0.9" });
                // Aktif is not set but reads true; the IP column is named LocalIP.
                Assert.Equal(("10.0.0.9", true), Tek<(string, bool)>(con, "select LocalIP, Aktif from lcTerminal where Id = @term", new { term }));
                int lis = Ekle.LcLisans(con, new lcLisans { TerminalId = term, BitisTarihi = DateTime.Today.AddYears(1), Tipi = 2 });
                // The update object leaves Aktif at its default false, and after the update the
                // row reads Aktif false with the two-year end date.
                Ekle.LcLisans(con, new lcLisans { Id = lis, TerminalId = term, BitisTarihi = DateTime.Today.AddYears(2) });
                Assert.Equal((false, DateTime.Today.AddYears(2)), Tek<(bool, DateTime)>(con, "select Aktif, BitisTarihi from lcLisans where Id = @lis", new { lis }));
                int har = Ekle.LcLisansHareket(con, new lcLisansHareket { LisansId = lis, Tarih = DateTime.Today, Tip = "Uzatma" });
                Assert.Equal((lis, "Uzatma"), Tek<(int, string)>(con, "select LisansId, Tip from lcLisansHareket where Id = @har", new { har }));

                int l = Ekle.Lisans(con, new frLisans { GelenLic = k, Aciklama = "yeni kayıt", Odendi = true, USD = 49.9m });
                var lisans = Bilgi.Lisans(con, l);
                // Aciklama went in as "yeni kayıt" and comes back as "Yeni Kayıt", so the insert
                // capitalises each word.
                Assert.Equal((k, "Yeni Kayıt", true, 49.9m), (lisans.GelenLic, lisans.Aciklama, lisans.Odendi, lisans.USD));

                // A new cash register gets a year from today, whatever SKT it carries.
                Ekle.Yazarkasa(con, new frYazarkasa { SqlData = k, SN = "SN1", SKT = DateTime.Today.AddYears(9) });
                var yk = Bilgi.Yazarkasa(con, k);
                Assert.Equal((DateTime.Today.AddYears(1), "SN1"), (yk.SKT, yk.SN));

                int t1 = Ekle.Ticari1(con, new frTicari1 { SqlData = k, EAdisyon = 1, BitisTarihi = DateTime.Today.AddMonths(1) });
                // The update with Id adds EArsiv and moves the end date to two months from today.
                Ekle.Ticari1(con, new frTicari1 { Id = t1, SqlData = k, EAdisyon = 1, EArsiv = 1, BitisTarihi = DateTime.Today.AddMonths(2) });
                var tc = Bilgi.Ticari1(con, k);
                Assert.Equal((1, 1, DateTime.Today.AddMonths(2)), (tc.EAdisyon, tc.EArsiv, tc.BitisTarihi));

                // Tria and Lic are keyed by the hardware id: a second call returns the same row.
                int tr = Ekle.TriaKasaLic(con, new frTriaKasa { CDS = k, InposSeriNo = "I1", HuginIp = "1.1.1.1" });
                Assert.Equal(tr, Ekle.TriaKasaLic(con, new frTriaKasa { CDS = k, InposSeriNo = "I2", HuginIp = "2.2.2.2" }));
                var tria = Bilgi.TriaLic(con, k);
                // The second call overwrote InposSeriNo and HuginIp on the same row, and SKT reads
                // today plus 370 days.
                Assert.Equal((tr, "I2", "2.2.2.2", DateTime.Today.AddDays(370)), (tria.Id, tria.InposSeriNo, tria.HuginIp, tria.SKT));
                int lc = Ekle.Lic(con, new frLic { Md5 = k, GelenLic = "G", SKT = DateTime.Today.AddYears(1), ProgramAdi = "EP" });
                // A second Lic with the same Md5 returns the first Id, but GelenLic below still
                // reads "G", so this call leaves the stored licence text unchanged.
                Assert.Equal(lc, Ekle.Lic(con, new frLic { Md5 = k, GelenLic = "G2" }));
                var lic = Bilgi.Lic(con, k);
                // Aktif true and NoNet false come from the insert; neither was given.
                Assert.Equal((lc, "G", true, false), (lic.Id, lic.GelenLic, lic.Aktif, lic.NoNet));
            }
        }

        [Fact]
        public void CeviriTablolari_AnahtarTekrarlanmaz()
        {
            using (var con = Db.conMobil())
            {
                string k = Yeni();
                // frAzposDil is keyed on its az column, and the EnderPos and Ep tables on tr; each
                // second insert with a key that already exists returns 0.
                int az = Ekle.AzposDil(con, new frAzposDil { az = k, tr = "Masa", en = "Table" });
                Assert.Equal(0, Ekle.AzposDil(con, new frAzposDil { az = k }));
                int en = Ekle.EnderPosDil(con, new frEnderPosDil { tr = k, ru = "Стол" });
                Assert.Equal(0, Ekle.EnderPosDil(con, new frEnderPosDil { tr = k }));
                int ep = Ekle.EpDil(con, new frEpDil { tr = k, de = "Tisch" });
                Assert.Equal(0, Ekle.EpDil(con, new frEpDil { tr = k }));
                // With the Id set the call updates the row even though its key exists, and returns
                // that Id.
                Assert.Equal(ep, Ekle.EpDil(con, new frEpDil { Id = ep, tr = k, de = "Tisch", es = "Mesa" }));
                Assert.Equal(("Tisch", "Mesa"), Liste.EpDil(con).Where(d => d.tr == k).Select(d => (d.de, d.es)).Single());
                // The refused insert left the first row's tr and en unchanged.
                Assert.Equal(("Masa", "Table"), Tek<(string, string)>(con, "select tr, en from frAzposDil where Id = @az", new { az }));
                Assert.Equal("Стол", Tek<string>(con, "select ru from frEnderPosDil where Id = @en", new { en }));
            }
        }

        [Fact]
        public void BktsBildirimVeDetaylari()
        {
            using (var con = Db.con())
            {
                // Tarih has a time of 13:00 but is read back below as midnight, so only the date
                // is kept.
                var b = new frBktsGelenBildirim { BaslikId = Yeni(), AliciGln = "868000", Tarih = new DateTime(2024, 5, 6, 13, 0, 0), UrunSayisi = 2 };
                b.Id = Ekle.BktsGelenBildirim(con, b);
                // The detail row points at its header through GelenBildirimId.
                int d = Ekle.BktsGelenBildirimDetay(con, new frBktsGelenBildirimDetay { GelenBildirimId = b.Id, UrunGtin = "0868", SKT = new DateTime(2026, 1, 31), UrunId = 4 });
                b.BaslikDurumu = "Onaylandı";
                // With b.Id set the call updates the header status and returns the same Id.
                Assert.Equal(b.Id, Ekle.BktsGelenBildirim(con, b));
                var oku = Liste.BktsGelenBildirim(con, b.Id).Single();
                // DokumanNo was never set and reads back as an empty string rather than null, as
                // PartiNo does below.
                Assert.Equal(("868000", "", "Onaylandı", new DateTime(2024, 5, 6), 2), (oku.AliciGln, oku.DokumanNo, oku.BaslikDurumu, oku.Tarih, oku.UrunSayisi));
                // Liste.BktsGelenBildirim fills Detaylar with the header's detail rows; exactly
                // one is expected.
                var det = oku.Detaylar.Single();
                Assert.Equal((d, "0868", "", new DateTime(2026, 1, 31), 4), (det.Id, det.UrunGtin, det.PartiNo, det.SKT, det.UrunId));
            }
        }
    }
}
