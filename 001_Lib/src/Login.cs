/*
 * Holds static, process-wide user values; Log.Yzdb reads KullaniciId from here.
 */
namespace Lib
{
    public static class Login
    {
        public static string Kullanici { get; set; }
        public static int KullaniciId { get; set; }
        public static frKullanici Kullanicim { get; set; }
    }

}
