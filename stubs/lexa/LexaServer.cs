// Stand-in for the Lexa text service that src/Modules/Lexa/LexaClient posts to (setting lexa.url).
// Listens on loopback only: LexaServer.exe [port]   (default 8766; set lexa.url to http://127.0.0.1:8766/)
//   POST /  {"messages":[{"role":"system","content":...},{"role":"user","content":...}]}
//   ->      {"role":"assistant","content":"<report>"}
// It does plainly what the system message asks: it takes the headings listed there ("Name: what belongs
// under it", one per line), splits the user's notes into sentences and puts each sentence under the heading
// whose name or description shares most words with it (else under the heading of the sentence before it; the first
// heading to begin with). Headings left empty are left out. The language named is not translated into.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace LexaStandIn
{
	public static class LexaServer
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8766;
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Lexa stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C stops)");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				int status = 200;
				JObject reply;
				try
				{
					string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					JArray messages = (JArray)JObject.Parse(body)["messages"];
					string system = string.Join("\n", messages.Where(m => (string)m["role"] == "system").Select(m => (string)m["content"]));
					string user = string.Join("\n", messages.Where(m => (string)m["role"] == "user").Select(m => (string)m["content"]));
					reply = new JObject { ["role"] = "assistant", ["content"] = Structure(system, user) };
				}
				catch (Exception ex)
				{
					status = 400;
					reply = new JObject { ["error"] = ex.Message };
				}
				byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString());
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		private static IEnumerable<string> Words(string text)
		{
			return Regex.Split(text.ToLowerInvariant(), @"\W+").Where(w => w.Length >= 4).Select(w => w.Length > 5 ? w.Substring(0, 5) : w);
		}

		public static string Structure(string system, string notes)
		{
			// Heading lines: "Name: description", the name short and without sentence punctuation.
			var headings = new List<KeyValuePair<string, HashSet<string>>>();
			foreach (string line in system.Split('\n'))
			{
				Match m = Regex.Match(line.Trim(), @"^([\w /&-]{2,30}):\s*(.+)$");
				if (m.Success) headings.Add(new KeyValuePair<string, HashSet<string>>(m.Groups[1].Value, new HashSet<string>(Words(m.Groups[1].Value + " " + m.Groups[2].Value))));
			}
			if (headings.Count == 0) return notes.Trim();

			var sections = headings.Select(h => new List<string>()).ToList();
			int current = 0;
			foreach (string sentence in Regex.Split(notes.Trim(), @"(?<=[.!?])\s+|\r?\n+").Select(s => s.Trim()).Where(s => s.Length > 0))
			{
				var words = Words(sentence).ToList();
				int best = -1, bestScore = 0;
				for (int i = 0; i < headings.Count; i++)
				{
					int score = words.Count(w => headings[i].Value.Contains(w));
					if (score > bestScore) { best = i; bestScore = score; }
				}
				if (best >= 0) current = best;
				string s = char.ToUpper(sentence[0]) + sentence.Substring(1);
				sections[current].Add(Regex.IsMatch(s, @"[.!?]$") ? s : s + ".");
			}

			var report = new StringBuilder();
			for (int i = 0; i < headings.Count; i++)
			{
				if (sections[i].Count == 0) continue;
				report.Append(headings[i].Key).Append(":\r\n").Append(string.Join(" ", sections[i])).Append("\r\n\r\n");
			}
			return report.ToString().TrimEnd();
		}
	}
}
