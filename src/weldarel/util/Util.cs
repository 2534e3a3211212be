using System;
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.UI;

namespace weldarel.util
{
	/// <summary>
	/// Shared helpers: asset loading, time spans from the device clock, rich text, and the
	/// circle and angle maths of the battle.
	/// </summary>
	public class Util
	{
		public static Sprite createSprite(string path)
		{
			return Resources.Load<Sprite>(path);
		}

		public static Sprite createSpriteIconHero(int unitId)
		{
			return createSprite("Images/Icon/Hero/" + unitId);
		}

		public static UnityEngine.Object createPrefab(string path)
		{
			return Resources.Load(path);
		}

		/// <summary>The Panel under CanvasPopup, where full-screen panels go.</summary>
		public static Transform CanvasPopupPanel
		{
			get { return GameObject.Find("CanvasPopup").transform.Find("Panel"); }
		}

		/// <summary>Whole seconds from begin to now.</summary>
		public static long calculatingTimePass(DateTime begin)
		{
			return (long)(UnbiasedTime.Instance.Now() - begin).TotalSeconds;
		}

		/// <summary>
		/// Seconds shown in the fields the format names ("mm/ss", "hh/mm" or "hh/mm/ss"), two
		/// digits each; the first field takes all above it. Fields are joined by ":" or, when unit
		/// words are given, followed by them: 43199 in "hh/mm" with "h", "m" gives "11h 59m".
		/// </summary>
		public static string calculatingTimeDisplay(long seconds, string format, string hour, string minute, string second)
		{
			string[] fields = format.Split('/');
			string result = string.Empty;
			for (int i = 0; i < fields.Length; i++)
			{
				long size = fields[i] == "hh" ? 3600 : fields[i] == "mm" ? 60 : 1;
				long value = i == 0 ? seconds / size : seconds / size % 60;
				string word = fields[i] == "hh" ? hour : fields[i] == "mm" ? minute : second;
				if (i > 0)
					result += string.IsNullOrEmpty(word) ? ":" : " ";
				result += value.ToString("00") + word;
			}
			return result;
		}

		public static string StringColor(string text, string color)
		{
			return "<color=" + color + ">" + text + "</color>";
		}

		/// <summary>Whether the device has a network interface up (no address is called).</summary>
		public static bool CheckForInternetConnection()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>Whether two circles (centre, radius) in the x-y plane touch or overlap.</summary>
		public static bool checkCollider(Vector3 pos1, float range1, Vector3 pos2, float range2)
		{
			float dx = pos1.x - pos2.x, dy = pos1.y - pos2.y;
			return dx * dx + dy * dy <= (range1 + range2) * (range1 + range2);
		}

		/// <summary>The rotation about z that turns the x axis from from towards to.</summary>
		public static Quaternion getRotation(Transform obj, Vector3 from, Vector3 to)
		{
			float angle = Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
			return Quaternion.Euler(0, 0, angle);
		}

		/// <summary>A world point in the canvas units of the scaler's reference resolution.</summary>
		public static Vector3 WorldToCanvasPoint(CanvasScaler canvasScaler, Vector3 worldPoint)
		{
			Vector3 view = Camera.main.WorldToViewportPoint(worldPoint);
			return new Vector3(view.x * canvasScaler.referenceResolution.x, view.y * canvasScaler.referenceResolution.y);
		}
	}
}
