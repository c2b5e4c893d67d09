// Runs the online-booking server stand-in: BookingServer.exe [port] [secret]
using System;

namespace BookingServerStandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			using (BookingServer server = new BookingServer(args.Length > 0 ? int.Parse(args[0]) : 8765, args.Length > 1 ? args[1] : ""))
			{
				Console.WriteLine("Online-booking stand-in on " + server.Url + " (Ctrl+C stops)");
				System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			}
		}
	}
}
