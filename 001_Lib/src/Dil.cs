/*
 * Holds four Turkish status messages in public static fields that are not readonly, so any code
 * can reassign them at run time.
 */
namespace Lib
{
    /// <summary>
    /// Interface texts.
    /// </summary>
    public static class Dil
    {
        public static string Aciliyor = "Açılıyor";
        public static string LutfenBekleyiniz = "Lütfen Bekleyiniz";
        public static string AgBaglantisiYok = "Ağ bağlantısı yok";
        public static string InternetBaglantisiYok = "İnternet bağlantısı yok";
    }
}
