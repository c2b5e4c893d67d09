using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Dalritor.Modules.Lexa
{
    /// <summary>One turn of a conversation with Lexa: "system" (instructions) or "user" (the input).</summary>
    public sealed class LexaMessage
    {
        public string Role { get; }
        public string Content { get; }
        public LexaMessage(string role, string content) { Role = role; Content = content; }
    }

    /// <summary>
    /// Client of the Lexa text service: posts the messages as JSON
    /// {"messages":[{"role","content"}...]} to the address in the practice setting lexa.url and
    /// returns the "content" of the reply {"role":"assistant","content":"..."}.
    /// </summary>
    public sealed class LexaClient
    {
        public const string UrlSetting = "lexa.url";

        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };

        public async Task<string> AskAsync(IEnumerable<LexaMessage> messages)
        {
            string url = Preferences.GetString(UrlSetting, "").Trim();
            if (url.Length == 0) throw new InvalidOperationException("Lexa has no address: set " + UrlSetting + " in the practice settings.");

            var list = new JArray();
            foreach (LexaMessage m in messages) list.Add(new JObject { ["role"] = m.Role, ["content"] = m.Content });
            var body = new StringContent(new JObject { ["messages"] = list }.ToString(), Encoding.UTF8, "application/json");
            using (HttpResponseMessage response = await http.PostAsync(url, body))
            {
                string text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) throw new HttpRequestException("Lexa answered " + (int)response.StatusCode + ": " + text);
                return (string)JObject.Parse(text)["content"] ?? "";
            }
        }
    }
}
