/*
 * Banner layouts numbered 0 to 2; NoImage is the default value.
 */
using System;

namespace Zallezo
{
	public enum BannerType
	{
		NoImage,
		Big,
		Half
	}
}
