/*
 * Declares the step enums for five tutorial flows, plus the menu Type enum; each flow starts at
 * INIT (0) and lists its steps in stage order. Values follow declaration order, so inserting a
 * member renumbers everything after it and shifts any stored or compared integer.
 */
using System;

namespace FormationMenu
{
	public enum ChangeTutorialSeq
	{
		INIT,
		DRAG_START,
		DRAG_NAVI_START,
		DRAG_WAIT,
		CHANGE,
		END
	}
}
namespace FormationMenu
{
	public enum FirstEntryTutorialSeq
	{
		INIT,
		START,
		END
	}
}
namespace FormationMenu
{
	public enum FirstTutorialSeq
	{
		INIT,
		FORMATION_MSG_1,
		SHOW_DECK_CHANGE,
		FORMATION_MSG_2,
		SHOW_DECK_NAME,
		FORMATION_MSG_3,
		SHOW_DECK_ICON,
		FORMATION_MSG_4,
		SHOW_REGULATION_BTN,
		FORMATION_MSG_5,
		SHOW_RESERVE_BTN,
		FORMATION_MSG_6,
		SHOW_RESERVE_PANEL,
		FORMATION_MSG_7,
		END,
		/// <summary>
		/// WAIT is 15, after END at 14, so a test such as seq &lt; END treats it as finished.
		/// </summary>
		WAIT
	}
}
namespace FormationMenu
{
	public enum ForceTutorialSeq
	{
		INIT,
		FIRST_MATCH_INIT,
		FIRST_MATCH_START_MSG,
		FIRST_MATCH_SHOW_GOAL_KEEPER,
		FIRST_MATCH_START_MSG_2,
		FIRST_MATCH_DRAG_START,
		FIRST_MATCH_DRAG_WAIT,
		FIRST_MATCH_DRAG_AFTER_WAIT,
		FIRST_MATCH_READY_MSG,
		FIRST_MATCH_SHOW_START_BTN,
		FIRST_HALF_END,
		FIRST_MATCH_HALF_INIT,
		FIRST_MATCH_HALF_MSG,
		FIRST_MATCH_HALF_SHOW_START_BTN,
		FIRST_END,
		SECOND_MATCH_INIT,
		SECOND_MATCH_START_MSG,
		SECOND_MATCH_SHOW_START_BTN,
		SECOND_MATCH_HALF_END,
		SECOND_MATCH_HALF_MSG,
		SECOND_MATCH_SHOW_FIELD,
		SECOND_MATCH_HALF_MSG_2,
		SECOND_MATCH_HALF_SHOW_START_BTN,
		SECOND_MATCH_HALF_HEADER_LOCK,
		SECOND_END,
		THIRD_MATCH_INIT,
		THIRD_MATCH_HALF_INIT,
		THIRD_MATCH_END,
		FINAL_MATCH_APEAR_START_BTN,
		FINAL_MATCH_START_WAIT,
		FINAL_MATCH_HALF_END,
		FINAL_MATCH_HALF,
		END,
		/// <summary>
		/// Here too WAIT is 33, one past END at 32.
		/// </summary>
		WAIT
	}
}
namespace FormationMenu
{
	public enum TutorialSeq
	{
		INIT,
		START,
		MSG_SET,
		MSG_WAIT,
		END
	}
}
namespace FormationMenu
{
	/// <summary>
	/// All's value, 7, equals the count of the seven types before it; Imaginary comes after it.
	/// </summary>
	public enum Type
	{
		Edit,
		Select,
		Rematch,
		Briefing,
		Entry,
		Score,
		Survey,
		All,
		/// <summary>
		/// Imaginary is 8, outside the All count, so loops bounded by All skip it.
		/// </summary>
		Imaginary
	}
}
