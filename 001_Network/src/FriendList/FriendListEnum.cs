/*
 * Plain setting holders for searching, filtering and sorting user lists. Each pairs a Type enum
 * with a value or direction and starts at NONE, which the filter and sort code below treats as
 * doing nothing.
 */
namespace FriendList {
	public class SearchSetting {
		public enum Type {
			NONE = 0,
			CLUB_LEVEL,
			HOME_TOWN,
			CLUB_NAME,
			NATIONALITY,
			INVITATION_ID,
			NUM,
		}

		public Type m_Type;
		public string m_Value;

		public SearchSetting() {
			m_Type = Type.NONE;
			m_Value = string.Empty;
		}
	}

	public class FilterSetting {
		public enum Type {
			NONE = 0,
			NATIONALITY_ID,
			NUM,
		}

		public Type m_Type;
		public int m_Value;

		public FilterSetting() {
			m_Type = Type.NONE;
			m_Value = 0;
		}
	}

	public class SortSetting {
		public enum Type {
			NONE = 0,
			LAST_PLAY_TIME,
			NATIONALITY_ID,
			CLUB_LEVEL,
			NUM,
		}

		public enum Rule {
			DOWN = 0,
			UP,
			NUM,
		}

		public Type m_Type;
		public Rule m_Rule;

		public SortSetting() {
			m_Type = Type.NONE;
			m_Rule = Rule.DOWN;
		}
	}
}
