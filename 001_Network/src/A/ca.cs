namespace A
{
	/// <summary>
	/// Free-kick mini-game values.
	/// </summary>
	public class ca
	{
		/// <summary>
		/// Grade of a kick, worst to best; FreeKickScene uses -1 for "no grade yet" and compares
		/// grades by order.
		/// </summary>
		public enum ce
		{
			NONE = -1,
			MISS,
			GOOD,
			GREAT,
			EXCELLENT,
		}
	}
}
