-- Database schema of the Restoran POS (RESTORAN) and of the central databases (DALVOLIN, EPRAPOR,
-- AZPOSRAPOR, ROCMOBIL, ROCMOBILEKSTRE, ROLMOBIL, QRMENU, QRMENUAZPOS, EPLOG, YKSLOG).
-- The same file is loaded into every one of these databases. Columns follow the SQL in
-- 001_Lib/src and 002_GarsonWebYeni/src and the model classes Dapper maps them to.

-- POS: sale lines (one row per ordered product); FisNo groups the lines of one bill; KasiyerId is NULL while the bill is open
CREATE TABLE [dbo].[frFis] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [SatisFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Aciklama] nvarchar(max) NULL,
    [Ikram] bit NOT NULL DEFAULT 0,
    [Iptal] bit NOT NULL DEFAULT 0,
    [Yazdirildi] bit NOT NULL DEFAULT 0,
    [Alindi] bit NOT NULL DEFAULT 0,
    [MasaId] int NOT NULL DEFAULT 0,
    [GarsonId] int NOT NULL DEFAULT 0,
    [CariId] int NOT NULL DEFAULT 0,
    [KasiyerId] int NULL,
    [DepoId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [SubeId] int NOT NULL DEFAULT 0,
    [BasketID] nvarchar(250) NULL
)
GO
-- bill-number counter used by VT.YeniFis (one row)
CREATE TABLE [dbo].[frFisSayac] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SonFisNo] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frFisIlave] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisId] int NOT NULL DEFAULT 0,
    [FisNo] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [IlaveId] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0,
    [Gon] bit NOT NULL DEFAULT 0
)
GO
-- extras offered with a product
CREATE TABLE [dbo].[frIlave] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UrunId] int NOT NULL DEFAULT 0,
    [Ilave] nvarchar(250) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0
)
GO
-- bill discounts; Odeme = discount given at payment
CREATE TABLE [dbo].[frFisIskonto] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Odeme] bit NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frYeniIskonto] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Oran] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frFisKuver] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [Kuver] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
-- payments; OdemeTipiId 0 = cash, otherwise a frCari row (bank/card); KullaniciId = cashier
CREATE TABLE [dbo].[frOdeme] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [OdemeTipiId] int NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariId] int NOT NULL DEFAULT 0,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [SubeId] int NOT NULL DEFAULT 0
)
GO
-- kitchen ticket queue read by the printer service (table, waiter, note: through FisId -> frFis)
CREATE TABLE [dbo].[frTabletMutfak] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisId] int NOT NULL DEFAULT 0,
    [FisNo] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Iptal] bit NOT NULL DEFAULT 0,
    [Onaylandi] bit NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE()
)
GO
-- bill print queue
CREATE TABLE [dbo].[frTabletAdisyon] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [Yazdirildi] bit NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE()
)
GO
CREATE TABLE [dbo].[frMasa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Masa] nvarchar(250) NULL,
    [SalonId] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0,
    [Aktif] bit NOT NULL DEFAULT 1,
    [DurumId] int NOT NULL DEFAULT 0,
    [Genislik] int NOT NULL DEFAULT 0,
    [GeciciAd] nvarchar(250) NULL
)
GO
-- Tip: 1 Masa, 2 Paket, 3 Beklet
CREATE TABLE [dbo].[frSalon] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Salon] nvarchar(250) NULL,
    [Tip] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frKullanici] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ad] nvarchar(250) NULL,
    [Parola] nvarchar(250) NULL,
    [Aktif] bit NOT NULL DEFAULT 1,
    [YetkiTipi] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frKullaniciLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [Tablo] nvarchar(250) NULL,
    [Islem] nvarchar(250) NULL,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [LocalIp] nvarchar(250) NULL,
    [TabloId] int NOT NULL DEFAULT 0,
    [PcAdi] nvarchar(250) NULL,
    [PcKullanici] nvarchar(250) NULL,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
