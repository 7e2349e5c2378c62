/*
 * Connects RecCli to the magicAnime scheduler. Each override either answers from a constant or
 * turns the call into one command sent through the shared RecCliMessageSender, so every query
 * opens its own connection. List replies are tab-separated, and a failed reply surfaces as an
 * exception carrying the caller's error text. RecCliProfile holds only the per-program command
 * number; the profile page edits it, and MakeReservation appends it when it is not zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using magicAnime;
using System.Xml;

namespace RecCliPlugIn
{
	public class RecCliScheduler : Scheduler
	{
		private delegate void AsynchProc();
		/// <summary>
		/// The sender is a shared instance, so the scheduler and the profile page send through the
		/// same object.
		/// </summary>
		private RecCliMessageSender recCliMessageSender = RecCliMessageSender.instance();
		//	前に取得したフォルダー名を記録しておく
		private string preFolder = "";
		public class RecCliProfile : Scheduler.Profile
		{
			private int commandIndexValue = 0;
			public override void Import(XmlReader xr)
			{
			}
			public override void Export(XmlWriter xw)
			{
			}
			public int commandIndex {
				get {
					return this.commandIndexValue;
				}
				set {
					this.commandIndexValue = value;
				}
			}
		}
		//	個別のスケジューラごとに機能が異なることを現す
		public override Scheduler.AbilityFlag Ability
		{
			get {
				debugLogging("Ability");
				return Scheduler.AbilityFlag.makeReservation | Scheduler.AbilityFlag.cancelReservation;
			}
		}
		//	関連付けされるプロファイル型名を返す
		public override Type ProfileType {
			get {
				debugLogging("ProfileType");
				return typeof(RecCliScheduler.RecCliProfile);
			}
		}
		//	関連付けされるプロファイルページ型名を返す
		public override Type ProfilePageType {
			get {
				debugLogging("ProfilePageType");
				return typeof(RecCliProfilePage);
			}
		}
		//	個別のスケジューラのクラス名を返す
		public override string Name {
			get {
				debugLogging("Name");
				return "RecCli";
			}
		}
		//	スケジューラが管理するファイル保存ディレクトリを返す
		public override String Folder
		{
			get {
				debugLogging("Folder");
				
				string[] sendData = { };
				string result = recCliMessageSender.sendCommand("GetRecFolder", sendData,"RecCliからの録画ファイル保存フォルダの問い合わせに失敗しました");
				// A reply with ':' at index 1, such as "D:\rec", is taken as a drive path and
				// returned unchanged.
				if (result.IndexOf(':') == 1)
				{
					preFolder = result;
					return result;
				}
				// The warning appears only when the reply differs from the last one seen, so the
				// same non-drive folder warns once until the reply changes.
				if (preFolder != result)
				{
					string message = "";
					message += "RecCliで指定された録画フォルダが「C:\\anime」のようにドライブ指定ではありません。\n";
					message += "この場合mAgicAnimeが正常に処理することができませんのでドライブ指定に変更してください。\n";
					message += "今回は「C:\\」に強制的に切り替えます。";
					MessageBox.Show(message);
				}
				preFolder = result;
				return "C:\\";
			}
		}
		//	スケジューラが管理する録画ファイルの拡張子を返す
		public override string Extension
		{
			get {
				debugLogging("Extension");
				
				string[] sendData = { };
				string result = recCliMessageSender.sendCommand("GetRecExtension", sendData, "RecCliからの録画ファイル拡張子の問い合わせに失敗しました");
				// A payload of "ts" gives ".ts", and a bare "OK" reply gives ".".
				return "." + result;
			}
		}
		//	スケジューラが管理するファイル保存ディレクトリにサブディレクトリがあるかどうかを返す
		public override bool SubDirectory
		{
			get {
				debugLogging("SubDirectory");
				return false;
			}
		}
		//	個別のスケジューラの予約登録処理を行う
		public override void MakeReservation(string title, string uniqueID, string tvStation, DateTime startDateTime, int minute, string descript, uint groupCode, Scheduler.Profile param)
		{
			debugLogging("MakeReservation");
			if (minute < 1) {
				// A duration below one minute is rejected before any connection is made.
				throw new Exception("パラメータエラー");
			}
			// param must be a RecCliProfile; its command number becomes the last field, and is
			// sent only when it is not zero.
			RecCliScheduler.RecCliProfile profile = param as RecCliScheduler.RecCliProfile;
			int commandIndex = profile.commandIndex;
			
			ArrayList fields = new ArrayList();
			fields.Add(title);
			fields.Add(tvStation);
			// The start time is formatted by DateTime.ToString, in the current culture's format.
			fields.Add(startDateTime.ToString());
			fields.Add(minute.ToString());
			fields.Add(uniqueID.ToString());
			if(commandIndex!=0)
			{
				fields.Add(commandIndex.ToString());
			}
			string[] sendData = (string[])fields.ToArray(typeof(string));
			recCliMessageSender.sendCommand("MakeReservation", sendData, "番組「"+title+"」の予約に失敗しました\n");
		}
		//	個別のスケジューラの予約キャンセル処理を行う
		public override void CancelReservation(string title, string uniqueID)
		{
			debugLogging("CancelReservation");
			
			string[] sendData ={ title, uniqueID};
			recCliMessageSender.sendCommand("CancelReservation", sendData, "番組「"+title+"」の予約キャンセルに失敗しました");
		}
		//	個別のスケジューラの予約を再登録する(未実装)
		public override void ChangeReservation(string title, string uniqueID, DateTime newReservationDateTime, uint groupCode, Scheduler.Profile param)
		{
			throw new NotImplementedException("ChangeReservationは実装されていません。");
		}
		//	バッファフラッシュする処理のようだが詳細不明
		public override void Flush()
		{
			debugLogging("Flush");
		}
		//	個別のスケジューラが持っている局名リストを取得できるみたい
		public override List<string> GetStations()
		{
			debugLogging("GetStations");
			List<string> stationList = new List<string>();
			string[] sendData = { };
			string result = recCliMessageSender.sendCommand("GetStations", sendData, "RecCliへの登録されている全テレビ局名問い合わせに失敗しました");
			char[] separator = { '\t' };
			// An empty payload gives a list holding one empty string.
			string[] stations = result.Split(separator);

			for (int i = 0; i < stations.Length; i++)
			{
				stationList.Add(stations[i]);
			}
			return stationList;
		}
		public static void debugLogging(string title)
		{
			RecCliMessageSender.debugLogging(title, null);
		}
		public static void debugLogging(string title, string message)
		{
			RecCliMessageSender.debugLogging(title, message);
		}
		//	個別のスケジューラが指定された予約を取っているかどうかを返す
		public override bool ExistReservation(string title, string uniqueID)
		{
			debugLogging("ExistReservation");

			string[] sendData ={ title, uniqueID };
			string result = recCliMessageSender.sendCommand("ExistReservation", sendData, "番組「"+title+"」の予約確認に失敗しました。");
			// Only the exact payload "true" counts; any other successful reply means there is no
			// reservation.
			return (result == "true");
		}
	}
}
