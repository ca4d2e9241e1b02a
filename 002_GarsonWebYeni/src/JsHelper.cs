namespace GarsonWebYeni
{
    using System;
    using System.Web;
    using System.Web.Mvc;

    /// <summary>
    /// JS string literal'e gömülecek bir değeri escape'ler — XSS koruması.
    /// Tırnak eklemez; değer tırnaklar arasına yazılmalıdır.
    /// </summary>
    public static class JsHelper
    {
        /// <summary>
        /// Returned as MvcHtmlString, so Razor writes it without HTML-encoding it again.
        /// </summary>
        public static MvcHtmlString JsStr(object v)
        {
            // Null becomes an empty string, so the output is never null.
            string s = Convert.ToString(v ?? "");
            // HttpUtility.JavaScriptStringEncode — \n, \t, ", \\, unicode escape eder
            return new MvcHtmlString(HttpUtility.JavaScriptStringEncode(s));
        }
    }
}
