/*
 * Makes a SQL Server backup of the connected database into a new time-stamped folder, zips that
 * folder and deletes the unzipped copy. Baslat runs these steps in that order and stops at the
 * first failure. Each step reports failure as an empty string or, for Yedekle, as any text other
 * than "Yedek Alındı".
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Dapper;

namespace Lib
{
    public class AutoYedek
    {
        /// <summary>
        /// Returns the zip path, or "" when the folder, the backup or the zip could not be made.
        /// </summary>
        public static string Baslat(SqlConnection con)
        {
            try
            {
                string klasorYolu = KlasorOlustur();
                if (klasorYolu == "") return "";
                string yedekSonucu = Yedekle(klasorYolu, con);
                // This check depends on Yedekle's exact success text, so the two strings must stay
                // identical.
                if (yedekSonucu != "Yedek Alındı") return "";
                string zipYolu = Ziple(klasorYolu);
                if (zipYolu == "") return "";
                // The zip is kept and the source folder removed. A failed delete is only logged,
                // and the zip path is still returned.
                EskiSil(klasorYolu);

                return zipYolu;
            }
            catch (Exception exc)
            {
                Log.YazTxt("Yedekleme Başlat Hata : " + exc.Message);
                return "";
            }
        }

        /// <summary>
        /// Returns the root backup folder, "C:\" plus ProgramAdi plus "Yedek", creating it when
        /// missing, or "" if that fails.
        /// </summary>
        public static string KlasorKontrol()
        {
            try
            {
                string yol = "C:\\" + Ayar.ProgramAdi + "Yedek";
                if (Directory.Exists(yol))
                {
                    return yol;
                }
                else
                {
                    Directory.CreateDirectory("C:\\" + Ayar.ProgramAdi + "Yedek");
                    return yol;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
        public static string KlasorOlustur()
        {
            try
            {
                KlasorKontrol();
                // The folder name has one-second resolution. Two runs in the same second share a
                // folder, and the second zip fails because CreateFromDirectory throws when the zip
                // file already exists.
                string tarih = (DateTime.Now.ToString("yyyyMMddHHmmss"));
                Directory.CreateDirectory("C:\\" + Ayar.ProgramAdi + "Yedek\\" + tarih);
                return "C:\\" + Ayar.ProgramAdi + "Yedek\\" + tarih;
            }
            catch (Exception exc)
            {
                Log.YazTxt("Klasör Oluşturulurken Hata : " + exc.Message);
                return "";
            }
        }
        private static string Ziple(string dosyaYolu)
        {
            try
            {
                // The zip is written next to the folder, with the same name plus ".zip".
                ZipFile.CreateFromDirectory(dosyaYolu, dosyaYolu + ".zip");
                return (dosyaYolu + ".zip");
            }
            catch (Exception exc)
            {
                Log.YazTxt("Klasör Ziplenirken Hata : " + exc.Message);
                return "";
            }
        }

        private static bool EskiSil(string dosyaYolu)
        {
            try
            {
                Directory.Delete(dosyaYolu, true);
                return true;
            }
            catch (Exception exc)
            {
                Log.YazTxt("Eski Klasör Silinirken Hata : " + exc.Message);
                return false;
            }
        }
        public static string Yedekle(string yol, SqlConnection con)
        {
            try
            {
                // The backup path is opened by the SQL Server service, not by this process, so the
                // folder must be reachable and writable from that service. Otherwise SQL Server
                // reports "Cannot open backup device", which is returned as a request to choose
                // another location.
                string sablon = @"BACKUP DATABASE [{0}] TO DISK = '{1}\\{2}_{3}.bak'";
                string sql = string.Format(sablon,
                    con.Database,
                    yol,
                    con.Database,
                    DateTime.Now.ToString("yyyyMMddHHmmss"));
                int res = con.Execute(sql);
                return "Yedek Alındı";
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("Cannot open backup device"))
                {
                    Log.YazTxt("Hata : " + exc.Message.ToString());
                    return "Lütfen farklı bir lokasyon seçip tekrar deneyiniz!";

                }
                Log.YazTxt("Hata : " + exc.Message.ToString());
                return "Bir hata oluştu : " + exc.Message.ToString();
            }
        }
    }
}
