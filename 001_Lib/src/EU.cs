/*
 * Writes three kinds of records over an open SqlConnection with Dapper: a cash carry-over per
 * branch and day, an opening balance per cari and branch, and an SMS log row. The first two are
 * upserts. A select looks for an existing row, then either an INSERT followed by SELECT
 * SCOPE_IDENTITY() returns the new Id, or an UPDATE by Id returns the existing one. SmsLog chooses
 * insert or update from the caller's Id and passes its values as Dapper parameters. Each method
 * catches any exception, logs it through Log.Yzdb with the class and method names, and returns 0.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Lib
{
    public class EU
    {
        // Kasa Devir
        public static int KasaDevir(SqlConnection con, frKasaDevir t, DateTime trh)
        {
            try
            {
                // Compares Tarih with trh as yyyy-MM-dd text and also matches SubeId. If several
                // rows match, FirstOrDefault uses the first.
                string q = string.Format("select * from frKasaDevir where Tarih = '{0}' and SubeId = {1}", trh.ToString("yyyy-MM-dd"), t.SubeId);
                var ilk = con.Query<frKasaDevir>(q).FirstOrDefault();
                if (ilk == null)
                {
                    //Kaydı ekle
                    q = string.Format(@"INSERT INTO [dbo].[frKasaDevir]
                                       ([Tarih]
                                       ,[NakitGelir]
                                       ,[NakitGider]
                                       ,[BankaGelir]
                                       ,[BankaGider]
                                       ,[SubeId])
                                 VALUES
                                       ('{0}'
                                       ,{1}
                                       ,{2}
                                       ,{3}
                                       ,{4}
                                       ,{5}
                                        ) SELECT SCOPE_IDENTITY()",
                          t.Tarih.ToString("yyyy-MM-dd HH:mm:ss"), Format.Dec(t.NakitGelir), Format.Dec(t.NakitGider), Format.Dec(t.BankaGelir), Format.Dec(t.BankaGider), t.SubeId);
                    // SCOPE_IDENTITY() in the same batch yields the Id just inserted, read as int.
                    // FirstOrDefault gives 0 if no value comes back.
                    int id = con.Query<int>(q).FirstOrDefault();
                    return id;
                }
                else
                {
                    // Format.Dec writes each amount with a dot separator, so 1234.5 stays "1234.5"
                    // even where the culture prints 1234,5. Tarih and SubeId are rewritten along
                    // with the amounts.
                    q = string.Format(@"UPDATE [dbo].[frKasaDevir]
                                   SET [Tarih] = '{0}'
                                      ,[NakitGelir] = {1}
                                      ,[NakitGider] = {2}
                                      ,[BankaGelir] = {3}
                                      ,[BankaGider] = {4}
                                      ,[SubeId] = {5}
                                 WHERE Id = {6}",
                        t.Tarih.ToString("yyyy-MM-dd HH:mm:ss"), Format.Dec(t.NakitGelir), Format.Dec(t.NakitGider), Format.Dec(t.BankaGelir), Format.Dec(t.BankaGider), t.SubeId, ilk.Id);
                    // The affected-row count is not used; the existing Id is returned either way.
                    int s = con.Execute(q);
                    return ilk.Id;
                }
            }
            catch (Exception ex) { Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ""); return 0; }
        }

        // Açılış Bakiye
        public static int AcilisBakiye(SqlConnection con, int subeId, int cariId, decimal acilisBorc, decimal acilisAlacak)
        {
            // Upserts the opening debit and credit for one cari in one branch. Each write sits
            // between disabling and re-enabling the matching trigger, and VT.CariListYenileTek is
            // called afterwards for the same cariId.
            try
            {
                // Signs are dropped rather than rejected: a debit of -250 is stored as 250.
                if (acilisBorc < 0) { acilisBorc *= -1; }
                if (acilisAlacak < 0) { acilisAlacak *= -1; }
                // One row per CariId and SubeId pair is looked up; if there are several, the first
                // is updated.
                string q = string.Format("select * from frAcilisBakiye where CariId = {0} and SubeId = {1}", cariId, subeId);
                var ilk = con.Query<frAcilisBakiye>(q).FirstOrDefault();
                if (ilk == null)
                {
                    //Kaydı ekle
                    q = string.Format(@"INSERT INTO [dbo].[frAcilisBakiye]
                                   ([SubeId]
                                   ,[CariId]
                                   ,[AcilisBorc]
                                   ,[AcilisAlacak])
                             VALUES
                                   ({0}
                                   ,{1}
                                   ,{2}
                                   ,{3}
                                                ) SELECT SCOPE_IDENTITY()",
                          subeId, cariId, Format.Dec(acilisBorc), Format.Dec(acilisAlacak));
                    // Order matters: DISABLE, then insert, then ENABLE. If the insert throws, the
                    // catch switches the trigger back on.
                    VT.Exec(con, "ALTER TABLE frAcilisBakiye DISABLE TRIGGER trg_ListCari_frAcilisBakiye_Insert");
                    // Runs while trg_ListCari_frAcilisBakiye_Insert is disabled, so that trigger
                    // does not fire for this row.
                    int id = con.Query<int>(q).FirstOrDefault();
                    VT.Exec(con, "ALTER TABLE frAcilisBakiye ENABLE TRIGGER trg_ListCari_frAcilisBakiye_Insert");
                    // Reached only after the insert returned and the trigger was enabled again.
                    VT.CariListYenileTek(con, cariId);
                    return id;
                }
                else
                {
                    q = string.Format(@"UPDATE [dbo].[frAcilisBakiye]
                                   SET [SubeId] = {0}
                                      ,[CariId] = {1}
                                      ,[AcilisBorc] = {2}
                                      ,[AcilisAlacak] = {3}
                                 WHERE Id = {4}", subeId, cariId, Format.Dec(acilisBorc), Format.Dec(acilisAlacak), ilk.Id);
                    // Uses the same pattern with the update trigger; if con.Execute throws, the
                    // catch below re-enables it.
                    VT.Exec(con, "ALTER TABLE frAcilisBakiye DISABLE TRIGGER trg_ListCari_frAcilisBakiye_Update");
                    int s = con.Execute(q);
                    VT.Exec(con, "ALTER TABLE frAcilisBakiye ENABLE TRIGGER trg_ListCari_frAcilisBakiye_Update");
                    VT.CariListYenileTek(con, cariId);
                    return ilk.Id;
                }
            }
            catch (Exception ex)
            {
                // Both triggers are re-enabled because the catch cannot tell which branch failed;
                // enabling a trigger that is already on leaves it on.
                VT.Exec(con, "ALTER TABLE frAcilisBakiye ENABLE TRIGGER trg_ListCari_frAcilisBakiye_Insert");
                VT.Exec(con, "ALTER TABLE frAcilisBakiye ENABLE TRIGGER trg_ListCari_frAcilisBakiye_Update");
                // Returns 0 after logging, the same failure value the other methods use.
                Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ""); return 0;
            }
        }

        // Sms Log
        public static int SmsLog(SqlConnection con, frSmsLog t)
        {
            // A positive t.Id updates that row and returns the same Id. Zero or a negative Id
            // inserts a row and returns the new identity.
            try
            {
                if (t.Id > 0)
                {
                    var q = @"UPDATE [dbo].[frSmsLog]
                               SET [Tarih] = @Tarih
                                  ,[CariId] = @CariId
                                  ,[Telefon] = @Telefon
                                  ,[Mesaj] = @Mesaj
                                  ,[Iletildi] = @Iletildi
                                  ,[KullaniciId] = @KullaniciId
                                  ,[SmsKimlik] = @SmsKimlik
                                  ,[Tipi] = @Tipi
                                     WHERE Id = @Id";
                    // Null Telefon, SmsKimlik and Tipi become empty strings and Tarih is sent as
                    // text. Apostrophes are stripped from Mesaj, so a null Mesaj throws and the
                    // method returns 0.
                    int s = con.Execute(q, new
                    {
                        Tarih = t.Tarih.ToString("yyyy-MM-dd HH:mm:ss"),
                        CariId = t.CariId,
                        Telefon = t.Telefon ?? "",
                        Mesaj = t.Mesaj.Replace("'", ""),
                        Iletildi = t.Iletildi,
                        KullaniciId = t.KullaniciId,
                        SmsKimlik = t.SmsKimlik ?? "",
                        Tipi = t.Tipi ?? "",
                        Id = t.Id
                    });
                    // Returns the caller's Id even if no row had that Id and the UPDATE changed
                    // nothing.
                    return t.Id;
                }
                else
                {
                    var q = @"INSERT INTO [dbo].[frSmsLog]
                                               ([Tarih]
                                               ,[CariId]
                                               ,[Telefon]
                                               ,[Mesaj]
                                               ,[Iletildi]
                                               ,[KullaniciId]
                                               ,[SmsKimlik]
                                               ,[Tipi])
                                         VALUES
                                               (@Tarih
                                               ,@CariId
                                               ,@Telefon
                                               ,@Mesaj
                                               ,@Iletildi
                                               ,@KullaniciId
                                               ,@SmsKimlik
                                               ,@Tipi
                                                )
                                                    SELECT SCOPE_IDENTITY()";
                    // Uses the same parameter mapping as the update, without Id; SCOPE_IDENTITY()
                    // supplies the return value.
                    int id = con.Query<int>(q, new
                    {
                        Tarih = t.Tarih.ToString("yyyy-MM-dd HH:mm:ss"),
                        CariId = t.CariId,
                        Telefon = t.Telefon ?? "",
                        Mesaj = t.Mesaj.Replace("'", ""),
                        Iletildi = t.Iletildi,
                        KullaniciId = t.KullaniciId,
                        SmsKimlik = t.SmsKimlik ?? "",
                        Tipi = t.Tipi ?? ""
                    }).FirstOrDefault();
                    return id;
                }
            }
            catch (Exception ex) { Log.Yzdb(con, ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, ""); return 0; }
        }
    }
}
