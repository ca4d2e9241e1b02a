/*
 * Builds unopened SqlConnection objects, or one connection string, for SQL Server. The local
 * database comes from registry values read through Reg.OkuSQL, with defaults used when a value is
 * empty. Named catalogs on the central server use Merkez and MerkezParola, which are read again
 * from the registry on every access. No method opens a connection, so the caller must open, use
 * and dispose each one. Only con() adds a delay before returning.
 */
using System.Windows.Forms;
using System.IO.Compression;
using System.Net.Sockets;
using System.IO.Ports;
using System.Threading;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using RestSharp.Serialization.Xml;
using Microsoft.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Policy;
using RestSharp;
using System.Management;
using System.Web;

using static Lib.ModulYardimcisi;

namespace Lib
{
    #region DbCon


    /// <summary>
    /// Every method builds its string with SqlConnectionStringBuilder, so a value such as a
    /// password holding ';' is escaped rather than breaking the string.
    /// </summary>
    public class dbHelper
    {
        // Central server address: registry value MerkezSunucu, or the fixed address when unset.
        private static string Merkez => Reg.OkuSQL("MerkezSunucu") == "" ? "203.0.113.10,1992" : Reg.OkuSQL("MerkezSunucu");
        // Password of the central login: registry value MerkezParola.
        private static string MerkezParola => Reg.OkuSQL("MerkezParola");

        /// <summary>
        /// Reads catalog, server, user and password from the registry and sets a 90 second connect
        /// timeout. An empty catalog is left empty, so the login's default database is used.
        /// </summary>
        public SqlConnection con()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = Reg.OkuSQL("SQLData");
            s.DataSource = Reg.OkuSQL("SQLServer");
            s.UserID = Reg.OkuSQL("SQLUser");
            s.Password = Reg.OkuSQL("SQLPass");
            s.ConnectTimeout = 90;

            // Each default applies only when the registry value is the empty string. For example,
            // with SQLUser and SQLServer unset, the login is "sa" on the local named instance
            // SQL2008R2.
            if (s.UserID == "") s.UserID = "sa";
            if (s.Password == "") s.Password = "<DEFAULT_SQL_PASSWORD>";
            if (s.DataSource == "") s.DataSource = @".\SQL2008R2";

            // Staggers callers by ParamNo: ParamNo 3 sleeps 300 ms, while ParamNo 0 or 1 returns
            // at once. The sleep blocks the calling thread before the connection object is built.
            if (Ayar.ParamNo > 1)
            {
                System.Threading.Thread.Sleep(Ayar.ParamNo * 100);
            }

            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Takes server, catalog and password from the caller, always logs in as "sa" and waits up
        /// to 20 seconds. Empty arguments are used as given, since this overload applies no
        /// defaults.
        /// </summary>
        public SqlConnection con(string sunucu, string data, string parola)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = data;
            s.DataSource = sunucu;

            s.UserID = "sa";
            s.Password = parola;
            s.ConnectTimeout = 20;
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Same as the three-argument con, but with a 15 second timeout so that a check of a server
        /// fails sooner.
        /// </summary>
        public SqlConnection conTest(string sunucu, string data, string parola)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = data;
            s.DataSource = sunucu;

            s.UserID = "sa";
            s.Password = parola;
            s.ConnectTimeout = 15;
            return new SqlConnection(s.ToString());
        }


