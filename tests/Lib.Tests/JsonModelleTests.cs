/*
 * Checks JsonModelle's conversions both ways: POS-device JSON (fiscal info, receipts) is read into
 * models, and baskets and receipt lists are written out. The Roc report is serialized and read
 * back, and the Ticari1 e-document requests are written and their replies parsed. The POS readers
 * let a JsonException escape on bad input, while the Ticari1 reply readers return null, so each
 * reader test pairs a payload it must accept with one it must reject. The Ticari1 writers and
 * reply readers are all called with null as their first argument.
 */
using System;
using System.Collections.Generic;
using Lib.Ticari_1E_Fatura.Modul;
using Newtonsoft.Json;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// JsonModelle: POS-device payloads, the Roc report and the Ticari1 e-document payloads and replies.
    /// Reply readers are given one reply they accept and one they reject.
    /// </summary>
    public class JsonModelleTests
    {
        [Fact]
        public void FiscalInfo_Okunur_BozukJsonReddedilir()
        {
            // The fiscal JSON nests PLU and section arrays, so the asserts check that both lists
            // are filled item by item.
            var f = JsonModelle.constructFiscalInfoFromJson(
                "{\"businessMode\":1,\"pluCount\":1,\"plus\":[{\"name\":\"Çay\",\"pluNo\":1,\"price\":1500,\"taxPercent\":1000}],\"receiptLimit\":5000,\"sectionCount\":1,\"sections\":[{\"name\":\"Genel\",\"sectionNo\":1,\"taxPercent\":2000}]}");
            Assert.Equal("Çay", f.plus[0].name);
            Assert.Equal(2000, f.sections[0].taxPercent);
            // A string where pluCount expects a number must make the reader throw; ThrowsAny also
            // accepts subclasses such as JsonReaderException or JsonSerializationException.
            Assert.ThrowsAny<JsonException>(() => JsonModelle.constructFiscalInfoFromJson("{\"pluCount\":\"bir\"}"));
        }

        [Fact]
        public void ReceiptInfo_Okunur_BozukJsonReddedilir()
        {
            // TxnNo is the only capitalised key in the payment item, and it must still land in the
            // TxnNo field.
            var r = JsonModelle.constructReceiptInfoFromJson("{\"basketID\":\"B1\",\"receiptNo\":42,\"zNo\":7,\"total\":12050,\"paymentItems\":[{\"amount\":12050,\"type\":1,\"TxnNo\":5}]}");
            Assert.Equal(42, r.receiptNo);
            Assert.Equal(5, r.paymentItems[0].TxnNo);
            // JSON cut off after a colon must throw rather than give a half-filled ReceiptInfo.
            Assert.ThrowsAny<JsonException>(() => JsonModelle.constructReceiptInfoFromJson("{\"receiptNo\":"));
        }

        [Fact]
        public void Sepet_Ve_FisListesi_Yazilir()
        {
            // Only name, price, quantity and taxPercent are set on the item, and only amount on
            // the payment.
            string sepet = JsonModelle.constructJsonFromBasket(new Basket
            {
                basketID = "B1",
                items = new List<BekoItem> { new BekoItem { name = "Tost", price = 5000, quantity = 1000, taxPercent = 1000 } },
                paymentItems = new List<PaymentItem> { new PaymentItem { amount = 5000 } }
            });
            // A substring check on the raw text, so it also fixes the key spelling and that price
            // follows name.
            Assert.Contains("\"items\":[{\"name\":\"Tost\",\"price\":5000", sepet);
            // The payment item was given no description, so the NAKIT description in the output
            // comes from the writer.
            Assert.Contains("\"description\":\"NAKIT\"", sepet);

            // fisListe is checked by reading its output back as a List of frFis.
            string fisler = JsonModelle.fisListe(new List<frFis> { new frFis { UrunAdi = "Su", Miktar = 2, SatisFiyat = 10m } });
            Assert.Equal("Su", JsonConvert.DeserializeObject<List<frFis>>(fisler)[0].UrunAdi);
        }

        [Fact]
        public void RocZ_Yazilir()
        {
            string j = JsonModelle.RocZ(new RocMobilRaporJsonModel
            {
                Z = new frRocZ { FirmaId = 9, UrunSatislari = new List<frRocUrunSatislari> { new frRocUrunSatislari { UrunAdi = "Ekmek", Miktar = 3 } } },
                Depolar = new List<frRocDepo> { new frRocDepo { DepoAdi = "Ana" } }
            });
            // Round trip through Json.NET: the nested sale list and the depot list must both
            // survive RocZ.
            var geri = JsonConvert.DeserializeObject<RocMobilRaporJsonModel>(j);
            Assert.Equal("Ekmek", geri.Z.UrunSatislari[0].UrunAdi);
            Assert.Equal("Ana", geri.Depolar[0].DepoAdi);
        }

        [Fact]
        public void Ticari1_Istekleri_Yazilir()
        {
            // The same line list is used in the e-adisyon and the invoice requests below.
            var satir = new List<DespatchLine> { new DespatchLine { URUN_ADI = "Çay", URUN_MIKTARI = 2, URUN_BIRIM_FIYATI = 10 } };
            Assert.Contains("{\"adisyon\":{\"GONDERICI_VKN_TCKN\":\"1234567890\"",
                JsonModelle.Ticari1EAdisyon(null, new ticari1Adisyon { adisyon = new Ticari1AdisyonModel { GONDERICI_VKN_TCKN = "1234567890", ADISYON_SATIRLARI = satir } }));
            // Equal, not Contains: the customer request must hold exactly these two keys, so unset
            // members of Ticari1Customer must not show up in the text.
            Assert.Equal("{\"customer\":{\"VKN_TCKN\":\"1234567890\",\"BELGE_TURU\":\"EADISYON\"}}",
                JsonModelle.Ticari1EAdisyonKalanKontor(null, new RootCustomer { customer = new Ticari1Customer { VKN_TCKN = "1234567890", BELGE_TURU = "EADISYON" } }));
            Assert.Contains("\"IRSALIYE_TIPI\":\"SEVK\"",
                JsonModelle.Ticari1EIrsaliye(null, new RootEIrs { despatch = new DespatchModel { IRSALIYE_TIPI = "SEVK" } }));
            Assert.Contains("\"FATURA_SATIRLARI\":[{\"URUN_ADI\":\"Çay\"",
                JsonModelle.Ticari1Fatura(null, new Ticari1EFaturaGonderModel { invoice = new Ticari1FaturaModel { FATURA_SATIRLARI = satir } }));
        }

        [Fact]
        public void Ticari1Kalan_Okunur_TipHatasiReddedilir()
        {
            // A well-formed reply gives an object whose Result carries the remaining credit of 40.
            Assert.Equal(40, JsonModelle.Ticari1Kalan("{\"Result\":{\"IS_SUCCESS\":true,\"TOPLAM_KONTOR\":100,\"KALAN_KONTOR\":40}}").Result.KALAN_KONTOR);
            // A word in a numeric field gives null here, not an exception as in the POS readers.
            Assert.Null(JsonModelle.Ticari1Kalan("{\"Result\":{\"KALAN_KONTOR\":\"kırk\"}}"));
        }

        [Fact]
        public void Ticari1EAdisyonCevap_Okunur_BozukCevapReddedilir()
        {
            // The key is written in lower case as "result", and it is still read into Result.
            var s = JsonModelle.Ticari1EAdisyonCevap(null, "{\"result\":{\"IS_SUCCESS\":true,\"BELGE_NUMARASI\":\"ADS2024000000001\",\"ETTN\":\"e1\"}}");
            Assert.Equal("ADS2024000000001", s.Result.BELGE_NUMARASI);
            // A null IS_SUCCESS makes the whole reply count as unreadable.
            Assert.Null(JsonModelle.Ticari1EAdisyonCevap(null, "{\"Result\":{\"IS_SUCCESS\":null}}"));
        }

        [Fact]
        public void Ticari1EAdisyonPdfCevap_Okunur_BozukCevapReddedilir()
        {
            var s = JsonModelle.Ticari1EAdisyonPdfCevap(null, "{\"Result\":{\"IS_SUCCESS\":true,\"EDOCPDF\":\"JVBERi0=\"}}");
            // The PDF comes back as Base64 text, left as it is; the assert decodes it to check the
            // leading bytes.
            Assert.Equal("%PDF-", System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(s.Result.EDOCPDF)));
            // An HTML error page instead of JSON gives null.
            Assert.Null(JsonModelle.Ticari1EAdisyonPdfCevap(null, "<html>502 Bad Gateway</html>"));
        }

        [Fact]
        public void Ticari1FaturaCevap_Okunur_BozukCevapReddedilir()
        {
            // A failed reply is still a readable reply: IS_SUCCESS false and the error message
            // come through, as opposed to null for an unreadable one.
            var s = JsonModelle.Ticari1FaturaCevap(null, "{\"Result\":{\"IS_SUCCESS\":false,\"STATUSCODE\":400,\"ERRORMSG\":\"VKN hatalı\"}}");
            Assert.False(s.Result.IS_SUCCESS);
            Assert.Equal("VKN hatalı", s.Result.ERRORMSG);
            // A non-numeric STATUSCODE makes the reply unreadable and gives null.
            Assert.Null(JsonModelle.Ticari1FaturaCevap(null, "{\"Result\":{\"STATUSCODE\":\"abc\"}}"));
        }
    }
}
