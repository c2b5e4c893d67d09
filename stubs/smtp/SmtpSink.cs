// Stand-in for the practice's SMTP server (mail.smtp.* settings): a plain SMTP sink on loopback
// that accepts every message and keeps each as a numbered .eml file (envelope, then the data).
// Usage: mono SmtpSink.exe [port, default 2525] [directory, default mail]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class SmtpSink
{
    static string directory;
    static int count;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
        directory = Path.GetFullPath(args.Length > 1 ? args[1] : "mail");
        Directory.CreateDirectory(directory);
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SMTP sink on 127.0.0.1:" + port + ", messages in " + directory);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
        using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
        {
            StringBuilder envelope = new StringBuilder();
            writer.WriteLine("220 localhost SMTP sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                // EHLO gets a single 250 line naming no extensions, so no AUTH or STARTTLS is
                // offered, and any command not handled below gets 250 OK; a standard SMTP server
                // answers unrecognised commands with an error.
                if (command == "EHLO" || command == "HELO") writer.WriteLine("250 localhost");
                else if (command == "MAIL" || command == "RCPT") { envelope.AppendLine("X-Envelope: " + line); writer.WriteLine("250 OK"); }
                else if (command == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder data = new StringBuilder(envelope.ToString());
                    while ((line = reader.ReadLine()) != null && line != ".")
                        data.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                    string file = Path.Combine(directory, Interlocked.Increment(ref count).ToString("D4") + "-" + DateTime.Now.Ticks + ".eml");
                    File.WriteAllText(file, data.ToString());
                    envelope.Clear();
                    writer.WriteLine("250 OK queued");
                }
                else if (command == "QUIT") { writer.WriteLine("221 Bye"); break; }
                else if (command == "RSET") { envelope.Clear(); writer.WriteLine("250 OK"); }
                else writer.WriteLine("250 OK");
            }
        }
    }
}
