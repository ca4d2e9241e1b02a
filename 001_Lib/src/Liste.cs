/*
 * Reads rows from many SQL Server tables (menus, receipts, payments, account statements, licences,
 * tasks, breaks) through Dapper, on a connection the caller passes to every method. Each method
 * builds a SQL string and maps the rows by column name onto a model with Query or QueryMultiple.
 * Some then fill display fields in memory, such as formatted dates, labels, links or percentages.
 * Most methods catch any exception, pass it with the class and method name to Log.Yzdb (some skip
 * this) and return an empty list, so an empty result can mean either no rows or a failure. Several
 * queries read the static Ayar.SubeId instead of a parameter, so its value at call time decides
 * the branch. A few methods call one another: the package report builds its three lists through
 * PaketGonderimSatir, and the notification list loads details for each header.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Lib
{
    public class Liste
    {
        /// <summary>
        /// Returns the 100 rows with the highest Id, highest first. A failure gives an empty list
        /// without logging.
        /// </summary>
        public static List<MobilToken> MobilToken(SqlConnection con)
        {
            try
            {
                string sql = "select top(100) * from MobilToken order by Id desc";
                List<MobilToken> liste = con.Query<MobilToken>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                return new List<MobilToken>();
            }
        }

        /// <summary>
        /// Lists every firm in the same group as firmaId. The subquery finds a GrupNo row for
        /// firmaId, the join returns all member firms of that group, and IsCurrent is 1 only for
        /// firmaId itself. Ordering by IsCurrent desc puts the current firm first and the rest by
        /// FirmaAdi. If firmaId has no group row, the subquery yields NULL, no row matches and the
        /// list is empty.
        /// </summary>
        public static List<frApiFirmaListItem> ApiFirmaGrup(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $@"
                    select f.Id, f.FirmaAdi, f.FirmaLogo,
                           case when f.Id = {firmaId} then cast(1 as bit) else cast(0 as bit) end as IsCurrent
                    from frApiFirmaGrup g
                    inner join frApiFirma f on f.Id = g.ApiFirmaId
                    where g.GrupNo = (
                        select top 1 GrupNo from frApiFirmaGrup where ApiFirmaId = {firmaId}
                    )
                    order by IsCurrent desc, f.FirmaAdi";

                List<frApiFirmaListItem> liste = con.Query<frApiFirmaListItem>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                // The class and method names are read by reflection at run time, so the logged
                // names follow any rename. The caller only sees the empty list.
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frApiFirmaListItem>();
            }
        }

        /// <summary>
        /// Subscription movements of one firm, newest IslemTarihi first. The left join keeps
        /// movements that have no matching frMenuKullanici row, and ISNULL gives their KullaniciAdi
        /// an empty string instead of null.
        /// </summary>
        public static List<frMenuAbonelik> FirmaHareket(SqlConnection con, int firmaId)
        {
            string sql = "";
            try
            {
                sql = $"SELECT h.*, isnull((c.KullaniciAdi),'') as KullaniciAdi FROM frMenuAbonelik h " +
                    $"left join frMenuKullanici c on c.Id = h.CrmKullaniciId" +
                    $" where h.FirmaId = {firmaId} " +
                    $"order by h.IslemTarihi desc";

                List<frMenuAbonelik> liste = con.Query<frMenuAbonelik>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuAbonelik>();
            }
        }

        /// <summary>
        /// Only rows with Aktif = 1. No ordering is requested, so rows come back in whatever order
        /// the server returns.
        /// </summary>
        public static List<frMenuBayi> MenuBayi(SqlConnection con)
        {
            try
            {
                string sql = "select * from frMenuBayi where Aktif = 1";
                List<frMenuBayi> liste = con.Query<frMenuBayi>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuBayi>();
            }
        }

        /// <summary>
        /// Ratings of one firm, newest Tarih first. Only the five listed columns are selected, so
        /// other frMenuPuan properties are not filled from the query.
        /// </summary>
        public static List<frMenuPuan> MenuPuan(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $@"SELECT Id, FirmaId, Puan, Yorum, Tarih
                              FROM frMenuPuan
                              WHERE FirmaId = {firmaId}
                              ORDER BY Tarih DESC";
                List<frMenuPuan> liste = con.Query<frMenuPuan>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuPuan>();
            }
        }

        /// <summary>
        /// Ratings across all firms of one dealer id. The inner join to frMenuFirma filters on
        /// f.BayiId and supplies FirmaAd. Ratings whose FirmaId has no firm row are dropped.
        /// </summary>
        public static List<frMenuPuan> MenuPuanTumu(SqlConnection con, int bayiId)
        {
            try
            {
                string sql = $@"SELECT p.Id, p.FirmaId, p.Puan, p.Yorum, p.Tarih, f.Ad as FirmaAd
                              FROM frMenuPuan p
                              INNER JOIN frMenuFirma f ON f.Id = p.FirmaId
                              WHERE f.BayiId = {bayiId}
                              ORDER BY p.Tarih DESC";
                List<frMenuPuan> liste = con.Query<frMenuPuan>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuPuan>();
            }
        }

        /// <summary>
        /// Counts menu visits per active firm of bayiId within a date range and sorts firms by that
        /// count, highest first. Both bounds are written as yyyy-MM-dd, so any time part of
        /// basTarih or bitTarih is dropped. The upper bound is the day after bitTarih with a strict
        /// less-than. Example: basTarih at day D 15:30 and bitTarih on day D give the range D 00:00
        /// up to but not including D+1 00:00, so all of day D is counted. Firms without visits
        /// still appear, with 0.
        /// </summary>
        public static List<frMenuFirma> MenuGirisRapor(SqlConnection con, int bayiId, DateTime basTarih, DateTime bitTarih)
        {
            try
            {
                string sql = $@"SELECT f.Id, f.Ad, f.Logo, f.Link,
                              ISNULL((
                                  SELECT COUNT(1) FROM frMenuGirisLog g
                                  WHERE g.FirmaId = f.Id
                                    AND g.Tarih >= '{basTarih:yyyy-MM-dd}'
                                    AND g.Tarih < '{bitTarih.AddDays(1):yyyy-MM-dd}'
                              ), 0) AS GirisSayi
                              FROM frMenuFirma f
                              WHERE f.Aktif = 1 AND f.BayiId = {bayiId}
                              ORDER BY GirisSayi DESC";

                List<frMenuFirma> liste = con.Query<frMenuFirma>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuFirma>();
            }
        }

        /// <summary>
        /// Daily visit counts of one firm, one row per calendar day, in date order. The
        /// frMenuGirisLog model is reused: Tarih holds the day and Id holds the count. Days without
        /// visits have no row. The range uses the same date-only bounds as MenuGirisRapor, ending
        /// at the day after bitTarih.
        /// </summary>
        public static List<frMenuGirisLog> MenuGirisGunluk(SqlConnection con, int firmaId, DateTime basTarih, DateTime bitTarih)
        {
            try
            {
                string sql = $@"SELECT CONVERT(date, Tarih) as Tarih, COUNT(Id) as Id
                              FROM frMenuGirisLog
                              WHERE FirmaId = {firmaId}
                                AND Tarih >= '{basTarih:yyyy-MM-dd}'
                                AND Tarih < '{bitTarih.AddDays(1):yyyy-MM-dd}'
                              GROUP BY CONVERT(date, Tarih)
                              ORDER BY CONVERT(date, Tarih)";

                List<frMenuGirisLog> liste = con.Query<frMenuGirisLog>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuGirisLog>();
            }
        }

        /// <summary>
        /// Visit counts by hour of day, over all time, for one firm. The model fields are reused:
        /// Id holds the hour (0 to 23) and FirmaId holds the count, so 12 visits between 14:00 and
        /// 14:59 come back as Id 14, FirmaId 12. Hours without visits are absent. The catch returns
        /// an empty list without logging.
        /// </summary>
        public static List<frMenuGirisLog> MenuGirisYogunluk(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $@"SELECT DATEPART(HOUR, Tarih) as Id, COUNT(*) as FirmaId
                              FROM frMenuGirisLog
                              WHERE FirmaId = {firmaId}
                              GROUP BY DATEPART(HOUR, Tarih)
                              ORDER BY DATEPART(HOUR, Tarih)";

                List<frMenuGirisLog> liste = con.Query<frMenuGirisLog>(sql).ToList();
                return liste;
            }
            catch (Exception)
            {
                return new List<frMenuGirisLog>();
            }
        }

        /// <summary>
        /// Active firms of one dealer, with visit and rating statistics and a display link for each
        /// firm.
        /// </summary>
        public static List<frMenuFirma> MenuFirma(SqlConnection con, int bayiId)
        {
            try
            {
                // GirisSayi counts all visits. Rus counts the firm's products whose Resim is an
                // empty string, active or not, while a NULL Resim is not counted. GirisSayiGun and
                // GirisSayiAy count visits in the server's current day and month. OrtPuan casts
                // Puan to decimal(5,2) before AVG, so an integer Puan is not averaged as an
                // integer, and the decimal(3,1) cast rounds the result: ratings 4, 5 and 5 average
                // 4.67 and come back as 4.7. A firm without ratings gets 0.
                string sql = $@"select
                                    f.*,
                                    isnull(((select count(Id) from frMenuGirisLog where FirmaId = f.Id)),0) as GirisSayi,
                                    isnull(((select count(Id) from frMenuUrun where FirmaId = f.Id and Resim = '')),0) as Rus,
                                    ISNULL((
                                        SELECT COUNT(1)
                                        FROM frMenuGirisLog gl
                                        WHERE gl.FirmaId = f.Id
                                          AND gl.Tarih >= CONVERT(date, GETDATE())                  -- bugün 00:00:00
                                          AND gl.Tarih <  DATEADD(day, 1, CONVERT(date, GETDATE())) -- yarın 00:00:00
                                    ), 0) AS GirisSayiGun,
                                    ISNULL((
                                        SELECT COUNT(1)
                                        FROM frMenuGirisLog gl
                                        WHERE gl.FirmaId = f.Id
                                          AND gl.Tarih >= DATEADD(month, DATEDIFF(month, 0, GETDATE()), 0)      -- ayın 1'i 00:00:00
                                          AND gl.Tarih <  DATEADD(month, DATEDIFF(month, 0, GETDATE()) + 1, 0)  -- sonraki ayın 1'i 00:00:00
                                    ), 0) AS GirisSayiAy,
                                    ISNULL((
                                        SELECT CAST(AVG(CAST(Puan as decimal(5,2))) as decimal(3,1))
                                        FROM frMenuPuan
                                        WHERE FirmaId = f.Id
                                    ), 0) AS OrtPuan
                                    from frMenuFirma f
                                    where f.Aktif = 1 and f.BayiId = {bayiId}";

                // For bayiId 3 the query is replaced entirely. It returns every active firm
                // regardless of BayiId, with only the GirisSayi count, so the day, month,
                // missing-image and rating columns are not filled in this case.
                if (bayiId == 3)
                {
                    sql = $@"select
                                    f.*,
                                    isnull(((select count(Id) from frMenuGirisLog where FirmaId = f.Id)),0) as GirisSayi
                                    from frMenuFirma f
                                    where f.Aktif = 1";
                }

                List<frMenuFirma> liste = con.Query<frMenuFirma>(sql).ToList();

                // GorLink is built from each row's own BayiId, not from the bayiId argument, which
                // matters for the bayiId 3 query because it returns firms of all dealers. The
                // first prefix is the default, and BayiId 2, 3, 4 or 5 replace it with their own
                // prefix. Any other BayiId keeps the default, and Link is appended as is.
                foreach (var item in liste)
                {
                    item.GorLink = "https://menu.vendor-one.example/" + item.Link;
                    if (item.BayiId == 3)
                    {
                        item.GorLink = "https://www.vendor-two.example/" + item.Link;
                    }
                    if (item.BayiId == 2)
                    {
                        item.GorLink = "https://menu.vendor-three.example/" + item.Link;
                    }
                    if (item.BayiId == 4)
                    {
                        item.GorLink = "https://menu.vendor-four.example/" + item.Link;
                    }
                    if (item.BayiId == 5)
                    {
                        item.GorLink = "https://menu.vendor-five.example/" + item.Link;
                    }
                }

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuFirma>();
            }
        }

        /// <summary>
        /// Loads a firm's active categories, products and options in one round trip. When urunlu is
        /// true, it nests options under products and products under categories.
        /// </summary>
        public static List<frMenuKategori> MenuKategori(SqlConnection con, int firmaId, bool urunlu)
        {
            try
            {
                // The three SELECT statements must stay in this order, because QueryMultiple reads
                // result sets strictly in sequence: categories, then products, then options. The
                // single @firmaId parameter serves all three.
                string sql = @"
                    select * from frMenuKategori where Aktif = 1 and FirmaId = @firmaId order by Sira;
                    select * from frMenuUrun    where Aktif = 1 and FirmaId = @firmaId order by Sira;
                    select * from frMenuOpsiyon where Aktif = 1 and FirmaId = @firmaId order by Sira;";

                List<frMenuKategori> kategoriler = new List<frMenuKategori>();
                using (var multi = con.QueryMultiple(sql, new { firmaId }))
                {
                    kategoriler = multi.Read<frMenuKategori>().ToList();
                    // With urunlu false, the categories come back without Urunler set and without
                    // the empty-category filter. The product and option result sets stay unread,
                    // and the using block disposes the reader.
                    if (!urunlu) return kategoriler;

                    var urunler = multi.Read<frMenuUrun>().ToList();
                    var opsiyonlar = multi.Read<frMenuOpsiyon>().ToList();

                    // Opsiyonları ürün ID'sine göre grupla (Dictionary ile hızlı lookup)
                    var opsiyonDict = opsiyonlar
                        .GroupBy(o => o.UrunId)
                        .ToDictionary(g => g.Key, g => g.ToList());

                    // Ürünleri kategoriye göre grupla
                    var urunDict = urunler
                        .GroupBy(u => u.KategoriId)
                        .ToDictionary(g => g.Key, g => g.ToList());

                    // Kategorilere ürünleri ve ürünlere opsiyonları ekle
                    foreach (var kat in kategoriler)
                    {
                        // Products whose KategoriId matches no active category of this firm are
                        // never attached. Options whose UrunId matches no attached product are
                        // dropped the same way. Each attached product gets either the dictionary's
                        // list or a new empty list, so Opsiyonlar is never null after this loop.
                        if (urunDict.TryGetValue(kat.Id, out var katUrunler))
                        {
                            foreach (var urun in katUrunler)
                            {
                                urun.Opsiyonlar = opsiyonDict.TryGetValue(urun.Id, out var ops) ? ops : new List<frMenuOpsiyon>();
                            }
                            kat.Urunler = katUrunler;
                        }
                        else
                        {
                            kat.Urunler = new List<frMenuUrun>();
                        }
                    }

                    // Ürünü olmayan kategorileri filtrele ve sırala
                    kategoriler = kategoriler.Where(x => x.Urunler != null && x.Urunler.Count > 0).ToList();
                    // Only categories with at least one product remain. The SQL already ordered by
                    // Sira and OrderBy is stable, so categories with equal Sira keep their
                    // database order.
                    kategoriler = kategoriler.OrderBy(x => x.Sira).ToList();

                    return kategoriler;
                }
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuKategori>();
            }
        }

        /// <summary>
        /// Upcoming active events of a firm, earliest first: Tarih must be later than the server's
        /// current time. Month and day names are filled in memory by Tarih.AyAdi and Tarih.GunAdi
        /// with the language code "tr".
        /// </summary>
        public static List<frMenuEtkinlik> MenuEtkinlik(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $"select * from frMenuEtkinlik where Aktif = 1 and FirmaId = {firmaId} and Tarih > GETDATE() order by Tarih";
                List<frMenuEtkinlik> liste = con.Query<frMenuEtkinlik>(sql).ToList();
                foreach (var item in liste)
                {
                    item.AyAdi = Tarih.AyAdi(item.Tarih, "tr");
                    item.GunAdi = Tarih.GunAdi(item.Tarih, "tr");
                }
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuEtkinlik>();
            }
        }

        /// <summary>
        /// Management list of a firm's events. Unlike MenuEtkinlik it has no Aktif or future-date
        /// filter, and it sorts newest first. Failures return an empty list without logging.
        /// </summary>
        public static List<frMenuEtkinlik> MenuEtkinlikYonetim(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $"select * from frMenuEtkinlik where FirmaId = {firmaId} order by Tarih desc";
                List<frMenuEtkinlik> liste = con.Query<frMenuEtkinlik>(sql).ToList();
                foreach (var item in liste)
                {
                    item.AyAdi = Tarih.AyAdi(item.Tarih, "tr");
                    item.GunAdi = Tarih.GunAdi(item.Tarih, "tr");
                }
                return liste;
            }
            catch (Exception ex)
            {
                return new List<frMenuEtkinlik>();
            }
        }

        /// <summary>
        /// Active stories of one firm, unordered. Failures are not logged.
        /// </summary>
        public static List<frMenuStory> MenuStory(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $"select * from frMenuStory where Aktif = 1 and FirmaId = {firmaId}";
                List<frMenuStory> liste = con.Query<frMenuStory>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                return new List<frMenuStory>();
            }
        }

        /// <summary>
        /// Same loading and nesting as MenuKategori, except that categories without products are
        /// kept with an empty Urunler list and no re-sort is done. Empty categories therefore still
        /// appear in the result.
        /// </summary>
        public static List<frMenuKategori> MenuKategoriForYonetim(SqlConnection con, int firmaId, bool urunlu)
        {
            try
            {
                string sql = @"
                    select * from frMenuKategori where Aktif = 1 and FirmaId = @firmaId order by Sira;
                    select * from frMenuUrun    where Aktif = 1 and FirmaId = @firmaId order by Sira;
                    select * from frMenuOpsiyon where Aktif = 1 and FirmaId = @firmaId order by Sira;";

                List<frMenuKategori> kategoriler = new List<frMenuKategori>();
                using (var multi = con.QueryMultiple(sql, new { firmaId }))
                {
                    kategoriler = multi.Read<frMenuKategori>().ToList();
                    if (!urunlu) return kategoriler;

                    var urunler = multi.Read<frMenuUrun>().ToList();
                    var opsiyonlar = multi.Read<frMenuOpsiyon>().ToList();

                    // Opsiyonları ürün ID'sine göre grupla (Dictionary ile hızlı lookup)
                    var opsiyonDict = opsiyonlar
                        .GroupBy(o => o.UrunId)
                        .ToDictionary(g => g.Key, g => g.ToList());

                    // Ürünleri kategoriye göre grupla
                    var urunDict = urunler
                        .GroupBy(u => u.KategoriId)
                        .ToDictionary(g => g.Key, g => g.ToList());

                    // Kategorilere ürünleri ve ürünlere opsiyonları ekle
                    foreach (var kat in kategoriler)
                    {
                        if (urunDict.TryGetValue(kat.Id, out var katUrunler))
                        {
                            foreach (var urun in katUrunler)
                            {
                                urun.Opsiyonlar = opsiyonDict.TryGetValue(urun.Id, out var ops) ? ops : new List<frMenuOpsiyon>();
                            }
                            kat.Urunler = katUrunler;
                        }
                        else
                        {
                            kat.Urunler = new List<frMenuUrun>();
                        }
                    }

                    return kategoriler;
                }
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuKategori>();
            }
        }

        /// <summary>
        /// Active products of a firm, unordered, without category or option data.
        /// </summary>
        public static List<frMenuUrun> MenuUrun(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $"select * from frMenuUrun where Aktif = 1 and FirmaId = {firmaId}";
                List<frMenuUrun> liste = con.Query<frMenuUrun>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuUrun>();
            }
        }

        /// <summary>
        /// Active options of one product, filtered on both firmaId and urunId.
        /// </summary>
        public static List<frMenuOpsiyon> MenuOpsiyon(SqlConnection con, int firmaId, int urunId)
        {
            try
            {
                string sql = $"select * from frMenuOpsiyon where Aktif = 1 and FirmaId = {firmaId} and UrunId = {urunId}";
                List<frMenuOpsiyon> liste = con.Query<frMenuOpsiyon>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMenuOpsiyon>();
            }
        }

        /// <summary>
        /// Pending rows for a firm, meaning active rows with Alindi = 0. This method does not
        /// change Alindi, so repeated calls return the same rows until something else updates them.
        /// </summary>
        public static List<frAndroidCallerLog> AndroidCallerLog(SqlConnection con, int firmaId)
        {
            try
            {
                string sql = $"select * from frAndroidCallerLog where Aktif = 1 and FirmaId = {firmaId} and Alindi = 0";
                List<frAndroidCallerLog> liste = con.Query<frAndroidCallerLog>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frAndroidCallerLog>();
            }
        }

        /// <summary>
        /// All active rows, unordered.
        /// </summary>
        public static List<frPavo> Pavo(SqlConnection con)
        {
            try
            {
                string sql = "select * from frPavo where Aktif = 1";
                List<frPavo> liste = con.Query<frPavo>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frPavo>();
            }
        }

        /// <summary>
        /// Payments in a date range with branch, account and payment-type names. The inner join on
        /// frCari by SubeId drops payments whose branch row is missing. The two left joins keep
        /// payments without an account or type, giving CariAdi an empty string and OdemeTipi the
        /// text Nakit. FisSatirSayisi counts frFis lines with the same branch and receipt number.
        /// The bounds pass through Tarih.GunBasi and Tarih.GunSonu before Format.Trh, and BETWEEN
        /// includes both ends.
        /// </summary>
        public static List<Odemeler> Odemeler(SqlConnection con, DateTime bas, DateTime bit)
        {
            try
            {
                string sql = $@"select
                                o.*, 
                                s.Ad as SubeAdi,
                                isnull((c.Ad),'') as CariAdi,
                                isnull((ot.Ad),'Nakit') as OdemeTipi,
                                (select count(Id) from frFis where SubeId = o.SubeId and FisNo = o.FisNo) as FisSatirSayisi
                                from frOdeme o
                                inner join frCari s on s.Id = o.SubeId
                                left join frCari c on c.Id = o.CariId
                                left join frCari ot on ot.Id = o.OdemeTipiId
                                where o.Tarih between {Format.Trh(Tarih.GunBasi(bas), true)} and {Format.Trh(Tarih.GunSonu(bit), true)}";
                List<Odemeler> liste = con.Query<Odemeler>(sql).ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<Odemeler>();
            }
        }

        /// <summary>
        /// Pending QR orders of one table, meaning orders neither approved nor cancelled, joined to
        /// product name and unit. The inner joins drop orders whose product or unit row is missing.
        /// </summary>
        public static List<frQRSiparis> QRSiparis(SqlConnection con, int masaId)
        {
            try
            {
                string sql = $@"select q.*, u.UrunAdi, b.Birim from frQRSiparis q 
                              inner join frUrun u on u.Id = q.UrunId
                              inner join frBirim b on b.Id = u.BirimId
                              where q.MasaId = {masaId} and q.Onaylandi = 0 and q.Vazgecildi = 0";
                List<frQRSiparis> liste = con.Query<frQRSiparis>(sql).ToList();
                foreach (var item in liste)
                {
                    // A non-empty note is appended to the product name in parentheses: a product
                    // named Tea with the note "no sugar" comes back as "Tea (no sugar)". Only the
                    // returned objects change.
                    if (!String.IsNullOrEmpty(item.Aciklama))
                    {
                        if (item.Aciklama != "")
                        {
                            item.UrunAdi += " (" + item.Aciklama + ")";
                        }
                    }
                }

                return liste;
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one also passes the masaId value to Log.Yzdb.
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name,"masaId : " + masaId);
                return new List<frQRSiparis>();
            }
        }

        /// <summary>
        /// Reads the whole table with no try/catch, so any database error reaches the caller
        /// instead of becoming an empty list.
        /// </summary>
        public static List<frZMobil> TestQuavorio(SqlConnection con)
        {
            string sql = "select * from frZMobil";
            List<frZMobil> liste = con.Query<frZMobil>(sql).ToList();

            return liste;
        }

        /// <summary>
        /// Whole translation table, with no language chosen. Errors return an empty list without
        /// logging.
        /// </summary>
        public static List<frBelrivexDil> BelrivexDil(SqlConnection con)
        {
            try
            {
                string sql = "select * from frBelrivexDil";
                List<frBelrivexDil> liste = con.Query<frBelrivexDil>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                return new List<frBelrivexDil>();
            }
        }

        /// <summary>
        /// Whole translation table, each row with all its language columns. Errors are not logged.
        /// </summary>
        public static List<frQuavorioPosDil> QuavorioPosDil(SqlConnection con)
        {
            try
            {
                string sql = "select * from frQuavorioPosDil";
                List<frQuavorioPosDil> liste = con.Query<frQuavorioPosDil>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                return new List<frQuavorioPosDil>();
            }
        }

        /// <summary>
        /// Same pattern for frEpDil: every row, no ordering, and no logging on failure.
        /// </summary>
        public static List<frEpDil> EpDil(SqlConnection con)
        {
            try
            {
                string sql = "select * from frEpDil";
                List<frEpDil> liste = con.Query<frEpDil>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                return new List<frEpDil>();
            }
        }

        /// <summary>
        /// Sets snc on each row to the text for dil, falling back to the tr column. Each check
        /// replaces snc only when the wanted column is non-empty. So dil "en" with an empty en
        /// column keeps the tr text, and any dil outside az, en, ru and ar also gives tr. The
        /// checks compare dil with distinct constants, so at most one of them fires per row.
        /// </summary>
        public static List<frQuavorioPosDil> QuavorioPosDil(SqlConnection con, string dil)
        {
            try
            {
                string sql = "select * from frQuavorioPosDil";
                List<frQuavorioPosDil> liste = con.Query<frQuavorioPosDil>(sql).ToList();

                foreach (var item in liste)
                {
                    item.snc = item.tr;
                    if (dil == "az" && !String.IsNullOrEmpty(item.az)) item.snc = item.az;
                    if (dil == "en" && !String.IsNullOrEmpty(item.en)) item.snc = item.en;
                    if (dil == "ru" && !String.IsNullOrEmpty(item.ru)) item.snc = item.ru;
                    if (dil == "ar" && !String.IsNullOrEmpty(item.ar)) item.snc = item.ar;


                }

                return liste;
            }
            catch (Exception ex)
            {
                return new List<frQuavorioPosDil>();
            }
        }

        /// <summary>
        /// Same rule as QuavorioPosDil(con, dil), but the fallback language here is az instead of
        /// tr.
        /// </summary>
        public static List<frBelrivexDil> BelrivexDil(SqlConnection con, string dil)
        {
            try
            {
                string sql = "select * from frBelrivexDil";
                List<frBelrivexDil> liste = con.Query<frBelrivexDil>(sql).ToList();

                foreach (var item in liste)
                {
                    // With this fallback, dil "az" needs no check of its own. An unknown dil, or
                    // an empty wanted column, yields the az text, and when az is null, snc stays
                    // null in those cases.
                    item.snc = item.az;
                    if (dil == "tr" && !String.IsNullOrEmpty(item.tr)) item.snc = item.tr;
                    if (dil == "en" && !String.IsNullOrEmpty(item.en)) item.snc = item.en;
                    if (dil == "ru" && !String.IsNullOrEmpty(item.ru)) item.snc = item.ru;
                    if (dil == "ar" && !String.IsNullOrEmpty(item.ar)) item.snc = item.ar;


                }

                return liste;
            }
            catch (Exception ex)
            {
                return new List<frBelrivexDil>();
            }
        }

        /// <summary>
        /// Active products with category name and counter price, each with a stock figure added
        /// afterwards.
        /// </summary>
        public static List<frZUrunler> UrunlerMobil(SqlConnection con)
        {
            try
            {
                string sql = $@"select
                            u.Id as UrunId,
                            u.UrunAdi,
                            u.TezgahFiyat as Fiyat,
                            k.Kategori
                            from frUrun u 
                            inner join frKategori k on k.Id = u.KategoriId
                            where u.Aktif = 1";

                List<frZUrunler> liste = con.Query<frZUrunler>(sql).ToList();

                foreach (var item in liste)
                {
                    // VT.ListStokSay runs once per product with the current time, Ayar.SubeId and
                    // the product id, so the number of calls grows with the number of active
                    // products. Only the first returned row is used, and its EskiMiktar becomes
                    // Stok. When the call returns null or no rows, Stok is left unset.
                    List<StokModel> st = VT.ListStokSay(con, DateTime.Now, 1, Ayar.SubeId, item.UrunId, 0);

                    if (st != null)
                    {
                        if (st.Count > 0)
                        {
                            if (st.FirstOrDefault() != null)
                            {
                                item.Stok = st.FirstOrDefault().EskiMiktar;
                            }
                        }
                    }
                }


                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frZUrunler>();
            }
        }

        /// <summary>
        /// All receipt lines with this receipt number in this branch, including cancelled lines,
        /// with no ordering.
        /// </summary>
        public static List<frFis> FisDetayByFisNo(SqlConnection con, int fisNo, int subeId)
        {
            try
            {
                string sql = $@"select * from frFis where FisNo = {fisNo} and SubeId = {subeId}";

                List<frFis> liste = con.Query<frFis>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frFis>();
            }
        }

        /// <summary>
        /// Whole table, unordered.
        /// </summary>
        public static List<frTyz> Tyz(SqlConnection con)
        {
            try
            {
                List<frTyz> liste = con.Query<frTyz>("select * from frTyz").ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frTyz>();
            }
        }

        /// <summary>
        /// Builds the package dispatch report for a time window from three calls: rows with GelAl
        /// set, rows without it, and totals over both from the overload without gelAl. Those calls
        /// catch their own errors and return empty lists, so a failing query gives an empty section
        /// rather than a failed report. This method returns null only when something else throws.
        /// </summary>
        public static PaketGonderimRaporModel PaketGonderimRaporModel(SqlConnection con, DateTime bas, DateTime bit)
        {
            try
            {
                PaketGonderimRaporModel model = new PaketGonderimRaporModel()
                {
                    Bas = bas,
                    Bit = bit
                };

                model.GelAlSatirlar = PaketGonderimSatir(con, bas, bit, true);
                model.PaketSatirlar = PaketGonderimSatir(con, bas, bit, false);
                model.Toplamlar = PaketGonderimSatir(con, bas, bit);
                return model;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Export rows for unpaid package slips of the current branch within a time window. The SQL
        /// computes Odenen from frOdeme and Tutar as the sum of Miktar times SatisFiyat over the
        /// receipt lines. Tipi is GEL-AL or PAKET depending on the GelAl flag. OdemeSekli falls
        /// back to NAKİT when OdemeTipiId is 0 or names no account. BETWEEN includes both ends of
        /// the window, with their times.
        /// </summary>
        public static List<PaketGonderimExcel> PaketGonderimExcel(SqlConnection con, DateTime bas, DateTime bit)
        {
            try
            {
                List<PaketGonderimExcel> satirlar = new List<PaketGonderimExcel>();
                string sql = $@"select
                                    pf.FisNo,
                                    m.Masa as Bolge,
                                    c.Gsm1, c.Gsm2,
                                    c.Ad as Musteri,
                                    c.Adres,
                                    '' as Urun,
                                    (
                                    case 
                                    when pf.GelAl = 1 then 'GEL-AL'
                                    else 'PAKET'
                                    END
                                    ) as Tipi,
                                    pf.GonderimTarihi,
                                    pf.SiparisNot,
                                    (CASE
                                        WHEN pf.OdemeTipiId = 0 THEN 'NAKİT'
                                        ELSE isnull(((SELECT Ad from frCari where Id = pf.OdemeTipiId)),'NAKİT')
                                    END) as OdemeSekli,
                                    isnull(((select isnull((sum(Tutar)),0) from frOdeme where SubeId = {Ayar.SubeId} and FisNo = pf.FisNo)),0) as Odenen,
                                    isnull(((select sum(Miktar * SatisFiyat) from frFis where SubeId = {Ayar.SubeId} and FisNo = pf.FisNo)),0) as Tutar
                                    from frPaketFis pf
                                    inner join frCari c on c.Id = pf.CariId
                                    inner join frMasa m on m.Id = pf.PaketciId
                                    where m.SubeId = {Ayar.SubeId} and pf.SubeId = {Ayar.SubeId} and pf.FisNo > 0
                                    and pf.GonderimTarihi between '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' and '{bit.ToString("yyyy-MM-dd HH:mm:ss")}'";
                List<PaketGonderimExcel> liste = con.Query<PaketGonderimExcel>(sql).ToList();

                // Only slips with Odenen exactly 0 are exported, so paid or part-paid slips are
                // skipped, and Tarih is set only on kept rows. Each kept slip costs one extra
                // query for its lines, including cancelled lines and zero quantities. Urun gets
                // "quantity name - " per line, so two lines give for example "2 Burger - 1,500
                // Cola - ", with a trailing separator.
                foreach (var item in liste)
                {
                    if(item.Odenen == 0)
                    {
                        item.Tarih = item.GonderimTarihi.ToString("dd.MM.yyyy");
                        string strSorgu = $@"select f.Miktar, u.UrunAdi from frFis f
                                        inner join frUrun u on u.Id = f.UrunId
                                        where f.FisNo = {item.FisNo} and f.SubeId = {Ayar.SubeId}";
                        List<PaketGonderimExcelUrunSatir> urunler = con.Query<PaketGonderimExcelUrunSatir>(strSorgu).ToList();
                        foreach (var urun in urunler)
                        {
                            // Quantities are formatted with three decimals, then a trailing ",000"
                            // is removed. Under a culture with a comma decimal separator, 2
                            // becomes "2" while 1.5 stays "1,500". Under a culture with a point
                            // separator, nothing is removed.
                            item.Urun += urun.Miktar.ToString("n3").Replace(",000", "") + " " + urun.UrunAdi + " - ";
                        }

                        satirlar.Add(item);
                    }
                    
                }
                return satirlar;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<PaketGonderimExcel>();
            }
        }

        /// <summary>
        /// Product quantities summed over the unpaid slips of the current branch within a window,
        /// restricted by the GelAl flag. The first query keeps only slips whose summed payments are
        /// 0. A second query per slip then loads its lines that are not cancelled and have a
        /// positive quantity.
        /// </summary>
        public static List<PaketGonderimRaporSatir> PaketGonderimSatir(SqlConnection con, DateTime bas, DateTime bit, bool gelAl)
        {
            try
            {
                List<PaketGonderimRaporSatir> satirlar = new List<PaketGonderimRaporSatir>();
                List<PaketGonderimRaporSatir> butunSatirlar = new List<PaketGonderimRaporSatir>();
                string sql = $@"select T.FisNo from (
                                            select
                                            pf.FisNo,
                                            isnull(((select isnull((sum(Tutar)),0) from frOdeme where SubeId = {Ayar.SubeId} and FisNo = pf.FisNo)),0) as Odenen
                                            from frPaketFis pf 
                                            inner join frCari c on c.Id = pf.CariId
                                            inner join frMasa m on m.Id = pf.PaketciId
                                            where pf.GonderimTarihi between '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' and '{bit.ToString("yyyy-MM-dd HH:mm:ss")}' and pf.FisNo > 0  and pf.GelAl = {Format.Bit(gelAl)}
                                            and pf.SubeId = {Ayar.SubeId}
                                            ) as T where T.Odenen = 0";

                List<int> fisler = con.Query<int>(sql).ToList();
                foreach (int fisNo in fisler)
                {
                    string strSorgu = $@"select u.UrunAdi, f.Miktar from frFis f 
                                            inner join frUrun u on u.Id = f.UrunId
                                            where f.FisNo = {fisNo} and f.SubeId = {Ayar.SubeId} and f.Iptal = 0 and f.Miktar > 0";

                    List<PaketGonderimRaporSatir> kayitlar = con.Query<PaketGonderimRaporSatir>(strSorgu).ToList();
                    butunSatirlar.AddRange(kayitlar);
                }

                // Lines are merged by UrunAdi with a linear search. The first line seen for a name
                // is kept, and later lines add their Miktar to it, so lines of 2 and 1.5 of the
                // same product become one row of 3.5. The kept objects are the ones Dapper
                // returned, changed in place. Different products that share a name are merged too.
                foreach (var item in butunSatirlar)
                {
                    PaketGonderimRaporSatir pgrs = satirlar.Where(u => u.UrunAdi == item.UrunAdi).FirstOrDefault();
                    if(pgrs == null)
                    {
                        satirlar.Add(item);
                    }
                    else
                    {
                        pgrs.Miktar += item.Miktar;
                    }

                    
                }
                // MiktarStr uses the same "n3" format and ",000" trimming as the export, so 3.5
                // shows as "3,500" and 3 as "3" under a comma culture. The result is sorted by
                // total quantity, largest first.
                foreach (var item in satirlar)
                {
                    item.MiktarStr = item.Miktar.ToString("n3").Replace(",000", "");
                }
                return satirlar.OrderByDescending(u => u.Miktar).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<PaketGonderimRaporSatir>();
            }
        }

        /// <summary>
        /// Totals variant. It matches the gelAl overload, except that the slip query has no GelAl
        /// condition, so slips of both kinds are added together.
        /// </summary>
        public static List<PaketGonderimRaporSatir> PaketGonderimSatir(SqlConnection con, DateTime bas, DateTime bit)
        {
            try
            {
                List<PaketGonderimRaporSatir> satirlar = new List<PaketGonderimRaporSatir>();
                List<PaketGonderimRaporSatir> butunSatirlar = new List<PaketGonderimRaporSatir>();
                string sql = $@"select T.FisNo from (
                                            select
                                            pf.FisNo,
                                            isnull(((select isnull((sum(Tutar)),0) from frOdeme where SubeId = {Ayar.SubeId} and FisNo = pf.FisNo)),0) as Odenen
                                            from frPaketFis pf 
                                            inner join frCari c on c.Id = pf.CariId
                                            inner join frMasa m on m.Id = pf.PaketciId
                                            where pf.GonderimTarihi between '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' and '{bit.ToString("yyyy-MM-dd HH:mm:ss")}' and pf.FisNo > 0
                                            and pf.SubeId = {Ayar.SubeId}
                                            ) as T where T.Odenen = 0";

                List<int> fisler = con.Query<int>(sql).ToList();
                foreach (int fisNo in fisler)
                {
                    string strSorgu = $@"select u.UrunAdi, f.Miktar from frFis f 
                                            inner join frUrun u on u.Id = f.UrunId
                                            where f.FisNo = {fisNo} and f.SubeId = {Ayar.SubeId} and f.Iptal = 0 and f.Miktar > 0";

                    List<PaketGonderimRaporSatir> kayitlar = con.Query<PaketGonderimRaporSatir>(strSorgu).ToList();
                    butunSatirlar.AddRange(kayitlar);
                }

                foreach (var item in butunSatirlar)
                {
                    PaketGonderimRaporSatir pgrs = satirlar.Where(u => u.UrunAdi == item.UrunAdi).FirstOrDefault();
                    if (pgrs == null)
                    {
                        satirlar.Add(item);
                    }
                    else
                    {
                        pgrs.Miktar += item.Miktar;
                    }


                }
                foreach (var item in satirlar)
                {
                    item.MiktarStr = item.Miktar.ToString("n3").Replace(",000", "");
                }
                return satirlar.OrderByDescending(u => u.Miktar).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<PaketGonderimRaporSatir>();
            }
        }

        /// <summary>
        /// Invoices of the current branch, with optional filters and with VAT totals recomputed
        /// from each invoice's lines. tarihArasi turns on the date filter; its end is
        /// Tarih.GunSonu(bit), while bas is used with its own time. An evrakTipi or tip of 0 or
        /// less means no filter on that column.
        /// </summary>
        public static List<FaturaListeModel> Fatura(SqlConnection con, DateTime bas, DateTime bit, bool tarihArasi, int evrakTipi, int tip)
        {
            try
            {
                string sql = $@"select f.*, c.Ad as CariAdi from frFatura f
                                    inner join frCari c on c.Id = f.CariId
                                    where f.SubeId = {Ayar.SubeId} ";
                if (tarihArasi) sql += $" and f.Tarih between '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' and '{Tarih.GunSonu(bit).ToString("yyyy-MM-dd HH:mm:ss")}' ";
                if (evrakTipi > 0) sql += $" and f.EvrakTipi = {evrakTipi} ";
                if (tip > 0) sql += $" and f.Tip = {tip} ";

                List<FaturaListeModel> liste = con.Query<FaturaListeModel>(sql).ToList();

                foreach (var x in liste)
                {
                    // VT.FaturaDuzenle is called once per invoice, and its FaturaDetayList drives
                    // the totals. If the call throws or returns null, the catch turns the whole
                    // call into an empty list.
                    FaturaDetayDuzen tablo = VT.FaturaDuzenle(con, x.Id);

                    decimal kdv = 0;
                    decimal toplamFat = 0;
                    decimal kdvsizTutar = 0;

                    // Kdv always sums KdvTutari. When prices exclude VAT, KdvliTutar sums the
                    // lines' KdvliTutar and ToplamTutar is replaced by the net sum. For example,
                    // lines with KdvliTutar 118 and 59 and KdvTutari 18 and 9 give Kdv 27,
                    // KdvliTutar 177 and ToplamTutar 150. When prices include VAT, KdvliTutar sums
                    // Tutar and ToplamTutar keeps the value read from the database.
                    foreach (var y in tablo.FaturaDetayList)
                    {
                        kdv += y.KdvTutari;

                        if (!x.KdvDahil)
                        {
                            toplamFat += y.KdvliTutar;
                            kdvsizTutar += y.KdvliTutar - y.KdvTutari;
                        }
                        else
                        {
                            toplamFat += y.Tutar;
                        }

                    }

                    x.Kdv = kdv;
                    x.KdvliTutar = toplamFat;

                    if (!x.KdvDahil)
                    {
                        x.ToplamTutar = kdvsizTutar;
                    }

                    // GunSayisi is the number of whole days from today to the due date, negative
                    // once overdue: a due date ten days ago gives -10. It is set only when the due
                    // date is later than 100 days before today, so older or unset due dates leave
                    // it unchanged.
                    if (x.VadeTarihi > DateTime.Today.AddDays(-100))
                    {
                        x.GunSayisi = (x.VadeTarihi - DateTime.Today).Days;
                    }
                    // Any Tip other than IslemTipi.Giris is labelled as a sale. EvrakTipiAciklama
                    // is left unset for document types other than the three handled here.
                    x.GirisCikisTipi = x.Tip == (int)IslemTipi.Giris ? "Alış" : "Satış";
                    if (x.EvrakTipi == (int)EvrakTipi.Fis) x.EvrakTipiAciklama = "Fiş";
                    if (x.EvrakTipi == (int)EvrakTipi.Irsaliye) x.EvrakTipiAciklama = "İrsaliye";
                    if (x.EvrakTipi == (int)EvrakTipi.Fatura) x.EvrakTipiAciklama = "Fatura";
                }




                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<FaturaListeModel>();
            }
        }

        /// <summary>
        /// Tables of one hall whose Masa equals the given name. masa is sent as a Dapper parameter,
        /// so letter case in the comparison follows the column's collation.
        /// </summary>
        public static List<frMasa> MasaByName(SqlConnection con, int salonId, string masa)
        {
            try
            {
                string sql = $@"select * from frMasa where SalonId = {salonId} and Masa = @masa";

                List<frMasa> liste = con.Query<frMasa>(sql, new { masa }).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMasa>();
            }
        }

        /// <summary>
        /// Active menu entries for one program type, in SiraNo order. programTipi goes through
        /// Format.Str before it is placed in the SQL, and failures return an empty list without
        /// logging.
        /// </summary>
        public static List<MobilMenu> MobilMenu(SqlConnection con, string programTipi)
        {
            try
            {
                string sql = $"select * from MobilMenu where Aktif = 1 and ProgramTipi = {Format.Str(programTipi)} order by SiraNo";
                List<MobilMenu> liste = con.Query<MobilMenu>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                return new List<MobilMenu>();
            }
        }

        /// <summary>
        /// License overview for API firms, newest Id first. When belrivex is true, only rows whose
        /// SqlParola contains "belrivex" are listed. A null FirmaAdi makes ToUpper throw, which sends
        /// the whole call to the catch and returns an empty list.
        /// </summary>
        public static List<frApiFirma> ApiFirma(SqlConnection con, bool belrivex)
        {
            // The flag replaces the base query rather than adding to it, and the ORDER BY is
            // appended afterwards to whichever text was chosen.
            try
            {
                string sql = $"select * from frApiFirma";
                if (belrivex)
                {
                    sql = "select * from frApiFirma where SqlParola like '%belrivex%'";
                }
                sql += " order by Id desc";

                List<frApiFirma> liste = con.Query<frApiFirma>(sql).ToList();
                foreach (var item in liste)
                {
                    item.FirmaAdi = item.FirmaAdi.ToUpper();
                    item.strSonGuncelleme = item.SonGuncelleme.ToString("dd.MM.yyyy HH:mm");

                    // The same flag also picks which Genel helper formats the time elapsed since
                    // SonGuncelleme.
                    item.strSonGuncellemeFark = belrivex ? Genel.belrivexSonGuncelleme(item.SonGuncelleme) : Genel.SonGuncelleme(item.SonGuncelleme);
                    item.strLicBitisFark = "";
                    // Licence end dates up to a fixed cutoff count as unset and get no date text
                    // and an empty difference. Later dates get dd.MM.yyyy text and the day count
                    // from today, truncated toward zero. So an end 30 days ahead shows "30 gün",
                    // and one 5 days past shows "-5 gün".
                    if (item.LicBitis > new DateTime(2024, 1, 1))
                    {
                        item.strLicBitis = item.LicBitis.ToString("dd.MM.yyyy");
                        TimeSpan fark = item.LicBitis - DateTime.Today;
                        int farkGun = (int)fark.TotalDays;
                        item.strLicBitisFark = farkGun.ToString() + " gün";
                    }
                    // Makes strLicBitis an empty string rather than null for unset dates.
                    if (String.IsNullOrEmpty(item.strLicBitis))
                    {
                        item.strLicBitis = "";
                    }
                }

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frApiFirma>();
            }
        }

        /// <summary>
        /// Licences with KullaniciId 3, newest Id first, with display dates. SiraNo counts down
        /// from the list size, so with five rows the newest gets 5 and the oldest gets 1.
        /// </summary>
        public static List<frLisans> belrivexLisanslar(SqlConnection con)
        {
            try
            {
                string sql = "select * from frLisans where KullaniciId = 3 order by Id desc";

                List<frLisans> liste = con.Query<frLisans>(sql).ToList();
                int siraNo = liste.Count;
                foreach (var item in liste)
                {
                    item.SiraNo = siraNo;
                    siraNo--;
                    item.strTarih = item.Tarih.ToString("dd.MM.yyyy");
                    item.strSkt = item.SKT.ToString("dd.MM.yyyy");

                }

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frLisans>();
            }
        }

        /// <summary>
        /// Same numbering as belrivexLisanslar, but over all licences of every user.
        /// </summary>
        public static List<frLisans> enderposLisanslar(SqlConnection con)
        {
            try
            {
                string sql = "select * from frLisans order by Id desc";

                List<frLisans> liste = con.Query<frLisans>(sql).ToList();
                int siraNo = liste.Count;
                foreach (var item in liste)
                {
                    item.SiraNo = siraNo;
                    siraNo--;
                    item.strTarih = item.Tarih.ToString("dd.MM.yyyy");
                    item.strSkt = item.SKT.ToString("dd.MM.yyyy");

                }

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frLisans>();
            }
        }

        /// <summary>
        /// Licences of the licence users whose Parola equals parola, sent as a Dapper parameter,
        /// with no ordering. If several users share the value, the licences of all of them are
        /// returned.
        /// </summary>
        public static List<frLisans> Lisanslar(SqlConnection con, string parola)
        {
            try
            {
                string sql = $@"select l.* from frLisans l
                            inner join frLisansKullanici lk on lk.Id = l.KullaniciId
                            where lk.Parola = @parola";

                List<frLisans> liste = con.Query<frLisans>(sql, new { parola }).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frLisans>();
            }
        }

        /// <summary>
        /// All licences, newest first. The display fields filled by the numbered variants are not
        /// set here.
        /// </summary>
        public static List<frLisans> Lisans(SqlConnection con)
        {
            try
            {
                string sql = $@"select l.* from frLisans l order by l.Id desc";

                List<frLisans> liste = con.Query<frLisans>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frLisans>();
            }
        }

        /// <summary>
        /// All options of a product, active or not, unordered.
        /// </summary>
        public static List<frOpsiyon> Opsiyon(SqlConnection con, int urunId)
        {
            try
            {
                string sql = $@"select * from frOpsiyon where UrunId = {urunId}";

                List<frOpsiyon> liste = con.Query<frOpsiyon>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frOpsiyon>();
            }
        }

        /// <summary>
        /// Deleted receipt rows whose SilinmeTarihi lies between bas and bit as given, both ends
        /// included. Unlike Odemeler, the bounds are not first passed through Tarih.GunBasi or
        /// Tarih.GunSonu.
        /// </summary>
        public static List<frFisTemps> SilinenFis(SqlConnection con, DateTime bas, DateTime bit)
        {
            try
            {
                string sql = $"select * from frFisTemps where SilinmeTarihi between {Format.Trh(bas, true)} and {Format.Trh(bit, true)}";
                List<frFisTemps> liste = con.Query<frFisTemps>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frFisTemps>();
            }
        }

        /// <summary>
        /// Whole statement of one account in one branch, unordered and without an opening row.
        /// </summary>
        public static List<frCariEkstre> CariEkstre(SqlConnection con, int cariId, int subeId)
        {
            try
            {
                string sql = $"select * from frCariEkstre where CariId = {cariId} and SubeId = {subeId}";
                List<frCariEkstre> liste = con.Query<frCariEkstre>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frCariEkstre>();
            }
        }
        /// <summary>
        /// Same as CariEkstre for the invoiced statement table: all rows of the account and branch,
        /// unordered, with no opening row.
        /// </summary>
        public static List<frCariFaturaliEkstre> CariFaturaliEkstre(SqlConnection con, int cariId, int subeId)
        {
            try
            {
                string sql = $"select * from frCariFaturaliEkstre where CariId = {cariId} and SubeId = {subeId}";
                List<frCariFaturaliEkstre> liste = con.Query<frCariFaturaliEkstre>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frCariFaturaliEkstre>();
            }
        }

        /// <summary>
        /// Account statement with an opening balance row. The opening values are copied from the
        /// latest row dated before bas. The period rows are those with Tarih from bas up to and
        /// including bit.
        /// </summary>
        public static List<frCariFaturaliEkstre> CariFaturaliEkstre(SqlConnection con, int cariId, int subeId, DateTime bas, DateTime bit)
        {
            // The opening values are copied from a single row, not summed. All earlier rows are
            // loaded only to take the last one. Ordering by Tarih, then Id, makes that row the one
            // with the latest date, with ties going to the highest Id.
            try
            {
                string sqlAcilis = $"select * from frCariFaturaliEkstre where CariId = {cariId} and SubeId = {subeId} and Tarih < '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' order by Tarih, Id";
                List<frCariFaturaliEkstre> acilisHareketleri = con.Query<frCariFaturaliEkstre>(sqlAcilis).ToList();
                decimal acilisAl = 0;
                decimal acilisSat = 0;
                decimal acilisTahsilat = 0;
                decimal acilisOdeme = 0;
                decimal acilisB = 0;
                if(acilisHareketleri != null)
                {
                    if(acilisHareketleri.Count > 0)
                    {
                        frCariFaturaliEkstre acilis = acilisHareketleri.LastOrDefault();
                        if(acilis != null)
                        {
                            acilisB = acilis.Bakiye;
                            acilisAl = acilis.AlisTutari;
                            acilisOdeme = acilis.Odeme;
                            acilisTahsilat = acilis.Tahsilat;
                            acilisSat = acilis.SatisTutari;
                        }
                        
                    }
                }
                string sql = $"select * from frCariFaturaliEkstre where CariId = {cariId} and SubeId = {subeId} and Tarih >= '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' and Tarih <= '{bit.ToString("yyyy-MM-dd HH:mm:ss")}'";
                List<frCariFaturaliEkstre> liste = con.Query<frCariFaturaliEkstre>(sql).ToList();
                
                    //açılış hareketi
                if(acilisSat + acilisTahsilat + acilisOdeme + acilisAl + acilisB != 0)
                {
                    // The opening row is added only when the five copied values add up to
                    // something other than zero, so an account with no earlier rows gets no
                    // opening row. Its Id is 0 and its Tarih is bas.
                    var acilisHareketi = new frCariFaturaliEkstre()
                    {
                        Bakiye = acilisB,
                        Aciklama = "Açılış Bakiyesi " + bas.ToString("dd.MM.yyyy"),
                        CariId = cariId,
                        SubeId = subeId,
                        Tarih = bas,
                        Id = 0,
                        SatisTutari = acilisSat,
                        AlisTutari = acilisAl,
                        Odeme = acilisOdeme,
                        Tahsilat = acilisTahsilat
                    };
                    liste.Add(acilisHareketi);
                }
                

                // The final order is by Id, not by Tarih. The opening row with Id 0 comes before
                // any row with a positive Id, and period rows follow in Id order even when a lower
                // Id carries a later Tarih.
                List<frCariFaturaliEkstre> ekstre = liste.OrderBy(u => u.Id).ToList();
                return ekstre;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frCariFaturaliEkstre>();
            }
        }

        /// <summary>
        /// Plain account statement for a period. Earlier rows are read the same way as in the
        /// invoiced variant, and the last one supplies Borc, Alacak and Bakiye for the opening row.
        /// </summary>
        public static List<frCariEkstre> CariEkstre(SqlConnection con, int cariId, int subeId, DateTime bas, DateTime bit)
        {
            try
            {
                string sqlAcilis = $"select * from frCariEkstre where CariId = {cariId} and SubeId = {subeId} and Tarih < '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' order by Tarih, Id";
                List<frCariEkstre> acilisHareketleri = con.Query<frCariEkstre>(sqlAcilis).ToList();
                decimal acilisB = 0;
                decimal acilisA = 0;
                decimal acilisBakiye = 0;
                if (acilisHareketleri != null)
                {
                    if (acilisHareketleri.Count > 0)
                    {
                        frCariEkstre acilis = acilisHareketleri.LastOrDefault();
                        if (acilis != null)
                        {
                            acilisB = acilis.Borc;
                            acilisA = acilis.Alacak;
                            acilisBakiye = acilis.Bakiye;
                        }

                    }
                }
                string sql = $"select * from frCariEkstre where CariId = {cariId} and SubeId = {subeId} and Tarih >= '{bas.ToString("yyyy-MM-dd HH:mm:ss")}' and Tarih <= '{bit.ToString("yyyy-MM-dd HH:mm:ss")}'";
                List<frCariEkstre> liste = con.Query<frCariEkstre>(sql).ToList();

                //açılış hareketi
                var acilisHareketi = new frCariEkstre()
                {
                    Alacak = acilisA,
                    Borc = acilisB,
                    Bakiye = acilisBakiye,
                    Aciklama = "Açılış Bakiyesi " + bas.ToString("dd.MM.yyyy"),
                    CariId = cariId,
                    SubeId = subeId,
                    Tarih = bas,
                    Id = 0
                };
                // Unlike the invoiced variant, the opening row is added even when all three values
                // are zero, so the result always has at least one row unless the call fails.
                liste.Add(acilisHareketi);

                List<frCariEkstre> ekstre = liste.OrderBy(u => u.Id).ToList();
                return ekstre;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frCariEkstre>();
            }
        }

        /// <summary>
        /// User log entries of all branches with branch and user names, newest first. The inner
        /// joins drop entries whose branch or user row is missing. There is no filter or limit, so
        /// the whole table is read.
        /// </summary>
        public static List<KullaniciHareketleri> KullaniciHareketleri(SqlConnection con)
        {
            try
            {
                string sql = $@"select
                                kl.*, sb.Ad as Sube,
                                k.Ad as Kullanici
                                from frKullaniciLog kl
                                inner join frCari sb on sb.Id = kl.SubeId
                                inner join frKullanici k on k.Id = kl.KullaniciId
                                order by Tarih desc";

                List<KullaniciHareketleri> liste = con.Query<KullaniciHareketleri>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<KullaniciHareketleri>();
            }
        }

        /// <summary>
        /// Electronic invoices with account names, newest Id first. The Elektronik condition sits
        /// in the ON clause of an inner join, where it filters exactly as a WHERE would.
        /// </summary>
        public static List<frGidenEfat> eFatura(SqlConnection con)
        {
            try
            {
                string sql = @"select f.Id,  f.Tarih, f.Tutar, f.FatNo, c.Ad as Cari from frFatura f
                                    inner join frCari c on c.Id = f.CariId and f.Elektronik = 1 order by Id desc";

                List<frGidenEfat> liste = con.Query<frGidenEfat>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frGidenEfat>();
            }
        }

        /// <summary>
        /// Log rows not yet marked as sent, meaning Gon is 0 or NULL. This method does not change
        /// Gon.
        /// </summary>
        public static List<frLog> LogForGon(SqlConnection con)
        {
            try
            {
                string sql = "select * from frLog where (Gon = 0 or Gon IS NULL)";

                List<frLog> liste = con.Query<frLog>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frLog>();
            }
        }

        /// <summary>
        /// Active accounts with balances from frListCari. An account appears once for each of its
        /// frListCari rows, each with that row's SubeId.
        /// </summary>
        public static List<frListCariMobil> CariMobil(SqlConnection con)
        {
            try
            {
                string sql = @"select
                                    c.Id as CariId,
                                    c.Tip as TipId,
                                    c.Ad as CariAdi,
                                    lc.Bakiye,
                                    lc.BorcBakiye,
                                    lc.AlacakBakiye,
                                    lc.SubeId
                                    from frListCari lc
                                    inner join frCari c on c.Id = lc.CariId
                                    where c.Aktif = 1";

                List<frListCariMobil> liste = con.Query<frListCariMobil>(sql).ToList();
                // TipId codes 1, 2, 4, 5, 7 and 8 get a Turkish label, and any other code leaves
                // Tip unset.
                foreach (var item in liste)
                {
                    if (item.TipId == 1) item.Tip = "Tedarikçi";
                    if (item.TipId == 2) item.Tip = "Perakende";
                    if (item.TipId == 4) item.Tip = "Bayi";
                    if (item.TipId == 5) item.Tip = "Banka";
                    if (item.TipId == 7) item.Tip = "Şube";
                    if (item.TipId == 8) item.Tip = "Personel";
                }

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frListCariMobil>();
            }
        }

        /// <summary>
        /// Cash movements of one branch for a day, shaped for a mobile list. VT.KasaDetayCek
        /// supplies the data, and a null result or a null KasaHareketleri gives an empty list.
        /// </summary>
        public static List<frListKasaMobil> KasaMobil(SqlConnection con, int subeId, int firmaId, DateTime tarih)
        {
            try
            {
                List<MobilKasa> satirlar = new List<MobilKasa>();
                KasaDetay model = VT.KasaDetayCek(con, tarih, subeId);

                if (model != null)
                {
                    if (model.KasaHareketleri != null)
                    {
                        int sira = 0;
                        // Movements are sorted by Tarih and numbered from 1 in that order. icon
                        // and renk start as a default pair and are then set from GelirGider: Gelir
                        // is green with a right arrow, Gider red with a left arrow, and Virman
                        // gold. Within Gelir and Gider, the Tip values Banka, Banka Masraf and Çek
                        // pick specific icon names. Any other GelirGider keeps the defaults.
                        foreach (var item in model.KasaHareketleri.OrderBy(u => u.Tarih).ToList())
                        {
                            sira++;
                            string icon = "random";
                            string renk = "#ff3414";
                            string aciklama = "";
                            if (!String.IsNullOrEmpty(item.Aciklama))
                            {
                                aciklama = item.Aciklama;
                            }
                            if (item.GelirGider == "Gelir")
                            {
                                icon = "arrow-circle-right";
                                renk = "green";
                                if (item.Tip == "Banka")
                                {
                                    icon = "bankagelir";
                                }
                                if (item.Tip == "Çek")
                                {
                                    icon = "cekgelir";
                                }
                            }

                            if (item.GelirGider == "Gider")
                            {
                                icon = "arrow-circle-left";
                                renk = "#ff3414";
                                if (item.Tip == "Banka")
                                {
                                    icon = "bankagider";
                                }
                                if (item.Tip == "Banka Masraf")
                                {
                                    icon = "bankamasraf";
                                }
                                if (item.Tip == "Çek")
                                {
                                    icon = "cekgider";
                                }
                            }

                            if (item.GelirGider == "Virman")
                            {
                                icon = "random";
                                renk = "gold";
                            }

                            // Saat is empty when the time is exactly midnight; otherwise it is the
                            // time with a trailing dash, so 14:05 becomes "14:05-". TutarString is
                            // the amount with two decimals and the lira sign.
                            MobilKasa satir = new MobilKasa()
                            {
                                Sira = sira,
                                Saat = item.Tarih.ToString("HH:mm") == "00:00" ? "" : item.Tarih.ToString("HH:mm") + "-",
                                TutarString = item.Tutar.ToString("n2") + " ₺",
                                GGTip = item.GelirGider,
                                ParaTipi = item.Tip,
                                Kaynak = item.Cari,
                                Hedef = item.Hedef,
                                icon = icon,
                                renk = renk,
                                Aciklama = aciklama,
                                Tarih = item.Tarih,
                                Tutar = item.Tutar
                            };
                            satirlar.Add(satir);
                        }

                    }
                }

                // The MobilKasa rows are copied field by field into frListKasaMobil, adding
                // firmaId to each.
                var liste = new List<frListKasaMobil>();
                foreach (var item in satirlar)
                {
                    var kayit = new frListKasaMobil()
                    {
                        Kaynak = item.Kaynak,
                        Sira = item.Sira,
                        Tarih = item.Tarih,
                        GGTip = item.GGTip,
                        FirmaId = firmaId,
                        Tutar = item.Tutar,
                        TutarString = item.TutarString,
                        Saat = item.Saat,
                        renk = item.renk,
                        ParaTipi = item.ParaTipi,
                        Aciklama = item.Aciklama,
                        Hedef = item.Hedef,
                        icon = item.icon
                    };
                    liste.Add(kayit);
                }
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frListKasaMobil>();
            }
        }

        /// <summary>
        /// Asset breakdown of one branch for today: bank-type accounts with a non-zero balance plus
        /// one cash row, each with its share of the positive total.
        /// </summary>
        public static List<frListVarliklar> VarliklarMobil(SqlConnection con, int subeId, int firmaId)
        {
            try
            {
                List<MobilVarlik> satirlar = new List<MobilVarlik>();
                decimal gunBakiye = 0;
                KasaDetay model = VT.KasaDetayCek(con, DateTime.Today, subeId);
                if (model != null) gunBakiye = model.gunBakiye;
                // VT.ListCari is called with CariTipi.Banka. Only accounts with a non-zero Bakiye
                // are kept, and each gets its balance text with two decimals and the lira sign.
                List<frCari> kasalar = VT.ListCari(con, (int)CariTipi.Banka, 1, true).Where(u => u.Bakiye != 0).ToList();
                foreach (var k in kasalar)
                {
                    k.BakiyeString = k.Bakiye.ToString("n2") + " ₺";
                }

                // The cash row uses Id 0, which later gives it Sira 0 and the coins icon. Its
                // balance is gunBakiye, which stays 0 when VT.KasaDetayCek returned null.
                var nakit = new frCari()
                {
                    Id = 0,
                    Ad = "NAKİT KASA",
                    Bakiye = gunBakiye,
                    BakiyeString = gunBakiye.ToString("n2") + " ₺",
                    SiraNo = 0
                };

                kasalar.Add(nakit);

                int sira = 1;
                // The total counts only positive balances, so a negative balance gets 0 percent
                // and does not lower the other shares. Balances of 300, 100 and -50 give a total
                // of 400 and shares of 75.00, 25.00 and 0. Yuzde is the whole percent and YuzdeStr
                // has two decimals. The clamp keeps the value within 0 to 100.
                decimal toplamBakiye = kasalar.Where(u => u.Bakiye > 0).Sum(u => u.Bakiye);
                foreach (var item in kasalar.OrderByDescending(u => u.Bakiye).ToList())
                {
                    // Rows are taken from highest to lowest balance. sira starts at 1 and is
                    // raised before use, also for the cash row. So the first bank row gets 2, and
                    // the cash row's position still uses up a number even though it shows 0.
                    sira++;
                    string yuzde = "0";
                    string yuzdeStr = "0";

                    if (toplamBakiye > 0)
                    {
                        if (item.Bakiye > 0)
                        {
                            decimal oran = Math.Round(item.Bakiye / toplamBakiye * 100, 2);
                            if (oran > 100) { oran = 100; }
                            if (oran < 0) { oran = 0; }
                            yuzde = oran.ToString("n0");
                            yuzdeStr = oran.ToString("n2");
                        }

                    }

                    var varlik = new MobilVarlik()
                    {
                        Ad = item.Ad,
                        Sira = item.Id == 0 ? 0 : sira,
                        BakiyeStr = item.BakiyeString,
                        icon = item.Id == 0 ? "coins" : "university",
                        Yuzde = yuzde,
                        YuzdeStr = yuzdeStr,
                        Bakiye = item.Bakiye

                    };
                    satirlar.Add(varlik);
                }
                foreach (var item in satirlar)
                {
                    // Names longer than 23 characters are cut to 21 characters plus "...", so a
                    // 30-character name becomes 24 characters long.
                    if (item.Ad.Length > 23)
                    {
                        item.Ad = item.Ad.Substring(0, 21) + "...";
                    }
                }

                var liste = new List<frListVarliklar>();
                foreach (var item in satirlar)
                {
                    var kayit = new frListVarliklar()
                    {
                        Ad = item.Ad,
                        Sira = item.Sira,
                        Bakiye = item.Bakiye,
                        BakiyeStr = item.BakiyeStr,
                        YuzdeStr = item.YuzdeStr,
                        FirmaId = firmaId,
                        icon = item.icon,
                        Yuzde = item.Yuzde
                    };
                    liste.Add(kayit);
                }

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frListVarliklar>();
            }
        }

        /// <summary>
        /// Tasks of one firm, newest Id first, with display texts. Execution dates before a fixed
        /// cutoff count as not done and get empty texts. A date exactly at the cutoff gets the date
        /// text but no elapsed-time text, because the two checks use &lt; and &gt;.
        /// </summary>
        public static List<frGorev> enderposGorev(SqlConnection con, int id)
        {
            try
            {
                string sql = $"select * from frGorev where FirmaId = {id} order by Id desc";
                List<frGorev> liste = con.Query<frGorev>(sql).ToList();

                foreach (var item in liste)
                {
                    item.strTarih = item.Tarih.ToString("dd.MM.yyyy");
                    item.strYapilisTarihi = item.YapilisTarihi < new DateTime(2000, 1, 1) ? "" : item.YapilisTarihi.ToString("dd.MM.yyyy HH:mm");
                    item.strYapilisTarihiFark = "";
                    if (item.YapilisTarihi > new DateTime(2000, 1, 1))
                    {
                        item.strYapilisTarihiFark = Genel.SonGuncelleme(item.YapilisTarihi);
                    }
                    // Four Tip codes get Turkish labels, and any other code leaves strTip unset.
                    if (item.Tip == "LicKapat") item.strTip = "Lisans Kapat";
                    if (item.Tip == "LicAc") item.strTip = "Lisans Aç";
                    if (item.Tip == "Uyari") item.strTip = "Uyarı";
                    if (item.Tip == "KullaniciSil") item.strTip = "Kullanıcı Sil";
                }


                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frGorev>();
            }
        }

        /// <summary>
        /// Same as enderposGorev, but LicKapat gets a different label and the elapsed time comes
        /// from Genel.belrivexSonGuncelleme.
        /// </summary>
        public static List<frGorev> belrivexGorev(SqlConnection con, int id)
        {
            // Failures return an empty list without logging.
            try
            {
                string sql = $"select * from frGorev where FirmaId = {id} order by Id desc";
                List<frGorev> liste = con.Query<frGorev>(sql).ToList();

                foreach (var item in liste)
                {
                    item.strTarih = item.Tarih.ToString("dd.MM.yyyy");
                    item.strYapilisTarihi = item.YapilisTarihi < new DateTime(2000, 1, 1) ? "" : item.YapilisTarihi.ToString("dd.MM.yyyy HH:mm");
                    item.strYapilisTarihiFark = "";
                    if (item.YapilisTarihi > new DateTime(2000, 1, 1))
                    {
                        item.strYapilisTarihiFark = Genel.belrivexSonGuncelleme(item.YapilisTarihi);
                    }
                    if (item.Tip == "LicKapat") item.strTip = "Lisans Bağla";
                    if (item.Tip == "LicAc") item.strTip = "Lisans Aç";
                    if (item.Tip == "Uyari") item.strTip = "Uyarı";
                    if (item.Tip == "KullaniciSil") item.strTip = "Kullanıcı Sil";
                }


                return liste;
            }
            catch (Exception ex)
            {
                return new List<frGorev>();
            }
        }
    
        /// <summary>
        /// Open tasks (Yapildi = 0) for one DataAdi, sent as a Dapper parameter, unordered.
        /// </summary>
        public static List<frGorev> Gorev(SqlConnection con, string dataAdi)
        {
            try
            {
                string sql = "select * from frGorev where Yapildi = 0 and DataAdi = @dataAdi";
                List<frGorev> liste = con.Query<frGorev>(sql, new { dataAdi }).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frGorev>();
            }
        }

        /// <summary>
        /// Incoming notifications: all of them when id is 0 or less, otherwise only the row with
        /// that Id. Details are loaded with one query per header through BktsGelenBildirimDetay.
        /// Since that method catches its own errors, a failing detail query leaves that header with
        /// an empty Detaylar instead of failing the whole list.
        /// </summary>
        public static List<frBktsGelenBildirim> BktsGelenBildirim(SqlConnection con, int id)
        {
            try
            {
                string sql = "select * from frBktsGelenBildirim ";
                if (id > 0)
                {
                    sql += $" where Id = {id} ";
                }
                List<frBktsGelenBildirim> liste = con.Query<frBktsGelenBildirim>(sql).ToList();
                foreach (var item in liste)
                {
                    List<frBktsGelenBildirimDetay> alt = BktsGelenBildirimDetay(con, item.Id);
                    item.Detaylar = alt;
                }
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frBktsGelenBildirim>();
            }
        }

        /// <summary>
        /// Active references, unordered.
        /// </summary>
        public static List<wbReferanslar> WebReferanslar(SqlConnection con)
        {
            try
            {
                List<wbReferanslar> liste = con.Query<wbReferanslar>("select * from wbReferanslar where Aktif = 1").ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<wbReferanslar>();
            }
        }

        /// <summary>
        /// Active send-time rows for one branch, unordered.
        /// </summary>
        public static List<frGonderimSaat> GonderimSaat(SqlConnection con, int subeId)
        {
            try
            {
                List<frGonderimSaat> liste = con.Query<frGonderimSaat>($"select * from frGonderimSaat where Aktif = 1 and SubeId = {subeId}").ToList();
                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frGonderimSaat>();
            }
        }

        /// <summary>
        /// Branch prices with branch, product, category and subcategory names. The inner joins drop
        /// prices whose branch or product row is missing. The left joins keep products without a
        /// category or subcategory, leaving those names null.
        /// </summary>
        public static List<frSubeFiyat> SubeFiyat(SqlConnection con)
        {
            try
            {
                string sql = @"select
                                sf.*,
                                c.Ad as SubeAdi,
                                u.UrunAdi,
                                u.UrunKodu,
                                ktg.Kategori,
                                aktg.AltKategori
                                from frSubeFiyat sf
                                inner join frCari c on c.Id = sf.SubeId
                                inner join frUrun u on u.Id = sf.UrunId
                                left join frKategori ktg on ktg.Id = u.KategoriId
                                left join frAltKategori aktg on aktg.Id = u.AltKategoriId";

                List<frSubeFiyat> liste = con.Query<frSubeFiyat>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frSubeFiyat>();
            }
        }

        /// <summary>
        /// Details of one notification, matched on GelenBildirimId, unordered.
        /// </summary>
        public static List<frBktsGelenBildirimDetay> BktsGelenBildirimDetay(SqlConnection con, int bildirimId)
        {
            try
            {
                string sql = $"select * from frBktsGelenBildirimDetay where GelenBildirimId = {bildirimId}";
                List<frBktsGelenBildirimDetay> liste = con.Query<frBktsGelenBildirimDetay>(sql).ToList();

                return liste;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frBktsGelenBildirimDetay>();
            }
        }

        /// <summary>
        /// The user's open break, meaning a row with no BitisTarihi. If several are open,
        /// FirstOrDefault takes one without a defined order. A null result means either no open
        /// break or a failed query, and the caller cannot tell the two apart.
        /// </summary>
        public static frMola AktifMola(SqlConnection con, int kullaniciId)
        {
            try
            {
                string sql = $"SELECT * FROM frMola WHERE KullaniciId = {kullaniciId} AND BitisTarihi IS NULL";
                return con.Query<frMola>(sql).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// All open breaks of one branch, meaning rows with no BitisTarihi, unordered.
        /// </summary>
        public static List<frMola> AktifMolalar(SqlConnection con, int subeId)
        {
            try
            {
                string sql = $"SELECT * FROM frMola WHERE SubeId = {subeId} AND BitisTarihi IS NULL";
                return con.Query<frMola>(sql).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMola>();
            }
        }

        /// <summary>
        /// Breaks of a branch started from baslangic up to the end of bitis, newest first. The
        /// upper bound is bitis plus one day with a strict less-than, so when both arguments are
        /// midnights of days A and B, every break started on A through B is included.
        /// </summary>
        public static List<frMola> Molalar(SqlConnection con, int subeId, DateTime baslangic, DateTime bitis)
        {
            try
            {
                string sql = $@"SELECT * FROM frMola WHERE SubeId = {subeId}
                              AND BaslangicTarihi >= {Format.Trh(baslangic, false)} AND BaslangicTarihi < {Format.Trh(bitis.AddDays(1), false)}
                              ORDER BY BaslangicTarihi DESC";
                return con.Query<frMola>(sql).ToList();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<frMola>();
            }
        }
    }
}
