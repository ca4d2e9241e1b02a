/*
 * Inserts one row per call into one of seven frRoc tables and returns that row's identity value,
 * with one static method per table, each taking a SqlConnection and the matching record. Each
 * method builds its INSERT text with string.Format, pasting numbers and dates straight into the
 * SQL through Format.Dec, Format.Trh or plain ToString. The remaining fields are written as @Name
 * placeholders that Dapper binds from an anonymous object. Every batch ends with SELECT
 * SCOPE_IDENTITY(), which is read through Query<int> and FirstOrDefault. Any exception is caught
 * inside the method and reported only as a return value of 0.
 */
using System;
using System.Linq;
using Dapper;
using System.Data.SqlClient;


namespace Lib
{
    /// <summary>
    /// Holds only static methods, and the caller owns the SqlConnection, which is never disposed
    /// here. Dapper opens a closed connection for the length of the call and leaves an already open
    /// one open, so either state works.
    /// </summary>
    public class EkleRoc
    {
        static dbHelper db = new dbHelper();


        /// <summary>
        /// Writes a frRocCariEkstre row across 18 columns, FirmaId to CariId, and returns its new
        /// identity or 0. Placeholder {k} fills the k-th column, so the column list, the {n}
        /// markers and the argument list must stay aligned. Adding a column means changing all
        /// three at the same position.
        /// </summary>
        public static int CariEkstre(SqlConnection con, frRocCariEkstre t)
        {
            // The whole build-and-run sequence sits inside the try, so even a null t, which throws
            // at t.FirmaId, ends as a return of 0 rather than an exception reaching the caller.
            try
            {
                // Only IslemTipi, Tipi, FisNo, Kullanici, UrunAdi and strBonusMusteriFaiz go as
                // parameters. The argument for each is the literal text "@IslemTipi" and so on, so
                // after formatting the VALUES list reads (FirmaId value ,@IslemTipi ,@Tipi ,@FisNo
                // , ...). Every other value, including the Format.Trh and Format.Dec results, is
                // pasted in unquoted, so those helpers have to return text that SQL Server accepts
                // as a literal on its own.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocCariEkstre]
                                               ([FirmaId]
                                               ,[IslemTipi]
                                               ,[Tipi]
                                               ,[FisNo]
                                               ,[Tarih]
                                               ,[Kullanici]
                                               ,[Miktar]
                                               ,[UrunAdi]
                                               ,[Fiyat]
                                               ,[Toplam]
                                               ,[Tutar]
                                               ,[Iskonto]
                                               ,[Borc]
                                               ,[Alacak]
                                               ,[Bakiye]
                                               ,[BonusMusteriFaiz]
                                               ,[strBonusMusteriFaiz]
                                               ,[CariId])
                                         VALUES
                                               ({0}
                                               ,{1}
                                               ,{2}
                                               ,{3}
                                               ,{4}
                                               ,{5}
                                               ,{6}
                                               ,{7}
                                               ,{8}
                                               ,{9}
                                               ,{10}
                                               ,{11}
                                               ,{12}
                                               ,{13}
                                               ,{14}
                                               ,{15}
                                               ,{16}
                                               ,{17}
                                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , "@IslemTipi"
                                             , "@Tipi"
                                             , "@FisNo"
                                             , Format.Trh(t.Tarih, true)
                                             , "@Kullanici"
                                             , Format.Dec(t.Miktar)
                                             , "@UrunAdi"
                                             , Format.Dec(t.Fiyat)
                                             , Format.Dec(t.Toplam)
                                             , Format.Dec(t.Tutar)
                                             , Format.Dec(t.Iskonto)
                                             , Format.Dec(t.Borc)
                                             , Format.Dec(t.Alacak)
                                             , Format.Dec(t.Bakiye)
                                             , t.BonusMusteriFaiz
                                             , "@strBonusMusteriFaiz"
                                             , t.CariId
                                             );
                // Dapper binds each @ name to the anonymous-object property of the same name, and
                // those names come from t's members. Renaming a member therefore also renames its
                // parameter and breaks the match with the "@..." text above. SCOPE_IDENTITY yields
                // a numeric value that Query<int> converts. FirstOrDefault gives 0 if no row comes
                // back, which a caller cannot tell apart from a caught exception.
                return con.Query<int>(sql, new { t.IslemTipi, t.Tipi, t.FisNo, t.Kullanici, t.UrunAdi, t.strBonusMusteriFaiz }).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }

        public static int Cari(SqlConnection con, frRocCariler t)
        {
            // Follows the same failure rule as CariEkstre: any exception, including one from a
            // null t, is caught and the method returns 0.
            try
            {
                // FirmaId and CariId are pasted through their default ToString and Bakiye through
                // Format.Dec, so only the four remaining columns travel as parameters.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocCariler]
                                               ([FirmaId]
                                               ,[Ad]
                                               ,[Telefon]
                                               ,[Kod]
                                               ,[Bakiye]
                                               ,[Tipi]
                                               ,[CariId])
                                         VALUES
                                               ({0}
                                               ,{1}
                                               ,{2}
                                               ,{3}
                                               ,{4}
                                               ,{5}
                                               ,{6}
                                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , "@Ad"
                                             , "@Telefon"
                                             , "@Kod"
                                             , Format.Dec(t.Bakiye)
                                             , "@Tipi"
                                             , t.CariId
                                             );
                // The anonymous object must list every member whose "@" name appears above. A
                // placeholder without a matching property leaves SQL Server with an undeclared
                // variable, and the call then ends in the catch with 0.
                return con.Query<int>(sql, new { t.Ad, t.Telefon, t.Kod, t.Tipi }).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }

        /// <summary>
        /// Writes a frRocUrunler row over 13 columns, {0} to {12}, and returns its identity or 0.
        /// UrunAdi, Barkod, Kod and Kategori go as parameters, and the five price and stock amounts
        /// go through Format.Dec. FirmaId, Kdv, DepoId and UrunId are pasted with their default
        /// ToString.
        /// </summary>
        public static int Urun(SqlConnection con, frRocUrunler t)
        {
            try
            {
                // The argument order follows the column list one for one: Kdv is the seventh
                // argument ({6}) for the seventh column, and DepoId and UrunId close the list as
                // {11} and {12}. If two arguments are swapped, each value is stored in the other's
                // column with no error, as long as the types still convert.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocUrunler]
                                               ([FirmaId]
                                               ,[UrunAdi]
                                               ,[AlisFiyat]
                                               ,[SatisFiyat]
                                               ,[Barkod]
                                               ,[Kod]
                                               ,[Kdv]
                                               ,[PerakendeFiyat]
                                               ,[ToptanFiyat]
                                               ,[Stok]
                                               ,[Kategori]
                                               ,[DepoId]
                                               ,[UrunId])
                                         VALUES
                                               ({0}
                                               ,{1}
                                               ,{2}
                                               ,{3}
                                               ,{4}
                                               ,{5}
                                               ,{6}
                                               ,{7}
                                               ,{8}
                                               ,{9}
                                               ,{10}
                                               ,{11}
                                               ,{12}
                                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , "@UrunAdi"
                                             , Format.Dec(t.AlisFiyat)
                                             , Format.Dec(t.SatisFiyat)
                                             , "@Barkod"
                                             , "@Kod"
                                             , t.Kdv
                                             , Format.Dec(t.PerakendeFiyat)
                                             , Format.Dec(t.ToptanFiyat)
                                             , Format.Dec(t.Stok)
                                             , "@Kategori"
                                             , t.DepoId
                                             , t.UrunId
                                             );
                // Returns the new frRocUrunler identity; 0 means either an exception was caught or
                // no row came back.
                return con.Query<int>(sql, new { t.UrunAdi, t.Barkod, t.Kod, t.Kategori }).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }


        /// <summary>
        /// Writes a frRocMinimalLog row with FirmaId, UrunAdi, Minimal and Stok and returns its
        /// identity or 0. Minimal and Stok are stored as passed in, and nothing here compares them.
        /// </summary>
        public static int MinimalLog(SqlConnection con, frRocMinimalLog t)
        {
            try
            {
                // UrunAdi is the only parameter; the two amounts pass through Format.Dec and
                // FirmaId through its default ToString.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocMinimalLog]
                                               ([FirmaId]
                                               ,[UrunAdi]
                                               ,[Minimal]
                                               ,[Stok])
                                         VALUES
                                               ({0}
                                               ,{1}
                                               ,{2}
                                               ,{3}
                                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , "@UrunAdi"
                                             , Format.Dec(t.Minimal)
                                             , Format.Dec(t.Stok)
                                             );
                // Passing just UrunAdi is enough because "@UrunAdi" is the only placeholder in the
                // text.
                return con.Query<int>(sql, new { t.UrunAdi }).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }

        /// <summary>
        /// Writes a frRocDepo row with FirmaId, DepoAdi and DepoId and returns its identity or 0.
        /// The returned value is whatever identity the insert generates, not the DepoId passed in,
        /// which is stored as an ordinary column value.
        /// </summary>
        public static int RocDepo(SqlConnection con, frRocDepo t)
        {
            try
            {
                // Only DepoAdi goes as a parameter; FirmaId and DepoId are pasted with their
                // default ToString.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocDepo]
                                               ([FirmaId]
                                               ,[DepoAdi]
                                               ,[DepoId])
                                         VALUES
                                               ({0}
                                               ,{1}
                                               ,{2}
                                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , "@DepoAdi"
                                             , t.DepoId
                                             );
                // FirstOrDefault on the single SCOPE_IDENTITY row gives the generated key, and 0
                // comes back only from the catch or an empty result.
                return con.Query<int>(sql, new { t.DepoAdi }).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }

        /// <summary>
        /// Writes a frRocZ row of 77 columns, {0} to {76}, and returns its identity or 0. Unlike
        /// the other methods it binds no parameters: every value, Bas and Bit included, is written
        /// into the SQL text itself. The Sayi counts such as PerakendeFisSatisSayi go in through
        /// their default ToString, and every other amount goes through Format.Dec.
        /// </summary>
        public static int Z(SqlConnection con, frRocZ t)
        {
            try
            {
                // Bit is not taken from t. Argument {2} is Tarih.GunSonu(t.Bas) formatted as
                // yyyy-MM-dd HH:mm:ss, and because the template writes it as '{2}', it reaches SQL
                // Server as a quoted string that the server converts to the column's type. Bas
                // instead uses Format.Trh with false and sits unquoted, so that helper's output
                // must carry any quoting itself. The Perakende, Cari and Toplam columns come as
                // three blocks of 16 in the same order, followed by 26 cash and bonus columns, so
                // an insertion in one block shifts every later placeholder.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocZ]
                               ([FirmaId]
                               ,[Bas]
                               ,[Bit]
                               ,[PerakendeFisSatisSayi]
                               ,[PerakendeFisIadeSayi]
                               ,[PerakendeSatisTutar]
                               ,[PerakendeIndirimliSatisTutar]
                               ,[PerakendeIadeTutar]
                               ,[PerakendeIndirimliIadeTutar]
                               ,[PerakendeSatisUrunIsk]
                               ,[PerakendeSatisDipIsk]
                               ,[PerakendeSatisToplamIsk]
                               ,[PerakendeIadeUrunIsk]
                               ,[PerakendeIadeDipIsk]
                               ,[PerakendeIadeToplamIsk]
                               ,[PerakendeMaliyet]
                               ,[PerakendeIadeMaliyet]
                               ,[PerakendeKar]
                               ,[PerakendeIndirimliKar]
                               ,[CariFisSatisSayi]
                               ,[CariFisIadeSayi]
                               ,[CariSatisTutar]
                               ,[CariIndirimliSatisTutar]
                               ,[CariIadeTutar]
                               ,[CariIndirimliIadeTutar]
                               ,[CariSatisUrunIsk]
                               ,[CariSatisDipIsk]
                               ,[CariSatisToplamIsk]
                               ,[CariIadeUrunIsk]
                               ,[CariIadeDipIsk]
                               ,[CariIadeToplamIsk]
                               ,[CariMaliyet]
                               ,[CariIadeMaliyet]
                               ,[CariKar]
                               ,[CariIndirimliKar]
                               ,[ToplamFisSatisSayi]
                               ,[ToplamFisIadeSayi]
                               ,[ToplamSatisTutar]
                               ,[ToplamIndirimliSatisTutar]
                               ,[ToplamIadeTutar]
                               ,[ToplamIndirimliIadeTutar]
                               ,[ToplamSatisUrunIsk]
                               ,[ToplamSatisDipIsk]
                               ,[ToplamSatisToplamIsk]
                               ,[ToplamIadeUrunIsk]
                               ,[ToplamIadeDipIsk]
                               ,[ToplamIadeToplamIsk]
                               ,[ToplamMaliyet]
                               ,[ToplamIadeMaliyet]
                               ,[ToplamKar]
                               ,[ToplamIndirimliKar]
                               ,[NakitTahsilat]
                               ,[KartTahsilat]
                               ,[ToplamTahsilat]
                               ,[IadeNakitTahsilat]
                               ,[IadeKartTahsilat]
                               ,[IadeToplamTahsilat]
                               ,[KasayaGelen]
                               ,[KasadanCikan]
                               ,[Masraf]
                               ,[HarcananBonus]
                               ,[CariNakitGelir]
                               ,[CariKartGelir]
                               ,[CariNakitGider]
                               ,[CariKartGider]
                               ,[CariToplamGelir]
                               ,[CariToplamGider]
                               ,[SaticiNakitGider]
                               ,[SaticiKartGider]
                               ,[SaticiToplamGider]
                               ,[SaticiBonusKazanc]
                               ,[SaticiBonusIade]
                               ,[KazanilmisBonusMusteri]
                               ,[IadeBonusMusteri]
                               ,[SonucNakit]
                               ,[SonucKart]
                               ,[Sonuc])
                         VALUES
                               ({0}
                               ,{1}
                               ,'{2}'
                               ,{3}
                               ,{4}
                               ,{5}
                               ,{6}
                               ,{7}
                               ,{8}
                               ,{9}
                               ,{10}
                               ,{11}
                               ,{12}
                               ,{13}
                               ,{14}
                               ,{15}
                               ,{16}
                               ,{17}
                               ,{18}
                               ,{19}
                               ,{20}
                               ,{21}
                               ,{22}
                               ,{23}
                               ,{24}
                               ,{25}
                               ,{26}
                               ,{27}
                               ,{28}
                               ,{29}
                               ,{30}
                               ,{31}
                               ,{32}
                               ,{33}
                               ,{34}
                               ,{35}
                               ,{36}
                               ,{37}
                               ,{38}
                               ,{39}
                               ,{40}
                               ,{41}
                               ,{42}
                               ,{43}
                               ,{44}
                               ,{45}
                               ,{46}
                               ,{47}
                               ,{48}
                               ,{49}
                               ,{50}
                               ,{51}
                               ,{52}
                               ,{53}
                               ,{54}
                               ,{55}
                               ,{56}
                               ,{57}
                               ,{58}
                               ,{59}
                               ,{60}
                               ,{61}
                               ,{62}
                               ,{63}
                               ,{64}
                               ,{65}
                               ,{66}
                               ,{67}
                               ,{68}
                               ,{69}
                               ,{70}
                               ,{71}
                               ,{72}
                               ,{73}
                               ,{74}
                               ,{75}
                               ,{76}
                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , Format.Trh(t.Bas, false)
                                             , Tarih.GunSonu(t.Bas).ToString("yyyy-MM-dd HH:mm:ss")
                                             , t.PerakendeFisSatisSayi
                                             , t.PerakendeFisIadeSayi
                                             , Format.Dec(t.PerakendeSatisTutar)
                                             , Format.Dec(t.PerakendeIndirimliSatisTutar)
                                             , Format.Dec(t.PerakendeIadeTutar)
                                             , Format.Dec(t.PerakendeIndirimliIadeTutar)
                                             , Format.Dec(t.PerakendeSatisUrunIsk)
                                             , Format.Dec(t.PerakendeSatisDipIsk)
                                             , Format.Dec(t.PerakendeSatisToplamIsk)
                                             , Format.Dec(t.PerakendeIadeUrunIsk)
                                             , Format.Dec(t.PerakendeIadeDipIsk)
                                             , Format.Dec(t.PerakendeIadeToplamIsk)
                                             , Format.Dec(t.PerakendeMaliyet)
                                             , Format.Dec(t.PerakendeIadeMaliyet)
                                             , Format.Dec(t.PerakendeKar)
                                             , Format.Dec(t.PerakendeIndirimliKar)
                                             , t.CariFisSatisSayi
                                             , t.CariFisIadeSayi
                                             , Format.Dec(t.CariSatisTutar)
                                             , Format.Dec(t.CariIndirimliSatisTutar)
                                             , Format.Dec(t.CariIadeTutar)
                                             , Format.Dec(t.CariIndirimliIadeTutar)
                                             , Format.Dec(t.CariSatisUrunIsk)
                                             , Format.Dec(t.CariSatisDipIsk)
                                             , Format.Dec(t.CariSatisToplamIsk)
                                             , Format.Dec(t.CariIadeUrunIsk)
                                             , Format.Dec(t.CariIadeDipIsk)
                                             , Format.Dec(t.CariIadeToplamIsk)
                                             , Format.Dec(t.CariMaliyet)
                                             , Format.Dec(t.CariIadeMaliyet)
                                             , Format.Dec(t.CariKar)
                                             , Format.Dec(t.CariIndirimliKar)
                                             , t.ToplamFisSatisSayi
                                             , t.ToplamFisIadeSayi
                                             , Format.Dec(t.ToplamSatisTutar)
                                             , Format.Dec(t.ToplamIndirimliSatisTutar)
                                             , Format.Dec(t.ToplamIadeTutar)
                                             , Format.Dec(t.ToplamIndirimliIadeTutar)
                                             , Format.Dec(t.ToplamSatisUrunIsk)
                                             , Format.Dec(t.ToplamSatisDipIsk)
                                             , Format.Dec(t.ToplamSatisToplamIsk)
                                             , Format.Dec(t.ToplamIadeUrunIsk)
                                             , Format.Dec(t.ToplamIadeDipIsk)
                                             , Format.Dec(t.ToplamIadeToplamIsk)
                                             , Format.Dec(t.ToplamMaliyet)
                                             , Format.Dec(t.ToplamIadeMaliyet)
                                             , Format.Dec(t.ToplamKar)
                                             , Format.Dec(t.ToplamIndirimliKar)
                                             , Format.Dec(t.NakitTahsilat)
                                             , Format.Dec(t.KartTahsilat)
                                             , Format.Dec(t.ToplamTahsilat)
                                             , Format.Dec(t.IadeNakitTahsilat)
                                             , Format.Dec(t.IadeKartTahsilat)
                                             , Format.Dec(t.IadeToplamTahsilat)
                                             , Format.Dec(t.KasayaGelen)
                                             , Format.Dec(t.KasadanCikan)
                                             , Format.Dec(t.Masraf)
                                             , Format.Dec(t.HarcananBonus)
                                             , Format.Dec(t.CariNakitGelir)
                                             , Format.Dec(t.CariKartGelir)
                                             , Format.Dec(t.CariNakitGider)
                                             , Format.Dec(t.CariKartGider)
                                             , Format.Dec(t.CariToplamGelir)
                                             , Format.Dec(t.CariToplamGider)
                                             , Format.Dec(t.SaticiNakitGider)
                                             , Format.Dec(t.SaticiKartGider)
                                             , Format.Dec(t.SaticiToplamGider)
                                             , Format.Dec(t.SaticiBonusKazanc)
                                             , Format.Dec(t.SaticiBonusIade)
                                             , Format.Dec(t.KazanilmisBonusMusteri)
                                             , Format.Dec(t.IadeBonusMusteri)
                                             , Format.Dec(t.SonucNakit)
                                             , Format.Dec(t.SonucKart)
                                             , Format.Dec(t.Sonuc)
                                             );
                // Query is called without a parameter object because the text holds no @
                // placeholders. The single SCOPE_IDENTITY value is returned, or 0 as in the other
                // methods.
                return con.Query<int>(sql).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }

        /// <summary>
        /// Writes a frRocUrunSatislari row over nine columns and returns its identity or 0. Here
        /// both Bas and Bit come from t and both pass through Format.Trh with true, unlike Z, where
        /// Bit is derived from Bas.
        /// </summary>
        public static int UrunSatislari(SqlConnection con, frRocUrunSatislari t)
        {
            try
            {
                // UrunAdi and Barkod are bound as parameters, while Miktar, Tutar, Kar and
                // KarYuzde go through Format.Dec. KarYuzde is stored as given rather than worked
                // out here from Kar and Tutar.
                var sql = string.Format(@"INSERT INTO [dbo].[frRocUrunSatislari]
                               ([FirmaId]
                               ,[Bas]
                               ,[Bit]
                               ,[UrunAdi]
                               ,[Barkod]
                               ,[Miktar]
                               ,[Tutar]
                               ,[Kar]
                               ,[KarYuzde])
                         VALUES
                               ({0}
                               ,{1}
                               ,{2}
                               ,{3}
                               ,{4}
                               ,{5}
                               ,{6}
                               ,{7}
                               ,{8}
                               ) SELECT SCOPE_IDENTITY()", t.FirmaId
                                             , Format.Trh(t.Bas, true)
                                             , Format.Trh(t.Bit, true)
                                             , "@UrunAdi"
                                             , "@Barkod"
                                             , Format.Dec(t.Miktar)
                                             , Format.Dec(t.Tutar)
                                             , Format.Dec(t.Kar)
                                             , Format.Dec(t.KarYuzde)
                                             );
                // Binds @UrunAdi and @Barkod from t and returns the generated key, or 0 after an
                // exception or an empty result.
                return con.Query<int>(sql, new { t.UrunAdi, t.Barkod }).FirstOrDefault();
            }
            catch (Exception exp) { return 0; }
        }

    }


}
