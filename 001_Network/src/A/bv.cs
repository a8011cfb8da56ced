namespace A
{
	/// <summary>
	/// State of a game session between its start (css) and its teardown (cta): GameStateManager
	/// and FormationEditMenu tear down only when csz reports a session (no caller opens one in the
	/// code, so csz stays false until css/cta callers change).
	/// </summary>
	public static class bv
	{
		private static bool s_active;

		/// <summary>Starts a clean session state (game start, or after the game info is freed).</summary>
		public static void css()
		{
			s_active = false;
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
