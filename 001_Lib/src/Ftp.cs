/*
 * Talks to a remote HTTP API through RestSharp. TarihOnayla fetches TarihOnlineCek and unwraps an
 * ApiResult, while Bas uploads a backup file with the company id. Both requests first set TLS 1.2
 * on the process-wide ServicePointManager, which also affects later .NET web requests in the
 * process. Failures come back as strings rather than exceptions.
 */
using System;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using RestSharp;

namespace Lib
{
    public class Ftp
    {
        private static string TarihOnline()
        {
            string data;
            try
            {
                var os = Genel.getOS();
                // Both branches set TLS 1.2; Expect100Continue is also turned on only when
                // Genel.getOS returns "7".
                if (os == "7")
                {
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }
                else
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }

                var c = new RestClient(String.Format("https://api.vendor.example/api/TarihOnlineCek"));
                var rst = new RestRequest(Method.GET);
                rst.AddHeader("Accept", "application/json");
                rst.Parameters.Clear();
                IRestResponse resp = c.Execute(rst);
                data = resp.Content;
            }
            catch (Exception)
            {
                // Any exception becomes an empty body, which TarihOnayla treats as no data.
                data = "";
            }

            return data;
        }

        public static string TarihOnayla()
        {
            try
            {
                var data = TarihOnline();
                if (data != "")
                {
                    // A true Status yields Message. A false Status or a null result falls through
                    // to the raw body, and malformed JSON throws into the catch, giving an empty
                    // string.
                    var R = JsonConvert.DeserializeObject<ApiResult>(data);
                    if (R != null)
                    {
                        if (R.Status)
                        {
                            return R.Message;
                        }
                    }
                }

                return data;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string Bas(string yol, int firmaId)
        {
            string data;
            try
            {
                Log.YazTxt("Ftp Bas İşlemleri Başladı");

                // Checks run in order: an empty path returns "Yol Boştu", then a firmaId of 0 or
                // less returns the permissions message, and only after both is the request sent.
                if (yol == "") { data = "Yol Boştu"; }
                else if (firmaId > 0)
                {
                    var os = Genel.getOS();

                    if (os == "7")
                    {
                        System.Net.ServicePointManager.Expect100Continue = true;
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    }
                    else
                    {
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    }
                    var c = new RestClient(String.Format("https://api.vendor.example/Api/"));

                    var rst = new RestRequest("YedekBas", Method.POST);
                    // The form field is named after the file without its extension, so a path
                    // ending in yedek.bak is sent under "yedek".
                    rst.AddFile(System.IO.Path.GetFileNameWithoutExtension(yol), yol);
                    rst.AddParameter("FirmaId", firmaId.ToString());
                    IRestResponse resp = c.Execute(rst);
                    // The response body is returned as it is, whatever the HTTP status.
                    data = resp.Content;
                }
                else
                {
                    data = "Firma İzinlerinde Hata Vardı";
                }
            }
            catch (Exception ex)
            {
                data = "Hata : " + ex.Message.ToString();
            }
            return data;
        }
    }
}
