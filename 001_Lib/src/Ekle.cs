/*
 * Writes records into SQL Server tables, with one static method per table, and each method returns
 * an int. The usual shape works like this: an entity whose Id is above zero is written back by an
 * UPDATE keyed on that Id, and that Id is returned. Otherwise an INSERT followed by SELECT
 * SCOPE_IDENTITY() in the same batch yields the new key through Dapper's Query<int>. Values mostly
 * enter the SQL text through the Format helpers, and a few methods bind Dapper parameters instead.
 * Every method catches its own exceptions and returns 0. Cari is the one method that calls
 * another, KullaniciLog, which reads Login.Kullanicim and Ayar.SubeId.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using Dapper;

namespace Lib
{
    /// <summary>
    /// Holds no fields or instance state; every member is static and gets its connection from the
    /// caller, so opening, closing and any transaction around a series of calls belong to the
    /// caller. The methods never open the connection themselves: Dapper opens a closed connection
    /// for the length of one call and closes it again, and leaves an already open one as it is.
    /// Because each method is a separate round trip, two calls in a row are not atomic unless the
    /// caller wraps them.
    /// </summary>
    public class Ekle
    {
        /// <summary>
        /// Inserts a MobilToken row and returns its new Id. There is no update path, so an entity
        /// that already carries an Id is returned unchanged and nothing is written. OlusturmaTarihi
        /// comes from the database server clock through GETDATE(), while SonGecerlilik is taken
        /// from the entity. On any exception only the message is handed to Log.V1Logla, unlike most
        /// methods here, which log through Log.Yzdb with the connection, and the result is 0.
        /// </summary>
        public static int MobilToken(SqlConnection con, MobilToken t)
        {
            try
            {
                // An Id above zero is treated as already stored: the method returns it without
                // touching the table, so changed token fields on a saved object are never written
                // by this method.
                if (t.Id > 0) return t.Id;

                // SELECT SCOPE_IDENTITY() runs in the same batch as the INSERT, so it returns the
                // identity generated by this statement in this scope, not one produced by a
                // trigger on another table or by another session.
                string sql = $@"INSERT INTO [dbo].[MobilToken]
                                                   ([Token]
                                                   ,[DataAdi]
                                                   ,[FirmaId]
                                                   ,[Bayi]
                                                   ,[ProgramTipi]
                                                   ,[SonGecerlilik]
                                                   ,[OlusturmaTarihi])
                                             VALUES
                                                   ({Format.Str(t.Token)}
                                                   ,{Format.Str(t.DataAdi)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.Bayi)}
                                                   ,{Format.Str(t.ProgramTipi)}
                                                   ,{Format.Trh(t.SonGecerlilik, true)}
                                                   ,GETDATE()
                                                   ) SELECT SCOPE_IDENTITY()";

                // Query<int> reads the single scalar row the SELECT produces. FirstOrDefault would
                // give 0 only if no row came back, which matches the 0 the catch returns, so
                // callers see one not-saved value.
                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                // MethodBase.GetCurrentMethod() passes this method's reflection info to the
                // logger. Only ex.Message is kept, so the stack trace and inner exceptions are not
                // passed on.
                Log.V1Logla(MethodBase.GetCurrentMethod(), "MobilToken", ex.Message);
                // Returning 0 instead of rethrowing means the caller never sees the exception;
                // comparing the result with 0 is the only way to detect the failure.
                return 0;
            }
        }
        /// <summary>
        /// Appends one MobilV1Log row with the server's current time as Tarih and returns the new
        /// Id. As in MobilToken, an object that already has an Id is returned as it is, with no
        /// update. A failure is swallowed with no logging at all and 0 is returned, so the zero is
        /// the only trace a caller gets.
        /// </summary>
        public static int MobilV1Log(SqlConnection con, MobilV1Log t)
        {
            try
            {
                if (t.Id > 0) return t.Id;

                // Only Method, DataAdi and Detay come from the object. Tarih is fixed by the
                // server at insert time, so the stored time is when the row reached the database
                // rather than when the object was built.
                string sql = $@"INSERT INTO [dbo].[MobilV1Log]
                                                   ([Tarih]
                                                   ,[Method]
                                                   ,[DataAdi]
                                                   ,[Detay])
                                             VALUES
                                                   (GETDATE()
                                                   ,{Format.Str(t.Method)}
                                                   ,{Format.Str(t.DataAdi)}
                                                   ,{Format.Str(t.Detay)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                // The exception is dropped without any Log call, unlike MobilToken above.
                return 0;
            }
        }
        /// <summary>
        /// Saves an frMenuFirma row: an UPDATE of the listed columns when Id is positive, otherwise
        /// an INSERT that returns the new Id. The two statements do not cover the same columns. The
        /// INSERT sets OlusturmaTarihi to GETDATE(), forces Aktif to 1 and stores BayiId, while the
        /// UPDATE takes Aktif from the object and leaves OlusturmaTarihi and BayiId as they were.
        /// Errors are recorded through Log.Yzdb with the class and method names and end in 0.
        /// </summary>
        public static int MenuFirma(SqlConnection con, frMenuFirma t)
        {
            try
            {
                // With a positive Id the row is rewritten in full from the object, so any property
                // left at its default on the object overwrites the stored value. Load the row
                // first when only some fields should change.
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frMenuFirma]
                                               SET [Aktif] = {Format.Bit(t.Aktif)}
                                                  ,[Ad] = {Format.Str(t.Ad)}
                                                  ,[Yetkili] = {Format.Str(t.Yetkili)}
                                                  ,[Telefon] = {Format.Str(t.Telefon)}
                                                  ,[Telefon2] = {Format.Str(t.Telefon2)}
                                                  ,[SKT] = {Format.Trh(t.SKT, false)}
                                                  ,[SQLData] = {Format.Str(t.SQLData)}
                                                  ,[Parola] = {Format.Str(t.Parola)}
                                                  ,[Link] = {Format.Str(t.Link)}
                                                  ,[Adres] = {Format.Str(t.Adres)}
                                                  ,[Instagram] = {Format.Str(t.Instagram)}
                                                  ,[Whatsapp] = {Format.Str(t.Whatsapp)}
                                                  ,[WifiAd] = {Format.Str(t.WifiAd)}
                                                  ,[WifiParola] = {Format.Str(t.WifiParola)}
                                                  ,[AcilisKapanis] = {Format.Str(t.AcilisKapanis)}
                                                  ,[MapLink] = {Format.Str(t.MapLink)}
                                                  ,[TikTok] = {Format.Str(t.TikTok)}
                                                  ,[RezTel] = {Format.Str(t.RezTel)}
                                                  ,[Aciklama] = {Format.Str(t.Aciklama)}
                                                  ,[Dil] = {Format.Str(t.Dil)}
                                                  ,[PaketTel] = {Format.Str(t.PaketTel)}
                                                  ,[ParaBirim] = {Format.Str(t.ParaBirim)}
                                                  ,[KapaliGun] = {Format.Str(t.KapaliGun)}
                                                  ,[TemaId] = {t.TemaId}
                                 WHERE Id = {t.Id}";

                    // The affected-row count is not checked. If no row has this Id the UPDATE
                    // changes nothing, yet t.Id is still returned as though the save had happened.
                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // Aktif is written as the literal 1, so a new row starts active regardless of
                // t.Aktif. TemaId and BayiId are plain integers placed straight into the text
                // without a Format helper.
                string sql = $@"INSERT INTO [dbo].[frMenuFirma]
                                                   ([Aktif]
                                                   ,[Ad]
                                                   ,[Yetkili]
                                                   ,[Telefon]
                                                   ,[Telefon2]
                                                   ,[SKT]
                                                   ,[SQLData]
                                                   ,[OlusturmaTarihi]
                                                   ,[Parola]
                                                   ,[Link]
                                                   ,[Adres]
                                                   ,[Instagram]
                                                   ,[Whatsapp]
                                                   ,[WifiAd]
                                                   ,[WifiParola]
                                                   ,[AcilisKapanis]
                                                   ,[MapLink]
                                                   ,[TikTok]
                                                   ,[RezTel]
                                                   ,[Aciklama]
                                                   ,[Dil]
                                                   ,[PaketTel]
                                                   ,[ParaBirim]
                                                   ,[KapaliGun]
                                                   ,[BayiId]
                                                   ,[TemaId])
                                             VALUES
                                                   (1
                                                   ,{Format.Str(t.Ad)}
                                                   ,{Format.Str(t.Yetkili)}
                                                   ,{Format.Str(t.Telefon)}
                                                   ,{Format.Str(t.Telefon2)}
                                                   ,{Format.Trh(t.SKT, false)}
                                                   ,{Format.Str(t.SQLData)}
                                                   ,GETDATE()
                                                   ,{Format.Str(t.Parola)}
                                                   ,{Format.Str(t.Link)}
                                                   ,{Format.Str(t.Adres)}
                                                   ,{Format.Str(t.Instagram)}
                                                   ,{Format.Str(t.Whatsapp)}
                                                   ,{Format.Str(t.WifiAd)}
                                                   ,{Format.Str(t.WifiParola)}
                                                   ,{Format.Str(t.AcilisKapanis)}
                                                   ,{Format.Str(t.MapLink)}
                                                   ,{Format.Str(t.TikTok)}
                                                   ,{Format.Str(t.RezTel)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Str(t.Dil)}
                                                   ,{Format.Str(t.PaketTel)}
                                                   ,{Format.Str(t.ParaBirim)}
                                                   ,{Format.Str(t.KapaliGun)}
                                                   ,{t.BayiId}
                                                   ,{t.TemaId}
                                                   ) SELECT SCOPE_IDENTITY()";

                // Only the new key is returned; t.Id is not set on the object. A caller that saves
                // the same object again without copying this value back into t.Id will insert a
                // second row instead of updating the first.
                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                // The declaring type and method names come from reflection, which gives Ekle and
                // MenuFirma here. The same call appears in most methods below, so each one logs
                // under its own name without hard-coding it.
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves a row of frMenuAbonelik. An UPDATE writes every listed column from the object,
        /// including IslemTarihi. An INSERT instead stamps IslemTarihi with GETDATE() and ignores
        /// the object's value. Tutar goes through Format.Dec, while FirmaId, EkGun and
        /// CrmKullaniciId are interpolated as plain numbers. Exceptions are swallowed without
        /// logging and return 0.
        /// </summary>
        public static int FirmaHareket(SqlConnection con, frMenuAbonelik t)
        {
            try
            {
                // The update branch returns t.Id whether or not a row matched, the same as in
                // MenuFirma.
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frMenuAbonelik]
                                           SET [FirmaId] = {t.FirmaId}
                                              ,[IslemTarihi] = {Format.Trh(t.IslemTarihi, true)}
                                              ,[EkGun] = {t.EkGun}
                                              ,[CrmKullaniciId] = {t.CrmKullaniciId}
                                              ,[Tutar] = {Format.Dec(t.Tutar)}
                                              ,[Kaynak] = {Format.Str(t.Kaynak)}
                                         WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // The insert leaves the record date to the server clock. The first IslemTarihi is
                // therefore the moment of saving, and only a later update can set it to another
                // value.
                string sql = $@"INSERT INTO [dbo].[frMenuAbonelik]
                                                   ([FirmaId]
                                                   ,[IslemTarihi]
                                                   ,[EkGun]
                                                   ,[CrmKullaniciId]
                                                   ,[Tutar]
                                                   ,[Kaynak])
                                             VALUES
                                                   ({t.FirmaId}
                                                   ,GETDATE()
                                                   ,{t.EkGun}
                                                   ,{t.CrmKullaniciId}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Str(t.Kaynak)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Saves an frMenuKategori row. The UPDATE copies Aktif, Goster and the six Ad columns from
        /// the object. The INSERT fixes Aktif and Goster to 1 and Icon to an empty string, whatever
        /// the object holds. UstId, UstIdEp and EpId are written as plain integers with no lookup,
        /// so nothing here checks that they point at existing rows.
        /// </summary>
        public static int MenuKategori(SqlConnection con, frMenuKategori t)
        {
            try
            {
                // Icon is not in the UPDATE list. The value set at insert time, an empty string
                // unless something else changes it, stays untouched by later saves through this
                // method.
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frMenuKategori]
                                               SET [Aktif] = {Format.Bit(t.Aktif)}
                                                  ,[FirmaId] = {t.FirmaId}
                                                  ,[Sira] = {t.Sira}
                                                  ,[AdTr] = {Format.Str(t.AdTr)}
                                                  ,[AdEn] = {Format.Str(t.AdEn)}
                                                  ,[AdRu] = {Format.Str(t.AdRu)}
                                                  ,[AdAr] = {Format.Str(t.AdAr)}
                                                  ,[AdAz] = {Format.Str(t.AdAz)}
                                                  ,[AdDe] = {Format.Str(t.AdDe)}
                                                  ,[Goster] = {Format.Bit(t.Goster)}
                                                  ,[EpId] = {t.EpId}
                                                  ,[Gpt] = {Format.Bit(t.Gpt)}
                                                  ,[UstId] = {t.UstId}
                                                  ,[UstIdEp] = {t.UstIdEp}
                                                  ,[Resim] = {Format.Str(t.Resim)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // Goster is written as 1 here even when t.Goster is false. Only a later save with
                // a positive Id stores the object's own value.
                string sql = $@"INSERT INTO [dbo].[frMenuKategori]
                                                   ([Aktif]
                                                   ,[FirmaId]
                                                   ,[Sira]
                                                   ,[Icon]
                                                   ,[AdTr]
                                                   ,[AdEn]
                                                   ,[AdRu]
                                                   ,[AdAr]
                                                   ,[AdAz]
                                                   ,[AdDe]
                                                   ,[Goster]
                                                   ,[EpId]
                                                   ,[Gpt]
                                                   ,[UstId]
                                                   ,[UstIdEp]
                                                   ,[Resim])
                                             VALUES
                                                   (1
                                                   ,{t.FirmaId}
                                                   ,{t.Sira}
                                                   ,''
                                                   ,{Format.Str(t.AdTr)}
                                                   ,{Format.Str(t.AdEn)}
                                                   ,{Format.Str(t.AdRu)}
                                                   ,{Format.Str(t.AdAr)}
                                                   ,{Format.Str(t.AdAz)}
                                                   ,{Format.Str(t.AdDe)}
                                                   ,1
                                                   ,{t.EpId}
                                                   ,{Format.Bit(t.Gpt)}
                                                   ,{t.UstId}
                                                   ,{t.UstIdEp}
                                                   ,{Format.Str(t.Resim)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves an frMenuOpsiyon row carrying FirmaId and UrunId, six Ad columns, six Aciklama
        /// columns and Fiyat through Format.Dec. The UPDATE and INSERT cover the same columns,
        /// except that the INSERT forces Aktif to 1 instead of reading t.Aktif. Errors are logged
        /// through Log.Yzdb and return 0.
        /// </summary>
        public static int MenuOpsiyon(SqlConnection con, frMenuOpsiyon t)
        {
            try
            {
                // Every column, including FirmaId and UrunId, is overwritten on update from the
                // object, so a stale object sent back here replaces the current values of all of
                // them.
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frMenuOpsiyon]
                                           SET [Aktif] = {Format.Bit(t.Aktif)}
                                              ,[FirmaId] = {t.FirmaId}
                                              ,[UrunId] = {t.UrunId}
                                              ,[Sira] = {t.Sira}
                                              ,[AdTr] = {Format.Str(t.AdTr)}
                                              ,[AdEn] = {Format.Str(t.AdEn)}
                                              ,[AdRu] = {Format.Str(t.AdRu)}
                                              ,[AdAr] = {Format.Str(t.AdAr)}
                                              ,[AdAz] = {Format.Str(t.AdAz)}
                                              ,[AdDe] = {Format.Str(t.AdDe)}
                                              ,[Fiyat] = {Format.Dec(t.Fiyat)}
                                              ,[EpId] = {t.EpId}
                                              ,[Gpt] = {Format.Bit(t.Gpt)}
                                              ,[AciklamaTr] = {Format.Str(t.AciklamaTr)}
                                              ,[AciklamaEn] = {Format.Str(t.AciklamaEn)}
                                              ,[AciklamaRu] = {Format.Str(t.AciklamaRu)}
                                              ,[AciklamaAr] = {Format.Str(t.AciklamaAr)}
                                              ,[AciklamaAz] = {Format.Str(t.AciklamaAz)}
                                              ,[AciklamaDe] = {Format.Str(t.AciklamaDe)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // Apart from Aktif, each value comes from the object. Sira is interpolated as a
                // number, so the order among rows depends entirely on what the caller assigns.
                string sql = $@"INSERT INTO [dbo].[frMenuOpsiyon]
                                                   ([Aktif]
                                                   ,[FirmaId]
                                                   ,[UrunId]
                                                   ,[Sira]
                                                   ,[AdTr]
                                                   ,[AdEn]
                                                   ,[AdRu]
                                                   ,[AdAr]
                                                   ,[AdAz]
                                                   ,[AdDe]
                                                   ,[Fiyat]
                                                   ,[EpId]
                                                   ,[Gpt]
                                                   ,[AciklamaTr]
                                                   ,[AciklamaEn]
                                                   ,[AciklamaRu]
                                                   ,[AciklamaAr]
                                                   ,[AciklamaAz]
                                                   ,[AciklamaDe])
                                             VALUES
                                                   (1
                                                   ,{t.FirmaId}
                                                   ,{t.UrunId}
                                                   ,{t.Sira}
                                                   ,{Format.Str(t.AdTr)}
                                                   ,{Format.Str(t.AdEn)}
                                                   ,{Format.Str(t.AdRu)}
                                                   ,{Format.Str(t.AdAr)}
                                                   ,{Format.Str(t.AdAz)}
                                                   ,{Format.Str(t.AdDe)}
                                                   ,{Format.Dec(t.Fiyat)}
                                                   ,{t.EpId}
                                                   ,{Format.Bit(t.Gpt)}
                                                   ,{Format.Str(t.AciklamaTr)}
                                                   ,{Format.Str(t.AciklamaEn)}
                                                   ,{Format.Str(t.AciklamaRu)}
                                                   ,{Format.Str(t.AciklamaAr)}
                                                   ,{Format.Str(t.AciklamaAz)}
                                                   ,{Format.Str(t.AciklamaDe)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves an frMenuUrun row. The UPDATE writes every listed column from the object. The
        /// INSERT fixes Aktif and Goster to 1 and Resim to an empty string, so a Resim value set
        /// before the first save is not stored until a second save with the new Id. Fiyat and
        /// IndirimsizFiyat go through Format.Dec, Sure is interpolated as a number and Aci goes
        /// through Format.Bit.
        /// </summary>
        public static int MenuUrun(SqlConnection con, frMenuUrun t)
        {
            try
            {
                // With a positive Id the stored row is replaced column by column from the object,
                // including KategoriId. The Id is returned without checking that a row was found.
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frMenuUrun]
                                               SET [Aktif] = {Format.Bit(t.Aktif)}
                                                  ,[FirmaId] = {t.FirmaId}
                                                  ,[Goster] = {Format.Bit(t.Goster)}
                                                  ,[Sira] = {t.Sira}
                                                  ,[EpId] = {t.EpId}
                                                  ,[AdTr] = {Format.Str(t.AdTr)}
                                                  ,[AdEn] = {Format.Str(t.AdEn)}
                                                  ,[AdRu] = {Format.Str(t.AdRu)}
                                                  ,[AdAr] = {Format.Str(t.AdAr)}
                                                  ,[AdAz] = {Format.Str(t.AdAz)}
                                                  ,[AdDe] = {Format.Str(t.AdDe)}
                                                  ,[AciklamaTr] = {Format.Str(t.AciklamaTr)}
                                                  ,[AciklamaEn] = {Format.Str(t.AciklamaEn)}
                                                  ,[AciklamaRu] = {Format.Str(t.AciklamaRu)}
                                                  ,[AciklamaAr] = {Format.Str(t.AciklamaAr)}
                                                  ,[AciklamaAz] = {Format.Str(t.AciklamaAz)}
                                                  ,[AciklamaDe] = {Format.Str(t.AciklamaDe)}
                                                  ,[Sure] = {t.Sure}
                                                  ,[Aci] = {Format.Bit(t.Aci)}
                                                  ,[Resim] = {Format.Str(t.Resim)}
                                                  ,[Fiyat] = {Format.Dec(t.Fiyat)}
                                                  ,[IndirimsizFiyat] = {Format.Dec(t.IndirimsizFiyat)}
                                                  ,[KategoriId] = {t.KategoriId}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // The literal '' for Resim means the row starts with an empty value even when
                // t.Resim is set. MenuKategori does the opposite and stores t.Resim on insert.
                string sql = $@"INSERT INTO [dbo].[frMenuUrun]
                                                   ([Aktif]
                                                   ,[FirmaId]
                                                   ,[Goster]
                                                   ,[Sira]
                                                   ,[EpId]
                                                   ,[AdTr]
                                                   ,[AdEn]
                                                   ,[AdRu]
                                                   ,[AdAr]
                                                   ,[AdAz]
                                                   ,[AdDe]
                                                   ,[AciklamaTr]
                                                   ,[AciklamaEn]
                                                   ,[AciklamaRu]
                                                   ,[AciklamaAr]
                                                   ,[AciklamaAz]
                                                   ,[AciklamaDe]
                                                   ,[Sure]
                                                   ,[Aci]
                                                   ,[Resim]
                                                   ,[Fiyat]
                                                   ,[IndirimsizFiyat]
                                                   ,[KategoriId])
                                             VALUES
                                                   (1
                                                   ,{t.FirmaId}
                                                   ,1
                                                   ,{t.Sira}
                                                   ,{t.EpId}
                                                   ,{Format.Str(t.AdTr)}
                                                   ,{Format.Str(t.AdEn)}
                                                   ,{Format.Str(t.AdRu)}
                                                   ,{Format.Str(t.AdAr)}
                                                   ,{Format.Str(t.AdAz)}
                                                   ,{Format.Str(t.AdDe)}
                                                   ,{Format.Str(t.AciklamaTr)}
                                                   ,{Format.Str(t.AciklamaEn)}
                                                   ,{Format.Str(t.AciklamaRu)}
                                                   ,{Format.Str(t.AciklamaAr)}
                                                   ,{Format.Str(t.AciklamaAz)}
                                                   ,{Format.Str(t.AciklamaDe)}
                                                   ,{t.Sure}
                                                   ,{Format.Bit(t.Aci)}
                                                   ,''
                                                   ,{Format.Dec(t.Fiyat)}
                                                   ,{Format.Dec(t.IndirimsizFiyat)}
                                                   ,{t.KategoriId}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frIptalSebep row made of Aktif and Ad. A positive Id updates both columns.
        /// Otherwise a new row is inserted active with the given Ad, and its Id is returned. The
        /// insert does no lookup first, so two rows with the same Ad can exist side by side.
        /// </summary>
        public static int IptalSebep(SqlConnection con, frIptalSebep t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string sql2 =
                        $@"UPDATE [dbo].[frIptalSebep]
                                           SET [Aktif] = {Format.Bit(t.Aktif)}
                                              ,[Ad] = {Format.Str(t.Ad)}
                                     WHERE Id = {t.Id}";

                    // r is not inspected; the method reports t.Id whether the UPDATE hit a row or
                    // not.
                    int r = con.Execute(sql2);

                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frIptalSebep]
                                                   ([Aktif]
                                                   ,[Ad])
                                             VALUES
                                                   (1
                                                   ,{Format.Str(t.Ad)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Same two-column pattern as IptalSebep, but on frIkramSebep: update Aktif and Ad by Id,
        /// or insert an active row and return its key. The two methods share no code, so a change
        /// made to one does not reach the other.
        /// </summary>
        public static int IkramSebep(SqlConnection con, frIkramSebep t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string sql2 =
                        $@"UPDATE [dbo].[frIkramSebep]
                                           SET [Aktif] = {Format.Bit(t.Aktif)}
                                              ,[Ad] = {Format.Str(t.Ad)}
                                     WHERE Id = {t.Id}";

                    int r = con.Execute(sql2);

                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frIkramSebep]
                                                   ([Aktif]
                                                   ,[Ad])
                                             VALUES
                                                   (1
                                                   ,{Format.Str(t.Ad)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frYeniIskonto row holding FisNo, KullaniciId, Tutar through Format.Dec, Oran
        /// and SubeId. On insert Tarih is the server's GETDATE(), and on update it is the object's
        /// Tarih, so editing a row can move its date. Oran and the id columns are interpolated
        /// directly, without a Format helper.
        /// </summary>
        public static int YeniIskonto(SqlConnection con, frYeniIskonto t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string sql2 =
                        $@"UPDATE [dbo].[frYeniIskonto]
                                           SET [FisNo] = {t.FisNo}
                                              ,[KullaniciId] = {t.KullaniciId}
                                              ,[Tarih] = {Format.Trh(t.Tarih, true)}
                                              ,[Tutar] = {Format.Dec(t.Tutar)}
                                              ,[Oran] = {t.Oran}
                                              ,[SubeId] = {t.SubeId}
                                     WHERE Id = {t.Id}";

                    int r = con.Execute(sql2);

                    return t.Id;
                }

                // The object's Tarih is not read here; the stored time is the moment the INSERT
                // executes on the server.
                string sql =
                    $@"INSERT INTO [dbo].[frYeniIskonto]
                                                   ([FisNo]
                                                   ,[KullaniciId]
                                                   ,[Tarih]
                                                   ,[Tutar]
                                                   ,[Oran]
                                                   ,[SubeId])
                                             VALUES
                                                   ({t.FisNo}
                                                   ,{t.KullaniciId}
                                                   ,GETDATE()
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{t.Oran}
                                                   ,{t.SubeId}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an lcTerminal row with MusteriId, Ad, IslemciNo, AnakartNo, HddNo, Anydesk,
        /// LocalIP and Aciklama. The insert forces Aktif to 1, while the update copies Aktif from
        /// the object. The object's LocalIp property feeds the LocalIP column in both statements.
        /// Failures go to Log.LcYaz rather than Log.Yzdb.
        /// </summary>
        public static int LcTerminal(SqlConnection con, lcTerminal t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[lcTerminal]
                                               SET [Aktif] = {Format.Bit(t.Aktif)}
                                                  ,[MusteriId] = {t.MusteriId}
                                                  ,[Ad] = {Format.Str(t.Ad)}
                                                  ,[IslemciNo] = {Format.Str(t.IslemciNo)}
                                                  ,[AnakartNo] = {Format.Str(t.AnakartNo)}
                                                  ,[HddNo] = {Format.Str(t.HddNo)}
                                                  ,[Anydesk] = {Format.Str(t.Anydesk)}
                                                  ,[LocalIP] = {Format.Str(t.LocalIp)}
                                                  ,[Aciklama] = {Format.Str(t.Aciklama)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[lcTerminal]
                                                   ([Aktif]
                                                   ,[MusteriId]
                                                   ,[Ad]
                                                   ,[IslemciNo]
                                                   ,[AnakartNo]
                                                   ,[HddNo]
                                                   ,[Anydesk]
                                                   ,[LocalIP]
                                                   ,[Aciklama])
                                             VALUES
                                                   (1
                                                   ,{t.MusteriId}
                                                   ,{Format.Str(t.Ad)}
                                                   ,{Format.Str(t.IslemciNo)}
                                                   ,{Format.Str(t.AnakartNo)}
                                                   ,{Format.Str(t.HddNo)}
                                                   ,{Format.Str(t.Anydesk)}
                                                   ,{Format.Str(t.LocalIp)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                // LcYaz receives the connection, the exception, the class and method names, an
                // empty detail string and two zeros. The same call shape appears in LcLisans and
                // LcLisansHareket.
                Log.LcYaz(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name,
                    "", 0, 0);
                return 0;
            }
        }

        /// <summary>
        /// Saves an lcLisans row with TerminalId, VerilenTarih, BitisTarihi, Tipi and IlkNumara.
        /// Unlike most inserts in this class, the insert takes VerilenTarih from the object instead
        /// of GETDATE(), so the caller decides that date. Aktif is forced to 1 on insert. Both
        /// dates go through Format.Trh with true as the second argument in both branches.
        /// </summary>
        public static int LcLisans(SqlConnection con, lcLisans t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[lcLisans]
                                           SET [Aktif] = {Format.Bit(t.Aktif)}
                                              ,[VerilenTarih] = {Format.Trh(t.VerilenTarih, true)}
                                              ,[TerminalId] = {t.TerminalId}
                                              ,[BitisTarihi] = {Format.Trh(t.BitisTarihi, true)}
                                              ,[Tipi] = {t.Tipi}
                                              ,[IlkNumara] = {Format.Str(t.IlkNumara)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[lcLisans]
                                                   ([Aktif]
                                                   ,[VerilenTarih]
                                                   ,[TerminalId]
                                                   ,[BitisTarihi]
                                                   ,[Tipi]
                                                   ,[IlkNumara])
                                             VALUES
                                                   (1
                                                   ,{Format.Trh(t.VerilenTarih, true)}
                                                   ,{t.TerminalId}
                                                   ,{Format.Trh(t.BitisTarihi, true)}
                                                   ,{t.Tipi}
                                                   ,{Format.Str(t.IlkNumara)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.LcYaz(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name,
                    "", 0, 0);
                return 0;
            }
        }

        /// <summary>
        /// Adds or updates an lcLisansHareket row holding LisansId, Tarih and a Tip string. New
        /// rows take Tarih from GETDATE(), and updates write the object's Tarih. Any failure is
        /// passed to Log.LcYaz and returns 0.
        /// </summary>
        public static int LcLisansHareket(SqlConnection con, lcLisansHareket t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead = $@"UPDATE [dbo].[lcLisansHareket]
                                           SET [LisansId] = {t.LisansId}
                                              ,[Tarih] = {Format.Trh(t.Tarih, true)}
                                              ,[Tip] = {Format.Str(t.Tip)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[lcLisansHareket]
                                                   ([LisansId]
                                                   ,[Tarih]
                                                   ,[Tip])
                                             VALUES
                                                   ({t.LisansId}
                                                   ,GETDATE()
                                                   ,{Format.Str(t.Tip)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.LcYaz(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name,
                    "", 0, 0);
                return 0;
            }
        }

        /// <summary>
        /// Keeps at most one row per distinct az text in frAzposDil when rows are added through
        /// this method. A positive Id updates all five text columns of that row. Otherwise the
        /// table is searched for a row whose az equals the object's az, and a new row is inserted
        /// and its Id returned only when none exists. When a match exists, nothing is written and 0
        /// is returned, not the existing Id.
        /// </summary>
        public static int AzposDil(SqlConnection con, frAzposDil t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string sql2 =
                        $@"UPDATE [dbo].[frAzposDil]
                                   SET [az] = {Format.Str(t.az)}
                                      ,[tr] = {Format.Str(t.tr)}
                                      ,[ru] = {Format.Str(t.ru)}
                                      ,[en] = {Format.Str(t.en)}
                                      ,[ar] = {Format.Str(t.ar)}
                                 WHERE Id = {t.Id}";

                    int r = con.Execute(sql2);
                    return t.Id;
                }

                // The lookup compares az only. A row with equal az but different tr, ru, en or ar
                // still counts as a match, and the object's other texts are then not stored.
                string sql = $@"select * from frAzPosDil where az = {Format.Str(t.az)}";

                // FirstOrDefault returns null when no row matches, which selects the insert
                // branch. With several matching rows, the first one is enough to skip the insert.
                frAzposDil dil = con.Query<frAzposDil>(sql).FirstOrDefault();

                if (dil == null)
                {
                    string sub =
                        $@"INSERT INTO [dbo].[frAzposDil]
                                                   ([az]
                                                   ,[tr]
                                                   ,[ru]
                                                   ,[en]
                                                   ,[ar])
                                             VALUES
                                                   ({Format.Str(t.az)}
                                                   ,{Format.Str(t.tr)}
                                                   ,{Format.Str(t.ru)}
                                                   ,{Format.Str(t.en)}
                                                   ,{Format.Str(t.ar)}
                                                   ) SELECT SCOPE_IDENTITY()";

                    int var = con.Query<int>(sub).FirstOrDefault();
                    return var;
                }

                // Reached when a row with the same az already exists. The caller gets 0 rather
                // than that row's Id, so 0 from this method can mean either already present or
                // failed.
                return 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Same lookup-then-insert scheme as AzposDil, but on frEnderPosDil and with tr as the
        /// matching column instead of az. Saving an object whose tr already appears in the table
        /// returns 0 and writes nothing, even if its az, ru, en and ar differ from the stored ones.
        /// Saving one with a new tr inserts a row and returns the new key.
        /// </summary>
        public static int EnderPosDil(SqlConnection con, frEnderPosDil t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string sql2 =
                        $@"UPDATE [dbo].[frEnderPosDil]
                                   SET [az] = {Format.Str(t.az)}
                                      ,[tr] = {Format.Str(t.tr)}
                                      ,[ru] = {Format.Str(t.ru)}
                                      ,[en] = {Format.Str(t.en)}
                                      ,[ar] = {Format.Str(t.ar)}
                                 WHERE Id = {t.Id}";

                    int r = con.Execute(sql2);
                    return t.Id;
                }

                string sql = $@"select * from frEnderPosDil where tr = {Format.Str(t.tr)}";

                frEnderPosDil dil = con.Query<frEnderPosDil>(sql).FirstOrDefault();

                if (dil == null)
                {
                    string sub =
                        $@"INSERT INTO [dbo].[frEnderPosDil]
                                                   ([az]
                                                   ,[tr]
                                                   ,[ru]
                                                   ,[en]
                                                   ,[ar])
                                             VALUES
                                                   ({Format.Str(t.az)}
                                                   ,{Format.Str(t.tr)}
                                                   ,{Format.Str(t.ru)}
                                                   ,{Format.Str(t.en)}
                                                   ,{Format.Str(t.ar)}
                                                   ) SELECT SCOPE_IDENTITY()";

                    int var = con.Query<int>(sub).FirstOrDefault();
                    return var;
                }

                return 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Handles frEpDil, which has eleven text columns: tr, en, de, fr, it, nl, ru, pl, az, ar
        /// and es. An update by Id rewrites all eleven. Otherwise a row is inserted only if none
        /// has the same tr, and the new Id is returned, while an existing tr yields 0 with no
        /// write.
        /// </summary>
        public static int EpDil(SqlConnection con, frEpDil t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frEpDil]
                                       SET [tr] = {Format.Str(t.tr)}
                                          ,[en] = {Format.Str(t.en)}
                                          ,[de] = {Format.Str(t.de)}
                                          ,[fr] = {Format.Str(t.fr)}
                                          ,[it] = {Format.Str(t.it)}
                                          ,[nl] = {Format.Str(t.nl)}
                                          ,[ru] = {Format.Str(t.ru)}
                                          ,[pl] = {Format.Str(t.pl)}
                                          ,[az] = {Format.Str(t.az)}
                                          ,[ar] = {Format.Str(t.ar)}
                                          ,[es] = {Format.Str(t.es)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // tr serves as the lookup key here, as in EnderPosDil; AzposDil alone keys on az.
                string sql = $@"select * from frEpDil where tr = {Format.Str(t.tr)}";

                frEpDil dil = con.Query<frEpDil>(sql).FirstOrDefault();

                if (dil == null)
                {
                    string sub =
                        $@"INSERT INTO [dbo].[frEpDil]
                                                       ([tr]
                                                       ,[en]
                                                       ,[de]
                                                       ,[fr]
                                                       ,[it]
                                                       ,[nl]
                                                       ,[ru]
                                                       ,[pl]
                                                       ,[az]
                                                       ,[ar]
                                                       ,[es])
                                                 VALUES
                                                       ({Format.Str(t.tr)}
                                                       ,{Format.Str(t.en)}
                                                       ,{Format.Str(t.de)}
                                                       ,{Format.Str(t.fr)}
                                                       ,{Format.Str(t.it)}
                                                       ,{Format.Str(t.nl)}
                                                       ,{Format.Str(t.ru)}
                                                       ,{Format.Str(t.pl)}
                                                       ,{Format.Str(t.az)}
                                                       ,{Format.Str(t.ar)}
                                                       ,{Format.Str(t.es)}
                                                       ) SELECT SCOPE_IDENTITY()";

                    int var = con.Query<int>(sub).FirstOrDefault();
                    return var;
                }

                return 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Insert-only: every call adds an frZMasalarSatis row carrying FirmaId, the Bas and Bit
        /// bounds, Sayi, Masa and Toplam, and returns its Id. There is no Id check, so calling it
        /// twice with the same object stores two rows. Nothing here removes earlier rows for the
        /// same FirmaId and period.
        /// </summary>
        public static int ZMasalarSatis(SqlConnection con, frZMasalarSatis t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZMasalarSatis]
                                           ([FirmaId]
                                           ,[Bas]
                                           ,[Bit]
                                           ,[Sayi]
                                           ,[Masa]
                                           ,[Toplam])
                                     VALUES
                                           ({t.FirmaId}
                                           ,{Format.Trh(t.Bas, true)}
                                           ,{Format.Trh(t.Bit, true)}
                                           ,{t.Sayi}
                                           ,{Format.Str(t.Masa)}
                                           ,{Format.Dec(t.Toplam)}
                                           ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends one frZPaketciRaporuMobil row per call with the Bas and Bit bounds, Sayi, three
        /// amounts through Format.Dec (Tutar, Nakit and Kart) and the Paketci text. Like the other
        /// Z methods it never updates, and t.Id is not read.
        /// </summary>
        public static int ZPaketciRaporu(SqlConnection con, frZPaketciRaporuMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZPaketciRaporuMobil]
                                               ([FirmaId]
                                               ,[Bas]
                                               ,[Bit]
                                               ,[Sayi]
                                               ,[Tutar]
                                               ,[Nakit]
                                               ,[Kart]
                                               ,[Paketci])
                                         VALUES
                                               ({t.FirmaId}
                                               ,{Format.Trh(t.Bas, true)}
                                               ,{Format.Trh(t.Bit, true)}
                                               ,{t.Sayi}
                                               ,{Format.Dec(t.Tutar)}
                                               ,{Format.Dec(t.Nakit)}
                                               ,{Format.Dec(t.Kart)}
                                               ,{Format.Str(t.Paketci)}
                                               ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZStokHareket row with FirmaId, the Bas to Bit period, Tip and UrunAdi as
        /// text and Miktar as a decimal. UrunAdi is stored as text rather than as a product key, so
        /// the row keeps the name it had when written.
        /// </summary>
        public static int ZStokHareket(SqlConnection con, frZStokHareket t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZStokHareket]
                                           ([FirmaId]
                                           ,[Bas]
                                           ,[Bit]
                                           ,[Tip]
                                           ,[UrunAdi]
                                           ,[Miktar])
                                     VALUES
                                           ({t.FirmaId}
                                           ,{Format.Trh(t.Bas, true)}
                                           ,{Format.Trh(t.Bit, true)}
                                           ,{Format.Str(t.Tip)}
                                           ,{Format.Str(t.UrunAdi)}
                                           ,{Format.Dec(t.Miktar)}
                                           ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZUrunler row with FirmaId, UrunAdi, Fiyat, Kategori as text and Stok as a
        /// decimal. Unlike the Z methods around it, a failure here is not logged: the catch returns
        /// 0 silently.
        /// </summary>
        public static int ZUrunler(SqlConnection con, frZUrunler t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZUrunler]
                                       ([FirmaId]
                                       ,[UrunAdi]
                                       ,[Fiyat]
                                       ,[Kategori]
                                       ,[Stok])
                                 VALUES
                                       ({t.FirmaId}
                                       ,{Format.Str(t.UrunAdi)}
                                       ,{Format.Dec(t.Fiyat)}
                                       ,{Format.Str(t.Kategori)}
                                       ,{Format.Dec(t.Stok)}
                                       ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Copies an item into frFisTemps and returns the new Id. An object that already has an Id
        /// is returned unchanged without any write. SilinmeTarihi is set to GETDATE() at insert
        /// time while SiparisTarihi comes from the object, so the two dates come from different
        /// clocks: the object's and the database server's. Ikram, Iptal and Yazdirildi go through
        /// Format.Bit.
        /// </summary>
        public static int FisTemps(SqlConnection con, frFisTemps t)
        {
            try
            {
                // An Id above zero means this object was already stored; it is returned at once,
                // so a second copy is never inserted for it.
                if (t.Id > 0) return t.Id;

                // Miktar and Fiyat use Format.Dec, while FisId and FisNo are interpolated as plain
                // numbers.
                string sql = $@"INSERT INTO [dbo].[frFisTemps]
                                                   ([FisId]
                                                   ,[FisNo]
                                                   ,[Fiyat]
                                                   ,[UrunAdi]
                                                   ,[Birim]
                                                   ,[Miktar]
                                                   ,[SalonMasa]
                                                   ,[SiparisTarihi]
                                                   ,[SilinmeTarihi]
                                                   ,[GarsonAdi]
                                                   ,[SilenKasiyer]
                                                   ,[Aciklama]
                                                   ,[Ikram]
                                                   ,[Iptal]
                                                   ,[Yazdirildi]
                                                   ,[CariAdi]
                                                   ,[Tipi]
                                                   ,[PcAdi]
                                                   ,[LocalIp]
                                                   ,[PcKullanici])
                                             VALUES
                                                   ({t.FisId}
                                                   ,{t.FisNo}
                                                   ,{Format.Dec(t.Fiyat)}
                                                   ,{Format.Str(t.UrunAdi)}
                                                   ,{Format.Str(t.Birim)}
                                                   ,{Format.Dec(t.Miktar)}
                                                   ,{Format.Str(t.SalonMasa)}
                                                   ,{Format.Trh(t.SiparisTarihi, true)}
                                                   ,GETDATE()
                                                   ,{Format.Str(t.GarsonAdi)}
                                                   ,{Format.Str(t.SilenKasiyer)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Bit(t.Ikram)}
                                                   ,{Format.Bit(t.Iptal)}
                                                   ,{Format.Bit(t.Yazdirildi)}
                                                   ,{Format.Str(t.CariAdi)}
                                                   ,{Format.Str(t.Tipi)}
                                                   ,{Format.Str(t.PcAdi)}
                                                   ,{Format.Str(t.LocalIp)}
                                                   ,{Format.Str(t.PcKullanici)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frTyz row made of nineteen text columns, nine Ad/Kod pairs plus MrkTip, every
        /// one through Format.Str. A positive Id updates the row, and otherwise an insert returns
        /// the new Id. No column value is fixed by the code. The catch logs with the literal names
        /// Ekle and Tyz instead of reflection, which produces the same text as the reflection calls
        /// used elsewhere.
        /// </summary>
        public static int Tyz(SqlConnection con, frTyz t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frTyz]
                                           SET [MrkAd] = {Format.Str(t.MrkAd)}
                                              ,[MrkKod] = {Format.Str(t.MrkKod)}
                                              ,[MrkTip] = {Format.Str(t.MrkTip)}
                                              ,[AlsAd] = {Format.Str(t.AlsAd)}
                                              ,[AlsKod] = {Format.Str(t.AlsKod)}
                                              ,[HtyAd] = {Format.Str(t.HtyAd)}
                                              ,[HtyKod] = {Format.Str(t.HtyKod)}
                                              ,[BstAd] = {Format.Str(t.BstAd)}
                                              ,[BstKod] = {Format.Str(t.BstKod)}
                                              ,[GzeAd] = {Format.Str(t.GzeAd)}
                                              ,[GzeKod] = {Format.Str(t.GzeKod)}
                                              ,[AtaAd] = {Format.Str(t.AtaAd)}
                                              ,[AtaKod] = {Format.Str(t.AtaKod)}
                                              ,[AdlAd] = {Format.Str(t.AdlAd)}
                                              ,[AdlKod] = {Format.Str(t.AdlKod)}
                                              ,[KsyAd] = {Format.Str(t.KsyAd)}
                                              ,[KsyKod] = {Format.Str(t.KsyKod)}
                                              ,[BarAd] = {Format.Str(t.BarAd)}
                                              ,[BarKod] = {Format.Str(t.BarKod)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // The INSERT lists the same nineteen columns in the same order as the UPDATE, so a
                // column added to one list belongs in the other as well.
                string sql = $@"INSERT INTO [dbo].[frTyz]
                                                   ([MrkAd]
                                                   ,[MrkKod]
                                                   ,[MrkTip]
                                                   ,[AlsAd]
                                                   ,[AlsKod]
                                                   ,[HtyAd]
                                                   ,[HtyKod]
                                                   ,[BstAd]
                                                   ,[BstKod]
                                                   ,[GzeAd]
                                                   ,[GzeKod]
                                                   ,[AtaAd]
                                                   ,[AtaKod]
                                                   ,[AdlAd]
                                                   ,[AdlKod]
                                                   ,[KsyAd]
                                                   ,[KsyKod]
                                                   ,[BarAd]
                                                   ,[BarKod])
                                             VALUES
                                                   ({Format.Str(t.MrkAd)}
                                                   ,{Format.Str(t.MrkKod)}
                                                   ,{Format.Str(t.MrkTip)}
                                                   ,{Format.Str(t.AlsAd)}
                                                   ,{Format.Str(t.AlsKod)}
                                                   ,{Format.Str(t.HtyAd)}
                                                   ,{Format.Str(t.HtyKod)}
                                                   ,{Format.Str(t.BstAd)}
                                                   ,{Format.Str(t.BstKod)}
                                                   ,{Format.Str(t.GzeAd)}
                                                   ,{Format.Str(t.GzeKod)}
                                                   ,{Format.Str(t.AtaAd)}
                                                   ,{Format.Str(t.AtaKod)}
                                                   ,{Format.Str(t.AdlAd)}
                                                   ,{Format.Str(t.AdlKod)}
                                                   ,{Format.Str(t.KsyAd)}
                                                   ,{Format.Str(t.KsyKod)}
                                                   ,{Format.Str(t.BarAd)}
                                                   ,{Format.Str(t.BarKod)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                // Hard-coded names have to be kept in step by hand if the method is renamed,
                // unlike the reflection-based calls in the other methods.
                Log.Yzdb(con, ex, "Ekle", "Tyz", "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frOpsiyon row with UrunId, OpsiyonAdi, Fiyat and SiraNo. This is a different
        /// table from frMenuOpsiyon, which MenuOpsiyon writes, and nothing in this class keeps the
        /// two in step. An update writes all four columns by Id, and an insert returns the new key.
        /// </summary>
        public static int Opsiyon(SqlConnection con, frOpsiyon t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead = $@"UPDATE [dbo].[frOpsiyon]
                                       SET [UrunId] = {t.UrunId}
                                          ,[OpsiyonAdi] = {Format.Str(t.OpsiyonAdi)}
                                          ,[Fiyat] = {Format.Dec(t.Fiyat)}
                                          ,[SiraNo] = {t.SiraNo}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frOpsiyon]
                                                   ([UrunId]
                                                   ,[OpsiyonAdi]
                                                   ,[Fiyat]
                                                   ,[SiraNo])
                                             VALUES
                                                   ({t.UrunId}
                                                   ,{Format.Str(t.OpsiyonAdi)}
                                                   ,{Format.Dec(t.Fiyat)}
                                                   ,{t.SiraNo}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frQrSiparis row with MasaId, UrunId, Aciklama, Miktar and Tarih. A new row
        /// always starts with Onaylandi and Vazgecildi at 0 and without an OnayTarih value,
        /// whatever the object holds. Those three columns are written only through the update
        /// branch. Logging uses the literal names Ekle and QRSiparis.
        /// </summary>
        public static int QRSiparis(SqlConnection con, frQRSiparis t)
        {
            try
            {
                // Setting Onaylandi, Vazgecildi or OnayTarih therefore needs a save of an object
                // whose Id was filled from an earlier insert.
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frQrSiparis]
                                               SET [MasaId] = {t.MasaId}
                                                  ,[UrunId] = {t.UrunId}
                                                  ,[Aciklama] = {Format.Str(t.Aciklama)}
                                                  ,[Miktar] = {t.Miktar}
                                                  ,[Onaylandi] = {Format.Bit(t.Onaylandi)}
                                                  ,[Vazgecildi] = {Format.Bit(t.Vazgecildi)}
                                                  ,[Tarih] = {Format.Trh(t.Tarih, true)}
                                                  ,[OnayTarih] = {Format.Trh(t.OnayTarih, true)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // Onaylandi and Vazgecildi are the literal 0, and OnayTarih is absent from the
                // column list, so it gets the column's default, or NULL if there is none.
                string sql = $@"INSERT INTO [dbo].[frQrSiparis]
                                                   ([MasaId]
                                                   ,[UrunId]
                                                   ,[Aciklama]
                                                   ,[Miktar]
                                                   ,[Onaylandi]
                                                   ,[Vazgecildi]
                                                   ,[Tarih])
                                             VALUES
                                                   ({t.MasaId}
                                                   ,{t.UrunId}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{t.Miktar}
                                                   ,0
                                                   ,0
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "Ekle", "QRSiparis", "");
                return 0;
            }
        }

        /// <summary>
        /// Writes one row to frKullaniciLog for the user held in Login.Kullanicim. The caller
        /// supplies the Islem value, the table name and the row Id. The user's Id, LocalIp, PcAdi
        /// and PcKullanici come from Login.Kullanicim, and SubeId comes from Ayar.SubeId. The row
        /// is written only when a user is set and those three strings are non-empty; otherwise 0 is
        /// returned. The result is Execute's row count, not a new Id, because the SQL has no SELECT
        /// SCOPE_IDENTITY().
        /// </summary>
        public static int KullaniciLog(SqlConnection con, Islem islem, string tablo, int id)
        {
            try
            {
                // The nested checks act as one condition: Kullanicim not null, then LocalIp, PcAdi
                // and PcKullanici each not null or empty. For example, a user with LocalIp and
                // PcAdi set but an empty PcKullanici falls through to the final return 0 and
                // leaves no row.
                if (Login.Kullanicim != null)
                {
                    if (!string.IsNullOrEmpty(Login.Kullanicim.LocalIp))
                    {
                        if (!string.IsNullOrEmpty(Login.Kullanicim.PcAdi))
                        {
                            if (!string.IsNullOrEmpty(Login.Kullanicim.PcKullanici))
                            {
                                // The frKullaniciLog object only gathers values for the SQL text
                                // below and is never passed to Dapper. Islem holds the enum
                                // member's name from ToString().
                                frKullaniciLog t = new frKullaniciLog()
                                {
                                    Islem = islem.ToString(),
                                    KullaniciId = Login.Kullanicim.Id,
                                    LocalIp = Login.Kullanicim.LocalIp,
                                    PcAdi = Login.Kullanicim.PcAdi,
                                    PcKullanici = Login.Kullanicim.PcKullanici,
                                    Tablo = tablo,
                                    TabloId = id
                                };


                                // Tarih is the server time, and SubeId is read from the static
                                // Ayar.SubeId at the moment of the call rather than from the user
                                // object.
                                string sql = $@"INSERT INTO [dbo].[frKullaniciLog]
                                       ([KullaniciId]
                                       ,[Tablo]
                                       ,[Islem]
                                       ,[Tarih]
                                       ,[LocalIp]
                                       ,[TabloId]
                                       ,[PcAdi]
                                       ,[PcKullanici]
                                       ,[SubeId])
                                 VALUES
                                       ({t.KullaniciId}
                                       ,{Format.Str(t.Tablo)}
                                       ,{Format.Str(t.Islem)}
                                       ,GETDATE()
                                       ,{Format.Str(t.LocalIp)}
                                       ,{t.TabloId}
                                       ,{Format.Str(t.PcAdi)}
                                       ,{Format.Str(t.PcKullanici)}
                                       ,{Ayar.SubeId}
                                       )";

                                // Execute returns the number of affected rows, so a successful
                                // insert gives 1.
                                int v = con.Execute(sql);
                                return v;
                            }
                        }
                    }
                }

                // Reached when any of the four checks fails. No exception is involved and nothing
                // is logged.
                return 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frCari through the stored procedure sp_EkleCari. Dapper turns the properties of
        /// ent into procedure parameters and reads the first column of the first returned row as
        /// the Id. Afterwards an audit row goes through KullaniciLog, with Güncelle when ent.Id was
        /// already positive and Ekle otherwise, and the returned Id as TabloId. The command timeout
        /// is int.MaxValue seconds.
        /// </summary>
        public static int Cari(SqlConnection con, frCari ent)
        {
            try
            {
                // For a stored procedure call Dapper sends each mapped property of ent as a
                // parameter, so a property added to frCari becomes a parameter the procedure has
                // to accept.
                int v = con.Query<int>("sp_EkleCari", ent, commandTimeout: int.MaxValue, commandType: CommandType.StoredProcedure).FirstOrDefault();
                // The audit call runs only after the procedure succeeded, and it has its own
                // try/catch returning 0. A failed audit write therefore never changes the value
                // Cari returns. If the procedure throws, this line is skipped and no audit row is
                // written.
                KullaniciLog(con, ent.Id > 0 ? Islem.Güncelle : Islem.Ekle, "frCari", v);

                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZGarsonFaiz row with the Bas and Bit period, FirmaId, Garson as text and
        /// Toplam as a decimal, and returns its Id. There is no lookup or update, so repeated calls
        /// for the same Garson and period add separate rows.
        /// </summary>
        public static int ZGarsonFaiz(SqlConnection con, frZGarsonFaiz t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZGarsonFaiz]
                                           ([Bas]
                                           ,[Bit]
                                           ,[FirmaId]
                                           ,[Garson]
                                           ,[Toplam])
                                     VALUES
                                           ({Format.Trh(t.Bas, true)}
                                           ,{Format.Trh(t.Bit, true)}
                                           ,{t.FirmaId}
                                           ,{Format.Str(t.Garson)}
                                           ,{Format.Dec(t.Toplam)}
                                           ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZKuverMobil row with the Bas and Bit bounds, FirmaId, Tarih, FisNo, Kuver,
        /// Garson, SalonMasa and Aciklama. All three dates pass through Format.Trh from the object,
        /// so Tarih is the caller's value and not the server clock.
        /// </summary>
        public static int ZKuver(SqlConnection con, frZKuverMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZKuverMobil]
                                               ([Bas]
                                               ,[Bit]
                                               ,[FirmaId]
                                               ,[Tarih]
                                               ,[FisNo]
                                               ,[Kuver]
                                               ,[Garson]
                                               ,[SalonMasa]
                                               ,[Aciklama])
                                         VALUES
                                               ({Format.Trh(t.Bas, true)}
                                               ,{Format.Trh(t.Bit, true)}
                                               ,{t.FirmaId}
                                               ,{Format.Trh(t.Tarih, true)}
                                               ,{t.FisNo}
                                               ,{t.Kuver}
                                               ,{Format.Str(t.Garson)}
                                               ,{Format.Str(t.SalonMasa)}
                                               ,{Format.Str(t.Aciklama)}
                                               ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frCariEkstre line for CariId and SubeId with Tarih, Aciklama, Borc, Alacak,
        /// Bakiye and the text columns SeriNo and SiraNo. Bakiye is stored as given: nothing here
        /// computes it from Borc, Alacak or earlier lines for the same CariId. Errors are logged
        /// through Log.Yzdb and return 0.
        /// </summary>
        public static int CariEkstre(SqlConnection con, frCariEkstre t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frCariEkstre]
                                               ([Tarih]
                                               ,[Aciklama]
                                               ,[Borc]
                                               ,[Alacak]
                                               ,[Bakiye]
                                               ,[SeriNo]
                                               ,[SiraNo]
                                               ,[CariId]
                                               ,[SubeId])
                                         VALUES
                                               ({Format.Trh(t.Tarih, true)}
                                               ,{Format.Str(t.Aciklama)}
                                               ,{Format.Dec(t.Borc)}
                                               ,{Format.Dec(t.Alacak)}
                                               ,{Format.Dec(t.Bakiye)}
                                               ,{Format.Str(t.SeriNo)}
                                               ,{Format.Str(t.SiraNo)}
                                               ,{t.CariId}
                                               ,{t.SubeId}
                                               ) select SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frCariFaturaliEkstre line with five decimals (SatisTutari, AlisTutari,
        /// Tahsilat, Odeme and Bakiye), Aciklama, Tarih, CariId and SubeId. As in CariEkstre, the
        /// balance is taken from the caller as is. Unlike CariEkstre, errors are swallowed without
        /// logging.
        /// </summary>
        public static int CariFaturaliEkstre(SqlConnection con, frCariFaturaliEkstre t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frCariFaturaliEkstre]
                                               ([Tarih]
                                               ,[Aciklama]
                                               ,[SatisTutari]
                                               ,[AlisTutari]
                                               ,[Tahsilat]
                                               ,[Odeme]
                                               ,[Bakiye]
                                               ,[CariId]
                                               ,[SubeId])
                                         VALUES
                                               ({Format.Trh(t.Tarih, true)}
                                               ,{Format.Str(t.Aciklama)}
                                               ,{Format.Dec(t.SatisTutari)}
                                               ,{Format.Dec(t.AlisTutari)}
                                               ,{Format.Dec(t.Tahsilat)}
                                               ,{Format.Dec(t.Odeme)}
                                               ,{Format.Dec(t.Bakiye)}
                                               ,{t.CariId}
                                               ,{t.SubeId}
                                               ) select SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }


        public static int MobilDemoTalep(SqlConnection con, string adSoyad, string firmaAdi, string email, string telefon)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[wbDemoTalebi]
                                           ([Tarih]
                                           ,[AdSoyad]
                                           ,[FirmaAdi]
                                           ,[Email]
                                           ,[Telefon])
                                     VALUES
                                           (GETDATE()
                                           ,@adSoyad
                                           ,@firmaAdi
                                           ,@email
                                           ,@telefon) select SCOPE_IDENTITY()";

                // buffered: false makes Dapper stream rows instead of collecting them into a list
                // first. With a single scalar row the result is the same, and FirstOrDefault stops
                // after reading it. A null string argument is sent as a SQL NULL, not as an empty
                // string.
                int v = con.Query<int>(sql,
                        new
                            {
                                adSoyad = adSoyad, firmaAdi = firmaAdi, email = email,
                                telefon = telefon
                            }, buffered: false)
                    .FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Saves an frDepoTransfer row with KaynakId, HedefId, UrunId, Miktar and Maliyet as
        /// decimals, Donusum as a bit, OrjUrunId and Tarih. Both branches take Tarih from the
        /// object. No other table is touched by this method.
        /// </summary>
        public static int DepoTransfer(SqlConnection con, frDepoTransfer t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frDepoTransfer]
                                           SET [KaynakId] = {t.KaynakId}
                                              ,[HedefId] = {t.HedefId}
                                              ,[UrunId] = {t.UrunId}
                                              ,[Miktar] = {Format.Dec(t.Miktar)}
                                              ,[Maliyet] = {Format.Dec(t.Maliyet)}
                                              ,[Donusum] = {Format.Bit(t.Donusum)}
                                              ,[OrjUrunId] = {t.OrjUrunId}
                                              ,[Tarih] = {Format.Trh(t.Tarih, true)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // Donusum is written from the object on insert as well, unlike the Aktif columns
                // that other inserts in this class force to 1.
                string sql =
                    $@"INSERT INTO [dbo].[frDepoTransfer]
                                                   ([KaynakId]
                                                   ,[HedefId]
                                                   ,[UrunId]
                                                   ,[Miktar]
                                                   ,[Maliyet]
                                                   ,[Donusum]
                                                   ,[OrjUrunId]
                                                   ,[Tarih])
                                             VALUES
                                                   ({t.KaynakId}
                                                   ,{t.HedefId}
                                                   ,{t.UrunId}
                                                   ,{Format.Dec(t.Miktar)}
                                                   ,{Format.Dec(t.Maliyet)}
                                                   ,{Format.Bit(t.Donusum)}
                                                   ,{t.OrjUrunId}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves an frFisIlave row with FisId, FisNo, UrunId, Fiyat, IlaveId and SubeId. New rows
        /// always start with Gon at 0. Only an update with a positive Id can store the object's Gon
        /// value.
        /// </summary>
        public static int FisIlave(SqlConnection con, frFisIlave t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frFisIlave]
                                               SET [FisId] = {t.FisId}
                                                  ,[FisNo] = {t.FisNo}
                                                  ,[UrunId] = {t.UrunId}
                                                  ,[Fiyat] = {Format.Dec(t.Fiyat)}
                                                  ,[IlaveId] = {t.IlaveId}
                                                  ,[SubeId] = {t.SubeId}
                                                  ,[Gon] = {Format.Bit(t.Gon)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // The trailing literal 0 fills Gon, whatever t.Gon holds.
                string sql =
                    $@"INSERT INTO [dbo].[frFisIlave]
                                                       ([FisId]
                                                       ,[FisNo]
                                                       ,[UrunId]
                                                       ,[Fiyat]
                                                       ,[IlaveId]
                                                       ,[SubeId]
                                                       ,[Gon])
                                                 VALUES
                                                       ({t.FisId}
                                                       ,{t.FisNo}
                                                       ,{t.UrunId}
                                                       ,{Format.Dec(t.Fiyat)}
                                                       ,{t.IlaveId}
                                                       ,{t.SubeId}
                                                       ,0) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves an frBktsGelenBildirim row using two techniques at once. The text columns are
        /// Dapper parameters bound from t's properties and wrapped in ISNULL(..., ''), so a null
        /// property is stored as an empty string. Tarih, UrunSayisi and Id are formatted into the
        /// SQL text. Tarih is written as yyyy-MM-dd only, so its time of day is dropped.
        /// </summary>
        public static int BktsGelenBildirim(SqlConnection con, frBktsGelenBildirim t)
        {
            try
            {
                if (t.Id > 0)
                {
                    // Dapper looks for @names in this text and binds only the matching properties
                    // of t. A @name with no matching property fails at the server as an undeclared
                    // variable. For example, a Tarih at 14:30 on some day is stored as that day
                    // with no time, because only yyyy-MM-dd is kept.
                    string subead = $@"UPDATE frBktsGelenBildirim
		                                   SET [BaslikId] = ISNULL(@BaslikId, '')
			                                  ,[IslemiYapanGln] = ISNULL(@IslemiYapanGln, '')
			                                  ,[AliciGln] = ISNULL(@AliciGln, '')
			                                  ,[DokumanNo] = ISNULL(@DokumanNo, '')
			                                  ,[Tarih] = '{t.Tarih.ToString("yyyy-MM-dd")}'
			                                  ,[BaslikDurumu] = ISNULL(@BaslikDurumu, '')
			                                  ,[IslemTuru] = ISNULL(@IslemTuru, '')
			                                  ,[UrunSayisi] = {t.UrunSayisi}
			                                  ,[GonderenFirma] = ISNULL(@GonderenFirma, '')
                                         WHERE Id = {t.Id}";

                    // Passing t as the parameter object is what supplies @BaslikId and the other
                    // named values.
                    int ad = con.Execute(subead, t);
                    return t.Id;
                }

                // The same ISNULL wrapping applies on insert, so null text fields end up as empty
                // strings whether the row was created or updated.
                string sql =
                    $@"INSERT INTO frBktsGelenBildirim
			                       ([BaslikId]
			                       ,[IslemiYapanGln]
			                       ,[AliciGln]
			                       ,[DokumanNo]
			                       ,[Tarih]
			                       ,[BaslikDurumu]
			                       ,[IslemTuru]
			                       ,[UrunSayisi]
			                       ,[GonderenFirma])
		                     VALUES
			                       (ISNULL(@BaslikId, '')
			                       ,ISNULL(@IslemiYapanGln, '')
			                       ,ISNULL(@AliciGln, '')
			                       ,ISNULL(@DokumanNo, '')
			                       ,'{t.Tarih.ToString("yyyy-MM-dd")}'
			                       ,ISNULL(@BaslikDurumu, '')
			                       ,ISNULL(@IslemTuru, '')
			                       ,{t.UrunSayisi}
			                       ,ISNULL(@GonderenFirma, '')) SELECT SCOPE_IDENTITY()";

                // Query<int> with t as parameters reads back the SCOPE_IDENTITY() value, just as
                // the text-only inserts do.
                int v = con.Query<int>(sql, t).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Appends an frLisans row; there is no update path, and t.Id is not read. Tarih is the
        /// server time, and SKT is written as a quoted yyyy-MM-dd string built here. Aciklama goes
        /// through Format.StrDil, while the other text columns use Format.Str. Odendi and AnaLisans
        /// are bits and USD is a decimal. Errors return 0 without logging.
        /// </summary>
        public static int Lisans(SqlConnection con, frLisans t)
        {
            try
            {
                // SKT does not go through Format.Trh; the date text is built inline, so only the
                // calendar day reaches the column.
                string sql =
                    $@"INSERT INTO [dbo].[frLisans]
                                               ([KullaniciId]
                                               ,[Tarih]
                                               ,[GelenLic]
                                               ,[VerilenLic]
                                               ,[SKT]
                                               ,[Aciklama]
                                               ,[Hdd]
                                               ,[Cpu]
                                               ,[Bayi]
                                               ,[Telefon]
                                               ,[Odendi]
                                               ,[AnaLisans]
                                               ,[Program]
                                               ,[USD]
                                               ,[BSFirmaId]
                                               ,[Durum])
                                         VALUES
                                               ({t.KullaniciId}
                                               ,GETDATE()
                                               ,{Format.Str(t.GelenLic)}
                                               ,{Format.Str(t.VerilenLic)}
                                               ,'{t.SKT.ToString("yyyy-MM-dd")}'
                                               ,{Format.StrDil(t.Aciklama)}
                                               ,{Format.Str(t.Hdd)}
                                               ,{Format.Str(t.Cpu)}
                                               ,{Format.Str(t.Bayi)}
                                               ,{Format.Str(t.Telefon)}
                                               ,{Format.Bit(t.Odendi)}
                                               ,{Format.Bit(t.AnaLisans)}
                                               ,{Format.Str(t.Program)}
                                               ,{Format.Dec(t.USD)}
                                               ,{Format.Str(t.BSFirmaId)}
                                               ,{Format.Str(t.Durum)}
                                                ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Appends an frListCariMobil row holding CariId and CariAdi, three balances (Bakiye,
        /// BorcBakiye and AlacakBakiye) as decimals, SubeId, Tip and FirmaId. It is insert-only and
        /// silent on failure, returning 0.
        /// </summary>
        public static int ListCariMobil(SqlConnection con, frListCariMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frListCariMobil]
                                                   ([FirmaId]
                                                   ,[CariAdi]
                                                   ,[CariId]
                                                   ,[Bakiye]
                                                   ,[BorcBakiye]
                                                   ,[AlacakBakiye]
                                                   ,[SubeId]
                                                   ,[Tip])
                                             VALUES
                                                   ({t.FirmaId}
                                                   ,{Format.Str(t.CariAdi)}
                                                   ,{t.CariId}
                                                   ,{Format.Dec(t.Bakiye)}
                                                   ,{Format.Dec(t.BorcBakiye)}
                                                   ,{Format.Dec(t.AlacakBakiye)}
                                                   ,{t.SubeId}
                                                   ,{Format.Str(t.Tip)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Appends an frListKasaMobil row. Besides the numeric Tutar it stores a caller-built
        /// TutarString, a separate Saat string, and icon and renk text. The text and numeric forms
        /// of the amount are stored side by side, and nothing here checks that they agree. Failures
        /// return 0 without logging.
        /// </summary>
        public static int ListKasaMobil(SqlConnection con, frListKasaMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frListKasaMobil]
                                               ([FirmaId]
                                               ,[Tarih]
                                               ,[Kaynak]
                                               ,[Hedef]
                                               ,[Tutar]
                                               ,[GGTip]
                                               ,[Aciklama]
                                               ,[ParaTipi]
                                               ,[TutarString]
                                               ,[Sira]
                                               ,[Saat]
                                               ,[icon]
                                               ,[renk])
                                         VALUES
                                               ({t.FirmaId}
                                               ,{Format.Trh(t.Tarih, true)}
                                               ,{Format.Str(t.Kaynak)}
                                               ,{Format.Str(t.Hedef)}
                                               ,{Format.Dec(t.Tutar)}
                                               ,{Format.Str(t.GGTip)}
                                               ,{Format.Str(t.Aciklama)}
                                               ,{Format.Str(t.ParaTipi)}
                                               ,{Format.Str(t.TutarString)}
                                               ,{t.Sira}
                                               ,{Format.Str(t.Saat)}
                                               ,{Format.Str(t.icon)}
                                               ,{Format.Str(t.renk)}
                                               ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Appends an frListVarliklar row. Yuzde goes through Format.Str, as text, next to YuzdeStr
        /// and BakiyeStr, while only Bakiye goes through Format.Dec. Sira is an integer supplied by
        /// the caller. Failures return 0 without logging.
        /// </summary>
        public static int ListVarliklar(SqlConnection con, frListVarliklar t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frListVarliklar]
                                                   ([FirmaId]
                                                   ,[Sira]
                                                   ,[icon]
                                                   ,[Ad]
                                                   ,[BakiyeStr]
                                                   ,[Yuzde]
                                                   ,[YuzdeStr]
                                                   ,[Bakiye])
                                             VALUES
                                                   ({t.FirmaId}
                                                   ,{t.Sira}
                                                   ,{Format.Str(t.icon)}
                                                   ,{Format.Str(t.Ad)}
                                                   ,{Format.Str(t.BakiyeStr)}
                                                   ,{Format.Str(t.Yuzde)}
                                                   ,{Format.Str(t.YuzdeStr)}
                                                   ,{Format.Dec(t.Bakiye)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Saves an frBktsGelenBildirimDetay row. Text columns are bound as Dapper parameters
        /// wrapped in ISNULL, so null becomes an empty string. GelenBildirimId, UrunId and the two
        /// dates are put into the SQL text, with UretimTarihi and SKT reduced to yyyy-MM-dd.
        /// GelenBildirimId is written as a plain integer, and nothing here checks it against
        /// frBktsGelenBildirim.
        /// </summary>
        public static int BktsGelenBildirimDetay(SqlConnection con, frBktsGelenBildirimDetay t)
        {
            try
            {
                if (t.Id > 0)
                {
                    // Dapper binds only the @names that appear in this text, so UretimTarihi, SKT,
                    // UrunId and GelenBildirimId, which are formatted inline, are not sent as
                    // parameters.
                    string subead = $@"UPDATE frBktsGelenBildirimDetay
		                                   SET [GelenBildirimId] = {t.GelenBildirimId}
			                                  ,[DetayId] = ISNULL(@DetayId, '')
			                                  ,[UrunKarekod] = ISNULL(@UrunKarekod, '')
			                                  ,[UrunGtin] = ISNULL(@UrunGtin, '')
			                                  ,[PartiNo] = ISNULL(@PartiNo, '')
			                                  ,[SeriNo] = ISNULL(@SeriNo, '')
			                                  ,[UretimTarihi] = '{t.UretimTarihi.ToString("yyyy-MM-dd")}'
			                                  ,[SKT] = '{t.SKT.ToString("yyyy-MM-dd")}'
			                                  ,[SonIslemTuru] = ISNULL(@SonIslemTuru, '')
			                                  ,[PaletNo] = ISNULL(@PaletNo, '')
			                                  ,[KoliNo] = ISNULL(@KoliNo, '')
			                                  ,[Durum] = ISNULL(@Durum, '')
                                              ,[UrunId] = {t.UrunId}
                                         WHERE Id = {t.Id}";

                    int ad = con.Execute(subead, t);
                    return t.Id;
                }

                string sql =
                    $@"INSERT INTO frBktsGelenBildirimDetay
                                       ([GelenBildirimId]
                                       ,[DetayId]
                                       ,[UrunKarekod]
                                       ,[UrunGtin]
                                       ,[PartiNo]
                                       ,[SeriNo]
                                       ,[UretimTarihi]
                                       ,[SKT]
                                       ,[SonIslemTuru]
                                       ,[PaletNo]
                                       ,[KoliNo]
                                       ,[Durum]
                                       ,[UrunId])
		                            VALUES
                                       ({t.GelenBildirimId}
                                       ,ISNULL(@DetayId, '')
                                       ,ISNULL(@UrunKarekod, '')
                                       ,ISNULL(@UrunGtin, '')
                                       ,ISNULL(@PartiNo, '')
                                       ,ISNULL(@SeriNo, '')
                                       ,'{t.UretimTarihi.ToString("yyyy-MM-dd")}'
                                       ,'{t.SKT.ToString("yyyy-MM-dd")}'
                                       ,ISNULL(@SonIslemTuru, '')
                                       ,ISNULL(@PaletNo, '')
                                       ,ISNULL(@KoliNo, '')
                                       ,ISNULL(@Durum, '')
                                       ,{t.UrunId}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql, t).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Maintains frSubeKodsuzList rows. With sil true it deletes every row for the given UrunId
        /// and SubeId pair and returns the number deleted. Otherwise it updates by positive Id, or
        /// inserts and returns the new key. Tip, TipDetay, Kod and Ad are Dapper parameters wrapped
        /// in ISNULL, so a null value is stored as an empty string.
        /// </summary>
        public static int SubeKodsuz(SqlConnection con, frSubeKodsuzList t, bool sil)
        {
            try
            {
                // The delete branch returns a row count, not an Id: 0 when no row matched, and
                // more than 1 if several rows share the pair.
                if (sil)
                {

                    // Id, Tip, TipDetay, Kod and Ad play no part in the delete; only UrunId and
                    // SubeId from t are used.
                    string subes = $@"delete from frSubeKodsuzList where UrunId = {t.UrunId} and SubeId = {t.SubeId}";
                    int ss = con.Execute(subes);
                    return ss;
                }

                // Reached only when sil is false.
                if (t.Id > 0)
                {
                    // Tip, TipDetay, Kod and Ad are bound from t by name, while UrunId, SubeId and
                    // Id are formatted into the text.
                    string subead = $@"UPDATE [dbo].[frSubeKodsuzList]
                                   SET [UrunId] = {t.UrunId}
                                      ,[Tip] = ISNULL(@Tip, '')
                                      ,[TipDetay] = ISNULL(@TipDetay, '')
                                      ,[Kod] = ISNULL(@Kod, '')
                                      ,[Ad] = ISNULL(@Ad, '')
                                      ,[SubeId] = {t.SubeId}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead, t);
                    return t.Id;
                }

                string sql =
                    $@"INSERT INTO [dbo].[frSubeKodsuzList]
                                       ([UrunId]
                                       ,[Tip]
                                       ,[TipDetay]
                                       ,[Kod]
                                       ,[Ad]
                                       ,[SubeId])
                                 VALUES
                                       ({t.UrunId}
                                       ,ISNULL(@Tip, '')
                                       ,ISNULL(@TipDetay, '')
                                       ,ISNULL(@Kod, '')
                                       ,ISNULL(@Ad, '')
                                       ,{t.SubeId}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql, t).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frBarkodBas row with UrunAdi, Fiyat and Barkod. Fiyat goes through Format.Str
        /// like the two text fields, not through Format.Dec as prices do elsewhere in this class.
        /// Errors are logged through Log.Yzdb and return 0.
        /// </summary>
        public static int BarkodBas(SqlConnection con, frBarkodBas t)
        {
            try
            {
                string sql = $@"INSERT INTO [dbo].[frBarkodBas]
                                   ([UrunAdi]
                                   ,[Fiyat]
                                   ,[Barkod])
                             VALUES
                                   ({Format.Str(t.UrunAdi)}
                                   ,{Format.Str(t.Fiyat)}
                                   ,{Format.Str(t.Barkod)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frSubeFiyat row holding TezgahFiyat, MasaFiyat and PaketFiyat for UrunId at
        /// SubeId. The prices go through Genel.Fyt instead of Format.Dec. A positive Id updates the
        /// row, and otherwise an insert returns the key. Nothing here prevents two rows for the
        /// same UrunId and SubeId.
        /// </summary>
        public static int SubeFiyat(SqlConnection con, frSubeFiyat t)
        {
            try
            {
                if (t.Id > 0)
                {
                    // Genel.Fyt formats all three prices in both branches, so a change to that
                    // helper changes how every price in this table is written.
                    string subead = $@"UPDATE [dbo].[frSubeFiyat]
                                   SET [UrunId] = {t.UrunId}
                                      ,[TezgahFiyat] = {Genel.Fyt(t.TezgahFiyat)}
                                      ,[MasaFiyat] = {Genel.Fyt(t.MasaFiyat)}
                                      ,[PaketFiyat] = {Genel.Fyt(t.PaketFiyat)}
                                      ,[SubeId] = {t.SubeId}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frSubeFiyat]
                                       ([UrunId]
                                       ,[TezgahFiyat]
                                       ,[MasaFiyat]
                                       ,[PaketFiyat]
                                       ,[SubeId])
                                 VALUES
                                       ({t.UrunId}
                                       ,{Genel.Fyt(t.TezgahFiyat)}
                                       ,{Genel.Fyt(t.MasaFiyat)}
                                       ,{Genel.Fyt(t.PaketFiyat)}
                                       ,{t.SubeId}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frGonderimSaat row with the GonderimSaat text and SubeId. A new row always
        /// starts with Aktif at 1. The update writes the object's Aktif, so setting it to 0 needs a
        /// save with the row's Id.
        /// </summary>
        public static int GonderimSaat(SqlConnection con, frGonderimSaat t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frGonderimSaat]
                                           SET [GonderimSaat] = {Format.Str(t.GonderimSaat)}
                                              ,[Aktif] = {Format.Bit(t.Aktif)}
                                              ,[SubeId] = {t.SubeId}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frGonderimSaat]
                                                   ([GonderimSaat]
                                                   ,[Aktif]
                                                   ,[SubeId])
                                             VALUES
                                                   ({Format.Str(t.GonderimSaat)}
                                                   ,1
                                                   ,{t.SubeId}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves an frGorev row. The insert stores Yapildi, Tarih, Tip, Aciklama, Surekli, FirmaId
        /// and DataAdi from the object and leaves YapilisTarihi empty. Only the update branch
        /// writes YapilisTarihi, together with every other column.
        /// </summary>
        public static int Gorev(SqlConnection con, frGorev t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frGorev]
                                               SET [Yapildi] = {Format.Bit(t.Yapildi)}
                                                  ,[Tarih] = {Format.Trh(t.Tarih, true)}
                                                  ,[YapilisTarihi] = {Format.Trh(t.YapilisTarihi, true)}
                                                  ,[Tip] = {Format.Str(t.Tip)}
                                                  ,[Aciklama] = {Format.Str(t.Aciklama)}
                                                  ,[Surekli] = {Format.Bit(t.Surekli)}
                                                  ,[FirmaId] = {t.FirmaId}
                                                  ,[DataAdi] = {Format.Str(t.DataAdi)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // YapilisTarihi is the literal NULL, so a new row has no value there even if the
                // object carries one.
                string sql = $@"INSERT INTO [dbo].[frGorev]
                                                   ([Yapildi]
                                                   ,[Tarih]
                                                   ,[YapilisTarihi]
                                                   ,[Tip]
                                                   ,[Aciklama]
                                                   ,[Surekli]
                                                   ,[FirmaId]
                                                   ,[DataAdi])
                                             VALUES
                                                   ({Format.Bit(t.Yapildi)}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ,NULL
                                                   ,{Format.Str(t.Tip)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Bit(t.Surekli)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.DataAdi)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frLog row from the object: Detay, Form, Tarih, Kullanici as a number, Islem,
        /// Exc, FirmaAdi, LocalIp, SubeId, SubeAdi and FirmaId. Tarih comes from the object rather
        /// than the server clock. If the insert fails, the exception goes to Log.Yzdb and 0 is
        /// returned.
        /// </summary>
        public static int LogMobil(SqlConnection con, frLog t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frLog]
                                               ([Detay]
                                               ,[Form]
                                               ,[Tarih]
                                               ,[Kullanici]
                                               ,[Islem]
                                               ,[Exc]
                                               ,[FirmaAdi]
                                               ,[LocalIp]
                                               ,[SubeId]
                                               ,[SubeAdi]
                                               ,[FirmaId])
                                         VALUES
                                               ({Format.Str(t.Detay)}
                                               ,{Format.Str(t.Form)}
                                               ,{Format.Trh(t.Tarih, true)}
                                               ,{t.Kullanici}
                                               ,{Format.Str(t.Islem)}
                                               ,{Format.Str(t.Exc)}
                                               ,{Format.Str(t.FirmaAdi)}
                                               ,{Format.Str(t.LocalIp)}
                                               ,{t.SubeId}
                                               ,{Format.Str(t.SubeAdi)}
                                               ,{t.FirmaId}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Saves an frApiFirma row. A positive Id updates the whole row and stamps SonGuncelleme
        /// with GETDATE(). Otherwise the table is searched by SqlData: a match means nothing is
        /// written and 0 is returned, and no match means a row is inserted and its Id returned. The
        /// insert fixes Aktif, GosterStok, VeriAl and GecmisGunSayisi to constants instead of
        /// reading the object, and it does not write LicBitis.
        /// </summary>
        public static int ApiFirma(SqlConnection con, frApiFirma t)
        {
            try
            {
                if (t.Id > 0)
                {
                    // SonGuncelleme is always the server time of the update, not a value from the
                    // object. LicBitis is written only in this branch.
                    string subead =
                        $@"UPDATE [dbo].[frApiFirma]
                                               SET [FirmaAdi] = {Format.Str(t.FirmaAdi)}
                                                  ,[SunucuAdresi] = {Format.Str(t.SunucuAdresi)}
                                                  ,[SqlParola] = {Format.Str(t.SqlParola)}
                                                  ,[SqlData] = {Format.Str(t.SqlData)}
                                                  ,[FirmaLogo] = {Format.Str(t.FirmaLogo)}
                                                  ,[Aktif] = {Format.Bit(t.Aktif)}
                                                  ,[Gsm] = {Format.Str(t.Gsm)}
                                                  ,[Email] = {Format.Str(t.Email)}
                                                  ,[Parola] = {Format.Str(t.Parola)}
                                                  ,[ApiYol] = {Format.Str(t.ApiYol)}
                                                  ,[GosterStok] = {Format.Bit(t.GosterStok)}
                                                  ,[AcilisSaati] = {Format.Str(t.AcilisSaati)}
                                                  ,[SubeId] = {t.SubeId}
                                                  ,[SonGuncelleme] = GETDATE()
                                                  ,[VeriAl] = {Format.Bit(t.VeriAl)}
                                                  ,[GecmisGunSayisi] = {t.GecmisGunSayisi}
                                                  ,[LicBitis] = {Format.Trh(t.LicBitis, false)}
                                                  ,[OtoGuncelle] = {Format.Bit(t.OtoGuncelle)}
                                                  ,[Bayi] = {Format.Str(t.Bayi)}
                                                  ,[Program] = {Format.Str(t.Program)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                // SqlData is the duplicate check for new rows. A second object with the same
                // SqlData and no Id returns 0, which has the same value as a failure.
                string sql1 = $@"select * from frApiFirma where SqlData = {Format.Str(t.SqlData)}";
                frApiFirma var = con.Query<frApiFirma>(sql1).FirstOrDefault();

                // A null result means no row has this SqlData, which leads to the insert.
                if (var == null)
                {
                    // The literals 1, 0, 1 and 3 in the VALUES list fill Aktif, GosterStok, VeriAl
                    // and GecmisGunSayisi, in column order. The object's own values for these are
                    // stored only by a later update.
                    string sql = $@"INSERT INTO [dbo].[frApiFirma]
                                                       ([FirmaAdi]
                                                       ,[SunucuAdresi]
                                                       ,[SqlParola]
                                                       ,[SqlData]
                                                       ,[FirmaLogo]
                                                       ,[Aktif]
                                                       ,[Gsm]
                                                       ,[Email]
                                                       ,[Parola]
                                                       ,[ApiYol]
                                                       ,[GosterStok]
                                                       ,[AcilisSaati]
                                                       ,[SubeId]
                                                       ,[SonGuncelleme]
                                                       ,[VeriAl]
                                                       ,[GecmisGunSayisi]
                                                       ,[OtoGuncelle]
                                                       ,[Bayi]
                                                       ,[Program])
                                                 VALUES
                                                       ({Format.Str(t.FirmaAdi)}
                                                       ,{Format.Str(t.SunucuAdresi)}
                                                       ,{Format.Str(t.SqlParola)}
                                                       ,{Format.Str(t.SqlData)}
                                                       ,{Format.Str(t.FirmaLogo)}
                                                       ,1
                                                       ,{Format.Str(t.Gsm)}
                                                       ,{Format.Str(t.Email)}
                                                       ,{Format.Str(t.Parola)}
                                                       ,{Format.Str(t.ApiYol)}
                                                       ,0
                                                       ,{Format.Str(t.AcilisSaati)}
                                                       ,{t.SubeId}
                                                       ,GETDATE()
                                                       ,1
                                                       ,3
                                                       ,{Format.Bit(t.OtoGuncelle)}
                                                       ,{Format.Str(t.Bayi)}
                                                       ,{Format.Str(t.Program)}
                                                       ) SELECT SCOPE_IDENTITY()";

                    int v = con.Query<int>(sql).FirstOrDefault();
                    return v;
                }

                // An existing SqlData ends here with 0. The matching row is held in var, but its
                // Id is not returned.
                return 0;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Inserts an frYazarkasa row and returns its Id. An object with a positive Id is returned
        /// without any write. SKT is not read from the object; it is set to today plus one year.
        /// BitisUyari is always the fixed literal text written in the SQL. FirmaId, SqlData, Cihaz,
        /// Bayi, SN and IP come from the object.
        /// </summary>
        public static int Yazarkasa(SqlConnection con, frYazarkasa t)
        {
            try
            {
                // There is no update branch, so SKT, Bayi, SN and IP of a saved row cannot be
                // changed through this method.
                if (t.Id > 0) return t.Id;

                // DateTime.Today has no time part, so SKT is midnight of the same calendar day one
                // year later, taken from the clock of the machine running this code rather than
                // the server's.
                string sql = $@"INSERT INTO [dbo].[frYazarkasa]
                                                   ([FirmaId]
                                                   ,[SqlData]
                                                   ,[Cihaz]
                                                   ,[SKT]
                                                   ,[Bayi]
                                                   ,[SN]
                                                   ,[IP]
                                                   ,[BitisUyari])
                                             VALUES
                                                   ({t.FirmaId}
                                                   ,{Format.Str(t.SqlData)}
                                                   ,{Format.Str(t.Cihaz)}
                                                   ,{Format.Trh(DateTime.Today.AddYears(1), false)}
                                                   ,{Format.Str(t.Bayi)}
                                                   ,{Format.Str(t.SN)}
                                                   ,{Format.Str(t.IP)}
                                                   ,'Geçersiz Lisans - InposSocketTimeoutError'
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frTicari1 row with SqlData, the EAdisyon and EArsiv bits and BitisTarihi. A
        /// positive Id updates the row, and otherwise an insert returns the new Id. BitisTarihi
        /// goes through Format.Trh with false as the second argument in both branches.
        /// </summary>
        public static int Ticari1(SqlConnection con, frTicari1 t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frTicari1]
                                   SET [SqlData] = {Format.Str(t.SqlData)}
                                      ,[EAdisyon] = {Format.Bit(t.EAdisyon)}
                                      ,[EArsiv] = {Format.Bit(t.EArsiv)}
                                      ,[BitisTarihi] = {Format.Trh(t.BitisTarihi, false)}
                                WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frTicari1]
                                                   ([SqlData]
                                                   ,[EAdisyon]
                                                   ,[EArsiv]
                                                   ,[BitisTarihi])
                                             VALUES
                                                   ({Format.Str(t.SqlData)}
                                                   ,{Format.Bit(t.EAdisyon)}
                                                   ,{Format.Bit(t.EArsiv)}
                                                   ,{Format.Trh(t.BitisTarihi, false)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Registers or refreshes an frTriaKasa row found by its CDS value, ignoring t.Id. If no
        /// row has that CDS, a new one is inserted active, with an empty AcilisUyarisi and SKT set
        /// 370 days after today, and its Id is returned. If one exists, only InposSeriNo,
        /// HuginSeriNo, LocalIp and HuginIp are updated, and the existing Id is returned. Errors
        /// return 0 without logging.
        /// </summary>
        public static int TriaKasaLic(SqlConnection con, frTriaKasa t)
        {
            try
            {
                // The matched row is read into an frApiFirma object, and only its Id property is
                // used afterwards.
                string sql2 = $@"select * from frTriaKasa where CDS = {Format.Str(t.CDS)}";
                frApiFirma test = con.Query<frApiFirma>(sql2).FirstOrDefault();

                // A null result means this CDS is new, which leads to the insert; otherwise the
                // else branch refreshes the existing row.
                if (test == null)
                {
                    // 370 days is 365 plus 5, so outside leap-year spans the new SKT falls one
                    // year and five days after today. The base is the local machine's date at
                    // midnight.
                    DateTime xk = DateTime.Today.AddDays(370);

                    string sql =
                        $@"INSERT INTO [dbo].[frTriaKasa]
                                                   ([CDS]
                                                   ,[InposSeriNo]
                                                   ,[HuginSeriNo]
                                                   ,[AcilisUyarisi]
                                                   ,[Aktif]
                                                   ,[LocalIp]
                                                   ,[HuginIp]
                                                   ,[SKT])
                                             VALUES
                                                   ({Format.Str(t.CDS)}
                                                   ,{Format.Str(t.InposSeriNo)}
                                                   ,{Format.Str(t.HuginSeriNo)}
                                                   ,''
                                                   ,1
                                                   ,{Format.Str(t.LocalIp)}
                                                   ,{Format.Str(t.HuginIp)}
                                                   ,{Format.Trh(xk, false)}
                                                   ) SELECT SCOPE_IDENTITY()";

                    int v = con.Query<int>(sql).FirstOrDefault();
                    return v;
                }
                else
                {
                    // CDS, SKT, Aktif and AcilisUyarisi are not in the SET list, so they keep the
                    // values from the first registration.
                    string subead = $@"UPDATE [dbo].[frTriaKasa]
                               SET [InposSeriNo] = {Format.Str(t.InposSeriNo)}
                                  ,[HuginSeriNo] = {Format.Str(t.HuginSeriNo)}
                                  ,[LocalIp] = {Format.Str(t.LocalIp)}
                                  ,[HuginIp] = {Format.Str(t.HuginIp)}
                             WHERE Id = {test.Id}";

                    // The UPDATE produces no result rows, so this value is 0 and is not used; the
                    // method returns test.Id.
                    int ad = con.Query<int>(subead).FirstOrDefault();

                    return test.Id;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Registers an frLic row keyed by Md5. When no row has that Md5, a new one is inserted
        /// with Aktif 1 and NoNet 0, and its Id is returned. When one exists, its Id is returned
        /// and nothing is updated, so changed fields on a repeated call are dropped. As in
        /// TriaKasaLic, the lookup result is read into an frApiFirma object and only Id is used.
        /// </summary>
        public static int Lic(SqlConnection con, frLic t)
        {
            try
            {
                // Md5 is the only lookup column; GelenLic, HddNo, CpuNo and the other identifiers
                // are not compared.
                string sql2 = $@"select * from frLic where Md5 = {Format.Str(t.Md5)}";
                frApiFirma test = con.Query<frApiFirma>(sql2).FirstOrDefault();

                if (test == null)
                {
                    string sql = $@"INSERT INTO [dbo].[frLic]
                                                   ([GelenLic]
                                                   ,[VerilenLic]
                                                   ,[Aciklama]
                                                   ,[Telefon]
                                                   ,[ProgramAdi]
                                                   ,[SKT]
                                                   ,[HddNo]
                                                   ,[CpuNo]
                                                   ,[AnakartNo]
                                                   ,[CDiskNo]
                                                   ,[Aktif]
                                                   ,[NoNet]
                                                   ,[Md5])
                                             VALUES
                                                   ({Format.Str(t.GelenLic)}
                                                   ,{Format.Str(t.VerilenLic)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Str(t.Telefon)}
                                                   ,{Format.Str(t.ProgramAdi)}
                                                   ,{Format.Trh(t.SKT, false)}
                                                   ,{Format.Str(t.HddNo)}
                                                   ,{Format.Str(t.CpuNo)}
                                                   ,{Format.Str(t.AnakartNo)}
                                                   ,{Format.Str(t.CDiskNo)}
                                                   ,1
                                                   ,0
                                                   ,{Format.Str(t.Md5)}
                                                   ) SELECT SCOPE_IDENTITY()";

                    int v = con.Query<int>(sql).FirstOrDefault();
                    return v;
                }

                // An existing Md5 returns the stored row's Id, and the object's fields are not
                // written.
                return test.Id;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZAcikHesapSatislarMobil row with the Bas and Bit period, FirmaId, CariAdi,
        /// Tutar, Tarih and UrunAdi. Each call adds a row; there is no Id check and no duplicate
        /// check.
        /// </summary>
        public static int ZAcikHesapSatislarMobil(SqlConnection con, frZAcikHesapSatislarMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZAcikHesapSatislarMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[CariAdi]
                                                   ,[Tutar]
                                                   ,[Tarih]
                                                   ,[UrunAdi])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.CariAdi)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ,{Format.Str(t.UrunAdi)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZCariGelirlerMobil row with the period bounds, FirmaId, Tarih, CariAdi,
        /// Tutar, Aciklama and Tip. ZCariGiderlerMobil below has the same shape without Tip.
        /// </summary>
        public static int ZCariGelirlerMobil(SqlConnection con, frZCariGelirlerMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZCariGelirlerMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Tarih]
                                                   ,[CariAdi]
                                                   ,[Tutar]
                                                   ,[Aciklama]
                                                   ,[Tip])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ,{Format.Str(t.CariAdi)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Str(t.Tip)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZCariGiderlerMobil row. It matches ZCariGelirlerMobil except that it has no
        /// Tip column, so a Tip value has nowhere to go here.
        /// </summary>
        public static int ZCariGiderlerMobil(SqlConnection con, frZCariGiderlerMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZCariGiderlerMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Tarih]
                                                   ,[CariAdi]
                                                   ,[Tutar]
                                                   ,[Aciklama])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ,{Format.Str(t.CariAdi)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Str(t.Aciklama)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZGarsonMobil row with Garson, Sayi as an integer and Tutar and Oran as
        /// decimals, under FirmaId and the Bas to Bit period. Oran is stored as supplied and is not
        /// derived from Tutar here.
        /// </summary>
        public static int ZGarsonMobil(SqlConnection con, frZGarsonMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZGarsonMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Garson]
                                                   ,[Sayi]
                                                   ,[Tutar]
                                                   ,[Oran])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.Garson)}
                                                   ,{t.Sayi}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Dec(t.Oran)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZSilinenFisMobil row whose columns are those FisTemps writes, plus Bas, Bit
        /// and FirmaId. Unlike FisTemps, SilinmeTarihi is taken from the object instead of
        /// GETDATE(), so the stored time is whatever the caller put on the object.
        /// </summary>
        public static int ZSilinenFisMobil(SqlConnection con, frZSilinenFisMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZSilinenFisMobil]
                                               ([Bas]
                                               ,[Bit]
                                               ,[FirmaId]
                                               ,[FisId]
                                               ,[FisNo]
                                               ,[Fiyat]
                                               ,[UrunAdi]
                                               ,[Miktar]
                                               ,[Birim]
                                               ,[SalonMasa]
                                               ,[SiparisTarihi]
                                               ,[SilinmeTarihi]
                                               ,[GarsonAdi]
                                               ,[SilenKasiyer]
                                               ,[Aciklama]
                                               ,[Ikram]
                                               ,[Iptal]
                                               ,[Yazdirildi]
                                               ,[CariAdi]
                                               ,[Tipi]
                                               ,[PcAdi]
                                               ,[LocalIp]
                                               ,[PcKullanici])
                                         VALUES
                                               ({Format.Trh(t.Bas, true)}
                                               ,{Format.Trh(t.Bit, true)}
                                               ,{t.FirmaId}
                                               ,{t.FisId}
                                               ,{t.FisNo}
                                               ,{Format.Dec(t.Fiyat)}
                                               ,{Format.Str(t.UrunAdi)}
                                               ,{Format.Dec(t.Miktar)}
                                               ,{Format.Str(t.Birim)}
                                               ,{Format.Str(t.SalonMasa)}
                                               ,{Format.Trh(t.SiparisTarihi, true)}
                                               ,{Format.Trh(t.SilinmeTarihi, true)}
                                               ,{Format.Str(t.GarsonAdi)}
                                               ,{Format.Str(t.SilenKasiyer)}
                                               ,{Format.Str(t.Aciklama)}
                                               ,{Format.Bit(t.Ikram)}
                                               ,{Format.Bit(t.Iptal)}
                                               ,{Format.Bit(t.Yazdirildi)}
                                               ,{Format.Str(t.CariAdi)}
                                               ,{Format.Str(t.Tipi)}
                                               ,{Format.Str(t.PcAdi)}
                                               ,{Format.Str(t.LocalIp)}
                                               ,{Format.Str(t.PcKullanici)}
                                               ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZGelirlerMobil row with Tip as text, Oran and Tutar as decimals and an
        /// integer SiraNo, under FirmaId and the Bas to Bit period.
        /// </summary>
        public static int ZGelirlerMobil(SqlConnection con, frZGelirlerMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZGelirlerMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Tip]
                                                   ,[Oran]
                                                   ,[Tutar]
                                                   ,[SiraNo])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.Tip)}
                                                   ,{Format.Dec(t.Oran)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{t.SiraNo}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZIptalIkramMobil row with Tip, UrunAdi, Tarih, Aciklama, Tutar, SalonMasa,
        /// KasiyerAdi and GarsonAdi under FirmaId and the period. KasiyerAdi and GarsonAdi are
        /// stored as text, not as keys, so the row keeps them as they were when written.
        /// </summary>
        public static int ZIptalIkramMobil(SqlConnection con, frZIptalIkramMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZIptalIkramMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Tip]
                                                   ,[UrunAdi]
                                                   ,[Tarih]
                                                   ,[Aciklama]
                                                   ,[Tutar]
                                                   ,[SalonMasa]
                                                   ,[KasiyerAdi]
                                                   ,[GarsonAdi])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.Tip)}
                                                   ,{Format.Str(t.UrunAdi)}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Str(t.SalonMasa)}
                                                   ,{Format.Str(t.KasiyerAdi)}
                                                   ,{Format.Str(t.GarsonAdi)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZKategoriCirolarMobil row with Kategori as text and Tutar and Oran as
        /// decimals, for FirmaId and the Bas to Bit period.
        /// </summary>
        public static int ZKategoriCirolarMobil(SqlConnection con, frZKategoriCirolarMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZKategoriCirolarMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Kategori]
                                                   ,[Tutar]
                                                   ,[Oran])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.Kategori)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Dec(t.Oran)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZMasrafDetaylarMobil row with Tip, Aciklama, Tutar, MasrafTipi and Tarih
        /// under FirmaId and the period. Tarih comes from the object through Format.Trh.
        /// </summary>
        public static int ZMasrafDetaylarMobil(SqlConnection con, frZMasrafDetaylarMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZMasrafDetaylarMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Tip]
                                                   ,[Aciklama]
                                                   ,[Tutar]
                                                   ,[MasrafTipi]
                                                   ,[Tarih])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.Tip)}
                                                   ,{Format.Str(t.Aciklama)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Str(t.MasrafTipi)}
                                                   ,{Format.Trh(t.Tarih, true)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frZUrunSatisDetaylarMobil row with UrunAdi, Miktar and Tutar as decimals and
        /// Birim, under FirmaId and the period.
        /// </summary>
        public static int ZUrunSatisDetaylarMobil(SqlConnection con, frZUrunSatisDetaylarMobil t)
        {
            try
            {
                string sql =
                    $@"INSERT INTO [dbo].[frZUrunSatisDetaylarMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[UrunAdi]
                                                   ,[Miktar]
                                                   ,[Tutar]
                                                   ,[Birim])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Str(t.UrunAdi)}
                                                   ,{Format.Dec(t.Miktar)}
                                                   ,{Format.Dec(t.Tutar)}
                                                   ,{Format.Str(t.Birim)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends one frZMobil row holding a summary for FirmaId and the Bas to Bit period. It has
        /// seventeen decimal amounts through Format.Dec and four integer counts: FisSayisi,
        /// IkramSayisi, IptalSayisi and AcikFisSayisi. None of the totals are computed here.
        /// NakitKalan, for example, is stored as the caller gives it and is not checked against
        /// NakitGelir and NakitGider.
        /// </summary>
        public static int ZMobil(SqlConnection con, frZMobil t)
        {
            try
            {
                // The column list and the VALUES list have to stay in the same order. With 24
                // columns, a value can easily shift into its neighbour's column, and SQL Server
                // rejects only a mismatch in count, not in order.
                string sql =
                    $@"INSERT INTO [dbo].[frZMobil]
                                                   ([Bas]
                                                   ,[Bit]
                                                   ,[FirmaId]
                                                   ,[Tezgah]
                                                   ,[Masa]
                                                   ,[Paket]
                                                   ,[Iskonto]
                                                   ,[Toplam]
                                                   ,[FisSayisi]
                                                   ,[CiroFis]
                                                   ,[IkramSayisi]
                                                   ,[IptalSayisi]
                                                   ,[IptalTutari]
                                                   ,[AcikFisSayisi]
                                                   ,[AcikFisTutari]
                                                   ,[Masraf]
                                                   ,[AcikHesap]
                                                   ,[CariNakitGelir]
                                                   ,[CariBankaGelir]
                                                   ,[CariGider]
                                                   ,[NakitGelir]
                                                   ,[NakitGider]
                                                   ,[NakitKalan]
                                                   ,[IkramToplam])
                                             VALUES
                                                   ({Format.Trh(t.Bas, true)}
                                                   ,{Format.Trh(t.Bit, true)}
                                                   ,{t.FirmaId}
                                                   ,{Format.Dec(t.Tezgah)}
                                                   ,{Format.Dec(t.Masa)}
                                                   ,{Format.Dec(t.Paket)}
                                                   ,{Format.Dec(t.Iskonto)}
                                                   ,{Format.Dec(t.Toplam)}
                                                   ,{t.FisSayisi}
                                                   ,{Format.Dec(t.CiroFis)}
                                                   ,{t.IkramSayisi}
                                                   ,{t.IptalSayisi}
                                                   ,{Format.Dec(t.IptalTutari)}
                                                   ,{t.AcikFisSayisi}
                                                   ,{Format.Dec(t.AcikFisTutari)}
                                                   ,{Format.Dec(t.Masraf)}
                                                   ,{Format.Dec(t.AcikHesap)}
                                                   ,{Format.Dec(t.CariNakitGelir)}
                                                   ,{Format.Dec(t.CariBankaGelir)}
                                                   ,{Format.Dec(t.CariGider)}
                                                   ,{Format.Dec(t.NakitGelir)}
                                                   ,{Format.Dec(t.NakitGider)}
                                                   ,{Format.Dec(t.NakitKalan)}
                                                   ,{Format.Dec(t.IkramToplam)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Appends an frApiPushBildirim row pairing FirmaId with ExpoId, which is bound as a Dapper
        /// parameter. ISNULL stores a null ExpoId as an empty string. Each call adds a row even
        /// when the same FirmaId and ExpoId pair already exists.
        /// </summary>
        public static int ApiPushBildirim(SqlConnection con, frApiPushBildirim t)
        {
            try
            {
                string sql = $@"INSERT INTO [dbo].[frApiPushBildirim]
                                   ([FirmaId]
                                   ,[ExpoId])
                             VALUES
                                   ({t.FirmaId}
                                   ,ISNULL(@ExpoId, '')) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql, t).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frAracSatis row with FisNo, Tarih, UrunId, Miktar and Fiyat. Tarih is formatted
        /// inline as yyyy-MM-dd HH:mm:ss, which keeps the time to the second and drops fractions.
        /// Fiyat goes through Genel.Fyt, as in SubeFiyat, and Miktar is interpolated directly
        /// without a Format helper.
        /// </summary>
        public static int AracSatis(SqlConnection con, frAracSatis t)
        {
            try
            {
                if (t.Id > 0)
                {
                    // Tarih is quoted inline with a custom format string, so it does not pass
                    // through Format.Trh like the other date columns in this class.
                    string subead = $@"UPDATE [dbo].[frAracSatis]
                                   SET [FisNo] = {t.FisNo}
                                      ,[Tarih] = '{t.Tarih:yyyy-MM-dd HH:mm:ss}'
                                      ,[UrunId] = {t.UrunId}
                                      ,[Miktar] = {t.Miktar}
                                      ,[Fiyat] = {Genel.Fyt(t.Fiyat)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frAracSatis]
                                           ([FisNo]
                                           ,[Tarih]
                                           ,[UrunId]
                                           ,[Miktar]
                                           ,[Fiyat])
                                     VALUES
                                           ({t.FisNo}
                                           ,'{t.Tarih:yyyy-MM-dd HH:mm:ss}'
                                           ,{t.UrunId}
                                           ,{t.Miktar}
                                           ,{Genel.Fyt(t.Fiyat)}) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Opens an frMola row for KullaniciId with KullaniciAdi, PlanlananSure, MolaTipi, Aciklama
        /// and SubeId, and returns the new Id. BitisTarihi and Sure are left to MolaBitir, which
        /// needs this returned Id; without it, the row cannot be closed through this class.
        /// </summary>
        public static int MolaBaslat(SqlConnection con, frMola m)
        {
            try
            {
                // BaslangicTarihi and Tarih both receive GETDATE() in one statement and so hold
                // the same instant.
                string sql = $@"INSERT INTO [dbo].[frMola]
                       ([KullaniciId],[KullaniciAdi],[BaslangicTarihi],[PlanlananSure],[MolaTipi],[Aciklama],[SubeId],[Tarih])
                 VALUES
                       ({m.KullaniciId}
                       ,{Format.Str(m.KullaniciAdi)}
                       ,GETDATE()
                       ,{m.PlanlananSure}
                       ,{Format.Str(m.MolaTipi)}
                       ,{Format.Str(m.Aciklama)}
                       ,{m.SubeId}
                       ,GETDATE())
                 SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
        /// <summary>
        /// Closes the frMola row with the given Id. It sets BitisTarihi to the server time and Sure
        /// to the minutes since BaslangicTarihi, and returns the affected-row count: 0 when no row
        /// has this Id or on error. Calling it again on the same row moves BitisTarihi and
        /// recomputes Sure from the unchanged start.
        /// </summary>
        public static int MolaBitir(SqlConnection con, int molaId)
        {
            try
            {
                // DATEDIFF(MINUTE, ...) counts minute boundaries crossed, not full minutes
                // elapsed. For example, a start at 10:05:50 and an end at 10:06:10 give Sure 1 for
                // twenty seconds, while 10:05:10 to 10:05:55 gives 0 for forty-five seconds. Both
                // GETDATE() calls in this statement return the same value, so Sure agrees with the
                // stored BitisTarihi.
                string sql = $@"UPDATE [dbo].[frMola] SET
                       [BitisTarihi] = GETDATE(),
                       [Sure] = DATEDIFF(MINUTE, [BaslangicTarihi], GETDATE())
                 WHERE [Id] = {molaId}";

                int v = con.Execute(sql);
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }

        /// <summary>
        /// Saves an frMenuEtkinlik row for FirmaId with Tarih, Baslik, Satir1 to Satir3, MiniResim
        /// and Resim. The insert fixes Aktif to 1. The update copies Aktif and every other column
        /// from the object and returns the Id without checking that a row matched.
        /// </summary>
        public static int MenuEtkinlik(SqlConnection con, frMenuEtkinlik t)
        {
            try
            {
                if (t.Id > 0)
                {
                    string subead =
                        $@"UPDATE [dbo].[frMenuEtkinlik]
                                               SET [Aktif] = {Format.Bit(t.Aktif)}
                                                  ,[FirmaId] = {t.FirmaId}
                                                  ,[Tarih] = {Format.Trh(t.Tarih, true)}
                                                  ,[Baslik] = {Format.Str(t.Baslik)}
                                                  ,[Satir1] = {Format.Str(t.Satir1)}
                                                  ,[Satir2] = {Format.Str(t.Satir2)}
                                                  ,[Satir3] = {Format.Str(t.Satir3)}
                                                  ,[MiniResim] = {Format.Str(t.MiniResim)}
                                                  ,[Resim] = {Format.Str(t.Resim)}
                                 WHERE Id = {t.Id}";

                    int ad = con.Execute(subead);
                    return t.Id;
                }

                string sql = $@"INSERT INTO [dbo].[frMenuEtkinlik]
                                                   ([Aktif]
                                                   ,[FirmaId]
                                                   ,[Tarih]
                                                   ,[Baslik]
                                                   ,[Satir1]
                                                   ,[Satir2]
                                                   ,[Satir3]
                                                   ,[MiniResim]
                                                   ,[Resim])
                                             VALUES
                                                   (1
                                                   ,{t.FirmaId}
                                                   ,{Format.Trh(t.Tarih, true)}
                                                   ,{Format.Str(t.Baslik)}
                                                   ,{Format.Str(t.Satir1)}
                                                   ,{Format.Str(t.Satir2)}
                                                   ,{Format.Str(t.Satir3)}
                                                   ,{Format.Str(t.MiniResim)}
                                                   ,{Format.Str(t.Resim)}
                                                   ) SELECT SCOPE_IDENTITY()";

                int v = con.Query<int>(sql).FirstOrDefault();
                return v;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return 0;
            }
        }
    }
}
