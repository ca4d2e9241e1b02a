/*
 * Sends a delivery order for a package receipt to an external courier API and stores the order
 * number it returns. The flow runs in order: a login POST yields a bearer token and a cluster URL,
 * then an order POST goes to that cluster URL, then frPaketFis is updated for the receipt. The
 * returned string carries the outcome. It is empty when the feature is off or not configured, it
 * starts with "Hata : " on any failure, and on success it is a confirmation that includes the
 * order number.
 */
using Dapper;
using Lib.Ticari_1E_Fatura.Modul;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace Lib
{
    public class Kurye
    {
        public static string Maxijett(SqlConnection con, int paketFisId, decimal tutar, string musteriAdi, string musteriTelefon, string adres, string odemeTipi, int cookingTime,string kaynak)
        {
            try
            {
                // Each guard returns an empty string without any network call: the package module,
                // the feature flag, the username, the password and the store id must all be set.
                if (!Modul.Paket) return "";
                if (!Ayar.Maxijett) return "";
                if (string.IsNullOrEmpty(Ayar.MaxijettKullaniciAdi)) return "";
                if (string.IsNullOrEmpty(Ayar.MaxijettParola)) return "";
                if (string.IsNullOrEmpty(Ayar.MaxijettStoreId)) return "";

                string url = "https://api.maxijett.com/u/";
                // The test flag switches only the base URL used for login; the order URL always
                // comes from the login response.
                if (Ayar.MaxijettTest) url = "https://api.uat.maxijett.com/u/";

                string sendDataLogin = JsonConvert.SerializeObject(new { password = Ayar.MaxijettParola, username = Ayar.MaxijettKullaniciAdi, storeId = Ayar.MaxijettStoreId });

                //Tls1.2 Security
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var client = new RestClient(url + "login-external");
                var request = new RestRequest(Method.POST);
                request.AddHeader("Accept", "application/json");
                request.Parameters.Clear();
                request.AddParameter("application/json", sendDataLogin, ParameterType.RequestBody);
                IRestResponse response = client.Execute(request);

                // The login response is parsed as it is, so a reply without a token leaves
                // token.token empty and the method falls through to the error return below.
                MaxiToken token = JsonConvert.DeserializeObject<MaxiToken>(response.Content);
                //Login Tamam Artık veri Gönderebilirim
                if (token != null)
                {
                    if (!string.IsNullOrEmpty(token.token))
                    {
                        // The service reads these times as UTC ("Z").
                        DateTime time = DateTime.UtcNow;
                        // paymentDate is filled only when odemeTipi is exactly "PAID" and is null
                        // otherwise; the seconds are zeroed, so 14:37:52 UTC becomes
                        // "T14:37:00.000Z".
                        var isoorderstartDate = odemeTipi == "PAID" ? time.ToString("yyyy-MM-dd") + "T" + time.ToString("HH:mm") + ":00.000Z" : null;
                        // JRaw writes the store id setting into the JSON verbatim without quotes,
                        // so a setting of 42 is sent as the number 42; paymentType is always
                        // "CASH", whatever odemeTipi says.
                        string sendData = JsonConvert.SerializeObject(new
                        {
                            storeId = new Newtonsoft.Json.Linq.JRaw(Ayar.MaxijettStoreId),
                            deliveryType = "DELIVERY_ASAP",
                            paymentType = "CASH",
                            price = Convert.ToDouble(tutar),
                            customerFirstName = musteriAdi,
                            customerLastName = ".",
                            customerPhone = musteriTelefon,
                            customerEmail = "nocustomer@nocustomer.com",
                            deliveryAddress1 = adres,
                            deliveryAddress2 = "Silifke Mersin",
                            deliveryAddressNote = ".",
                            deliveryLatitude = 0,
                            deliveryLongitude = 0,
                            timeslotFrom = (string)null,
                            timeslotTo = (string)null,
                            originalCreateOn = time.ToString("yyyy-MM-dd") + "T" + time.ToString("HH:mm") + ":00.000Z",
                            paymentDate = isoorderstartDate,
                            warmthType = "HOT",
                            integrationOrderId = paketFisId.ToString(),
                            integrationType = Ayar.ProgramAdi.ToUpper(),
                            cookingTime,
                            orderOrigin = kaynak
                        });
                        //Tls1.2 Security
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                        // The order endpoint is built from clusterUrl in the login reply, and the
                        // bearer token is added as a default header on this client.
                        var client1 = new RestClient(token.clusterUrl + "/o/orders/external");
                        client1.AddDefaultHeader("Authorization", string.Format("Bearer {0}", token.token));
                        var request1 = new RestRequest(Method.POST);
                        request1.AddHeader("Accept", "application/json");
                        request1.Parameters.Clear();
                        request1.AddParameter("application/json", sendData, ParameterType.RequestBody);
                        IRestResponse response1 = client1.Execute(request1);
                        // An error is detected by the substring "errorKey" anywhere in the body;
                        // any other body is treated as a success and parsed as MaxijettResponse.
                        if (response1.Content.Contains("errorKey"))
                        {
                            HataMesaj hataMesaj = JsonConvert.DeserializeObject<HataMesaj>(response1.Content);
                            return "Hata : " + hataMesaj.message;
                        }
                        else
                        {
                            MaxijettResponse siparisSonucu = JsonConvert.DeserializeObject<MaxijettResponse>(response1.Content);
                            // The courier order number is written to the package receipt whose
                            // FisNo equals paketFisId, linking the local receipt to the remote
                            // order.
                            con.Execute("update frPaketFis set MaxijettId = @MaxijettId where FisNo = @FisNo", new { MaxijettId = siparisSonucu.orderNumber, FisNo = paketFisId });
                            return "Sipariş Maxijett sistemine gönderildi " + siparisSonucu.orderNumber;
                        }

                    }
                }
                // This is reached when the login reply has no token, and the raw login body is
                // returned as the error text.
                return "Hata : " + response.Content;
            }
            catch (Exception hata)
            {
                // Any exception is logged with the class and method names and then returned as
                // text, so this method does not throw to its caller.
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return "Hata : "+ hata.Message.ToString();
            }
        }

        /// <summary>
        /// This is the login reply: the bearer token and the base URL that order requests must go
        /// to.
        /// </summary>
        public class MaxiToken
        {
            public string token { get; set; }
            public string clusterUrl { get; set; }
        }

        /// <summary>
        /// This is the error body shape, parsed only when the order reply contains "errorKey"; its
        /// message is shown to the caller.
        /// </summary>
        public class HataMesaj
        {
            public string errorKey { get; set; }
            public string message { get; set; }
        }
    }
}
