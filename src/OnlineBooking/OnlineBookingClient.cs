/*
 * Talks to the booking server through four calls: publishing availability blocks, publishing
 * verifier hashes, pulling bookings after a numeric cursor and acknowledging bookings by
 * reference. Each public call passes a path and an optional JSON body to Send. Send builds one
 * HttpWebRequest with the bearer key and both timeouts, and returns the parsed JSON object, or
 * null for an empty body. Every exception, including an unset URL, is caught in the public method,
 * passed to the optional log callback and turned into false or an empty list. As a result, a
 * failed pull looks the same as having no new bookings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dalritor.OnlineBooking
{
    /// <summary>
    /// HTTP-laag van de sync met de boekingsserver: Authorization-Bearer-praktijksleutel,
    /// 8 s timeout en 8 s read/write-timeout; bij een fout levert elke handeling een leeg of
    /// false resultaat (fail-soft).
    /// </summary>
    public sealed class OnlineBookingClient
    {
        private const int TimeoutMs = 8000;

        private readonly string baseUrl;
        private readonly string practiceKey;
        private readonly Action<string>? log;

        static OnlineBookingClient()
        {
            try
            {
                // Adds TLS 1.2 to the process-wide protocol set without removing the ones already
                // enabled. The empty catch matters because an exception in a static constructor
                // would make every later use of this class fail.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch
            {
            }
        }

        public OnlineBookingClient(string baseUrl, string practiceKey, Action<string>? log = null)
        {
            // Trailing slashes are stripped so that baseUrl + "/api/..." never produces a double
            // slash.
            this.baseUrl = (baseUrl ?? "").Trim().TrimEnd('/');
            this.practiceKey = (practiceKey ?? "").Trim();
            this.log = log;
        }

        public bool PutBlocks(List<PublishedBlock> blocks)
        {
            try
            {
                Send("PUT", "/api/practice/blocks", new JObject { ["blocks"] = PublishedBlock.ToJsonArray(blocks) });
                return true;
            }
            catch (Exception exception)
            {
                Log("put-blocks", exception);
                return false;
            }
        }

        public bool PutVerifiers(List<string> hashes)
        {
            try
            {
                Send("PUT", "/api/practice/verifiers", VerifiersPayload(hashes));
                return true;
            }
            catch (Exception exception)
            {
                Log("put-verifiers", exception);
                return false;
            }
        }

        public List<IncomingBooking> PullBookings(long sinceId)
        {
            try
            {
                JObject response = Send("GET", "/api/practice/bookings?since=" + sinceId, null);
                // An empty response body makes Send return null, and a missing or non-array
                // "bookings" value gives null too. In both cases FromJsonArray returns an empty
                // list.
                return IncomingBooking.FromJsonArray(response?["bookings"] as JArray);
            }
            catch (Exception exception)
            {
                Log("pull-bookings", exception);
                return new List<IncomingBooking>();
            }
        }

        public bool Ack(List<string> refs)
        {
            try
            {
                Send("POST", "/api/practice/ack", AckPayload(refs));
                return true;
            }
            catch (Exception exception)
            {
                Log("ack", exception);
                return false;
            }
        }

        /// <summary>Vorm van de verifiers-PUT-body: { hashes: [...] }.</summary>
        public static JObject VerifiersPayload(List<string> hashes)
        {
            // A null list becomes an empty array, so the body is still sent as {"hashes":[]}.
            return new JObject { ["hashes"] = new JArray(hashes ?? new List<string>()) };
        }

        /// <summary>Vorm van de ack-POST-body: { ids: [...] }.</summary>
        public static JObject AckPayload(List<string> refs)
        {
            return new JObject { ["ids"] = new JArray(refs ?? new List<string>()) };
        }

        private JObject? Send(string method, string path, JObject? body)
        {
            // An empty URL fails before any request is made, and the caller's catch logs it as a
            // normal failure.
            if (baseUrl.Length == 0)
                throw new InvalidOperationException("online booking server URL not configured");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseUrl + path);
            request.Method = method;
            request.Timeout = TimeoutMs;
            request.ReadWriteTimeout = TimeoutMs;
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + practiceKey;
            request.UserAgent = "TelteTia-OnlineBooking";

            if (body != null)
            {
                request.ContentType = "application/json";
                // ContentLength is the UTF-8 byte count, not the character count, because
                // non-ASCII characters take several bytes.
                byte[] payload = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
                request.ContentLength = payload.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(payload, 0, payload.Length);
                }
            }

            // HttpWebRequest throws WebException for error status codes, so server-side errors end
            // up in the caller's catch like network errors.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream))
            {
                string content = reader.ReadToEnd();
                // A body that is valid JSON but not an object, such as an array, makes
                // JObject.Parse throw.
                return string.IsNullOrWhiteSpace(content) ? null : JObject.Parse(content);
            }
        }

        private void Log(string operation, Exception ex)
        {
            // Exceptions from the log callback are swallowed; this runs inside a catch, so
            // otherwise they would escape the fail-soft method.
            try { log?.Invoke(operation + ": " + ex.Message); } catch { }
        }
    }
}
