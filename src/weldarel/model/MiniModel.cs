/*
 * Holds persisted timers for an invite mission and a video mission behind a lazily created shared
 * instance. Each mission keeps its countdown and last tick as long values stored as strings in
 * PlayerPrefs, so they survive restarts; the invite mission also keeps a comma-separated list of
 * invited entries.
 */
using System;
using UnityEngine;

using weldarel.model;

namespace weldarel.model
{
	public class MiniModel
	{
		/// <summary>
		/// Created on the first read of Instance.
		/// </summary>
		private static MiniModel instance;

		public MissionInvite missionInvite;
		public MissionVideo missionVideo;

		public MiniModel()
		{
			missionInvite = new MissionInvite();
			missionVideo = new MissionVideo();
		}

		public static MiniModel Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MiniModel();
				}
				return instance;
			}
		}
	}

	public class MissionInvite
	{
		public MissionInvite()
		{
		}

		public static readonly int MIN_INVITE = 10;
		public static readonly long COUNT_DOWN = 43199;
		public static readonly int GOLD = 40;

		public long getTime()
		{
			// A missing key gives 0; a stored string that is not a number makes long.Parse throw.
			return long.Parse(PlayerPrefs.GetString("MissionInvite#time", "0"));
		}

		public void minusTime(long value)
		{
			// Clamped at zero: a time of 100 minus 150 stores 0.
			long time = getTime() - value;
			if (time <= 0)
				time = 0;
			PlayerPrefs.SetString("MissionInvite#time", time.ToString());
			PlayerPrefs.Save();
		}

		public void setTime(long value)
		{
			PlayerPrefs.SetString("MissionInvite#time", value.ToString());
			PlayerPrefs.Save();
		}

		public long lastTicks
		{
			set
			{
				PlayerPrefs.SetString("MissionInvite#tick", value.ToString());
				PlayerPrefs.Save();
			}
			get
			{
				return long.Parse(PlayerPrefs.GetString("MissionInvite#tick", "0"));
			}
		}

		public int countInvited
		{
			get
			{
				string text = Invited;
				if (string.IsNullOrEmpty(text))
					return 0;
				// Counts comma-separated entries: "a,b,c" gives 3, and an empty string gives 0.
				return text.Split(',').Length;
			}
		}

		public String Invited
		{
			get
			{
				return PlayerPrefs.GetString("MissionInvite#invited", string.Empty);
			}

			set
			{
				// Unlike the time and tick setters, this one does not call PlayerPrefs.Save.
				PlayerPrefs.SetString("MissionInvite#invited", value);
			}
		}
	}

	public class MissionVideo
	{
		public MissionVideo()
		{
		}

		public static readonly long COUNT_DOWN = 43199;
		public static readonly int GOLD = 10;

		public long getTime()
		{
			return long.Parse(PlayerPrefs.GetString("MissionVideo#time", "0"));
		}

		public void minusTime(long value)
		{
			// Same clamp as the invite timer: the stored time never goes below zero.
			long time = getTime() - value;
			if (time <= 0)
				time = 0;
			PlayerPrefs.SetString("MissionVideo#time", time.ToString());
			PlayerPrefs.Save();
		}

		public void setTime(long value)
		{
			PlayerPrefs.SetString("MissionVideo#time", value.ToString());
			PlayerPrefs.Save();
		}

		public long lastTicks
		{
			set
			{
				// The tick is stored under the bare key, separate from the MissionVideo#time key.
				PlayerPrefs.SetString("MissionVideo", value.ToString());
				PlayerPrefs.Save();
			}
			get
			{
				return long.Parse(PlayerPrefs.GetString("MissionVideo", "0"));
			}	
		}
	}
}
