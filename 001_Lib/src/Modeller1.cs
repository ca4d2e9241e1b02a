using System;
using System.Collections.Generic;

namespace Lib
{
    /// <summary>
    /// Reply wrapper of the vendor web services and of the waiter web app's JSON actions.
    /// </summary>
    public class ApiResult
    {
        public string Response { get; set; }
        public string Message { get; set; }
        public bool Status { get; set; }
        public int SunucuVersiyon { get; set; }
    }

    /// <summary>
    /// Beko X30TR basket line (JSON names as the device API spells them).
    /// </summary>
    public class BekoItem
    {
        public string name { get; set; }
        public int price { get; set; }
        public int sectionNo { get; set; }
        public int taxPercent { get; set; }
        public int quantity { get; set; }
    }

    /// <summary>
    /// Beko X30TR basket discount or surcharge.
    /// </summary>
    public class BekoAdjust
    {
        public string description { get; set; }
        public int discountOrSurcharge { get; set; }
        public int type { get; set; }
        public int value { get; set; }
    }

    public class FaturaDetayDuzen
    {
        public List<frFaturaDetay> FaturaDetayList { get; set; }
    }

    /// <summary>
    /// frFatura row (f.*) with the account name and the totals Liste.Fatura works out.
    /// </summary>
    public class FaturaListeModel
    {
        public int Id { get; set; }
        public int SubeId { get; set; }
        public int CariId { get; set; }
        public DateTime Tarih { get; set; }
        public int EvrakTipi { get; set; }
        public int Tip { get; set; }
        public bool Elektronik { get; set; }
        public string SiraNo { get; set; }
        public string FatNo { get; set; }
        public decimal Tutar { get; set; }
        public bool KdvDahil { get; set; }
        public DateTime VadeTarihi { get; set; }
        public decimal ToplamTutar { get; set; }
        public string CariAdi { get; set; }
        public decimal Kdv { get; set; }
        public decimal KdvliTutar { get; set; }
        public int GunSayisi { get; set; }
        public string GirisCikisTipi { get; set; }
        public string EvrakTipiAciklama { get; set; }
    }

    /// <summary>
    /// One day's till movements and the day's cash balance.
    /// </summary>
    public class KasaDetay
    {
        public List<KasaHareket> KasaHareketleri { get; set; }
        public decimal gunBakiye { get; set; }
    }

    /// <summary>
    /// GelirGider is "Gelir", "Gider" or "Virman"; Tip is e.g. "Nakit", "Banka", "Banka Masraf", "Çek".
    /// </summary>
    public class KasaHareket
    {
        public DateTime Tarih { get; set; }
        public string Aciklama { get; set; }
        public string GelirGider { get; set; }
        public string Tip { get; set; }
        public decimal Tutar { get; set; }
        public string Cari { get; set; }
        public string Hedef { get; set; }
    }

    /// <summary>
    /// frKullaniciLog row with the branch and user names.
    /// </summary>
    public class KullaniciHareketleri
    {
        public int Id { get; set; }
        public int KullaniciId { get; set; }
        public string Tablo { get; set; }
        public string Islem { get; set; }
        public DateTime Tarih { get; set; }
        public string LocalIp { get; set; }
        public int TabloId { get; set; }
        public string PcAdi { get; set; }
        public string PcKullanici { get; set; }
        public int SubeId { get; set; }
        public string Sube { get; set; }
        public string Kullanici { get; set; }
    }

    public class frAcilisBakiye
    {
        public int Id { get; set; }
        public int SubeId { get; set; }
        public int CariId { get; set; }
        public decimal AcilisBorc { get; set; }
        public decimal AcilisAlacak { get; set; }
    }

    public class frAltKategori
    {
        public int Id { get; set; }
        public int KategoriId { get; set; }
        public string AltKategori { get; set; }
    }

