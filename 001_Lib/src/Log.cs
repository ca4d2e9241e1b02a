/*
 * Writes diagnostic records either to text files under C:\ELogs or to SQL Server tables, using
 * Dapper's Execute on a connection the caller supplies. Every method catches its own exceptions
 * and returns false, or an empty string for OkuGw, so a logging failure never reaches the caller;
 * many catches also print the message to the console. The dated text files are named from the
 * current day as yyyyMMdd, Lib.Ayar.ProgramAdi and a per-channel suffix, and they are opened in
 * append mode with the windows-1254 encoding. Database rows get their time from GETDATE() on the
 * server, and the convenience overloads of YazMobil and Yzdb build their values and pass them to a
 * shared insert.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Lib
{
    public class Log
    {
        /// <summary>
        /// Stores the name of the passed method's declaring type, not the method's own name,
        /// together with dbAdi and detay through Lib.Ekle.MobilV1Log on helper.conMobil(). Any
        /// failure, including a null form, returns false and prints nothing.
        /// </summary>
        public static bool V1Logla(System.Reflection.MethodBase form, string dbAdi, string detay)
        {
            try
            {
                dbHelper helper = new dbHelper();
                Lib.MobilV1Log log = new Lib.MobilV1Log
                {
                    Method = form.DeclaringType.Name,
                    DataAdi = dbAdi,
                    Detay = detay,
                };
                Lib.Ekle.MobilV1Log(helper.conMobil(), log);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static bool YazTxt(string yazi)
        {
            try
            {
                // The path is rebuilt on every call, so the first write after midnight starts a
                // new file; with ProgramAdi "P" the name is C:\ELogs\<yyyyMMdd>_P_Log.txt. The
                // folder is not created here, so when C:\ELogs is missing the constructor throws
                // and false is returned.
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_Log.txt", true, Encoding.GetEncoding("windows-1254"));
                // Each line begins with DateTime.Now.ToString(), whose format follows the current
                // culture, then a space and the text.
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazCaller(string yazi)
        {
            try
            {
                // Follows the YazTxt pattern, and only the "_CallerLog.txt" suffix differs, so
                // these lines stay apart from the general log.
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_CallerLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Keeps only the latest value: the file is emptied before the append, so after the call
        /// gw.txt holds just yazi and one line break.
        /// </summary>
        public static bool YazGw(string yazi)
        {
            try
            {
                string file = @"C:\ELogs\gw.txt";
                string path = Path.GetDirectoryName(file);
                // Creates C:\ELogs when it is missing, which the dated writers never do, so this
                // call works even when the folder is absent.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // Emptying the file first turns the append below into an overwrite; without this
                // step gw.txt would grow on every call.
                File.WriteAllText(file, string.Empty, Encoding.GetEncoding("windows-1254"));

                StreamWriter sw = new StreamWriter(@"C:\ELogs\gw.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        /// <summary>
        /// Reads back what YazGw wrote, including the line break added by WriteLine, so a stored
        /// "abc" comes back as "abc" followed by Environment.NewLine.
        /// </summary>
        public static string OkuGw()
        {
            try
            {
                string file = @"C:\ELogs\gw.txt";
                string path = Path.GetDirectoryName(file);
                // The empty file is created only when the folder was missing; if the folder exists
                // but gw.txt does not, ReadAllText throws and "" is returned from the catch.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    File.WriteAllText(file, string.Empty, Encoding.GetEncoding("windows-1254"));
                }
                return File.ReadAllText(@"C:\ELogs\gw.txt", Encoding.GetEncoding("windows-1254"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// This and the writers that follow, down to YazTxtKonsol, differ from YazTxt only in the
        /// file suffix, so each channel gets its own daily file under the same naming rule and
        /// timestamp prefix.
        /// </summary>
        public static bool YazPavo(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_PavoLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazPaygo(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_PaygoLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazInpos(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_InposLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazBeko(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_BekoX30TRLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazEAdisyon(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_EAdisyonLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazHg(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_HuginLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        /// <summary>
        /// Uses the "_ServisLog.txt" suffix and has the same failure behavior as YazTxt when
        /// C:\ELogs is missing.
        /// </summary>
        public static bool YazTxtServisLog(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_ServisLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazTeraziTxt(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_TeraziLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazTxtKonsol(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_KonsolLog.txt", true, Encoding.GetEncoding("windows-1254"));
                sw.WriteLine(DateTime.Now.ToString() + " " + yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }

        public static bool Yz(string yazi)
        {
            try
            {
                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_FaturaLog.txt", true, Encoding.GetEncoding("windows-1254"));
                yazi = yazi.Replace(" ", "\u00A0"); //alt tuşu 255 boşluk
                sw.WriteLine(yazi);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Stores only exc.Message with firmaId and islem; a null exc throws inside the try and
        /// returns false without printing anything.
        /// </summary>
        public static bool MnLog(System.Data.SqlClient.SqlConnection con, Exception exc, string islem, int firmaId)
        {
            try
            {
                string sql = @"INSERT INTO [dbo].[mnLog]
                                               ([Tarih]
                                               ,[Log]
                                               ,[FirmaId]
                                               ,[Islem])
                                         VALUES
                                               (GETDATE()
                                               ,@Log
                                               ,@FirmaId
                                               ,@Islem)";
                // Dapper's Execute opens a closed connection for the call and closes it again, so
                // con can be passed closed or open.
                con.Execute(sql, new { Log = exc.Message, FirmaId = firmaId, Islem = islem });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The Form column receives the method's own name and the Method column receives its
        /// declaring type's name; a handler btnKaydet_Click in class FrmSatis stores Form
        /// "btnKaydet_Click" and Method "FrmSatis".
        /// </summary>
        public static bool MenuLog(System.Data.SqlClient.SqlConnection con, System.Reflection.MethodBase form, string aciklama)
        {
            try
            {
                string sql = @"INSERT INTO [dbo].[frMenuLog]
                                               ([Tarih]
                                               ,[Form]
                                               ,[Method]
                                               ,[Aciklama])
                                         VALUES
                                               (GETDATE()
                                               ,@Form
                                               ,@Method
                                               ,@Aciklama)";
                // A null form, or a method with no declaring type, throws while the parameters are
                // built and returns false.
                con.Execute(sql, new { Form = form.Name, Method = form.DeclaringType.Name, Aciklama = aciklama });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Changes the passed log object, setting LocalIp and Tarih before formatting, so the
        /// caller's object keeps these values afterwards.
        /// </summary>
        public static bool YazTxtDetay(Lib.frLog log)
        {
            try
            {
                log.LocalIp = Lib.Genel.LocalIpOgren();
                log.Tarih = DateTime.Now;


                // The verbatim literal keeps its own line breaks and indentation, and each odd
                // placeholder adds another Environment.NewLine, so consecutive fields are
                // separated by a line holding only whitespace; Tarih is shown to the minute as
                // dd.MM.yyyy HH:mm.
                string Txt = string.Format(@"Detay: {0}
                                 {1} Form: {2}
                                 {3} Tarih: {4}
                                 {5} Kullanici: {6}
                                 {7} Islem: {8}
                                 {9} Exc: {10}
                                 {11} LocalIp {12}
                                 {13}
                                ", log.Detay, Environment.NewLine,
                                log.Form, Environment.NewLine,
                                log.Tarih.ToString("dd.MM.yyyy HH:mm"), Environment.NewLine,
                                log.Kullanici, Environment.NewLine,
                                log.Islem, Environment.NewLine,
                                log.Exc, Environment.NewLine,
                                log.LocalIp, Environment.NewLine);

                StreamWriter sw = new StreamWriter(@"C:\ELogs\" + DateTime.Now.ToString("yyyyMMdd") + "_" + Lib.Ayar.ProgramAdi + "_ErrorLog.txt", true, Encoding.GetEncoding("windows-1254"));
                // The entry opens with the full culture-formatted timestamp on its own line,
                // followed by the formatted block.
                sw.WriteLine(DateTime.Now.ToString() + Environment.NewLine + Txt);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }


        /// <summary>
        /// Takes the user id from the static Lib.Login.KullaniciId, which is 0 until it is set, and
        /// the local IP from Lib.Genel.LocalIpOgren. A null exc is stored as an empty Exc, and the
        /// four-argument overload depends on this.
        /// </summary>
        public static bool Yzdb(System.Data.SqlClient.SqlConnection con, Exception exc, string form, string islem, string detay = "")
        {
            try
            {
                string sql = @"INSERT INTO [dbo].[frLog]
                                               ([Detay]
                                               ,[Form]
                                               ,[Tarih]
                                               ,[Kullanici]
                                               ,[Islem]
                                               ,[Exc]
                                               ,[LocalIp])
                                         VALUES
                                               (@Detay
                                               ,@Form
                                               ,GETDATE()
                                               ,@Kullanici
                                               ,@Islem
                                               ,@Exc
                                               ,@LocalIp)";
                con.Execute(sql, new { Detay = detay, Form = form, Kullanici = Lib.Login.KullaniciId, Islem = islem, Exc = exc == null ? "" : exc.Message, LocalIp = Lib.Genel.LocalIpOgren() });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads exc.Message directly, so a null exc returns false and nothing is inserted.
        /// </summary>
        public static bool LcYaz(System.Data.SqlClient.SqlConnection con, Exception exc, string form, string islem, string detay, int musteriId, int terminalId)
        {
            try
            {
                string sql = @"INSERT INTO [dbo].[lcLog]
                               ([Detay]
                               ,[Form]
                               ,[Tarih]
                               ,[Islem]
                               ,[Exc]
                               ,[MusteriId]
                               ,[TerminalId])
                         VALUES
                               (@Detay
                               ,@Form
                               ,GETDATE()
                               ,@Islem
                               ,@Exc
                               ,@MusteriId
                               ,@TerminalId)";
                con.Execute(sql, new { Detay = detay, Form = form, Islem = islem, Exc = exc.Message, MusteriId = musteriId, TerminalId = terminalId });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Inserts only a server timestamp and the detail text; on failure the message goes to the
        /// console.
        /// </summary>
        public static bool TestLog(System.Data.SqlClient.SqlConnection con, string dty)
        {
            try
            {
                con.Execute(@"INSERT INTO [dbo].[frTestLog]
           ([Tarih]
           ,[Detay])
     VALUES
           (GETDATE()
           ,@Detay)", new { Detay = dty });


                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }


        /// <summary>
        /// Copies exc.Message into a frMobilLog and passes it to YazDBMobil; a null exc throws
        /// before the insert and returns false. Unlike the next overload, detay is passed on
        /// unchanged here.
        /// </summary>
        public static bool YazMobil(System.Data.SqlClient.SqlConnection con, Exception exc, string detay, string form, string islem, string firmaAdi, string subeAdi, int firmaId, int subeId)
        {
            try
            {
                return YazDBMobil(con, new Lib.frMobilLog { Exc = exc.Message, FirmaAdi = firmaAdi, Form = form, Islem = islem, Detay = detay, SubeId = subeId, FirmaId = firmaId, SubeAdi = subeAdi });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool YazMobil(System.Data.SqlClient.SqlConnection con, string detay, string form, string islem, string firmaAdi, string subeAdi, int firmaId, int subeId)
        {
            try
            {
                // Exc is stored as an empty string and single quotes are removed from detay, so
                // "it's" becomes "its"; a null detay throws at Replace and returns false.
                Lib.frMobilLog logModel = new Lib.frMobilLog
                {
                    Exc = "",
                    FirmaAdi = firmaAdi,
                    Form = form,
                    Islem = islem,
                    Detay = detay.Replace("'",""),
                    SubeId = subeId,
                    FirmaId = firmaId,
                    SubeAdi = subeAdi
                };

                return YazDBMobil(con, logModel);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        /// <summary>
        /// Dapper matches the anonymous object's property names, which come from the frMobilLog
        /// members, to the @ parameters of the same names; the client sends no date, because Tarih
        /// comes from GETDATE().
        /// </summary>
        public static bool YazDBMobil(System.Data.SqlClient.SqlConnection con, Lib.frMobilLog log)
        {
            try
            {
                string sql = @"INSERT INTO [dbo].[frMobilLog]
                                               ([Tarih]
                                               ,[Exc]
                                               ,[FirmaAdi]
                                               ,[Form]
                                               ,[Islem]
                                               ,[Detay]
                                               ,[SubeId]
                                               ,[FirmaId]
                                               ,[SubeAdi])
                                         VALUES
                                               (GETDATE()
                                               ,@Exc
                                               ,@FirmaAdi
                                               ,@Form
                                               ,@Islem
                                               ,@Detay
                                               ,@SubeId
                                               ,@FirmaId
                                               ,@SubeAdi)";
                con.Execute(sql, new { log.Exc, log.FirmaAdi, log.Form, log.Islem, log.Detay, log.SubeId, log.FirmaId, log.SubeAdi });
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }


        }
        /// <summary>
        /// Passes a null exception so that the Exc column becomes an empty string.
        /// </summary>
        public static bool Yzdb(System.Data.SqlClient.SqlConnection con, string form, string islem, string detay)
        {
            try
            {
                return Yzdb(con, null, form, islem, detay);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For each line of fisNo in subeId returned by Lib.Liste.FisDetayByFisNo, reloads the line
        /// joined with frUrun, frBirim, frMasa, frSalon, frKullanici and frCari, stamps it with IP,
        /// machine name, Windows user, kullaniciAdi and tip, and copies it through
        /// Lib.Ekle.FisTemps. Returns true only when at least one line was copied; a fisNo of zero
        /// or less, or a receipt with no lines, gives false.
        /// </summary>
        public static bool FisSil(System.Data.SqlClient.SqlConnection con, int fisNo, int subeId, string tip, string kullaniciAdi)
        {
            try
            {
                int cnt = 0;
                if (fisNo > 0)
                {
                    List<Lib.frFis> fisler = Lib.Liste.FisDetayByFisNo(con, fisNo, subeId);
                    foreach (var fis in fisler)
                    {


                        // Fiyat falls back to the product's TezgahFiyat when SatisFiyat is 0, and
                        // to 0 when no product matches: SatisFiyat 0 with TezgahFiyat 12.50 gives
                        // 12.50, while SatisFiyat 15 gives 15. SalonMasa joins hall and table with
                        // a space and replaces missing parts with '', so a line with no table
                        // yields " ".
                        string sqlF = string.Format(@"select
                                    f.Id as FisId,
                                    f.FisNo,
                                    (CASE
                                        WHEN f.SatisFiyat = 0 THEN isnull(((select TezgahFiyat from frUrun where Id = f.UrunId)),0)
                                        ELSE f.SatisFiyat
                                    END) as Fiyat,
                                    u.UrunAdi,
                                    b.Birim,
                                    f.Miktar,
                                    f.Aciklama,
                                    f.Ikram,
                                    f.Iptal,
                                    f.Yazdirildi,
                                    isnull(((isnull((s.Salon),'') + ' ' + isnull((m.Masa),''))),'') as SalonMasa,
                                    f.Tarih as SiparisTarihi,
                                    isnull((g.Ad),'') as GarsonAdi,
                                    isnull((c.Ad),'') as CariAdi
                                    from frFis f
                                    inner join frUrun u on u.Id = f.UrunId
                                    inner join frBirim b on b.Id = u.BirimId
                                    left join frMasa m on m.Id = f.MasaId
                                    left join frSalon s on s.Id = m.SalonId
                                    left join frKullanici g on g.Id = f.GarsonId
                                    left join frCari c on c.Id = f.CariId
                                    where f.Id = {0}", fis.Id);
                        Lib.frFisTemps fisTmp = con.Query<Lib.frFisTemps>(sqlF).FirstOrDefault();
                        // A line is skipped, and not counted, when the query returns nothing for
                        // it, for example when its product or unit row is missing and the inner
                        // joins drop it.
                        if (fisTmp == null) continue;
                        fisTmp.LocalIp = Genel.LocalIpOgren();
                        fisTmp.PcAdi = Genel.BilgisayarAdiOgren();
                        fisTmp.PcKullanici = Environment.UserName;
                        fisTmp.SilenKasiyer = kullaniciAdi;

                        fisTmp.Tipi = tip;
                        // Id is reset to 0 so the copy does not carry the Id of the source line.
                        fisTmp.Id = 0;
                        int eklenenId = Lib.Ekle.FisTemps(con, fisTmp);
                        cnt++;
                    }
                }
                return cnt > 0;
            }
            catch (Exception e)
            {
                // Errors go to the general text log with a "Log Yzdb - " prefix instead of to the
                // console.
                Log.YazTxt("Log Yzdb - " + e.Message.ToString());
                return false;
            }
        }


        /// <summary>
        /// Writes the entry to the daily _ErrorLog.txt through YazTxtDetay, which also stamps
        /// LocalIp and Tarih on log; no database insert happens here.
        /// </summary>
        public static bool YazDB(System.Data.SqlClient.SqlConnection con, Lib.frLog log)
        {
            try
            {
                YazTxtDetay(log);

                return false;
            }
            catch (Exception e)
            {
                YazTxt(e.Message.ToString());
                return false;
            }
        }
    }
}
