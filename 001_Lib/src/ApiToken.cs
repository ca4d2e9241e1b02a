/*
 * Wraps the HTTP calls to a fiscal cash-register service and to a separate relay host, using
 * RestSharp with TLS 1.2. The general Veri overload sends one request and returns the raw body, or
 * "Hata:" plus the exception message, and most other methods build on it and treat an empty or
 * "Hata:"-prefixed reply as failure. Token gets a bearer token with basic credentials. KisimCek,
 * TSMGonder and Sat react to a "Token validation error" reply by fetching a new token, storing it
 * in Ayar and through VT.ParamYaz, and trying once more. The section numbers that TSMGonder and
 * Sat assign to VAT rates come from the Genel values that KisimCek sets. SatVeBekleAsync sends a
 * sale with Sat and then polls the relay for the payment outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading.Tasks;
using System.Windows.Forms;
using RestSharp;
using RestSharp.Authenticators;
using System.Data.SqlClient;
using Dapper;
using Newtonsoft.Json;

namespace Lib
{
    public class ApiToken
    {
        /// <summary>
        /// Sends one request to adres and returns the response body unchanged. Basic authentication
        /// is attached only when clientId is non-empty. The bearer, body, branch-id and terminal-id
        /// parts are attached only when their arguments are non-empty. Any exception is logged and
        /// returned as "Hata:" plus its message rather than thrown, which is why callers test for
        /// that prefix.
        /// </summary>
        public static string Veri(string adres, Method method, string clientId = "", string clientSecret = "", string token = "", string jsonBody = "", string branchId = "", string terminalId = "")
        {
            try
            {
                // Sets TLS 1.2 for the whole process through ServicePointManager. Every method
                // here repeats this before its request, so the setting is in place whichever
                // method runs first.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = new RestClient(adres);
                if (clientId != "")
                {
                    client.Authenticator = new HttpBasicAuthenticator(clientId, clientSecret);
                }
                // Timeout is in milliseconds: 15 seconds for register calls, against 5 seconds in
                // the relay overload of Veri.
                client.Timeout = 15000;
                RestRequest request = new RestRequest(method);//Method.GET,Method.POST

                request.AddHeader("Accept", "application/json");
                if (!string.IsNullOrEmpty(token))
                {
                    request.AddHeader("Authorization", "Bearer " + token + "");

                }
                if (!string.IsNullOrEmpty(jsonBody))
                {
                    // The body is sent as raw JSON with content type application/json, so jsonBody
                    // must already be serialized.
                    request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

                }
                if (!string.IsNullOrEmpty(branchId))
                {
                    request.AddHeader("branch-id", branchId);
                }

                if (!string.IsNullOrEmpty(terminalId))
                {
                    request.AddHeader("terminal-id", terminalId);
                }

                // Execute does not throw for HTTP error statuses, so a 4xx or 5xx body is returned
                // like any other and left to the caller to interpret.
                IRestResponse response = client.Execute(request);

                string icerik = response.Content.ToString();
                // When basic credentials are used, the logged body is masked as "***", because
                // that reply carries the issued token.
                Log.YazTxt("ApiToken.Veri adres : " + adres + " response.Content : " + (clientId != "" ? "***" : icerik));
                return response.Content;
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.Veri exc : " + exc.Message.ToString());
                return "Hata:" + exc.Message.ToString();
            }
        }

        /// <summary>
        /// Shape of the register's reply to basket calls. Status 0 means accepted. Status 3 with a
        /// description containing "Token validation error" triggers a token refresh in TSMGonder
        /// and Sat.
        /// </summary>
        private class RootSepetCevap
        {
            public int status { get; set; }
            public string description { get; set; }
        }

        /// <summary>
        /// Deletes the basket with the given id, authenticating with both the stored basic
        /// credentials and the stored bearer token.
        /// </summary>
        public static string SepetSil(string basket)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = new RestClient(Ayar.BekoX30TRBaseUrl + "/v1/basket/" + basket);

                client.Authenticator = new HttpBasicAuthenticator(Ayar.BekoX30TRClientID, Ayar.BekoX30TRClientSecret);

                client.Timeout = 15000;
                RestRequest request = new RestRequest(Method.DELETE);

                request.AddHeader("Accept", "application/json");
                request.AddHeader("Authorization", "Bearer " + Ayar.BekoX30TRKablosuzToken);


                IRestResponse response = client.Execute(request);

                Log.YazTxt("ApiToken.SepetSil response.Content : " + response.Content.ToString());
                // Success is judged by the reply text alone: "OK" only when it contains
                // "Successfully Deleted", and "" for any other reply, whatever its status.
                if (response.Content.Contains("Successfully Deleted"))
                {
                    return "OK";
                }
                return "";
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.SepetSil exc : " + exc.Message.ToString());
                return "Hata:" + exc.Message.ToString();
            }

        }

        /// <summary>
        /// Fetches the open baskets for the configured terminal serial number and returns the
        /// deserialized reply, or null. On an exception a warning dialog is shown as well as the
        /// log entry.
        /// </summary>
        public static RootBekoOpenBasket SepetListesi()
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = new RestClient(Ayar.BekoX30TRBaseUrl + "/v1/basket/open-basket");

                client.Authenticator = new HttpBasicAuthenticator(Ayar.BekoX30TRClientID, Ayar.BekoX30TRClientSecret);

                client.Timeout = 15000;
                RestRequest request = new RestRequest(Method.GET);

                request.AddHeader("Accept", "application/json");
                request.AddHeader("Authorization", "Bearer " + Ayar.BekoX30TRKablosuzToken);
                request.AddHeader("terminal-id", Ayar.BekoX30TRKablosuzSeriNo);

                IRestResponse response = client.Execute(request);

                Log.YazTxt("ApiToken.SepetListesi response.Content : " + response.Content.ToString());
                // The reply is returned as deserialized, without checking its status field, so
                // callers must inspect it themselves.
                RootBekoOpenBasket res = JsonConvert.DeserializeObject<RootBekoOpenBasket>(response.Content);
                if (res != null)
                {
                    return res;
                }
                return null;
            }
            catch (Exception exc)
            {
                Msj.UyariGoster("Beko SepetListesi : " + exc.Message);
                Log.YazTxt("ApiToken.SepetListesi exc : " + exc.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Requests a new access token by POSTing to the token URL with the client id and secret as
        /// basic credentials and no bearer token. The token is not stored here; callers write it to
        /// Ayar and to the database themselves.
        /// </summary>
        public static string Token()
        {

            try
            {

                string json = Veri(Ayar.BekoX30TRTokenUrl, Method.POST, Ayar.BekoX30TRClientID, Ayar.BekoX30TRClientSecret);
                if (json != "")
                {
                    if (!json.StartsWith("Hata:"))
                    {
                       
                        // A token is returned only for status 0 with a non-empty accessToken.
                        // Every other shape, including an error status, yields "".
                        RootApiToken res = JsonConvert.DeserializeObject<RootApiToken>(json);
                        if (res != null)
                        {
                            if (res.status == 0)
                            {
                                if (res.result != null)
                                {
                                    if (!string.IsNullOrEmpty(res.result.accessToken))
                                    {
                                        return res.result.accessToken;
                                    }
                                }
                            }
                        }

                    }
                }
                return "";
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.Token exc : " + exc.Message.ToString());
                return "";
            }
        }

        /// <summary>
        /// Registers a callback URL on the relay host with the register service, authenticating
        /// with the stored bearer token.
        /// </summary>
        public static string CallBackAyarla()
        {
            try
            {
                string jsonBody = @"{
                                ""callbackUrl"": ""https://api.posvendor.example/Api/BekoKablosuz"",
                                ""callbackAuthHeader"": ""Basic""
                            }";
                string json = Veri(Ayar.BekoX30TRBaseUrl + "/v1/client-settings", Method.POST, "", "", Ayar.BekoX30TRKablosuzToken, jsonBody);
                if (json != "")
                {
                    if (!json.StartsWith("Hata:"))
                    {
                        // Any reply whose text contains "success" anywhere counts as done. Other
                        // replies and exceptions return "".
                        if (json.Contains("success"))
                        {
                            return "OK";
                        }
                    }
                }
                return "";
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.CallBackAyarla exc : " + exc.Message.ToString());
                return "";
            }
        }

        /// <summary>
        /// Relay-host overload: an unauthenticated POST with no body and a 5-second timeout. It
        /// returns the raw body, or "Hata:" plus the exception message. Unlike the other overload,
        /// it writes nothing to the log.
        /// </summary>
        public static string Veri(string adres)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                RestClient client = new RestClient(adres);
                client.Timeout = 5000;
                RestRequest request = new RestRequest(Method.POST);//Method.GET,Method.POST

                request.AddHeader("Accept", "application/json");


                request.Parameters.Clear();

                IRestResponse response = client.Execute(request);
                return response.Content;
            }
            catch (Exception exc)
            {
                return "Hata:" + exc.Message.ToString();
            }
        }
        /// <summary>
        /// Asks the relay for the callback records kept for the given terminal id. Returns null
        /// when the call fails, Status is false or the inner list is null. An empty array comes
        /// back as an empty list, not null.
        /// </summary>
        public static List<frBekoCallBack> BekoCevap(string terminal)
        {
            try
            {
                //terminal sepete gönderilen  terminal-id
                string msg = Veri("https://api.posvendor.example/api/BekoCevapSepet?terminal=" + terminal);
                if (msg != "")
                {
                    if (!msg.StartsWith("Hata:"))
                    {
                        ApiResult res = JsonConvert.DeserializeObject<ApiResult>(msg);

                        if (res != null)
                        {
                            if (res.Status)
                            {
                                // The relay wraps its answer in ApiResult, whose Message is itself
                                // a JSON array, so the reply is deserialized twice.
                                List<frBekoCallBack> s = JsonConvert.DeserializeObject<List<frBekoCallBack>>(res.Message);
                                if (s != null)
                                {
                                    return s;
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception exc)
            {
                Log.YazTxt("Apim.BekoCevap exc : " + exc.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Tells the relay that the record for basketId is handled and returns the relay's Status
        /// flag. Any failure to call or parse gives false.
        /// </summary>
        public static bool BekoCevapKapat(string basketId)
        {
            try
            {
                string msg = Veri("https://api.posvendor.example/api/BekoCevapSepetKapat?basketId=" + basketId);
                if (msg != "")
                {
                    if (!msg.StartsWith("Hata:"))
                    {
                        ApiResult res = JsonConvert.DeserializeObject<ApiResult>(msg);
                        if (res != null)
                        {
                            return res.Status;
                        }
                    }
                }
                return false;
            }
            catch (Exception exc)
            {
                Log.YazTxt("Apim.BekoCevap exc : " + exc.Message.ToString());
                return false;
            }
        }
        /// <summary>
        /// Lists the terminals of the configured branch, sending the branch-id header, and returns
        /// a terminal id.
        /// </summary>
        public static string SeriNoAl()
        {
            try
            {

                string json = Veri(Ayar.BekoX30TRBaseUrl + "/v1/terminal", Method.GET, "", "", Ayar.BekoX30TRKablosuzToken, "", Ayar.BekoX30TRBranchId);
                if (json != "")
                {
                    if (!json.StartsWith("Hata:"))
                    {

                        RootTerminal res = JsonConvert.DeserializeObject<RootTerminal>(json);
                        if (res != null)
                        {
                            if (res.status == 0)
                            {
                                if (res.result != null)
                                {
                                    if (res.result.Count > 0)
                                    {
                                        // With several terminals in the branch, only the last one
                                        // listed is taken.
                                        ResultTerminal t = res.result.LastOrDefault();

                                        if (t != null)
                                        {
                                            if (!string.IsNullOrEmpty(t.id))
                                            {
                                                return t.id;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A non-zero status shows the service's description to the user.
                                // Every other failure returns "" silently or with only a log
                                // entry.
                                Msj.UyariGoster(res.description);
                            }
                        }

                    }
                }
                return "";
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.SeriNoAl exc : " + exc.Message.ToString());
                return "";
            }
        }

        /// <summary>
        /// Reads the register's fiscal parameters, puts the receipt limit and the section number
        /// for each VAT rate into Genel, shows a summary to the user and returns it. Returns ""
        /// when the reply lacks a status 0 result with at least one section.
        /// </summary>
        public static string KisimCek(SqlConnection con)
        {
            try
            {
                string json = Veri(Ayar.BekoX30TRBaseUrl + "/v1/fiscal-parameters", Method.GET, "", "", Ayar.BekoX30TRKablosuzToken, "", "", Ayar.BekoX30TRKablosuzSeriNo);
                // On an expired token a fresh one is fetched and the request is repeated exactly
                // once. If the second reply still fails, it falls through to the checks below and
                // returns "".
                if (json.Contains("Token validation error"))
                {
                    string yeniToken = Token();
                    // The stored and the in-memory token change only when a new one was obtained.
                    if (!string.IsNullOrEmpty(yeniToken))
                    {
                        VT.ParamYaz(con, "BekoX30TRKablosuzToken", yeniToken);
                        Ayar.BekoX30TRKablosuzToken = yeniToken;
                    }
                    json = Veri(Ayar.BekoX30TRBaseUrl + "/v1/fiscal-parameters", Method.GET, "", "", Ayar.BekoX30TRKablosuzToken, "", "", Ayar.BekoX30TRKablosuzSeriNo);
                }
                if (json != "")
                {
                    if (!json.StartsWith("Hata:"))
                    {

                        RootKisimlar res = JsonConvert.DeserializeObject<RootKisimlar>(json);
                        if (res != null)
                        {
                            if (res.status == 0)
                            {
                                if (res.result != null)
                                {
                                    if (res.result.sections != null)
                                    {
                                        if (res.result.sections.Count > 0)
                                        {
                                            string msg = "Beko X30TR Kablosuz Aktif" + Environment.NewLine;
                                            // The limit arrives in hundredths: receiptLimit 500000
                                            // becomes 5000.00.
                                            decimal fisLimiti = (decimal)res.result.receiptLimit / Convert.ToDecimal(100);
                                            Genel.BekoFisLimiti = fisLimiti;
                                            msg = msg + "Beko X30TR Fiş Limiti : " + fisLimiti.ToString("n2") + "TL" + Environment.NewLine;
                                            // Tax percentages are also scaled by 100, so 0, 100,
                                            // 1000 and 2000 match the 0, 1, 10 and 20 percent
                                            // sections. TSMGonder and Sat send KdvOran * 100 in
                                            // the same scale. A rate with no section leaves its
                                            // Genel value unchanged, and if several sections share
                                            // a rate, the first one wins.
                                            SectionKisimlar a = res.result.sections.Where(u => u.taxPercent == 0).FirstOrDefault();
                                            if (a != null)
                                            {
                                                Genel.Beko0Kisim = a.sectionNo;
                                                msg = msg + "Beko X30TR Kdv %0 Kısım : " + a.sectionNo + Environment.NewLine;
                                            }

                                            SectionKisimlar a1 = res.result.sections.Where(u => u.taxPercent == 100).FirstOrDefault();
                                            if (a1 != null)
                                            {
                                                Genel.Beko1Kisim = a1.sectionNo;
                                                msg = msg + "Beko X30TR Kdv %1 Kısım : " + a1.sectionNo + Environment.NewLine;
                                            }

                                            SectionKisimlar a10 = res.result.sections.Where(u => u.taxPercent == 1000).FirstOrDefault();
                                            if (a10 != null)
                                            {
                                                Genel.Beko10Kisim = a10.sectionNo;
                                                msg = msg + "Beko X30TR Kdv %10 Kısım : " + a10.sectionNo + Environment.NewLine;
                                            }
                                            SectionKisimlar a20 = res.result.sections.Where(u => u.taxPercent == 2000).FirstOrDefault();
                                            if (a20 != null)
                                            {
                                                Genel.Beko20Kisim = a20.sectionNo;
                                                msg = msg + "Beko X30TR Kdv %20 Kısım : " + a20.sectionNo;
                                            }
                                            // The summary is both shown in a dialog and returned,
                                            // so callers get the same text.
                                            Msj.BilgiGoster(msg);
                                            return msg;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return "";
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.KisimCek exc : " + exc.Message.ToString());
                return "";
            }
        }

        /// <summary>
        /// Sends the receipt's order lines to the register as a basket, with masa as title and
        /// salon as filter. On success the basket id is written to the frFis rows with that FisNo
        /// and "OK" is returned. Any other outcome returns "".
        /// </summary>
        public static string TSMGonder(SqlConnection con, int fisId, List<frFis> sepet, decimal isk, string salon, string masa)
        {
            try
            {
                string jsonBody = "";
                BekoBasket bekoSepet = new BekoBasket();
                bekoSepet.checkNumber = fisId;
                bekoSepet.title = masa;
                bekoSepet.filter = salon;
                bekoSepet.note = "Fiş No : " + fisId.ToString();
                bekoSepet.items = new List<BekoItem>();

                // The discount is a whole-receipt adjustment in hundredths, rounded half away from
                // zero: isk 12.345 gives 1235.
                if (isk > decimal.Zero)
                {
                    bekoSepet.adjust = new BekoAdjust()
                    {
                        description = "İNDİRİM",
                        discountOrSurcharge = 0,
                        type = 0,
                        value = (int)Math.Round(isk * 100, MidpointRounding.AwayFromZero)
                    };
                }

                // Lines with the same name and unit price are merged. The first such line is kept,
                // and later lines add their Miktar and TutarIndirimli into it. The kept line is
                // the caller's own frFis object, so the merged totals also show in sepet. For
                // example, lines of 1 and 2 units at 15.00 become one line of 3 units.
                List<frFis> fisSatirlar = new List<frFis>();
                foreach (frFis item in sepet)
                {

                    frFis k = fisSatirlar.Where(u => u.SatisFiyat == item.SatisFiyat && u.UrunAdi == item.UrunAdi).FirstOrDefault();
                    if (k == null)
                    {
                        fisSatirlar.Add(item);
                    }
                    else
                    {
                        k.TutarIndirimli += item.TutarIndirimli;
                        k.Miktar += item.Miktar;
                    }


                }

                foreach (frFis item in fisSatirlar)
                {

                    // Lines with UrunId 0 or below are skipped and never reach the register.
                    if (item.UrunId > 0)
                    {
                        // Rates other than 0, 1, 10 and 20 keep section 1. The four known rates
                        // use the sections KisimCek stored in Genel.
                        int kisim = 1;

                        switch (item.KdvOran)
                        {

                            case 0:
                                kisim = Genel.Beko0Kisim;
                                break;
                            case 1:
                                kisim = Genel.Beko1Kisim;
                                break;
                            case 10:
                                kisim = Genel.Beko10Kisim;
                                break;
                            case 20:
                                kisim = Genel.Beko20Kisim;
                                break;
                        }


                        //Ürünlerde ondalık değer olmadığı için gramları da 1000 ile çarpıyoruz.                   
                        int q = (int)(item.Miktar * 1000);

                        // The quantity above is truncated toward zero after scaling: 0.2505 gives
                        // 250. Price uses Math.Round's default rounding to even: 12.345 gives 1234
                        // and 12.355 gives 1236.
                        int hesapPrice = (int)Math.Round(item.SatisFiyat * 100);

                        bekoSepet.items.Add(new BekoItem()
                        {
                            name = item.UrunAdi,
                            price = hesapPrice,
                            sectionNo = kisim,
                            taxPercent = (item.KdvOran * 100),
                            quantity = q
                        });

                    }

                }

                // If any line carries a BasketID, that basket already exists on the register. It
                // is then replaced with PUT at its own URL, and no basketID goes in the body.
                // Otherwise a new GUID becomes the basket id in the body and the basket is created
                // with POST.
                frFis n = sepet.Where(u => !string.IsNullOrEmpty(u.BasketID)).FirstOrDefault();
                string basketId = "";
                Method method = Method.POST;
                string url = "";

                if (n != null)
                {
                    jsonBody = JsonConvert.SerializeObject(bekoSepet);
                    url = Ayar.BekoX30TRBaseUrl + "/v1/basket/" + n.BasketID + "";
                    method = Method.PUT;
                    basketId = n.BasketID;
                }
                else
                {
                    string newId = Guid.NewGuid().ToString();
                    bekoSepet.basketID = newId;
                    jsonBody = JsonConvert.SerializeObject(bekoSepet);
                    url = Ayar.BekoX30TRBaseUrl + "/v1/basket";
                    method = Method.POST;
                    basketId = newId;
                }


                // At most two attempts are made. The second happens only after a token error and
                // uses the refreshed token if Token returned one. In "Hemen" mode the terminal-id
                // header is sent; otherwise branch-id.
                for (int i = 0; i < 2; i++)
                {
                    string json = Veri(url, method, "", "", Ayar.BekoX30TRKablosuzToken, jsonBody, (Ayar.BekoX30TRSepetModu == "Hemen" ? "" : Ayar.BekoX30TRBranchId), (Ayar.BekoX30TRSepetModu == "Hemen" ? Ayar.BekoX30TRKablosuzSeriNo : ""));
                    // An empty reply, a "Hata:" reply or an unparsable body ends the attempts at
                    // once with "".
                    if (string.IsNullOrEmpty(json)) break;
                    if (json.StartsWith("Hata:")) break;

                    RootSepetCevap res = JsonConvert.DeserializeObject<RootSepetCevap>(json);
                    if (res == null) break;
                    if (res.status == 0)
                    {
                        Log.YazBeko("js status 0 geldi bağlandı");

                        // The id is saved on the receipt's rows. A later call whose lines carry
                        // this BasketID then updates the basket instead of creating another.
                        VT.Exec(con, "update frFis set BasketID = " + Format.Str(basketId) + " where FisNo = " + fisId);

                        return "OK";
                    }

                    else if (res.status == 3 && !string.IsNullOrEmpty(res.description) && res.description.Contains("Token validation error"))
                    {
                        Log.YazBeko("js status 3 geldi token validation bitmiş tekrar token alıyoruz");

                        // If Token returns "", the stored token is kept and the second attempt is
                        // sent with it.
                        string yeniToken = Token();
                        if (!string.IsNullOrEmpty(yeniToken))
                        {
                            Ayar.BekoX30TRKablosuzToken = yeniToken;
                            VT.ParamYaz(con, "BekoX30TRKablosuzToken", yeniToken);
                        }
                    }
                    else
                    {
                        // Any other status ends the attempts without retrying and shows a warning
                        // to the user.
                        Msj.UyariGoster("Beko X30TR Yazarkasada Satış uygulaması açın!");
                        break;
                    }
                }

                return "";
            }
            catch (Exception exc)
            {
                Log.YazBeko("ApiToken.TSMGonder exc : " + exc.Message.ToString());
                return "";
            }
        }
        /// <summary>
        /// Sends the sale with Sat, then polls the relay about once a second for up to 120 seconds
        /// until a result for basketId arrives. Returns null when sending fails or the wait runs
        /// out. A cancelled payment comes back as a result with Basarili false.
        /// </summary>
        public static async Task<BekoOdemeSonuc> SatVeBekleAsync(SqlConnection con, int fisId, string basketId, List<frFis> sepet, decimal nakit, decimal kk, decimal isk)
        {
            Loader.Ac("Yazarkasa", "bekleniyor...");
            var sendOk = Sat(con, fisId, basketId, sepet, nakit, kk, isk);
            if (sendOk != "OK") return null;

            // The deadline uses UtcNow, so changes to local time do not shorten or stretch the
            // wait. Each poll's own duration counts toward it, so fewer than 120 polls may fit.
            var timeout = DateTime.UtcNow.AddSeconds(120);

            while (DateTime.UtcNow < timeout)
            {
                // A null result means no final answer yet, so polling continues after the
                // one-second delay.
                var r = await BekoCloudStatusAsync(basketId).ConfigureAwait(false);
                if (r != null) return r;
                await Task.Delay(1000).ConfigureAwait(false);
            }

            return null;
        }

        /// <summary>
        /// Runs Apim.BekoCevap through Task.Run with the basket id and the terminal serial number,
        /// and turns its reply into a payment result.
        /// </summary>
        private static async Task<BekoOdemeSonuc> BekoCloudStatusAsync(string basketId)
        {
            var sor = await System.Threading.Tasks.Task.Run(() => Apim.BekoCevap(basketId, Ayar.BekoX30TRKablosuzSeriNo))
                                                       .ConfigureAwait(false);
            if (sor == null) return null;

            // A Message starting with "CANCELLED" gives a failed result, and exactly "OK" gives a
            // successful one with the cash and card amounts. Anything else, including a null
            // reply, returns null so the caller keeps polling.
            if (sor.Message.StartsWith("CANCELLED"))
                return new BekoOdemeSonuc { Basarili = false };

            if (sor.Message == "OK")
                return new BekoOdemeSonuc
                {
                    Basarili = true,
                    Nakit = sor.Nakit,
                    Kart = sor.Kart
                };

            return null;
        }
        /// <summary>
        /// Builds the sale basket with its payment lines and POSTs it to "instant-basket" in
        /// "Hemen" mode, or to "basket" otherwise. Returns "OK" on status 0 and "" otherwise, with
        /// the same single token-refresh retry as TSMGonder. Apart from a refreshed token, it
        /// writes nothing to the database.
        /// </summary>
        public static string Sat(SqlConnection con, int fisId, string basketId, List<frFis> sepet, decimal nakit, decimal kk, decimal isk)
        {
            try
            {
                string jsonBody = "";
                string urlUzanti = (Ayar.BekoX30TRSepetModu == "Hemen" ? "instant-basket" : "basket");

                BekoBasket bekoSepet = new BekoBasket();
                bekoSepet.basketID = basketId;
                bekoSepet.checkNumber = fisId;
                bekoSepet.title = "Fiş " + fisId;
                bekoSepet.filter = "Satış";
                bekoSepet.note = "Fiş No : " + fisId.ToString();
                bekoSepet.items = new List<BekoItem>();
                bekoSepet.paymentItems = new List<BekoPaymentItem>();

                if (isk > decimal.Zero)
                {
                    bekoSepet.adjust = new BekoAdjust()
                    {
                        description = "İNDİRİM",
                        discountOrSurcharge = 0,
                        type = 0,
                        value = (int)Math.Round(isk * 100, MidpointRounding.AwayFromZero)
                    };
                }

                // Payments are sent in hundredths, rounded half away from zero: nakit 100.005
                // gives 10001. Cash uses type 1 and card uses type 3. A zero amount adds no
                // payment line, so a receipt paid fully in cash has a single entry.
                if (nakit > decimal.Zero)
                {
                    int n = (int)Math.Round(nakit * 100, MidpointRounding.AwayFromZero);
                    bekoSepet.paymentItems.Add(new BekoPaymentItem()
                    {
                        description = "Nakit",
                        amount = n,
                        type = 1
                    });

                }

                if (kk > decimal.Zero)
                {
                    int k = (int)Math.Round(kk * 100, MidpointRounding.AwayFromZero);
                    bekoSepet.paymentItems.Add(new BekoPaymentItem()
                    {
                        description = "Kredi Kartı",
                        amount = k,
                        type = 3
                    });
                }

                // Same merge as in TSMGonder, including adding into the caller's frFis objects.
                List<frFis> fisSatirlar = new List<frFis>();
                foreach (frFis item in sepet)
                {

                    frFis k = fisSatirlar.Where(u => u.SatisFiyat == item.SatisFiyat && u.UrunAdi == item.UrunAdi).FirstOrDefault();
                    if (k == null)
                    {
                        fisSatirlar.Add(item);
                    }
                    else
                    {
                        k.TutarIndirimli += item.TutarIndirimli;
                        k.Miktar += item.Miktar;
                    }


                }

                foreach (frFis item in fisSatirlar)
                {

                    if (item.UrunId > 0)
                    {
                        int kisim = 1;

                        switch (item.KdvOran)
                        {

                            case 0:
                                kisim = Genel.Beko0Kisim;
                                break;
                            case 1:
                                kisim = Genel.Beko1Kisim;
                                break;
                            case 10:
                                kisim = Genel.Beko10Kisim;
                                break;
                            case 20:
                                kisim = Genel.Beko20Kisim;
                                break;
                        }


                        //Ürünlerde ondalık değer olmadığı için gramları da 1000 kez birim olarak artırıyoruz
                        int q = (int)(item.Miktar * 1000);

                        // Quantities and prices are scaled exactly as in TSMGonder: 1.5 becomes
                        // 1500 and 7.50 becomes 750.
                        int hesapPrice = (int)Math.Round(item.SatisFiyat * 100);

                        bekoSepet.items.Add(new BekoItem()
                        {
                            name = item.UrunAdi,
                            price = hesapPrice,
                            sectionNo = kisim,
                            taxPercent = (item.KdvOran * 100),
                            quantity = q
                        });

                    }

                }

                // The body is serialized once and reused for both attempts; only the bearer token
                // can differ after a refresh.
                jsonBody = JsonConvert.SerializeObject(bekoSepet);


                for (int i = 0; i < 2; i++)
                {
                    // The header choice follows TSMGonder: terminal-id in "Hemen" mode, branch-id
                    // otherwise.
                    string json = Veri(Ayar.BekoX30TRBaseUrl + "/v1/" + urlUzanti + "", Method.POST, "", "", Ayar.BekoX30TRKablosuzToken, jsonBody, (Ayar.BekoX30TRSepetModu == "Hemen" ? "" : Ayar.BekoX30TRBranchId), (Ayar.BekoX30TRSepetModu == "Hemen" ? Ayar.BekoX30TRKablosuzSeriNo : ""));
                    if (json == "" || json.StartsWith("Hata:")) break;

                    RootSepetCevap res = JsonConvert.DeserializeObject<RootSepetCevap>(json);
                    if (res == null) break;
                    if (res.status == 0)
                    {
                        Log.YazBeko("js status 0 geldi bağlandı");
                        return "OK";
                    }

                    else if (res.status == 3 && !string.IsNullOrEmpty(res.description) && res.description.Contains("Token validation error"))
                    {
                        Log.YazBeko("js status 3 geldi token bitmiş tekrar alıyoruz");
                        string yeniToken = Token();
                        if (!string.IsNullOrEmpty(yeniToken))
                        {
                            Ayar.BekoX30TRKablosuzToken = yeniToken;
                            VT.ParamYaz(con, "BekoX30TRKablosuzToken", yeniToken);
                        }
                    }
                    else
                    {
                        Msj.UyariGoster("Beko X30TR Yazarkasada Satış uygulaması açın!");
                        break;
                    }
                }

                return "";
            }
            catch (Exception exc)
            {
                Log.YazTxt("ApiToken.Sat exc : " + exc.Message.ToString());
                return "";
            }
        }

    }
}
