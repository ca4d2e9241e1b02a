using System.Collections.Generic;

namespace Lib
{
    /// <summary>
    /// Outcome of one Ticari1 e-document send (TicariEirsaliye.Gonder).
    /// </summary>
    public class Ticari1EfKesSonuc
    {
        public bool DurumSonuc { get; set; }
        public string Durum { get; set; }
        public string SeriSira { get; set; }
        public string Uuid { get; set; }
        public string Link { get; set; }
    }

    /// <summary>
    /// Basket sent to the POS device (JSON names as the device API spells them; amounts in kuruş).
    /// </summary>
    public class Basket
    {
        public string basketID { get; set; }
        public int checkNumber { get; set; }
        public string title { get; set; }
        public string note { get; set; }
        public List<BekoItem> items { get; set; }
        public List<PaymentItem> paymentItems { get; set; }
    }

    /// <summary>
    /// Receipt the POS device reports after printing a basket.
    /// </summary>
    public class ReceiptInfo
    {
        public string basketID { get; set; }
        public int receiptNo { get; set; }
        public int zNo { get; set; }
        public int total { get; set; }
        public List<PaymentItemWebhookData> paymentItems { get; set; }
    }

    /// <summary>
    /// Roc mobile report: the Z summary (with its product sales) and the lists stored by EkleRoc.
    /// </summary>
    public class RocMobilRaporJsonModel
    {
        public frRocZ Z { get; set; }
        public List<frRocCariler> Cariler { get; set; }
        public List<frRocCariEkstre> CariEkstre { get; set; }
        public List<frRocUrunler> Urunler { get; set; }
        public List<frRocMinimalLog> MinimalLog { get; set; }
        public List<frRocDepo> Depolar { get; set; }
    }

    public class MaxijettResponse
    {
        public string orderNumber { get; set; }
    }
}

namespace Lib.Ticari_1E_Fatura.Modul
{
    // Ticari1 e-document JSON, in the field style of the e-İrsaliye request in TicariEirsaliye.cs.
    // Lines reuse DespatchLine; replies wrap their fields in "Result" like SendDespatchResponseRoot.

    /// <summary>
    /// e-İrsaliye request root: the same {"despatch":{...}} body TicariEirsaliye sends.
    /// </summary>
    public class RootEIrs : SendDespatchRoot
    {
    }

    /// <summary>
    /// e-Adisyon request root: {"adisyon":{...}}.
    /// </summary>
    public class ticari1Adisyon
    {
        public Ticari1AdisyonModel adisyon { get; set; }
    }

    public class Ticari1AdisyonModel
    {
        public string GONDERICI_VKN_TCKN { get; set; }
        public string REFERANS_BELGE_ID { get; set; }
        public string YAZILIM_ADI { get; set; }
        public string ADISYON_TARIHI { get; set; }
        public string MASA_ADI { get; set; }
        public string GARSON_ADI { get; set; }
        public double ADISYON_MAL_HIZMET_TOPLAMI { get; set; }
        public double ADISYON_KDV_TOPLAMI { get; set; }
        public double ADISYON_ODENECEK_TOPLAM { get; set; }
        public string ADISYON_PB { get; set; }
        public List<DespatchLine> ADISYON_SATIRLARI { get; set; }
    }

    /// <summary>
    /// Remaining-credit request root: {"customer":{...}}.
    /// </summary>
    public class RootCustomer
    {
        public Ticari1Customer customer { get; set; }
    }

    public class Ticari1Customer
    {
        public string VKN_TCKN { get; set; }
        public string BELGE_TURU { get; set; }
    }

    /// <summary>
    /// e-Fatura / e-Arşiv request root: {"invoice":{...}}.
    /// </summary>
    public class Ticari1EFaturaGonderModel
    {
        public Ticari1FaturaModel invoice { get; set; }
    }

    public class Ticari1FaturaModel
    {
        public string GONDERICI_VKN_TCKN { get; set; }
        public string REFERANS_BELGE_ID { get; set; }
        public string YAZILIM_ADI { get; set; }
        public string FATURA_TIPI { get; set; }
        public string SENARYO_TURU { get; set; }
        public string FATURA_TARIHI { get; set; }
        public string ALICI_VKN_TCKN { get; set; }
        public string ALICI_UNVANI { get; set; }
        public string ALICI_AD { get; set; }
        public string ALICI_SOYAD { get; set; }
        public string ALICI_VERGI_DAIRESI { get; set; }
        public string ALICI_CADDE_SOKAK { get; set; }
        public string ALICI_ILCE { get; set; }
        public string ALICI_IL { get; set; }
        public string ALICI_ULKE { get; set; }
        public string ALICI_MAIL { get; set; }
        public double FATURA_MAL_HIZMET_TOPLAMI { get; set; }
        public double FATURA_KDV_TOPLAMI { get; set; }
        public double FATURA_ODENECEK_TOPLAM { get; set; }
        public string FATURA_PB { get; set; }
        public List<DespatchLine> FATURA_SATIRLARI { get; set; }
    }

    /// <summary>
    /// Fields every Ticari1 reply carries.
    /// </summary>
    public class Ticari1Sonuc
    {
        public string ERRORMSG { get; set; }
        public int STATUSCODE { get; set; }
        public bool IS_SUCCESS { get; set; }
    }

    /// <summary>
    /// Reply to a sent e-Adisyon or e-Fatura: the number, ETTN and view link given to the document.
    /// </summary>
    public class Ticari1BelgeSonuc : Ticari1Sonuc
    {
        public string BELGE_NUMARASI { get; set; }
        public string ETTN { get; set; }
        public string LINK { get; set; }
    }

    public class Ticari1PdfSonuc : Ticari1Sonuc
    {
        /// <summary>Base64 PDF.</summary>
        public string EDOCPDF { get; set; }
    }

    public class Ticari1KalanKontor : Ticari1Sonuc
    {
        public int TOPLAM_KONTOR { get; set; }
        public int KALAN_KONTOR { get; set; }
    }

    public class RootTicari1EAdisyonSonuc
    {
        public Ticari1BelgeSonuc Result { get; set; }
    }

    public class RootTicari1EAdisyonPdfSonuc
    {
        public Ticari1PdfSonuc Result { get; set; }
    }

    public class RootTicariKalanKontor
    {
        public Ticari1KalanKontor Result { get; set; }
    }

    public class Ticari1FaturaCevap
    {
        public Ticari1BelgeSonuc Result { get; set; }
    }
}
