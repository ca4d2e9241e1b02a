/*
 * Declares the library's enumerations. Several start at 1 or pin members to explicit values, so a
 * member's integer can differ from its position in the list.
 */
namespace Lib
{
    public class Enums
    {

    }

    /// <summary>
    /// Members after Turkey = 1 count up: England 2, SaudiArabia 3, Iraq 4, Russia 5. Ukraine is
    /// pinned to 7 and Azerbaycan to 6, so declaration order does not follow numeric order.
    /// </summary>
    public enum UlkeSecimi
    {
        Turkey = 1,
        England,
        SaudiArabia,
        Iraq,
        Russia, Ukraine = 7,
        Azerbaycan = 6
    }
    /// <summary>
    /// Ekle is 1, Güncelle 2 and Sil 3. No member is 0, so default(Islem) matches none of them.
    /// </summary>
    public enum Islem { Ekle = 1, Güncelle, Sil }
    /// <summary>
    /// Has no explicit values: Birim is 0 and each later member is one higher, so inserting a
    /// member in the middle renumbers everything after it.
    /// </summary>
    public enum DoldurTipi
    {
        Birim, Kategori, AltKategori, Kdv, Yazici, Doviz, Barkod, Dil, Yetki, AcilisEkran,
        Salon, Masa, Cari, CariSubeHaric, Urun, Depo, Raf, MasrafTipi, Kullanici, Personel,
        OdemeTipi, TeslimatTipi, Plasiyer, Servis, IzinGunu, MaasTipi, Banka, UstCari, Sube, HizliMenu,
        FiyatTipi, Firma, Ay, VergiTipi, CariBankaHaric, OdemeTipiForFatura, GonderimSaat, Kurye, MaliyetTipi
    }
    public enum CariTipi { Satinalma = 1, Perakende, Paket, Toptan, Banka }

    public enum DovizTipi { TL = 1, USD, EURO, GBP, SAR }

    /// <summary>
    /// Starts at 0 with no gaps, as do Klavye and NumerikTetik.
    /// </summary>
    public enum Numerik
    {
        MiktarDegistir, TutarIskonto, TutarIskontoYeni, YuzdeIskonto, YuzdeIskontoYeni, FiyatDegistir, OdemeAl,
        Barkod, Kuver, KasiyerKasaTutar, TartimTutar, IkramMiktar, UrunMiktar, Tartim, TepsiBarkod, TepsiMiktar,
        FiyatForKioskUrun, FiyatMasaForKioskUrun, AlisFiyatForKioskUrun, UrunMiktarAra, AlinanForParaUstu, UrunKodForKiosk, RaporSifre, Garson,
        SatisFisSifre, IptalSifre, HesapBolMiktar, DakikaSor, SureTutar
    }

    public enum Klavye { FisNot, Ikram, UrunAra, CariAra, Paket, UrunAraBackOffice, EkleUrun, Rezervasyon, Odenmez, KasiyerKasa, IkramMiktar, KioskYeniUrun, KioskYeniCari, MasaNot, Garson, IptalAciklama, OdemeTipi }

    /// <summary>
    /// Birim = 1 through Barkod = 12 run in sequence. GonderimSaat is set to 14, so no member has
    /// 13, and IptalSebep and IkramSebep follow as 15 and 16.
    /// </summary>
    public enum EkstraEkle { Birim = 1, Kateg, AltKateg, Kdv, Yazici, Plasiyer, Masa, MasrafTipi, Dara, PlasiyerServis, Raf, Barkod, GonderimSaat = 14, IptalSebep, IkramSebep }

    public enum UrunTipi { Urun = 1, Malzeme }

    /// <summary>
    /// Runs from Masraf 1 through Cari 2, Personel 3, DevredenPara 4, DevredilecekPara 5 and Genel
    /// 6 to Plasiyer 7.
    /// </summary>
    public enum KasaKaynakId { Masraf = 1, Cari, Personel, DevredenPara, DevredilecekPara, Genel, Plasiyer }

    public enum SalonTipi
    {
        Masa = 1, Paket, Beklet
    }

    public enum KasaHareketTipi { Fatura = 1, Kasa }
    public enum TeslimatTipi { KasayaTeslim = 1, TezgahaGelir }

    public enum NumerikTetik { Fiyat, Miktar, Barkod, TutIskonto, TutIskontoYeni, YuzdeIskonto, YuzdeIskontoYeni, TartimTutar, IkramMiktar, AlinanForParaUstu, SureTutar }

    public enum SatisOdemeYeri { Tezgah = 1, Masa, Paket }

    public enum ListType { Urun = 1 }

    public enum SatisOdemeTuru { Nakit, KrediKarti }

    /// <summary>
    /// Values run from 1 through 7 in declaration order.
    /// </summary>
    public enum IzinGunu { Pazartesi = 1, Sali, Carsamba, Persembe, Cuma, Cumartesi, Pazar }

    public enum SecTipi { Iptal, Ikram, Tezgahtar }
    public enum MaasTipi { Saatlik = 1, Gunluk, Haftalik, Aylik }
    public enum SmsTipi { Kasa, Fatura, Tek, Virman, CekSenet }

    public enum IslemTipi { Giris = 1, Cikis }

    public enum FontTipi { Digital, Roboto }
    public enum MenuTipi { Kullanicilar, Urunler, Ayarlar, Sabitler, Cariler, Raporlar, Stok }

    /// <summary>
    /// Every member has an explicit value equal to its position, 0 through 17, so reordering the
    /// declaration does not change any number.
    /// </summary>
    public enum AltMenuTipi { KullaniciEkle = 0, KullaniciList = 1, YaziciAyarlari = 2, Parametreler = 3, MusteriEkrani = 4, CariEkle = 5, Tedarikciler = 6, Musteriler = 7, Bayiler = 8, DovizKurlari = 9, Gruplar = 10, Birimler = 11, OdemeYontemleri = 12, UrunEkle = 13, Urunler = 14, Malzemeler = 15, StokList = 16, Sayim = 17 }
    /// <summary>
    /// Runs from Tezgah 1 to Ozel3 6.
    /// </summary>
    public enum FiyatTipi { Tezgah = 1, Masa, Paket, Ozel1, Ozel2, Ozel3 }

    public enum EvrakTipi { Fis = 1, Irsaliye, Fatura }

    /// <summary>
    /// Pos is 0 and the rest follow as 1, 2 and 3.
    /// </summary>
    public enum Yazici { Pos = 0, Mutfak, Fatura, Barkod }

    public enum CekEkstreTip { AlinanPortfoy = 1, AlinanCiroEdilen, VerilenCiroEdilen, AlinanCiro, Odeme, AlinanCiroEdilenForAlinan, VerilenOdenenCekForBanka, AlinanTahsil }

    public enum SatisaGeldigimYer { Yok, PaketDuzenle }

    public enum FisTipiId { Masraf = 1, Cari, Personel, Teslimat }

    public enum GridIslemTipi { Yukari, Asagi, Arttir, Azalt, Bilgi, Miktar, Fiyat, Temizle, Ilave, Ikram, Sil }

    public enum BarkodTipi { Mini, Standart, SekizxBes, Uretim, Ozel }

    public enum EventType
    {
        ADD,
        REMOVE
    }

}
