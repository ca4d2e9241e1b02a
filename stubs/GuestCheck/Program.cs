// Stand-in for the guest-check (e-Adisyon) integration SOAP service called by
// Lib.selvevex.GuestCheckIntegrationClient (contract IGuestCheckIntegration: SOAP 1.1, BasicHttpBinding,
// XmlSerializer wire format, namespace http://tempuri.org/). Own code, written from the client's contract.
// It keeps one integrator account (GC_KULLANICI / GC_PAROLA / GC_VKN / GC_UNVAN / GC_KONTOR), the guest
// checks and drafts it is sent with their statuses and logs (in memory, for the life of the process),
// spends one credit per sent guest check, and serves the document links it hands out.
// Endpoint: http://127.0.0.1:8091/GuestCheckIntegration.svc (GC_PREFIX overrides http://127.0.0.1:8091/).
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

static class Program
{
    static readonly XNamespace T = "http://tempuri.org/";
    static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    const string Yol = "GuestCheckIntegration.svc";

    static readonly object kilit = new object();
    static readonly Dictionary<string, Belge> belgeler = new Dictionary<string, Belge>();
    static readonly Dictionary<string, DateTime> tokenlar = new Dictionary<string, DateTime>();
    static readonly List<string> urunTalepleri = new List<string>();
    static readonly Dictionary<string, string[]> mukellefler = new Dictionary<string, string[]>();
    static string onEk, kullanici, parola, vkn, unvan;
    static int toplamKontor, harcananKontor, sonNumara;