-- accounts; Tip 1 Tedarikci, 2 Perakende, 4 Bayi, 5 Banka, 7 Sube, 8 Personel
CREATE TABLE [dbo].[frCari] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ad] nvarchar(250) NULL,
    [Tip] int NOT NULL DEFAULT 0,
    [Aktif] bit NOT NULL DEFAULT 1,
    [MasterSube] bit NOT NULL DEFAULT 0,
    [Unvan] nvarchar(250) NULL,
    [VD] nvarchar(250) NULL,
    [VN] nvarchar(250) NULL,
    [Adres] nvarchar(max) NULL,
    [FaturaAdresi] nvarchar(max) NULL,
    [Il] nvarchar(250) NULL,
    [Ilce] nvarchar(250) NULL,
    [Mail1] nvarchar(250) NULL,
    [Mail2] nvarchar(250) NULL,
    [Mail3] nvarchar(250) NULL,
    [Gsm1] nvarchar(250) NULL,
    [Gsm2] nvarchar(250) NULL,
    [Gsm3] nvarchar(250) NULL,
    [Tel1] nvarchar(250) NULL,
    [Tel2] nvarchar(250) NULL,
    [Tel3] nvarchar(250) NULL,
    [SiraNo] int NOT NULL DEFAULT 0
)
GO
-- account balances kept by VT.CariListYenileTek
CREATE TABLE [dbo].[frListCari] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CariId] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [BorcBakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [AlacakBakiye] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frAcilisBakiye] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SubeId] int NOT NULL DEFAULT 0,
    [CariId] int NOT NULL DEFAULT 0,
    [AcilisBorc] decimal(18,2) NOT NULL DEFAULT 0,
    [AcilisAlacak] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frCariEkstre] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL,
    [Aciklama] nvarchar(max) NULL,
    [Borc] decimal(18,2) NOT NULL DEFAULT 0,
    [Alacak] decimal(18,2) NOT NULL DEFAULT 0,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [SeriNo] nvarchar(250) NULL,
    [SiraNo] nvarchar(250) NULL,
    [CariId] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frCariFaturaliEkstre] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL,
    [Aciklama] nvarchar(max) NULL,
    [SatisTutari] decimal(18,2) NOT NULL DEFAULT 0,
    [AlisTutari] decimal(18,2) NOT NULL DEFAULT 0,
    [Tahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [Odeme] decimal(18,2) NOT NULL DEFAULT 0,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [CariId] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frKasaDevir] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL,
    [NakitGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [NakitGider] decimal(18,2) NOT NULL DEFAULT 0,
    [BankaGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [BankaGider] decimal(18,2) NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frSmsLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL,
    [CariId] int NOT NULL DEFAULT 0,
    [Telefon] nvarchar(250) NULL,
    [Mesaj] nvarchar(max) NULL,
    [Iletildi] bit NOT NULL DEFAULT 0,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [SmsKimlik] nvarchar(250) NULL,
    [Tipi] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frUrun] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UrunAdi] nvarchar(250) NULL,
    [UrunKodu] nvarchar(250) NULL,
    [TezgahFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [MasaFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [PaketFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Pos] bit NOT NULL DEFAULT 0,
    [AramadaGizle] bit NOT NULL DEFAULT 0,
    [QRGorunmesin] bit NOT NULL DEFAULT 0,
    [KategoriId] int NOT NULL DEFAULT 0,
    [AltKategoriId] int NOT NULL DEFAULT 0,
    [BirimId] int NOT NULL DEFAULT 0,
    [KdvId] int NOT NULL DEFAULT 0,
    [Tipi] int NOT NULL DEFAULT 0,
    [Kisim] int NOT NULL DEFAULT 0,
    [SatisDepoId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frKategori] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Kategori] nvarchar(250) NULL,
    [Aktif] bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE [dbo].[frAltKategori] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KategoriId] int NOT NULL DEFAULT 0,
    [AltKategori] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frBirim] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Birim] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frSubeFiyat] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UrunId] int NOT NULL DEFAULT 0,
    [TezgahFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [MasaFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [PaketFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frSubeKodsuzList] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UrunId] int NOT NULL DEFAULT 0,
    [Tip] nvarchar(250) NULL,
    [TipDetay] nvarchar(250) NULL,
    [Kod] nvarchar(250) NULL,
    [Ad] nvarchar(250) NULL,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frOpsiyon] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UrunId] int NOT NULL DEFAULT 0,
    [OpsiyonAdi] nvarchar(250) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [SiraNo] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frFisTemps] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisId] int NOT NULL DEFAULT 0,
    [FisNo] int NOT NULL DEFAULT 0,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [Birim] nvarchar(250) NULL,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [SalonMasa] nvarchar(250) NULL,
    [SiparisTarihi] datetime NULL,
    [SilinmeTarihi] datetime NULL,
    [GarsonAdi] nvarchar(250) NULL,
    [SilenKasiyer] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL,
    [Ikram] bit NOT NULL DEFAULT 0,
    [Iptal] bit NOT NULL DEFAULT 0,
    [Yazdirildi] bit NOT NULL DEFAULT 0,
    [CariAdi] nvarchar(250) NULL,
    [Tipi] nvarchar(250) NULL,
    [PcAdi] nvarchar(250) NULL,
    [LocalIp] nvarchar(250) NULL,
    [PcKullanici] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frPaketFis] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0,
    [CariId] int NOT NULL DEFAULT 0,
    [PaketciId] int NOT NULL DEFAULT 0,
    [GelAl] bit NOT NULL DEFAULT 0,
    [GonderimTarihi] datetime NULL,
    [GonderimSaatId] int NOT NULL DEFAULT 0,
    [SiparisNot] nvarchar(max) NULL,
    [OdemeTipiId] int NOT NULL DEFAULT 0,
    [MaxijettId] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frGonderimSaat] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GonderimSaat] nvarchar(250) NULL,
    [Aktif] bit NOT NULL DEFAULT 1,
    [SubeId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frQrSiparis] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MasaId] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [Aciklama] nvarchar(max) NULL,
    [Miktar] int NOT NULL DEFAULT 0,
    [Onaylandi] bit NOT NULL DEFAULT 0,
    [Vazgecildi] bit NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [OnayTarih] datetime NULL
)
GO
CREATE TABLE [dbo].[frYazici] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ad] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frTepsi] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ad] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frCekOdeme] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CekId] int NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Tarih] datetime NULL
)
GO
-- invoices; Tip 1 = purchase; EvrakTipi 1 Fis, 2 Irsaliye, 3 Fatura
CREATE TABLE [dbo].[frFatura] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SubeId] int NOT NULL DEFAULT 0,
    [CariId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [EvrakTipi] int NOT NULL DEFAULT 0,
    [Tip] int NOT NULL DEFAULT 0,
    [Elektronik] bit NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [FatNo] nvarchar(250) NULL,
    [SiraNo] nvarchar(250) NULL,
    [KdvDahil] bit NOT NULL DEFAULT 0,
    [VadeTarihi] datetime NULL,
    [ToplamTutar] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frFaturaDetay] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FaturaId] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Toplam] decimal(18,2) NOT NULL DEFAULT 0,
    [Isk1] decimal(18,2) NOT NULL DEFAULT 0,
    [Isk2] decimal(18,2) NOT NULL DEFAULT 0,
    [Isk3] decimal(18,2) NOT NULL DEFAULT 0,
    [KdvOran] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frIptalSebep] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Ad] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frIkramSebep] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Ad] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frMola] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [KullaniciAdi] nvarchar(250) NULL,
    [BaslangicTarihi] datetime NULL,
    [PlanlananSure] int NOT NULL DEFAULT 0,
    [MolaTipi] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL,
    [SubeId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [BitisTarihi] datetime NULL,
    [Sure] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frDepoTransfer] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KaynakId] int NOT NULL DEFAULT 0,
    [HedefId] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Maliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [Donusum] bit NOT NULL DEFAULT 0,
    [OrjUrunId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL
)
GO
CREATE TABLE [dbo].[frBarkodBas] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UrunAdi] nvarchar(250) NULL,
    [Fiyat] nvarchar(250) NULL,
    [Barkod] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frTyz] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MrkAd] nvarchar(250) NULL,
    [MrkKod] nvarchar(250) NULL,
    [MrkTip] nvarchar(250) NULL,
    [AlsAd] nvarchar(250) NULL,
    [AlsKod] nvarchar(250) NULL,
    [HtyAd] nvarchar(250) NULL,
    [HtyKod] nvarchar(250) NULL,
    [BstAd] nvarchar(250) NULL,
    [BstKod] nvarchar(250) NULL,
    [GzeAd] nvarchar(250) NULL,
    [GzeKod] nvarchar(250) NULL,
    [AtaAd] nvarchar(250) NULL,
    [AtaKod] nvarchar(250) NULL,
    [AdlAd] nvarchar(250) NULL,
    [AdlKod] nvarchar(250) NULL,
    [KsyAd] nvarchar(250) NULL,
    [KsyKod] nvarchar(250) NULL,
    [BarAd] nvarchar(250) NULL,
    [BarKod] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frAracSatis] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FisNo] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [UrunId] int NOT NULL DEFAULT 0,
    [Miktar] int NOT NULL DEFAULT 0,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frBktsGelenBildirim] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BaslikId] nvarchar(250) NULL,
    [IslemiYapanGln] nvarchar(250) NULL,
    [AliciGln] nvarchar(250) NULL,
    [DokumanNo] nvarchar(250) NULL,
    [Tarih] datetime NULL,
    [BaslikDurumu] nvarchar(250) NULL,
    [IslemTuru] nvarchar(250) NULL,
    [UrunSayisi] int NOT NULL DEFAULT 0,
    [GonderenFirma] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frBktsGelenBildirimDetay] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GelenBildirimId] int NOT NULL DEFAULT 0,
    [DetayId] nvarchar(250) NULL,
    [UrunKarekod] nvarchar(250) NULL,
    [UrunGtin] nvarchar(250) NULL,
    [PartiNo] nvarchar(250) NULL,
    [SeriNo] nvarchar(250) NULL,
    [UretimTarihi] datetime NULL,
    [SKT] datetime NULL,
    [SonIslemTuru] nvarchar(250) NULL,
    [PaletNo] nvarchar(250) NULL,
    [KoliNo] nvarchar(250) NULL,
    [Durum] nvarchar(250) NULL,
    [UrunId] int NOT NULL DEFAULT 0
)
GO
-- named settings read and written by VT.ParamCek / VT.ParamYaz
CREATE TABLE [dbo].[frParametre] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ad] nvarchar(250) NULL,
    [Deger] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Dil] nvarchar(250) NULL,
    [CultureCode] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frBekoCallBack] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [TerminalId] nvarchar(250) NULL,
    [BasketId] nvarchar(250) NULL,
    [Status] int NOT NULL DEFAULT 0,
    [Message] nvarchar(max) NULL,
    [Nakit] decimal(18,2) NOT NULL DEFAULT 0,
    [Kart] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Detay] nvarchar(max) NULL,
    [Form] nvarchar(250) NULL,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Kullanici] int NOT NULL DEFAULT 0,
    [Islem] nvarchar(250) NULL,
    [Exc] nvarchar(max) NULL,
    [FirmaAdi] nvarchar(250) NULL,
    [LocalIp] nvarchar(250) NULL,
    [SubeId] int NOT NULL DEFAULT 0,
    [SubeAdi] nvarchar(250) NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Gon] bit NULL
)
GO
CREATE TABLE [dbo].[frTestLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Detay] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frAzposDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [az] nvarchar(max) NULL,
    [tr] nvarchar(max) NULL,
    [ru] nvarchar(max) NULL,
    [en] nvarchar(max) NULL,
    [ar] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frEnderPosDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [az] nvarchar(max) NULL,
    [tr] nvarchar(max) NULL,
    [ru] nvarchar(max) NULL,
    [en] nvarchar(max) NULL,
    [ar] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frEpDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [tr] nvarchar(max) NULL,
    [en] nvarchar(max) NULL,
    [de] nvarchar(max) NULL,
    [fr] nvarchar(max) NULL,
    [it] nvarchar(max) NULL,
    [nl] nvarchar(max) NULL,
    [ru] nvarchar(max) NULL,
    [pl] nvarchar(max) NULL,
    [az] nvarchar(max) NULL,
    [ar] nvarchar(max) NULL,
    [es] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frBelrivexDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [az] nvarchar(max) NULL,
    [tr] nvarchar(max) NULL,
    [en] nvarchar(max) NULL,
    [ru] nvarchar(max) NULL,
    [ar] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frQuavorioPosDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [tr] nvarchar(max) NULL,
    [az] nvarchar(max) NULL,
    [en] nvarchar(max) NULL,
    [ru] nvarchar(max) NULL,
    [ar] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frDalvoLinDil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [tr] nvarchar(max) NULL,
    [en] nvarchar(max) NULL,
    [de] nvarchar(max) NULL,
    [fr] nvarchar(max) NULL,
    [it] nvarchar(max) NULL,
    [nl] nvarchar(max) NULL,
    [ru] nvarchar(max) NULL,
    [pl] nvarchar(max) NULL,
    [az] nvarchar(max) NULL,
    [ar] nvarchar(max) NULL,
    [es] nvarchar(max) NULL
)
GO
-- central (DALVOLIN and the vendor databases): customer firms, licences, tokens, tasks
CREATE TABLE [dbo].[frApiFirma] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaAdi] nvarchar(250) NULL,
    [SunucuAdresi] nvarchar(250) NULL,
    [SqlParola] nvarchar(250) NULL,
    [SqlData] nvarchar(250) NULL,
    [FirmaLogo] nvarchar(max) NULL,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Gsm] nvarchar(250) NULL,
    [Email] nvarchar(250) NULL,
    [Parola] nvarchar(250) NULL,
    [ApiYol] nvarchar(250) NULL,
    [GosterStok] bit NOT NULL DEFAULT 0,
    [AcilisSaati] nvarchar(250) NULL,
    [SubeId] int NOT NULL DEFAULT 0,
    [SonGuncelleme] datetime NULL,
    [VeriAl] bit NOT NULL DEFAULT 0,
    [GecmisGunSayisi] int NOT NULL DEFAULT 0,
    [LicBitis] datetime NULL,
    [OtoGuncelle] bit NOT NULL DEFAULT 0,
    [Bayi] nvarchar(250) NULL,
    [Program] nvarchar(250) NULL,
    [SatisUyari] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frApiFirmaGrup] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GrupNo] int NOT NULL DEFAULT 0,
    [ApiFirmaId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frApiPushBildirim] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [ExpoId] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frGorev] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Yapildi] bit NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [YapilisTarihi] datetime NULL,
    [Tip] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL,
    [Surekli] bit NOT NULL DEFAULT 0,
    [FirmaId] int NOT NULL DEFAULT 0,
    [DataAdi] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frLisans] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [GelenLic] nvarchar(max) NULL,
    [VerilenLic] nvarchar(max) NULL,
    [SKT] datetime NULL,
    [Aciklama] nvarchar(max) NULL,
    [Hdd] nvarchar(250) NULL,
    [Cpu] nvarchar(250) NULL,
    [Bayi] nvarchar(250) NULL,
    [Telefon] nvarchar(250) NULL,
    [Odendi] bit NOT NULL DEFAULT 0,
    [AnaLisans] bit NOT NULL DEFAULT 0,
    [Program] nvarchar(250) NULL,
    [USD] decimal(18,2) NOT NULL DEFAULT 0,
    [BSFirmaId] nvarchar(250) NULL,
    [Durum] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frLisansKullanici] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Kullanici] nvarchar(250) NULL,
    [Parola] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frLisansDonanim] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LisansId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frLic] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GelenLic] nvarchar(max) NULL,
    [VerilenLic] nvarchar(max) NULL,
    [Aciklama] nvarchar(max) NULL,
    [Telefon] nvarchar(250) NULL,
    [ProgramAdi] nvarchar(250) NULL,
    [SKT] datetime NULL,
    [HddNo] nvarchar(250) NULL,
    [CpuNo] nvarchar(250) NULL,
    [AnakartNo] nvarchar(250) NULL,
    [CDiskNo] nvarchar(250) NULL,
    [Aktif] bit NOT NULL DEFAULT 1,
    [NoNet] bit NOT NULL DEFAULT 0,
    [Md5] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frTriaKasa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CDS] nvarchar(250) NULL,
    [InposSeriNo] nvarchar(250) NULL,
    [HuginSeriNo] nvarchar(250) NULL,
    [AcilisUyarisi] nvarchar(max) NULL,
    [Aktif] bit NOT NULL DEFAULT 1,
    [LocalIp] nvarchar(250) NULL,
    [HuginIp] nvarchar(250) NULL,
    [SKT] datetime NULL
)
GO
CREATE TABLE [dbo].[frYazarkasa] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [SqlData] nvarchar(250) NULL,
    [Cihaz] nvarchar(250) NULL,
    [SKT] datetime NULL,
    [Bayi] nvarchar(250) NULL,
    [SN] nvarchar(250) NULL,
    [IP] nvarchar(250) NULL,
    [BitisUyari] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frTicari1] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SqlData] nvarchar(250) NULL,
    [EAdisyon] int NOT NULL DEFAULT 0,
    [EArsiv] int NOT NULL DEFAULT 0,
    [BitisTarihi] datetime NULL
)
GO
CREATE TABLE [dbo].[lcTerminal] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [MusteriId] int NOT NULL DEFAULT 0,
    [Ad] nvarchar(250) NULL,
    [IslemciNo] nvarchar(250) NULL,
    [AnakartNo] nvarchar(250) NULL,
    [HddNo] nvarchar(250) NULL,
    [Anydesk] nvarchar(250) NULL,
    [LocalIP] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[lcLisans] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [VerilenTarih] datetime NULL,
    [TerminalId] int NOT NULL DEFAULT 0,
    [BitisTarihi] datetime NULL,
    [Tipi] int NOT NULL DEFAULT 0,
    [IlkNumara] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[lcLisansHareket] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LisansId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [Tip] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frMobilLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Exc] nvarchar(max) NULL,
    [FirmaAdi] nvarchar(250) NULL,
    [Form] nvarchar(250) NULL,
    [Islem] nvarchar(250) NULL,
    [Detay] nvarchar(max) NULL,
    [SubeId] int NOT NULL DEFAULT 0,
    [FirmaId] int NOT NULL DEFAULT 0,
    [SubeAdi] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[lcLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Detay] nvarchar(max) NULL,
    [Form] nvarchar(250) NULL,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Islem] nvarchar(250) NULL,
    [Exc] nvarchar(max) NULL,
    [MusteriId] int NOT NULL DEFAULT 0,
    [TerminalId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[MobilToken] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Token] nvarchar(max) NULL,
    [DataAdi] nvarchar(250) NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Bayi] nvarchar(250) NULL,
    [ProgramTipi] nvarchar(250) NULL,
    [SonGecerlilik] datetime NULL,
    [OlusturmaTarihi] datetime NULL DEFAULT GETDATE()
)
GO
CREATE TABLE [dbo].[MobilV1Log] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Method] nvarchar(250) NULL,
    [DataAdi] nvarchar(250) NULL,
    [Detay] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[MobilMenu] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [SiraNo] int NOT NULL DEFAULT 0,
    [ProgramTipi] nvarchar(250) NULL,
    [Menu] nvarchar(250) NULL,
    [Icon] nvarchar(250) NULL,
    [Method] nvarchar(250) NULL,
    [TabGrup] nvarchar(250) NULL,
    [HizliMenu] bit NOT NULL DEFAULT 0,
    [IconColor] nvarchar(250) NULL,
    [IconBackgroundColor] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[wbDemoTalebi] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [AdSoyad] nvarchar(250) NULL,
    [FirmaAdi] nvarchar(250) NULL,
    [Email] nvarchar(250) NULL,
    [Telefon] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[wbReferanslar] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Ad] nvarchar(250) NULL,
    [Logo] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frPavo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Ad] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frAndroidCallerLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Alindi] bit NOT NULL DEFAULT 0,
    [Telefon] nvarchar(250) NULL,
    [Tarih] datetime NULL DEFAULT GETDATE()
)
GO
CREATE TABLE [dbo].[KapiyiTiklatDB] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CustomerName] nvarchar(250) NULL,
    [DbName] nvarchar(250) NULL,
    [SubDomain] nvarchar(250) NULL,
    [Logo] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[Kullanici] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KullaniciAdi] nvarchar(250) NULL,
    [Sifre] nvarchar(250) NULL,
    [AdSoyad] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[KullaniciIliskiliVeritabani] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KullaniciID] int NOT NULL DEFAULT 0,
    [Dashboard] bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[FmPersonel] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [KullaniciId] int NOT NULL DEFAULT 0,
    [KullaniciAdi] nvarchar(250) NULL,
    [Parola] nvarchar(250) NULL,
    [KendisineAtanan] bit NOT NULL DEFAULT 0,
    [Raporlar] bit NOT NULL DEFAULT 0,
    [PersonelAdi] nvarchar(250) NULL
)
GO
-- central QR menu (QRMENU, QRMENUAZPOS)
CREATE TABLE [dbo].[frMenuFirma] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Ad] nvarchar(250) NULL,
    [Yetkili] nvarchar(250) NULL,
    [Telefon] nvarchar(250) NULL,
    [Telefon2] nvarchar(250) NULL,
    [SKT] datetime NULL,
    [SQLData] nvarchar(250) NULL,
    [SonGiris] datetime NULL,
    [OlusturmaTarihi] datetime NULL DEFAULT GETDATE(),
    [Parola] nvarchar(250) NULL,
    [Link] nvarchar(250) NULL,
    [Adres] nvarchar(max) NULL,
    [Instagram] nvarchar(250) NULL,
    [Whatsapp] nvarchar(250) NULL,
    [WifiAd] nvarchar(250) NULL,
    [WifiParola] nvarchar(250) NULL,
    [AcilisKapanis] nvarchar(250) NULL,
    [MapLink] nvarchar(max) NULL,
    [TikTok] nvarchar(250) NULL,
    [RezTel] nvarchar(250) NULL,
    [Logo] nvarchar(max) NULL,
    [Kapak] nvarchar(max) NULL,
    [Aciklama] nvarchar(max) NULL,
    [Dil] nvarchar(250) NULL,
    [PaketTel] nvarchar(250) NULL,
    [ParaBirim] nvarchar(250) NULL,
    [KapaliGun] nvarchar(250) NULL,
    [BayiId] int NOT NULL DEFAULT 0,
    [SelfServis] nvarchar(250) NULL,
    [RezTel2] nvarchar(250) NULL,
    [MenuyuInceleyin] nvarchar(250) NULL,
    [MenuyuInceleyinAciklama] nvarchar(max) NULL,
    [YorumGizle] bit NOT NULL DEFAULT 0,
    [SelfServisIkon] nvarchar(250) NULL,
    [SelfServisRenk] nvarchar(250) NULL,
    [TemaId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frMenuKategori] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Sira] int NOT NULL DEFAULT 0,
    [Icon] nvarchar(250) NULL,
    [AdTr] nvarchar(250) NULL,
    [AdEn] nvarchar(250) NULL,
    [AdRu] nvarchar(250) NULL,
    [AdAr] nvarchar(250) NULL,
    [AdAz] nvarchar(250) NULL,
    [AdDe] nvarchar(250) NULL,
    [Goster] bit NOT NULL DEFAULT 1,
    [EpId] int NOT NULL DEFAULT 0,
    [Gpt] bit NOT NULL DEFAULT 0,
    [UstId] int NOT NULL DEFAULT 0,
    [UstIdEp] int NOT NULL DEFAULT 0,
    [Resim] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frMenuUrun] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Goster] bit NOT NULL DEFAULT 1,
    [Sira] int NOT NULL DEFAULT 0,
    [EpId] int NOT NULL DEFAULT 0,
    [AdTr] nvarchar(250) NULL,
    [AdEn] nvarchar(250) NULL,
    [AdRu] nvarchar(250) NULL,
    [AdAr] nvarchar(250) NULL,
    [AdAz] nvarchar(250) NULL,
    [AdDe] nvarchar(250) NULL,
    [AciklamaTr] nvarchar(max) NULL,
    [AciklamaEn] nvarchar(max) NULL,
    [AciklamaRu] nvarchar(max) NULL,
    [AciklamaAr] nvarchar(max) NULL,
    [AciklamaAz] nvarchar(max) NULL,
    [AciklamaDe] nvarchar(max) NULL,
    [Sure] int NOT NULL DEFAULT 0,
    [Aci] bit NOT NULL DEFAULT 0,
    [Resim] nvarchar(max) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [IndirimsizFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [KategoriId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frMenuOpsiyon] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [FirmaId] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [Sira] int NOT NULL DEFAULT 0,
    [AdTr] nvarchar(250) NULL,
    [AdEn] nvarchar(250) NULL,
    [AdRu] nvarchar(250) NULL,
    [AdAr] nvarchar(250) NULL,
    [AdAz] nvarchar(250) NULL,
    [AdDe] nvarchar(250) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [EpId] int NOT NULL DEFAULT 0,
    [Gpt] bit NOT NULL DEFAULT 0,
    [AciklamaTr] nvarchar(max) NULL,
    [AciklamaEn] nvarchar(max) NULL,
    [AciklamaRu] nvarchar(max) NULL,
    [AciklamaAr] nvarchar(max) NULL,
    [AciklamaAz] nvarchar(max) NULL,
    [AciklamaDe] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frMenuEtkinlik] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [Baslik] nvarchar(250) NULL,
    [Satir1] nvarchar(250) NULL,
    [Satir2] nvarchar(250) NULL,
    [Satir3] nvarchar(250) NULL,
    [MiniResim] nvarchar(max) NULL,
    [Resim] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frMenuAbonelik] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [IslemTarihi] datetime NULL,
    [EkGun] int NOT NULL DEFAULT 0,
    [CrmKullaniciId] int NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Kaynak] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frMenuBayi] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Ad] nvarchar(250) NULL,
    [Dil] nvarchar(250) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frMenuKullanici] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Aktif] bit NOT NULL DEFAULT 1,
    [KullaniciAdi] nvarchar(250) NULL,
    [Parola] nvarchar(250) NULL,
    [BayiId] int NOT NULL DEFAULT 0,
    [YetkiTipi] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frMenuGirisLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL DEFAULT GETDATE()
)
GO
CREATE TABLE [dbo].[frMenuPuan] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Puan] int NOT NULL DEFAULT 0,
    [Yorum] nvarchar(max) NULL,
    [Tarih] datetime NULL DEFAULT GETDATE()
)
GO
CREATE TABLE [dbo].[frMenuStory] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Aktif] bit NOT NULL DEFAULT 1,
    [Resim] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frMenuLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Form] nvarchar(250) NULL,
    [Method] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[mnLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tarih] datetime NULL DEFAULT GETDATE(),
    [Log] nvarchar(max) NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Islem] nvarchar(250) NULL
)
GO
-- central mobile reports (EPRAPOR, AZPOSRAPOR)
CREATE TABLE [dbo].[frZMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tezgah] decimal(18,2) NOT NULL DEFAULT 0,
    [Masa] decimal(18,2) NOT NULL DEFAULT 0,
    [Paket] decimal(18,2) NOT NULL DEFAULT 0,
    [Iskonto] decimal(18,2) NOT NULL DEFAULT 0,
    [Toplam] decimal(18,2) NOT NULL DEFAULT 0,
    [FisSayisi] int NOT NULL DEFAULT 0,
    [CiroFis] decimal(18,2) NOT NULL DEFAULT 0,
    [IkramSayisi] int NOT NULL DEFAULT 0,
    [IptalSayisi] int NOT NULL DEFAULT 0,
    [IptalTutari] decimal(18,2) NOT NULL DEFAULT 0,
    [AcikFisSayisi] int NOT NULL DEFAULT 0,
    [AcikFisTutari] decimal(18,2) NOT NULL DEFAULT 0,
    [Masraf] decimal(18,2) NOT NULL DEFAULT 0,
    [AcikHesap] decimal(18,2) NOT NULL DEFAULT 0,
    [CariNakitGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [CariBankaGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [CariGider] decimal(18,2) NOT NULL DEFAULT 0,
    [NakitGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [NakitGider] decimal(18,2) NOT NULL DEFAULT 0,
    [NakitKalan] decimal(18,2) NOT NULL DEFAULT 0,
    [IkramToplam] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZMasalarSatis] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [Sayi] int NOT NULL DEFAULT 0,
    [Masa] nvarchar(250) NULL,
    [Toplam] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZPaketciRaporuMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [Sayi] int NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Nakit] decimal(18,2) NOT NULL DEFAULT 0,
    [Kart] decimal(18,2) NOT NULL DEFAULT 0,
    [Paketci] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frZStokHareket] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [Tip] nvarchar(250) NULL,
    [UrunAdi] nvarchar(250) NULL,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZUrunler] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Kategori] nvarchar(250) NULL,
    [Stok] decimal(18,3) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZGarsonFaiz] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Garson] nvarchar(250) NULL,
    [Toplam] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZKuverMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [FisNo] int NOT NULL DEFAULT 0,
    [Kuver] int NOT NULL DEFAULT 0,
    [Garson] nvarchar(250) NULL,
    [SalonMasa] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frZAcikHesapSatislarMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [CariAdi] nvarchar(250) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [UrunAdi] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frZCariGelirlerMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [CariAdi] nvarchar(250) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Aciklama] nvarchar(max) NULL,
    [Tip] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frZCariGiderlerMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [CariAdi] nvarchar(250) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Aciklama] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[frZGarsonMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Garson] nvarchar(250) NULL,
    [Sayi] int NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Oran] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZSilinenFisMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [FisId] int NOT NULL DEFAULT 0,
    [FisNo] int NOT NULL DEFAULT 0,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Birim] nvarchar(250) NULL,
    [SalonMasa] nvarchar(250) NULL,
    [SiparisTarihi] datetime NULL,
    [SilinmeTarihi] datetime NULL,
    [GarsonAdi] nvarchar(250) NULL,
    [SilenKasiyer] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL,
    [Ikram] bit NOT NULL DEFAULT 0,
    [Iptal] bit NOT NULL DEFAULT 0,
    [Yazdirildi] bit NOT NULL DEFAULT 0,
    [CariAdi] nvarchar(250) NULL,
    [Tipi] nvarchar(250) NULL,
    [PcAdi] nvarchar(250) NULL,
    [LocalIp] nvarchar(250) NULL,
    [PcKullanici] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frZGelirlerMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tip] nvarchar(250) NULL,
    [Oran] decimal(18,2) NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [SiraNo] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZIptalIkramMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tip] nvarchar(250) NULL,
    [UrunAdi] nvarchar(250) NULL,
    [Tarih] datetime NULL,
    [Aciklama] nvarchar(max) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [SalonMasa] nvarchar(250) NULL,
    [KasiyerAdi] nvarchar(250) NULL,
    [GarsonAdi] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frZKategoriCirolarMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Kategori] nvarchar(250) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Oran] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frZMasrafDetaylarMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tip] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [MasrafTipi] nvarchar(250) NULL,
    [Tarih] datetime NULL
)
GO
CREATE TABLE [dbo].[frZUrunSatisDetaylarMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [FirmaId] int NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Birim] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frListCariMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [CariAdi] nvarchar(250) NULL,
    [CariId] int NOT NULL DEFAULT 0,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [BorcBakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [AlacakBakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [SubeId] int NOT NULL DEFAULT 0,
    [Tip] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frListKasaMobil] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Tarih] datetime NULL,
    [Kaynak] nvarchar(250) NULL,
    [Hedef] nvarchar(250) NULL,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [GGTip] nvarchar(250) NULL,
    [Aciklama] nvarchar(max) NULL,
    [ParaTipi] nvarchar(250) NULL,
    [TutarString] nvarchar(250) NULL,
    [Sira] int NOT NULL DEFAULT 0,
    [Saat] nvarchar(250) NULL,
    [icon] nvarchar(250) NULL,
    [renk] nvarchar(250) NULL
)
GO
CREATE TABLE [dbo].[frListVarliklar] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Sira] int NOT NULL DEFAULT 0,
    [icon] nvarchar(250) NULL,
    [Ad] nvarchar(250) NULL,
    [BakiyeStr] nvarchar(250) NULL,
    [Yuzde] nvarchar(250) NULL,
    [YuzdeStr] nvarchar(250) NULL,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0
)
GO
-- central Roc mobile (ROCMOBIL, ROCMOBILEKSTRE, ROLMOBIL)
CREATE TABLE [dbo].[frRocCariEkstre] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [IslemTipi] nvarchar(250) NULL,
    [Tipi] nvarchar(250) NULL,
    [FisNo] nvarchar(250) NULL,
    [Tarih] datetime NULL,
    [Kullanici] nvarchar(250) NULL,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [Fiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Toplam] decimal(18,2) NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Iskonto] decimal(18,2) NOT NULL DEFAULT 0,
    [Borc] decimal(18,2) NOT NULL DEFAULT 0,
    [Alacak] decimal(18,2) NOT NULL DEFAULT 0,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [BonusMusteriFaiz] int NOT NULL DEFAULT 0,
    [strBonusMusteriFaiz] nvarchar(250) NULL,
    [CariId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frRocCariler] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Ad] nvarchar(250) NULL,
    [Telefon] nvarchar(250) NULL,
    [Kod] nvarchar(250) NULL,
    [Bakiye] decimal(18,2) NOT NULL DEFAULT 0,
    [Tipi] nvarchar(250) NULL,
    [CariId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frRocUrunler] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [AlisFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [SatisFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Barkod] nvarchar(250) NULL,
    [Kod] nvarchar(250) NULL,
    [Kdv] int NOT NULL DEFAULT 0,
    [PerakendeFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [ToptanFiyat] decimal(18,2) NOT NULL DEFAULT 0,
    [Stok] decimal(18,3) NOT NULL DEFAULT 0,
    [Kategori] nvarchar(250) NULL,
    [DepoId] int NOT NULL DEFAULT 0,
    [UrunId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frRocMinimalLog] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [UrunAdi] nvarchar(250) NULL,
    [Minimal] decimal(18,3) NOT NULL DEFAULT 0,
    [Stok] decimal(18,3) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frRocDepo] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [DepoAdi] nvarchar(250) NULL,
    [DepoId] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frRocUrunSatislari] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [UrunAdi] nvarchar(250) NULL,
    [Barkod] nvarchar(250) NULL,
    [Miktar] decimal(18,3) NOT NULL DEFAULT 0,
    [Tutar] decimal(18,2) NOT NULL DEFAULT 0,
    [Kar] decimal(18,2) NOT NULL DEFAULT 0,
    [KarYuzde] decimal(18,2) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[frRocZ] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FirmaId] int NOT NULL DEFAULT 0,
    [Bas] datetime NULL,
    [Bit] datetime NULL,
    [PerakendeFisSatisSayi] int NOT NULL DEFAULT 0,
    [PerakendeFisIadeSayi] int NOT NULL DEFAULT 0,
    [PerakendeSatisTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIndirimliSatisTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIadeTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIndirimliIadeTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeSatisUrunIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeSatisDipIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeSatisToplamIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIadeUrunIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIadeDipIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIadeToplamIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeMaliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIadeMaliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeKar] decimal(18,2) NOT NULL DEFAULT 0,
    [PerakendeIndirimliKar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariFisSatisSayi] int NOT NULL DEFAULT 0,
    [CariFisIadeSayi] int NOT NULL DEFAULT 0,
    [CariSatisTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIndirimliSatisTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIadeTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIndirimliIadeTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariSatisUrunIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [CariSatisDipIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [CariSatisToplamIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIadeUrunIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIadeDipIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIadeToplamIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [CariMaliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIadeMaliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [CariKar] decimal(18,2) NOT NULL DEFAULT 0,
    [CariIndirimliKar] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamFisSatisSayi] int NOT NULL DEFAULT 0,
    [ToplamFisIadeSayi] int NOT NULL DEFAULT 0,
    [ToplamSatisTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIndirimliSatisTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIadeTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIndirimliIadeTutar] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamSatisUrunIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamSatisDipIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamSatisToplamIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIadeUrunIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIadeDipIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIadeToplamIsk] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamMaliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIadeMaliyet] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamKar] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamIndirimliKar] decimal(18,2) NOT NULL DEFAULT 0,
    [NakitTahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [KartTahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [ToplamTahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [IadeNakitTahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [IadeKartTahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [IadeToplamTahsilat] decimal(18,2) NOT NULL DEFAULT 0,
    [KasayaGelen] decimal(18,2) NOT NULL DEFAULT 0,
    [KasadanCikan] decimal(18,2) NOT NULL DEFAULT 0,
    [Masraf] decimal(18,2) NOT NULL DEFAULT 0,
    [HarcananBonus] decimal(18,2) NOT NULL DEFAULT 0,
    [CariNakitGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [CariKartGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [CariNakitGider] decimal(18,2) NOT NULL DEFAULT 0,
    [CariKartGider] decimal(18,2) NOT NULL DEFAULT 0,
    [CariToplamGelir] decimal(18,2) NOT NULL DEFAULT 0,
    [CariToplamGider] decimal(18,2) NOT NULL DEFAULT 0,
    [SaticiNakitGider] decimal(18,2) NOT NULL DEFAULT 0,
    [SaticiKartGider] decimal(18,2) NOT NULL DEFAULT 0,
    [SaticiToplamGider] decimal(18,2) NOT NULL DEFAULT 0,
    [SaticiBonusKazanc] decimal(18,2) NOT NULL DEFAULT 0,
    [SaticiBonusIade] decimal(18,2) NOT NULL DEFAULT 0,
    [KazanilmisBonusMusteri] decimal(18,2) NOT NULL DEFAULT 0,
    [IadeBonusMusteri] decimal(18,2) NOT NULL DEFAULT 0,
    [SonucNakit] decimal(18,2) NOT NULL DEFAULT 0,
    [SonucKart] decimal(18,2) NOT NULL DEFAULT 0,
    [Sonuc] decimal(18,2) NOT NULL DEFAULT 0
)
GO

-- Inserts (Id = 0) or updates (Id > 0) one frCari row and returns its Id. Takes one parameter per
-- property of the frCari class; Bakiye and BakiyeString are display values and are not stored.
CREATE PROCEDURE [dbo].[sp_EkleCari]
    @Id int = 0,
    @Ad nvarchar(250) = NULL,
    @Tip int = NULL,
    @Aktif bit = NULL,
    @MasterSube bit = NULL,
    @Unvan nvarchar(250) = NULL,
    @VD nvarchar(250) = NULL,
    @VN nvarchar(250) = NULL,
    @Adres nvarchar(max) = NULL,
    @FaturaAdresi nvarchar(max) = NULL,
    @Il nvarchar(250) = NULL,
    @Ilce nvarchar(250) = NULL,
    @Mail1 nvarchar(250) = NULL,
    @Mail2 nvarchar(250) = NULL,
    @Mail3 nvarchar(250) = NULL,
    @Gsm1 nvarchar(250) = NULL,
    @Gsm2 nvarchar(250) = NULL,
    @Gsm3 nvarchar(250) = NULL,
    @Tel1 nvarchar(250) = NULL,
    @Tel2 nvarchar(250) = NULL,
    @Tel3 nvarchar(250) = NULL,
    @SiraNo int = NULL,
    @Bakiye decimal(18,2) = NULL,
    @BakiyeString nvarchar(250) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    IF @Id > 0
    BEGIN
        UPDATE [dbo].[frCari] SET [Ad] = @Ad, [Tip] = ISNULL(@Tip, 0), [Aktif] = ISNULL(@Aktif, 1), [MasterSube] = ISNULL(@MasterSube, 0), [Unvan] = @Unvan, [VD] = @VD, [VN] = @VN, [Adres] = @Adres, [FaturaAdresi] = @FaturaAdresi, [Il] = @Il, [Ilce] = @Ilce, [Mail1] = @Mail1, [Mail2] = @Mail2, [Mail3] = @Mail3, [Gsm1] = @Gsm1, [Gsm2] = @Gsm2, [Gsm3] = @Gsm3, [Tel1] = @Tel1, [Tel2] = @Tel2, [Tel3] = @Tel3, [SiraNo] = ISNULL(@SiraNo, 0) WHERE [Id] = @Id;
        SELECT @Id;
    END
    ELSE
    BEGIN
        INSERT INTO [dbo].[frCari] ([Ad], [Tip], [Aktif], [MasterSube], [Unvan], [VD], [VN], [Adres], [FaturaAdresi], [Il], [Ilce], [Mail1], [Mail2], [Mail3], [Gsm1], [Gsm2], [Gsm3], [Tel1], [Tel2], [Tel3], [SiraNo])
        VALUES (@Ad, ISNULL(@Tip, 0), ISNULL(@Aktif, 1), ISNULL(@MasterSube, 0), @Unvan, @VD, @VN, @Adres, @FaturaAdresi, @Il, @Ilce, @Mail1, @Mail2, @Mail3, @Gsm1, @Gsm2, @Gsm3, @Tel1, @Tel2, @Tel3, ISNULL(@SiraNo, 0));
        SELECT CAST(SCOPE_IDENTITY() AS int);
    END
END
GO

-- Keeps frListCari (the balance list) in step with opening balances; EU.AcilisBakiye switches it off
-- around its own write and refreshes the list itself (VT.CariListYenileTek).
CREATE TRIGGER [dbo].[trg_ListCari_frAcilisBakiye_Insert] ON [dbo].[frAcilisBakiye] AFTER INSERT AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM [dbo].[frListCari] WHERE CariId IN (SELECT CariId FROM inserted);
    INSERT INTO [dbo].[frListCari] ([CariId],[SubeId],[BorcBakiye],[AlacakBakiye],[Bakiye])
    SELECT CariId, SubeId, SUM(AcilisBorc), SUM(AcilisAlacak), SUM(AcilisBorc - AcilisAlacak) FROM [dbo].[frAcilisBakiye]
    WHERE CariId IN (SELECT CariId FROM inserted) GROUP BY CariId, SubeId;
END
GO
-- Keeps frListCari (the balance list) in step with opening balances; EU.AcilisBakiye switches it off
-- around its own write and refreshes the list itself (VT.CariListYenileTek).
CREATE TRIGGER [dbo].[trg_ListCari_frAcilisBakiye_Update] ON [dbo].[frAcilisBakiye] AFTER UPDATE AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM [dbo].[frListCari] WHERE CariId IN (SELECT CariId FROM inserted UNION SELECT CariId FROM deleted);
    INSERT INTO [dbo].[frListCari] ([CariId],[SubeId],[BorcBakiye],[AlacakBakiye],[Bakiye])
    SELECT CariId, SubeId, SUM(AcilisBorc), SUM(AcilisAlacak), SUM(AcilisBorc - AcilisAlacak) FROM [dbo].[frAcilisBakiye]
    WHERE CariId IN (SELECT CariId FROM inserted UNION SELECT CariId FROM deleted) GROUP BY CariId, SubeId;
END
GO
