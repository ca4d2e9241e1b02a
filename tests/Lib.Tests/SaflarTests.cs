/*
 * Checks Lib's helpers that need no database, network or window by calling them directly and
 * comparing each result with a fixed expected value. The areas covered are SQL literal formatting
 * and lenient parsing in Format, report date ranges, amounts in Turkish and Bulgarian words,
 * chained discounts with VAT, report times, e-invoice series and sequence numbers, and JWT
 * creation. Tests that depend on culture switch CurrentCulture to tr-TR and restore it in finally.
 * Tests that assign static Ayar fields reset them in finally, because those fields are shared by
 * every test of the Ayar collection, which xUnit runs one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Text;
using Lib;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// Lib's pure jobs: no database, network or window.
    /// </summary>
    [Collection("Ayar")]
    public class SaflarTests
    {
        /// <summary>
        /// Pins that Format emits SQL-ready text whatever the culture: Str trims the input, drops
        /// apostrophes and wraps it as N'…'; StrDil also title-cases it ("fOO bar" gives N'Foo
        /// Bar'); Dec2 rounds 3.456 to 3.46 and Dec3 rounds 1.23456 to 1.235.
        /// </summary>
        [Fact]
        public void Format_SqlLiteralleri_TurkKulturundeNoktaVeTirnaksiz()
        {
            CultureInfo eski = CultureInfo.CurrentCulture;
            // tr-TR uses a comma as its decimal separator, so a culture-sensitive ToString would
            // give "1234,5"; expecting "1234.5" proves Dec formats invariantly.
            CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                Assert.Equal("N'ONeil'", Format.Str("  O'Neil "));
                Assert.Equal("N''", Format.Str(null));
                Assert.Equal("N'Foo Bar'", Format.StrDil("fOO bar"));
                Assert.Equal("1234.5", Format.Dec(1234.5m));
                Assert.Equal("3.46", Format.Dec2(3.456m));
                Assert.Equal("1.235", Format.Dec3(1.23456m));
                Assert.Equal("2.5", Format.Fyt(2.5m));
                Assert.Equal("1", Format.Bit(true));
                // Bit maps 0 to "0" and any other integer, such as 3, to "1".
                Assert.Equal("0", Format.Bit(0));
                Assert.Equal("1", Format.Bit(3));
                Assert.Equal("ab", Format.Yazi("a'b"));
                var t = new DateTime(2024, 3, 5, 14, 7, 9);
                // Trh with false gives only the quoted date; with true it adds the time to the
                // second; DateTime.MinValue gives an unquoted NULL that can be placed straight
                // into SQL.
                Assert.Equal("'2024-03-05'", Format.Trh(t, false));
                Assert.Equal("'2024-03-05 14:07:09'", Format.Trh(t, true));
                Assert.Equal("NULL", Format.Trh(DateTime.MinValue, true));
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Format.Bugun());
            }
            finally { CultureInfo.CurrentCulture = eski; }
        }

        /// <summary>
        /// The parsers never throw on bad input and return a neutral value instead: today for an
        /// unreadable date, 0 for a non-number.
        /// </summary>
        [Fact]
        public void Format_Ayristiricilar_BozukGirisNotrDegerVerir()
        {
            CultureInfo eski = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                Assert.Equal(new DateTime(2024, 3, 5), Format.TarihToparla("5.3.2024"));
                Assert.Equal(new DateTime(2024, 3, 5), Format.TarihToparla("2024-3-5"));
                Assert.Equal(DateTime.Today, Format.TarihToparla("bozuk"));
                Assert.Equal(42, Format.StringToInt(" 42 "));
                Assert.Equal(0, Format.StringToInt("x"));
                // Under tr-TR the comma is read as the decimal point, and the surrounding spaces
                // are trimmed.
                Assert.Equal(12.5m, Format.StringToDecimal(" 12,5 "));
                // StringToDecimal turns a negative input into 0, while StringToTarih keeps -5.
                Assert.Equal(0m, Format.StringToDecimal("-5"));
                Assert.Equal(-5m, Format.StringToTarih("-5"));
                Assert.Equal(12.5m, Format.DecToEn("12,5"));
                // TelefonTirasla keeps only the digits, so "(012) 345 67" becomes "01234567".
                Assert.Equal("01234567", Format.TelefonTirasla("(012) 345 67"));
            }
            finally { CultureInfo.CurrentCulture = eski; }
        }

        /// <summary>
        /// With opening hour 00:00 the range ends at 23:59:59 of the end day; with 06:00 it ends at
        /// 06:00 of the following day, so a night's sales count toward the previous business day.
        /// </summary>
        [Fact]
        public void Format_Tarihle_AcilisSaatineGoreAralikVeCevrilmisFark()
        {
            var diller = new List<frDalvoLinDil> { new frDalvoLinDil { tr = "dakika önce", en = "minutes ago", az = "" } };
            // The last update is 5 minutes 10 seconds ago, which the assertions expect to read as
            // 5 minutes.
            var firma = new frApiFirma { AcilisSaati = "00:00", SonGuncelleme = DateTime.Now.AddMinutes(-5).AddSeconds(-10) };

            Tarihler gece = Format.Tarihle(firma, "1.3.2024", "2.3.2024", "en", diller);
            Assert.Equal(new DateTime(2024, 3, 1), gece.Bas);
            Assert.Equal(new DateTime(2024, 3, 2, 23, 59, 59), gece.Bit);
            Assert.Equal("5 minutes ago", gece.sonGuncellemeFark);
            // strTarih shows the end time to the minute, without seconds.
            Assert.Equal("01.03.2024 - 02.03.2024 23:59", gece.strTarih);

            firma.AcilisSaati = "06:00";
            Tarihler sabah = Format.Tarihle(firma, "2024-03-01", "2024-03-02", "az", diller);
            Assert.Equal(new DateTime(2024, 3, 3, 6, 0, 0), sabah.Bit);
            // The az text in the list is empty, and the expected result is the tr text.
            Assert.Equal("5 dakika önce", sabah.sonGuncellemeFark);
        }

        [Fact]
        public void Genel_Md5Olustur()
        {
            // Pins the lowercase hex digest, so any change in how the two inputs are combined or
            // encoded fails here.
            Assert.Equal("817bf6565cbdbaa13981dab3a5627fa8", Genel.Md5Olustur("bayi", "db"));
        }

        [Fact]
        public void Genel_YaziyaCevir()
        {
            Assert.Equal("BİNİKİYÜZELLİ TL YETMİŞBEŞ Kr.", Genel.YaziyaCevir(1250.75m));
            Assert.Equal("ELLİ Kr.", Genel.YaziyaCevir(0.50m));
            Assert.Equal("BEŞ TL SIFIR Kr.", Genel.YaziyaCevir(5m));
        }

        [Fact]
        public void Genel_IskHesapla_ZincirIskontoVeKdv()
        {
            // Trace: 2 × 100 = 200; Isk1 takes 10% for 180; Isk2 takes 5% of 180, so 9, for 171;
            // 20% VAT on 171 is 34.2, giving 205.2.
            var haric = Genel.IskHesapla(new frFaturaDetay { Miktar = 2, Fiyat = 100, Toplam = 200, Isk1 = 10, Isk2 = 5, KdvOran = 20, KdvDahil = false });
            Assert.Equal(180m, haric.Isk1liTutar);
            Assert.Equal(9m, haric.Isk2Tutari);
            Assert.Equal(171m, haric.Tutar);
            Assert.Equal(34.2m, haric.KdvTutari);
            Assert.Equal(205.2m, haric.KdvliTutar);

            // With KdvDahil the 171 is treated as VAT-inclusive: 171 / 1.2 = 142.5, so VAT is 28.5
            // and KdvliTutar stays 171.
            var dahil = Genel.IskHesapla(new frFaturaDetay { Miktar = 2, Fiyat = 100, Toplam = 200, Isk1 = 10, Isk2 = 5, KdvOran = 20, KdvDahil = true });
            Assert.Equal(28.5m, dahil.KdvTutari);
            Assert.Equal(171m, dahil.KdvliTutar);
        }

        [Fact]
        public void Genel_RaporZamanHesapla_AcilisSaatiIleIsGunu()
        {
            // The day is picked so that it never equals today's day of the month.
            var trh = new DateTime(2024, 3, DateTime.Today.Day == 10 ? 11 : 10, 15, 0, 0);
            try
            {
                Ayar.OzelAcilisSaatiKullan = false;
                // Without a custom opening hour, the end form gives 23:59:59 of the same day and
                // the start form returns the input unchanged.
                Assert.Equal(trh.Date.AddDays(1).AddSeconds(-1), Genel.RaporZamanHesapla(trh, true));
                Assert.Equal(trh, Genel.RaporZamanHesapla(trh, false));

                Ayar.OzelAcilisSaatiKullan = true;
                Ayar.AcilisSaati = "06:00";
                // The expected start depends on the current clock: before 06:00 it moves back one
                // day, so RaporZamanHesapla reads DateTime.Now.
                var bas = trh.Date.AddHours(6).AddDays(DateTime.Now.Hour < 6 ? -1 : 0);
                Assert.Equal(bas, Genel.RaporZamanHesapla(trh, false));
                // Example: 10 March 15:00 ends at 11 March 06:00.
                Assert.Equal(trh.Date.AddDays(1).AddHours(6), Genel.RaporZamanHesapla(trh, true));

                Ayar.AcilisSaati = "00:00";
                // An opening hour of 00:00 leaves the end time unchanged.
                Assert.Equal(trh, Genel.RaporZamanHesapla(trh, true));
            }
            finally { Ayar.OzelAcilisSaatiKullan = false; Ayar.AcilisSaati = null; }
        }

        [Fact]
        public void Genel_EFaturaSeriVeSiraNumaralari()
        {
            string yil = DateTime.Today.ToString("yyyy");
            try
            {
                // Series are padded to three characters: empty gives EF1, "A" gives A01, "AB"
                // gives AB1, and four characters are kept as they are.
                Ayar.EFSeri = ""; Assert.Equal("EF1", Genel.EFSeri());
                Ayar.EFSeri = "A"; Assert.Equal("A01", Genel.EFSeri());
                Ayar.EMSeri = "AB"; Assert.Equal("AB1", Genel.EMSeri());
                Ayar.EMSeri = "XYZ9"; Assert.Equal("XYZ9", Genel.EMSeri());
                // The sequence is the current year followed by the number zero-padded to nine
                // digits: 42 gives yyyy000000042.
                Ayar.EFSira = 42; Assert.Equal(yil + "000000042", Genel.EFSira());
                Ayar.EMSira = 7; Assert.Equal(yil + "000000007", Genel.EMSira());
                Ayar.EFSira = 987654321; Assert.Equal(yil + "987654321", Genel.EFSira());
                Ayar.EMSira = 987654321; Assert.Equal(yil + "987654321", Genel.EMSira());
            }
            finally { Ayar.EFSeri = null; Ayar.EMSeri = null; Ayar.EFSira = 0; Ayar.EMSira = 0; }
        }

        [Fact]
        public void ParaYaziBG_YaziyaCevirBG()
        {
            Assert.Equal("Словом : хиляда двеста и петдесет EUR петдесет цента", ParaYaziBG.YaziyaCevirBG(1250.50m));
            // 1.999 rounds to two whole units with zero cents; negative amounts are prefixed with
            // минус.
            Assert.Equal("Словом : два EUR нула цента", ParaYaziBG.YaziyaCevirBG(1.999m));
            Assert.Equal("Словом : минус един EUR петдесет цента", ParaYaziBG.YaziyaCevirBG(-1.50m));
        }

        [Fact]
        public void JwtHelper_CreateAccessToken_ImzaliVeBirYillik()
        {
            string token = JwtHelper.CreateAccessToken(5, "RESTORAN", "EP", "bayi", out DateTime bitis);

            // ValidateToken throws unless the signature, issuer, audience and lifetime all match,
            // so reaching the next line proves all of them.
            var dogrulama = new TokenValidationParameters
            {
                ValidIssuer = "dalvolin",
                ValidAudience = "dalvolinMobilV1",
                IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes("PLACEHOLDER_JWT_SIGNING_SECRET_CHANGE_ME_0000000000")),
            };
            var kisi = new JwtSecurityTokenHandler().ValidateToken(token, dogrulama, out SecurityToken jwt);
            Assert.Equal("5", kisi.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            Assert.Equal("RESTORAN", kisi.Identity.Name);
            Assert.Equal("v1", kisi.FindFirst("ver").Value);
            // The out expiry must be one year from now in UTC, within one minute.
            Assert.InRange((bitis - DateTime.UtcNow.AddYears(1)).TotalMinutes, -1, 1);
            // The token's own exp claim must equal the out value within one second.
            Assert.InRange((jwt.ValidTo - bitis).TotalSeconds, -1, 1);
        }
    }
}
