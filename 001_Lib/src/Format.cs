/*
 * Converts text to values and builds SQL literal text: dot-separated decimals, N'' strings with
 * apostrophes removed, quoted dates or NULL, and 0/1 bits. It also parses day.month.year or
 * year-month-day text into dates. From a start and end date plus a company opening hour, it builds
 * a reporting range. The StringTo helpers do not throw; they log through Log.YazTxt and return 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace Lib
{
    public static class Format
    {
        private static dbHelper db = new dbHelper();

        public static decimal DecToEn(string mik)
        {
            // Parses with a comma as the decimal separator whatever the culture, so "12,5" gives
            // 12.5; parse failures are not caught here.
            NumberFormatInfo numFormat = new NumberFormatInfo();
            numFormat.NumberDecimalSeparator = ",";
            return decimal.Parse(mik, numFormat);
        }

        public static string Dec2(decimal val)
        {
            // The pattern emits no group separators, so Replace only meets a culture's decimal
            // comma: 12.3456 becomes "12.35" in any culture.
            return val.ToString("0.##").Replace(",", ".");
        }

        public static string Dec3(decimal val)
        {
            return val.ToString("0.###").Replace(",", ".");
        }

        public static string Fyt(decimal fiyat)
        {
            return fiyat.ToString("0.###").Replace(",", ".");
        }

        public static DateTime TarihToparla(string trh)
        {
            try
            {
                // Dotted text is read as day.month.year and dashed text as year-month-day. A part
                // that is not a whole number, such as a year followed by a time, lands in the
                // catch and gives today; so does an impossible date.
                if (trh.Contains("."))
                {
                    var t1 = trh.Split('.');
                    var y = Convert.ToInt32(t1[2]);
                    var a = Convert.ToInt32(t1[1]);
                    var g = Convert.ToInt32(t1[0]);
                    return new DateTime(y, a, g);
                }
                if (trh.Contains("-"))
                {
                    var t1 = trh.Split('-');
                    var y = Convert.ToInt32(t1[0]);
                    var a = Convert.ToInt32(t1[1]);
                    var g = Convert.ToInt32(t1[2]);
                    return new DateTime(y, a, g);
                }

                // Text with neither separator also yields today, so callers cannot tell bad input
                // from today's date.
                return DateTime.Today;
            }
            catch (Exception)
            {
                return DateTime.Today;
            }
        }

        public static Tarihler Tarihle(frApiFirma firma, string bs, string bt, string dil, List<frDalvoLinDil> diller)
        {
            var pBas = TarihToparla(bs);
            var pBit = TarihToparla(bt);
            // Both ends take the company's AcilisSaati as their time of day; with "06:00", the
            // start day becomes that day at 06:00.
            var t1 = pBas.ToString("yyyy-MM-dd") + " " + firma.AcilisSaati;
            var t2 = pBit.ToString("yyyy-MM-dd") + " " + firma.AcilisSaati;
            var Bas = Convert.ToDateTime(t1);
            var Bit = Convert.ToDateTime(t2);
            // With an opening hour other than 00:00, the end moves one day later, so a single-day
            // request from 06:00 runs to 06:00 the next day. With 00:00, the end goes through
            // Tarih.GunSonu instead.
            if (firma.AcilisSaati != "00:00")
            {
                Bit = Bit.AddDays(1);
            }
            else
            {
                Bit = Tarih.GunSonu(Bit);
            }
            // strTarih drops " 00:00", so midnight bounds show as dates only; sonGuncellemeFark
            // here is computed with the mobile connection.
            return new Tarihler()
            {
                Bas = Bas,
                Bit = Bit,
                sonGuncelleme = firma.SonGuncelleme.ToString("dd.MM.yyyy HH:mm"),
                sonGuncellemeFark = Genel.SonGuncelleme(db.conMobil(), firma.SonGuncelleme, dil, diller),
                strTarih = Bas.ToString("dd.MM.yyyy HH:mm").Replace(" 00:00", "") + " - " + Bit.ToString("dd.MM.yyyy HH:mm").Replace(" 00:00", "")
            };
        }

        /// <summary>
        /// Same range logic as above. belrivex only chooses which SonGuncelleme text is built.
        /// </summary>
        public static Tarihler Tarihle(frApiFirma firma, string bs, string bt, bool belrivex)
        {
            var pBas = TarihToparla(bs);
            var pBit = TarihToparla(bt);
            var t1 = pBas.ToString("yyyy-MM-dd") + " " + firma.AcilisSaati;
            var t2 = pBit.ToString("yyyy-MM-dd") + " " + firma.AcilisSaati;
            var Bas = Convert.ToDateTime(t1);
            var Bit = Convert.ToDateTime(t2);
            if (firma.AcilisSaati != "00:00")
            {
                Bit = Bit.AddDays(1);
            }
            else
            {
                Bit = Tarih.GunSonu(Bit);
            }
            return new Tarihler()
            {
                Bas = Bas,
                Bit = Bit,
                sonGuncelleme = firma.SonGuncelleme.ToString("dd.MM.yyyy HH:mm"),
                sonGuncellemeFark = belrivex ? Genel.belrivexSonGuncelleme(firma.SonGuncelleme) : Genel.SonGuncelleme(firma.SonGuncelleme),
                strTarih = Bas.ToString("dd.MM.yyyy HH:mm").Replace(" 00:00", "") + " - " + Bit.ToString("dd.MM.yyyy HH:mm").Replace(" 00:00", "")
            };
        }

        public static string TelefonTirasla(string tel)
        {
            string str = "";
            // Keeps only the digits 0 to 9, so "(0) 12-34" becomes "01234"; a null tel throws.
            foreach (char c in tel.ToCharArray(0, tel.Length))
            {
                if (c == ' ')
                {
                    continue;
                }
                if (c >= '0' && c <= '9')
                {
                    str += c;
                }
            }
            return str;
        }

        public static string Bit(bool durum)
        {
            // Produces the text of a SQL bit literal; the int overload treats any non-zero value,
            // negatives included, as 1.
            return durum ? "1" : "0";
        }
        public static string Bit(int durum) => Bit(durum != 0);

        public static string Dec(decimal val)
        {
            // Keeps up to five decimals with a dot: 0.123456 gives "0.12346" and 2 gives "2". EU
            // builds its SQL amounts with this form.
            return val.ToString("0.#####").Replace(",", ".");
        }

        public static string Yazi(string val)
        {
            val = val.Replace("'", "");
            return val;
        }

        public static string Str(string val)
        {
            // Null becomes empty. Apostrophes are removed and the text trimmed before wrapping, so
            // " a'b " gives N'ab'.
            if (val == null) val = "";
            string finalVal = val.Replace("'", "").Trim();
            return "N'" + finalVal + "'";
        }

        public static string StrDil(string val)
        {
            if (val == null) val = "";
            string finalVal = val.Replace("'", "").Trim();
            if (!string.IsNullOrEmpty(finalVal))
            {
                finalVal = finalVal.ToLower();
                // Lower-casing comes first because ToTitleCase leaves all-caps words unchanged:
                // "HELLO world" gives N'Hello World'.
                finalVal = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(finalVal);
                return "N'" + finalVal + "'";
            }
            else
                return "N'" + finalVal + "'";
        }

        public static string Trh(DateTime val, bool saatli)
        {
            // Any date more than 50 years before today, including default(DateTime), is written as
            // the unquoted NULL keyword.
            if (val < DateTime.Today.AddYears(-50))
            {
                return "NULL";
            }
            else
            {
                string trh = string.Format("'{0}'", val.ToString("yyyy-MM-dd"));
                if (saatli) trh = string.Format("'{0}'", val.ToString("yyyy-MM-dd HH:mm:ss"));
                return trh;
            }
        }

        public static string Bugun()
        {
            return DateTime.Today.ToString("yyyy-MM-dd");
        }

        public static decimal StringToDecimal(string rakam)
        {
            try
            {
                rakam = rakam.Trim();
                decimal d = Convert.ToDecimal(rakam);
                // Negative results are clamped, so "-3" returns 0; parsing uses the current
                // culture.
                if (d < 0) { d = 0; }
                return d;
            }
            catch (Exception ex)
            {
                Log.YazTxt("Cevir StringToDecimal  Rakam:" + rakam + " - " + ex.Message.ToString());
                return 0;
            }
        }

        public static decimal StringToTarih(string rakam)
        {
            try
            {
                rakam = rakam.Trim();
                // Unlike StringToDecimal, this lets negative values through.
                return Convert.ToDecimal(rakam);
            }
            catch (Exception ex)
            {
                Log.YazTxt("Cevir StringToDecimal  Rakam:" + rakam + " - " + ex.Message.ToString());
                return 0;
            }
        }

        public static int StringToInt(string rakam)
        {
            try
            {
                // Null input throws on Trim inside the try, so it is logged and returns 0 like any
                // unparsable text.
                rakam = rakam.Trim();
                return Convert.ToInt32(rakam);
            }
            catch (Exception ex)
            {
                Log.YazTxt("Cevir StringToInt  Rakam:" + rakam + " - " + ex.Message.ToString());
                return 0;
            }
        }
    }
}
