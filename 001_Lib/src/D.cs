using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;

namespace Lib
{
    /// <summary>
    /// Translations of the Turkish interface texts (table frDalvoLinDil: a tr column and one column per language).
    /// </summary>
    public static class D
    {
        /// <summary>
        /// metinTr in language dil, taken from diller (read from con when null). Falls back to
        /// metinTr when the text or its translation is missing.
        /// </summary>
        public static string CTr(SqlConnection con, List<frDalvoLinDil> diller, string dil, string metinTr)
        {
            try
            {
                if (diller == null) diller = con.Query<frDalvoLinDil>("select * from frDalvoLinDil").ToList();
                frDalvoLinDil satir = diller.FirstOrDefault(x => x.tr == metinTr);
                if (satir == null) return metinTr;
                string ceviri = Convert.ToString(typeof(frDalvoLinDil).GetProperty(dil)?.GetValue(satir));
                return ceviri == "" ? metinTr : ceviri;
            }
            catch (Exception ex)
            {
                Log.YazTxt("D.CTr - " + ex.Message.ToString());
                return metinTr;
            }
        }
    }
}