    public class frAndroidCallerLog
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int FirmaId { get; set; }
        public string Telefon { get; set; }
        public DateTime Tarih { get; set; }
        public bool Alindi { get; set; }
    }

    public class frApiFirma
    {
        public int Id { get; set; }
        public string FirmaAdi { get; set; }
        public string SunucuAdresi { get; set; }
        public string SqlParola { get; set; }
        public string SqlData { get; set; }
        public string FirmaLogo { get; set; }
        public bool Aktif { get; set; }
        public string Gsm { get; set; }
        public string Email { get; set; }
        public string Parola { get; set; }
        public string ApiYol { get; set; }
        public bool GosterStok { get; set; }
        public string AcilisSaati { get; set; }
        public int SubeId { get; set; }
        public DateTime SonGuncelleme { get; set; }
        public bool VeriAl { get; set; }
        public int GecmisGunSayisi { get; set; }
        public DateTime LicBitis { get; set; }
        public bool OtoGuncelle { get; set; }
        public string Bayi { get; set; }
        public string Program { get; set; }
        public string SatisUyari { get; set; }
        // not columns
        public int SunucuVersiyonTemp { get; set; }
        public string strSonGuncelleme { get; set; }
        public string strSonGuncellemeFark { get; set; }
        public string strLicBitis { get; set; }
        public string strLicBitisFark { get; set; }
    }

    public class frApiFirmaListItem
    {
        public int Id { get; set; }
        public string FirmaAdi { get; set; }
        public string FirmaLogo { get; set; }
        public bool IsCurrent { get; set; }
    }

    public class frApiPushBildirim
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string ExpoId { get; set; }
    }

    public class frAracSatis
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public DateTime Tarih { get; set; }
        public int UrunId { get; set; }
        public int Miktar { get; set; }
        public decimal Fiyat { get; set; }
    }

    public class frAzposDil
    {
        public int Id { get; set; }
        public string az { get; set; }
        public string tr { get; set; }
        public string ru { get; set; }
        public string en { get; set; }
        public string ar { get; set; }
    }

    public class frBarkodBas
    {
        public int Id { get; set; }
        public string UrunAdi { get; set; }
        public string Fiyat { get; set; }
        public string Barkod { get; set; }
    }

    public class frBelrivexDil
    {
        public int Id { get; set; }
        public string az { get; set; }
        public string tr { get; set; }
        public string en { get; set; }
        public string ru { get; set; }
        public string ar { get; set; }
        // not a column: the text in the chosen language
        public string snc { get; set; }
    }

    public class frBktsGelenBildirim
    {
        public int Id { get; set; }
        public string BaslikId { get; set; }
        public string IslemiYapanGln { get; set; }
        public string AliciGln { get; set; }
        public string DokumanNo { get; set; }
        public DateTime Tarih { get; set; }
        public string BaslikDurumu { get; set; }
        public string IslemTuru { get; set; }
        public int UrunSayisi { get; set; }
        public string GonderenFirma { get; set; }
        public List<frBktsGelenBildirimDetay> Detaylar { get; set; }
    }

    public class frBktsGelenBildirimDetay
    {
        public int Id { get; set; }
        public int GelenBildirimId { get; set; }
        public string DetayId { get; set; }
        public string UrunKarekod { get; set; }
        public string UrunGtin { get; set; }
        public string PartiNo { get; set; }
        public string SeriNo { get; set; }
        public DateTime UretimTarihi { get; set; }
        public DateTime SKT { get; set; }
        public string SonIslemTuru { get; set; }
        public string PaletNo { get; set; }
        public string KoliNo { get; set; }
        public string Durum { get; set; }
        public int UrunId { get; set; }
    }

    /// <summary>
    /// Account row: customers, suppliers, branches (MasterSube), tills/banks and payment types.
    /// Every property is also a parameter of sp_EkleCari (Ekle.Cari).
    /// </summary>
    public class frCari
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int Tip { get; set; }
        public int SiraNo { get; set; }
        public string Ad { get; set; }
        public string Unvan { get; set; }
        public string VD { get; set; }
        public string VN { get; set; }
        public string Adres { get; set; }
        public string FaturaAdresi { get; set; }
        public string Il { get; set; }
        public string Ilce { get; set; }
        public string Mail1 { get; set; }
        public string Mail2 { get; set; }
        public string Mail3 { get; set; }
        public string Gsm1 { get; set; }
        public string Gsm2 { get; set; }
        public string Gsm3 { get; set; }
        public string Tel1 { get; set; }
        public string Tel2 { get; set; }
        public string Tel3 { get; set; }
        public bool MasterSube { get; set; }
        public decimal Bakiye { get; set; }
        public string BakiyeString { get; set; }
    }

    public class frCariEkstre
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public string Aciklama { get; set; }
        public decimal Borc { get; set; }
        public decimal Alacak { get; set; }
        public decimal Bakiye { get; set; }
        public string SeriNo { get; set; }
        public string SiraNo { get; set; }
        public int CariId { get; set; }
        public int SubeId { get; set; }
    }

    public class frCariFaturaliEkstre
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public string Aciklama { get; set; }
        public decimal SatisTutari { get; set; }
        public decimal AlisTutari { get; set; }
        public decimal Tahsilat { get; set; }
        public decimal Odeme { get; set; }
        public decimal Bakiye { get; set; }
        public int CariId { get; set; }
        public int SubeId { get; set; }
    }

    public class frCekOdeme
    {
        public int Id { get; set; }
        public int CekId { get; set; }
    }

    public class frDalvoLinDil
    {
        public int Id { get; set; }
        public string tr { get; set; }
        public string az { get; set; }
        public string ru { get; set; }
        public string en { get; set; }
        public string ar { get; set; }
    }

    public class frDepo
    {
        public int Id { get; set; }
    }

    public class frDepoTransfer
    {
        public int Id { get; set; }
        public int KaynakId { get; set; }
        public int HedefId { get; set; }
        public int UrunId { get; set; }
        public decimal Miktar { get; set; }
        public decimal Maliyet { get; set; }
        public bool Donusum { get; set; }
        public int OrjUrunId { get; set; }
        public DateTime Tarih { get; set; }
    }

    public class frDil
    {
        public int Id { get; set; }
        public string CultureCode { get; set; }
    }

    public class frEnderPosDil
    {
        public int Id { get; set; }
        public string az { get; set; }
        public string tr { get; set; }
        public string ru { get; set; }
        public string en { get; set; }
        public string ar { get; set; }
    }

    public class frEpDil
    {
        public int Id { get; set; }
        public string tr { get; set; }
        public string en { get; set; }
        public string de { get; set; }
        public string fr { get; set; }
        public string it { get; set; }
        public string nl { get; set; }
        public string ru { get; set; }
        public string pl { get; set; }
        public string az { get; set; }
        public string ar { get; set; }
        public string es { get; set; }
    }

    public class frFatura
    {
        public int Id { get; set; }
        public int SubeId { get; set; }
        public int CariId { get; set; }
        public DateTime Tarih { get; set; }
        public int EvrakTipi { get; set; }
        public int Tip { get; set; }
        public bool Elektronik { get; set; }
        public string SiraNo { get; set; }
        public string FatNo { get; set; }
        public decimal Tutar { get; set; }
        public bool KdvDahil { get; set; }
        public DateTime VadeTarihi { get; set; }
        public decimal ToplamTutar { get; set; }
    }

    public class frFaturaDetay
    {
        public int Id { get; set; }
        public int FaturaId { get; set; }
        public int UrunId { get; set; }
        public decimal Miktar { get; set; }
        public decimal Fiyat { get; set; }
        public decimal Toplam { get; set; }
        public decimal Isk1 { get; set; }
        public decimal Isk2 { get; set; }
        public decimal Isk3 { get; set; }
        public int KdvOran { get; set; }
        public bool KdvDahil { get; set; }
        // worked out by Genel.IskHesapla
        public decimal Isk1liTutar { get; set; }
        public decimal Isk1Tutari { get; set; }
        public decimal Isk2liTutar { get; set; }
        public decimal Isk2Tutari { get; set; }
        public decimal Isk3liTutar { get; set; }
        public decimal Isk3Tutari { get; set; }
        public decimal KdvTutari { get; set; }
        public decimal KdvliTutar { get; set; }
        public decimal Tutar { get; set; }
    }

    /// <summary>
    /// Bill line (frFis row). The properties after BasketID are not columns: they are filled by
    /// VT.SatisBilgi or by the callers for display.
    /// </summary>
    public class frFis
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int UrunId { get; set; }
        public decimal SatisFiyat { get; set; }
        public decimal Miktar { get; set; }
        public string Aciklama { get; set; }
        public bool Ikram { get; set; }
        public bool Iptal { get; set; }
        public bool Yazdirildi { get; set; }
        public int MasaId { get; set; }
        public int GarsonId { get; set; }
        public int CariId { get; set; }
        public int? KasiyerId { get; set; }
        public int DepoId { get; set; }
        public DateTime Tarih { get; set; }
        public int SubeId { get; set; }
        public bool Alindi { get; set; }
        public string BasketID { get; set; }
        public decimal Tutar { get; set; }
        public decimal TutarIndirimli { get; set; }
        public decimal SatisFiyatIndirimli { get; set; }
        public decimal Odenen { get; set; }
        public string UrunAdi { get; set; }
        public string Birim { get; set; }
        public int KdvOran { get; set; }
        public string Kategori { get; set; }
        public int KategoriId { get; set; }
        public string MiktarStr { get; set; }
        public string strFiyat { get; set; }
        public string strTutar { get; set; }
    }

    public class frFisIlave
    {
        public int Id { get; set; }
        public int FisId { get; set; }
        public int FisNo { get; set; }
        public int UrunId { get; set; }
        public decimal Fiyat { get; set; }
        public int IlaveId { get; set; }
        public int SubeId { get; set; }
        public bool Gon { get; set; }
    }

    /// <summary>
    /// Bill discount; Odeme tells a discount given at payment from a plain one.
    /// </summary>
    public class frFisIskonto
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int SubeId { get; set; }
        public decimal Tutar { get; set; }
        public bool Odeme { get; set; }
    }

    public class frFisKuver
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public int Kuver { get; set; }
    }

    /// <summary>
    /// Archive of deleted bill lines.
    /// </summary>
    public class frFisTemps
    {
        public int Id { get; set; }
        public int FisId { get; set; }
        public int FisNo { get; set; }
        public decimal Fiyat { get; set; }
        public string UrunAdi { get; set; }
        public string Birim { get; set; }
        public decimal Miktar { get; set; }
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

    public class frGidenEfat
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public decimal Tutar { get; set; }
        public string FatNo { get; set; }
        public string Cari { get; set; }
    }

    public class frGonderimSaat
    {
        public int Id { get; set; }
        public string GonderimSaat { get; set; }
        public bool Aktif { get; set; }
        public int SubeId { get; set; }
    }

    public class frGorev
    {
        public int Id { get; set; }
        public bool Yapildi { get; set; }
        public DateTime Tarih { get; set; }
        public DateTime YapilisTarihi { get; set; }
        public string Tip { get; set; }
        public string Aciklama { get; set; }
        public bool Surekli { get; set; }
        public int FirmaId { get; set; }
        public string DataAdi { get; set; }
        // not columns
        public string strTarih { get; set; }
        public string strYapilisTarihi { get; set; }
        public string strYapilisTarihiFark { get; set; }
        public string strTip { get; set; }
    }

    public class frIkramSebep
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public string Ad { get; set; }
    }

    /// <summary>
    /// Product extra offered with a product (UrunId) at its own price.
    /// </summary>
    public class frIlave
    {
        public int Id { get; set; }
        public int UrunId { get; set; }
        public string Ilave { get; set; }
        public decimal Fiyat { get; set; }
    }

    public class frIptalSebep
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public string Ad { get; set; }
    }

    public class frKasaDevir
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public decimal NakitGelir { get; set; }
        public decimal NakitGider { get; set; }
        public decimal BankaGelir { get; set; }
        public decimal BankaGider { get; set; }
        public int SubeId { get; set; }
    }

    public class frKategori
    {
        public int Id { get; set; }
        public string Kategori { get; set; }
    }

    public class frKullanici
    {
        public int Id { get; set; }
        public string Ad { get; set; }
        public string Parola { get; set; }
        public bool Aktif { get; set; }
        public int YetkiTipi { get; set; }
        // not columns: the workstation the user works on (Ekle.KullaniciLog)
        public string LocalIp { get; set; }
        public string PcAdi { get; set; }
        public string PcKullanici { get; set; }
    }

    public class frKullaniciLog
    {
        public int Id { get; set; }
        public int KullaniciId { get; set; }
        public string Tablo { get; set; }
        public string Islem { get; set; }
        public DateTime Tarih { get; set; }
        public string LocalIp { get; set; }
        public int TabloId { get; set; }
        public string PcAdi { get; set; }
        public string PcKullanici { get; set; }
        public int SubeId { get; set; }
    }

    public class lcLisans
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public DateTime VerilenTarih { get; set; }
        public int TerminalId { get; set; }
        public DateTime BitisTarihi { get; set; }
        public int Tipi { get; set; }
        public string IlkNumara { get; set; }
    }

    public class lcLisansHareket
    {
        public int Id { get; set; }
        public int LisansId { get; set; }
        public DateTime Tarih { get; set; }
        public string Tip { get; set; }
    }

    public class lcTerminal
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int MusteriId { get; set; }
        public string Ad { get; set; }
        public string IslemciNo { get; set; }
        public string AnakartNo { get; set; }
        public string HddNo { get; set; }
        public string Anydesk { get; set; }
        public string LocalIp { get; set; }
        public string Aciklama { get; set; }
    }
}
