// A plain stand-in for the recording tool RecCli: it records nothing, it only keeps the
// reservations it is handed, in memory, and answers the plug-in's commands from its settings.
// Settings are lines "key=value": port, folder, extension, and a line for each station and command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RecCli
{
	public class RecCliServer
	{
		private int port = 52291;
		private string folder = "";
		private string extension = "";
		private List<string> stations = new List<string>();
		private List<string> commands = new List<string>();
		private TcpListener listener;
		//	受け取った予約(受信したフィールドのまま)
		public readonly List<string[]> Reservations = new List<string[]>();

		public RecCliServer(string[] settingLines)
		{
			foreach (string line in settingLines)
			{
				int at = line.IndexOf('=');
				if (at < 0)
				{
					continue;
				}
				string key = line.Substring(0, at).Trim();
				string value = line.Substring(at + 1).Trim();
				if (key == "port") port = int.Parse(value);
				else if (key == "folder") folder = value;
				else if (key == "extension") extension = value;
				else if (key == "station") stations.Add(value);
				else if (key == "command") commands.Add(value);
			}
		}

		public void Start()
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		private void Listen()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;
				}
				using (client)
				{
					NetworkStream stream = client.GetStream();
					string line = new StreamReader(stream, new UTF8Encoding(false)).ReadLine() ?? "";
					Console.WriteLine("> " + line);
					string reply = Answer(line.Split('\t'));
					Console.WriteLine("< " + reply);
					byte[] bytes = Encoding.UTF8.GetBytes(reply);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
		}

		private string Answer(string[] received)
		{
			string name = received[0];
			string[] fields = new string[received.Length - 1];
			Array.Copy(received, 1, fields, 0, fields.Length);
			int[] counts;
			switch (name)
			{
				case "GetCommandList": case "GetRecFolder": case "GetRecExtension": case "GetStations":
					counts = new int[] { 0 };
					break;
				case "MakeReservation":
					counts = new int[] { 5, 6 };
					break;
				case "ExistReservation": case "CancelReservation":
					counts = new int[] { 2 };
					break;
				default:
					return "NG:不明なコマンド「" + name + "」です";
			}
			if (Array.IndexOf(counts, fields.Length) < 0)
			{
				return "NG:引数の数が違います";
			}
			lock (Reservations)
			{
				switch (name)
				{
					case "GetCommandList":
						return "OK:" + string.Join("\t", commands);
					case "GetRecFolder":
						return "OK:" + folder;
					case "GetRecExtension":
						return "OK:" + extension;
					case "GetStations":
						return "OK:" + string.Join("\t", stations);
					case "MakeReservation":
						if (!stations.Contains(fields[1]))
						{
							return "NG:放送局「" + fields[1] + "」はありません";
						}
						Reservations.Add(fields);
						return "OK";
					case "ExistReservation":
						return Reservations.Exists(r => IsReservation(r, fields)) ? "OK:true" : "OK:false";
					default:
						return Reservations.RemoveAll(r => IsReservation(r, fields)) > 0 ? "OK" : "NG:予約「" + fields[0] + "」はありません";
				}
			}
		}

		//	title と uniqueID が一致する予約か
		private static bool IsReservation(string[] reservation, string[] fields)
		{
			return reservation[0] == fields[0] && reservation[4] == fields[1];
		}
	}
}
