using System;
using System.Collections.Generic;

namespace Lib
{
    // Row and model classes, shaped from their callers (Ekle, EkleRoc, EU, Liste, Bilgi, Log, QR,
    // ApiToken, Apim and the waiter web app). A property with no column behind it is marked "not a column".

    public class MenuGuncelleModelV2
    {
        public int FirmaId { get; set; }
        public List<frMenuKategori> ListeKategori { get; set; }
    }

    public class MobilKasa
    {
        public int Sira { get; set; }
        public string Saat { get; set; }
        public string TutarString { get; set; }
        public string GGTip { get; set; }
        public string ParaTipi { get; set; }
        public string Kaynak { get; set; }
        public string Hedef { get; set; }
        public string icon { get; set; }
        public string renk { get; set; }
        public string Aciklama { get; set; }
        public DateTime Tarih { get; set; }
        public decimal Tutar { get; set; }
    }

    /// <summary>
    /// Body of Apim.RaporGonder: the mobile report rows of one firm for one period.
    /// </summary>
    public class MobilRaporJsonModel
    {
        public frZMobil Z { get; set; }
        public List<frZGarsonMobil> Garsonlar { get; set; }
        public List<frZGelirlerMobil> Gelirler { get; set; }
        public List<frZKategoriCirolarMobil> KategoriCirolar { get; set; }
        public List<frZUrunSatisDetaylarMobil> UrunSatisDetaylar { get; set; }
        public List<frZIptalIkramMobil> IptalIkram { get; set; }
        public List<frZSilinenFisMobil> SilinenFisler { get; set; }
        public List<frZMasrafDetaylarMobil> MasrafDetaylar { get; set; }
        public List<frZAcikHesapSatislarMobil> AcikHesapSatislar { get; set; }
        public List<frZCariGelirlerMobil> CariGelirler { get; set; }
        public List<frZCariGiderlerMobil> CariGiderler { get; set; }
    }

    public class MobilVarlik
    {
        public string Ad { get; set; }
        public int Sira { get; set; }
        public string BakiyeStr { get; set; }
        public string icon { get; set; }
        public string Yuzde { get; set; }
        public string YuzdeStr { get; set; }
        public decimal Bakiye { get; set; }
    }

