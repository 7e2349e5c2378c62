using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using magicAnime;
using RecCli;
using RecCliPlugIn;
using Xunit;

namespace Tests
{
	//	RecCli の代替をこのテスト用の設定で、プラグインが既定で使うポート 52291 に立てる
	public class RecCliFixture : IDisposable
	{
		/// <summary>
		/// The extension is given without a dot and the folder as a plain path; ExtensionGetsDot
		/// and FolderIsRecCliDriveFolder expect a leading dot added and the folder returned
		/// unchanged.
		/// </summary>
		public readonly RecCliServer Server = new RecCliServer(new string[] {
			"port=52291", "folder=E:\\anime", "extension=m2ts",
			"station=局A", "station=局B", "station=局C", "command=rec-one", "command=rec-two" });
		public RecCliFixture()
		{
			Server.Start();
		}
		public void Dispose()
		{
			Server.Stop();
		}
	}

	//	ひとつのクラスのテストは同時には走らない
	public class SchedulerTests : IClassFixture<RecCliFixture>
	{
		private readonly RecCliServer server;
		/// <summary>
		/// xUnit builds a new SchedulerTests for each test, so the scheduler and profile are fresh
		/// every time; only the fixture's server is shared.
		/// </summary>
		private readonly Scheduler scheduler = new RecCliScheduler();
		private readonly Scheduler.Profile profile;

		public SchedulerTests(RecCliFixture fixture)
		{
			server = fixture.Server;
			profile = (Scheduler.Profile)Activator.CreateInstance(scheduler.ProfileType);
		}

		[Fact]
		public void HostSeesNameAbilityAndTypes()
		{
			Assert.Equal("RecCli", scheduler.Name);
			Assert.Equal(Scheduler.AbilityFlag.makeReservation | Scheduler.AbilityFlag.cancelReservation, scheduler.Ability);
			Assert.False(scheduler.SubDirectory);
			Assert.IsType<RecCliScheduler.RecCliProfile>(profile);
			Assert.IsType<RecCliProfilePage>(Activator.CreateInstance(scheduler.ProfilePageType));
		}

		[Fact]
		public void FolderIsRecCliDriveFolder()
		{
			Assert.Equal("E:\\anime", scheduler.Folder);
		}

		[Fact]
		public void ExtensionGetsDot()
		{
			Assert.Equal(".m2ts", scheduler.Extension);
		}

		[Fact]
		public void StationsInOrder()
		{
			Assert.Equal(new[] { "局A", "局B", "局C" }, scheduler.GetStations());

			//	返答が二度に分かれて届いても、接続が閉じるまで読む
			server.Stop();
			// Binding port 52291 here works only because server.Stop released it just before.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 52291);
			listener.Start();
			try
			{
				Task.Run(() =>
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						// The request line is read and ignored; only the split reply matters.
						new StreamReader(stream).ReadLine();
						// Joined, the two parts make "OK:局A\t局B", which the plug-in should split
						// on the tab into the two stations expected below.
						byte[] first = Encoding.UTF8.GetBytes("OK:局A\t"), second = Encoding.UTF8.GetBytes("局B");
						stream.Write(first, 0, first.Length);
						Thread.Sleep(300);
						stream.Write(second, 0, second.Length);
					}
				});
				Assert.Equal(new[] { "局A", "局B" }, scheduler.GetStations());
			}
			finally
			{
				listener.Stop();
				// Start makes a new listener, so the server answers again for later tests even if
				// the assertion failed.
				server.Start();
			}
		}

		[Fact]
		public void ProfilePageChoosesCommand()
		{
			//	保存した番号がいまのコマンドの数より大きくてもページは開く
			((RecCliScheduler.RecCliProfile)profile).commandIndex = 3;
			((Scheduler.ProfilePage)Activator.CreateInstance(scheduler.ProfilePageType)).Load(profile);

			Scheduler.ProfilePage page = (Scheduler.ProfilePage)Activator.CreateInstance(scheduler.ProfilePageType);
			page.Load(profile);
			// Controls.Find searches nested controls by name; indexing [0] throws if the page has
			// no such control.
			NumericUpDown upDown = (NumericUpDown)page.Controls.Find("commandIndexUpDown", true)[0];
			upDown.Value = 2;
			// With commands rec-one and rec-two, the value 2 shows rec-two, so the page counts
			// commands from 1.
			Assert.Equal("rec-two", page.Controls.Find("commandSample", true)[0].Text);
			page.Save(profile);
			Assert.Equal(2, ((RecCliScheduler.RecCliProfile)profile).commandIndex);
		}

		[Fact]
		public void ReservationSendsCommandNumberOnlyWhenChosen()
		{
			((RecCliScheduler.RecCliProfile)profile).commandIndex = 2;
			scheduler.MakeReservation("番組", "id-6", "局B", new DateTime(2026, 12, 20, 18, 0, 0), 30, "", 0, profile);
			string[] sent = server.Reservations[server.Reservations.Count - 1];
			// The server keeps title, station, start as DateTime.ToString() in the current
			// culture, minutes, uniqueID, then the command number; its matching uses the title at
			// 0 and the uniqueID at 4.
			Assert.Equal(new[] { "番組", "局B", new DateTime(2026, 12, 20, 18, 0, 0).ToString(), "30", "id-6", "2" }, sent);

			((RecCliScheduler.RecCliProfile)profile).commandIndex = 0;
			scheduler.MakeReservation("番組", "id-5", "局B", DateTime.Now, 30, "", 0, profile);
			// With commandIndex 0 only five fields arrive, so 0 means no command was chosen.
			Assert.Equal(5, server.Reservations[server.Reservations.Count - 1].Length);
		}

		[Fact]
		public void CancelledReservationNoLongerExists()
		{
			scheduler.MakeReservation("取消", "id-7", "局A", DateTime.Now, 30, "", 0, profile);
			Assert.True(scheduler.ExistReservation("取消", "id-7"));
			scheduler.CancelReservation("取消", "id-7");
			Assert.False(scheduler.ExistReservation("取消", "id-7"));
		}

		[Fact]
		public void ErrorsAreThrown()
		{
			int held = server.Reservations.Count;
			Exception zero = Assert.Throws<Exception>(() => scheduler.MakeReservation("零", "id-0", "局A", DateTime.Now, 0, "", 0, profile));
			Assert.Equal("パラメータエラー", zero.Message);
			Assert.Equal(held, server.Reservations.Count);

			Exception refused = Assert.Throws<Exception>(() => scheduler.CancelReservation("無い", "id-x"));
			// The message is the plug-in's own text, a newline, then the server's NG reply as
			// received.
			Assert.Equal("番組「無い」の予約キャンセルに失敗しました\nNG:予約「無い」はありません", refused.Message);
		}
	}
}
