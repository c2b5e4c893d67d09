/*
 * Runs TelteTia.exe under mono as a child process whose XDG_DATA_HOME is a temporary folder unique
 * to each test instance, then reads the report the probe writes to out.txt in that folder. The
 * constructor makes the TelteTia subfolder, where the license test puts its file, and Dispose
 * deletes the whole tree. The update tests point the probe at a small loopback HTTP server that
 * answers every request with one JSON manifest, or at a loopback port where nothing listens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace TelteTia.Tests
{
    /// <summary>
    /// The program's headless probes, run as the user runs them: TelteTia.exe under Mono with its own
    /// data folder (XDG_DATA_HOME is where Mono puts LocalApplicationData).
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly string home = Path.Combine(Path.GetTempPath(), "teltetia-start-" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            Directory.CreateDirectory(Path.Combine(home, "TelteTia"));
        }

        public void Dispose()
        {
            Directory.Delete(home, true);
        }

        /// <summary>
        /// The arguments are joined with plain spaces and not quoted, so none may contain a space;
        /// only the executable path is quoted. The working folder is home, so the relative name
        /// "out.txt" lands where the result is read from. A run longer than 60 seconds fails the
        /// test, and a missing out.txt throws.
        /// </summary>
        private string Probe(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelteTia.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = home
            };
            start.EnvironmentVariables["XDG_DATA_HOME"] = home;
            using (Process process = Process.Start(start))
                Assert.True(process.WaitForExit(60000));
            return File.ReadAllText(Path.Combine(home, "out.txt"));
        }

        [Fact]
        public void LicenseProbeReportsMissingThenTamperedForAForgedFile()
        {
            // The first run has no license file at all.
            Assert.Contains("status=Missing", Probe("--check-license", "out.txt"));

            // The forged file has a base64 JSON payload, then a dot, then a base64 signature part
            // of 256 bytes, and the program must report it as tampered.
            string payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(
                "{\"product\":\"TelteTia\",\"lid\":\"x\",\"licensee\":\"Forged\",\"features\":[\"mz301\"]}"));
            File.WriteAllText(Path.Combine(home, "TelteTia", "license.lic"),
                payload + "." + Convert.ToBase64String(new byte[256]));
            Assert.Contains("status=Tampered", Probe("--check-license", "out.txt"));
        }

        /// <summary>
        /// The cases expect a manifest version above the running one to apply and a version below
        /// it not to, with the manifest version echoed as latest=.
        /// </summary>
        [Theory]
        [InlineData("99.0.0", "applies=true")]
        [InlineData("0.9.0", "applies=false")]
        public void UpdateProbeComparesTheManifestWithTheRunningVersion(string version, string verdict)
        {
            using (var server = new ManifestServer("{\"teltetia\":{\"version\":\"" + version +
                "\",\"url\":\"http://127.0.0.1/pkg.zip\",\"notes\":\"n\",\"mandatory\":false}}"))
            {
                string report = Probe("--check-update", server.Url, "out.txt");
                Assert.Contains(verdict, report);
                Assert.Contains("latest=" + version, report);
            }
        }

        [Fact]
        public void UpdateProbeReportsAnUnreachableManifest()
        {
            // Binding to port 0 lets the system pick a free port, and stopping at once leaves
            // nothing listening there, so the probe's request is refused and must be reported as
            // an error.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string report = Probe("--check-update", "http://127.0.0.1:" + port + "/updates.json", "out.txt");
            Assert.Contains("applies=false", report);
            Assert.Contains("error=", report);
        }

        /// <summary>Serves one manifest on loopback, as a static file server would.</summary>
        private sealed class ManifestServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            public string Url { get; }

            public ManifestServer(string json)
            {
                // Uses the same free-port trick as the unreachable test, then has HttpListener
                // listen on that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Url = "http://127.0.0.1:" + port + "/updates.json";
                // Serves the same body to each request in turn. When Dispose closes the listener,
                // GetContext throws, the catch ends the loop, and IsBackground keeps the thread
                // from holding the test process open.
                new Thread(() =>
                {
                    try
                    {
                        while (listener.IsListening)
                        {
                            HttpListenerContext context = listener.GetContext();
                            byte[] body = Encoding.UTF8.GetBytes(json);
                            context.Response.ContentType = "application/json";
                            context.Response.OutputStream.Write(body, 0, body.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
