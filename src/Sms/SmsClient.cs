/*
 * Posts a phone number and message as a JSON object to a gateway URL taken from the sms.server
 * preference and reports the outcome as a bool. Any exception from the upload becomes false, and
 * the gateway's reply is not read.
 */
using System.Net;

using Newtonsoft.Json.Linq;

namespace Dalritor.Communication
{
    /// <summary>
    /// Sends an SMS through the gateway in the preference sms.server.
    /// </summary>
    public static class Sms
    {
        public static bool Send(string number, string message)
        {
            // A new client is built on every call, so a changed preference takes effect on the
            // next send.
            return new SmsClient(Preferences.GetString("sms.server", "")).Send(number, message);
        }
    }

    public class SmsClient
    {
        public SmsClient(string endpoint)
        {
            this.endpoint = endpoint;
        }

        public bool Send(string number, string message)
        {
            var client = new WebClient();

            var data = new JObject(
                new JProperty("number", number),
                new JProperty("message", message));

            try
            {
                client.UploadString(this.endpoint, data.ToString());
            }
            catch
            {
                return false;
            }

            return true;
        }

        private readonly string endpoint;
    }
}
