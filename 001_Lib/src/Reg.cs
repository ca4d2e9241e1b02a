using Microsoft.Win32;

namespace Lib
{
    /// <summary>
    /// Settings kept in the registry under HKEY_CURRENT_USER\Software\DalvoLin (the key Ayar's branded
    /// getters read directly). A missing key or value reads as "".
    /// </summary>
    public static class Reg
    {
        public static string Oku(string ad)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DalvoLin"))
            {
                return System.Convert.ToString(key?.GetValue(ad));
            }
        }

        /// <summary>
        /// The SQL connection settings: SQLServer, SQLUser, SQLPass, SQLData.
        /// </summary>
        public static string OkuSQL(string ad)
        {
            return Oku(ad);
        }
    }
}
