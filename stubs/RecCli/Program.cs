// Starts the RecCli stand-in (see RecCliServer.cs) with RecCli.txt beside it, or with the
// settings file named as the first argument, and serves until the process is stopped.
using System;
using System.IO;
using System.Threading;

namespace RecCli
{
	static class Program
	{
		static void Main(string[] args)
		{
			string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RecCli.txt");
			new RecCliServer(File.ReadAllLines(path)).Start();
			Console.WriteLine("RecCli stand-in: " + path);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
