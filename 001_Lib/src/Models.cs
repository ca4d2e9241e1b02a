/*
 * Declares plain data classes made of auto-properties, and only PagedResult's constructor and
 * MenuTema.Secenekler contain any logic. Several classes nest others: MenuModel holds an
 * frMenuFirma plus lists of frMenuKategori, frMenuEtkinlik, frMenuPuan and frMenuStory.
 * MenuPanelModel and FirmaAbonelikModel wrap frMenuFirma again, and frMenuKullanici carries its
 * frMenuBayi alongside BayiId. PagedResult pairs a list of items with a PaginationMeta, and
 * ApiResultV1 can carry such data and meta as plain objects. Keeping paired values consistent,
 * such as BayiId and Bayi.Id, is left to whatever code fills the objects.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;


namespace Lib
{
    /// <summary>
    /// Base type carrying only Id.
    /// </summary>
    public class Entity
    {
        /// <summary>A primary key.</summary>
        public int Id { get; set; }
    }
    

    /// <summary>
    /// Like every other class after Entity in this file, it declares its own Id instead of deriving
    /// from Entity, so code written against Entity cannot take it.
    /// </summary>
    public class MobilV1Log
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public string Method { get; set; }
        public string DataAdi { get; set; }
        public string Detay { get; set; }


    }

    /// <summary>
    /// ProgramTipi is a plain string here, as on MobilToken, and no type links the two. Aktif and
    /// HizliMenu are independent flags, so a menu can be marked HizliMenu while not Aktif.
    /// </summary>
    public class MobilMenu
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int SiraNo { get; set; }
        public string ProgramTipi { get; set; }
        public string Menu { get; set; }
        public string Icon { get; set; }
        public string Method { get; set; }
        public string TabGrup { get; set; }
        public bool HizliMenu { get; set; }
        public string IconColor { get; set; }
        public string IconBackgroundColor { get; set; }
    }

    /// <summary>
    /// Generic wrapper whose constructor fills both properties, so a new instance holds an empty
    /// list and a meta with every number 0 and both flags false, not nulls.
    /// </summary>
    public class PagedResult<T>
    {
        public List<T> Data { get; set; }

        public PaginationMeta Meta { get; set; }
        /// <summary>
        /// Because Data and Meta start non-null, callers can add to Data right away. They stay
        /// non-null unless someone assigns null through the public setters.
        /// </summary>
        public PagedResult()
        {
            Data = new List<T>();
            Meta = new PaginationMeta();
        }
    }
    /// <summary>
    /// All six values have independent setters, and nothing derives TotalPage, HasNext or HasPrev
    /// from Page, Limit and Total. Whoever fills the object must keep them in step.
    /// </summary>
    public class PaginationMeta
    {
        public int Page { get; set; }
        public int Limit { get; set; }
        public int Total { get; set; }
        public int TotalPage { get; set; }
        public bool HasNext { get; set; }
        public bool HasPrev { get; set; }
    }


    /// <summary>
    /// StartDate and EndDate are strings, so their format and parsing are up to the code that reads
    /// them. Page and Limit stay 0 when not set.
    /// </summary>
    public class RaporRequest
    {
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Lang { get; set; }
        public int Page { get; set; }
        public int Limit { get; set; }
        public string Search { get; set; }

    }

   

    /// <summary>
    /// The lower-case names are the member names that any name-based binding or serialization will
    /// use for this request.
    /// </summary>
    public class GenerateTokenRequest
    {
        public int FirmaId { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string bayi { get; set; }
    }

    /// <summary>
    /// Token, DataAdi, FirmaId, Bayi and ProgramTipi travel together, and nothing here checks that
    /// SonGecerlilik falls after OlusturmaTarihi.
    /// </summary>
    public class MobilToken
    {
        public int Id { get; set; }
        public string Token { get; set; }
        public string DataAdi { get; set; }
        public int FirmaId { get; set; }
        public string Bayi { get; set; }
        public string ProgramTipi { get; set; }
        public DateTime SonGecerlilik { get; set; }
        public DateTime OlusturmaTarihi { get; set; }
    }



    /// <summary>
    /// data and meta are typed object, so any payload fits, for example a PagedResult's Data list
    /// and its PaginationMeta. errors is a single string, not a list.
    /// </summary>
    public class ApiResultV1
    {
        public bool success { get; set; }
        public string message { get; set; }
        public object data { get; set; }
        public object meta { get; set; }
        public string errors { get; set; }
    }

    /// <summary>
    /// Bas and Bit are DateTime, while sonGuncelleme, sonGuncellemeFark and strTarih are strings
    /// set separately, so those strings are not recomputed when Bas or Bit change.
    /// </summary>
    public class Tarihler
    {
        public DateTime Bas { get; set; }
        public DateTime Bit { get; set; }
        public string sonGuncelleme { get; set; }
        public string sonGuncellemeFark { get; set; }
        public string strTarih { get; set; }

    }



    /// <summary>
    /// Has one string slot each for tr, en, ru, ar, az and de. A code outside these six has no
    /// slot, and supporting one means adding a property.
    /// </summary>
    public class MultiTranslateResult
    {
        public string tr { get; set; }
        public string en { get; set; }
        public string ru { get; set; }
        public string ar { get; set; }
        public string az { get; set; }
        public string de { get; set; }
    }

    /// <summary>
    /// Holds two MultiTranslateResult sets, name and desc, each with the same six slots.
    /// </summary>
    public class MultiTranslateResponse
    {
        public MultiTranslateResult name { get; set; }
        public MultiTranslateResult desc { get; set; }
    }


    public class frTicari1
    {
        public int Id { get; set; }
        public string SqlData { get; set; }
        public int EAdisyon { get; set; }
        public int EArsiv { get; set; }
        public DateTime BitisTarihi { get; set; }
    }

    /// <summary>
    /// SKT is a DateTime while BitisUyari is a separate string, so nothing in this class derives
    /// one from the other.
    /// </summary>
    public class frYazarkasa
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public string SqlData { get; set; }
        public string Cihaz { get; set; }
        public DateTime SKT { get; set; }
        public string Bayi { get; set; }
        public string SN { get; set; }
        public string IP { get; set; }
        public string BitisUyari { get; set; }

    }



    public class frMenuLog
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public string Form { get; set; }
        public string Method { get; set; }
        public string Aciklama { get; set; }
    }

    /// <summary>
    /// GunAdi and AyAdi are strings stored next to Tarih and are not derived from it here, so they
    /// agree only if the code that fills them sets both.
    /// </summary>
    public class frMenuEtkinlik
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public int FirmaId { get; set; }
        public DateTime Tarih { get; set; }
        public string Baslik { get; set; }
        public string Satir1 { get; set; }
        public string Satir2 { get; set; }
        public string Satir3 { get; set; }

        public string MiniResim { get; set; }
        public string Resim { get; set; }
        public string GunAdi { get; set; }
        public string AyAdi { get; set; }
    }



    /// <summary>
    /// Unlike PagedResult, nothing is initialized here: a new MenuModel has a null Firma and null
    /// lists until the caller assigns them.
    /// </summary>
    public class MenuModel
    {
        public frMenuFirma Firma { get; set; }
        public List<frMenuKategori> MenuKategori { get; set; }
        public string dil { get; set; }
        public string bayiWeb { get; set; }
        public string bayiResim { get; set; }
        public string bayiAciklama { get; set; }
        public List<frMenuEtkinlik> MenuEtkinlikler { get; set; }
        public List<frMenuPuan> MenuYorumlar { get; set; }
        public List<frMenuStory> MenuStory { get; set; }

        public string loginBayiWp { get; set; }
        public string loginBayiLogo { get; set; }
        public string loginBayiInsta { get; set; }
        public string loginBayiTel { get; set; }
        public int pid { get; set; }
    }

    /// <summary>
    /// Keeps the three theme ids as constants: Klasik 0, ListeResimsiz 1 and KategoriGrid 2.
    /// </summary>
    public static class MenuTema
    {
        public const int Klasik = 0;
        public const int ListeResimsiz = 1;
        public const int KategoriGrid = 2;
        /// <summary>
        /// Builds a fresh list on each call, pairing each constant with its label in the order 0,
        /// 1, 2, so callers may change the result without affecting later calls. A new theme needs
        /// both a constant and an entry here.
        /// </summary>
        public static List<KeyValuePair<int, string>> Secenekler() => new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(Klasik, "Klasik (resimli kart)"),
            new KeyValuePair<int, string>(ListeResimsiz, "Liste (resimsiz)"),
            new KeyValuePair<int, string>(KategoriGrid, "Kategori Grid"),
        };
    }

    /// <summary>
    /// Nothing in this class restricts TemaId to the MenuTema values 0 to 2, or ties BayiId to an
    /// frMenuBayi record.
    /// </summary>
    public class frMenuFirma
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public string Ad { get; set; }
        public string Yetkili { get; set; }
        public string Telefon { get; set; }
        public string Telefon2 { get; set; }
        public DateTime SKT { get; set; }
        public string SQLData { get; set; }
        public DateTime SonGiris { get; set; }
        public DateTime OlusturmaTarihi { get; set; }
        public string Parola { get; set; }
        public string Link { get; set; }
        public string Adres { get; set; }
        public string Instagram { get; set; }
        public string Whatsapp { get; set; }
        public string WifiAd { get; set; }
        public string WifiParola { get; set; }
        public string AcilisKapanis { get; set; }
        public string MapLink { get; set; }
        public string TikTok { get; set; }
        public string RezTel { get; set; }
        public string Logo { get; set; }
        public string Kapak { get; set; }
        public string Aciklama { get; set; }
        public string Dil { get; set; }
        public string PaketTel { get; set; }
        public string ParaBirim { get; set; }
        public string KapaliGun { get; set; }
        public int BayiId { get; set; }
        public string SelfServis { get; set; }
        public string RezTel2 { get; set; }
        public string MenuyuInceleyin { get; set; }
        public string MenuyuInceleyinAciklama { get; set; }
        public bool YorumGizle { get; set; }
        public string SelfServisIkon { get; set; }
        public string SelfServisRenk { get; set; }
        public int TemaId { get; set; }
        public string GorLink { get; set; }

        /// <summary>
        /// KalanGun and KalanVakit sit beside SKT but are separate properties, and this class does
        /// not compute them from SKT.
        /// </summary>
        public int KalanGun { get; set; }
        public string KalanVakit { get; set; }


        public int GirisSayi { get; set; }
        public int Rus { get; set; }
        public int GirisSayiGun { get; set; }
        public int GirisSayiAy { get; set; }

        /// <summary>
        /// OrtPuan is 0 whenever it is not set, the same value an actual average of 0 would show.
        /// </summary>
        public decimal OrtPuan { get; set; }


    }

    /// <summary>
    /// Both properties start null; the Musteriler list must be assigned before items are added.
    /// </summary>
    public class MenuPanelModel
    {
        public List<frMenuFirma> Musteriler { get; set; }
        public frMenuKullanici MenuKullanici { get; set; }
    }

    public class frMenuStory
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public bool Aktif { get; set; }
        public string Resim { get; set; }
    }

    /// <summary>
    /// EkGun is a whole number of days and Tutar a decimal amount. CrmKullaniciId and KullaniciAdi
    /// are stored side by side without a link between them.
    /// </summary>
    public class frMenuAbonelik
    {
        public int Id { get; set; }
        public int FirmaId { get; set; }
        public DateTime IslemTarihi { get; set; }
        public int EkGun { get; set; }
        public int CrmKullaniciId { get; set; }
        public decimal Tutar { get; set; }
        public string Kaynak { get; set; }
        public string KullaniciAdi { get; set; }
    }

    /// <summary>
    /// FirmaId repeats what Firma.Id holds when both are set, and nothing here keeps them equal.
    /// </summary>
    public class FirmaAbonelikModel
    {
        public int FirmaId { get; set; }
        public List<frMenuAbonelik> Hareketler { get; set; }

        public frMenuFirma Firma { get; set; }
    }

    /// <summary>
    /// Nakit and Kart are separate decimals with no total property, and Status is a raw int with no
    /// named values in this class.
    /// </summary>
    public class frBekoCallBack
    {
        public int Id { get; set; }
        public DateTime Tarih { get; set; }
        public string TerminalId { get; set; }
        public string BasketId { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }
        public decimal Nakit { get; set; }
        public decimal Kart { get; set; }

    }

    /// <summary>
    /// BayiId and Bayi are set independently, so Bayi stays null even when BayiId is nonzero unless
    /// the filler loads it.
    /// </summary>
    public class frMenuKullanici
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public string KullaniciAdi { get; set; }
        public string Parola { get; set; }
        public int BayiId { get; set; }
        public int YetkiTipi { get; set; }

        public frMenuBayi Bayi { get; set; }
    }

    public class frMenuBayi
    {
        public int Id { get; set; }
        public bool Aktif { get; set; }
        public string Ad { get; set; }
        public string Dil { get; set; }
        public decimal Fiyat { get; set; }
    }
}
