// Does the host program's part with a scheduler plug-in: loads RecCliPlugIn.dll from its own
// folder, creates the scheduler and its profile, and calls them for commands typed on stdin.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using magicAnime;

namespace Example
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			// The plug-in is loaded from the executable's folder rather than the working
			// directory, so it must sit beside the program; a missing file throws here before any
			// command is read.
			Assembly plugIn = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RecCliPlugIn.dll"));
			// Array.Find takes the first public, non-abstract subclass of Scheduler in the plug-in
			// and returns null when there is none.
			Type type = Array.Find(plugIn.GetTypes(), t => t.IsPublic && !t.IsAbstract && t.IsSubclassOf(typeof(Scheduler)));
			Scheduler scheduler = (Scheduler)Activator.CreateInstance(type);
			Console.WriteLine("Name: " + scheduler.Name + ", Ability: " + scheduler.Ability + ", SubDirectory: " + scheduler.SubDirectory);
			// One profile is created here and shared by every "profile" and "reserve" command, so
			// settings chosen in the dialog carry over to all later reservations.
			Scheduler.Profile profile = (Scheduler.Profile)Activator.CreateInstance(scheduler.ProfileType);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// A null separator splits on any whitespace and drops empty entries, so no field
				// can hold a space; "reserve 番組 id-6 局B 2026-12-20T18:00 30" gives the title,
				// uniqueID, station, start and minutes in f[1] to f[5].
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0)
				{
					continue;
				}
				if (f[0] == "quit")
				{
					break;
				}
				// Missing fields, parse errors and plug-in exceptions all land in the catch below,
				// which prints the message and keeps the loop running; an unknown command prints
				// nothing.
				try
				{
					switch (f[0])
					{
						case "folder":
							Console.WriteLine(scheduler.Folder);
							break;
						case "extension":
							Console.WriteLine(scheduler.Extension);
							break;
						case "stations":
							scheduler.GetStations().ForEach(Console.WriteLine);
							break;
						case "profile":
							EditProfile(scheduler, profile);
							Console.WriteLine("OK");
							break;
						case "reserve":
							DateTime start = DateTime.ParseExact(f[4], "yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture);
							// The description is passed empty and the group code as 0.
							scheduler.MakeReservation(f[1], f[2], f[3], start, int.Parse(f[5]), "", 0, profile);
							Console.WriteLine("OK");
							break;
						case "exists":
							Console.WriteLine(scheduler.ExistReservation(f[1], f[2]));
							break;
						case "cancel":
							scheduler.CancelReservation(f[1], f[2]);
							Console.WriteLine("OK");
							break;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		//	プロファイルページを OK ボタン付きのダイアログに載せて編集させる
		static void EditProfile(Scheduler scheduler, Scheduler.Profile profile)
		{
			Scheduler.ProfilePage page = (Scheduler.ProfilePage)Activator.CreateInstance(scheduler.ProfilePageType);
			page.Load(profile);
			page.TopLevel = false;
			page.Visible = true;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			// The button goes below the page with its right edge 10 px in from the page's; for a
			// 300×200 page and a 75×23 button it sits at (215, 200) and the client area becomes
			// 300×233.
			ok.Location = new Point(page.Width - ok.Width - 10, page.Height);
			Form dialog = new Form();
			dialog.Text = scheduler.Name;
			dialog.ClientSize = new Size(page.Width, page.Height + ok.Height + 10);
			dialog.Controls.Add(page);
			dialog.Controls.Add(ok);
			dialog.AcceptButton = ok;
			//	Mono はモーダル表示のとき他のフォームを無効にするので、埋め込んだページを戻す
			dialog.Shown += delegate { page.Enabled = true; };
			// The profile is written back only on OK, so closing the window leaves it as it was.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				page.Save(profile);
			}
		}
	}
}
