/*
 * Talks to an optional licence hub over HTTP in fire-and-forget background tasks. The hub is
 * reached only when the DALRITOR_LICENSE_HUB environment variable names a base URL. Heartbeat
 * replies may carry a signed assertion, which LicenseManager.ApplySignedStatus verifies and
 * caches. Every network or parse failure is swallowed, so local licensing does not depend on the
 * hub.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Dalritor
{
    internal static class LicenseHub
    {
        const int TimeoutMs = 4000;

        static LicenseHub()
        {
            // Adds TLS 1.2 to whatever protocols are already enabled, before any request is made.
            try { ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; } catch { }
        }

        static string BaseUrl
        {
            // Re-read on every use. A trailing slash is trimmed so paths starting with "/" join
            // cleanly, and an unset variable yields "", which disables both background calls.
            get { return (Environment.GetEnvironmentVariable("DALRITOR_LICENSE_HUB") ?? "").Trim().TrimEnd('/'); }
        }

        // Signed revocation/suspension refresh.
        // Failure leaves the cached status file untouched.
        public static void RefreshInBackground(string lid, string machineHash, string version)
        {
            if (string.IsNullOrEmpty(lid) || string.IsNullOrEmpty(BaseUrl)) return;
            Task.Run(() => TryHeartbeat(lid, machineHash, version));
        }

        // Reports the machine fingerprint for this licence to the hub.
        // Fire-and-forget; a down hub must not affect local behaviour.
        public static void ActivateInBackground(string lid, string machineHash, string version)
        {
            if (string.IsNullOrEmpty(lid) || string.IsNullOrEmpty(BaseUrl)) return;
            Task.Run(() => TryActivate(lid, machineHash, version));
        }

        static void TryHeartbeat(string lid, string machineHash, string version)
        {
            try
            {
                string path = "/api/licenses/heartbeat";
                var body = new JObject { ["lid"] = lid, ["machineHash"] = machineHash ?? "", ["version"] = version ?? "" };
                var resp = PostJson(path, body);
                // A missing or empty assertion leaves the cached revocation file as it is.
                var assertion = (string)resp?["assertion"];
                if (!string.IsNullOrEmpty(assertion))
                    LicenseManager.ApplySignedStatus(assertion);
            }
            catch { /* offline-safe */ }
        }

        static void TryActivate(string lid, string machineHash, string version)
        {
            try
            {
                PostJson("/api/licenses/activate", new JObject
                {
                    ["lid"] = lid, ["machineHash"] = machineHash ?? "", ["version"] = version ?? ""
                });
            }
            catch { /* offline-safe */ }
        }

        static JObject PostJson(string path, JObject body)
        {
            var req = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            // Both the connection and the stream reads time out after 4 seconds.
            req.Method = "POST"; req.ContentType = "application/json"; req.Timeout = TimeoutMs; req.ReadWriteTimeout = TimeoutMs;
            var data = Encoding.UTF8.GetBytes(body.ToString(Newtonsoft.Json.Formatting.None));
            req.ContentLength = data.Length;
            using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            using (var resp = (HttpWebResponse)req.GetResponse())
            using (var s = resp.GetResponseStream())
            using (var r = new System.IO.StreamReader(s))
            {
                string text = r.ReadToEnd();
                // An empty body yields null, which TryHeartbeat's null-conditional lookup turns
                // into no assertion.
                return string.IsNullOrWhiteSpace(text) ? null : JObject.Parse(text);
            }
        }
    }
}
