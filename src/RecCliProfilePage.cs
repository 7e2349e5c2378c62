/*
 * Edits the per-program RecCli command number. Load fetches the tab-separated command list from
 * RecCli and sets the spinner range from 0 up to the list length. Changing the spinner shows the
 * chosen command as sample text, and Save writes the spinner value back into the profile.
 */
using System;
using System.Windows.Forms;
using magicAnime;

namespace RecCliPlugIn
{
	/// <summary>
	/// RecCli のプロフィール設定画面
	/// </summary>
	public partial class RecCliProfilePage : magicAnime.Scheduler.ProfilePage
	{
		private RecCliMessageSender recCliMessageSender = RecCliMessageSender.instance();
		private string[] commandList = { "" };
		public RecCliProfilePage()
		{
			InitializeComponent();
		}
		public override void Load(Scheduler.Profile profile)
		{
			RecCliMessageSender.debugLogging("Load");
			// profile must be a RecCliProfile.
			RecCliScheduler.RecCliProfile thisProfile = profile as RecCliScheduler.RecCliProfile;
			int commandIndex = thisProfile.commandIndex;

			String[] sendData = { };
			String result = "";
			try {
				result = this.recCliMessageSender.sendCommand("GetCommandList", sendData, "RecCliからの予約コマンド取得に失敗しました。");
			} catch(Exception e) {
				result=e.ToString();
			}
			// When the request fails, the exception text is split instead, so the list always has
			// at least one entry and the maximum is at least 1.
			commandList = result.Split('\t'); 
			this.commandIndexUpDown.Value = commandIndex;
            this.commandIndexUpDown.Maximum = this.commandList.Length;
            this.commandIndexUpDown.Minimum = 0;
		}
		public override void Save(Scheduler.Profile profile)
		{
			RecCliScheduler.RecCliProfile thisProfile = profile as RecCliScheduler.RecCliProfile;
			int commandIndex = (int)this.commandIndexUpDown.Value;
			thisProfile.commandIndex = commandIndex;
		}

		private void commandIndexUpDown_ValueChanged(object sender, EventArgs e)
		{
			int itemIndex = (int)this.commandIndexUpDown.Value;
			string message = "";
			// 0 means no command and clears the sample; a value n shows list entry n-1.
			if (itemIndex != 0 && itemIndex <= this.commandList.Length)
			{
				message = this.commandList[itemIndex - 1];
			}
			this.commandSample.Text = message;
		}
	}
}
