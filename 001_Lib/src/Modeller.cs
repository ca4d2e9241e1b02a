/*
 * Declares the data shapes the library moves around, all as plain auto-properties with no
 * behavior: table rows that Dapper reads and writes by matching column names to property names,
 * list rows that repeat a table's properties and add names from joins, and JSON bodies for the POS
 * device, the mobile and Roc reports and the menu. Several types mirror another field for field,
 * such as Odemeler over frOdeme, KullaniciHareketleri over frKullaniciLog and frListKasaMobil over
 * MobilKasa, so a rename has to be made on both sides. Nested lists carry trees, as in menu
 * categories holding products holding options, and are null until filled.
 */
using System;
using System.Collections.Generic;

namespace Lib
{
    /// <summary>
    /// Reply wrapper of the vendor web services and of the waiter web app's JSON actions.
    /// </summary>
    public class ApiResult
    {
        /// <summary>
        /// Response is a string, so a structured payload arrives serialized inside it and has to be
        /// parsed by the caller.
        /// </summary>
        public string Response { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Status defaults to false, so a reply whose JSON lacks the field reads as a failure;
        /// Message is independent of it.
        /// </summary>
        public bool Status { get; set; }
        public int SunucuVersiyon { get; set; }
    }

    /// <summary>
    /// Beko X30TR basket line (JSON names as the device API spells them).
    /// </summary>
    public class BekoItem
    {
        public string name { get; set; }
        /// <summary>
        /// Whole kuruş, as the Basket that holds these lines states: 12,50 TL travels as 1250.
        /// Converting a decimal price means multiplying by 100 and rounding, since an int can't
        /// hold a fraction of a kuruş.
        /// </summary>
        public int price { get; set; }
        /// <summary>
        /// sectionNo picks a register section; SectionKisimlar pairs each sectionNo with its
        /// taxPercent.
        /// </summary>
        public int sectionNo { get; set; }
        public int taxPercent { get; set; }
        /// <summary>
        /// quantity is int, so a fractional frFis.Miktar such as 0.5 has no exact form here.
        /// </summary>
        public int quantity { get; set; }
    }

    /// <summary>
    /// Beko X30TR basket discount or surcharge.
    /// </summary>
    public class BekoAdjust
    {
        public string description { get; set; }
        /// <summary>
        /// All four fields are plain ints whose allowed codes come from the device API; this type
        /// does not restrict them, and its lower-case names are the JSON keys a default serializer
        /// writes.
        /// </summary>
        public int discountOrSurcharge { get; set; }
        public int type { get; set; }
        public int value { get; set; }
    }

    public class FaturaDetayDuzen
    {
        /// <summary>
        /// The list has no initializer, so a new instance holds null, not an empty list, until it
        /// is set.
        /// </summary>
        public List<frFaturaDetay> FaturaDetayList { get; set; }
    }

    /// <summary>
    /// frFatura row (f.*) with the account name and the totals Liste.Fatura works out.
    /// </summary>
    public class FaturaListeModel
    {
        /// <summary>
        /// Id through ToplamTutar repeat frFatura's 13 properties with the same names and types, so
        /// an f.* query fills them by name. Dapper skips a column with no matching property, so
        /// renaming one side alone leaves that field at its default without an error.
        /// </summary>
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
        /// <summary>
        /// CariAdi onward are not frFatura columns; Kdv and KdvliTutar sit beside Tutar and
        /// ToplamTutar and nothing in this type keeps them consistent.
        /// </summary>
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
        /// <summary>
        /// The day's balance is kept apart from the movement list and is not summed from it here,
        /// so an empty list can still come with a nonzero balance.
        /// </summary>
        public decimal gunBakiye { get; set; }
    }

    /// <summary>
    /// GelirGider is "Gelir", "Gider" or "Virman"; Tip is e.g. "Nakit", "Banka", "Banka Masraf", "Çek".
    /// </summary>
    public class KasaHareket
    {
        public DateTime Tarih { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// GelirGider and Tip are free text, so code that branches on them compares strings and a
        /// change of spelling or case no longer matches.
        /// </summary>
        public string GelirGider { get; set; }
        public string Tip { get; set; }
        public decimal Tutar { get; set; }
        /// <summary>
        /// Cari and Hedef are names as text, not Ids.
        /// </summary>
        public string Cari { get; set; }
        public string Hedef { get; set; }
    }