    class Belge
    {
        public XElement Veri;             // the GuestCheckInfo as stored (Id/Number/Status/PayableAmount kept current)
        public List<string> Loglar = new List<string>();
        public string Id => (string)Veri.Attribute("Id");
        public string Durum { get => (string)Veri.Attribute("Status"); set => Veri.SetAttributeValue("Status", value); }
        public void Log(string olay) => Loglar.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv) + " " + olay);
    }

    static string Ortam(string ad, string varsayilan) => Environment.GetEnvironmentVariable(ad) is string d && d != "" ? d : varsayilan;

    static void Main()
    {
        onEk = Ortam("GC_PREFIX", "http://127.0.0.1:8091/");
        kullanici = Ortam("GC_KULLANICI", "entegrasyon");
        parola = Ortam("GC_PAROLA", "entegrasyon");
        vkn = Ortam("GC_VKN", "1234567890");
        unvan = Ortam("GC_UNVAN", "ÖRNEK GIDA SANAYİ VE TİCARET A.Ş.");
        toplamKontor = int.Parse(Ortam("GC_KONTOR", "1000"), Inv);
        foreach (var satir in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "mukellefler.txt")))
        {
            if (satir.StartsWith("#") || satir.Trim() == "") continue;
            var p = satir.Split('|');
            mukellefler[p[0]] = p;
        }
        var dinleyici = new HttpListener();
        dinleyici.Prefixes.Add(onEk);
        dinleyici.Start();
        Console.WriteLine("GuestCheck stand-in listening on " + onEk + Yol);
        while (true)
        {
            var ctx = dinleyici.GetContext();
            Task.Run(() => Karsila(ctx));
        }
    }

    static void Karsila(HttpListenerContext ctx)
    {
        int kod = 200; string tip = "text/xml; charset=utf-8"; byte[] govde;
        try
        {
            if (ctx.Request.HttpMethod == "GET") (kod, tip, govde) = BelgeSun(ctx.Request.Url.AbsolutePath);
            else
            {
                string metin; using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) metin = r.ReadToEnd();
                var istek = XDocument.Parse(metin).Root.Element(S + "Body").Elements().First();
                XElement sonuc;
                lock (kilit) sonuc = Islem(istek.Name.LocalName, istek);
                govde = Zarf(new XElement(T + (istek.Name.LocalName + "Response"), sonuc));
            }
        }
        catch (Exception ex)
        {
            kod = 500;
            govde = Zarf(new XElement(S + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message)));
        }
        ctx.Response.StatusCode = kod;
        ctx.Response.ContentType = tip;
        ctx.Response.ContentLength64 = govde.Length;
        ctx.Response.OutputStream.Write(govde, 0, govde.Length);
        ctx.Response.Close();
    }

    static byte[] Zarf(XElement icerik)
    {
        var zarf = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", icerik));
        return Encoding.UTF8.GetBytes(zarf.ToString(SaveOptions.DisableFormatting));
    }

    // ---- helpers to read the request and write XmlSerializer-shaped replies ----
    static XElement Param(XElement istek, string ad) => istek.Elements().FirstOrDefault(e => e.Name.LocalName == ad);
    static string Metin(XElement istek, string ad) => Param(istek, ad)?.Value;
    static string Oz(XElement e, string ad) => (string)e?.Attribute(ad);
    static List<string> Liste(XElement istek, string ad) => Param(istek, ad)?.Elements().Select(x => x.Value).ToList() ?? new List<string>();
    static string Tarih(DateTime t) => XmlConvert.ToString(t, XmlDateTimeSerializationMode.RoundtripKind);
    static DateTime TarihOku(string s) => XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);

    static XElement Cevap(string islem, bool basarili, string mesaj, params object[] icerik)
    {
        var e = new XElement(T + (islem + "Result"), new XAttribute("IsSucceded", basarili ? "true" : "false"));
        if (mesaj != null) e.SetAttributeValue("Message", mesaj);
        e.Add(icerik);
        return e;
    }
    static XElement Hata(string islem, string mesaj) => Cevap(islem, false, mesaj);
    static XElement Bayrak(string islem, bool deger, string mesaj) => Cevap(islem, deger, mesaj, new XAttribute("Value", deger ? "true" : "false"));
    static XElement Deger(params object[] icerik) => new XElement(T + "Value", icerik);

    static XElement Islem(string islem, XElement istek)
    {
        switch (islem)
        {
            case "GetSystemDate":
                return Cevap(islem, true, null, new XAttribute("Value", Tarih(DateTime.Now)));
            case "GetSystemDateWithFormat":
                {
                    string bicim = Metin(istek, "format");
                    if (string.IsNullOrEmpty(bicim)) return Hata(islem, "Tarih biçimi boş.");
                    try { return Cevap(islem, true, null, new XAttribute("Value", DateTime.Now.ToString(bicim, Inv))); }
                    catch (FormatException) { return Hata(islem, "Geçersiz tarih biçimi: " + bicim); }
                }
            case "GetAccessToken":
                {
                    var r = Param(istek, "request");
                    if (Oz(r, "Username") != kullanici || Oz(r, "Password") != parola) return Hata(islem, "Kullanıcı adı veya parola hatalı.");
                    string token = Guid.NewGuid().ToString("N");
                    DateTime bitis = DateTime.Now.AddHours(1);
                    tokenlar[token] = bitis;
                    return Cevap(islem, true, null, Deger(new XAttribute("AccessToken", token), new XAttribute("ExpiresAt", Tarih(bitis))));
                }
            case "UserInfoWithNoCheck":
                return Cevap(islem, true, null, Deger(new XAttribute("Username", kullanici), new XAttribute("VknTckn", vkn), new XAttribute("Title", unvan)));
            case "TryToGetAddressFromVknTckn":
                {
                    string no = (Metin(istek, "vknTckn") ?? "").Trim();
                    if ((no.Length != 10 && no.Length != 11) || !no.All(char.IsDigit)) return Hata(islem, "Geçersiz VKN/TCKN: " + no);
                    if (!mukellefler.TryGetValue(no, out var m)) return Hata(islem, no + " için mükellef kaydı bulunamadı.");
                    return Cevap(islem, true, null, Deger(new XAttribute("VknTckn", m[0]), new XAttribute("Unvan", m[1]), new XAttribute("VergiDairesi", m[2]),
                        new XAttribute("Adres", m[3]), new XAttribute("Ilce", m[4]), new XAttribute("Il", m[5])));
                }
            case "GetCustomerCreditInfo":
                return Cevap(islem, true, null, Deger(new XAttribute("CreditType", "GuestCheck"), new XAttribute("TotalCredit", toplamKontor),
                    new XAttribute("RemainingCredit", toplamKontor - harcananKontor)));
            case "RequestProductInformation":
                {
                    var r = Param(istek, "request");
                    if (string.IsNullOrWhiteSpace(Oz(r, "ProductCode")) || string.IsNullOrWhiteSpace(Oz(r, "ContactPhone")))
                        return Bayrak(islem, false, "Ürün kodu ve iletişim telefonu zorunludur.");
                    urunTalepleri.Add(Oz(r, "ProductCode") + "|" + Oz(r, "ContactName") + "|" + Oz(r, "ContactPhone"));
                    return Bayrak(islem, true, "Talebiniz alındı (" + urunTalepleri.Count + ").");
                }
            case "SendGuestCheck":
            case "SaveAsDraft":
                return Kaydet(islem, Param(istek, "guestChecks")?.Elements().ToList() ?? new List<XElement>(), islem == "SendGuestCheck");
            case "SendDraft":
                {
                    var ids = Liste(istek, "documentIds");
                    string hata = DurumKontrol(ids, "Draft");
                    if (hata == null && ids.Count > toplamKontor - harcananKontor) hata = "Kontör yetersiz.";
                    if (hata != null) return Bayrak(islem, false, hata);
                    foreach (var id in ids) Gonder(belgeler[id]);
                    return Bayrak(islem, true, null);
                }
            case "CancelDraft":
                {
                    var ids = Liste(istek, "documentIds");
                    string hata = DurumKontrol(ids, "Draft");
                    if (hata != null) return Bayrak(islem, false, hata);
                    foreach (var id in ids) { belgeler[id].Durum = "Cancelled"; belgeler[id].Log("Taslak iptal edildi"); }
                    return Bayrak(islem, true, null);
                }
            case "CancelGuestCheck":
                {
                    var c = Param(istek, "cancellationContext");
                    string id = Oz(c, "DocumentId") ?? "";
                    string hata = DurumKontrol(new List<string> { id }, "Sent");
                    if (hata == null && string.IsNullOrWhiteSpace(Oz(c, "Reason"))) hata = "İptal nedeni zorunludur.";
                    if (hata != null) return Bayrak(islem, false, hata);
                    belgeler[id].Durum = "Cancelled";
                    belgeler[id].Log("İptal edildi: " + Oz(c, "Reason"));
                    return Bayrak(islem, true, null);
                }
            case "GetGuestCheck":
            case "GetHtmlView":
            case "GetPdfView":
            case "GetGuestCheckData":
                {
                    string id = Metin(istek, "documentId") ?? "";
                    if (!belgeler.TryGetValue(id, out var b)) return Hata(islem, id + " numaralı belge bulunamadı.");
                    if (islem == "GetGuestCheck") return Cevap(islem, true, null, new XElement(T + "Value", b.Veri.Attributes(), b.Veri.Elements()));
                    if (islem == "GetHtmlView") return Cevap(islem, true, null, Deger(new XElement(T + "Html", Html(b))));
                    byte[] veri = islem == "GetPdfView" ? Pdf(b) : Encoding.UTF8.GetBytes(b.Veri.ToString());
                    return Cevap(islem, true, null, Deger(Convert.ToBase64String(veri)));
                }
            case "GenerateDocumentUrl":
                {
                    var d = Param(istek, "documentAccessInfo");
                    string id = Oz(d, "DocumentId") ?? "", tur = (Oz(d, "FileType") ?? "").ToLowerInvariant();
                    if (!belgeler.ContainsKey(id)) return Hata(islem, id + " numaralı belge bulunamadı.");
                    if (tur != "html" && tur != "pdf") return Hata(islem, "Dosya türü Html veya Pdf olmalıdır.");
                    return Cevap(islem, true, null, new XAttribute("Value", onEk + Yol + "/Belge/" + id + "." + tur));
                }
            case "QueryGuestCheckStatus":
            case "QueryGuestCheckStatusWithLogs":
                {
                    var sonuc = Cevap(islem, true, null);
                    foreach (var id in Liste(istek, "documentIds"))
                    {
                        belgeler.TryGetValue(id, out var b);
                        var v = Deger(new XAttribute("Id", id), new XAttribute("Number", (string)b?.Veri.Attribute("Number") ?? ""), new XAttribute("Status", b?.Durum ?? "NotFound"));
                        if (islem == "QueryGuestCheckStatusWithLogs" && b != null) v.Add(b.Loglar.Select(l => new XElement(T + "Log", l)));
                        sonuc.Add(v);
                    }
                    return sonuc;
                }
            case "QueryGuestCheckList":
                {
                    var c = Param(istek, "context");
                    DateTime bas = TarihOku(Oz(c, "StartDate") ?? "0001-01-01T00:00:00"), bit = TarihOku(Oz(c, "EndDate") ?? "0001-01-01T00:00:00");
                    int sayfa = int.Parse(Oz(c, "PageIndex") ?? "0", Inv), boyut = int.Parse(Oz(c, "PageSize") ?? "0", Inv);
                    string durum = Oz(c, "Status");
                    if (bit < bas) return Hata(islem, "Bitiş tarihi başlangıçtan önce olamaz.");
                    if (boyut <= 0 || sayfa < 0) return Hata(islem, "Sayfa bilgisi hatalı.");
                    var uyan = belgeler.Values.Where(b => { var t = TarihOku(Oz(b.Veri, "IssueDate")); return t >= bas && t <= bit && (string.IsNullOrEmpty(durum) || b.Durum == durum); })
                        .OrderBy(b => TarihOku(Oz(b.Veri, "IssueDate"))).ToList();
                    return Cevap(islem, true, null, Deger(new XAttribute("TotalCount", uyan.Count), new XAttribute("PageIndex", sayfa), new XAttribute("PageSize", boyut),
                        uyan.Skip(sayfa * boyut).Take(boyut).Select(b => new XElement(T + "Item", b.Veri.Attributes(), b.Veri.Elements()))));
                }
        }
        throw new InvalidOperationException("Bilinmeyen işlem: " + islem);
    }

    // Every id must exist and be in the given status; nothing changes unless all pass.
    static string DurumKontrol(List<string> ids, string durum)
    {
        if (ids.Count == 0) return "Belge numarası verilmedi.";
        foreach (var id in ids)
        {
            if (!belgeler.TryGetValue(id, out var b)) return id + " numaralı belge bulunamadı.";
            if (b.Durum != durum) return id + " numaralı belgenin durumu " + b.Durum + "; bu işlem yapılamaz.";
        }
        return null;
    }

    static XElement Kaydet(string islem, List<XElement> adisyonlar, bool gonder)
    {
        if (adisyonlar.Count == 0) return Hata(islem, "Adisyon gönderilmedi.");
        foreach (var a in adisyonlar)
        {
            string yer = Oz(a, "LocalReferenceId");
            if (string.IsNullOrWhiteSpace(yer)) return Hata(islem, "LocalReferenceId zorunludur.");
            if (belgeler.Values.Any(b => Oz(b.Veri, "LocalReferenceId") == yer && b.Durum != "Cancelled") || adisyonlar.Count(x => Oz(x, "LocalReferenceId") == yer) > 1)
                return Hata(islem, yer + " referanslı adisyon zaten kayıtlı.");
            var satirlar = a.Elements().Where(e => e.Name.LocalName == "Line").ToList();
            if (satirlar.Count == 0) return Hata(islem, yer + ": adisyonda satır yok.");
            foreach (var s in satirlar)
                if (string.IsNullOrWhiteSpace(Oz(s, "Name")) || Sayi(s, "Quantity") <= 0 || Sayi(s, "UnitPrice") < 0)
                    return Hata(islem, yer + ": satır adı, miktarı veya fiyatı hatalı.");
        }
        if (gonder && adisyonlar.Count > toplamKontor - harcananKontor) return Hata(islem, "Kontör yetersiz.");
        var sonuc = Cevap(islem, true, null);
        foreach (var a in adisyonlar)
        {
            var b = new Belge { Veri = new XElement(T + "GuestCheckInfo", a.Attributes().Where(x => !x.IsNamespaceDeclaration), a.Elements().Select(e => new XElement(T + "Line", e.Attributes().Where(x => !x.IsNamespaceDeclaration)))) };
            b.Veri.SetAttributeValue("Id", Guid.NewGuid().ToString());
            b.Veri.SetAttributeValue("Number", "");
            if (b.Veri.Attribute("IssueDate") == null) b.Veri.SetAttributeValue("IssueDate", Tarih(DateTime.Now));
            decimal toplam = 0;
            foreach (var s in b.Veri.Elements())
            {
                decimal tutar = Math.Round(Sayi(s, "Quantity") * Sayi(s, "UnitPrice"), 2);
                toplam += tutar + Math.Round(tutar * Sayi(s, "VatRate") / 100m, 2);
            }
            b.Veri.SetAttributeValue("PayableAmount", XmlConvert.ToString(toplam));
            b.Durum = "Draft";
            b.Log("Taslak kaydedildi");
            belgeler[b.Id] = b;
            if (gonder) Gonder(b);
            sonuc.Add(Deger(new XAttribute("Id", b.Id), new XAttribute("Number", Oz(b.Veri, "Number")), new XAttribute("LocalReferenceId", Oz(b.Veri, "LocalReferenceId"))));
        }
        return sonuc;
    }

    static decimal Sayi(XElement e, string ad) => e.Attribute(ad) == null ? 0 : XmlConvert.ToDecimal((string)e.Attribute(ad));

    static void Gonder(Belge b)
    {
        harcananKontor++;
        sonNumara++;
        b.Veri.SetAttributeValue("Number", "ADS" + DateTime.Now.Year + sonNumara.ToString("000000000", Inv));
        b.Durum = "Sent";
        b.Log("Gönderildi " + Oz(b.Veri, "Number"));
    }

    // ---- document views ----
    static IEnumerable<string[]> Satirlar(Belge b) => b.Veri.Elements().Select(s => new[] {
        Oz(s, "Name"), Sayi(s, "Quantity").ToString("0.###", Inv), Sayi(s, "UnitPrice").ToString("0.00", Inv), "%" + Sayi(s, "VatRate").ToString("0", Inv),
        Math.Round(Sayi(s, "Quantity") * Sayi(s, "UnitPrice"), 2).ToString("0.00", Inv) });

    static string Baslik(Belge b) => "e-Adisyon " + (Oz(b.Veri, "Number") is string n && n != "" ? n : "(taslak)") + " - " + unvan;

    static string Html(Belge b)
    {
        var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Baslik(b)) + "</title></head><body>");
        sb.Append("<h1>" + WebUtility.HtmlEncode(Baslik(b)) + "</h1><p>Masa: " + WebUtility.HtmlEncode(Oz(b.Veri, "TableName")) + " | Tarih: " + WebUtility.HtmlEncode(Oz(b.Veri, "IssueDate"))
            + " | Durum: " + b.Durum + "</p><table border=\"1\"><tr><th>Ürün</th><th>Miktar</th><th>Birim Fiyat</th><th>KDV</th><th>Tutar</th></tr>");
        foreach (var s in Satirlar(b)) sb.Append("<tr><td>" + string.Join("</td><td>", s.Select(WebUtility.HtmlEncode)) + "</td></tr>");
        sb.Append("</table><p>Ödenecek Tutar: " + Sayi(b.Veri, "PayableAmount").ToString("0.00", Inv) + " TRY</p></body></html>");
        return sb.ToString();
    }

    // A one-page PDF 1.4 with the guest check as plain text lines (Helvetica; Turkish letters folded to ASCII).
    static byte[] Pdf(Belge b)
    {
        var metin = new List<string> { Baslik(b), "Masa: " + Oz(b.Veri, "TableName") + "  Tarih: " + Oz(b.Veri, "IssueDate") + "  Durum: " + b.Durum, "" };
        metin.AddRange(Satirlar(b).Select(s => string.Join("  ", s)));
        metin.Add("Odenecek Tutar: " + Sayi(b.Veri, "PayableAmount").ToString("0.00", Inv) + " TRY");
        string Kacir(string s) => new string(s.Select(c => "çÇğĞıİöÖşŞüÜ".IndexOf(c) is int i && i >= 0 ? "cCgGiIoOsSuU"[i] : c < 128 ? c : '?').ToArray())
            .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var akis = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL");
        foreach (var m in metin) akis.Append(" (" + Kacir(m) + ") Tj T*");
        akis.Append(" ET");
        var nesneler = new[] {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
            "<< /Length " + akis.Length + " >>\nstream\n" + akis + "\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var yerler = new List<int>();
        for (int i = 0; i < nesneler.Length; i++) { yerler.Add(pdf.Length); pdf.Append((i + 1) + " 0 obj\n" + nesneler[i] + "\nendobj\n"); }
        int xref = pdf.Length;
        pdf.Append("xref\n0 " + (nesneler.Length + 1) + "\n0000000000 65535 f \n");
        foreach (var y in yerler) pdf.Append(y.ToString("0000000000", Inv) + " 00000 n \n");
        pdf.Append("trailer\n<< /Size " + (nesneler.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    // GET {prefix}GuestCheckIntegration.svc/Belge/{id}.html|pdf: the links GenerateDocumentUrl hands out.
    static (int, string, byte[]) BelgeSun(string yol)
    {
        string ad = yol.Substring(yol.LastIndexOf('/') + 1), id = Path.GetFileNameWithoutExtension(ad), tur = Path.GetExtension(ad);
        Belge b = null;
        lock (kilit)
        {
            if (yol.Contains("/Belge/") && belgeler.TryGetValue(id, out b))
                return tur == ".pdf" ? (200, "application/pdf", Pdf(b)) : (200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(Html(b)));
        }
        return (404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Belge bulunamadı"));
    }
}
