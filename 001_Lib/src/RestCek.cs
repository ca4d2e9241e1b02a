using System;
using System.Net;
using RestSharp;

namespace Lib
{
    public static class RestCek
    {
        /// <summary>
        /// GET adres and return the body text: "" when nothing came back, "Hata:" and the message
        /// when the call threw.
        /// </summary>
        public static string Veri(string adres)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = new RestClient(adres);
                RestRequest request = new RestRequest(Method.GET);
                request.AddHeader("Accept", "application/json");

                IRestResponse response = client.Execute(request);
                return response.Content;
            }
            catch (Exception exc)
            {
                return "Hata:" + exc.Message.ToString();
            }
        }
    }
}
