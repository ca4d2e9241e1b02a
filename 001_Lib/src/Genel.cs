/*
 * Static helpers and process-wide settings for the rest of the library: phone and SMS text
 * cleanup, translation of customer comments through the OpenAI chat completions API, relative-time
 * phrases, document series and sequence strings, line discount and VAT arithmetic, report time
 * windows, Turkish amount-in-words, and small host, image and layout utilities. Because the class
 * is static, its public properties hold one shared state for the whole process. The translation
 * path sends one request through a shared HttpClient whose timeout the static constructor fixes,
 * then passes the reply through CleanJson and SmsIcinTemizle. IskHesapla chains IskDusur and
 * IskTutari three times before deriving VAT.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using static System.Collections.Specialized.BitVector32;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ToolTip;
using Path = System.IO.Path;

namespace Lib
{
    public static class Genel
    {
        public static string YazTemp = "";
        /// <summary>
        /// Shared by every call to CevirOpenAIAsync so connections are reused; its 20-second
        /// timeout is set once in the static constructor.
        /// </summary>
        private static readonly HttpClient _http = new HttpClient();

        public static bool BekoVeriCekildi { get; set; }
        public static int Beko0Kisim { get; set; }
        public static int Beko1Kisim { get; set; }
        public static int Beko10Kisim { get; set; }
        public static int Beko20Kisim { get; set; }
        public static decimal BekoFisLimiti { get; set; }
        public static int seciliSalonId = 0;
        public static string GonderimTarihSaat { get; set; }
        public static string KioskUrun { get; set; }
        public static DateTime PaketOzelTarih { get; set; }
        public static bool GelAl { get; set; }

        public static List<frFis> MusteriEkraniList { get; set; }
        public static string MusteriEkraniToplam { get; set; }
        public static string MusteriEkraniIsk { get; set; }
        public static string MusteriEkraniTutar { get; set; }

        public static List<frFis> SatisList { get; set; }

        public static int Ticari1KalanEAdisyon { get; set; }
        public static int Ticari1KalanEArsiv { get; set; }

        public static bool Ticari1KalanOgrendim { get; set; }

        public static Lib.ZModel Z { get; set; }

        public static frLic Lic { get; set; }

        /// <summary>
        /// Joins bayi and dbAdi with an underscore, hashes the UTF-8 bytes with MD5 and returns the
        /// 32-character lowercase hex form. The same pair always yields the same string, and
        /// because of the separator ("a_b", "c") and ("a", "b_c") produce the same input and
        /// therefore the same hash.
        /// </summary>
        public static string Md5Olustur(string bayi, string dbAdi)
        {
            string combinedData = $"{bayi}_{dbAdi}";

            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(combinedData));

                StringBuilder stringBuilder = new StringBuilder();
                foreach (byte top in hash)
                {
                    // x2 => mutlaka 2 haneli olsun (örn: "0f", "3a" gibi)
                    stringBuilder.Append(top.ToString("x2"));
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Runs before any member of Genel is used, so the timeout is in place before the first
        /// request; HttpClient rejects a Timeout change once it has started sending requests.
        /// </summary>
        static Genel()
        {
            _http.Timeout = TimeSpan.FromSeconds(20);
        }

        /// <summary>
        /// Returns true as soon as any one character falls in the U+0400 to U+04FF range, whatever
        /// the rest of the text is, so "Hello м" counts; null, empty or whitespace-only input gives
        /// false.
        /// </summary>
        public static bool RuscaMi(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;

            foreach (char c in text)
            {
                // Cyrillic Basic Block
                if (c >= 0x0400 && c <= 0x04FF)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Traces: "+90 532 123 45 67" loses its separators and "+90" to give "5321234567";
        /// "0532-123-45-67" is 11 digits starting with 0 and becomes "5321234567"; "905321234567"
        /// has 12 digits and loses "90". Anything that is not 10 or 11 characters after these steps
        /// gives an empty string.
        /// </summary>
        public static string TelefonTemizle(string tel)
        {
            if (string.IsNullOrWhiteSpace(tel))
                return "";

            tel = tel.Trim();

            tel = tel
                .Replace(" ", "")
                .Replace("-", "")
                .Replace("(", "")
                .Replace(")", "");

            // +90 veya 90 ile geliyorsa başını at
            if (tel.StartsWith("+90"))
                tel = tel.Substring(3);
            else if (tel.StartsWith("90") && tel.Length == 12)
                tel = tel.Substring(2);

            // 11 hane başında 0 varsa at
            if (tel.StartsWith("0") && tel.Length == 11)
                tel = tel.Substring(1);

            // Türkiye GSM genelde 10 hane
            if (tel.Length != 10 && tel.Length != 11)
                return "";

            // 11 haneydi, 0 ile başlamış diye atıp 10 hane yapmak istersek:
            if (tel.Length == 11 && tel.StartsWith("0"))
                tel = tel.Substring(1);

            // An 11-digit value that does not start with 0, such as "12345678901", passes every
            // check and is returned unchanged.
            return tel;
        }

        /// <summary>
        /// Turns free text into one single-spaced line with plain punctuation, for example "
        /// Merhaba\r\n  dünya… " becomes "Merhaba dünya...".
        /// </summary>
        public static string SmsIcinTemizle(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return "";

            // önce başta sonda boşluk
            text = text.Trim();

            // satır sonu / tab / fazla boşluk
            text = text.Replace("\r", " ")
                       .Replace("\n", " ")
                       .Replace("\t", " ");

            // Collapses every run of whitespace, including the runs produced by the replacements
            // above, into a single space.
            text = Regex.Replace(text, @"\s+", " ");

            // tırnak normalize
            text = text.Replace("“", "\"")
                       .Replace("”", "\"")
                       .Replace("‘", "'")
                       .Replace("’", "'")
                       .Replace("—", "-")
                       .Replace("–", "-")
                       .Replace("…", "...");

            return text.Trim();
        }

        /// <summary>
        /// Shape of the JSON the model is told to return; the property name must match the
        /// translated_tr key in the request schema because Json.NET binds by name.
        /// </summary>
        public class TranslateSmsResponse
        {
            public string translated_tr { get; set; }
        }

        /// <summary>
        /// Asks the chat completions endpoint to translate a customer comment into short Turkish
        /// and returns the parsed result. It returns null on blank input, a non-success status, an
        /// empty body, missing content, unparsable JSON, a blank translation or any exception. The
        /// reply goes through CleanJson before deserialising, and the translated text is then
        /// passed through SmsIcinTemizle.
        /// </summary>
        public static async Task<TranslateSmsResponse> CevirOpenAIAsync(string ruscaMesaj)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(ruscaMesaj))
                    return null;

                // A blank key ends the call with null before any request body is built.
                string apiKey = "YOUR_OPENAI_API_KEY";
                if (string.IsNullOrWhiteSpace(apiKey))
                    return null;

                string model = "gpt-4o-mini";

                // Sadece JSON dönüyoruz
                var body = new
                {
                    model = model,
                    messages = new object[]
                    {
                new
                {
                    role = "system",
                    content = "Sen bir çeviri yardımcısısın. Kullanıcının verdiği müşteri yorumunu doğal ve kısa Türkçeye çevir. Sadece istenen JSON çıktısını ver."
                },
                new
                {
                    role = "user",
                    content = "Aşağıdaki müşteri yorumunu Türkçeye çevir:\n\n" + ruscaMesaj
                }
                    },
                    response_format = new
                    {
                        type = "json_schema",
                        json_schema = new
                        {
                            name = "translate_sms_response",
                            strict = true,
                            schema = new
                            {
                                type = "object",
                                properties = new
                                {
                                    translated_tr = new { type = "string" }
                                },
                                required = new string[] { "translated_tr" },
                                additionalProperties = false
                            }
                        }
                    }
                };

                // Anonymous member names become the JSON keys as written, so response_format and
                // json_schema reach the API unchanged; the strict json_schema limits the model's
                // content to an object with the single required string property translated_tr and
                // no others.
                string json = JsonConvert.SerializeObject(body);

                using (var req = new HttpRequestMessage(HttpMethod.Post, "https://api.openai.com/v1/chat/completions"))
                {
                    // The key travels as a bearer token on this request only, not on the shared
                    // client's default headers.
                    req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", apiKey);
                    req.Content = new StringContent(json, Encoding.UTF8, "application/json");

                    using (HttpResponseMessage resp = await _http.SendAsync(req))
                    {
                        string respText = await resp.Content.ReadAsStringAsync();

                        // A failed status returns null without inspecting the error body.
                        if (!resp.IsSuccessStatusCode || string.IsNullOrWhiteSpace(respText))
                            return null;

                        // model cevabı choices[0].message.content içinde geliyor
                        var root = JObject.Parse(respText);
                        // A missing choices, message or content key yields null rather than an
                        // exception and the blank check below returns null; other shape problems
                        // throw and end in the catch.
                        var content = (string)root["choices"]?[0]?["message"]?["content"];

                        if (string.IsNullOrWhiteSpace(content))
                            return null;

                        // bazen ```json ... ``` gibi geliyor, onu temizle
                        content = CleanJson(content);

                        // Malformed JSON throws here and the catch below turns it into null.
                        var result = JsonConvert.DeserializeObject<TranslateSmsResponse>(content);

                        if (result == null || string.IsNullOrWhiteSpace(result.translated_tr))
                            return null;

                        // Flattens line breaks and typographic quotes in the translation before it
                        // is handed back.
                        result.translated_tr = SmsIcinTemizle(result.translated_tr);
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the cancellation raised when the 20-second client
                // timeout expires, is swallowed, so callers see failure only as null.
                return null;
            }
        }

        // Helper (model bazen JSON'u ``` ile sarıyor)
        private static string CleanJson(string s)
        {
            // Null or blank input is returned as it came. Otherwise a leading fence line such as
            // "```json" is dropped up to its first newline, everything from the last fence on is
            // cut, and the text is narrowed to the outermost braces:
            // "```json\n{"translated_tr":"x"}\n```" becomes {"translated_tr":"x"}.
            if (string.IsNullOrWhiteSpace(s)) return s;

            s = s.Trim();

            if (s.StartsWith("```"))
            {
                // If the opening fence has no newline after it, it stays in the text and only the
                // brace narrowing below removes it.
                int firstNl = s.IndexOf('\n');
                if (firstNl >= 0) s = s.Substring(firstNl + 1);

                int lastFence = s.LastIndexOf("```", StringComparison.Ordinal);
                if (lastFence >= 0) s = s.Substring(0, lastFence);

                s = s.Trim();
            }

            // Runs even when there were no fences, so prose around an object, as in "Sure: {...}
            // done", is dropped; with no closing brace after the first opening brace the text is
            // left as it is.
            int firstBrace = s.IndexOf('{');
            int lastBrace = s.LastIndexOf('}');
            if (firstBrace >= 0 && lastBrace > firstBrace)
                s = s.Substring(firstBrace, lastBrace - firstBrace + 1);

            return s.Trim();
        }


        /// <summary>
        /// Maps Environment.OSVersion to a short Windows name: on the 9x family the minor version
        /// picks 95, 98 or Me, and on the NT family the major version picks NT 3.51 through 10,
        /// with any 6.x minor above 2 reported as "8.1". Any other platform or version number
        /// returns an empty string.
        /// </summary>
        public static string getOS()
        {
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;
            string operatingSystem = "";

            if (os.Platform == PlatformID.Win32Windows)
            {
                switch (vs.Minor)
                {
                    case 0:
                        operatingSystem = "95";
                        break;
                    case 10:
                        if (vs.Revision.ToString() == "2222A")
                            operatingSystem = "98SE";
                        else
                            operatingSystem = "98";
                        break;
                    case 90:
                        operatingSystem = "Me";
                        break;
                    default:
                        break;
                }
            }
            else if (os.Platform == PlatformID.Win32NT)
            {
                switch (vs.Major)
                {
                    case 3:
                        operatingSystem = "NT 3.51";
                        break;
                    case 4:
                        operatingSystem = "NT 4.0";
                        break;
                    case 5:
                        if (vs.Minor == 0)
                            operatingSystem = "2000";
                        else
                            operatingSystem = "XP";
                        break;
                    case 6:
                        if (vs.Minor == 0)
                            operatingSystem = "Vista";
                        else if (vs.Minor == 1)
                            operatingSystem = "7";
                        else if (vs.Minor == 2)
                            operatingSystem = "8";
                        else
                            operatingSystem = "8.1";
                        break;
                    case 10:
                        operatingSystem = "10";
                        break;
                    default:
                        break;
                }
            }
            return operatingSystem;
        }

        /// <summary>
        /// Describes how long ago trh was, picking a unit by the size of DateTime.Now minus trh and
        /// passing each phrase through D.CTr with con, diller and dil before the count is inserted.
        /// Bounds are inclusive: up to 60 seconds shows seconds, up to 60 minutes minutes, up to 24
        /// hours hours, up to 30 days days, up to 365 days months, beyond that years.
        /// </summary>
        public static string SonGuncelleme(SqlConnection con, DateTime trh, string dil, List<frDalvoLinDil> diller)
        {
            TimeSpan span = DateTime.Now - trh;
            if (span <= TimeSpan.FromSeconds(60))
            {
                return string.Format("{0} " + D.CTr(con, diller, dil, "saniye önce"), span.Seconds);
            }
            else if (span <= TimeSpan.FromMinutes(60))
            {
                // Only the whole component counts: 90 seconds has Minutes 1 and gives the
                // about-one-minute phrase, while 5 minutes 40 seconds gives 5.
                return span.Minutes > 1 ? string.Format("{0} " + D.CTr(con, diller, dil, "dakika önce"), span.Minutes) : D.CTr(con, diller, dil, "yaklaşık bir dakika önce");
            }
            else if (span <= TimeSpan.FromHours(24))
            {
                return span.Hours > 1 ? string.Format("{0} " + D.CTr(con, diller, dil, "saat önce"), span.Hours) : D.CTr(con, diller, dil, "yaklaşık bir saat önce");
            }
            else if (span <= TimeSpan.FromDays(30))
            {
                // 30 hours has Days 1 and reads as yesterday; 3 days gives 3.
                return span.Days > 1 ? string.Format("{0} " + D.CTr(con, diller, dil, "gün önce"), span.Days) : D.CTr(con, diller, dil, "dün");
            }
            else if (span <= TimeSpan.FromDays(365))
            {
                // Months are Days / 30 in integer division, so 31 and 45 days both give 1; exactly
                // 30 days falls in the branch above.
                return span.Days > 30 ? string.Format("{0} " + D.CTr(con, diller, dil, "ay önce"), span.Days / 30) : D.CTr(con, diller, dil, "yaklaşık bir ay önce");
            }
            else
            {
                // Years are Days / 365, so 800 days gives 2; a span just over 365 days has Days
                // 365 and gives the about-one-year phrase.
                return span.Days > 365 ? string.Format("{0} " + D.CTr(con, diller, dil, "yıl önce"), span.Days / 365) : D.CTr(con, diller, dil, "yaklaşık bir yıl önce");
            }
        }

        /// <summary>
        /// Same bounds and integer arithmetic as the overload above, with the Turkish phrases fixed
        /// in code and no lookup.
        /// </summary>
        public static string SonGuncelleme(DateTime trh)
        {
            TimeSpan span = DateTime.Now - trh;
            if (span <= TimeSpan.FromSeconds(60))
            {
                return string.Format("{0} saniye önce", span.Seconds);
            }
            else if (span <= TimeSpan.FromMinutes(60))
            {
                return span.Minutes > 1 ? string.Format("{0} dakika önce", span.Minutes) : "yaklaşık bir dakika önce";
            }
            else if (span <= TimeSpan.FromHours(24))
            {
                return span.Hours > 1 ? string.Format("{0} saat önce", span.Hours) : "yaklaşık bir saat önce";
            }
            else if (span <= TimeSpan.FromDays(30))
            {
                return span.Days > 1 ? string.Format("{0} gün önce", span.Days) : "dün";
            }
            else if (span <= TimeSpan.FromDays(365))
            {
                return span.Days > 30 ? string.Format("{0} ay önce", span.Days / 30) : "yaklaşık bir ay önce";
            }
            else
            {
                return span.Days > 365 ? string.Format("{0} yıl önce", span.Days / 365) : "yaklaşık bir yıl önce";
            }
        }

        /// <summary>
        /// Same bounds and arithmetic again, with fixed Azerbaijani phrases.
        /// </summary>
        public static string belrivexSonGuncelleme(DateTime trh)
        {
            TimeSpan span = DateTime.Now - trh;
            if (span <= TimeSpan.FromSeconds(60))
            {
                return string.Format("{0} saniyə əvvəl", span.Seconds);
            }
            else if (span <= TimeSpan.FromMinutes(60))
            {
                return span.Minutes > 1 ? string.Format("{0} dəqiqə əvvəl", span.Minutes) : "təxminən bir dəqiqə əvvəl";
            }
            else if (span <= TimeSpan.FromHours(24))
            {
                return span.Hours > 1 ? string.Format("{0} saat əvvəl", span.Hours) : "təxminən bir saat əvvəl";
            }
            else if (span <= TimeSpan.FromDays(30))
            {
                return span.Days > 1 ? string.Format("{0} gün əvvəl", span.Days) : "dünən";
            }
            else if (span <= TimeSpan.FromDays(365))
            {
                return span.Days > 30 ? string.Format("{0} ay əvvəl", span.Days / 30) : "təxminən bir ay əvvəl";
            }
            else
            {
                return span.Days > 365 ? string.Format("{0} il bundan əvvəl", span.Days / 365) : "təxminən bir il əvvəl";
            }
        }

        /// <summary>
        /// Same bounds and arithmetic with every phrase supplied by the caller; each counted phrase
        /// is appended after "{0} " and used as a format string, while the about-one and yesterday
        /// phrases are returned exactly as passed.
        /// </summary>
        public static string belrivexSonGuncelleme(DateTime trh, string saniyeEvvel, string dakikaEvvel, string tahminenbirdakika, string tahminenbirsaat, string saatevvel, string gunEvvel, string dunen, string tahminenBirAy, string ayEvvel, string ilEvvel, string tahminenBirYilEvvel)
        {
            TimeSpan span = DateTime.Now - trh;
            if (span <= TimeSpan.FromSeconds(60))
            {
                return string.Format("{0} " + saniyeEvvel, span.Seconds);
            }
            else if (span <= TimeSpan.FromMinutes(60))
            {
                return span.Minutes > 1 ? string.Format("{0} " + dakikaEvvel, span.Minutes) : tahminenbirdakika;
            }
            else if (span <= TimeSpan.FromHours(24))
            {
                return span.Hours > 1 ? string.Format("{0} " + saatevvel, span.Hours) : tahminenbirsaat;
            }
            else if (span <= TimeSpan.FromDays(30))
            {
                return span.Days > 1 ? string.Format("{0} " + gunEvvel, span.Days) : dunen;
            }
            else if (span <= TimeSpan.FromDays(365))
            {
                return span.Days > 30 ? string.Format("{0} " + ayEvvel, span.Days / 30) : tahminenBirAy;
            }
            else
            {
                return span.Days > 365 ? string.Format("{0} " + ilEvvel, span.Days / 365) : tahminenBirYilEvvel;
            }
        }


        /// <summary>
        /// Pads Ayar.EFSeri to a three-character series: an empty value becomes "EF1", one
        /// character X becomes "X01", two characters XY become "XY1", and three or more are
        /// returned unchanged.
        /// </summary>
        public static string EFSeri()
        {
            string efSeri = Ayar.EFSeri;
            if (efSeri == "")
            {
                efSeri = "EF1";
            }
            else
            {
                if (efSeri.Length == 1)
                {
                    efSeri = efSeri + "01";
                }
                else if (efSeri.Length == 2)
                {
                    efSeri += "1";
                }
            }

            return efSeri;
        }

        /// <summary>
        /// Same rules as EFSeri applied to Ayar.EMSeri, with "EM1" as the empty default.
        /// </summary>
        public static string EMSeri()
        {
            string emSeri = Ayar.EMSeri;
            if (emSeri == "")
            {
                emSeri = "EM1";
            }
            else
            {
                if (emSeri.Length == 1)
                {
                    emSeri = emSeri + "01";
                }
                else if (emSeri.Length == 2)
                {
                    emSeri += "1";
                }
            }

            return emSeri;
        }

        /// <summary>
        /// Builds a number from the current four-digit year and Ayar.EFSira left-padded with zeros
        /// to nine digits, so a value of 42 gives the year followed by "000000042", 13 characters
        /// in all.
        /// </summary>
        public static string EFSira()
        {
            string efSira = Ayar.EFSira.ToString();
            if (efSira == "")
            {
                efSira = DateTime.Today.ToString("yyyy") + "000000001";
            }
            else
            {
                string sira = efSira;
                efSira = DateTime.Today.ToString("yyyy");

                // sayi is the number of zeros still needed; when sira already has nine or more
                // digits it is zero or negative, the loop is skipped and sira is appended as it
                // is, making the result longer than 13 characters.
                int sayi = 9;
                sayi = sayi - sira.Length;
                if (sayi > 0)
                {
                    for (int i = 0; i < sayi; i++)
                    {
                        efSira += "0";
                    }
                }
                efSira += sira;

            }

            return efSira;
        }

        /// <summary>
        /// Same construction as EFSira, using Ayar.EMSira.
        /// </summary>
        public static string EMSira()
        {
            string emSira = Ayar.EMSira.ToString();
            if (emSira == "")
            {
                emSira = DateTime.Today.ToString("yyyy") + "000000001";
            }
            else
            {
                string sira = emSira;
                emSira = DateTime.Today.ToString("yyyy");

                int sayi = 9;
                sayi = sayi - sira.Length;
                if (sayi > 0)
                {
                    for (int i = 0; i < sayi; i++)
                    {
                        emSira += "0";
                    }
                }
                emSira += sira;

            }

            return emSira;
        }

        /// <summary>
        /// Returns true only when Tem.Dinle() returns true and Tem.okuyalim is also true; okuyalim
        /// is read only after Dinle has run, and any exception is written with Log.YazTeraziTxt and
        /// gives false.
        /// </summary>
        public static bool teraziBak()
        {
            try
            {
                if (Tem.Dinle() && Tem.okuyalim)
                {
                    return true;
                }

                return false;

            }
            catch (Exception ex)
            {
                Log.YazTeraziTxt("Genel teraziBak - " + ex.Message.ToString());
                return false;
            }

        }

        /// <summary>
        /// Subtracts oran percent from tutar: the multiplier 1 + oran/100 gives a grossed-up value,
        /// the difference from tutar is the discount, and that is taken off tutar. For 200 at 10
        /// percent the grossed-up value is 220, the discount 20, and 180 is returned. A zero rate
        /// returns tutar unchanged and a negative rate raises it.
        /// </summary>
        public static decimal IskDusur(decimal tutar, decimal oran)
        {
            decimal indirimOrani = oran;
            decimal total = tutar;
            decimal indirimCarpan = 1 + (indirimOrani / 100);
            decimal aratoplam = total * indirimCarpan;
            decimal tutar1 = aratoplam - total;
            decimal deger = total - tutar1;
            return deger;
        }

        /// <summary>
        /// Returns only the discount from the same steps as IskDusur, so 200 at 10 percent gives 20
        /// and the two results add back up to tutar.
        /// </summary>
        public static decimal IskTutari(decimal tutar, decimal oran)
        {
            decimal indirimOrani = oran;
            decimal total = tutar;
            decimal indirimCarpan = 1 + (indirimOrani / 100);
            decimal aratoplam = total * indirimCarpan;
            decimal tutar1 = aratoplam - total;
            return tutar1;
        }

        /// <summary>
        /// Applies three successive percentage discounts, each to the result of the previous one,
        /// then derives VAT from the last discounted amount. With Toplam 1000 and rates 10, 5 and
        /// 0, Isk1 leaves 900 (discount 100), Isk2 leaves 855 (discount 45) and Isk3 leaves 855.
        /// The discounts use the Toplam held on entry; Toplam is recomputed from Miktar * Fiyat
        /// only afterwards, so this order decides which value is discounted.
        /// </summary>
        public static frFaturaDetay IskHesapla(frFaturaDetay fd)
        {
            fd.Isk1liTutar = IskDusur(fd.Toplam, fd.Isk1);
            fd.Isk1Tutari = IskTutari(fd.Toplam, fd.Isk1);

            fd.Isk2liTutar = IskDusur(fd.Isk1liTutar, fd.Isk2);
            fd.Isk2Tutari = IskTutari(fd.Isk1liTutar, fd.Isk2);

            fd.Isk3liTutar = IskDusur(fd.Isk2liTutar, fd.Isk3);
            fd.Isk3Tutari = IskTutari(fd.Isk2liTutar, fd.Isk3);

            fd.Toplam = fd.Miktar * fd.Fiyat;

            // KdvOran becomes a divisor; 18 percent gives 1.18.
            decimal oran = Convert.ToDecimal(fd.KdvOran);
            var deger1 = 1 + (oran / 100);
            var tutar = fd.Isk3liTutar;
            // When prices include VAT, the net is the discounted amount divided by the divisor and
            // rounded to five places: 118 at 18 percent gives net 100 and VAT 18.
            decimal hariç_tutar = tutar / deger1;
            hariç_tutar = Math.Round(hariç_tutar, 5);
            // For VAT-exclusive prices the net becomes the discounted amount itself and that
            // amount is grossed up instead: 118 at 18 percent gives net 118, total 139.24 and VAT
            // 21.24.
            if (fd.KdvDahil == false)
            {
                hariç_tutar = hariç_tutar + (tutar - hariç_tutar);
                tutar = tutar * deger1;
            }
            decimal kdv = tutar - hariç_tutar;
            fd.KdvTutari = Math.Round(kdv, 5);

            // Both branches store tutar, which is VAT-inclusive in either case because it was
            // grossed up above only when prices exclude VAT.
            if (fd.KdvDahil == false)
            {
                fd.KdvliTutar = tutar;
            }
            else
            {
                fd.KdvliTutar = tutar;
            }

            // Tutar holds the discounted amount before any VAT is added; the same object passed in
            // is modified and returned.
            fd.Tutar = fd.Isk3liTutar;

            return fd;
        }

        /// <summary>
        /// Turns a report date into the start or end of a business day when
        /// Ayar.OzelAcilisSaatiKullan is set and Ayar.AcilisSaati, read as "HH:mm", is not "00:00".
        /// The current clock hour, not trh, decides whether the day began yesterday: with opening
        /// 06:00 at 03:00 and trh today, the start is yesterday 06:00 and the end today 06:00; at
        /// 10:00 they are today 06:00 and tomorrow 06:00. Without the setting the end comes from
        /// Tarih.GunSonu.
        /// </summary>
        public static DateTime RaporZamanHesapla(DateTime trh, bool bitis)
        {
            try
            {
                if (Ayar.OzelAcilisSaatiKullan)
                {
                    string acilisSaatiMetni = Ayar.AcilisSaati;
                    if (acilisSaatiMetni != "00:00")
                    {
                        // Positions 0 to 1 and 3 to 4 hold the hour and minute; a shorter or
                        // non-numeric value throws and the catch returns trh.
                        int acilisSaati = Convert.ToInt16(Ayar.AcilisSaati.Substring(0, 2));
                        int acilisDakika = Convert.ToInt16(Ayar.AcilisSaati.Substring(3, 2));

                        int saat = Convert.ToInt16(DateTime.Now.ToString("HH"));
                        // Only hours are compared, so at 06:15 with an opening time of 06:30 this
                        // branch is not taken.
                        if (saat < acilisSaati)
                        {
                            DateTime zaman = new DateTime(trh.Year, trh.Month, trh.Day, acilisSaati, acilisDakika, 0).AddDays(-1);
                            if (bitis)
                            {
                                // For a past trh the end moves two days from the start, landing on
                                // the day after trh at the opening time.
                                if (trh.Date == DateTime.Today)
                                    zaman = zaman.AddDays(1);
                                else
                                    zaman = zaman.AddDays(2);
                            }
                            return zaman;
                        }
                        else
                        {
                            DateTime zaman = new DateTime(trh.Year, trh.Month, trh.Day, acilisSaati, acilisDakika, 0);
                            if (bitis)
                                zaman = zaman.AddDays(1);
                            return zaman;
                        }
                    }
                }
                else
                {
                    if (bitis)
                    {
                        return Tarih.GunSonu(trh);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.YazTeraziTxt("Genel RaporZamanHesapla - " + ex.Message.ToString());
                return trh;
            }

            // Reached when the custom opening time is on but set to "00:00", or when a start is
            // asked for without it; trh is returned unchanged in both cases.
            return trh;
        }

        /// <summary>
        /// Stores the series and number under the Irsaliye parameter names when irs is true,
        /// otherwise under the Fatura ones, through VT.ParamYaz. It returns true whenever no
        /// exception is thrown, whatever ParamYaz reports; an exception is logged and gives false.
        /// </summary>
        public static bool EvrakGuncelle(SqlConnection con, string seri, int sira, bool irs)
        {
            try
            {
                if (irs)
                {
                    bool s = VT.ParamYaz(con, "IrsaliyeSeri", seri);
                    bool b = VT.ParamYaz(con, "IrsaliyeSira", sira.ToString());
                }
                else
                {
                    bool s = VT.ParamYaz(con, "FaturaSeri", seri);
                    bool b = VT.ParamYaz(con, "FaturaSira", sira.ToString());
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.YazTeraziTxt("Genel EvrakGuncelle - " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Spells an amount in Turkish capitals. It formats with two decimals, turns a dot
        /// separator into a comma so the split works the same in either culture, reads the lira
        /// digits in six groups of three from KATRİLYON down to units, then spells the two kuruş
        /// digits. For 1125.50 the groups 001 and 125 give "BİN" and "YÜZYİRMİBEŞ", so the result
        /// is "BİNYÜZYİRMİBEŞ TL ELLİ Kr.".
        /// </summary>
        public static string YaziyaCevir(decimal tutar)
        {
            string tutarButun = tutar.ToString("F2").Replace('.', ',');
            string liradigit = tutarButun.Substring(0, tutarButun.IndexOf(','));
            string kurusdigit = tutarButun.Substring(tutarButun.IndexOf(',') + 1, 2);
            string okunus = "";
            string[] birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };
            int grupSayisi = 6;
            // Padding to 18 digits lets every group be read as hundreds, tens and units; 1125
            // becomes 14 zeros followed by 1125.
            liradigit = liradigit.PadLeft(grupSayisi * 3, '0');
            for (int i = 0; i < grupSayisi * 3; i += 3)
            {
                string yuzler = "";
                if (liradigit.Substring(i, 1) != "0")
                    yuzler = yuzler + birler[Convert.ToInt32(liradigit.Substring(i, 1))] + "YÜZ";
                // Checked before tens and units are added, so it matches only a hundreds digit of
                // 1 and turns "BİRYÜZ" into "YÜZ".
                if (yuzler == "BİRYÜZ")
                    yuzler = "YÜZ";
                yuzler += onlar[Convert.ToInt32(liradigit.Substring(i + 1, 1))];
                yuzler += birler[Convert.ToInt32(liradigit.Substring(i + 2, 1))];
                if (yuzler != "")
                    yuzler += binler[i / 3];

                // Only the thousands group ends in BİN, so a thousands group of exactly 1 reads
                // "BİN": 1001 gives "BİNBİR", while 21000 keeps "YİRMİBİRBİN".
                if (yuzler == "BİRBİN")
                    yuzler = "BİN";

                okunus += yuzler;
            }

            // A zero lira part leaves okunus empty, so " TL " is added only when there are lira
            // words; 0.40 gives "KIRK Kr.".
            if (okunus != "")
                okunus += " TL ";

            // v holds the length before any kuruş words so the check below can tell whether some
            // were added; 5.00 gives "BEŞ TL SIFIR Kr." and 0.00 gives "SIFIR Kr.".
            int v = okunus.Length;
            if (kurusdigit.Substring(0, 1) != "0")
                okunus += onlar[Convert.ToInt32(kurusdigit.Substring(0, 1))];
            if (kurusdigit.Substring(1, 1) != "0")
                okunus += birler[Convert.ToInt32(kurusdigit.Substring(1, 1))];
            if (okunus.Length > v)
                okunus += " Kr.";
            else
                okunus += "SIFIR Kr.";
            return okunus;
        }

        public static string Bit(bool durum)
        {
            return durum ? "1" : "0";
        }

        /// <summary>
        /// Replaces the six Turkish-specific letters in both cases with their nearest ASCII
        /// letters, so "İşçi Ağı" becomes "Isci Agi"; every other character, including accented
        /// letters from other languages, is kept.
        /// </summary>
        public static string TrToEn(string metin)
        {
            metin = metin.Replace("Ç", "C");
            metin = metin.Replace("İ", "I");
            metin = metin.Replace("Ş", "S");
            metin = metin.Replace("Ö", "O");
            metin = metin.Replace("Ü", "U");
            metin = metin.Replace("Ğ", "G");
            metin = metin.Replace("ç", "c");
            metin = metin.Replace("ı", "i");
            metin = metin.Replace("ş", "s");
            metin = metin.Replace("ö", "o");
            metin = metin.Replace("ü", "u");
            metin = metin.Replace("ğ", "g");
            return metin;
        }

        //süre x sa y dk olarak geldiği varsayılarak yapıldı.
        public static bool MasaMesgulEdiliyor(string sure)
        {
            // A threshold of zero or less turns the check off, and null or empty input is never
            // busy.
            if (Ayar.MasaMesgulDakika <= 0 || string.IsNullOrEmpty(sure))
                return false;

            try
            {
                // Needs exactly four tokens such as "1 sa 25 dk", which is 85 minutes and so busy
                // when Ayar.MasaMesgulDakika is 60. Any other layout, such as "25 dk", falls
                // through to false, and non-numeric hours or minutes throw and are caught.
                var parts = sure.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if (parts.Length == 4 &&
                    parts[1] == "sa" &&
                    parts[3] == "dk")
                {
                    int saat = Convert.ToInt32(parts[0]);
                    int dakika = Convert.ToInt32(parts[2]);

                    int toplamDakika = saat * 60 + dakika;
                    // Strictly greater, so a table at exactly the threshold is not yet busy.
                    return toplamDakika > Ayar.MasaMesgulDakika;
                }
            }
            catch
            {
                // parse hatası olursa false dön
            }

            return false;
        }

        public static bool beklettenGeldim { get; set; }

        public static string MutfakFisiBaslik { get; set; }

        /// <summary>
        /// Formats a price with up to three decimals and no trailing zeros, then swaps a comma
        /// decimal separator for a dot: 12.500 gives "12.5", 3 gives "3" and 1.23456 gives "1.235".
        /// </summary>
        public static string Fyt(decimal fiyat)
        {
            return fiyat.ToString("0.###").Replace(",", ".");
        }

        /// <summary>
        /// Returns the host name, or "-" when the lookup throws, after writing the message to the
        /// console.
        /// </summary>
        public static string BilgisayarAdiOgren()
        {
            try
            {
                return Dns.GetHostName();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
                return "-";
            }
        }

        /// <summary>
        /// Returns the first IPv4 address the host name resolves to, skipping IPv6 entries; with
        /// none it throws with the Dil.AgBaglantisiYok text, and DNS errors propagate to the
        /// caller.
        /// </summary>
        public static string LocalIpOgren()
        {
            System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(Dns.GetHostName());
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new System.Exception(Lib.Dil.AgBaglantisiYok);
        }

        /// <summary>
        /// Returns the untrimmed body of a plain HTTP request to icanhazip.com as the external
        /// address; on any failure it returns the Dil.InternetBaglantisiYok text, so both outcomes
        /// arrive as strings.
        /// </summary>
        public static string ExternalOgren()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString("http://icanhazip.com");
                }
            }
            catch (Exception)
            {
                return Lib.Dil.InternetBaglantisiYok;
            }
        }

        /// <summary>
        /// Encodes the image in its own RawFormat, so a JPEG stays a JPEG; failures, including a
        /// null image, are logged and give null.
        /// </summary>
        public static byte[] ImageToByte(Image imageIn)
        {
            try
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    imageIn.Save(ms, imageIn.RawFormat);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                Log.YazTxt("Genel ImageToByte - " + ex.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// The stream is not disposed because Image.FromStream needs its stream to stay open for as
        /// long as the image is used; failures, including a null array, are logged and give null.
        /// </summary>
        public static Image ByteToImage(byte[] resim)
        {
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream(resim);
                return Image.FromStream(ms);
            }
            catch (Exception ex)
            {
                Log.YazTxt("Genel ByteToImage - " + ex.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Counts category buttons that fit in a panel of height flpYukseklik, subtracts one and
        /// doubles the result when Ayar.KategoriCiftSira is set. Heights under 20, zero included,
        /// become 70, so the divisor is never zero. The division is integer before it reaches the
        /// float: 500 / 70 gives 7, then 6, or 12 with two rows; a panel shorter than one button
        /// gives -1.
        /// </summary>
        public static int KacKateg(int flpYukseklik, int butonYukseklik)
        {
            if (butonYukseklik < 20)
            {
                butonYukseklik = 70;
            }


            float adet = flpYukseklik / butonYukseklik;
            int rakam = (int)Math.Floor(adet);
            int toplam = rakam;

            rakam = toplam - 1;
            if (Ayar.KategoriCiftSira)
            {
                rakam = rakam * 2;
            }
            if (rakam > 1)
                return rakam;
            else
                return rakam;

        }

        /// <summary>
        /// Wraps text longer than uzunluk at spaces. Each word is tested against the whole
        /// accumulated string, earlier lines included, so after the first break every later word
        /// goes on its own line; after three breaks the loop stops and the remaining words are
        /// dropped. "abc def ghi jkl" with 8 gives "abc " followed by def, ghi and jkl on separate
        /// lines. Text within the limit, or a single word, is returned unchanged.
        /// </summary>
        public static string Satirla(string metin, int uzunluk)
        {
            if (metin.Length > uzunluk)
            {
                string sonStr = "";
                string olusan1 = "";
                string[] metinArr = metin.Split(' ');
                if (metinArr.Count() > 1)
                {
                    int say = 0;
                    foreach (string item in metinArr)
                    {
                        if (say > 2)
                            break;

                        // When the first word alone reaches the limit, sonStr is still empty here
                        // and the break branch below makes the result start with a newline.
                        if (sonStr == "")
                            olusan1 = item + " ";
                        else
                            olusan1 = sonStr + " " + item + " ";

                        if (olusan1.Length < uzunluk)
                        {
                            sonStr = olusan1;
                        }
                        else
                        {
                            say++;
                            sonStr = sonStr + "\n" + item;

                        }
                    }
                    return sonStr;
                }
                else
                {
                    return metin;
                }
            }
            else
            {
                return metin;
            }
        }
    }
}
