/*
 * Builds an outgoing e-despatch (e-irsaliye) from a customer record and its stock slip lines,
 * posts it as JSON to a REST e-document service, and turns the reply into a Ticari1EfKesSonuc.
 * Gonder checks the settings in Ayar and the customer fields, merges duplicate slip lines and
 * computes the line and document totals. It then fills the request model classes declared here and
 * serializes them with Newtonsoft.Json. It sends them through RestSharp with basic authentication
 * and reads the reply into the response model classes. The private helpers normalise the input
 * strings, pick the first filled contact value and convert decimals to doubles for the payload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using System.Xml;

using Microsoft.IdentityModel.Tokens;

using Newtonsoft.Json;

using RestSharp;
using RestSharp.Authenticators;

namespace Lib
{
    public class TicariEirsaliye
    {
        /// <summary>
        /// Used only to get a connection for the error log in Gonder's catch block.
        /// </summary>
        dbHelper db = new dbHelper();
        /// <summary>
        /// Selects the service host: false posts to the production base URL, true to the test base
        /// URL.
        /// </summary>
        private bool test = false;

        /// <summary>
        /// Returns early with DurumSonuc false and a Turkish message in Durum at the first failed
        /// check. DurumSonuc becomes true only after the service reports success and returns a
        /// RESP_DESPATCH block; the number, ID and link are then copied into the result. Driver
        /// details, plate and the note are passed through exactly as given.
        /// </summary>
        public Ticari1EfKesSonuc Gonder(frCari cari, DateTime trh, List<frFis> fisler, string aciklama, string soforAd, string soforSoyad, string soforTc, string plaka)
        {
            var cevap = new Ticari1EfKesSonuc();
            cevap.DurumSonuc = false;
            cevap.Durum = "";

            try
            {
                if (cari == null)
                {
                    cevap.Durum = "Cari bilgisi bulunamadı!";
                    return cevap;
                }

                if (fisler == null || fisler.Count == 0)
                {
                    cevap.Durum = "Gönderilecek irsaliye satırı bulunamadı!";
                    return cevap;
                }

                // The checks run in this order, and only the first failing one is reported; a null
                // Ayar string fails later, in Trim or Convert, and lands in the catch block.
                if (Ayar.Ticari1MusteriId == "")
                {
                    cevap.Durum = "Ticari1 Müşteri Numarası girilmemiş!";
                    return cevap;
                }

                if (Ayar.Ticari1ApiKey == "")
                {
                    cevap.Durum = "Ticari1 API kullanıcı bilgisi girilmemiş!";
                    return cevap;
                }

                if (Ayar.Ticari1SecretKey == "")
                {
                    cevap.Durum = "Ticari1 API şifresi girilmemiş!";
                    return cevap;
                }

                if (Ayar.Subem == null || Ayar.Subem.VN == "")
                {
                    cevap.Durum = "Şubemizin vergi numarası girilmemiş!";
                    return cevap;
                }

                // Throws if the stored customer number is not an integer; the catch block then
                // returns the exception message as Durum.
                int customerId = Convert.ToInt32(Ayar.Ticari1MusteriId);
                string apiKey = Ayar.Ticari1ApiKey.Trim();
                string secretKey = Ayar.Ticari1SecretKey.Trim();
                string baseUrl = test ? "https://apitest.ticari1.com" : "https://api.ticari1.com";

                // The sender number is normalised but not length-checked; only the recipient
                // number is checked below.
                string gondericiVknTckn = TemizleNo(Ayar.Subem.VN);

                string aliciVknTckn = TemizleNo(cari.VN);

                // A 10-character value is treated as a company tax number and an 11-character
                // value as a personal ID number; any other length stops here. Only whitespace is
                // stripped, so non-digit characters still count toward the length.
                if (aliciVknTckn.Length != 10 && aliciVknTckn.Length != 11)
                {
                    cevap.Durum = aliciVknTckn + " vergi numaralı cari için işlem yapılamaz! Lütfen vergi numarasını kontrol edin!";
                    return cevap;
                }

                // Turkish casing keeps the dotted and dotless i distinct, for example "izmir"
                // becomes "İZMİR" rather than "IZMIR".
                var tr = new System.Globalization.CultureInfo("tr-TR");
                string aliciUnvan = TemizleText(cari.Unvan).ToUpper(tr);
                string aliciVergiDairesi = TemizleText(cari.VD).ToUpper(tr);

                // Falls back to the billing address when the main address is empty after trimming.
                string aliciAdres = TemizleText(cari.Adres).ToUpper(tr);
                if (aliciAdres == "")
                    aliciAdres = TemizleText(cari.FaturaAdresi).ToUpper(tr);

                if (aliciAdres == "")
                {
                    cevap.Durum = "Cari adresi girilmemiş!";
                    return cevap;
                }

                string aliciIlce = TemizleText(cari.Ilce).ToUpper(tr);
                string aliciIl = TemizleText(cari.Il).ToUpper(tr);

                if (aliciIlce == "")
                {
                    cevap.Durum = "Cari ilçe bilgisi girilmemiş!";
                    return cevap;
                }

                if (aliciIl == "")
                {
                    cevap.Durum = "Cari il bilgisi girilmemiş!";
                    return cevap;
                }

                // IlkDolu treats a value made only of spaces as filled, so such a value wins over
                // later ones and then trims to an empty string.
                string aliciMail = IlkDolu(cari.Mail1, cari.Mail2, cari.Mail3).Trim().ToLowerInvariant();
                string aliciTelefon = IlkDolu(cari.Tel1, cari.Tel2, cari.Tel3, cari.Gsm1, cari.Gsm2, cari.Gsm3).Trim();

                DateTime irsaliyeTarihi = trh;

                // Aynı ürün / aynı birim / aynı KDV / aynı satış fiyatı birleştir
                var fisKalemleri = new List<frFis>();

                // Lines with the same product, price, VAT rate and unit become one line. For
                // example, two slips of 2 and 3 units of the same product at 10 with 20% VAT give
                // one line of 5. The merged line keeps the product name of the first match.
                foreach (frFis item in fisler)
                {
                    var kalem = fisKalemleri.FirstOrDefault(x =>
                        x.UrunId == item.UrunId &&
                        x.SatisFiyat == item.SatisFiyat &&
                        x.KdvOran == item.KdvOran &&
                        Convert.ToString(x.Birim) == Convert.ToString(item.Birim));

                    // A copy is added rather than the slip itself, so the summing below never
                    // changes the caller's frFis objects.
                    if (kalem == null)
                    {
                        fisKalemleri.Add(new frFis
                        {
                            UrunId = item.UrunId,
                            UrunAdi = item.UrunAdi,
                            Birim = item.Birim,
                            Miktar = item.Miktar,
                            SatisFiyat = item.SatisFiyat,
                            KdvOran = item.KdvOran,
                            Tutar = item.Tutar
                        });
                    }
                    else
                    {
                        kalem.Miktar += item.Miktar;
                        kalem.Tutar += item.Tutar;
                    }
                }

                decimal araToplam = 0;
                decimal kdvToplam = 0;
                decimal genelToplam = 0;

                var despatchLines = new List<DespatchLine>();

                // Amounts are recomputed from quantity and unit price; the merged Tutar is not
                // used in the payload.
                foreach (frFis item in fisKalemleri)
                {
                    decimal miktar = Convert.ToDecimal(item.Miktar);
                    decimal birimFiyat = Convert.ToDecimal(item.SatisFiyat);
                    decimal kdvOran = Convert.ToDecimal(item.KdvOran);

                    // Math.Round uses banker's rounding by default. For example, 5 × 12.345 =
                    // 61.725 rounds to 61.72; 20% VAT on it gives 12.344, which rounds to 12.34,
                    // for a line total of 74.06. The document totals are sums of these rounded
                    // line values.
                    decimal malHizmetTutari = Math.Round(miktar * birimFiyat, 2);
                    decimal kdvTutari = Math.Round((malHizmetTutari * kdvOran) / 100m, 2);
                    decimal satirToplam = malHizmetTutari + kdvTutari;

                    araToplam += malHizmetTutari;
                    kdvToplam += kdvTutari;
                    genelToplam += satirToplam;

                    var satir = new DespatchLine();
                    satir.URUN_ADI = TemizleText(item.UrunAdi);
                    satir.URUN_MIKTARI = DecimalToDouble(miktar);
                    satir.URUN_BIRIMI = TemizleText(item.Birim);
                    satir.URUN_BIRIM_FIYATI = DecimalToDouble(birimFiyat);
                    satir.URUN_KDV_ORANI = DecimalToDouble(kdvOran);
                    satir.KDV_TUTARI = DecimalToDouble(kdvTutari);
                    satir.MAL_HIZMET_TUTARI = DecimalToDouble(malHizmetTutari);
                    satir.URUN_FIYAT_PB = "TRY";
                    satir.URUN_KODU = Convert.ToString(item.UrunId);

                    despatchLines.Add(satir);
                }

                if (despatchLines.Count == 0)
                {
                    cevap.Durum = "İrsaliye satırı oluşturulamadı!";
                    return cevap;
                }

                var irsaliye = new SendDespatchRoot();
                irsaliye.despatch = new DespatchModel();

                // Gönderici taraf
                irsaliye.despatch.GONDERICI_VKN_TCKN = gondericiVknTckn;
                // Empty strings are still serialized, because only nulls are dropped when the JSON
                // is written.
                irsaliye.despatch.DEPARTMAN_ID = "";
                // Built from the current time to the second, so two sends within the same second
                // get the same reference.
                irsaliye.despatch.REFERANS_BELGE_ID = "IRS-" + DateTime.Now.ToString("yyyyMMddHHmmss");
                irsaliye.despatch.ALICI_EIRSALIYE_PK = "";
                irsaliye.despatch.YAZILIM_ADI = "DALVOLIN";
                irsaliye.despatch.ENTEGRASYON_KODU = "";

                // Alıcı taraf
                irsaliye.despatch.ALICI_VKN_TCKN = aliciVknTckn;
                // For a 10-character number the name and tax office go in the company fields and
                // the person fields stay empty; for 11 characters it is the other way round.
                irsaliye.despatch.ALICI_UNVANI = (aliciVknTckn.Length == 10) ? aliciUnvan : "";

                // TCKN 11 hane ise unvan ad olarak, soyad "-" olarak gönderiliyor.
                irsaliye.despatch.ALICI_AD = (aliciVknTckn.Length == 11) ? aliciUnvan : "";
                irsaliye.despatch.ALICI_SOYAD = (aliciVknTckn.Length == 11) ? "-" : "";

                irsaliye.despatch.ALICI_VERGI_DAIRESI = (aliciVknTckn.Length == 10) ? aliciVergiDairesi : "";
                irsaliye.despatch.ALICI_CADDE_SOKAK = aliciAdres;
                irsaliye.despatch.ALICI_BINA_ADI = "";
                irsaliye.despatch.ALICI_BINA_NO = "";
                irsaliye.despatch.ALICI_KAPI_NO = "";
                irsaliye.despatch.ALICI_SEMT = "";
                irsaliye.despatch.ALICI_ILCE = aliciIlce;
                irsaliye.despatch.ALICI_IL = aliciIl;
                irsaliye.despatch.ALICI_ULKE = "Türkiye";
                irsaliye.despatch.ALICI_MAIL = aliciMail;
                irsaliye.despatch.ALICI_TELEFON = aliciTelefon;

                // Sevk adresi
                irsaliye.despatch.SEVK_ADRES = aliciAdres;
                irsaliye.despatch.SEVK_ADRES_POSTAKOD = "34000";
                irsaliye.despatch.SEVK_ADRES_ILCE = aliciIlce;
                irsaliye.despatch.SEVK_ADRES_IL = aliciIl;
                irsaliye.despatch.SEVK_ADRES_ULKE = "Türkiye";

                // İrsaliye bilgileri
                irsaliye.despatch.IRSALIYE_NUMARASI = "";
                irsaliye.despatch.IRSALIYE_ETTN = "";
                irsaliye.despatch.IRSALIYE_TIPI = "SEVK";
                irsaliye.despatch.SENARYO_TURU = "TEMELIRSALIYE";
                // The despatch date is sent as a date-time, and the shipping date and time are
                // sent separately, all taken from the same trh value.
                irsaliye.despatch.IRSALIYE_TARIHI = irsaliyeTarihi.ToString("yyyy-MM-dd HH:mm:ss");
                irsaliye.despatch.SEVK_TARIHI = irsaliyeTarihi.ToString("yyyy-MM-dd");
                irsaliye.despatch.SEVK_SAATI = irsaliyeTarihi.ToString("HH:mm:ss");

                irsaliye.despatch.IRSALIYE_MAL_HIZMET_TOPLAMI = DecimalToDouble(Math.Round(araToplam, 2));
                // No discount is applied, so the payable total is the goods total plus the VAT
                // total.
                irsaliye.despatch.IRSALIYE_TOPLAM_INDIRIM = 0;
                irsaliye.despatch.IRSALIYE_KDV_TOPLAMI = DecimalToDouble(Math.Round(kdvToplam, 2));
                irsaliye.despatch.IRSALIYE_ODENECEK_TOPLAM = DecimalToDouble(Math.Round(genelToplam, 2));

                irsaliye.despatch.IRSALIYE_PB = "TRY";
                irsaliye.despatch.IRSALIYE_PB_KURU = "";

                irsaliye.despatch.PLAKA_NUMARASI = plaka;
                irsaliye.despatch.IRSALIYE_REFERANSI = "";

                // Açıklama
                irsaliye.despatch.IRSALIYE_ACIKLAMASI = new List<DespatchNote>();
                // A single note line is always sent; if aciklama is null, its text property is
                // left out of the JSON.
                var acikl = new DespatchNote();
                acikl.IRSALIYE_NOTU = aciklama;
                irsaliye.despatch.IRSALIYE_ACIKLAMASI.Add(acikl);

                // Sürücü bilgileri
                irsaliye.despatch.IRSALIYE_SURUCU_BILGILERI = new List<DespatchDriver>();
                var surucu = new DespatchDriver();
                surucu.SURUCU_ADI = soforAd;
                surucu.SURUCU_SOYADI = soforSoyad;
                surucu.SURUCU_TCKN = soforTc;
                irsaliye.despatch.IRSALIYE_SURUCU_BILGILERI.Add(surucu);

                // Satırlar
                irsaliye.despatch.IRSALIYE_SATIRLARI = despatchLines;

                // Ignoring nulls leaves out every property that Gonder never sets, such as the
                // order, invoice, trailer and carrier fields.
                string jsonData = JsonConvert.SerializeObject(irsaliye, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                var client = new RestClient(baseUrl);
                // The API key and secret go in the Authorization header as HTTP basic credentials.
                client.Authenticator = new HttpBasicAuthenticator(apiKey, secretKey);

                // The numeric customer number is appended to the path, for example 1234 gives
                // "/rest/edoc/sendeDoc/customerId/1234".
                var request = new RestRequest("/rest/edoc/sendeDoc/customerId/" + customerId, Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddParameter("application/json", jsonData, ParameterType.RequestBody);

                IRestResponse veri = client.Execute(request);

                if (veri == null)
                {
                    cevap.Durum = "Servisten cevap alınamadı!";
                    return cevap;
                }

                // The HTTP status code is not checked; the outcome is decided only from the body,
                // so a request that did not complete and returned no body ends here.
                if (string.IsNullOrEmpty(veri.Content))
                {
                    cevap.Durum = "Servis boş cevap döndü!";
                    return cevap;
                }

                // A body that is not valid JSON makes Newtonsoft throw, and the catch block
                // returns that exception's message.
                var resp = JsonConvert.DeserializeObject<SendDespatchResponseRoot>(veri.Content);

                if (resp == null)
                {
                    cevap.Durum = "Servis cevabı çözümlenemedi!";
                    return cevap;
                }

                // The reply may carry the result under either key casing; whichever one was filled
                // is used.
                var sonuc = resp.Result;
                if (sonuc == null)
                    sonuc = resp.result;

                if (sonuc == null)
                {
                    cevap.Durum = "Result nesnesi boş döndü!";
                    return cevap;
                }

                // Either success flag is enough; both default to false when absent.
                bool isSuccess = sonuc.IS_SUCCESS || sonuc.ISSUCCESS;

                if (!isSuccess)
                {
                    // The error text is chosen in this order: ERR_DETAIL, then MSG, then ERRORMSG,
                    // then a fixed message.
                    string hata = sonuc.ERRORMSG;

                    if (sonuc.RESP_DESPATCH != null)
                    {
                        if (!string.IsNullOrEmpty(sonuc.RESP_DESPATCH.ERR_DETAIL))
                            hata = sonuc.RESP_DESPATCH.ERR_DETAIL;
                        else if (!string.IsNullOrEmpty(sonuc.RESP_DESPATCH.MSG))
                            hata = sonuc.RESP_DESPATCH.MSG;
                    }

                    if (string.IsNullOrEmpty(hata))
                        hata = "e-İrsaliye gönderimi başarısız!";

                    cevap.Durum = hata;
                    return cevap;
                }

                // A success flag without a RESP_DESPATCH block is reported as a failure, because
                // the number and ID come only from that block.
                if (sonuc.RESP_DESPATCH == null)
                {
                    cevap.Durum = "RESP_DESPATCH boş döndü!";
                    return cevap;
                }

                cevap.DurumSonuc = true;
                cevap.Durum = string.IsNullOrEmpty(sonuc.RESP_DESPATCH.MSG) ? "OK" : sonuc.RESP_DESPATCH.MSG;
                cevap.SeriSira = sonuc.RESP_DESPATCH.DESPATCH_NUMBER;
                cevap.Uuid = sonuc.RESP_DESPATCH.RESPONSE_ID;
                cevap.Link = sonuc.RESP_DESPATCH.RESPONSE_LNK;

                // Process.Start with a URL hands it to the shell, which opens it with the default
                // handler, usually the browser.
                if (!string.IsNullOrEmpty(cevap.Link))
                    Process.Start(cevap.Link);

                return cevap;
            }
            catch (Exception ex)
            {
                // The class and method names are passed to the log along with the exception;
                // DurumSonuc stays false.
                Log.Yzdb(db.con(), ex, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "");
                cevap.Durum = ex.Message;
                return cevap;
            }
        }

        /// <summary>
        /// Removes spaces, tabs and line breaks anywhere in the value, so "123 456 7890" becomes
        /// "1234567890"; other characters such as dashes are kept. Null or empty input gives "".
        /// </summary>
        private static string TemizleNo(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";

            return value
                .Replace(" ", "")
                .Replace("\t", "")
                .Replace("\r", "")
                .Replace("\n", "")
                .Trim();
        }

        /// <summary>
        /// Null or empty input gives "", so callers can chain ToUpper or compare with "" without a
        /// null check.
        /// </summary>
        private static string TemizleText(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";

            return value.Trim();
        }

        /// <summary>
        /// Returns the first argument that is neither null nor empty, or "" when there is none.
        /// </summary>
        private static string IlkDolu(params string[] values)
        {
            if (values == null || values.Length == 0)
                return "";

            for (int i = 0; i < values.Length; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                    return values[i];
            }

            return "";
        }

        /// <summary>
        /// The payload model uses double, so each rounded decimal becomes the nearest double before
        /// serialization.
        /// </summary>
        private static double DecimalToDouble(decimal value)
        {
            return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// Top-level JSON body; the model sits under the "despatch" key.
    /// </summary>
    public class SendDespatchRoot
    {
        public DespatchModel despatch { get; set; }
    }

    /// <summary>
    /// Property names match the JSON keys, because Newtonsoft serializes them under their exact
    /// names.
    /// </summary>
    public class DespatchModel
    {
        public string GONDERICI_VKN_TCKN { get; set; }
        public string DEPARTMAN_ID { get; set; }
        public string REFERANS_BELGE_ID { get; set; }
        public string ALICI_EIRSALIYE_PK { get; set; }
        public string YAZILIM_ADI { get; set; }
        public string ENTEGRASYON_KODU { get; set; }

        public string ALICI_VKN_TCKN { get; set; }
        public string ALICI_UNVANI { get; set; }
        public string ALICI_AD { get; set; }
        public string ALICI_SOYAD { get; set; }
        public string ALICI_VERGI_DAIRESI { get; set; }
        public string ALICI_CADDE_SOKAK { get; set; }
        public string ALICI_BINA_ADI { get; set; }
        public string ALICI_BINA_NO { get; set; }
        public string ALICI_KAPI_NO { get; set; }
        public string ALICI_SEMT { get; set; }
        public string ALICI_ILCE { get; set; }
        public string ALICI_IL { get; set; }
        public string ALICI_ULKE { get; set; }
        public string ALICI_MAIL { get; set; }
        public string ALICI_TELEFON { get; set; }

        public string SEVK_ADRES { get; set; }
        public string SEVK_ADRES_POSTAKOD { get; set; }
        public string SEVK_ADRES_ILCE { get; set; }
        public string SEVK_ADRES_IL { get; set; }
        public string SEVK_ADRES_ULKE { get; set; }

        public string IRSALIYE_NUMARASI { get; set; }
        public string IRSALIYE_ETTN { get; set; }
        public string IRSALIYE_TIPI { get; set; }
        public string SENARYO_TURU { get; set; }
        public string IRSALIYE_TARIHI { get; set; }
        public string SEVK_TARIHI { get; set; }
        public string SEVK_SAATI { get; set; }

        /// <summary>
        /// These totals are nullable, so they would be left out when null; the payable total is a
        /// plain double and is always written.
        /// </summary>
        public double? IRSALIYE_MAL_HIZMET_TOPLAMI { get; set; }
        public double? IRSALIYE_TOPLAM_INDIRIM { get; set; }
        public double? IRSALIYE_KDV_TOPLAMI { get; set; }
        public double IRSALIYE_ODENECEK_TOPLAM { get; set; }

        public string IRSALIYE_PB { get; set; }
        public string IRSALIYE_PB_KURU { get; set; }

        public List<DespatchNote> IRSALIYE_ACIKLAMASI { get; set; }
        public List<DespatchLine> IRSALIYE_SATIRLARI { get; set; }
        public List<DespatchOrderInfo> IRSALIYE_SIPARIS_BILGILERI { get; set; }
        public List<DespatchInvoiceInfo> IRSALIYE_FATURA_BILGILERI { get; set; }

        public string IRSALIYE_REFERANSI { get; set; }
        public string PLAKA_NUMARASI { get; set; }
        public string TASIYICI_UNVAN_VKNTCKN { get; set; }
        public string TASIYICI_UNVAN { get; set; }
        public string TASIYICI_ILCE { get; set; }
        public string TASIYICI_IL { get; set; }
        public string TASIYICI_ULKE { get; set; }

        public List<DespatchDriver> IRSALIYE_SURUCU_BILGILERI { get; set; }
        public List<DespatchTrailer> IRSALIYE_DORSE_BILGILERI { get; set; }
    }

    public class DespatchNote
    {
        public string IRSALIYE_NOTU { get; set; }
    }

    /// <summary>
    /// One merged slip line per entry; the seller, barcode and supplier codes are never set, so
    /// they are left out.
    /// </summary>
    public class DespatchLine
    {
        public string URUN_ADI { get; set; }
        public double URUN_MIKTARI { get; set; }
        public string URUN_BIRIMI { get; set; }
        public double URUN_BIRIM_FIYATI { get; set; }
        public double URUN_KDV_ORANI { get; set; }
        public double KDV_TUTARI { get; set; }
        public double MAL_HIZMET_TUTARI { get; set; }
        public string URUN_FIYAT_PB { get; set; }
        public string URUN_KODU { get; set; }
        public string URUN_SATICI_KODU { get; set; }
        public string URUN_BARKOD { get; set; }
        public string URUN_TEDARIKCI_KODU { get; set; }
    }

    public class DespatchOrderInfo
    {
        public string SIPARIS_NO { get; set; }
        public string SIPARIS_TARIHI { get; set; }
    }

    public class DespatchInvoiceInfo
    {
        public string FATURA_NUMARASI { get; set; }
        public string FATURA_TARIHI { get; set; }
    }

    /// <summary>
    /// Gonder always sends exactly one driver entry.
    /// </summary>
    public class DespatchDriver
    {
        public string SURUCU_ADI { get; set; }
        public string SURUCU_SOYADI { get; set; }
        public string SURUCU_TCKN { get; set; }
    }

    public class DespatchTrailer
    {
        public string DORSE_PLAKA { get; set; }
    }
    public class PdfXmlRequestRoot
    {
        public PdfXmlRequestDespatch despatch { get; set; }
    }

    public class PdfXmlRequestDespatch
    {
        public string docNumber { get; set; }
    }
    /// <summary>
    /// Both casings of the result key are declared, so whichever casing the service uses ends up in
    /// one of these properties.
    /// </summary>
    public class SendDespatchResponseRoot
    {
        public SendDespatchResult Result { get; set; }
        public SendDespatchResult result { get; set; }
    }

    /// <summary>
    /// Gonder reads only the two success flags, ERRORMSG and RESP_DESPATCH from this class.
    /// </summary>
    public class SendDespatchResult
    {
        public string ERRORMSG { get; set; }
        public string STATUSMESSAGE { get; set; }
        public int STATUSCODE { get; set; }
        public string ERRORTYPE { get; set; }
        public bool IS_SUCCESS { get; set; }
        public bool ISSUCCESS { get; set; }
        public string EDOCXML { get; set; }
        public string EDOCPDF { get; set; }
        public RespDespatch RESP_DESPATCH { get; set; }
    }

    /// <summary>
    /// On success Gonder copies DESPATCH_NUMBER, RESPONSE_ID and RESPONSE_LNK into the result; on
    /// failure it uses ERR_DETAIL or MSG as the error text.
    /// </summary>
    public class RespDespatch
    {
        public string MSG { get; set; }
        public string DESPATCH_NUMBER { get; set; }
        public string RESPONSE_LNK { get; set; }
        public int RESP_CODE { get; set; }
        public bool IS_OK { get; set; }
        public string RESPONSE_ID { get; set; }
        public string ERR_DETAIL { get; set; }
    }

    public class Uyum
    {
    }
}
