// A plain stand-in for the host program's plug-in API (the TV-recording manager that loads
// scheduler plug-ins). It holds only the members that RecCliPlugIn uses; the host itself is not here.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace magicAnime
{
	public abstract class Scheduler
	{
		[Flags]
		public enum AbilityFlag
		{
			makeReservation = 1,
			cancelReservation = 2,
		}
		//	番組ごとにスケジューラが持つ設定
		public abstract class Profile
		{
			public abstract void Import(XmlReader xr);
			public abstract void Export(XmlWriter xw);
		}
		//	プロファイルを編集する画面(ホストのウィンドウに埋め込まれる)
		public class ProfilePage : Form
		{
			public new virtual void Load(Profile profile)
			{
			}
			public virtual void Save(Profile profile)
			{
			}
		}
		public abstract AbilityFlag Ability { get; }
		public abstract Type ProfileType { get; }
		public abstract Type ProfilePageType { get; }
		public abstract string Name { get; }
		public abstract string Folder { get; }
		public abstract string Extension { get; }
		public abstract bool SubDirectory { get; }
		public abstract void MakeReservation(string title, string uniqueID, string tvStation, DateTime startDateTime, int minute, string descript, uint groupCode, Profile param);
		public abstract void CancelReservation(string title, string uniqueID);
		public abstract void ChangeReservation(string title, string uniqueID, DateTime newReservationDateTime, uint groupCode, Profile param);
		public abstract void Flush();
		public abstract List<string> GetStations();
		public abstract bool ExistReservation(string title, string uniqueID);
	}
}
