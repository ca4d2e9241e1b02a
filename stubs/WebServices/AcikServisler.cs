// Stand-in for the public services 001_Lib calls (QR.cs, QrString.cs, Genel.cs):
//  - OpenAI, https://api.openai.com: POST /v1/responses and POST /v1/chat/completions, answering in
//    the documented reply shapes. The "translation" is made from the request: the source text with
//    the target language tag, e.g. "[en] Çay". A Responses prompt that lists "Hedef diller: ..." and
//    name_xx:/desc_xx: lines gets the JSON object it asks for ({"name":{lang:..},"desc":{..}|null});
//    a chat request with a json_schema response_format gets an object with the schema's string
//    properties (translated_tr -> "[tr] ...").
//  - Google translate, https://translate.googleapis.com/translate_a/single?sl&tl&q: [[["<tl text>","<q>",null,null,1]],null,"<sl>"]
//  - icanhazip, http(s)://icanhazip.com/: the caller's address.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace WebServices
{
    static class GenelServisler
    {
        static IResult OpenAiHata(int kod, string mesaj) =>
            Cevap.Json(new { error = new { message = mesaj, type = "invalid_request_error", param = (string)null, code = (string)null } }, kod);

        static string Cevir(string metin, string dil) => "[" + dil + "] " + metin;

        static string Satir(string prompt, string anahtar)
        {
            var m = Regex.Match(prompt, "^" + anahtar + @":[ \t]*(.*)$", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value.Trim() : null;
        }

        // Answer to a Responses prompt: the JSON object for a "Hedef diller" prompt, otherwise the
        // last line (the text) tagged with the "... dilinden X diline" target.
        static string ResponsesCevabi(string prompt)
        {
            var hedef = Regex.Match(prompt, @"Hedef diller:\s*(.+)");
            if (hedef.Success)
            {
                var diller = hedef.Groups[1].Value.Split(',').Select(d => d.Trim()).Where(d => d != "").ToList();
                var ad = Regex.Match(prompt, @"^name_(\w+):[ \t]*(.*)$", RegexOptions.Multiline);
                string kaynak = ad.Groups[1].Value;
                string aciklama = Satir(prompt, "desc_" + kaynak);
                JsonObject Dil(string metin) => new JsonObject(diller.Select(d => KeyValuePair.Create(d, (JsonNode)Cevir(metin, d))));
                var sonuc = new JsonObject { ["name"] = Dil(ad.Groups[2].Value.Trim()) };
                if (prompt.Contains("\"desc\"")) sonuc["desc"] = string.IsNullOrEmpty(aciklama) ? null : Dil(aciklama);
                return sonuc.ToJsonString(Cevap.Ayar);
            }
            var yon = Regex.Match(prompt, @"(\S+) dilinden (\S+) diline");
            string metin = prompt.Split('\n').Select(s => s.Trim()).LastOrDefault(s => s != "") ?? "";
            return Cevir(metin, yon.Success ? yon.Groups[2].Value : "??");
        }

        static string Kimlik(string on) => on + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Usage figures come from whitespace-separated word counts, not from the model tokenizer
        /// counts that OpenAI reports.
        /// </summary>
        static int Sayac(string s) => (s ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;

        public static void Map(WebApplication app)
        {
            app.MapPost("/v1/responses", async (HttpRequest r) =>
            {
                // Any non-empty bearer value passes here, while the OpenAI API also checks the key
                // and answers 401 when it is not valid.
                if (!(r.Headers.Authorization.ToString() is string y && y.StartsWith("Bearer ") && y.Length > 7))
                    return OpenAiHata(401, "Missing bearer authentication in header");
                JsonNode j;
                try { j = JsonNode.Parse(await Cevap.Govde(r)); }
                catch (System.Text.Json.JsonException) { return OpenAiHata(400, "We could not parse the JSON body of your request."); }
                // An input given as an array of message items counts as missing here and gets the
                // 400 below, although the Responses API accepts that form as well as a plain
                // string.
                string model = (string)j?["model"], girdi = j?["input"] is JsonValue v ? (string)v : null;
                if (string.IsNullOrEmpty(model)) return OpenAiHata(400, "Missing required parameter: 'model'.");
                if (string.IsNullOrWhiteSpace(girdi)) return OpenAiHata(400, "Missing required parameter: 'input'.");
                string metin = ResponsesCevabi(girdi);
                return Cevap.Json(new
                {
                    id = Kimlik("resp_"), @object = "response", created_at = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), status = "completed", model,
                    output = new[]
                    {
                        new { id = Kimlik("msg_"), type = "message", status = "completed", role = "assistant",
                              content = new[] { new { type = "output_text", text = metin, annotations = new object[0] } } }
                    },
                    usage = new { input_tokens = Sayac(girdi), output_tokens = Sayac(metin), total_tokens = Sayac(girdi) + Sayac(metin) }
                });
            }).RequireHost("api.openai.com");

            app.MapPost("/v1/chat/completions", async (HttpRequest r) =>
            {
                // As on /v1/responses, any non-empty bearer value is accepted here, where OpenAI
                // rejects an unknown key.
                if (!(r.Headers.Authorization.ToString() is string y && y.StartsWith("Bearer ") && y.Length > 7))
                    return OpenAiHata(401, "Missing bearer authentication in header");
                JsonNode j;
                try { j = JsonNode.Parse(await Cevap.Govde(r)); }
                catch (System.Text.Json.JsonException) { return OpenAiHata(400, "We could not parse the JSON body of your request."); }
                string model = (string)j?["model"];
                var kullanici = (j?["messages"] as JsonArray)?.LastOrDefault(m => (string)m["role"] == "user");
                if (string.IsNullOrEmpty(model)) return OpenAiHata(400, "Missing required parameter: 'model'.");
                if (kullanici == null) return OpenAiHata(400, "Missing required parameter: 'messages'.");
                string istek = (string)kullanici["content"] ?? "";
                int ayrac = istek.IndexOf("\n\n");
                string metin = ayrac >= 0 ? istek.Substring(ayrac + 2).Trim() : istek.Trim();
                string icerik;
                var ozellikler = j["response_format"]?["json_schema"]?["schema"]?["properties"] as JsonObject;
                if (ozellikler != null)
                {
                    var o = new JsonObject();
                    foreach (var p in ozellikler)
                    {
                        int alt = p.Key.LastIndexOf('_');
                        o[p.Key] = Cevir(metin, alt >= 0 ? p.Key.Substring(alt + 1) : "??");
                    }
                    icerik = o.ToJsonString(Cevap.Ayar);
                }
                else icerik = metin;
                return Cevap.Json(new
                {
                    id = Kimlik("chatcmpl-"), @object = "chat.completion", created = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), model,
                    choices = new[] { new { index = 0, message = new { role = "assistant", content = icerik, refusal = (string)null }, finish_reason = "stop" } },
                    usage = new { prompt_tokens = Sayac(istek), completion_tokens = Sayac(icerik), total_tokens = Sayac(istek) + Sayac(icerik) }
                });
            }).RequireHost("api.openai.com");

            app.MapGet("/translate_a/single", (string sl, string tl, string q) =>
            {
                if (string.IsNullOrEmpty(tl) || string.IsNullOrEmpty(q)) return Results.BadRequest();
                string govde = "[[[" + Cevap.Yaz(Cevir(q, tl)) + "," + Cevap.Yaz(q) + ",null,null,1]],null," + Cevap.Yaz(sl ?? "auto") + "]";
                return Results.Text(govde, "application/json; charset=utf-8");
            }).RequireHost("translate.googleapis.com");

            // Every address is turned into IPv4 form here, while icanhazip answers with the IPv6
            // address when the client connects over IPv6.
            app.MapGet("/", (HttpContext c) => Results.Text(c.Connection.RemoteIpAddress?.MapToIPv4() + "\n", "text/plain"))
                .RequireHost("icanhazip.com");
        }
    }
}
