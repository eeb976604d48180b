// Stand-in for the DES server (see DesServer.cs): the console program.
// Usage: mono DesServerStandIn.exe <port> [data file, default desserver-data.xml beside the program] [store dir, default ./des-store]
using System;
using System.IO;
using System.Threading;

namespace Galtarix.Stubs.DesServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: DesServerStandIn.exe <port> [data file] [store dir]");
				return 2;
			}
			int port = int.Parse(args[0]);
			string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "desserver-data.xml");
			string storeDir = args.Length > 2 ? args[2] : "des-store";
			DesServer server = new DesServer(dataFile, storeDir);
			server.Start(port);
			Console.WriteLine("DES server stand-in on http://127.0.0.1:" + port + "/KFS/axis2/services/ (data " + dataFile + "); Ctrl-C stops it");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
