/*
 * Saves one bill line, table or product per call through Dapper, whose @ parameters bind to model
 * properties by name. Each method branches on t.Id: above 0 it overwrites every listed column and
 * returns t.Id, otherwise it inserts and returns SELECT SCOPE_IDENTITY() from the same batch.
 * Caught errors go to Log.Yzdb and become 0; the extra-line save only delegates to Ekle.FisIlave.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;

namespace Lib
{
    /// <summary>
    /// Insert-or-update of single rows: Id 0 inserts and returns the new Id, Id above 0 updates every
    /// stored column of that row and returns the Id. 0 on failure.
    /// </summary>
    public static class DB
    {
        /// <summary>
        /// On insert the new Id is only returned, never written into t.Id, so a caller that saves
        /// the same object again without copying the result in gets a second row.
        /// </summary>
        public static int EkleFis(SqlConnection con, frFis t)
        {
            try
            {
                // An unset Tarih is 0001-01-01; any date before 1900-01-01, that one included, is
                // replaced with the local current time before either statement runs, and the
                // change stays on the caller's object.
                if (t.Tarih < new DateTime(1900, 1, 1)) t.Tarih = DateTime.Now;
                // Only a positive Id updates; 0 and negative Ids both insert, and the negative
                // value is not used.
                if (t.Id > 0)
                {
                    // Execute's affected-row count is not read, so an Id with no matching row
                    // still returns that Id.
                    con.Execute(@"UPDATE [dbo].[frFis]
                                   SET [FisNo] = @FisNo,[UrunId] = @UrunId,[SatisFiyat] = @SatisFiyat,[Miktar] = @Miktar,[Aciklama] = @Aciklama
                                      ,[Ikram] = @Ikram,[Iptal] = @Iptal,[Yazdirildi] = @Yazdirildi,[Alindi] = @Alindi,[MasaId] = @MasaId
                                      ,[GarsonId] = @GarsonId,[CariId] = @CariId,[KasiyerId] = @KasiyerId,[DepoId] = @DepoId,[Tarih] = @Tarih
                                      ,[SubeId] = @SubeId,[BasketID] = @BasketID
                                 WHERE Id = @Id", t);
                    return t.Id;
                }
                // Running both statements as one batch makes SCOPE_IDENTITY() the identity of this
                // insert; FirstOrDefault yields 0 if no row comes back.
                return con.Query<int>(@"INSERT INTO [dbo].[frFis]
                                               ([FisNo],[UrunId],[SatisFiyat],[Miktar],[Aciklama],[Ikram],[Iptal],[Yazdirildi],[Alindi],[MasaId]
                                               ,[GarsonId],[CariId],[KasiyerId],[DepoId],[Tarih],[SubeId],[BasketID])
                                         VALUES
                                               (@FisNo,@UrunId,@SatisFiyat,@Miktar,@Aciklama,@Ikram,@Iptal,@Yazdirildi,@Alindi,@MasaId
                                               ,@GarsonId,@CariId,@KasiyerId,@DepoId,@Tarih,@SubeId,@BasketID) SELECT SCOPE_IDENTITY()", t).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "DB", "EkleFis");
                return 0;
            }
        }

        public static int EkleFisIlave(SqlConnection con, frFisIlave t)
        {
            // No catch here: whatever Ekle.FisIlave returns or throws reaches the caller
            // unchanged.
            return Ekle.FisIlave(con, t);
        }

        public static int EkleMasa(SqlConnection con, frMasa t)
        {
            try
            {
                // Like EkleFis without the date adjustment; Salon, FisNo and FisTutar are in
                // neither statement, so they are not stored.
                if (t.Id > 0)
                {
                    con.Execute(@"UPDATE [dbo].[frMasa]
                                   SET [Masa] = @Masa,[SalonId] = @SalonId,[SubeId] = @SubeId,[Aktif] = @Aktif,[DurumId] = @DurumId
                                      ,[Genislik] = @Genislik,[GeciciAd] = @GeciciAd
                                 WHERE Id = @Id", t);
                    return t.Id;
                }
                return con.Query<int>(@"INSERT INTO [dbo].[frMasa] ([Masa],[SalonId],[SubeId],[Aktif],[DurumId],[Genislik],[GeciciAd])
                                         VALUES (@Masa,@SalonId,@SubeId,@Aktif,@DurumId,@Genislik,@GeciciAd) SELECT SCOPE_IDENTITY()", t).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "DB", "EkleMasa");
                return 0;
            }
        }

        public static int EkleUrun(SqlConnection con, frUrun t)
        {
            try
            {
                // The 16 listed columns are overwritten from t; the joined Kategori name is not
                // stored, and KategoriId and AltKategoriId are written as given with no check that
                // they match.
                if (t.Id > 0)
                {
                    con.Execute(@"UPDATE [dbo].[frUrun]
                                   SET [UrunAdi] = @UrunAdi,[UrunKodu] = @UrunKodu,[TezgahFiyat] = @TezgahFiyat,[MasaFiyat] = @MasaFiyat
                                      ,[PaketFiyat] = @PaketFiyat,[Aktif] = @Aktif,[Pos] = @Pos,[AramadaGizle] = @AramadaGizle,[QRGorunmesin] = @QRGorunmesin
                                      ,[KategoriId] = @KategoriId,[AltKategoriId] = @AltKategoriId,[BirimId] = @BirimId,[KdvId] = @KdvId,[Tipi] = @Tipi
                                      ,[Kisim] = @Kisim,[SatisDepoId] = @SatisDepoId
                                 WHERE Id = @Id", t);
                    return t.Id;
                }
                return con.Query<int>(@"INSERT INTO [dbo].[frUrun]
                                               ([UrunAdi],[UrunKodu],[TezgahFiyat],[MasaFiyat],[PaketFiyat],[Aktif],[Pos],[AramadaGizle],[QRGorunmesin]
                                               ,[KategoriId],[AltKategoriId],[BirimId],[KdvId],[Tipi],[Kisim],[SatisDepoId])
                                         VALUES
                                               (@UrunAdi,@UrunKodu,@TezgahFiyat,@MasaFiyat,@PaketFiyat,@Aktif,@Pos,@AramadaGizle,@QRGorunmesin
                                               ,@KategoriId,@AltKategoriId,@BirimId,@KdvId,@Tipi,@Kisim,@SatisDepoId) SELECT SCOPE_IDENTITY()", t).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, "DB", "EkleUrun");
                return 0;
            }
        }
    }
}
