/*
 * Creates an unopened SqlConnection, preferring the string from Lib.Log.OkuGw and otherwise the
 * config entry named "conn".
 */
using System.Web;
using System.Data.SqlClient;
using System.Configuration;

namespace GarsonWebYeni
{
    public class dbHelper
    {
        /// <summary>
        /// Lib.Log.OkuGw'den gelen connection string'i kullanır;
        /// boşsa app.config'teki conn'dan okur.
        /// </summary>
        public SqlConnection con()
        {
            string kayitDB = Lib.Log.OkuGw();

            if (kayitDB != "")
            {
                SqlConnection conn1 = new SqlConnection(kayitDB);
                // The caller must open and dispose this connection.
                return conn1;
            }
            else
            {
                string conec = ConfigurationManager.ConnectionStrings["conn"].ConnectionString;
                SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(conec);
                // The 60-second connect timeout applies only to this fallback; an OkuGw string
                // keeps its own setting.
                conn.ConnectTimeout = 60;
                SqlConnection conn1 = new SqlConnection(conn.ConnectionString);
                return conn1;
            }
        }
    }
}