    /// <summary>
    /// frKullaniciLog row with the branch and user names.
    /// </summary>
    public class KullaniciHareketleri
    {
        /// <summary>
        /// Repeats frKullaniciLog's ten properties with the same names, types and order; Sube and
        /// Kullanici are added text, whereas frLog.Kullanici is an int.
        /// </summary>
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
        /// <summary>
        /// Debit and credit openings are two separate amounts per CariId and SubeId; nothing here
        /// requires one of them to be zero.
        /// </summary>
        public decimal AcilisBorc { get; set; }
        public decimal AcilisAlacak { get; set; }
    }

    public class frAltKategori
    {
        public int Id { get; set; }
        /// <summary>
        /// KategoriId links the sub-category to its parent by Id only; DB.EkleUrun stores a
        /// product's KategoriId and AltKategoriId independently, so matching them is up to the
        /// caller.
        /// </summary>
        public int KategoriId { get; set; }
        public string AltKategori { get; set; }
    }

    public class frAndroidCallerLog
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int FirmaId { get; set; }
        /// <summary>
        /// The number is a string, kept exactly as given, spaces and prefixes included.
        /// </summary>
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
        /// <summary>
        /// AcilisSaati is a string, not a time type, so its format is whatever the writer used and
        /// it can't be compared as a time without parsing.
        /// </summary>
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
        /// <summary>
        /// The str fields are display text derived from SonGuncelleme and LicBitis; they are not
        /// recomputed when those dates change.
        /// </summary>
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
        /// <summary>
        /// IsCurrent is a per-list flag, not a column of the firm; nothing here stops more than one
        /// item from being marked current.
        /// </summary>
        public bool IsCurrent { get; set; }
    }

    public class frApiPushBildirim
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        /// <summary>
        /// Pairs a FirmaId with an ExpoId string; nothing here stops the same pair being stored
        /// twice.
        /// </summary>
        public string ExpoId { get; set; }
    }

    public class frAracSatis
    {
        public int Id { get; set; }
        public int FisNo { get; set; }
        public DateTime Tarih { get; set; }
        public int UrunId { get; set; }
        /// <summary>
        /// Miktar is int, so only whole quantities fit, while Fiyat keeps decimals.
        /// </summary>
        public int Miktar { get; set; }
        public decimal Fiyat { get; set; }
    }

    public class frAzposDil
    {
        /// <summary>
        /// Field for field the same as frEnderPosDil, with the same five language columns as
        /// frDalvoLinDil; D.CTr's reflection lookup is bound to frDalvoLinDil and reads neither.
        /// </summary>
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
        /// <summary>
        /// Fiyat is a string like Barkod, so the price here is text and has to be parsed before any
        /// arithmetic.
        /// </summary>
        public string Fiyat { get; set; }
        public string Barkod { get; set; }
    }

    public class frBelrivexDil
    {
        /// <summary>
        /// Same five language columns as frDalvoLinDil; frQuavorioPosDil has this exact field set
        /// too, in another order.
        /// </summary>
        public int Id { get; set; }
        public string az { get; set; }
        public string tr { get; set; }
        public string en { get; set; }
        public string ru { get; set; }
        public string ar { get; set; }
        // the text in the chosen language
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
        /// <summary>
        /// Detaylar is filled in memory and is null until then; UrunSayisi is a separate count that
        /// nothing here ties to Detaylar.Count.
        /// </summary>
        public List<frBktsGelenBildirimDetay> Detaylar { get; set; }
    }

