using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Lib
{
    /// <summary>
    /// Data access used by the waiter web app, the payment terminal API and Lib itself: tables, bills,
    /// sales lines, kitchen queue, payments, settings. Every method takes the (unopened) connection
    /// first, logs errors through Log.Yzdb and returns a neutral value.
    /// A bill is the set of frFis lines sharing FisNo and SubeId; it is open while its lines
    /// (Iptal = 0) minus discounts minus payments leave more than zero.
    /// </summary>
    public static class VT
    {
        #region Genel
        public static bool Exec(SqlConnection con, string sql)
        {
            try
            {
                con.Execute(sql);
                return true;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Exec", sql);
                return false;
            }
        }

        public static int Say(SqlConnection con, string sql)
        {
            try
            {
                return con.ExecuteScalar<int>(sql);
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Say", sql);
                return 0;
            }
        }

        public static int ExecInt(SqlConnection con, string sql)
        {
            return Say(con, sql);
        }

        /// <summary>
        /// Value of a named setting in frParametre; "" when it is not set.
        /// </summary>
        public static string ParamCek(SqlConnection con, string ad)
        {
            try
            {
                return con.Query<string>("select Deger from frParametre where Ad = @ad", new { ad }).FirstOrDefault() ?? "";
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ParamCek", ad);
                return "";
            }
        }

        public static bool ParamYaz(SqlConnection con, string ad, string deger)
        {
            try
            {
                if (con.Execute("update frParametre set Deger = @deger where Ad = @ad", new { ad, deger }) == 0)
                    con.Execute("INSERT INTO [dbo].[frParametre] ([Ad],[Deger]) VALUES (@ad, @deger)", new { ad, deger });
                return true;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ParamYaz", ad);
                return false;
            }
        }

        public static frDil DilSec(SqlConnection con, int dilId)
        {
            try
            {
                return con.Query<frDil>("select * from frDil where Id = @dilId", new { dilId }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "DilSec");
                return null;
            }
        }

        /// <summary>
        /// Reads a property of an anonymous parameter object by any of the given names, ignoring case.
        /// </summary>
        static object Oku(object p, params string[] adlar)
        {
            foreach (var ad in adlar)
            {
                var pi = p.GetType().GetProperty(ad, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi != null) return pi.GetValue(p);
            }
            return null;
        }
        #endregion

        #region Şube, kullanıcı, salon, masa
        /// <summary>
        /// Branches: frCari rows of Tip 7 (Şube).
        /// </summary>
        public static List<frCari> ListSube(SqlConnection con)
        {
            try
            {
                return con.Query<frCari>("select * from frCari where Tip = 7 and Aktif = 1").ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ListSube");
                return new List<frCari>();
            }
        }

        /// <summary>
        /// Active users who take orders (YetkiTipi 3 and 4, as in Bilgi.KullaniciMobilPavo).
        /// </summary>
        public static List<frKullanici> Garsonlar(SqlConnection con)
        {
            try
            {
                return con.Query<frKullanici>("select * from frKullanici where Aktif = 1 and YetkiTipi in (3,4)").ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Garsonlar");
                return new List<frKullanici>();
            }
        }

        /// <summary>
        /// Table halls (Tip 1) of the current branch.
        /// </summary>
        public static List<frSalon> Salonlar(SqlConnection con)
        {
            try
            {
                return con.Query<frSalon>("select * from frSalon where Tip = 1 and SubeId = @SubeId", new { Ayar.SubeId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Salonlar");
                return new List<frSalon>();
            }
        }

        public static List<frSalon> ListSalon(SqlConnection con, int subeId)
        {
            try
            {
                return con.Query<frSalon>("select * from frSalon where SubeId = @subeId", new { subeId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ListSalon");
                return new List<frSalon>();
            }
        }

        public static frSalon BulSalon(SqlConnection con, int salonId)
        {
            return Bilgi.Salon(con, salonId);
        }

        /// <summary>
        /// Active tables of the current branch; of one hall when salonId > 0.
        /// </summary>
        public static List<frMasa> ListMasa(SqlConnection con, int salonId = 0)
        {
            try
            {
                string sql = "select * from frMasa where Aktif = 1 and SubeId = @SubeId";
                if (salonId > 0) sql += " and SalonId = @salonId";
                return con.Query<frMasa>(sql, new { Ayar.SubeId, salonId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ListMasa");
                return new List<frMasa>();
            }
        }

        public static frMasa MasaBilgisi(SqlConnection con, int masaId)
        {
            return Bilgi.Masa(con, masaId);
        }

        public static frMasa MasaBilgiEnt(SqlConnection con, int masaId)
        {
            return Bilgi.Masa(con, masaId);
        }

        /// <summary>
        /// Active tables of a hall, each with its open bill: FisNo and its total FisTutar (0 and 0 when
        /// the table is free). With several open bills on one table, the highest FisNo is given.
        /// </summary>
        public static List<frMasa> Masalar(SqlConnection con, int subeId, int salonId)
        {
            try
            {
                var masalar = con.Query<frMasa>("select * from frMasa where Aktif = 1 and SalonId = @salonId and SubeId = @subeId", new { subeId, salonId }).ToList();
                var acik = con.Query<frMasa>(@"select T.MasaId as Id, T.FisNo, T.Tutar as FisTutar from (
                                                  select f.MasaId, f.FisNo, sum(f.Miktar * f.SatisFiyat) as Tutar,
                                                  isnull((select sum(Tutar) from frFisIskonto where FisNo = f.FisNo and SubeId = f.SubeId),0) as Isk,
                                                  isnull((select sum(Tutar) from frOdeme where FisNo = f.FisNo and SubeId = f.SubeId),0) as Odenen
                                                  from frFis f inner join frMasa m on m.Id = f.MasaId
                                                  where m.SalonId = @salonId and f.SubeId = @subeId and f.Iptal = 0 and f.FisNo > 0
                                                  group by f.MasaId, f.FisNo, f.SubeId
                                               ) as T where T.Tutar - T.Isk - T.Odenen > 0", new { subeId, salonId }).ToList();
                foreach (var m in masalar)
                {
                    var fis = acik.Where(u => u.Id == m.Id).OrderByDescending(u => u.FisNo).FirstOrDefault();
                    if (fis != null)
                    {
                        m.FisNo = fis.FisNo;
                        m.FisTutar = fis.FisTutar;
                    }
                }
                return masalar;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Masalar");
                return new List<frMasa>();
            }
        }

        /// <summary>
        /// Tables of the hall that have an open bill. The callers pass false for the flag; it is not used.
        /// </summary>
        public static List<frMasa> DoluMasalar(SqlConnection con, bool secim, int salonId)
        {
            return Masalar(con, Ayar.SubeId, salonId).Where(u => u.FisNo > 0).ToList();
        }
        #endregion

        #region Menü
        public static List<frKategori> KategDoldur(SqlConnection con)
        {
            try
            {
                return con.Query<frKategori>("select * from frKategori where Aktif = 1").ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "KategDoldur");
                return new List<frKategori>();
            }
        }

        /// <summary>
        /// Sub-categories of a category; p carries the category Id as KategoriId or id.
        /// </summary>
        public static List<frAltKategori> AltKategDoldur(SqlConnection con, object p)
        {
            try
            {
                var kategoriId = Convert.ToInt32(Oku(p, "KategoriId", "id"));
                return con.Query<frAltKategori>("select * from frAltKategori where KategoriId = @kategoriId", new { kategoriId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "AltKategDoldur");
                return new List<frAltKategori>();
            }
        }

        /// <summary>
        /// Active products of a category; products with no table price only when
        /// Ayar.FiyatsizUrunleriGoster. The callers pass false for the flag; it is not used.
        /// </summary>
        public static List<frUrun> KategUrunDoldur(SqlConnection con, int kategId, bool tumu = false)
        {
            return Urunler(con, "KategoriId", kategId, "KategUrunDoldur");
        }

        public static List<frUrun> AltKategUrunDoldur(SqlConnection con, int altKategId)
        {
            return Urunler(con, "AltKategoriId", altKategId, "AltKategUrunDoldur");
        }

        static List<frUrun> Urunler(SqlConnection con, string kolon, int id, string islem)
        {
            try
            {
                string sql = "select * from frUrun where Aktif = 1 and " + kolon + " = @id";
                if (!Ayar.FiyatsizUrunleriGoster) sql += " and MasaFiyat > 0";
                return con.Query<frUrun>(sql, new { id }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", islem);
                return new List<frUrun>();
            }
        }

        /// <summary>
        /// Bilgi.Urun with the category name filled in.
        /// </summary>
        public static frUrun UrunBilgi(SqlConnection con, int urunId)
        {
            var urun = Bilgi.Urun(con, urunId);
            if (urun != null) urun.Kategori = Bilgi.Kategori(con, urun.KategoriId)?.Kategori;
            return urun;
        }

        /// <summary>
        /// Table price of a product: the branch price (frSubeFiyat) when set, otherwise frUrun.MasaFiyat.
        /// </summary>
        public static decimal FiyatOgren(SqlConnection con, int urunId)
        {
            var sube = Bilgi.SubeFiyat(con, urunId, Ayar.SubeId);
            if (sube != null && sube.MasaFiyat > 0) return sube.MasaFiyat;
            return Bilgi.Urun(con, urunId)?.MasaFiyat ?? 0;
        }

        public static List<frIlave> FisIlaveleriTumu(SqlConnection con)
        {
            try
            {
                return con.Query<frIlave>("select * from frIlave").ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "FisIlaveleriTumu");
                return new List<frIlave>();
            }
        }

        public static List<frIlave> FisIlaveleri(SqlConnection con, int urunId)
        {
            try
            {
                return con.Query<frIlave>("select * from frIlave where UrunId = @urunId", new { urunId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "FisIlaveleri");
                return new List<frIlave>();
            }
        }

        public static frIlave IlaveBilgi(SqlConnection con, int ilaveId)
        {
            try
            {
                return con.Query<frIlave>("select * from frIlave where Id = @ilaveId", new { ilaveId }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "IlaveBilgi");
                return null;
            }
        }
        #endregion

        #region Fiş
        /// <summary>
        /// Next bill number: one above both the last number handed out and the highest FisNo in frFis.
        /// The counter row is only taken over when it still holds the value read, so two devices asking
        /// at the same moment never get the same number.
        /// </summary>
        public static int YeniFis(SqlConnection con)
        {
            try
            {
                for (int deneme = 0; deneme < 100; deneme++)
                {
                    int id = con.Query<int>("select Id from frFisSayac order by Id").FirstOrDefault();
                    if (id == 0)
                    {
                        con.Execute("INSERT INTO [dbo].[frFisSayac] ([SonFisNo]) VALUES (0)");
                        continue;
                    }
                    int son = con.ExecuteScalar<int>("select SonFisNo from frFisSayac where Id = @id", new { id });
                    int yeni = Math.Max(son, con.ExecuteScalar<int>("select isnull(max(FisNo),0) from frFis")) + 1;
                    if (con.Execute("update frFisSayac set SonFisNo = @yeni where Id = @id and SonFisNo = @son", new { yeni, id, son }) == 1)
                        return yeni;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "YeniFis");
                return 0;
            }
        }

        /// <summary>
        /// Adds one sale line to frFis and returns its Id (0 on failure). p is an anonymous object in
        /// either shape the callers use: {UrunId, Fiyat, FisNo, MasaId, GarsonId, Miktar, Aciklama,
        /// SubeId, IskontoliMi|Indirimli} or {urunId, tutar, fisNo, masaId, kullaniciId, ikram, adet,
        /// aciklama, subeId}; tutar is the line amount, so the unit price is tutar / adet.
        /// </summary>
        public static int Sat(SqlConnection con, object p)
        {
            try
            {
                int urunId = Convert.ToInt32(Oku(p, "UrunId"));
                decimal miktar = Convert.ToDecimal(Oku(p, "Miktar", "adet") ?? 1);
                object fiyat = Oku(p, "Fiyat");
                decimal satisFiyat = fiyat != null ? Convert.ToDecimal(fiyat) : Convert.ToDecimal(Oku(p, "tutar") ?? 0) / (miktar == 0 ? 1 : miktar);
                var satir = new
                {
                    FisNo = Convert.ToInt32(Oku(p, "FisNo")),
                    UrunId = urunId,
                    SatisFiyat = satisFiyat,
                    Miktar = miktar,
                    Aciklama = Convert.ToString(Oku(p, "Aciklama")),
                    Ikram = Convert.ToBoolean(Oku(p, "Ikram") ?? false),
                    MasaId = Convert.ToInt32(Oku(p, "MasaId")),
                    GarsonId = Convert.ToInt32(Oku(p, "GarsonId", "kullaniciId")),
                    DepoId = Bilgi.Urun(con, urunId)?.SatisDepoId ?? 0,
                    SubeId = Convert.ToInt32(Oku(p, "SubeId"))
                };
                return con.Query<int>(@"INSERT INTO [dbo].[frFis]
                                               ([FisNo],[UrunId],[SatisFiyat],[Miktar],[Aciklama],[Ikram],[MasaId],[GarsonId],[DepoId],[Tarih],[SubeId])
                                         VALUES
                                               (@FisNo,@UrunId,@SatisFiyat,@Miktar,@Aciklama,@Ikram,@MasaId,@GarsonId,@DepoId,GETDATE(),@SubeId) SELECT SCOPE_IDENTITY()", satir).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Sat");
                return 0;
            }
        }

        public static frFis FisIdToFis(SqlConnection con, int fisId)
        {
            try
            {
                return con.Query<frFis>("select * from frFis where Id = @fisId", new { fisId }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "FisIdToFis");
                return null;
            }
        }

        public static List<frFisIlave> FisIlaveBilgi(SqlConnection con, int fisId)
        {
            try
            {
                return con.Query<frFisIlave>("select * from frFisIlave where FisId = @fisId", new { fisId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "FisIlaveBilgi");
                return new List<frFisIlave>();
            }
        }

        /// <summary>
        /// The bill's lines (cancelled ones left out), of one table when masaId > 0, with UrunAdi, Birim,
        /// Tutar = Miktar * SatisFiyat, the bill discount (IskontoSor) spread over the lines in
        /// proportion to their amounts as TutarIndirimli / SatisFiyatIndirimli, and the bill's paid
        /// total in Odenen on every line.
        /// </summary>
        public static List<frFis> SatisBilgi(SqlConnection con, int fisNo, int masaId, int subeId)
        {
            try
            {
                string sql = @"select f.*, u.UrunAdi, b.Birim, f.Miktar * f.SatisFiyat as Tutar from frFis f
                                left join frUrun u on u.Id = f.UrunId
                                left join frBirim b on b.Id = u.BirimId
                                where f.FisNo = @fisNo and f.SubeId = @subeId and f.Iptal = 0";
                if (masaId > 0) sql += " and f.MasaId = @masaId";
                var liste = con.Query<frFis>(sql + " order by f.Id", new { fisNo, subeId, masaId }).ToList();

                decimal toplam = liste.Sum(u => u.Tutar);
                decimal iskonto = liste.Count > 0 ? IskontoSor(con, fisNo, subeId) : 0;
                decimal odenen = liste.Count > 0 ? OdemeBilgi(con, fisNo, subeId).Sum(u => u.Tutar) : 0;
                decimal kalanIskonto = iskonto;
                for (int i = 0; i < liste.Count; i++)
                {
                    var f = liste[i];
                    // The last line takes what rounding left, so the lines add up to toplam - iskonto.
                    decimal payi = i == liste.Count - 1 ? kalanIskonto : (toplam == 0 ? 0 : Math.Round(iskonto * f.Tutar / toplam, 2));
                    kalanIskonto -= payi;
                    f.TutarIndirimli = f.Tutar - payi;
                    f.SatisFiyatIndirimli = f.Miktar == 0 ? f.SatisFiyat : Math.Round(f.TutarIndirimli / f.Miktar, 2);
                    f.Odenen = odenen;
                }
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "SatisBilgi");
                return new List<frFis>();
            }
        }
        #endregion

        #region Mutfak
        /// <summary>
        /// The kitchen ticket row for one sale line (quantity mik; iptal for a cancellation ticket), ready
        /// for Sepetle. Empty when the line does not exist.
        /// </summary>
        public static List<frTabletMutfak> FisUrunEkle(SqlConnection con, int fisId, decimal mik, bool iptal)
        {
            var liste = new List<frTabletMutfak>();
            var fis = FisIdToFis(con, fisId);
            if (fis != null)
                liste.Add(new frTabletMutfak { FisId = fis.Id, FisNo = fis.FisNo, UrunId = fis.UrunId, Miktar = mik, Iptal = iptal, Onaylandi = false });
            return liste;
        }

        /// <summary>
        /// Queues a kitchen ticket row (frTabletMutfak); the printer service prints it once Onaylandi is set.
        /// </summary>
        public static int Sepetle(SqlConnection con, frTabletMutfak t)
        {
            try
            {
                return con.Query<int>(@"INSERT INTO [dbo].[frTabletMutfak]
                                               ([FisId],[FisNo],[UrunId],[Miktar],[Iptal],[Onaylandi],[Tarih])
                                         VALUES
                                               (@FisId,@FisNo,@UrunId,@Miktar,@Iptal,@Onaylandi,GETDATE()) SELECT SCOPE_IDENTITY()", t).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "Sepetle");
                return 0;
            }
        }

        /// <summary>
        /// True when the line was printed or its kitchen ticket was already sent (approved).
        /// </summary>
        public static bool YazdirildiMiFisId(SqlConnection con, int fisId)
        {
            try
            {
                return con.ExecuteScalar<int>("select count(Id) from frFis where Id = @fisId and Yazdirildi = 1", new { fisId })
                     + con.ExecuteScalar<int>("select count(Id) from frTabletMutfak where FisId = @fisId and Onaylandi = 1", new { fisId }) > 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "YazdirildiMiFisId");
                return false;
            }
        }
        #endregion

        #region İskonto, ödeme
        /// <summary>
        /// Total discount of a bill: frFisIskonto rows, or with Ayar.YeniIskonto the frYeniIskonto
        /// amount plus its percentage (Oran) of the bill total.
        /// </summary>
        public static decimal IskontoSor(SqlConnection con, int fisNo, int subeId)
        {
            try
            {
                if (Ayar.YeniIskonto)
                {
                    var isk = Bilgi.YeniIskontoByFisNo(con, fisNo, subeId);
                    if (isk == null) return 0;
                    decimal toplam = con.ExecuteScalar<decimal>("select isnull(sum(Miktar * SatisFiyat),0) from frFis where FisNo = @fisNo and SubeId = @subeId and Iptal = 0", new { fisNo, subeId });
                    return isk.Tutar + Math.Round(toplam * isk.Oran / 100, 2);
                }
                return con.ExecuteScalar<decimal>("select isnull(sum(Tutar),0) from frFisIskonto where FisNo = @fisNo and SubeId = @subeId", new { fisNo, subeId });
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "IskontoSor");
                return 0;
            }
        }

        /// <summary>
        /// A discount row of the bill: payment discounts (odeme true) or the others; null when none.
        /// </summary>
        public static frFisIskonto FisIskontoBilgi(SqlConnection con, int fisNo, bool odeme, int subeId)
        {
            try
            {
                return con.Query<frFisIskonto>("select * from frFisIskonto where FisNo = @fisNo and SubeId = @subeId and Odeme = @odeme", new { fisNo, subeId, odeme }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "FisIskontoBilgi");
                return null;
            }
        }

        public static List<frOdeme> OdemeBilgi(SqlConnection con, int fisNo, int subeId)
        {
            try
            {
                return con.Query<frOdeme>("select * from frOdeme where FisNo = @fisNo and SubeId = @subeId", new { fisNo, subeId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "OdemeBilgi");
                return new List<frOdeme>();
            }
        }

        /// <summary>
        /// Card payment types: the active bank accounts (frCari Tip 5), which frOdeme.OdemeTipiId points to.
        /// </summary>
        public static List<frCari> OdemeTipleri(SqlConnection con)
        {
            try
            {
                return con.Query<frCari>("select * from frCari where Tip = 5 and Aktif = 1").ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "OdemeTipleri");
                return new List<frCari>();
            }
        }

        /// <summary>
        /// Records a payment of tutar on the bill (frOdeme, cashier Login.KullaniciId) and marks the paid
        /// lines Alindi: the lines in fisIdleri, or every line of the bill when it is null.
        /// OdemeTipiId is bankaId when given, otherwise odemeTipiId (0 = cash). taksit and doviz are
        /// passed as 1 and 0 by every caller; frOdeme has no column for them.
        /// </summary>
        public static bool OdemeAl(SqlConnection con, int fisNo, int odemeTipiId, int taksit, int doviz, decimal tutar, int bankaId, List<int> fisIdleri, int subeId)
        {
            try
            {
                con.Execute(@"INSERT INTO [dbo].[frOdeme] ([FisNo],[OdemeTipiId],[Tutar],[KullaniciId],[Tarih],[SubeId])
                              VALUES (@fisNo,@odemeTipiId,@tutar,@kullaniciId,GETDATE(),@subeId)",
                            new { fisNo, odemeTipiId = bankaId > 0 ? bankaId : odemeTipiId, tutar, kullaniciId = Login.KullaniciId, subeId });
                if (fisIdleri == null)
                    con.Execute("update frFis set Alindi = 1 where FisNo = @fisNo and SubeId = @subeId", new { fisNo, subeId });
                else if (fisIdleri.Count > 0)
                    con.Execute("update frFis set Alindi = 1 where Id in @fisIdleri and SubeId = @subeId", new { fisIdleri, subeId });
                return true;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "OdemeAl");
                return false;
            }
        }

        /// <summary>
        /// True when tutar fits in what is left of the bill (lines - discount - payments).
        /// </summary>
        public static bool FazlaParaKontrol(SqlConnection con, int fisNo, decimal tutar, int masaId, int subeId)
        {
            var satirlar = SatisBilgi(con, fisNo, masaId, subeId);
            decimal kalan = satirlar.Sum(u => u.Tutar) - IskontoSor(con, fisNo, subeId) - OdemeBilgi(con, fisNo, subeId).Sum(u => u.Tutar);
            return tutar <= kalan;
        }
        #endregion

        #region Cari, kasa, stok, fatura
        /// <summary>
        /// Accounts of one type with their balance over all branches (frListCari). dovizId is 1 (TL) at
        /// the only call; frCari keeps no currency, so it does not filter.
        /// </summary>
        public static List<frCari> ListCari(SqlConnection con, int tip, int dovizId, bool sadeceAktif)
        {
            try
            {
                string sql = "select c.*, isnull((select sum(Bakiye) from frListCari where CariId = c.Id),0) as Bakiye from frCari c where c.Tip = @tip";
                if (sadeceAktif) sql += " and c.Aktif = 1";
                return con.Query<frCari>(sql, new { tip }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ListCari");
                return new List<frCari>();
            }
        }

        /// <summary>
        /// Rebuilds the frListCari balance rows of one account from its opening balances (frAcilisBakiye).
        /// </summary>
        public static bool CariListYenileTek(SqlConnection con, int cariId)
        {
            try
            {
                con.Execute("delete from frListCari where CariId = @cariId", new { cariId });
                con.Execute(@"INSERT INTO [dbo].[frListCari] ([CariId],[SubeId],[BorcBakiye],[AlacakBakiye],[Bakiye])
                              select CariId, SubeId, sum(AcilisBorc), sum(AcilisAlacak), sum(AcilisBorc - AcilisAlacak)
                              from frAcilisBakiye where CariId = @cariId group by CariId, SubeId", new { cariId });
                return true;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "CariListYenileTek");
                return false;
            }
        }

        /// <summary>
        /// The day's till movements of a branch (its payments, cash or bank) and the day's cash total.
        /// </summary>
        public static KasaDetay KasaDetayCek(SqlConnection con, DateTime tarih, int subeId)
        {
            try
            {
                var hareketler = con.Query<KasaHareket>(@"select o.Tarih, N'Fiş No : ' + cast(o.FisNo as nvarchar(20)) as Aciklama, 'Gelir' as GelirGider,
                                                   case when o.OdemeTipiId = 0 then 'Nakit' else 'Banka' end as Tip, o.Tutar,
                                                   isnull((ot.Ad),'Nakit') as Cari, '' as Hedef
                                                   from frOdeme o left join frCari ot on ot.Id = o.OdemeTipiId
                                                   where o.SubeId = @subeId and o.Tarih between @bas and @bit",
                                                   new { subeId, bas = Tarih.GunBasi(tarih), bit = Tarih.GunSonu(tarih) }).ToList();
                return new KasaDetay { KasaHareketleri = hareketler, gunBakiye = hareketler.Where(u => u.Tip == "Nakit").Sum(u => u.Tutar) };
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "KasaDetayCek");
                return null;
            }
        }

        /// <summary>
        /// Stock of a product in a branch at tarih: purchase invoice lines (frFatura Tip 1) minus other
        /// invoice lines minus sold quantities (frFis). depoId and kategoriId are not used.
        /// </summary>
        public static List<StokModel> ListStokSay(SqlConnection con, DateTime tarih, int depoId, int subeId, int urunId, int kategoriId)
        {
            try
            {
                return con.Query<StokModel>(@"select
                            isnull((select sum(d.Miktar) from frFaturaDetay d inner join frFatura f on f.Id = d.FaturaId
                                    where d.UrunId = @urunId and f.SubeId = @subeId and f.Tip = 1 and f.Tarih <= @tarih),0)
                          - isnull((select sum(d.Miktar) from frFaturaDetay d inner join frFatura f on f.Id = d.FaturaId
                                    where d.UrunId = @urunId and f.SubeId = @subeId and f.Tip <> 1 and f.Tarih <= @tarih),0)
                          - isnull((select sum(Miktar) from frFis where UrunId = @urunId and SubeId = @subeId and Iptal = 0 and Tarih <= @tarih),0) as EskiMiktar",
                          new { tarih, subeId, urunId }).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "ListStokSay");
                return new List<StokModel>();
            }
        }

        /// <summary>
        /// The invoice's lines with discounts and VAT worked out (Genel.IskHesapla).
        /// </summary>
        public static FaturaDetayDuzen FaturaDuzenle(SqlConnection con, int faturaId)
        {
            var model = new FaturaDetayDuzen { FaturaDetayList = new List<frFaturaDetay>() };
            try
            {
                var fatura = Bilgi.Fatura(con, faturaId);
                foreach (var d in con.Query<frFaturaDetay>("select * from frFaturaDetay where FaturaId = @faturaId", new { faturaId }))
                {
                    d.KdvDahil = fatura?.KdvDahil ?? false;
                    d.Toplam = d.Miktar * d.Fiyat;
                    model.FaturaDetayList.Add(Genel.IskHesapla(d));
                }
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "VT", "FaturaDuzenle");
            }
            return model;
        }
        #endregion
    }
}
