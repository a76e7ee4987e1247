using System;
using UnityEngine;

namespace Zallezo
{
	public static class GameUtil
	{
		static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Any value but 0 is true, as PlayerPrefs flags are stored.
		/// </summary>
		public static bool IntToBool(int value)
		{
			return value != 0;
		}

		public static int BoolToInt(bool value)
		{
			return value ? 1 : 0;
		}

		public static T Str2enum<T>(string name)
		{
			return (T)Enum.Parse(typeof(T), name);
		}

		/// <summary>
		/// Seconds since the UTC epoch, shown in local time in the given format.
		/// </summary>
		public static string GetTimeStrFromTimeStamp(int timeStamp, string format)
		{
			return UNIX_EPOCH.AddSeconds(timeStamp).ToLocalTime().ToString(format);
		}

		public static void PutInto(GameObject child, GameObject parent, bool worldPositionStays = false)
		{
			child.PutInto(parent, worldPositionStays);
		}

		public static void RemoveAllChild(Transform parent)
		{
			parent.RemoveAllChild();
		}

		public static bool CompareVector3(Vector3 a, Vector3 b, float tolerance)
		{
			return Vector3.Distance(a, b) <= tolerance;
		}

		/// <summary>
		/// True when t lies before the main camera and inside its view, widened by margin (in
		/// viewport units) on each side.
		/// </summary>
		public static bool IsInCamera(Transform t, float margin)
		{
			Camera cam = Camera.main;
			if (cam == null)
			{
				return false;
			}
			Vector3 v = cam.WorldToViewportPoint(t.position);
			return v.z > 0 && v.x >= -margin && v.x <= 1 + margin && v.y >= -margin && v.y <= 1 + margin;
		}

		/// <summary>
		/// The world distance along x, at the depth of position, between two screen points seen by
		/// the main camera: how far a horizontal drag from one to the other moves there.
		/// </summary>
		public static float ScreenToWorldDistance(Vector3 position, Vector2 from, Vector2 to)
		{
			Camera cam = Camera.main;
			if (cam == null)
			{
				return 0f;
			}
			float depth = cam.WorldToScreenPoint(position).z;
			Vector3 a = cam.ScreenToWorldPoint(new Vector3(from.x, from.y, depth));
			Vector3 b = cam.ScreenToWorldPoint(new Vector3(to.x, to.y, depth));
			return b.x - a.x;
		}

		/// <summary>
		/// Board positions 1 to 6 are one side and 7 to 12 the other, each a stair of rows: the
		/// vanguard (1) before the wings (2 left, 3 right), the wings before the rears (4 left,
		/// 5 right), the rears before the champion (6). True when the two positions are on the same
		/// side and on neighbouring steps of one line.
		/// </summary>
		public static bool CheckPositionInStair(int position, int other)
		{
			if ((position - 1) / 6 != (other - 1) / 6)
			{
				return false;
			}
			int a = (position - 1) % 6 + 1;
			int b = (other - 1) % 6 + 1;
			switch (a)
			{
			case 1: return b == 2 || b == 3;
			case 2: return b == 1 || b == 4;
			case 3: return b == 1 || b == 5;
			case 4: return b == 2 || b == 6;
			case 5: return b == 3 || b == 6;
			case 6: return b == 4 || b == 5;
			}
			return false;
		}
	}
}