    public class frBktsGelenBildirimDetay
    {
        public int Id { get; set; }
        /// <summary>
        /// GelenBildirimId points back to the parent frBktsGelenBildirim by its Id.
        /// </summary>
        public int GelenBildirimId { get; set; }
        public string DetayId { get; set; }
        public string UrunKarekod { get; set; }
        public string UrunGtin { get; set; }
        public string PartiNo { get; set; }
        public string SeriNo { get; set; }
        /// <summary>
        /// UretimTarihi and SKT are non-nullable, so an unset date reads as 0001-01-01 rather than
        /// null.
        /// </summary>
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
        /// <summary>
        /// Tip is an int code; frListCariMobil carries the same code as TipId next to a text Tip.
        /// </summary>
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
        /// <summary>
        /// Branches are ordinary account rows with this flag set, not a separate type.
        /// </summary>
        public bool MasterSube { get; set; }
        /// <summary>
        /// Bakiye and BakiyeString go to sp_EkleCari like every other property, so a new property
        /// here needs a matching procedure parameter.
        /// </summary>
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
        /// <summary>
        /// SeriNo and SiraNo are strings here, whereas frCari.SiraNo is an int; they share a name
        /// only.
        /// </summary>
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
        /// <summary>
        /// Movements are split into four amounts (sales, purchases, collections, payments) instead
        /// of frCariEkstre's Borc and Alacak pair.
        /// </summary>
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
        /// <summary>
        /// D.CTr finds a translation by passing its dil argument to GetProperty on this type, so
        /// these property names are the accepted language codes and the match is case-sensitive:
        /// "en" reads en, while "EN" or "de" finds nothing and the Turkish text comes back. A null
        /// or empty column also falls back, because Convert.ToString turns null into an empty
        /// string. Renaming or adding a property changes which codes work.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// tr is the lookup key, matched by exact string equality; if two rows share it, the first
        /// one in list order wins.
        /// </summary>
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
        /// <summary>
        /// KaynakId and HedefId are separate ints and nothing here rejects a transfer whose source
        /// equals its target.
        /// </summary>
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
        /// <summary>
        /// CultureCode is a plain string; this type does not check it against any culture list.
        /// </summary>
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
        /// <summary>
        /// Eleven language columns, against five in the other Dil types; de, fr, it, nl, pl and es
        /// appear only here.
        /// </summary>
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
        /// <summary>
        /// Tutar and ToplamTutar are both stored and nothing here derives one from the other.
        /// </summary>
        public decimal Tutar { get; set; }
        public bool KdvDahil { get; set; }
        /// <summary>
        /// VadeTarihi is non-nullable, so an invoice without a due date still carries one,
        /// 0001-01-01 if never set.
        /// </summary>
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
        /// <summary>
        /// Isk1, Isk2, Isk3 and KdvOran are the inputs; the nine computed fields below stay at 0 on
        /// any object that has not been through Genel.IskHesapla.
        /// </summary>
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
        /// <summary>
        /// Id 0 marks an unsaved line: DB.EkleFis inserts it and returns the new Id without setting
        /// this property.
        /// </summary>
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
        /// <summary>
        /// KasiyerId is the only nullable key; a null goes to the database as NULL, while the other
        /// Ids default to 0 and are written as 0.
        /// </summary>
        public int? KasiyerId { get; set; }
        public int DepoId { get; set; }
        public DateTime Tarih { get; set; }
        public int SubeId { get; set; }
        /// <summary>
        /// Alindi is declared after SubeId but sits between Yazdirildi and MasaId in DB.EkleFis's
        /// SQL; binding is by name, so property order does not matter.
        /// </summary>
        public bool Alindi { get; set; }
        /// <summary>
        /// BasketID is the last stored column and a string, like the basketID of Basket and
        /// ReceiptInfo.
        /// </summary>
        public string BasketID { get; set; }
        /// <summary>
        /// Tutar and the two Indirimli values are not written by DB.EkleFis, so changing them and
        /// saving leaves the table as it was.
        /// </summary>
        public decimal Tutar { get; set; }
        public decimal TutarIndirimli { get; set; }
        public decimal SatisFiyatIndirimli { get; set; }
        public decimal Odenen { get; set; }
        public string UrunAdi { get; set; }
        public string Birim { get; set; }
        public int KdvOran { get; set; }
        public string Kategori { get; set; }
        public int KategoriId { get; set; }
        /// <summary>
        /// MiktarStr, strFiyat and strTutar are display copies and are not refreshed when the
        /// decimal fields change.
        /// </summary>
        public string MiktarStr { get; set; }
        public string strFiyat { get; set; }
        public string strTutar { get; set; }
    }