        /// <summary>
        /// Central DALVOLIN catalog, logged in as "sa" with MerkezParola. When MerkezSunucu is
        /// empty, Merkez falls back to its fixed address.
        /// </summary>
        public SqlConnection conMobil()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "DALVOLIN";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }


        /// <summary>
        /// Same central pattern as conMobil, with the EPRAPOR catalog and a 90 second timeout.
        /// </summary>
        public SqlConnection conEpRapor()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "EPRAPOR";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }


        /// <summary>
        /// Central AZPOSRAPOR catalog, 90 second timeout.
        /// </summary>
        public SqlConnection conAzRapor()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "AZPOSRAPOR";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }



        /// <summary>
        /// Central ROCMOBIL catalog, 90 second timeout.
        /// </summary>
        public SqlConnection conMobilRoc()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "ROCMOBIL";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }


        /// <summary>
        /// Central ROCMOBILEKSTRE catalog, 90 second timeout.
        /// </summary>
        public SqlConnection conMobilRocEkstre()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "ROCMOBILEKSTRE";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }
        /// <summary>
        /// Central ROLMOBIL catalog, 90 second timeout.
        /// </summary>
        public SqlConnection conMobilRol()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "ROLMOBIL";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }


        /// <summary>
        /// Like conMobil(), but the caller chooses the timeout in seconds. A value of 0 means an
        /// open attempt waits without limit, and a negative value is rejected by the builder with
        /// an ArgumentException.
        /// </summary>
        public SqlConnection conMobil(int timeout)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "DALVOLIN";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = timeout;
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Same registry settings and defaults as con(), but with the caller's timeout and without
        /// the ParamNo delay.
        /// </summary>
        public SqlConnection con(int timeout)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = Reg.OkuSQL("SQLData");
            s.DataSource = Reg.OkuSQL("SQLServer");
            s.UserID = Reg.OkuSQL("SQLUser");
            s.Password = Reg.OkuSQL("SQLPass");
            s.ConnectTimeout = timeout;

            if (s.UserID == "") s.UserID = "sa";
            if (s.Password == "") s.Password = "<DEFAULT_SQL_PASSWORD>";
            if (s.DataSource == "") s.DataSource = @".\SQL2008R2";
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Uses the registry server and credentials, with their defaults, but the caller's catalog.
        /// This reaches another database on the same server without the ParamNo delay.
        /// </summary>
        public SqlConnection con(string data)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = data;
            s.DataSource = Reg.OkuSQL("SQLServer");
            s.UserID = Reg.OkuSQL("SQLUser");
            s.Password = Reg.OkuSQL("SQLPass");
            s.ConnectTimeout = 90;

            if (s.UserID == "") s.UserID = "sa";
            if (s.Password == "") s.Password = "<DEFAULT_SQL_PASSWORD>";
            if (s.DataSource == "") s.DataSource = @".\SQL2008R2";
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Every part comes from the caller, with no defaults. An empty user or password is passed
        /// through as is, and the timeout is 30 seconds.
        /// </summary>
        public SqlConnection conManuel(string sunucu, string kullanici, string parola, string data)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = data;
            s.DataSource = sunucu;

            s.UserID = kullanici;
            s.Password = parola;
            s.ConnectTimeout = 30;
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Central QRMENU catalog with a 300 second timeout, the longest set in this class.
        /// </summary>
        public SqlConnection conMenu()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "QRMENU";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 300;
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Central QRMENUAZPOS catalog, also with a 300 second timeout.
        /// </summary>
        public SqlConnection conMenuAzpos()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "QRMENUAZPOS";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 300;
            return new SqlConnection(s.ToString());
        }


        /// <summary>
        /// Returns the same text that con() would connect with, including the password, but skips
        /// the ParamNo sleep. It suits APIs that need a string rather than a SqlConnection.
        /// </summary>
        public string connstring()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = Reg.OkuSQL("SQLData");
            s.DataSource = Reg.OkuSQL("SQLServer");
            s.UserID = Reg.OkuSQL("SQLUser");
            s.Password = Reg.OkuSQL("SQLPass");
            s.ConnectTimeout = 90;

            if (s.UserID == "") s.UserID = "sa";
            if (s.Password == "") s.Password = "<DEFAULT_SQL_PASSWORD>";
            if (s.DataSource == "") s.DataSource = @".\SQL2008R2";
            return (s.ToString());
        }

        /// <summary>
        /// Central EPLOG catalog, 90 second timeout.
        /// </summary>
        public SqlConnection conLog()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "EPLOG";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 90;
            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Central YKSLOG catalog with a short 20 second timeout, so an unreachable central server
        /// gives up sooner than the other central connections.
        /// </summary>
        public SqlConnection conYKS()
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.InitialCatalog = "YKSLOG";
            s.DataSource = Merkez;

            s.UserID = "sa";
            s.Password = MerkezParola;
            s.ConnectTimeout = 20;
            return new SqlConnection(s.ToString());
        }

    }

    #endregion

}
