/*
 * Holds process-wide settings as static members. The edition code PRG, read from the registry on
 * every get, selects the branding: product name, logo name, website, three colours and a receipt
 * footer. The other settings are plain static auto-properties with no logic, so their values come
 * from whoever assigns them and are shared by every caller in the process. DilAyarla is the only
 * method. It looks up a language record through VT.DilSec and sets the calling thread's culture
 * from it, falling back to Turkish.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Lib
{
    /// <summary>
    /// Every member is static, so all values belong to the process rather than to an instance; two
    /// parts of the program reading the same property always see the same value.
    /// </summary>
    public class Ayar
    {
        /// <summary>
        /// Maps the edition code to a display name with ordinal, case-sensitive string comparison.
        /// Worked case: PRG "TP" gives "MileVan", while "tp" matches no branch and gives
        /// "DalvoLin".
        /// </summary>
        public static string ProgramAdi
        {
            get
            {
                // Reg.Oku is called again on every get and nothing is cached here, so the returned
                // name follows the stored value from one read to the next.
                string prg = Reg.Oku("PRG");
                // A missing PRG value is treated as edition "EP". No branch tests for "EP", so it
                // falls through to the final else: an unset registry value gives "DalvoLin".
                if (prg == "")
                {
                    prg = "EP";
                }
                if (prg == "VP")
                    return "EvveRel";
                else if (prg == "TP")
                    return "MileVan";
                else if (prg == "EM")
                    return "LorbeVik";
                else if (prg == "NT")
                    return "CymeRa";
                else if (prg == "WD")
                    return "WD Barkod";
                else
                    return "DalvoLin";
            }
        }
        /// <summary>
        /// Unlike ProgramAdi and ProgramAdiFirmaLogo, this ignores PRG and returns the same text
        /// for every edition. For PRG "VP" it gives "dalvolin", while ProgramAdiFirmaLogo gives
        /// "evverel".
        /// </summary>
        public static string ProgramAdiGuncelleme
        {
            get
            {
                return "dalvolin";
            }
        }

        public static string ProgramAdiFirmaLogo
        {
            get
            {
                // This uses the same PRG lookup and empty-to-"EP" rule as ProgramAdi. The returned
                // names are lower case, and for "WD" the name differs from the display name "WD
                // Barkod": it is "calletix". Keep the two lists in step by code, not by name.
                string prg = Reg.Oku("PRG");
                if (prg == "")
                {
                    prg = "EP";
                }
                if (prg == "VP")
                    return "evverel";
                else if (prg == "TP")
                    return "milevan";
                else if (prg == "EM")
                    return "lorbevik";
                else if (prg == "NT")
                    return "cymera";
                else if (prg == "WD")
                    return "calletix";
                else
                    return "dalvolin";
            }
        }
        /// <summary>
        /// Covers the same five codes as ProgramAdi. Any other code, including the empty string,
        /// gets the default site, so unknown and unset editions share one address.
        /// </summary>
        public static string Web
        {
            get
            {
                // This reads the PRG value straight from HKCU\Software\DalvoLin instead of going
                // through Reg.Oku. Convert.ToString turns a missing value (null) into an empty
                // string. An empty string matches no branch, so the default site is returned,
                // which gives the same result as the "EP" rule in ProgramAdi.
                string prg = System.Convert.ToString(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("DalvoLin").GetValue("PRG"));

                if (prg == "VP")
                    return "www.evverel.example";
                else if (prg == "TP")
                    return "www.milevan.example";
                else if (prg == "EM")
                    return "www.lorbevik.example";
                else if (prg == "NT")
                    return "www.cymera.example";
                else if (prg == "WD")
                    return "www.pelrevo.example";
                else
                    return "www.dalvolin.example";
            }
        }
        /// <summary>
        /// Has no EM or NT branch, so those editions get the default colour here even though Web
        /// and the name properties tell them apart. It differs from Renk2 only for VP, which has
        /// its own value in each, and for NP, which only Renk2 tests.
        /// </summary>
        public static Color Renk1
        {
            get
            {
                // Same direct registry read as Web, repeated on every get. The same missing-key
                // exception applies. ColorTranslator.FromHtml parses each "#RRGGBB" string into an
                // opaque Color.
                string prg = System.Convert.ToString(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("DalvoLin").GetValue("PRG"));

                if (prg == "VP")
                    return ColorTranslator.FromHtml("#029939");
                else if (prg == "TP")
                    return ColorTranslator.FromHtml("#B31313");
                else if (prg == "WD")
                    return ColorTranslator.FromHtml("#00A4B9");
                else
                    return ColorTranslator.FromHtml("#FF3414");
            }
        }
        /// <summary>
        /// Differs from Renk2 only in having no VP branch. A VP installation therefore gets the
        /// default colour here but its own colour from Renk2, and the same VP colour from Renk1.
        /// </summary>
        public static Color RenkTuruncu
        {
            get
            {
                string prg = System.Convert.ToString(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("DalvoLin").GetValue("PRG"));

                // NP is tested here and in Renk2, although ProgramAdi has no NP branch. An NP
                // installation is therefore named "DalvoLin" but still gets this colour rather
                // than the default.
                if (prg == "TP")
                    return ColorTranslator.FromHtml("#B31313");
                else if (prg == "NP")
                    return ColorTranslator.FromHtml("#52ACE0");
                else if (prg == "WD")
                    return ColorTranslator.FromHtml("#00A4B9");
                else
                    return ColorTranslator.FromHtml("#FF3414");
            }
        }
        /// <summary>
        /// The colour set with the most branches: VP, TP, NP, WD and a default. EM and NT fall to
        /// the default, as they do in the other two colour properties.
        /// </summary>
        public static Color Renk2
        {
            get
            {
                string prg = System.Convert.ToString(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("DalvoLin").GetValue("PRG"));

                if (prg == "VP")
                    return ColorTranslator.FromHtml("#263547");
                else if (prg == "TP")
                    return ColorTranslator.FromHtml("#B31313");
                else if (prg == "NP")
                    return ColorTranslator.FromHtml("#52ACE0");
                else if (prg == "WD")
                    return ColorTranslator.FromHtml("#00A4B9");
                else
                    return ColorTranslator.FromHtml("#FF3414");
            }
        }
        /// <summary>
        /// Matches Web for TP, EM, NT and WD. VP is the one listed code that yields an empty
        /// string. The default is a longer text that carries contact details instead of Web's bare
        /// default site.
        /// </summary>
        public static string FisAltMarka
        {
            get
            {
                // Reads PRG directly like Web, without the empty-to-"EP" step. An empty value
                // still reaches the final else and yields the default footer.
                string prg = System.Convert.ToString(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("DalvoLin").GetValue("PRG"));

                if (prg == "VP")
                    return "";
                else if (prg == "TP")
                    return "www.milevan.example";
                else if (prg == "EM")
                    return "www.lorbevik.example";
                else if (prg == "NT")
                    return "www.cymera.example";
                else if (prg == "WD")
                    return "www.pelrevo.example";
                else
                    return "dalvolin.example  -  0850 000 00 00";
            }
        }
        /// <summary>
        /// From here on, every property is a static auto-property that only stores what it is
        /// given. Until something assigns them, strings and object references are null (not empty),
        /// bools are false, ints and decimals are 0 and DateTime is DateTime.MinValue. Callers must
        /// not assume any other default.
        /// </summary>
        public static string InposUyari
        {
            get;
            set;
        }
        /// <summary>
        /// Reads as DateTime.MinValue until assigned, so a comparison against it before loading
        /// treats every date as later.
        /// </summary>
        public static DateTime IlkFis
        {
            get;
            set;
        }
        /// <summary>
        /// Starts false. The class grants nothing on its own; any check on it happens in the code
        /// that reads it.
        /// </summary>
        public static bool Admin
        {
            get;
            set;
        }
        /// <summary>
        /// The list reference is null until a caller assigns one, so enumerating it or adding to it
        /// before that throws NullReferenceException. The list is handed out by reference, so
        /// changes made through one reader are seen by all.
        /// </summary>
        public static List<frMenu> Menuler
        {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned. The SmsVatan string properties further down are separate members,
        /// and this class does not copy values between them and this object.
        /// </summary>
        public static VatanSmsAyar VatanSmsAyarim
        {
            get;
            set;
        }

        /// <summary>
        /// A plain int with no increment logic. Any counting is done by the code that sets it.
        /// </summary>
        public static int CagriSayisi
        {
            get;
            set;
        }
        /// <summary>
        /// Versiyon and VersiyonBilgi are independent: setting the int does not fill the string,
        /// and neither is derived from the other here.
        /// </summary>
        public static int Versiyon
        {
            get;
            set;
        }
        public static string VersiyonBilgi
        {
            get;
            set;
        }
        public static string Duyuru
        {
            get;
            set;
        }
        public static string RaporTel
        {
            get;
            set;
        }
        public static bool OdemeTipiResimli
        {
            get;
            set;
        }
        public static bool UrunResimli
        {
            get;
            set;
        }
        public static string GirisArkaplan
        {
            get;
            set;
        }
        public static string PluDosya
        {
            get;
            set;
        }
        public static string MusteriEkraniResim
        {
            get;
            set;
        }
        public static Boolean MusteriEkraniSlayt
        {
            get;
            set;
        }
        public static string RaporLogo
        {
            get;
            set;
        }
        public static string LoginLogo
        {
            get;
            set;
        }
        public static string TeraziPort
        {
            get;
            set;
        }
        public static string CekmecePort
        {
            get;
            set;
        }

        public static string TeraziModel
        {
            get;
            set;
        }
        public static string SatirLedPort
        {
            get;
            set;
        }
        public static string PaygoPort
        {
            get;
            set;
        }
        public static string GirisEkraniRaporu
        {
            get;
            set;
        }
        public static string BarkodTipi
        {
            get;
            set;
        }
        public static bool TabletMutfakFisServis
        {
            get;
            set;
        }
        public static bool CallerId
        {
            get;
            set;
        }
        public static bool CallerIdServis
        {
            get;
            set;
        }
        public static bool FaturadaVarsayilanKdvDahil
        {
            get;
            set;
        }
        public static bool TartimTutarPenceresi
        {
            get;
            set;
        }
        public static bool GarsonSor
        {
            get;
            set;
        }
        public static bool MaliyetHesapla
        {
            get;
            set;
        }
        public static bool TutarParcaliHesapEngelle
        {
            get;
            set;
        }
        public static bool KahveBarkod
        {
            get;
            set;
        }
        public static bool AdisyondaIsimSor
        {
            get;
            set;
        }
        /// <summary>
        /// 0 until assigned. It is kept apart from MerkezSubeId, and nothing here relates the two
        /// values.
        /// </summary>
        public static int SubeId
        {
            get;
            set;
        }
        public static bool SatistaMusteriSec
        {
            get;
            set;
        }

        /// <summary>
        /// Independent flag; turning it on changes no other property in this class.
        /// </summary>
        public static bool CokluFirma
        {
            get;
            set;
        }
        public static bool Ozet
        {
            get;
            set;
        }

        /// <summary>
        /// Uyumsoft and UyumsoftTest are separate flags, and setting the test flag does not set the
        /// main one; any pairing is decided by their readers.
        /// </summary>
        public static bool Uyumsoft
        {
            get;
            set;
        }

        public static bool UyumsoftTest
        {
            get;
            set;
        }
        public static bool AdisyondaMiktarGrupla
        {
            get;
            set;
        }
        public static bool IptaldeSifreSor
        {
            get;
            set;
        }
        public static bool AdisyondaKdvGrubu
        {
            get;
            set;
        }
        public static bool MutfakServisFisi
        {
            get;
            set;
        }
        public static bool BekletOtomatikYazdir
        {
            get;
            set;
        }
        public static bool MutfakFisindeUrunGruplama
        {
            get;
            set;
        }
        public static bool Dokunmatik
        {
            get;
            set;
        }
        public static bool MenuPlusDegil
        {
            get;
            set;
        }
        public static bool MenuAltKategori
        {
            get;
            set;
        }
        public static bool Klavyesiz
        {
            get;
            set;
        }
        /// <summary>
        /// Hugin, Paygo, Inpos, BekoX30TR, Pavo and Maxijett are independent bools, and nothing
        /// here keeps more than one from being true at the same time.
        /// </summary>
        public static bool Hugin
        {
            get;
            set;
        }
        public static bool Paygo
        {
            get;
            set;
        }
        /// <summary>
        /// InposDepartman and InposUyari are separate members, and setting Inpos does not fill
        /// either of them.
        /// </summary>
        public static bool Inpos
        {
            get;
            set;
        }
        public static bool InposDepartman
        {
            get;
            set;
        }
        /// <summary>
        /// The BekoX30TR flags and their string settings (token, serial number, URLs, client ID,
        /// secret, branch) are all stored separately. Strings stay null until assigned, and no
        /// value is checked or combined here.
        /// </summary>
        public static bool BekoX30TR
        {
            get;
            set;
        }
        public static bool BekoX30TRKablosuz
        {
            get;
            set;
        }
        public static bool BekoX30TRKablosuzTest
        {
            get;
            set;
        }
        public static string BekoX30TRKablosuzToken
        {
            get;
            set;
        }
        public static string BekoX30TRKablosuzSeriNo
        {
            get;
            set;
        }
        public static string BekoX30TRSepetModu
        {
            get;
            set;
        }
        public static string BekoX30TRTokenUrl
        {
            get;
            set;
        }
        public static string BekoX30TRBaseUrl
        {
            get;
            set;
        }
        public static string BekoX30TRClientID
        {
            get;
            set;
        }
        public static string BekoX30TRClientSecret
        {
            get;
            set;
        }
        public static string BekoX30TRBranchId
        {
            get;
            set;
        }

        /// <summary>
        /// Pavo, PavoCloud and PavoKapaliBasla are separate flags. PavoFaturaLimit and PavoIslemNo
        /// below are plain ints with no link to them.
        /// </summary>
        public static bool Pavo
        {
            get;
            set;
        }
        public static bool PavoCloud
        {
            get;
            set;
        }
        public static bool PavoKapaliBasla
        {
            get;
            set;
        }
        public static bool Maxijett
        {
            get;
            set;
        }
        public static bool MaxijettTest
        {
            get;
            set;
        }
        public static bool OtoCekmece
        {
            get;
            set;
        }
        public static bool ParaUstu
        {
            get;
            set;
        }
        public static bool SatistaSatirToplamlari
        {
            get;
            set;
        }
        public static bool KategoriCiftSira
        {
            get;
            set;
        }
        public static bool OzelMutfak
        {
            get;
            set;
        }
        public static bool PaketteMutfakFisiBasma
        {
            get;
            set;
        }

        public static bool ZRaporundaTarihSor
        {
            get;
            set;
        }
        public static bool IptaldeAciklamaSor
        {
            get;
            set;
        }
        /// <summary>
        /// A separate property, IkramAciklamaSor, exists further down with a near-identical name.
        /// The two are independent stores, so setting one leaves the other unchanged.
        /// </summary>
        public static bool IkramdaAciklamaSor
        {
            get;
            set;
        }
        /// <summary>
        /// Independent of PaketteMutfakFisiBasma above; setting one does not change the other.
        /// </summary>
        public static bool MutfakFisiBasma
        {
            get;
            set;
        }
        public static bool BekletButonuGorunur
        {
            get;
            set;
        }
        public static bool SatisOtomatikYazdir
        {
            get;
            set;
        }
        /// <summary>
        /// TepsiKoliGoster and TepsiKoli are two independent bools; this class does not keep them
        /// in step.
        /// </summary>
        public static bool TepsiKoliGoster
        {
            get;
            set;
        }
        public static bool GuncellemeYap
        {
            get;
            set;
        }
        public static bool SubeyeAitCariler
        {
            get;
            set;
        }
        public static bool SatistaUretimEkrani
        {
            get;
            set;
        }
        public static bool AdisyonOnizleme
        {
            get;
            set;
        }
        public static bool DebugTest
        {
            get;
            set;
        }
        public static string Tema
        {
            get;
            set;
        }
        public static string MasaTakipRenk
        {
            get;
            set;
        }
        public static bool PerakendeSatisaIzinVerme
        {
            get;
            set;
        }
        public static bool TransferFisiOtomatik
        {
            get;
            set;
        }
        public static bool TransferFisiCiftYazdir
        {
            get;
            set;
        }
        public static bool KritikSeviyeUyarisi
        {
            get;
            set;
        }
        public static bool FisIcerikGrupla
        {
            get;
            set;
        }
        public static bool UrunSatisMiktarlari
        {
            get;
            set;
        }
        public static bool VeresiyeDetaylari
        {
            get;
            set;
        }
        public static bool AcikHesapDetaylari
        {
            get;
            set;
        }
        public static bool MasrafDetaylari
        {
            get;
            set;
        }
        public static bool CariDetaylari
        {
            get;
            set;
        }
        public static bool ZStoklar
        {
            get;
            set;
        }
        public static bool ZStokIslemleri
        {
            get;
            set;
        }
        public static bool CariBazliToplamlar
        {
            get;
            set;
        }
        public static bool IkramDetaylari
        {
            get;
            set;
        }
        public static bool IptalDetaylari
        {
            get;
            set;
        }
        public static string SertifikaMetni
        {
            get;
            set;
        }
        public static string QRLink
        {
            get;
            set;
        }
        public static string GarsonEthernet
        {
            get;
            set;
        }
        public static string GarsonIP
        {
            get;
            set;
        }
        public static string GarsonModemIP
        {
            get;
            set;
        }
        public static string Adres1
        {
            get;
            set;
        }
        public static string Adres2
        {
            get;
            set;
        }
        public static string Telefon
        {
            get;
            set;
        }
        public static string CekSenetTipi
        {
            get;
            set;
        }
        public static bool MasaKapanistaTezgah
        {
            get;
            set;
        }

        public static bool SiparisOnaydaMusteriyeSms
        {
            get;
            set;
        }

        public static bool SatisEkranindaSaat
        {
            get;
            set;
        }

        public static bool YeniSatirlarYesilOlmasin
        {
            get;
            set;
        }
        public static bool RaporSifreSor
        {
            get;
            set;
        }

        public static bool RaporV2
        {
            get;
            set;
        }
        public static bool CariTriggerKullanma
        {
            get;
            set;
        }
        public static bool AlisFiyatiKdvli
        {
            get;
            set;
        }
        public static bool UrunKoduZorunlu
        {
            get;
            set;
        }
        public static bool YonTuslariYerineIskontoVeKK
        {
            get;
            set;
        }
        public static bool KategoriOtomatikSecilmesin
        {
            get;
            set;
        }
        public static bool BeklettePlasiyerSec
        {
            get;
            set;
        }
        public static bool MasaAdindaIsimSor
        {
            get;
            set;
        }
        public static bool FiyatsizUrunleriGoster
        {
            get;
            set;
        }
        public static bool MasadaUstuneEkleme
        {
            get;
            set;
        }
        public static bool OdemeTipindeOnayAl
        {
            get;
            set;
        }

        public static bool VakitBitmeSesi
        {
            get;
            set;
        }
        public static bool VakitBitmeMasaRenk
        {
            get;
            set;
        }
        public static bool AlmanModu
        {
            get;
            set;
        }
        public static bool PaketlerListeSeklinde
        {
            get;
            set;
        }
        public static bool PaketteOdemeTipiSor
        {
            get;
            set;
        }
        public static bool BekletteMasaZorunlu
        {
            get;
            set;
        }
        public static bool SiparisiUstuneEkle
        {
            get;
            set;
        }
        public static bool YazdirmaServisi
        {
            get;
            set;
        }
        public static bool MasaNot
        {
            get;
            set;
        }
        public static bool OtomatikPool
        {
            get;
            set;
        }
        public static bool KartCekimiSorma
        {
            get;
            set;
        }
        public static bool StokDegeriSatisFiyatindan
        {
            get;
            set;
        }
        public static bool BarkodBulunamadigindaKayit
        {
            get;
            set;
        }
        public static bool SatistaMustahsilSor
        {
            get;
            set;
        }
        public static bool BktsAktif
        {
            get;
            set;
        }
        /// <summary>
        /// Plain bool with no logic, like the surrounding flags.
        /// </summary>
        public static bool CZSTSFSSLMS
        {
            get;
            set;
        }
        public static String OzelBarkodBaslangic
        {
            get;
            set;
        }
        public static String UrunButtonRenk
        {
            get;
            set;
        }
        public static String LoginKonum
        {
            get;
            set;
        }
        public static String LoginSeffaflik
        {
            get;
            set;
        }
        public static bool TepsiKoli
        {
            get;
            set;
        }
        public static bool BarkodSes
        {
            get;
            set;
        }
        public static bool StokSayimdaDevir
        {
            get;
            set;
        }
        public static bool AlsGramUyari
        {
            get;
            set;
        }
        public static bool BarkodSatirlariAyir
        {
            get;
            set;
        }
        public static bool KGTeraziSatislariGrupla
        {
            get;
            set;
        }
        public static bool OzelBarkodKullanimi
        {
            get;
            set;
        }
        public static bool OtomatikDara
        {
            get;
            set;
        }
        public static bool TeraziEksiyeDusmesin
        {
            get;
            set;
        }
        /// <summary>
        /// Typed as string, so any numeric use needs parsing by the reader; null until assigned.
        /// </summary>
        public static String AcDelay
        {
            get;
            set;
        }
        /// <summary>
        /// Int, 0 until assigned.
        /// </summary>
        public static int ParamNo
        {
            get;
            set;
        }
        /// <summary>
        /// The Vatan and NetGsm SMS flags are independent, and several can be true together; this
        /// class enforces no choice between them.
        /// </summary>
        public static bool SmsVatan
        {
            get;
            set;
        }
        public static bool smsNetGsmFisSilSonrasi
        {
            get;
            set;
        }
        public static bool smsNetGsmSatisSonrasi
        {
            get;
            set;
        }
        public static bool smsNetGsm
        {
            get;
            set;
        }

        public static String SmsVatanMusteriNo
        {
            get;
            set;
        }
        public static String SmsVatanKullaniciAdi
        {
            get;
            set;
        }
        public static String SmsVatanSifre
        {
            get;
            set;
        }
        public static String SmsVatanOrjinator
        {
            get;
            set;
        }

        public static String SmsNetGsmBaslik
        {
            get;
            set;
        }
        public static String SmsNetGsmKullanici
        {
            get;
            set;
        }
        public static String SmsNetGsmParola
        {
            get;
            set;
        }
        public static String SmsNetGsmTelefonlar
        {
            get;
            set;
        }
        /// <summary>
        /// Template strings are stored as given; no placeholder is checked or filled here.
        /// </summary>
        public static String SmsFaturaSablon
        {
            get;
            set;
        }
        public static String SmsFaturaSablonIskontolu
        {
            get;
            set;
        }
        public static String smsKasaSablon
        {
            get;
            set;
        }
        public static String smsBilgilendirmeSablon
        {
            get;
            set;
        }
        public static String smsYasalUyari
        {
            get;
            set;
        }
        public static bool FaturadaKantarFisi
        {
            get;
            set;
        }
        public static bool TezgahFiyatKullan
        {
            get;
            set;
        }
        public static bool YeniIskonto
        {
            get;
            set;
        }
        /// <summary>
        /// eFaturaTicari1 and its variants are independent flags. The Ticari1 key, ID, department
        /// and OKC strings are null until assigned and are not validated here.
        /// </summary>
        public static bool eFaturaTicari1
        {
            get;
            set;
        }
        public static bool eIrsaliyeTicari1
        {
            get;
            set;
        }
        public static bool eFaturaTicari1Arsivsiz
        {
            get;
            set;
        }
        public static bool eFaturaTicari1KKsiz
        {
            get;
            set;
        }
        public static bool eFaturaTicari1YazdirSor
        {
            get;
            set;
        }
        public static string Ticari1ApiKey
        {
            get;
            set;
        }
        public static string Ticari1SecretKey
        {
            get;
            set;
        }
        public static string Ticari1MusteriId
        {
            get;
            set;
        }
        public static string Ticari1Dept
        {
            get;
            set;
        }
        public static string Ticari1OkcNo
        {
            get;
            set;
        }
        /// <summary>
        /// eFatura, eMustahsil and the EFTest, EMTest and ESTest flags are independent; a test flag
        /// does not switch on the matching feature.
        /// </summary>
        public static bool eFatura
        {
            get;
            set;
        }
        public static bool eMustahsil
        {
            get;
            set;
        }
        public static bool EFTest
        {
            get;
            set;
        }
        public static bool EMTest
        {
            get;
            set;
        }
        public static bool ESTest
        {
            get;
            set;
        }
        public static string EFSeri
        {
            get;
            set;
        }
        public static string EMSeri
        {
            get;
            set;
        }
        /// <summary>
        /// EFSira and EMSira only store a number and never advance it. Any increment after issuing
        /// a document has to be written back by the caller.
        /// </summary>
        public static int EFSira
        {
            get;
            set;
        }
        public static int EMSira
        {
            get;
            set;
        }
        /// <summary>
        /// An int, so only whole numbers can be stored; 0 until assigned.
        /// </summary>
        public static int KuverYuzde
        {
            get;
            set;
        }
        /// <summary>
        /// Decimal, 0 until assigned, so a comparison against it before loading lets any
        /// non-negative amount through.
        /// </summary>
        public static decimal DepozitoMinTutar
        {
            get;
            set;
        }

        /// <summary>
        /// EFPK and EMPK are stored strings with no format check here.
        /// </summary>
        public static string EFPK
        {
            get;
            set;
        }
        public static string EMPK
        {
            get;
            set;
        }
        public static String eFaturaFirmaKodu
        {
            get;
            set;
        }

        public static String eFaturaKullaniciAdi
        {
            get;
            set;
        }
        public static String eFaturaParola
        {
            get;
            set;
        }
        public static String PaygoIP
        {
            get;
            set;
        }
        public static String HuginIpNumarasi
        {
            get;
            set;
        }
        public static String HuginSeriNo
        {
            get;
            set;
        }
        public static String HuginTcpPort
        {
            get;
            set;
        }
        public static String InposSeriNo
        {
            get;
            set;
        }
        public static String EkYazici
        {
            get;
            set;
        }
        public static String MaxijettKullaniciAdi
        {
            get;
            set;
        }
        public static String MaxijettParola
        {
            get;
            set;
        }
        public static String MaxijettStoreId
        {
            get;
            set;
        }
        public static string BktsKullaniciAdi
        {
            get;
            set;
        }
        public static string BktsParola
        {
            get;
            set;
        }
        public static string BktsUrl
        {
            get;
            set;
        }
        public static string BktsToken
        {
            get;
            set;
        }
        public static string BktsFirmaAdi
        {
            get;
            set;
        }
        public static string BktsKey
        {
            get;
            set;
        }
        public static string BktsGln
        {
            get;
            set;
        }
        /// <summary>
        /// Int, 0 until assigned, like the other ids in this class.
        /// </summary>
        public static int MenuFirmaId
        {
            get;
            set;
        }
        /// <summary>
        /// The size, height and count properties below are plain ints that start at 0. Nothing here
        /// clamps them or supplies a fallback.
        /// </summary>
        public static int PaketFisYukseklik
        {
            get;
            set;
        }
        public static int PaketFisGenislik
        {
            get;
            set;
        }
        /// <summary>
        /// Three independent ints; this class neither checks them for consistency nor uses them.
        /// </summary>
        public static int QrUyariMilisaniye
        {
            get;
            set;
        }
        public static int QrUyariSayisi
        {
            get;
            set;
        }
        public static int QrUyariAralikSaniye
        {
            get;
            set;
        }
        public static int SatisListesiGenislik
        {
            get;
            set;
        }
        public static int PaketSalonFisYukseklik
        {
            get;
            set;
        }
        public static int UrunButonYukseklik
        {
            get;
            set;
        }
        public static int UrunButonGenislik
        {
            get;
            set;
        }
        public static int MasaButonYukseklik
        {
            get;
            set;
        }
        public static int MasaButonGenislik
        {
            get;
            set;
        }
        public static int OdemeTipiYukseklik
        {
            get;
            set;
        }
        public static int KategoriYukseklik
        {
            get;
            set;
        }
        /// <summary>
        /// Int limit, 0 until assigned; nothing here compares amounts against it.
        /// </summary>
        public static int PavoFaturaLimit
        {
            get;
            set;
        }
        public static int VadeHatirlatGunSayisi
        {
            get;
            set;
        }
        public static int RaporYuzde
        {
            get;
            set;
        }
        public static int SlaytSn
        {
            get;
            set;
        }
        /// <summary>
        /// Int, so a fractional limit cannot be held; 0 until assigned.
        /// </summary>
        public static int IskontoLimiti
        {
            get;
            set;
        }
        /// <summary>
        /// Like SubeId, 0 until assigned, with no link to SubeId enforced here.
        /// </summary>
        public static int MerkezSubeId
        {
            get;
            set;
        }
        /// <summary>
        /// The central server name, user and password are stored as separate strings. This class
        /// builds no connection string from them.
        /// </summary>
        public static string MerkezSqlSunucu
        {
            get;
            set;
        }
        public static string MerkezSqlKullanici
        {
            get;
            set;
        }
        public static string MerkezSqlParola
        {
            get;
            set;
        }
        public static string Firma
        {
            get;
            set;
        }
        public static string Dilim
        {
            get;
            set;
        }
        public static Boolean GarsonIptalEdebilsin
        {
            get;
            set;
        }
        public static Boolean IkramAciklamaSor
        {
            get;
            set;
        }
        public static Boolean OzelAcilisSaatiKullan
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as text and not parsed here, whether or not OzelAcilisSaatiKullan is set.
        /// </summary>
        public static string AcilisSaati
        {
            get;
            set;
        }
        public static Boolean UrundeFiyatGoster
        {
            get;
            set;
        }
        public static Boolean MasadaGarsonGoster
        {
            get;
            set;
        }
        public static Boolean MasadaTutarGoster
        {
            get;
            set;
        }
        public static Boolean MasadaGecenSureGoster
        {
            get;
            set;
        }
        /// <summary>
        /// Int, 0 until assigned.
        /// </summary>
        public static int Doviz
        {
            get;
            set;
        }

        /// <summary>
        /// Only stores the last number it is given and does not increment it. PavoIslemNo below
        /// works the same way.
        /// </summary>
        public static int SonFisNo
        {
            get;
            set;
        }
        public static int PavoIslemNo
        {
            get;
            set;
        }
        /// <summary>
        /// Null until assigned, like Menuler. It is independent of the single-printer strings
        /// MutfakYazici, PosYazici, FaturaYazici and BarkodYazici further down.
        /// </summary>
        public static List<frYazici> Yazicilar
        {
            get;
            set;
        }
        public static int MasaMesgulDakika
        {
            get;
            set;
        }
        /// <summary>
        /// Object reference, null until assigned; readers must check before using members.
        /// </summary>
        public static frDepo AnaDepo
        {
            get;
            set;
        }

        /// <summary>
        /// Each series string and its sequence int are stored separately, and nothing here advances
        /// a sequence or ties it to its series.
        /// </summary>
        public static string IrsaliyeSeri
        {
            get;
            set;
        }
        public static int IrsaliyeSira
        {
            get;
            set;
        }
        public static string FaturaSeri
        {
            get;
            set;
        }
        public static int FaturaSira
        {
            get;
            set;
        }
        /// <summary>
        /// Null until assigned, like AnaDepo.
        /// </summary>
        public static frCari Subem
        {
            get;
            set;
        }
        /// <summary>
        /// Kept apart from FaturaSira; setting one does not reset or update the other.
        /// </summary>
        public static int FaturaSiraIlk
        {
            get;
            set;
        }
        public static bool SadeMutfakFisi
        {
            get;
            set;
        }
        public static bool SadeAdisyon
        {
            get;
            set;
        }
        public static bool CiftMutfakFisi
        {
            get;
            set;
        }
        public static bool MutfakFisindeLokasyon
        {
            get;
            set;
        }
        public static bool UrunBazliMutfakFisi
        {
            get;
            set;
        }
        public static bool KisiSayisiSor
        {
            get;
            set;
        }
        /// <summary>
        /// MusteriEkrani and MusteriEkraniAktif are separate bools; one is not derived from the
        /// other.
        /// </summary>
        public static bool MusteriEkrani
        {
            get;
            set;
        }
        public static bool MusteriEkraniAktif
        {
            get;
            set;
        }
        public static string MutfakYazici
        {
            get;
            set;
        }
        public static string PosYazici
        {
            get;
            set;
        }
        public static string FaturaYazici
        {
            get;
            set;
        }
        public static string BarkodYazici
        {
            get;
            set;
        }
        /// <summary>
        /// Each design name is a plain string, null until assigned, with no check that it names
        /// anything existing.
        /// </summary>
        public static string DizaynSevkFatura
        {
            get;
            set;
        }
        public static string DizaynSevkIrsaliye
        {
            get;
            set;
        }
        public static string DizaynCariFatura
        {
            get;
            set;
        }
        public static string OzelBarkodDizayn
        {
            get;
            set;
        }
        public static string RafEtiketiDizayn
        {
            get;
            set;
        }
        public static string DizaynEF
        {
            get;
            set;
        }
        public static string DizaynEA
        {
            get;
            set;
        }
        public static string DizaynEM
        {
            get;
            set;
        }
        /// <summary>
        /// SonKategId and SonAltKategId are independent ints, both 0 until assigned.
        /// </summary>
        public static int SonKategId
        {
            get;
            set;
        }
        public static int SonAltKategId
        {
            get;
            set;
        }
        /// <summary>
        /// Sets both CurrentCulture and CurrentUICulture of the calling thread only; other threads
        /// keep their own cultures. Returns true whether the culture came from the record or from
        /// the tr-TR fallback, so a true result does not show which path ran. Returns false on any
        /// exception.
        /// </summary>
        public static bool DilAyarla(SqlConnection con, int dilId)
        {
            try
            {
                // An exception from VT.DilSec is caught below and gives false, and the thread's
                // cultures are then left as they were.
                frDil dr = VT.DilSec(con, dilId);
                // A null record is not an error: it selects the tr-TR fallback. Worked case: a
                // record whose CultureCode is "en-US" sets en-US, and no record for dilId sets
                // tr-TR.
                if (dr != null)
                {
                    // CultureInfo throws when CultureCode is null or not a culture name the system
                    // knows. The catch turns that into a false result instead of an exception.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(dr.CultureCode);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(dr.CultureCode);
                }
                else
                {
                    // Reached only when DilSec returns null, not when it throws, so a failed
                    // lookup and a missing record end differently.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
                }
                return true;
            }
            catch (Exception)
            {
                // Swallows every exception type, so a caller sees only false and never the cause.
                return false;
            }
        }
    }
}
