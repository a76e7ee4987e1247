using System;

namespace Zallezo
{
	/// <summary>
	/// A position in degrees.
	/// </summary>
	[Serializable]
	public class Location
	{
		public float latitude;
		public float longitude;
	}
}