    public class frFisIlave
    {
        /// <summary>
        /// DB.EkleFisIlave passes the whole object to Ekle.FisIlave, which decides what is written.
        /// </summary>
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
        /// <summary>
        /// An amount only, with no rate; frYeniIskonto is the discount type with both Tutar and
        /// Oran.
        /// </summary>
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
        /// <summary>
        /// Keeps names as text (product, waiter, cashier, account, table) rather than Ids, so a row
        /// keeps the values it was given even if those records are later renamed or removed.
        /// </summary>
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
        /// <summary>
        /// Cari is the account name as text, not an Id as in frFatura.CariId; FatNo is text too.
        /// </summary>
        public string Cari { get; set; }
    }

    public class frGonderimSaat
    {
        public int Id { get; set; }
        /// <summary>
        /// The time is text, so any ordering on this field is by characters: "9:30" sorts after
        /// "10:00".
        /// </summary>
        public string GonderimSaat { get; set; }
        public bool Aktif { get; set; }
        public int SubeId { get; set; }
    }

    public class frGorev
    {
        public int Id { get; set; }
        public bool Yapildi { get; set; }
        public DateTime Tarih { get; set; }
        /// <summary>
        /// YapilisTarihi is non-nullable, so a task not yet done still holds a date, 0001-01-01 if
        /// never set; the str fields below are display text made from these dates.
        /// </summary>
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
        /// <summary>
        /// Same shape as frIptalSebep; Aktif switches a reason off while keeping its row.
        /// </summary>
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
        /// <summary>
        /// frOpsiyon has the same UrunId, name and Fiyat trio plus SiraNo.
        /// </summary>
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
        /// <summary>
        /// Cash and bank income and outgo are four separate amounts per Tarih and SubeId; nothing
        /// here rules out two rows for the same day and branch.
        /// </summary>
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
        // the workstation the user works on (Ekle.KullaniciLog)
        public string LocalIp { get; set; }
        /// <summary>
        /// These three share names and types with frKullaniciLog's LocalIp, PcAdi and PcKullanici.
        /// </summary>
        public string PcAdi { get; set; }
        public string PcKullanici { get; set; }
    }

    public class frKullaniciLog
    {
        public int Id { get; set; }
        public int KullaniciId { get; set; }
        /// <summary>
        /// Tablo names a table as text and TabloId an Id inside it; the pair is not a typed
        /// reference, so any table's row can be named.
        /// </summary>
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
        /// <summary>
        /// TerminalId is an int key and BitisTarihi a non-nullable date, so every licence holds an
        /// end date, 0001-01-01 if never set.
        /// </summary>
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
        /// <summary>
        /// The hardware numbers and LocalIp are strings stored as given; nothing here checks their
        /// format or uniqueness.
        /// </summary>
        public string LocalIp { get; set; }
        public string Aciklama { get; set; }
    }

    public class MenuGuncelleModelV2
    {
        /// <summary>
        /// Carries a tree: each frMenuKategori holds its frMenuUrun list, and each product its
        /// frMenuOpsiyon list. FirmaId here and the FirmaId on every nested row are separate values
        /// that nothing in these types keeps equal.
        /// </summary>
        public int FirmaId { get; set; }
        public List<frMenuKategori> ListeKategori { get; set; }
    }

    public class MobilKasa
    {
        /// <summary>
        /// frListKasaMobil has these twelve fields plus Id and FirmaId; Tutar and TutarString are
        /// set apart and nothing keeps the text in step with the amount.
        /// </summary>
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
        /// <summary>
        /// Each list defaults to null, not empty. frZKuverMobil, frZPaketciRaporuMobil,
        /// frZGarsonFaiz, frZMasalarSatis and frZStokHareket share the Bas, Bit and FirmaId stamp
        /// but are not part of this body.
        /// </summary>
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
        /// <summary>
        /// Yuzde is a string, not a number, beside the text YuzdeStr; frListVarliklar repeats all
        /// seven fields and adds Id and FirmaId.
        /// </summary>
        public string Yuzde { get; set; }
        public string YuzdeStr { get; set; }
        public decimal Bakiye { get; set; }
    }

