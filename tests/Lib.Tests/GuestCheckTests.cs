/*
 * Drives the generated guest-check SOAP client against a local service at a fixed address,
 * creating a new client per test over a basic HTTP binding. Each test builds checks with Adisyon,
 * then sends, drafts, cancels or queries them, and checks both the IsSucceded flag and the Value
 * payload of each response. Several checks rely on state the service keeps between calls: a sent
 * check stays known by its id, a local reference may not be sent twice, and sending a draft uses
 * one credit.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using Lib.selvevex;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// The generated guest-check (e-Adisyon) SOAP client against the stand-in of stubs/GuestCheck
    /// (started by stubs/GuestCheck/start.sh, account entegrasyon/entegrasyon, VKN 1234567890).
    /// </summary>
    public class GuestCheckTests
    {
        const string Adres = "http://127.0.0.1:8091/GuestCheckIntegration.svc";

        static GuestCheckIntegrationClient Istemci() => new GuestCheckIntegrationClient(new BasicHttpBinding(), new EndpointAddress(Adres));

        /// <summary>
        /// "T" plus a GUID gives a local reference no earlier send used; Çay is 2 × 10.125 = 20.25
        /// before tax and Tost 50, both at 10 percent.
        /// </summary>
        static GuestCheckInfo Adisyon(string masa) => new GuestCheckInfo
        {
            LocalReferenceId = "T" + Guid.NewGuid().ToString("N"),
            TableName = masa,
            IssueDate = DateTime.Now,
            Lines = new[]
            {
                new GuestCheckLine { Name = "Çay", Quantity = 2, UnitPrice = 10.125m, VatRate = 10 },
                new GuestCheckLine { Name = "Tost", Quantity = 1, UnitPrice = 50m, VatRate = 10 }
            }
        };

        [Fact]
        public void Gonder_Sorgula_Iptal()
        {
            var c = Istemci();
            var adisyon = Adisyon("Bahçe 3");
            // The array holds one check, so Value[0] is its result: the service id, an ADS number
            // and the local reference echoed back.
            var gonder = c.SendGuestCheck(new[] { adisyon });
            Assert.True(gonder.IsSucceded, gonder.Message);
            string id = gonder.Value[0].Id;
            Assert.StartsWith("ADS", gonder.Value[0].Number);
            Assert.Equal(adisyon.LocalReferenceId, gonder.Value[0].LocalReferenceId);

            // The same local reference is refused while the first one stands.
            Assert.False(c.SendGuestCheck(new[] { adisyon }).IsSucceded);

            // Statuses come back in the order of the ids asked for, and an unknown id yields
            // NotFound without failing the call.
            var durum = c.QueryGuestCheckStatus(new[] { id, "yok" });
            Assert.Equal(new[] { "Sent", "NotFound" }, durum.Value.Select(d => d.Status));

            var kayit = c.GetGuestCheck(id).Value;
            Assert.Equal(77.27m, kayit.PayableAmount); // 20.25 + 2.02 KDV + 50 + 5 KDV
            Assert.Equal("Tost", kayit.Lines[1].Name);

            Assert.False(c.CancelGuestCheck(new GuestCheckCancellationContext { DocumentId = id }).Value); // reason required
            Assert.True(c.CancelGuestCheck(new GuestCheckCancellationContext { DocumentId = id, Reason = "Yanlış masa" }).Value);
            // A check that is already cancelled cannot be cancelled again.
            Assert.False(c.CancelGuestCheck(new GuestCheckCancellationContext { DocumentId = id, Reason = "tekrar" }).Value);

            var log = c.QueryGuestCheckStatusWithLogs(new[] { id }).Value[0];
            Assert.Equal("Cancelled", log.Status);
            // The last of the three log entries carries the accepted cancel reason.
            Assert.Equal(3, log.Logs.Length);
            Assert.Contains("Yanlış masa", log.Logs[2]);
        }

        [Fact]
        public void Taslak_Gonder_Iptal()
        {
            var c = Istemci();
            // Remaining credit is read before the drafts, so it can be compared afterwards.
            int kalan = c.GetCustomerCreditInfo().Value[0].RemainingCredit;
            var taslak = c.SaveAsDraft(new[] { Adisyon("Salon 1"), Adisyon("Salon 2") });
            Assert.True(taslak.IsSucceded, taslak.Message);
            string bir = taslak.Value[0].Id, iki = taslak.Value[1].Id;
            // A draft has no number yet, and saving two drafts leaves the credit unchanged.
            Assert.True(string.IsNullOrEmpty(taslak.Value[0].Number));
            Assert.Equal(kalan, c.GetCustomerCreditInfo().Value[0].RemainingCredit);

            Assert.True(c.SendDraft(new[] { bir }).Value);
            Assert.True(c.CancelDraft(new[] { iki }).Value);
            Assert.False(c.SendDraft(new[] { iki }).Value);  // a cancelled draft is not sent
            Assert.False(c.CancelDraft(new[] { bir }).Value); // nor is a sent one a draft any more

            var durum = c.QueryGuestCheckStatus(new[] { bir, iki }).Value;
            Assert.Equal("Sent", durum[0].Status);
            Assert.StartsWith("ADS", durum[0].Number);
            Assert.Equal("Cancelled", durum[1].Status);
            // Only the one sent draft used a credit; the cancelled one used none.
            Assert.Equal(kalan - 1, c.GetCustomerCreditInfo().Value[0].RemainingCredit);
        }

        [Fact]
        public void Belge_Gorunumleri_Liste()
        {
            var c = Istemci();
            string id = c.SendGuestCheck(new[] { Adisyon("Teras 7") }).Value[0].Id;

            Assert.Contains("Teras 7", c.GetHtmlView(id).Value.Html);
            // A PDF file starts with the four bytes "%PDF".
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(c.GetPdfView(id).Value, 0, 4));
            // GetGuestCheckData returns the document as bytes, decoded here as UTF-8.
            Assert.Contains("Tost", Encoding.UTF8.GetString(c.GetGuestCheckData(id).Value));
            Assert.False(c.GetHtmlView("yok").IsSucceded);

            string url = c.GenerateDocumentUrl(new DocumentAccessInfo { DocumentId = id, FileType = "Html" }).Value;
            // The returned URL is fetched directly, and the HTML behind it names the table.
            Assert.Contains("Teras 7", new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url));
            Assert.False(c.GenerateDocumentUrl(new DocumentAccessInfo { DocumentId = id, FileType = "Doc" }).IsSucceded);

            // The window covers the minute before and after the send, and a page of 500 holds this
            // run's checks.
            var liste = c.QueryGuestCheckList(new PagedGuestCheckFilterContext
            { StartDate = DateTime.Now.AddMinutes(-1), EndDate = DateTime.Now.AddMinutes(1), Status = "Sent", PageSize = 500 });
            Assert.Contains(liste.Value.Items, a => a.Id == id && a.TableName == "Teras 7");
            // An end date before the start date is refused.
            Assert.False(c.QueryGuestCheckList(new PagedGuestCheckFilterContext { StartDate = DateTime.Now, EndDate = DateTime.Now.AddDays(-1), PageSize = 10 }).IsSucceded);
        }

        [Fact]
        public void Token()
        {
            var c = Istemci();
            var token = c.GetAccessToken(new TokenRequest { Username = "entegrasyon", Password = "entegrasyon" });
            Assert.True(token.IsSucceded);
            // The token is 32 characters long and expires in the future; a wrong password gets no
            // token.
            Assert.Equal(32, token.Value.AccessToken.Length);
            Assert.True(token.Value.ExpiresAt > DateTime.Now);
            Assert.False(c.GetAccessToken(new TokenRequest { Username = "entegrasyon", Password = "yanlis" }).IsSucceded);
        }

        [Fact]
        public void Sistem_Tarihi()
        {
            var c = Istemci();
            // Server and local clocks are expected to agree within a minute.
            Assert.True(Math.Abs((c.GetSystemDate().Value - DateTime.Now).TotalMinutes) < 1);
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), c.GetSystemDateWithFormat("yyyy-MM-dd").Value);
            // An empty format string is refused.
            Assert.False(c.GetSystemDateWithFormat("").IsSucceded);
        }

        [Fact]
        public void Musteri_Sorgulari()
        {
            var c = Istemci();
            var ben = c.UserInfoWithNoCheck().Value;
            Assert.Equal("1234567890", ben.VknTckn);

            var adres = c.TryToGetAddressFromVknTckn("12345678901");
            Assert.True(adres.IsSucceded);
            Assert.Equal("MERSİN", adres.Value.Il);
            Assert.False(c.TryToGetAddressFromVknTckn("1111111111").IsSucceded); // valid but unknown
            // A number containing letters is refused as well.
            Assert.False(c.TryToGetAddressFromVknTckn("12AB").IsSucceded);

            var kontor = c.GetCustomerCreditInfo().Value.Single();
            Assert.True(kontor.RemainingCredit <= kontor.TotalCredit);

            Assert.True(c.RequestProductInformation(new ProductInformationRequest { ProductCode = "EADISYON", ContactName = "Ali", ContactPhone = "05550000000" }).Value);
            // Without ContactPhone the request returns false.
            Assert.False(c.RequestProductInformation(new ProductInformationRequest { ProductCode = "EADISYON", ContactName = "Ali" }).Value);
        }
    }
}
