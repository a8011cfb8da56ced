// manager
public class BeginnerCupPraiseTextsDataManager : DataBase.ManagerBase<BeginnerCupPraiseTextsDataManager, BeginnerCupPraiseTextsData> {
    public BeginnerCupPraiseTextsDataManager() : base("beginner_cup_praise_texts", 1, false, false, false) { }

    /// <summary>
    /// A rank_min or rank_max of -2 is a marker that is replaced by the caller's upper line.
    /// Passing -2 as _upper_line leaves the marker in place.
    /// </summary>
    private static int UPPER_VALUE = -2;
    /// <summary>
    /// Takes the first row whose phase matches and whose inclusive rank range holds _rank, then
    /// turns its text_key into the assistant message. Returns null when no row matches.
    /// </summary>
    public static string GetPraiseText(int _pahse_number, int _rank, int _upper_line) {
        string key = null;
        foreach (var data in DataBase.ManagerBase<BeginnerCupPraiseTextsDataManager, BeginnerCupPraiseTextsData>.AllData) {
            int min_value = data.rank_min;
            if (min_value == UPPER_VALUE && _upper_line != UPPER_VALUE) {
                min_value = _upper_line;
            }
            int max_value = data.rank_max;
            if (max_value == UPPER_VALUE && _upper_line != UPPER_VALUE) {
                max_value = _upper_line;
            }
            if ((data.phase_number == _pahse_number && _rank >= min_value && _rank <= max_value)) {
                key = data.text_key;
                break;
            }
        }
        if (key != null) {
            // These two keys are formatted with the phase number as {0} and the next phase as {1}.
            // The next two keys get only the phase number. Any other key is used as its message
            // unformatted.
            if (key == "MSG_TUTORIAL_S_SECRETARY78100" || key == "MSG_TUTORIAL_S_SECRETARY78110") {
                key = string.Format(GameStateManager.GetAssistantMessage(key), _pahse_number, _pahse_number + 1);
            } else if (key == "MSG_TUTORIAL_S_SECRETARY78200" || key == "MSG_TUTORIAL_S_SECRETARY78210") {
                key = string.Format(GameStateManager.GetAssistantMessage(key), _pahse_number);
            } else {
                key = GameStateManager.GetAssistantMessage(key);
            }
        }
        return key;
    }
}