    /// <summary>
    /// frOdeme row (o.*) with the branch, account and payment-type names and the receipt's line count.
    /// </summary>
    public class Odemeler
    {
        /// <summary>
        /// The first seven properties repeat frOdeme's with the same names and types; the last four
        /// come from joins and a count.
        /// </summary>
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
        /// <summary>
        /// GonderimTarihi is a DateTime while Tarih is a string, so the two date fields can't be
        /// compared without parsing.
        /// </summary>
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
        /// <summary>
        /// Bas and Bit give the period; all three lists share one row type, so a row does not say
        /// which list it came from.
        /// </summary>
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
        /// <summary>
        /// MiktarStr is display text set apart from Miktar and not recomputed from it.
        /// </summary>
        public string MiktarStr { get; set; }
    }

    /// <summary>
    /// One section of the Beko cash register; taxPercent is scaled by 100 (1000 = 10%).
    /// </summary>
    public class SectionKisimlar
    {
        public int sectionNo { get; set; }
        /// <summary>
        /// By the scale of 100: 800 is 8%, 2000 is 20%, and a value of 1 is 0.01%.
        /// </summary>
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
        /// <summary>
        /// Aktif and NoNet are independent flags, and the hardware numbers are text kept as given.
        /// </summary>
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
        /// <summary>
        /// USD is a decimal amount and Odendi and AnaLisans are separate flags; Durum is free text.
        /// </summary>
        public decimal USD { get; set; }
        public string BSFirmaId { get; set; }
        public string Durum { get; set; }
        // not columns: set by Liste
        public int SiraNo { get; set; }
        /// <summary>
        /// strTarih and strSkt are text copies of Tarih and SKT and go stale if those change.
        /// </summary>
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
        /// <summary>
        /// Bakiye, BorcBakiye and AlacakBakiye are three stored amounts; nothing here keeps Bakiye
        /// equal to their difference.
        /// </summary>
        public decimal Bakiye { get; set; }
        public decimal BorcBakiye { get; set; }
        public decimal AlacakBakiye { get; set; }
        public int SubeId { get; set; }
        public string Tip { get; set; }
        public int TipId { get; set; } // frCari.Tip code behind the Tip text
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
        /// <summary>
        /// Kullanici is an int here, while KullaniciHareketleri.Kullanici is a name; frMobilLog has
        /// all of this type's fields except Kullanici, LocalIp and Gon.
        /// </summary>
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
        /// <summary>
        /// Id 0 or below inserts through DB.EkleMasa and any higher Id updates; the result is
        /// returned, not set here.
        /// </summary>
        public int Id { get; set; }
        public string Masa { get; set; }
        public int SalonId { get; set; }
        public int SubeId { get; set; }
        public bool Aktif { get; set; }
        public int DurumId { get; set; }
        public int Genislik { get; set; }
        public string GeciciAd { get; set; }
        // the hall (Bilgi.Masa) and the open bill (VT.Masalar)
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
        /// <summary>
        /// Names come in six languages, Tr, En, Ru, Ar, Az and De, one more than frDalvoLinDil,
        /// which has no De.
        /// </summary>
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
        /// <summary>
        /// Aktif and Goster are separate flags, and frMenuUrun has the same pair.
        /// </summary>
        public bool Goster { get; set; }
        public int EpId { get; set; }
        public bool Gpt { get; set; }
        public int UstId { get; set; }
        public int UstIdEp { get; set; }
        public string Resim { get; set; }
        /// <summary>
        /// Urunler is the in-memory child list; each product also has its own KategoriId, and
        /// nothing here keeps the two placements in agreement.
        /// </summary>
        public List<frMenuUrun> Urunler { get; set; }
    }

