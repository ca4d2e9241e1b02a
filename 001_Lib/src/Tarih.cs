using System;
using System.Globalization;

namespace Lib
{
    public static class Tarih
    {
        public static DateTime GunBasi(DateTime trh)
        {
            return trh.Date;
        }

        /// <summary>
        /// The last second of trh's day, 23:59:59.
        /// </summary>
        public static DateTime GunSonu(DateTime trh)
        {
            return trh.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>
        /// Month name in the language dil ("tr", "en", ...).
        /// </summary>
        public static string AyAdi(DateTime trh, string dil)
        {
            return new CultureInfo(dil).DateTimeFormat.GetMonthName(trh.Month);
        }

        public static string GunAdi(DateTime trh, string dil)
        {
            return new CultureInfo(dil).DateTimeFormat.GetDayName(trh.DayOfWeek);
        }
    }
}
