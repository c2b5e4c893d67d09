using System.Net;

using Newtonsoft.Json.Linq;

namespace Dalritor.Sms
{
    public class SmsClient
    {
        public SmsClient(string endpoint)
        {
            this.endpoint = endpoint;
        }

        /// <summary>
        /// Posts the number and message as a JSON body to the endpoint. Returns false on any
        /// exception and true when the upload completes.
        /// </summary>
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
