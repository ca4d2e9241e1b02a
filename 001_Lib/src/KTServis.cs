/*
 * Reads the KapiyiTiklatDB table with Dapper on a connection the caller supplies. KtSiteByData
 * returns the first row whose DbName matches, and KtBaglantiTest reports whether the table has any
 * row at all.
 */
using Dapper;
using System;
using System.Data.SqlClient;
using System.IO.Pipes;
using System.Linq;
using System.Net.Http;

namespace Lib
{
    public class KTServis
    {
        public static KapiyiTiklatDB KtSiteByData(SqlConnection con, string ktData)
        {
            try
            {
                var sqlEmir = "select * from KapiyiTiklatDB where DbName = @DbName";
                // If several rows share a DbName, FirstOrDefault keeps whichever one the database
                // returns first, because the query has no ORDER BY.
                KapiyiTiklatDB kayit = con.Query<KapiyiTiklatDB>(sqlEmir, new { DbName = ktData }).FirstOrDefault();
                if (kayit != null)
                {
                    return kayit;
                }
                // No match and a query failure both give null; only failures are logged.
                return null;
            }
            catch (Exception ex)
            {
                Log.Yzdb(con, ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        public static string KtBaglantiTest(SqlConnection con)
        {
            try
            {
                var sqlEmir = "select * from KapiyiTiklatDB";
                KapiyiTiklatDB kayit = con.Query<KapiyiTiklatDB>(sqlEmir).FirstOrDefault();
                if (kayit != null)
                {
                    // "var" means at least one row exists and "yok" means the table is empty,
                    // while any exception returns its message text instead.
                    return "var";
                }
                return "yok";
            }
            catch (Exception hata)
            {
                return hata.Message;
            }
        }
    }
    
    /// <summary>
    /// This is the row shape Dapper maps from KapiyiTiklatDB columns by property name.
    /// </summary>
    public class KapiyiTiklatDB
    {
        public int Id { get; set; }
        public string CustomerName { get; set; }
        public string DbName { get; set; }
        public string SubDomain { get; set; }
        public string Logo { get; set; }
    }

}
