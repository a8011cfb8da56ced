/*
 * Holds small shared enums: zero-based phase, state, step and slot indexes, fixed-size kind sets,
 * match side, player position, a three-level scale, and a holder of six string fields.
 */
namespace Common
{
	public enum PhaseType
	{
		Phase0 = 0,
		Phase1 = 1,
		Phase2 = 2,
		Phase3 = 3,
		Phase4 = 4,
	}

	public enum StateType
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
	}

	internal static class StringTable
	{
		private static string value1;
		private static string value2;
		private static string value3;
		private static string value4;
		private static string value5;
		private static string value6;
	}

	public enum SideType
	{
		Home = 1,
		Away = 2,
	}

	public enum PositionType
	{
		/// <summary>
		/// Each playing position carries a GUI key for its text; All and None carry none, and None
		/// is 0 though listed last.
		/// </summary>
		[Label("GUI/Position/uiTeamForward")]
		Forward = 1,
		[Label("GUI/Position/uiTeamFieldMidfielder")]
		Midfielder = 2,
		[Label("GUI/Position/uiTeamPositionDefense")]
		Defender = 3,
		[Label("GUI/Position/GKButton")]
		Goalkeeper = 4,
		All = 5,
		None = 0,
	}

	public enum SevenKind
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
		Kind6 = 6,
	}

	public enum TenKind
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
		Kind9 = 9,
	}

	public enum SixKind
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
	}

	public enum LevelType
	{
		Low = 1,
		Middle = 2,
		High = 3,
	}

	public enum SlotType
	{
		Slot0 = 0,
		Slot1 = 1,
		Slot2 = 2,
		Slot3 = 3,
		Slot4 = 4,
		Slot5 = 5,
		Slot6 = 6,
		Slot7 = 7,
		Slot8 = 8,
		/// <summary>
		/// The aliases share values with Slot6 to Slot8, so they compare equal to them, and a name
		/// lookup on 6, 7 or 8 may return either name.
		/// </summary>
		AliasSlot6 = 6,
		AliasSlot7 = 7,
		AliasSlot8 = 8,
	}

	public enum FourKind
	{
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
	}

	public enum FiveKind
	{
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
	}

	public enum StepType
	{
		Step0 = 0,
		Step1 = 1,
		Step2 = 2,
		Step3 = 3,
		Step4 = 4,
	}
}
