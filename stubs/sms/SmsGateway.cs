// Stand-in for the HTTP SMS gateway (preference sms.server): accepts each POST on loopback and
// keeps its body, one line per message, in the output file.
// Usage: mono SmsGateway.exe [prefix, default http://127.0.0.1:8025/] [file, default sms-messages.txt]
using System;
using System.IO;
using System.Net;
using System.Text;

class SmsGateway
{
    static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8025/";
        string file = Path.GetFullPath(args.Length > 1 ? args[1] : "sms-messages.txt");
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("SMS gateway stand-in on " + prefix + ", messages in " + file);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            if (context.Request.HttpMethod == "POST")
                File.AppendAllText(file, body.Replace("\r", "").Replace("\n", " ") + "\n");
            context.Response.StatusCode = context.Request.HttpMethod == "POST" ? 200 : 405;
            byte[] reply = Encoding.UTF8.GetBytes("OK");
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