    /// <summary>
    /// frOdeme row (o.*) with the branch, account and payment-type names and the receipt's line count.
    /// </summary>
    public class Odemeler
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int SubeId { get; set; }
        public decimal Tutar { get; set; }
        public int OdemeTipiId { get; set; }
        public int CariId { get; set; }
        public DateTime Tarih { get; set; }
        public string SubeAdi { get; set; }
        public string CariAdi { get; set; }
        public string OdemeTipi { get; set; }
        public int FisSatirSayisi { get; set; }
    }

    public class PaketGonderimExcel
    {
        public int FisNo { get; set; }
        public string Bolge { get; set; }
        public string Gsm1 { get; set; }
        public string Gsm2 { get; set; }
        public string Musteri { get; set; }
        public string Adres { get; set; }
        public string Urun { get; set; }
        public string Tipi { get; set; }
        public DateTime GonderimTarihi { get; set; }
        public string SiparisNot { get; set; }
        public string OdemeSekli { get; set; }
        public decimal Odenen { get; set; }
        public decimal Tutar { get; set; }
        public string Tarih { get; set; }
    }

    public class PaketGonderimExcelUrunSatir
    {
        public decimal Miktar { get; set; }
        public string UrunAdi { get; set; }
    }

    public class PaketGonderimRaporModel
    {
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public List<PaketGonderimRaporSatir> GelAlSatirlar { get; set; }
        public List<PaketGonderimRaporSatir> PaketSatirlar { get; set; }
        public List<PaketGonderimRaporSatir> Toplamlar { get; set; }
    }

    public class PaketGonderimRaporSatir
    {
        public string UrunAdi { get; set; }
        public decimal Miktar { get; set; }
        public string MiktarStr { get; set; }
    }

    /// <summary>
    /// One section of the Beko cash register; taxPercent is scaled by 100 (1000 = 10%).
    /// </summary>
    public class SectionKisimlar
    {
        public int sectionNo { get; set; }
        public int taxPercent { get; set; }
    }

    public class StokModel
    {
        public decimal EskiMiktar { get; set; }
    }

    public class VatanSmsAyar
    {
    }

    public class ZModel
    {
    }

    public class frLic
    {
        public int Id { get; set; }
        public string GelenLic { get; set; }
        public string VerilenLic { get; set; }
        public string Aciklama { get; set; }
        public string Telefon { get; set; }
        public string ProgramAdi { get; set; }
        public DateTime SKT { get; set; }
        public string HddNo { get; set; }
        public string CpuNo { get; set; }
        public string AnakartNo { get; set; }
        public string CDiskNo { get; set; }
        public bool Aktif { get; set; }
        public bool NoNet { get; set; }
        public string Md5 { get; set; }
    }

    public class frLisans
    {
        public int Id { get; set; }
        public int KullaniciId { get; set; }
        public DateTime Tarih { get; set; }
        public string GelenLic { get; set; }
        public string VerilenLic { get; set; }
        public DateTime SKT { get; set; }
        public string Aciklama { get; set; }
        public string Hdd { get; set; }
        public string Cpu { get; set; }
        public string Bayi { get; set; }
        public string Telefon { get; set; }
        public bool Odendi { get; set; }
        public bool AnaLisans { get; set; }
        public string Program { get; set; }
        public decimal USD { get; set; }
        public string BSFirmaId { get; set; }
        public string Durum { get; set; }
        // not columns: set by Liste
        public int SiraNo { get; set; }
        public string strTarih { get; set; }
        public string strSkt { get; set; }
    }

    public class frLisansDonanim
    {
        public int Id { get; set; }
        public int LisansId { get; set; }
    }

    public class frLisansKullanici
    {
        public int Id { get; set; }
        public string Kullanici { get; set; }
        public string Parola { get; set; }
    }

    public class frListCariMobil
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string CariAdi { get; set; }
        public int CariId { get; set; }
        public decimal Bakiye { get; set; }
        public decimal BorcBakiye { get; set; }
        public decimal AlacakBakiye { get; set; }
        public int SubeId { get; set; }
        public string Tip { get; set; }
        public int TipId { get; set; } // not a column: frCari.Tip code
    }

    public class frListKasaMobil
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime Tarih { get; set; }
        public string Kaynak { get; set; }
        public string Hedef { get; set; }
        public decimal Tutar { get; set; }
        public string GGTip { get; set; }
        public string Aciklama { get; set; }
        public string ParaTipi { get; set; }
        public string TutarString { get; set; }
        public int Sira { get; set; }
        public string Saat { get; set; }
        public string icon { get; set; }
        public string renk { get; set; }
    }

    public class frListVarliklar
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public int Sira { get; set; }
        public string icon { get; set; }
        public string Ad { get; set; }
        public string BakiyeStr { get; set; }
        public string Yuzde { get; set; }
        public string YuzdeStr { get; set; }
        public decimal Bakiye { get; set; }
    }

    public class frLog
    {
        public int Id { get; set; }
        public string Detay { get; set; }
        public string Form { get; set; }
        public DateTime Tarih { get; set; }
        public int Kullanici { get; set; }
        public string Islem { get; set; }
        public string Exc { get; set; }
        public string FirmaAdi { get; set; }
        public string LocalIp { get; set; }
        public int SubeId { get; set; }
        public string SubeAdi { get; set; }
        public int FirmaId { get; set; }
        public bool Gon { get; set; }
    }

    public class frMasa
    {
        public int Id { get; set; }
        public string Masa { get; set; }
        public int SalonId { get; set; }
        public int SubeId { get; set; }
        public bool Aktif { get; set; }
        public int DurumId { get; set; }
        public int Genislik { get; set; }
        public string GeciciAd { get; set; }
        // not columns: the hall (Bilgi.Masa) and the open bill (VT.Masalar)
        public frSalon Salon { get; set; }
        public int FisNo { get; set; }
        public decimal FisTutar { get; set; }
    }

    public class frMenu
    {
    }

    /// <summary>
    /// Also carries grouped counts: Liste.MenuGirisGunluk puts the day's count in Id,
    /// Liste.MenuGirisYogunluk the hour in Id and the count in FirmaId.
    /// </summary>
    public class frMenuGirisLog
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime Tarih { get; set; }
    }

    public class frMenuKategori
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int FirmaId { get; set; }
        public int Sira { get; set; }
        public string Icon { get; set; }
        public string AdTr { get; set; }
        public string AdEn { get; set; }
        public string AdRu { get; set; }
        public string AdAr { get; set; }
        public string AdAz { get; set; }
        public string AdDe { get; set; }
        public bool Goster { get; set; }
        public int EpId { get; set; }
        public bool Gpt { get; set; }
        public int UstId { get; set; }
        public int UstIdEp { get; set; }
        public string Resim { get; set; }
        public List<frMenuUrun> Urunler { get; set; } // not a column
    }

    public class frMenuOpsiyon
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int FirmaId { get; set; }
        public int UrunId { get; set; }
        public int Sira { get; set; }
        public string AdTr { get; set; }
        public string AdEn { get; set; }
        public string AdRu { get; set; }
        public string AdAr { get; set; }
        public string AdAz { get; set; }
        public string AdDe { get; set; }
        public decimal Fiyat { get; set; }
        public int EpId { get; set; }
        public bool Gpt { get; set; }
        public string AciklamaTr { get; set; }
        public string AciklamaEn { get; set; }
        public string AciklamaRu { get; set; }
        public string AciklamaAr { get; set; }
        public string AciklamaAz { get; set; }
        public string AciklamaDe { get; set; }
    }

    public class frMenuPuan
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public int Puan { get; set; }
        public string Yorum { get; set; }
        public DateTime Tarih { get; set; }
        public string FirmaAd { get; set; } // not a column: joined firm name
    }

    public class frMenuUrun
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int FirmaId { get; set; }
        public bool Goster { get; set; }
        public int Sira { get; set; }
        public int EpId { get; set; }
        public string AdTr { get; set; }
        public string AdEn { get; set; }
        public string AdRu { get; set; }
        public string AdAr { get; set; }
        public string AdAz { get; set; }
        public string AdDe { get; set; }
        public string AciklamaTr { get; set; }
        public string AciklamaEn { get; set; }
        public string AciklamaRu { get; set; }
        public string AciklamaAr { get; set; }
        public string AciklamaAz { get; set; }
        public string AciklamaDe { get; set; }
        public int Sure { get; set; }
        public bool Aci { get; set; }
        public string Resim { get; set; }
        public decimal Fiyat { get; set; }
        public decimal IndirimsizFiyat { get; set; }
        public int KategoriId { get; set; }
        public List<frMenuOpsiyon> Opsiyonlar { get; set; } // not a column
    }

    public class frMobilLog
    {
        public int Id { get; set; }
        public string Exc { get; set; }
        public string FirmaAdi { get; set; }
        public string Form { get; set; }
        public string Islem { get; set; }
        public string Detay { get; set; }
        public int SubeId { get; set; }
        public int FirmaId { get; set; }
        public string SubeAdi { get; set; }
        public DateTime Tarih { get; set; }
    }

    public class frOdeme
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int SubeId { get; set; }
        public decimal Tutar { get; set; }
        public int OdemeTipiId { get; set; }
        public int CariId { get; set; }
        public DateTime Tarih { get; set; }
    }

    public class frOpsiyon
    {
        public int Id { get; set; }
        public int UrunId { get; set; }
        public string OpsiyonAdi { get; set; }
        public decimal Fiyat { get; set; }
        public int SiraNo { get; set; }
    }

    public class frPaketFis
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int SubeId { get; set; }
        public int CariId { get; set; }
        public int PaketciId { get; set; }
        public bool GelAl { get; set; }
        public DateTime GonderimTarihi { get; set; }
        public string SiparisNot { get; set; }
        public int OdemeTipiId { get; set; }
        public int GonderimSaatId { get; set; }
        public frGonderimSaat GonderimSaat { get; set; } // not a column: set by Bilgi.PaketFis
    }

    public class frPavo
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
    }

    public class frQRSiparis
    {
        public int Id { get; set; }
        public int MasaId { get; set; }
        public int UrunId { get; set; }
        public string Aciklama { get; set; }
        public int Miktar { get; set; }
        public bool Onaylandi { get; set; }
        public bool Vazgecildi { get; set; }
        public DateTime Tarih { get; set; }
        public DateTime OnayTarih { get; set; }
        // not columns: joined product and unit names
        public string UrunAdi { get; set; }
        public string Birim { get; set; }
    }

    public class frQuavorioPosDil
    {
        public int Id { get; set; }
        public string tr { get; set; }
        public string az { get; set; }
        public string en { get; set; }
        public string ru { get; set; }
        public string ar { get; set; }
        public string snc { get; set; } // not a column: text in the chosen language
    }

    public class frRocCariEkstre
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string IslemTipi { get; set; }
        public string Tipi { get; set; }
        public string FisNo { get; set; }
        public DateTime Tarih { get; set; }
        public string Kullanici { get; set; }
        public decimal Miktar { get; set; }
        public string UrunAdi { get; set; }
        public decimal Fiyat { get; set; }
        public decimal Toplam { get; set; }
        public decimal Tutar { get; set; }
        public decimal Iskonto { get; set; }
        public decimal Borc { get; set; }
        public decimal Alacak { get; set; }
        public decimal Bakiye { get; set; }
        public int BonusMusteriFaiz { get; set; }
        public string strBonusMusteriFaiz { get; set; }
        public int CariId { get; set; }
    }

    public class frRocCariler
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string Ad { get; set; }
        public string Telefon { get; set; }
        public string Kod { get; set; }
        public decimal Bakiye { get; set; }
        public string Tipi { get; set; }
        public int CariId { get; set; }
    }

    public class frRocDepo
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string DepoAdi { get; set; }
        public int DepoId { get; set; }
    }

    public class frRocMinimalLog
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        public decimal Minimal { get; set; }
        public decimal Stok { get; set; }
    }

    public class frRocUrunSatislari
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public string UrunAdi { get; set; }
        public string Barkod { get; set; }
        public decimal Miktar { get; set; }
        public decimal Tutar { get; set; }
        public decimal Kar { get; set; }
        public decimal KarYuzde { get; set; }
    }

    public class frRocUrunler
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        public decimal AlisFiyat { get; set; }
        public decimal SatisFiyat { get; set; }
        public string Barkod { get; set; }
        public string Kod { get; set; }
        public int Kdv { get; set; }
        public decimal PerakendeFiyat { get; set; }
        public decimal ToptanFiyat { get; set; }
        public decimal Stok { get; set; }
        public string Kategori { get; set; }
        public int DepoId { get; set; }
        public int UrunId { get; set; }
    }

    public class frSalon
    {
        public int Id { get; set; }
        public string Salon { get; set; }
        public int Tip { get; set; }
        public int SubeId { get; set; }
    }

    public class frSmsLog
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public int CariId { get; set; }
        public string Telefon { get; set; }
        public string Mesaj { get; set; }
        public bool Iletildi { get; set; }
        public int KullaniciId { get; set; }
        public string SmsKimlik { get; set; }
        public string Tipi { get; set; }
    }

    public class frSubeFiyat
    {
        public int Id { get; set; }
        public int UrunId { get; set; }
        public decimal TezgahFiyat { get; set; }
        public decimal MasaFiyat { get; set; }
        public decimal PaketFiyat { get; set; }
        public int SubeId { get; set; }
        // not columns: joined names (Liste.SubeFiyat)
        public string SubeAdi { get; set; }
        public string UrunAdi { get; set; }
        public string UrunKodu { get; set; }
        public string Kategori { get; set; }
        public string AltKategori { get; set; }
    }

    public class frSubeKodsuzList
    {
        public int Id { get; set; }
        public int UrunId { get; set; }
        public string Tip { get; set; }
        public string TipDetay { get; set; }
        public string Kod { get; set; }
        public string Ad { get; set; }
        public int SubeId { get; set; }
    }

    public class frTabletMutfak
    {
        public int Id { get; set; }
        public int FisId { get; set; }
        public int FisNo { get; set; }
        public int UrunId { get; set; }
        public decimal Miktar { get; set; }
        public bool Iptal { get; set; }
        public bool Onaylandi { get; set; }
    }

    public class frTepsi
    {
        public int Id { get; set; }
    }

    public class frTriaKasa
    {
        public int Id { get; set; }
        public string CDS { get; set; }
        public string InposSeriNo { get; set; }
        public string HuginSeriNo { get; set; }
        public string AcilisUyarisi { get; set; }
        public bool Aktif { get; set; }
        public string LocalIp { get; set; }
        public string HuginIp { get; set; }
        public DateTime SKT { get; set; }
    }

    public class frTyz
    {
        public int Id { get; set; }
        public string MrkAd { get; set; }
        public string MrkKod { get; set; }
        public string MrkTip { get; set; }
        public string AlsAd { get; set; }
        public string AlsKod { get; set; }
        public string HtyAd { get; set; }
        public string HtyKod { get; set; }
        public string BstAd { get; set; }
        public string BstKod { get; set; }
        public string GzeAd { get; set; }
        public string GzeKod { get; set; }
        public string AtaAd { get; set; }
        public string AtaKod { get; set; }
        public string AdlAd { get; set; }
        public string AdlKod { get; set; }
        public string KsyAd { get; set; }
        public string KsyKod { get; set; }
        public string BarAd { get; set; }
        public string BarKod { get; set; }
    }

    public class frUrun
    {
        public int Id { get; set; }
        public string UrunAdi { get; set; }
        public string UrunKodu { get; set; }
        public decimal TezgahFiyat { get; set; }
        public decimal MasaFiyat { get; set; }
        public decimal PaketFiyat { get; set; }
        public bool Aktif { get; set; }
        public bool Pos { get; set; }
        public int KategoriId { get; set; }
        public int AltKategoriId { get; set; }
        public int BirimId { get; set; }
        public int KdvId { get; set; }
        public int Tipi { get; set; }
        public int Kisim { get; set; }
        public int SatisDepoId { get; set; }
        public bool AramadaGizle { get; set; }
        public bool QRGorunmesin { get; set; }
        public string Kategori { get; set; } // not a column: joined category name
    }

    public class frYazici
    {
        public int Id { get; set; }
    }

    public class frYeniIskonto
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int KullaniciId { get; set; }
        public DateTime Tarih { get; set; }
        public decimal Tutar { get; set; }
        public int Oran { get; set; }
        public int SubeId { get; set; }
    }

    public class frZAcikHesapSatislarMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string CariAdi { get; set; }
        public decimal Tutar { get; set; }
        public DateTime Tarih { get; set; }
        public string UrunAdi { get; set; }
    }

    public class frZCariGelirlerMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public DateTime Tarih { get; set; }
        public string CariAdi { get; set; }
        public decimal Tutar { get; set; }
        public string Aciklama { get; set; }
        public string Tip { get; set; }
    }

    public class frZCariGiderlerMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public DateTime Tarih { get; set; }
        public string CariAdi { get; set; }
        public decimal Tutar { get; set; }
        public string Aciklama { get; set; }
    }

    public class frZGarsonFaiz
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string Garson { get; set; }
        public decimal Toplam { get; set; }
    }

    public class frZGarsonMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string Garson { get; set; }
        public int Sayi { get; set; }
        public decimal Tutar { get; set; }
        public decimal Oran { get; set; }
    }

    public class frZGelirlerMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string Tip { get; set; }
        public decimal Oran { get; set; }
        public decimal Tutar { get; set; }
        public int SiraNo { get; set; }
    }

    public class frZIptalIkramMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string Tip { get; set; }
        public string UrunAdi { get; set; }
        public DateTime Tarih { get; set; }
        public string Aciklama { get; set; }
        public decimal Tutar { get; set; }
        public string SalonMasa { get; set; }
        public string KasiyerAdi { get; set; }
        public string GarsonAdi { get; set; }
    }

    public class frZKategoriCirolarMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string Kategori { get; set; }
        public decimal Tutar { get; set; }
        public decimal Oran { get; set; }
    }

    public class frZKuverMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public DateTime Tarih { get; set; }
        public int FisNo { get; set; }
        public int Kuver { get; set; }
        public string Garson { get; set; }
        public string SalonMasa { get; set; }
        public string Aciklama { get; set; }
    }

    public class frZMasalarSatis
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int Sayi { get; set; }
        public string Masa { get; set; }
        public decimal Toplam { get; set; }
    }

    public class frZMasrafDetaylarMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string Tip { get; set; }
        public string Aciklama { get; set; }
        public decimal Tutar { get; set; }
        public string MasrafTipi { get; set; }
        public DateTime Tarih { get; set; }
    }

    public class frZMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public decimal Tezgah { get; set; }
        public decimal Masa { get; set; }
        public decimal Paket { get; set; }
        public decimal Iskonto { get; set; }
        public decimal Toplam { get; set; }
        public int FisSayisi { get; set; }
        public decimal CiroFis { get; set; }
        public int IkramSayisi { get; set; }
        public int IptalSayisi { get; set; }
        public decimal IptalTutari { get; set; }
        public int AcikFisSayisi { get; set; }
        public decimal AcikFisTutari { get; set; }
        public decimal Masraf { get; set; }
        public decimal AcikHesap { get; set; }
        public decimal CariNakitGelir { get; set; }
        public decimal CariBankaGelir { get; set; }
        public decimal CariGider { get; set; }
        public decimal NakitGelir { get; set; }
        public decimal NakitGider { get; set; }
        public decimal NakitKalan { get; set; }
        public decimal IkramToplam { get; set; }
    }

    public class frZPaketciRaporuMobil
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int Sayi { get; set; }
        public decimal Tutar { get; set; }
        public decimal Nakit { get; set; }
        public decimal Kart { get; set; }
        public string Paketci { get; set; }
    }

    public class frZSilinenFisMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public int FisId { get; set; }
        public int FisNo { get; set; }
        public decimal Fiyat { get; set; }
        public string UrunAdi { get; set; }
        public decimal Miktar { get; set; }
        public string Birim { get; set; }
        public string SalonMasa { get; set; }
        public DateTime SiparisTarihi { get; set; }
        public DateTime SilinmeTarihi { get; set; }
        public string GarsonAdi { get; set; }
        public string SilenKasiyer { get; set; }
        public string Aciklama { get; set; }
        public bool Ikram { get; set; }
        public bool Iptal { get; set; }
        public bool Yazdirildi { get; set; }
        public string CariAdi { get; set; }
        public string Tipi { get; set; }
        public string PcAdi { get; set; }
        public string LocalIp { get; set; }
        public string PcKullanici { get; set; }
    }

    public class frZStokHareket
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public string Tip { get; set; }
        public string UrunAdi { get; set; }
        public decimal Miktar { get; set; }
    }

    public class frZUrunSatisDetaylarMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        public decimal Miktar { get; set; }
        public decimal Tutar { get; set; }
        public string Birim { get; set; }
    }

    public class frZUrunler
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        public decimal Fiyat { get; set; }
        public string Kategori { get; set; }
        public decimal Stok { get; set; }
        public int UrunId { get; set; } // not a column: frUrun.Id (Liste.UrunlerMobil)
    }

    /// <summary>
    /// A waiting delivery order from the QR-menu order hub (QR.PaketBekleyen); Id is the hub's
    /// paketId that QR.PaketOnaylandi acknowledges.
    /// </summary>
    public class mnPaket
    {
        public int Id { get; set; }
    }

    public class wbReferanslar
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
    }
}
