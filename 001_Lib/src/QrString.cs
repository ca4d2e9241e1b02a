/*
 * Single-text translation helpers. CevirChatGpt asks the OpenAI Responses API, through the shared
 * _http client, for one language pair and falls back to the input on any failure. Cevir and
 * CevirYeni both normalize a word by lower-casing it and then title-casing it with the current
 * culture. When source and target differ, CevirYeni then passes the word to Translate, which reads
 * the first translated segment from the public Google Translate endpoint and reports failure with
 * the text "Error".
 */
using Dapper;
using System;
using System.Data.SqlClient;
using System.Dynamic;
using System.Media;
using System.Web;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Text;
using RestSharp;
using System.Globalization;

namespace Lib
{
    public partial class QR
    {
        /// <summary>
        /// Returns the trimmed translation. The input text comes back unchanged when it is blank,
        /// when the call returns an error status, or when anything throws.
        /// </summary>
        public static string CevirChatGpt(string text, string sourceLang, string targetLang, string kategori)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(text))
                    return text;


                string apiKey = "YOUR_OPENAI_API_KEY";

                if (string.IsNullOrWhiteSpace(apiKey))
                {
                    return text;
                }

                _http.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", apiKey);

                // The prompt names the source and target language and gives the category as
                // context, and asks for the bare translation without explanation or quotes.
                var prompt =
                    $@"Sen profesyonel bir çevirmen gibi davran. Bu bir karekod menü ve bazı dil çevirilerine ihtiyacımız var. 
Aşağıdaki ürünü {sourceLang} dilinden {targetLang} diline çevir. Bu ürün {kategori} kategorisine bağlı. 
Sadece çeviriyi döndür. Açıklama yazma. Tırnak kullanma.

Ürün adı türkçesi :
{text}";

                var request = new
                {
                    model = "gpt-4o-mini",
                    input = prompt
                };

                var json = JsonConvert.SerializeObject(request);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = _http.PostAsync("https://api.openai.com/v1/responses", content).Result;
                var respJson = response.Content.ReadAsStringAsync().Result;

                if (!response.IsSuccessStatusCode)
                {
                    return text;
                }

                dynamic parsed = JsonConvert.DeserializeObject(respJson);

                // Responses API'de en pratik alan:
                // output_text exists only in the SDKs; the REST reply carries the text in
                // output[].content[].text, as the other Responses calls read it.
                string translated = (string)(parsed.output_text ?? parsed.output[0].content[0].text);

                // A null result becomes an empty string here rather than the input.
                return (translated ?? "").Trim();
            }
            catch (Exception)
            {
                return text; // hata olursa mevcut davranış gibi orijinal metin dön
            }
        }

        /// <summary>
        /// Gives "" for null or empty input. Anything else is lower-cased and then title-cased with
        /// the current culture.
        /// </summary>
        public static string Cevir(string kelime, string kaynakDil, string hedefDil)
        {
            try
            {
                dbHelper dbHelper = new dbHelper();

                if (kelime=="")
                {
                    return "";
                }

                if (string.IsNullOrEmpty(kelime))
                {
                    return "";
                }

                // Lower-casing first matters because ToTitleCase leaves words that are entirely
                // upper case as they are: "GREEN TEA" becomes "green tea" and then "Green Tea".
                kelime =kelime.ToLower();

                kelime = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(kelime);

                return kelime;
            }
            catch (Exception)
            {
                
                return kelime;
            }
        }

        public static string CevirYeni(string kelime, string kaynakDil, string hedefDil)
        {
            try
            {
                dbHelper dbHelper = new dbHelper();

                if (kelime == "")
                {
                    return "";
                }

                if (string.IsNullOrEmpty(kelime))
                {
                    return "";
                }

                kelime = kelime.ToLower();

                kelime = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(kelime);



                // A same-language call returns the normalized word. Otherwise a failed lookup,
                // reported as "Error", also falls back to the normalized word.
                if (kaynakDil != hedefDil)
                {
                    string sonuc = Translate(kelime, kaynakDil, hedefDil);
                    if (sonuc == "Error")
                    {
                        return kelime;
                    }

                    return sonuc;
                }

                return kelime;
            }
            catch (Exception)
            {

                return kelime;
            }
        }

        /// <summary>
        /// Returns the first translated segment, or "Error" for an empty word, a failed download or
        /// a reply it cannot cut.
        /// </summary>
        private static string Translate(string kelime, string kaynakDil, string hedefDil)
        {
            try
            {
                if (kelime == "")
                {
                    return "Error";
                }

                var url = string.Format("https://translate.googleapis.com/translate_a/single?client=gtx&sl={0}&tl={1}&dt=t&q={2}",
                    kaynakDil, hedefDil, HttpUtility.UrlEncode(kelime));

                var client = new WebClient
                {
                    Encoding = System.Text.Encoding.UTF8
                };
                var result = client.DownloadString(url);
                try
                {
                    // The reply begins with three opening brackets and a quote, so the translation
                    // starts at index 4 and runs to the next quote; a reply starting [[["Soup",
                    // yields Soup. Without a later quote, IndexOf gives -1, Substring throws, and
                    // the catch returns "Error".
                    result = result.Substring(4, result.IndexOf("\"", 4, StringComparison.Ordinal) - 4);
                    return result;
                }
                catch (Exception)
                {
                    dbHelper dbHelper = new dbHelper();

                    return "Error";
                }
            }
            catch (Exception)
            {
                return "Error";
            }
        }
    }
}
