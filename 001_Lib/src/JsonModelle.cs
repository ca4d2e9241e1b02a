/*
 * Static Newtonsoft.Json helpers that turn request models into JSON strings and parse service
 * responses back into typed models. The methods that take a SqlConnection catch any failure and
 * log it through Log.Yzdb. They then return an empty string when serializing or null when parsing,
 * so callers must check for those values rather than catch exceptions. The four methods at the top
 * have no try block and let exceptions reach the caller. RocZ swallows failures silently, and
 * Ticari1Kalan writes only to the text log.
 */
using Lib.Ticari_1E_Fatura.Modul;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Reflection;

namespace Lib
{
    public class JsonModelle
    {

        /// <summary>
        /// With no try block, malformed JSON throws to the caller, and the JSON literal null yields
        /// a null object.
        /// </summary>
        public static FiscalInfo constructFiscalInfoFromJson(string json)
        {
            return JsonConvert.DeserializeObject<FiscalInfo>(json);
        }
        public static ReceiptInfo constructReceiptInfoFromJson(string json)
        {
            return JsonConvert.DeserializeObject<ReceiptInfo>(json);
        }
        public static string constructJsonFromBasket(Basket basket)
        {
            var j = JsonConvert.SerializeObject(basket);
            // The serialized basket is echoed to the console, and the same string is returned.
            Console.WriteLine(j);
            return j;
        }
        public static string fisListe(List<frFis> basket)
        {
            // The list is written as a JSON array, so an empty list gives "[]" and a null list
            // gives "null".
            var j = JsonConvert.SerializeObject(basket);
            Console.WriteLine(j);
            return j;
        }
        public static string RocZ(RocMobilRaporJsonModel model)
        {
            try
            {
                return JsonConvert.SerializeObject(model);
            }
            catch (Exception)
            {
                // Any serialization failure is dropped without logging and reported as an empty
                // string.
                return "";
            }
        }
        public static string Ticari1EAdisyon(SqlConnection con, ticari1Adisyon sonucum)
        {
            try
            {
                return JsonConvert.SerializeObject(sonucum);
            }
            catch (Exception hata)
            {
                // The connection and the declaring type and method names, found by reflection, are
                // passed so the log entry names JsonModelle and this method.
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return "";
            }
        }
        public static string Ticari1EAdisyonKalanKontor(SqlConnection con, RootCustomer sonucum)
        {
            try
            {
                return JsonConvert.SerializeObject(sonucum);
            }
            catch (Exception hata)
            {
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return "";
            }
        }

        public static string Ticari1EIrsaliye(SqlConnection con, RootEIrs sonucum)
        {
            try
            {
                return JsonConvert.SerializeObject(sonucum);
            }
            catch (Exception hata)
            {
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return "";
            }
        }

        /// <summary>
        /// This parser has no connection to log with, so a parse failure writes only the exception
        /// message to the text log before returning null.
        /// </summary>
        public static RootTicariKalanKontor Ticari1Kalan(string gelen)
        {
            try
            {
                return JsonConvert.DeserializeObject<RootTicariKalanKontor>(gelen);
            }
            catch (Exception ex)
            {
                Log.YazTxt("JsonModelle Ticari1Kalan : " + ex.Message.ToString());
                return null;
            }
        }
        public static RootTicari1EAdisyonSonuc Ticari1EAdisyonCevap(SqlConnection con, string cevap)
        {
            try
            {
                // Null comes back both on a parse failure and when the response is the JSON
                // literal null, so null alone does not tell the caller which happened.
                return JsonConvert.DeserializeObject<RootTicari1EAdisyonSonuc>(cevap);
            }
            catch (Exception hata)
            {
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return null;
            }
        }
        public static RootTicari1EAdisyonPdfSonuc Ticari1EAdisyonPdfCevap(SqlConnection con, string cevap)
        {
            try
            {
                // This follows the same contract as Ticari1EAdisyonCevap: the parsed model on
                // success, and a logged failure with null otherwise.
                return JsonConvert.DeserializeObject<RootTicari1EAdisyonPdfSonuc>(cevap);
            }
            catch (Exception hata)
            {
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return null;
            }
        }

        public static string Ticari1Fatura(SqlConnection con, Ticari1EFaturaGonderModel model)
        {
            try
            {
                // An empty string here means serialization failed and was logged, so it should not
                // be sent as a request body.
                return JsonConvert.SerializeObject(model);
            }
            catch (Exception hata)
            {
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return "";
            }
        }
        public static Ticari1FaturaCevap Ticari1FaturaCevap(SqlConnection con, string cevap)
        {
            try
            {
                // Callers must null-check the result before reading response fields, because
                // failures are logged and turned into null.
                return JsonConvert.DeserializeObject<Ticari1FaturaCevap>(cevap);
            }
            catch (Exception hata)
            {
                Log.Yzdb(con, hata, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return null;
            }
        }
    }

}
