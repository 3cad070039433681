using System;

namespace Brarozo.UtilityFunctions
{
	/// <summary>
	/// Small helpers shared by the game's scripts.
	/// </summary>
	public static class UtilityFunctionsController
	{
		/// <summary>
		/// This machine's offset from UTC now, in seconds (east positive).
		/// </summary>
		public static int GetLocalTimezoneOffset()
		{
			return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalSeconds;
		}
	}
}
