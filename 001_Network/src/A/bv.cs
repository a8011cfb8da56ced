namespace A
{
	/// <summary>
	/// State of a game session between its start (css) and its teardown (cta): GameStateManager
	/// and FormationEditMenu tear a started session down (csz) when the game info is freed or the
	/// game ends.
	/// </summary>
	public static class bv
	{
		private static bool s_active;

		/// <summary>Starts a session (game start, or again after the game info is freed).</summary>
		public static void css()
		{
			s_active = true;
		}

		/// <summary>Whether a session needs tearing down.</summary>
		public static bool csz()
		{
			return s_active;
		}

		/// <summary>Tears the session down.</summary>
		public static void cta()
		{
			s_active = false;
		}
	}
}
