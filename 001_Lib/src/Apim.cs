/*
 * Wraps calls to a remote HTTP API for basket replies, company records and report uploads, and
 * declares the JSON shapes those replies use. Each lookup method follows one chain: fetch text
 * through RestCek.Veri, reject empty or "Hata:"-prefixed text, deserialize an ApiResult envelope,
 * and only when its Status is true deserialize the envelope's Message string a second time into
 * the inner type. Any failed step, or any exception, collapses to null, so callers cannot tell
 * which step failed. RaporGonder instead posts a JSON body through RestSharp and returns either
 * the raw reply text or an "Error : " string.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Lib
{
    /// <summary>
    /// Holds no state, so each call stands alone, except that RaporGonder changes the process-wide
    /// ServicePointManager settings.
    /// </summary>
    public class Apim
    {
        /// <summary>
        /// Returns null for an empty reply, an "Hata:" reply, a false Status, a Message that parses
        /// to null, or a thrown exception. For example, {"Status":true,"Message":"{...}"} yields
        /// the object parsed from the inner string.
        /// </summary>
        public static frBekoCallBack BekoCevap(string basketId,string terminal)
        {
            try
            {

                var cevap = RestCek.Veri("https://api.vendor.example/api/BekoCevap?basketId=" + basketId + "&terminal=" + terminal);
                if (cevap != "")
                {
                    // The prefix check runs before any JSON parsing, so an error text never
                    // reaches the deserializer.
                    if (!cevap.StartsWith("Hata:"))
                    {
                        var oAR = JsonConvert.DeserializeObject<ApiResult>(cevap);
                        if (oAR != null)
                        {
                            if (oAR.Status)
                            {
                                // Message carries JSON as a string, not as a nested object, so it
                                // must be deserialized again on its own.
                                frBekoCallBack sonuc = JsonConvert.DeserializeObject<frBekoCallBack>(oAR.Message);
                                if (sonuc != null)
                                {
                                    return sonuc;
                                }
                            }
                        }
                    }
                }
                return null;



            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the caller gets the same null as for a
                // false Status.
                Log.YazTxt("Apim.BekoCevap exc : " + ex.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Success is judged by ErrorMessage alone, not by the HTTP status code. An error status
        /// with no transport error still returns its body as if it succeeded. Callers can tell a
        /// failure by the "Error : " prefix.
        /// </summary>
        public static string RaporGonder(MobilRaporJsonModel model)
        {
            string sonuc = "";
            try
            {
                Log.YazTxt("Apim RaporGonder girdi");
                // Both branches force TLS 1.2. The "7" branch also turns on Expect100Continue.
                // ServicePointManager is static, so this affects every later connection in the
                // process.
                string os = Genel.getOS();
                if (os == "7")
                {
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }
                else
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                }
                string apiLink = @"https://api.vendor.example/api/rapor/";

                var client = new RestClient(apiLink);

                // "gonder" is a relative resource that is joined to the base address given to the
                // client.
                RestRequest request = new RestRequest("gonder", Method.POST);
                // RequestFormat must be set before AddBody, because AddBody picks its serializer
                // from it at the time of the call.
                request.RequestFormat = DataFormat.Json;
                request.AddBody(model);

                // The timeout is in milliseconds, so int.MaxValue is about 2,147,483 seconds,
                // roughly 24.8 days. Execute blocks the calling thread until a reply or a
                // transport error arrives.
                request.Timeout = int.MaxValue;
                

                IRestResponse response = client.Execute(request);
                if (response.ErrorMessage != null)
                {
                    Log.YazTxt("Apim Raporgonder response.ErrorMessage : " + response.ErrorMessage.ToString());
                    sonuc = "Error : " + response.ErrorMessage;
                }
                else
                {
                    Log.YazTxt("RaporGonder content : " + response.Content);
                    sonuc = response.Content;
                }

            }
            catch (Exception ex)
            {
                Log.YazTxt("Apim Raporgonder exc : " + ex.Message.ToString());
                sonuc = "Error : " + ex.Message.ToString();
            }
            return sonuc;
        }
        /// <summary>
        /// Adds one more condition to the shared chain: the record must have Aktif set to true. An
        /// inactive company therefore looks exactly like a failed call. The p parameter comes from
        /// Ayar.ProgramAdiGuncelleme.
        /// </summary>
        public static frApiFirma Firma(string dataAdi)
        {

            try
            {
                var cevap = RestCek.Veri("https://api.vendor.example/api/Firma?dbAdi=" + dataAdi + "&p=" + Ayar.ProgramAdiGuncelleme);
                if (cevap != "")
                {
                    if (!cevap.StartsWith("Hata:"))
                    {
                        var oAR = JsonConvert.DeserializeObject<ApiResult>(cevap);
                        if (oAR != null)
                        {
                            if (oAR.Status)
                            {
                                frApiFirma firma = JsonConvert.DeserializeObject<frApiFirma>(oAR.Message);
                                if (firma != null)
                                {
                                    if (firma.Aktif)
                                    {
                                        return firma;
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// Same chain and Aktif check as Firma, but the p parameter comes from
        /// Ayar.ProgramAdiFirmaLogo instead.
        /// </summary>
        public static frApiFirma FirmaEkle(string dataAdi, string sqlParola, string acilisSaati)
        {

            try
            {
                var cevap = RestCek.Veri("https://api.vendor.example/api/FirmaEkle?dbAdi=" + dataAdi + "&sqlParola=" + sqlParola + "&acilisSaati=" + acilisSaati + "&p=" + Ayar.ProgramAdiFirmaLogo); 
                if (cevap != "")
                {
                    if (!cevap.StartsWith("Hata:"))
                    {
                        var oAR = JsonConvert.DeserializeObject<ApiResult>(cevap);
                        if (oAR != null)
                        {
                            if (oAR.Status)
                            {
                                frApiFirma firma = JsonConvert.DeserializeObject<frApiFirma>(oAR.Message);
                                if (firma != null)
                                {
                                    if (firma.Aktif)
                                    {
                                        return firma;
                                    }
                                }
                            }
                        }
                    }
                }
                return null;


            }
            catch (Exception ex)
            {
                Log.YazTxt("Apim FirmaEkle exc : " + ex.Message.ToString());
                return null;
            }

        }

        /// <summary>
        /// Sends durum as given and applies the same Aktif check to the returned record.
        /// </summary>
        public static frApiFirma OtomatikGuncellemeDurum(string dataAdi, string durum)
        {

            try
            {
                var cevap = RestCek.Veri("https://api.vendor.example/api/OtomatikGuncelleme?dbAdi=" + dataAdi + "&durum=" + durum);
                if (cevap != "")
                {
                    if (!cevap.StartsWith("Hata:"))
                    {
                        var oAR = JsonConvert.DeserializeObject<ApiResult>(cevap);
                        if (oAR != null)
                        {
                            if (oAR.Status)
                            {
                                frApiFirma firma = JsonConvert.DeserializeObject<frApiFirma>(oAR.Message);
                                if (firma != null)
                                {
                                    if (firma.Aktif)
                                    {
                                        return firma;
                                    }
                                }
                            }
                        }
                    }
                }
                return null;


            }
            catch (Exception ex)
            {
                // The log tag reads "Apim.Firma", so entries from this method look like entries
                // from Firma.
                Log.YazTxt("Apim.Firma exc : " + ex.Message.ToString());
                return null;
            }

        }

        /// <summary>
        /// Sends only the dbAdi value and returns the record only when the server reports it
        /// active.
        /// </summary>
        public static frApiFirma DataAdiKontrol(string dataAdi)
        {

            try
            {
                var cevap = RestCek.Veri("https://api.vendor.example/api/DataAdiKontrol?dbAdi=" + dataAdi);
                if (cevap != "")
                {
                    if (!cevap.StartsWith("Hata:"))
                    {
                        var oAR = JsonConvert.DeserializeObject<ApiResult>(cevap);
                        if (oAR != null)
                        {
                            if (oAR.Status)
                            {
                                frApiFirma firma = JsonConvert.DeserializeObject<frApiFirma>(oAR.Message);
                                if (firma != null)
                                {
                                    if (firma.Aktif)
                                    {
                                        return firma;
                                    }
                                }
                            }
                        }
                    }
                }
                return null;


            }
            catch (Exception ex)
            {
                // The log tag reads "Apim.Firma" here too, so log lines alone do not show which
                // method failed.
                Log.YazTxt("Apim.Firma exc : " + ex.Message.ToString());
                return null;
            }

        }
    }

    /// <summary>
    /// Property names follow the camelCase JSON keys. Json.NET also matches names
    /// case-insensitively when it reads.
    /// </summary>
    internal class ResultToken
    {
        public string accessToken { get; set; }
        public int expiresIn { get; set; }
        public string tokenType { get; set; }
    }

    /// <summary>
    /// This envelope has an integer status, a description and a typed result. It differs from the
    /// ApiResult envelope that the methods above unwrap.
    /// </summary>
    internal class RootApiToken
    {
        public int status { get; set; }
        public string description { get; set; }
        public ResultToken result { get; set; }
    }
    internal class ResultTerminal
    {
        public string id { get; set; }
        public string branchId { get; set; }
        public int mode { get; set; }
    }

    /// <summary>
    /// Unlike RootApiToken, result here is a list, so a reply holding one terminal still arrives as
    /// an array.
    /// </summary>
    internal class RootTerminal
    {
        public int status { get; set; }
        public string description { get; set; }
        public List<ResultTerminal> result { get; set; }
    }

    /// <summary>
    /// currencies is typed object, so Json.NET fills it with whatever JSON token appears there and
    /// leaves it to the reader to inspect.
    /// </summary>
    internal class ResultKisimlar
    {
        public string terminal { get; set; }
        public DateTime createdAt { get; set; }
        public object currencies { get; set; }
        public int receiptLimit { get; set; }
        public List<SectionKisimlar> sections { get; set; }
        public DateTime updatedAt { get; set; }
    }

    internal class RootKisimlar
    {
        public int status { get; set; }
        public string description { get; set; }
        public ResultKisimlar result { get; set; }
    }

    /// <summary>
    /// Money fields in this type and in BekoPaymentItem are integers, unlike the decimal fields in
    /// BekoOdemeSonuc.
    /// </summary>
    internal class BekoBasket
    {
        public string basketID { get; set; }
        
        public int checkNumber { get; set; }
        public string title { get; set; }
        
        
        public string filter { get; set; }
        public string note { get; set; }
        public List<BekoItem> items { get; set; }
        public List<BekoPaymentItem> paymentItems { get; set; }
        public BekoAdjust adjust { get; set; }
    }
    internal class BekoPaymentItem
    {
        public string description { get; set; }
        public int amount { get; set; }
        public int type { get; set; }
    }
    /// <summary>
    /// Nakit and Kart are decimal values, and Basarili reports whether the payment succeeded.
    /// </summary>
    public class BekoOdemeSonuc
    {
        public bool Basarili { get; set; }
        public decimal Nakit { get; set; }
        public decimal Kart { get; set; }
    }


    /// <summary>
    /// Same integer-status envelope as the other Root types, wrapping a list of open baskets.
    /// </summary>
    public class RootBekoOpenBasket
    {
        public int status { get; set; }
        public string description { get; set; }
        public List<BekoOpenBasket> result { get; set; }
    }
    public class BekoOpenBasket
    {
        public string basketID { get; set; }
        public int checkNumber { get; set; }
        public string filter { get; set; }
        public int total { get; set; }
        public string branchId { get; set; }
        public string title { get; set; }
        /// <summary>
        /// isLocked and lockedBy come as separate fields, so a reader should check isLocked rather
        /// than test lockedBy for null.
        /// </summary>
        public bool isLocked { get; set; }
        public DateTime createdAt { get; set; }
        public string lockedBy { get; set; }
    }
}