    public class frMenuOpsiyon
    {
        /// <summary>
        /// Six names and six descriptions mirror frMenuUrun's language fields.
        /// </summary>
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
        /// <summary>
        /// Puan is an int with no range enforced here.
        /// </summary>
        public int Puan { get; set; }
        public string Yorum { get; set; }
        public DateTime Tarih { get; set; }
        public string FirmaAd { get; set; } // joined firm name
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
        /// <summary>
        /// Fiyat and IndirimsizFiyat are two stored prices; nothing here requires one to be at or
        /// below the other.
        /// </summary>
        public decimal Fiyat { get; set; }
        public decimal IndirimsizFiyat { get; set; }
        public int KategoriId { get; set; }
        public List<frMenuOpsiyon> Opsiyonlar { get; set; }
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
        /// <summary>
        /// GelAl is a flag on the same row as PaketciId, so a row with GelAl set still has a
        /// PaketciId field, 0 if unset.
        /// </summary>
        public bool GelAl { get; set; }
        public DateTime GonderimTarihi { get; set; }
        public string SiparisNot { get; set; }
        public int OdemeTipiId { get; set; }
        /// <summary>
        /// GonderimSaatId is the stored key; the GonderimSaat object is filled separately and
        /// nothing keeps its Id equal to this.
        /// </summary>
        public int GonderimSaatId { get; set; }
        public frGonderimSaat GonderimSaat { get; set; } // set by Bilgi.PaketFis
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
        /// <summary>
        /// Miktar is int here, unlike frFis.Miktar, which is decimal.
        /// </summary>
        public int Miktar { get; set; }
        /// <summary>
        /// Onaylandi and Vazgecildi are separate flags, so nothing here stops both being true;
        /// OnayTarih is non-nullable and holds 0001-01-01 until set.
        /// </summary>
        public bool Onaylandi { get; set; }
        public bool Vazgecildi { get; set; }
        public DateTime Tarih { get; set; }
        public DateTime OnayTarih { get; set; }
        // joined product and unit names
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
        public string snc { get; set; } // text in the chosen language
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
        /// <summary>
        /// BonusMusteriFaiz is an int with strBonusMusteriFaiz as its text form, set apart.
        /// </summary>
        public int BonusMusteriFaiz { get; set; }
        public string strBonusMusteriFaiz { get; set; }
        /// <summary>
        /// CariId is kept apart from Id, so the row's own key and the account it belongs to are
        /// different numbers.
        /// </summary>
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
        /// <summary>
        /// As in frRocCariEkstre, CariId is separate from the row's own Id; Tipi is text.
        /// </summary>
        public int CariId { get; set; }
    }

