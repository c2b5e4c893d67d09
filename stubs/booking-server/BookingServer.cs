// Stand-in for the online-booking server that the agenda's OnlineBookingClient talks to
// (src/OnlineBooking). Listens on loopback only and keeps everything in memory.
// Practice side (Authorization: Bearer <practice key>):
//   PUT  /api/practice/blocks     {"blocks":[{bookId,date,start,duration,categoryId}]}  replaces the free blocks
//   PUT  /api/practice/verifiers  {"hashes":[...]}                                      replaces the verifier hashes
//   GET  /api/practice/bookings?since=N                                                 bookings not yet acknowledged
//   POST /api/practice/ack        {"ids":[...]}                                         acknowledges bookings
// Patient side (what a booking page would call), practice chosen by ?key=K:
//   GET  /api/public/blocks       the free blocks
//   POST /api/public/bookings     {book_id,date,start,duration,category_id,mode,patient_number,dob |
//                                  new_first,new_prefix,new_last,new_dob,new_phone,new_email}
//        books a slot inside a free block; an existing patient must match a verifier
//        (HMAC-SHA256 of "NUMBER|yyyy-MM-dd" with the shared secret).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BookingServerStandIn
{
	public sealed class BookingServer : IDisposable
	{
		private class Practice
		{
			public JArray Blocks = new JArray();
			public HashSet<string> Hashes = new HashSet<string>();
			public List<JObject> Bookings = new List<JObject>();
			public long Next = 1;
		}

		private readonly HttpListener listener = new HttpListener();
		private readonly Dictionary<string, Practice> practices = new Dictionary<string, Practice>();
		private readonly string secret;

		public string Url { get; }

		public BookingServer(int port, string secret)
		{
			this.secret = secret ?? "";
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch { return; }
				int code = 200;
				JObject reply;
				try
				{
					lock (practices) reply = Handle(context.Request, ref code);
				}
				catch (Exception ex)
				{
					code = 400;
					reply = new JObject { ["error"] = ex.Message };
				}
				byte[] data = Encoding.UTF8.GetBytes(reply.ToString());
				context.Response.StatusCode = code;
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = data.Length;
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
		}

		private JObject Handle(HttpListenerRequest request, ref int code)
		{
			string auth = request.Headers["Authorization"] ?? "";
			string key = auth.StartsWith("Bearer ") ? auth.Substring(7) : request.QueryString["key"];
			if (string.IsNullOrEmpty(key))
			{
				code = 401;
				return new JObject { ["error"] = "no key" };
			}
			if (!practices.TryGetValue(key, out Practice p)) practices[key] = p = new Practice();
			JObject body = request.HasEntityBody ? JObject.Parse(new StreamReader(request.InputStream).ReadToEnd()) : new JObject();

			switch (request.HttpMethod + " " + request.Url.AbsolutePath)
			{
				case "PUT /api/practice/blocks":
					p.Blocks = (JArray)body["blocks"] ?? new JArray();
					return new JObject { ["ok"] = true, ["count"] = p.Blocks.Count };
				case "PUT /api/practice/verifiers":
					p.Hashes = new HashSet<string>(((JArray)body["hashes"] ?? new JArray()).Select(h => (string)h));
					return new JObject { ["ok"] = true, ["count"] = p.Hashes.Count };
				case "GET /api/practice/bookings":
					long since = long.Parse(request.QueryString["since"] ?? "0");
					return new JObject { ["bookings"] = new JArray(p.Bookings.Where(b => !(bool)b["acked"] && (long)b["rowid_ord"] > since)) };
				case "POST /api/practice/ack":
					HashSet<string> ids = new HashSet<string>(((JArray)body["ids"] ?? new JArray()).Select(i => (string)i));
					foreach (JObject b in p.Bookings.Where(b => ids.Contains((string)b["id"]))) b["acked"] = true;
					return new JObject { ["ok"] = true };
				case "GET /api/public/blocks":
					return new JObject { ["blocks"] = p.Blocks };
				case "POST /api/public/bookings":
					string error = Check(p, body);
					if (error != null)
					{
						code = 409;
						return new JObject { ["error"] = error };
					}
					JObject booking = new JObject { ["rowid_ord"] = p.Next++, ["id"] = Guid.NewGuid().ToString("N"), ["acked"] = false };
					foreach (string field in new[] { "book_id", "date", "start", "duration", "category_id", "mode", "patient_number", "new_first", "new_prefix", "new_last", "new_dob", "new_phone", "new_email" })
						booking[field] = body[field] ?? JValue.CreateNull();
					p.Bookings.Add(booking);
					return new JObject { ["id"] = booking["id"] };
			}
			code = 404;
			return new JObject { ["error"] = "not found" };
		}

		/// <summary>The slot must lie in a free block and overlap no earlier booking; returns the reason when not.</summary>
		private string Check(Practice p, JObject b)
		{
			int book = (int)b["book_id"], start = (int)b["start"], duration = (int)b["duration"];
			string date = (string)b["date"];
			if (duration <= 0) return "duration";
			if (!p.Blocks.Any(x => (int)x["bookId"] == book && (string)x["date"] == date && (int)x["start"] <= start && start + duration <= (int)x["start"] + (int)x["duration"]))
				return "slot not free";
			if (p.Bookings.Any(x => (int)x["book_id"] == book && (string)x["date"] == date && (int)x["start"] < start + duration && start < (int)x["start"] + (int)x["duration"]))
				return "slot taken";
			string mode = (string)b["mode"];
			if (mode == "existing")
			{
				string message = ((string)b["patient_number"] ?? "").Trim().ToUpperInvariant() + "|" + (string)b["dob"];
				using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
				{
					string hash = string.Concat(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)).Select(x => x.ToString("x2")));
					if (!p.Hashes.Contains(hash)) return "patient not verified";
				}
			}
			else if (mode != "new") return "mode";
			return null;
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
