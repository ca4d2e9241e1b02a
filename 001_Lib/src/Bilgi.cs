/*
 * Reads rows from SQL Server tables through Dapper on a connection the caller passes in, mapping
 * each result to a row type. Most methods put an id or key into a select, map it, and return the
 * first row or the whole list. On any exception they return null, an empty list, 0 or false, and
 * some first hand the error to Log.Yzdb. A few methods build on others: Masa attaches its Salon,
 * PaketFis attaches its GonderimSaat, and DepozitoKontrolEt uses DepozitoUrun and
 * DepozitoUrunGetirVeyaOlustur to rebuild the deposit line of a receipt. The login lookups compare
 * name and password columns through Dapper parameters.
 */
using Dapper;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Lib
{
    //================================================================
    public class Bilgi
    {
        //==========================================================
        public static List<frFis> FisSure(SqlConnection con, int fisNo)
        {
            // Returns every frFis row with the given FisNo whose DepoId is positive. An error and
            // a receipt with no such rows both come back as an empty list, never null, so callers
            // can iterate the result directly but cannot tell the two cases apart.
            try
            {
                // The int is formatted straight into the text, so fisNo 42 gives "... and f.FisNo
                // = 42".
                string sql = string.Format("select * from frFis f where f.DepoId > 0 and f.FisNo = {0}", fisNo);
                List<frFis> listele = con.Query<frFis>(sql).ToList();
                return listele;
            }
            catch (Exception)
            {
                return new List<frFis>();
            }
        }
        //==========================================================
        public static List<frFis> FisSureSalon(SqlConnection con, int salonId)
        {
            try
            {
                // Joins each receipt row to its table and the table's hall. It keeps only rows
                // with SubeId 1 and a positive DepoId, on active tables, in halls of Tip 1, with
                // no KasiyerId set, in the requested hall. Only f.* is selected, so the mapped
                // frFis objects carry receipt columns only.
                string sql = string.Format(@"select f.* from frFis f
                                inner join frMasa m on m.Id = f.MasaId
                                inner join frSalon s on s.Id = m.SalonId
                                where f.SubeId = 1 and f.DepoId > 0
                                and m.Aktif = 1 and s.Tip = 1
                                and f.KasiyerId is null
                                and s.Id = {0}", salonId);
                List<frFis> listele = con.Query<frFis>(sql).ToList();
                return listele;
            }
            catch (Exception)
            {
                // As in FisSure, a failure gives an empty list rather than null.
                return new List<frFis>();
            }
        }
        //==========================================================
        public static MobilToken MobilTokenByToken(SqlConnection con, string token)
        {
            try
            {
                string sql = "SELECT * FROM MobilToken WHERE Token = @token";
                // With buffered: false Dapper reads rows lazily, and FirstOrDefault stops after
                // the first one, so duplicates of a token are never read. A missing token and a
                // failed query both return null, and nothing is logged.
                MobilToken mobilToken = con.Query<MobilToken>(sql, new { token = token }, buffered: false).FirstOrDefault();
                return mobilToken;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frKategori Kategori(SqlConnection con, int id)
        {
            try
            {
                // Returns the category with this Id, or null when none exists.
                string sql = string.Format("select * from frKategori where Id = {0}", id);
                frKategori tek = con.Query<frKategori>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                // GetCurrentMethod resolves to this method, so the log gets "Bilgi" and "Kategori"
                // as the class and method names. After logging, null is returned, the same value
                // as for a missing row.
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        #region Menu Bilgileri
        //==========================================================
        public static frMenuKullanici MenuKullaniciByLogin(SqlConnection con, string kullaniciAdi, string parola)
        {
            string sql = "";
            try
            {
                // Both inputs are trimmed, so spaces typed around the name or password still match
                // the stored value. A null argument throws here. The catch below turns that into a
                // null result, the same as a failed login.
                kullaniciAdi = kullaniciAdi.Trim();
                parola = parola.Trim();
                // Only rows with Aktif = 1 can log in. The password must equal the stored Parola
                // column exactly, and the first matching row wins.
                sql = "SELECT * FROM frMenuKullanici WHERE KullaniciAdi = @kullaniciAdi and Parola = @sifre and Aktif = 1";
                frMenuKullanici satir = con.Query<frMenuKullanici>(sql, new { kullaniciAdi = kullaniciAdi, sifre = parola }, buffered: false).FirstOrDefault();                
                return satir;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuKullanici MenuKullanici(SqlConnection con, int id)
        {
            try
            {
                // Looks up a menu user by Id with no active check, unlike MenuKullaniciByLogin. It
                // gives null when the user is missing or the query fails.
                string sql = string.Format("select * from frMenuKullanici where Id = {0}", id);
                frMenuKullanici tek = con.Query<frMenuKullanici>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frBekoCallBack BekoCallBack(SqlConnection con, string basketId, string terminal)
        {
            try
            {
                // Both strings go through Format.Str before they are placed in the text. The first
                // callback row for the terminal and basket pair is returned.
                string sql = string.Format("select * from frBekoCallBack where TerminalId = {0} and BasketId = {1}", Format.Str(terminal), Format.Str(basketId));
                frBekoCallBack tek = con.Query<frBekoCallBack>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static List<frBekoCallBack> BekoCallBackSepet(SqlConnection con, string terminal)
        {
            try
            {
                // Collects the terminal's callbacks that still have Status 0 and Message 'OK'.
                // Unlike FisSure, a failure returns null here, so callers must check for null as
                // well as for an empty list.
                string sql = string.Format("select * from frBekoCallBack where TerminalId = {0} and Status = 0 and Message = 'OK'", Format.Str(terminal));
                List<frBekoCallBack> liste = con.Query<frBekoCallBack>(sql).ToList();
                return liste;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuBayi MenuBayi(SqlConnection con, int firmaId)
        {
            try
            {
                // The firmaId argument is matched against frMenuBayi.Id.
                string sql = string.Format("select * from frMenuBayi where Id = {0}", firmaId);
                frMenuBayi tek = con.Query<frMenuBayi>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuFirma MenuFirma(SqlConnection con, int firmaId)
        {
            try
            {
                // Looks up the menu firm by its Id. Errors are swallowed without logging, as in
                // all the menu lookups in this region.
                string sql = string.Format("select * from frMenuFirma where Id = {0}", firmaId);
                frMenuFirma tek = con.Query<frMenuFirma>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Finds the menu firm whose Link column equals slug. MenuFirmaByLogin below uses the same
        /// column as the login name.
        /// </summary>
        public static frMenuFirma MenuFirmaByLink(SqlConnection con, string slug)
        {
            try
            {
                // The slug goes through Format.Str before it is placed in the text. With no
                // matching Link the result is null.
                string sql = string.Format("select * from frMenuFirma where Link = {0}", Format.Str(slug));
                frMenuFirma tek = con.Query<frMenuFirma>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static frMenuFirma MenuFirmaByLogin(SqlConnection con, string kullaniciAdi, string parola)
        {
            string sql = "";
            try
            {
                // Trimmed for the same reason as in MenuKullaniciByLogin. A null argument throws,
                // is caught, and ends as null.
                kullaniciAdi = kullaniciAdi.Trim();
                parola = parola.Trim();
                // A firm logs in with its Link value as the user name. Only firms with Aktif = 1
                // and an exactly matching Parola are returned.
                sql = "SELECT * FROM frMenuFirma WHERE Link = @kullaniciAdi and Parola = @sifre and Aktif = 1";
                frMenuFirma satir = con.Query<frMenuFirma>(sql, new { kullaniciAdi = kullaniciAdi, sifre = parola }, buffered: false).FirstOrDefault();
                return satir;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuEtkinlik MenuEtkinlik(SqlConnection con, int id)
        {
            try
            {
                // Returns the event row with this Id, or null on a missing row or an error.
                string sql = string.Format("select * from frMenuEtkinlik where Id = {0}", id);
                frMenuEtkinlik tek = con.Query<frMenuEtkinlik>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuUrun MenuUrun(SqlConnection con, int id)
        {
            try
            {
                // Returns the menu product with this Id, or null.
                string sql = string.Format("select * from frMenuUrun where Id = {0}", id);
                frMenuUrun tek = con.Query<frMenuUrun>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuOpsiyon MenuOpsiyon(SqlConnection con, int id)
        {
            try
            {
                // Returns the menu option with this Id, or null.
                string sql = string.Format("select * from frMenuOpsiyon where Id = {0}", id);
                frMenuOpsiyon tek = con.Query<frMenuOpsiyon>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frMenuKategori MenuKategori(SqlConnection con, int id)
        {
            try
            {
                // Returns the menu category with this Id, or null.
                string sql = string.Format("select * from frMenuKategori where Id = {0}", id);
                frMenuKategori tek = con.Query<frMenuKategori>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
        //==========================================================
        public static frYeniIskonto YeniIskontoByFisNo(SqlConnection con, int fisNo, int subeId)
        {
            try
            {
                // (Tutar + Oran) > 0 skips discount rows where both fields sum to zero. For
                // example, Tutar 0 with Oran 10 is kept, while Tutar 0 with Oran 0 is skipped.
                // Among the remaining rows for this receipt and branch, the first one is returned.
                string sql = string.Format("select * from frYeniIskonto where FisNo = {0} and SubeId = {1} and (Tutar + Oran) > 0", fisNo, subeId);
                frYeniIskonto tek = con.Query<frYeniIskonto>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frFatura Fatura(SqlConnection con, int id)
        {
            try
            {
                // Returns the invoice with this Id. A failure is logged and then returns null.
                string sql = string.Format("select * from frFatura where Id = {0}", id);
                frFatura tek = con.Query<frFatura>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frFatura FaturaBySiraNo(SqlConnection con, string siraNo)
        {
            try
            {
                string sql = "select * from frFatura where SiraNo = @siraNo";
                // A null siraNo is replaced with "", so the query then looks for rows whose SiraNo
                // is the empty string instead of failing on a null parameter.
                frFatura tek = con.Query<frFatura>(sql, new { siraNo = siraNo ?? "" }).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static int BaglantiTest(SqlConnection con)
        {
            try
            {
                // The count only proves that the connection can run a query against frKullanici.
                // Its value is read and then discarded.
                string sql = "select count(Id) from frKullanici";
                int sayi = con.Query<int>(sql).FirstOrDefault();
                // Returns 1 whenever the query ran, even when the table is empty. Any exception,
                // such as a closed server or a missing table, gives 0.
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        //==========================================================
        public static frLisansKullanici LisansKullanici(SqlConnection con, string ad, string parola)
        {
            try
            {
                // Unlike the menu logins, the name and password are not trimmed here and there is
                // no Aktif filter, so the match must be exact.
                string sql = "select * from frLisansKullanici where Kullanici = @k and Parola = @p";
                frLisansKullanici tek = con.Query<frLisansKullanici>(sql, new { k = ad, p = parola }, buffered: false).FirstOrDefault();
                return tek;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frSalon Salon(SqlConnection con, int id)
        {
            try
            {
                // Returns the hall with this Id. Masa calls it to attach the hall to a table.
                string sql = string.Format("select * from frSalon where Id = {0}", id);
                frSalon tek = con.Query<frSalon>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frYazici Yazici(SqlConnection con, int id)
        {
            try
            {
                // Returns the printer row with this Id, or null after logging an error.
                string sql = string.Format("select * from frYazici where Id = {0}", id);
                frYazici tek = con.Query<frYazici>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frUrun Urun(SqlConnection con, int Id)
        {
            try
            {
                // Returns the product with this Id, or null when it is missing or the query fails.
                string sql = string.Format("select * from frUrun where Id = {0}", Id);
                frUrun dr = con.Query<frUrun>(sql).FirstOrDefault();
                return dr;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frUrun KuverUrun(SqlConnection con)
        {
            try
            {
                // The cover-charge product name comes from the Kuver parameter. When that
                // parameter is the empty string, the name "KUVER" is used instead.
                string kuver = VT.ParamCek(con, "Kuver");
                if (kuver == "") kuver = "KUVER";
                // Only an active product with a positive TezgahFiyat counts, so a cover product
                // priced at zero is not returned.
                string sql = "select * from frUrun where UrunAdi = @kuver and Aktif = 1 and TezgahFiyat > 0";
                // If ParamCek returned null, the empty-string check above does not replace it, and
                // ?? "" makes the query look for an empty name rather than "KUVER".
                frUrun dr = con.Query<frUrun>(sql, new { kuver = kuver ?? "" }).FirstOrDefault();
                return dr;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frUrun DepozitoUrun(SqlConnection con)
        {
            try
            {
                // The deposit product name comes from the Depozito parameter, with "DEPOZITO" used
                // when the parameter is empty.
                string depozito = VT.ParamCek(con, "Depozito");
                if (depozito == "") depozito = "DEPOZITO";
                // There is no price filter here, unlike KuverUrun, so an active deposit product at
                // any price is returned.
                string sql = "select * from frUrun where UrunAdi = @depozito and Aktif = 1";
                frUrun dr = con.Query<frUrun>(sql, new { depozito = depozito ?? "" }).FirstOrDefault();
                return dr;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frUrun DepozitoUrunGetirVeyaOlustur(SqlConnection con)
        {
            try
            {
                // An existing deposit product is reused as it is, so a new one is created only
                // when DepozitoUrun finds none.
                frUrun depozitoUrun = DepozitoUrun(con);
                if (depozitoUrun != null)
                    return depozitoUrun;

                // The created product takes the name DepozitoUrun looks for (the Depozito
                // parameter, DEPOZITO when empty), so the re-read after insert finds it.
                frUrun urun = new frUrun
                {
                    UrunAdi = VT.ParamCek(con, "Depozito") == "" ? "DEPOZITO" : VT.ParamCek(con, "Depozito"),
                    TezgahFiyat = 1,
                    MasaFiyat = 1,
                    PaketFiyat = 1,
                    Aktif = true,
                    Pos = false,
                    KategoriId = 0,
                    AltKategoriId = 0,
                    BirimId = 1,
                    KdvId = 1,
                    Tipi = 0,
                    Kisim = 1,
                    SatisDepoId = 1,
                    AramadaGizle = true,
                    QRGorunmesin = true
                };
                // DB.EkleUrun inserts the new product. DepozitoUrun then reads it back, so the
                // object returned comes from the table and carries its stored Id.
                DB.EkleUrun(con, urun);
                depozitoUrun = DepozitoUrun(con);
                return depozitoUrun;
            }
            catch (Exception ex)
            {
                // Errors are logged and return null. DepozitoKontrolEt treats a null here as "no
                // deposit line".
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static bool DepozitoKontrolEt(SqlConnection con, int fisNo, int kuver, int masaId, int subeId)
        {
            // Raises a receipt to a minimum total per person by selling one deposit line for the
            // missing amount. It returns true only when that line was sold.
            try
            {
                // A DepozitoMinTutar of zero or below turns the feature off, and a receipt number
                // must be positive. Both checks return false before anything is read or changed.
                if (Ayar.DepozitoMinTutar <= 0)
                    return false;
                if (fisNo <= 0)
                    return false;

                // Kişi sayısı
                int kisiSayisi = 1;
                // The person count starts at 1 and changes only when KisiSayisiSor is set. In that
                // case a positive kuver argument wins; otherwise a positive Kuver from the first
                // frFisKuver row for the receipt is used. A zero or missing value keeps the count
                // at 1.
                if (Ayar.KisiSayisiSor)
                {
                    if (kuver > 0)
                        kisiSayisi = kuver;
                    else
                    {
                        frFisKuver kuverRow = con.Query<frFisKuver>("SELECT TOP 1 * FROM frFisKuver WHERE FisNo = @fisNo", new { fisNo }).FirstOrDefault();
                        if (kuverRow != null && kuverRow.Kuver > 0)
                            kisiSayisi = kuverRow.Kuver;
                    }
                }

                // The required minimum is persons times the per-person amount. For example, 3
                // persons at 100 give 300.
                decimal depozitoTutari = kisiSayisi * Ayar.DepozitoMinTutar;

                // Fişteki depozito hariç ürünlerin toplamı
                List<frFis> fisRows = VT.SatisBilgi(con, fisNo, 0, subeId);
                // A receipt with no rows returns false before any deposit row is deleted.
                if (fisRows == null || fisRows.Count == 0)
                    return false;

                frUrun depozitoUrunTanimi = DepozitoUrun(con);
                // With no deposit product defined, the id is 0 and the filter below keeps every
                // row.
                int depozitoUrunId = depozitoUrunTanimi?.Id ?? 0;

                // Adds up Tutar over every row that is not a deposit line. Earlier deposits are
                // left out so they do not count toward the minimum. For example, food 120, drinks
                // 80 and an old deposit of 100 give 200.
                decimal digerUrunlerToplam = fisRows
                    .Where(u => depozitoUrunId == 0 || u.UrunId != depozitoUrunId)
                    .Sum(u => u.Tutar);

                // Mevcut depozito satırlarını temizle
                if (depozitoUrunTanimi != null)
                {
                    // Each existing deposit line on the receipt is deleted before the new amount
                    // is added, so repeated calls replace the deposit instead of stacking it.
                    List<frFis> mevcutDepozitolar = fisRows
                        .Where(u => u.UrunId == depozitoUrunId).ToList();

                    // The deletes happen before the shortfall check. A receipt that now reaches
                    // the minimum on its own therefore loses its old deposit and gets no new one.
                    foreach (frFis mevcut in mevcutDepozitolar)
                        VT.Exec(con, string.Format("DELETE FROM frFis WHERE Id = {0} AND SubeId = {1}", mevcut.Id, subeId));
                }

                // Shortfall = minimum − other rows. With 300 − 200 = 100, a deposit of 100 is
                // added. With other rows totalling 350, the result is −50, so the method returns
                // false.
                decimal eklenmesiGerekenTutar = depozitoTutari - digerUrunlerToplam;
                if (eklenmesiGerekenTutar <= 0)
                    return false;

                // This may create the deposit product. If no product existed earlier, nothing was
                // deleted and every row was counted above.
                frUrun depozitoUrun = DepozitoUrunGetirVeyaOlustur(con);
                if (depozitoUrun == null)
                    return false;

                // Builds a note such as "DEPOZITO (3 Kisi x 100.00 = Min 300.00)". The n2 format
                // uses the current culture's number separators.
                string kayitNotu = string.Format("DEPOZITO ({0} Kisi x {1} = Min {2})", kisiSayisi, Ayar.DepozitoMinTutar.ToString("n2"), depozitoTutari.ToString("n2"));

                // Sells one unit of the deposit product with the shortfall as its amount, not as a
                // free item (ikram false). The sale is recorded under Login.KullaniciId on the
                // given table and branch.
                VT.Sat(con, new
                {
                    urunId = depozitoUrun.Id,
                    tutar = eklenmesiGerekenTutar,
                    fisNo,
                    masaId,
                    kullaniciId = Login.KullaniciId,
                    ikram = false,
                    adet = 1,
                    aciklama = kayitNotu,
                    subeId
                });
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and returns false. Rows deleted before the error stay
                // deleted, since these steps run outside a transaction.
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }
        //==========================================================
        public static frKullanici KullaniciMobilPavo(SqlConnection con, int parola)
        {
            try
            {
                // Matches a numeric password against Parola for active users whose YetkiTipi is 3
                // or 4, and returns the first match.
                string sql = string.Format("select * from frKullanici where Aktif = 1 and YetkiTipi in (3,4) and Parola = {0}", parola);
                frKullanici kullanici = con.Query<frKullanici>(sql).FirstOrDefault();
                return kullanici;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frCekOdeme CekOdemeByCekId(SqlConnection con, int cekId)
        {
            try
            {
                // Returns the first payment row recorded for this check id.
                string sql = string.Format("select * from frCekOdeme where CekId = {0}", cekId);
                frCekOdeme tek = con.Query<frCekOdeme>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frTepsi Tepsi(SqlConnection con, int id)
        {
            try
            {
                // Returns the tray row with this Id, or null after logging an error.
                string sql = string.Format("select * from frTepsi where Id = {0}", id);
                frTepsi tek = con.Query<frTepsi>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frPaketFis PaketFis(SqlConnection con, int subeId, int fisNo)
        {
            try
            {
                // Looks up the package receipt by branch and receipt number together.
                string sql = string.Format("select * from frPaketFis where SubeId = {0} and FisNo = {1}", subeId, fisNo);
                frPaketFis tek = con.Query<frPaketFis>(sql).FirstOrDefault();
                // The GonderimSaat property is filled from GonderimSaatId. Because GonderimSaat
                // returns null for a missing row or an error, a package receipt can come back with
                // a null GonderimSaat.
                if (tek != null)
                    tek.GonderimSaat = GonderimSaat(con, tek.GonderimSaatId);
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frOpsiyon Opsiyon(SqlConnection con, int id)
        {
            try
            {
                // Returns the option row with this Id.
                string sql = string.Format("select * from frOpsiyon where Id = {0}", id);
                frOpsiyon tek = con.Query<frOpsiyon>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frCari Cari(SqlConnection con, int id)
        {
            try
            {
                // Returns the account row with this Id.
                string sql = string.Format("select * from frCari where Id = {0}", id);
                frCari tek = con.Query<frCari>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frGonderimSaat GonderimSaat(SqlConnection con, int id)
        {
            try
            {
                // Returns the delivery-time row with this Id. PaketFis uses it to fill its
                // GonderimSaat property.
                string sql = string.Format("select * from frGonderimSaat where Id = {0}", id);
                frGonderimSaat tek = con.Query<frGonderimSaat>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frSubeFiyat SubeFiyat(SqlConnection con, int urunId, int subeId)
        {
            try
            {
                // Returns the branch-specific price row for the product. A null result means the
                // branch has no row of its own.
                string sql = string.Format("select * from frSubeFiyat where UrunId = {0} and SubeId = {1}", urunId, subeId);
                frSubeFiyat tek = con.Query<frSubeFiyat>(sql).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }

        }
        //==========================================================
        public static frSubeKodsuzList SubeKodsuz(SqlConnection con, int urunId, int subeId, string tip)
        {
            try
            {
                // The two ints are formatted into the text while tip is bound as a parameter. A
                // null tip becomes "" and so matches only rows whose Tip is empty.
                string sql = string.Format("select * from frSubeKodsuzList where UrunId = {0} and SubeId = {1} and Tip = @tip", urunId, subeId);
                frSubeKodsuzList tek = con.Query<frSubeKodsuzList>(sql, new { tip = tip ?? "" }).FirstOrDefault();
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frLisans Lisans(SqlConnection con, int id)
        {
            try
            {
                // Returns the license with this Id. Failures are not logged.
                string sql = string.Format("select * from frLisans where Id = {0}", id);
                frLisans lisans = con.Query<frLisans>(sql).FirstOrDefault();
                return lisans;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frApiFirma ApiFirma(SqlConnection con, string data)
        {
            try
            {
                // Matches the SQLData column exactly, with a null argument treated as "".
                string sql = "select * from frApiFirma where SQLData = @data";
                frApiFirma firma = con.Query<frApiFirma>(sql, new { data = data ?? "" }).FirstOrDefault();
                return firma;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frYazarkasa Yazarkasa(SqlConnection con, string data)
        {
            try
            {
                // Finds the cash register row whose SqlData equals the argument after Format.Str.
                string sql = string.Format("select * from frYazarkasa where SqlData = {0}", Format.Str(data));
                frYazarkasa yazarkasa = con.Query<frYazarkasa>(sql).FirstOrDefault();
                return yazarkasa;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frYazarkasa YazarkasaBySN(SqlConnection con, string sn)
        {
            try
            {
                // The same lookup as Yazarkasa, but keyed on the SN column.
                string sql = string.Format("select * from frYazarkasa where SN = {0}", Format.Str(sn));
                frYazarkasa yazarkasa = con.Query<frYazarkasa>(sql).FirstOrDefault();
                return yazarkasa;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frTicari1 Ticari1(SqlConnection con, string data)
        {
            try
            {
                // Returns the first frTicari1 row whose SqlData matches the argument.
                string sql = string.Format("select * from frTicari1 where SqlData = {0}", Format.Str(data));
                frTicari1 yazarkasa = con.Query<frTicari1>(sql).FirstOrDefault();
                return yazarkasa;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frLic Lic(SqlConnection con, string donanimKimlik)
        {
            try
            {
                // The donanimKimlik argument is compared with the Md5 column.
                string sql = string.Format("select * from frLic where Md5 = {0}", Format.Str(donanimKimlik));
                frLic yazarkasa = con.Query<frLic>(sql).FirstOrDefault();
                return yazarkasa;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frTriaKasa TriaLic(SqlConnection con, string donanimKimlik)
        {
            try
            {
                // The donanimKimlik argument is compared with the CDS column of frTriaKasa.
                string sql = string.Format("select * from frTriaKasa where CDS = {0}", Format.Str(donanimKimlik));
                frTriaKasa yazarkasa = con.Query<frTriaKasa>(sql).FirstOrDefault();
                return yazarkasa;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frLisansDonanim LisansDonanim(SqlConnection con, int lisansId)
        {
            try
            {
                // Returns the first hardware row for the license. Failures are not logged.
                string sql = string.Format("select * from frLisansDonanim where LisansId = {0}", lisansId);
                frLisansDonanim don = con.Query<frLisansDonanim>(sql).FirstOrDefault();
                return don;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //==========================================================
        public static frApiFirma ApiFirma(SqlConnection con, string username, string pass)
        {
            try
            {
                string sql = "";
                // The user name is tried first as a Gsm value, then as an Email value. Both
                // queries use the same password and require Aktif = 1, so either a phone number or
                // an email address logs the firm in.
                sql = "select * from frApiFirma where Gsm = @u and Parola = @p and Aktif = 1";
                frApiFirma firma = con.Query<frApiFirma>(sql, new { u = username, p = pass }).FirstOrDefault();
                if (firma == null)
                {
                    sql = "select * from frApiFirma where Email = @u and Parola = @p and Aktif = 1";
                    firma = con.Query<frApiFirma>(sql, new { u = username, p = pass }).FirstOrDefault();
                }

                if (firma != null)
                {
                    // The display fields are filled only for a found firm. The format "dd.MM.yyyy
                    // HH:mm" gives two-digit day, month, hour and minute with a four-digit year.
                    // The second field comes from Genel.SonGuncelleme.
                    firma.strSonGuncelleme = firma.SonGuncelleme.ToString("dd.MM.yyyy HH:mm");
                    firma.strSonGuncellemeFark = Genel.SonGuncelleme(firma.SonGuncelleme);
                }
                return firma;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static FmGirisModel SpsKullanici(SqlConnection con, string username, string pass)
        {
            try
            {
                string sql = "";
                // Tries a direct account first. ProjeSayisi counts the KullaniciIliskiliVeritabani
                // rows for the user with Dashboard = 1.
                sql = @"SELECT
                                    k.Id, k.KullaniciAdi, k.Sifre, k.AdSoyad,
                                    (select count(Id) from KullaniciIliskiliVeritabani where KullaniciID = k.Id and Dashboard = 1) as ProjeSayisi
                                    FROM Kullanici k where k.KullaniciAdi = @u and k.Sifre = @p";
                // Both inputs are trimmed. A null argument throws, is logged by the catch, and
                // returns null.
                FmGirisModel kul = con.Query<FmGirisModel>(sql, new { u = username.Trim(), p = pass.Trim() }).FirstOrDefault();
                if (kul == null)
                {
                    // When no direct account matches, the same credentials are tried against the
                    // FmPersonel Parola column.
                    sql = "select * from FmPersonel where KullaniciAdi = @u and Parola = @p";
                    FmPersonel p = con.Query<FmPersonel>(sql, new { u = username.Trim(), p = pass.Trim() }).FirstOrDefault();
                    if (p != null)
                    {
                        // The staff row's KullaniciId selects the owning account in the same shape
                        // as the first query.
                        sql = string.Format(@"SELECT
                                    k.Id, k.KullaniciAdi, k.Sifre, k.AdSoyad,
                                    (select count(Id) from KullaniciIliskiliVeritabani where KullaniciID = k.Id and Dashboard = 1) as ProjeSayisi
                                    FROM Kullanici k where k.Id = {0}", p.KullaniciId);
                        FmGirisModel pKul = con.Query<FmGirisModel>(sql).FirstOrDefault();
                        if (pKul != null)
                        {
                            // A staff login returns the owner's Id, user name, Sifre and
                            // ProjeSayisi. It replaces AdSoyad with the staff name and takes
                            // KendisineAtanan and Raporlar from the staff row.
                            pKul.AdSoyad = p.PersonelAdi;
                            pKul.KendisineAtanan = p.KendisineAtanan;
                            pKul.Personel = p.PersonelAdi;
                            pKul.Raporlar = p.Raporlar;
                            pKul.Tipi = "Personel";
                            return pKul;
                        }
                    }
                }
                else
                {
                    // A direct account always gets Raporlar true, KendisineAtanan false, an empty
                    // Personel and Tipi "Tesis".
                    kul.Raporlar = true;
                    kul.Personel = "";
                    kul.KendisineAtanan = false;
                    kul.Tipi = "Tesis";
                    return kul;
                }
                // Reached when neither table matches, or when a staff row points to a Kullanici Id
                // that has no row.
                return null;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public class FmPersonel
        {
            /// <summary>
            /// Columns of FmPersonel read by SpsKullanici. KullaniciId is matched against
            /// Kullanici.Id to find the owning account.
            /// </summary>
            public int Id { get; set; }
            public int KullaniciId { get; set; }
            public string KullaniciAdi { get; set; }
            public string Parola { get; set; }
            public bool KendisineAtanan { get; set; }
            public bool Raporlar { get; set; }
            public string PersonelAdi { get; set; }
        }
        //==========================================================
        public class FmGirisModel
        {
            /// <summary>
            /// These five properties are filled from the SpsKullanici SELECT column names.
            /// </summary>
            public int Id { get; set; }
            public string KullaniciAdi { get; set; }
            public string Sifre { get; set; }
            public string AdSoyad { get; set; }
            public int ProjeSayisi { get; set; }

            /// <summary>
            /// These four are not selected. SpsKullanici sets them in code depending on whether the
            /// login was direct or through a staff row.
            /// </summary>
            public string Personel { get; set; }
            public bool Raporlar { get; set; }
            public bool KendisineAtanan { get; set; }
            public string Tipi { get; set; }
        }
        //==========================================================
        public static frApiFirma ApiFirma(SqlConnection con, int id)
        {
            try
            {
                // Returns the firm with this Id. Unlike the login overload, it leaves
                // strSonGuncelleme and strSonGuncellemeFark unfilled.
                string sql = string.Format("select * from frApiFirma where Id = {0}", id);
                frApiFirma firma = con.Query<frApiFirma>(sql).FirstOrDefault();
                return firma;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
        public static frMasa Masa(SqlConnection con, int id)
        {
            try
            {
                // Returns the table with this Id, or null.
                string sql = string.Format("select * from frMasa where Id = {0}", id);
                frMasa tek = con.Query<frMasa>(sql).FirstOrDefault();
                if (tek != null)
                {
                    // The hall is attached only when Salon finds it. Otherwise the table's Salon
                    // property keeps whatever value the mapping gave it.
                    frSalon salon = Salon(con, tek.SalonId);
                    if (salon != null)
                        tek.Salon = salon;
                }
                return tek;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        //==========================================================
    }
    //========================================================================
}