    public class frRocDepo
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string DepoAdi { get; set; }
        /// <summary>
        /// DepoId is separate from the row's Id, and frRocUrunler carries a DepoId for each product
        /// row.
        /// </summary>
        public int DepoId { get; set; }
    }

    public class frRocMinimalLog
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        /// <summary>
        /// Minimal and Stok are both decimal; nothing here says Stok has to be below Minimal for a
        /// row to exist.
        /// </summary>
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
        /// <summary>
        /// Kar and KarYuzde are stored side by side and nothing here derives one from the other;
        /// this type is not one of the lists in RocMobilRaporJsonModel.
        /// </summary>
        public decimal Kar { get; set; }
        public decimal KarYuzde { get; set; }
    }

    public class frRocUrunler
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        /// <summary>
        /// Four prices are stored per product (AlisFiyat, SatisFiyat, PerakendeFiyat, ToptanFiyat)
        /// with no rule among them here.
        /// </summary>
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
        /// <summary>
        /// Tip is an int code; frMasa refers to a hall through SalonId and can also carry the
        /// frSalon object.
        /// </summary>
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
        /// <summary>
        /// Iletildi is a plain flag and SmsKimlik text, so delivery state is whatever the writer
        /// last set.
        /// </summary>
        public bool Iletildi { get; set; }
        public int KullaniciId { get; set; }
        public string SmsKimlik { get; set; }
        public string Tipi { get; set; }
    }

    public class frSubeFiyat
    {
        public int Id { get; set; }
        public int UrunId { get; set; }
        /// <summary>
        /// Same three price names as frUrun, one row per UrunId and SubeId; nothing here stops a
        /// duplicate pair.
        /// </summary>
        public decimal TezgahFiyat { get; set; }
        public decimal MasaFiyat { get; set; }
        public decimal PaketFiyat { get; set; }
        public int SubeId { get; set; }
        // joined names (Liste.SubeFiyat)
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
        /// <summary>
        /// Tip and TipDetay are text; Kod and Ad are a code and name kept as given.
        /// </summary>
        public string Tip { get; set; }
        public string TipDetay { get; set; }
        public string Kod { get; set; }
        public string Ad { get; set; }
        public int SubeId { get; set; }
    }

    public class frTabletMutfak
    {
        public int Id { get; set; }
        /// <summary>
        /// Carries both FisId and FisNo, with Miktar as decimal like frFis.Miktar; Iptal and
        /// Onaylandi are separate flags.
        /// </summary>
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
        /// <summary>
        /// SKT is non-nullable, and the serial numbers and IPs above are strings taken as given.
        /// </summary>
        public DateTime SKT { get; set; }
    }

    public class frTyz
    {
        public int Id { get; set; }
        /// <summary>
        /// Nine Ad and Kod string pairs, one per prefix, plus MrkTip; none of them is checked here.
        /// </summary>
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
        /// <summary>
        /// DB.EkleUrun writes every property except Id and Kategori, inserting when Id is 0 or less
        /// and updating otherwise.
        /// </summary>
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
        public string Kategori { get; set; } // joined category name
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
        /// <summary>
        /// Oran is an int and Tutar a decimal; both are stored, and this type does not derive one
        /// from the other.
        /// </summary>
        public int Oran { get; set; }
        public int SubeId { get; set; }
    }

    public class frZAcikHesapSatislarMobil
    {
        /// <summary>
        /// Like all frZ rows except frZUrunler, this one repeats Bas, Bit and FirmaId, so a row
        /// stays tied to its firm and period once taken out of the report body.
        /// </summary>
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
        /// <summary>
        /// Tip is text here; frZCariGiderlerMobil has the same fields without it.
        /// </summary>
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
        /// <summary>
        /// A single Toplam per waiter, whereas frZGarsonMobil adds Sayi and Oran.
        /// </summary>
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
        /// <summary>
        /// Oran is decimal and is not computed here from Tutar.
        /// </summary>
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
        /// <summary>
        /// SiraNo is a stored position, so the list order is whatever values the writer assigned.
        /// </summary>
        public int SiraNo { get; set; }
    }

    public class frZIptalIkramMobil
    {
        public int Id { get; set; }
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public int FirmaId { get; set; }
        /// <summary>
        /// Tip is text and the people and table are names, not Ids, as in frFisTemps.
        /// </summary>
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
        /// <summary>
        /// Sayi is an int count beside the decimal Toplam for each table name.
        /// </summary>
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
        /// <summary>
        /// Tip and MasrafTipi are two separate text fields.
        /// </summary>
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
        /// <summary>
        /// Counts (FisSayisi, IkramSayisi, IptalSayisi, AcikFisSayisi) are ints and every amount is
        /// decimal; nothing here derives NakitKalan or Toplam from the other fields.
        /// </summary>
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
        /// <summary>
        /// Nakit and Kart are stored beside Tutar; nothing here requires them to add up to it.
        /// </summary>
        public decimal Nakit { get; set; }
        public decimal Kart { get; set; }
        public string Paketci { get; set; }
    }

    public class frZSilinenFisMobil
    {
        /// <summary>
        /// Same fields and types as frFisTemps, with Bas, Bit and FirmaId after Id.
        /// </summary>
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
        /// <summary>
        /// Birim is the unit name as text, beside the decimal Miktar and Tutar.
        /// </summary>
        public string Birim { get; set; }
    }

    public class frZUrunler
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string UrunAdi { get; set; }
        public decimal Fiyat { get; set; }
        public string Kategori { get; set; }
        /// <summary>
        /// frZUrunler is the one frZ row without Bas and Bit; Stok and Fiyat are held per product
        /// as given.
        /// </summary>
        public decimal Stok { get; set; }
        public int UrunId { get; set; } // frUrun.Id (Liste.UrunlerMobil)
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
