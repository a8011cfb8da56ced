/// <summary>
/// プレイヤーパラメータ（Field Player"
/// </summary>
public class PlayerParameterDefine
{
	/// <summary>
	/// FieldPlayerView
	/// 及びUI配置関数
	/// </summary>
	public enum View
	{
		/// <summary>
		/// Each value's int is its index into the list table below, so a value added here needs a
		/// matching entry at the same position there.
		/// </summary>
		FP_KICK				,
		FP_KICK_ACCURACY	,
		FP_HEAD				,
		FP_SPEED			,
		FP_TOUGH			,
		FP_STAMINA			,
		FP_SHOOT			,
		FP_ASSIST			,
		FP_CONTROL			,
		FP_DEFENSE			,
		FP_VISION			,
		FP_TACKLE			,
		GK_DEFENSE			,
		GK_JUMP				,
		GK_SAVING			,
		GK_TOUGHNESS		,
		GK_POSITIONING		,
		GK_REACTION			,
		GK_COARCHING		,
		MENTAL				,
		CAPTAINCY			,
		SKILL_1				,
		SKILL_2				,
		SKILL_3				,
		SKILL_SETPLAY		,
		ALL					,
	}

	/// <summary>
	/// Order of the field player slots as shown; the compare property reuses it and appends two
	/// views.
	/// </summary>
	public static readonly View[] FIELD_PLAYER_VIEW_SETTING =
	{
		View.FP_SHOOT		,
		View.FP_HEAD		,
		View.FP_CONTROL		,
		View.FP_ASSIST		,
		View.FP_VISION		,
		View.FP_DEFENSE		,
		View.FP_TACKLE		,
		View.FP_KICK		,
		View.FP_KICK_ACCURACY,
		View.FP_SPEED		,
		View.FP_TOUGH		,
		View.FP_STAMINA		,
	};
	/// <summary>
	/// Builds a new array on every read: the 12 base views followed by MENTAL and CAPTAINCY, 14 in
	/// all.
	/// </summary>
	public  static View[] FIELD_PLAYER_COMPARE_VIEW_SETTING
	{
		get {
			System.Collections.Generic.List<View> result = new System.Collections.Generic.List<View>();
			result.AddRange(new System.Collections.Generic.List<View>(FIELD_PLAYER_VIEW_SETTING));
			result.Add(View.MENTAL);
			result.Add(View.CAPTAINCY);
			return result.ToArray();
		}
	}

	public static readonly View[] GOALKEEPER_VIEW_SETTING =
	{
		View.GK_TOUGHNESS	,
		View.GK_SAVING		,
		View.GK_JUMP		,
		View.GK_POSITIONING,
		View.GK_REACTION	,
		View.GK_COARCHING	,
	};
	/// <summary>
	/// Same as the field version: the 6 keeper views plus MENTAL and CAPTAINCY, 8 in all.
	/// </summary>
	public static View[] GOALKEEPER_COMPARE_VIEW_SETTING
	{
		get {
			System.Collections.Generic.List<View> result = new System.Collections.Generic.List<View>();
			result.AddRange(new System.Collections.Generic.List<View>(GOALKEEPER_VIEW_SETTING));
			result.Add(View.MENTAL);
			result.Add(View.CAPTAINCY);
			return result.ToArray();
		}
	}

	/// <summary>
	/// Indexed by View, with 25 entries covering View 0 to 24. FP_SHOOT maps to FP_AGILTY, both
	/// FP_DEFENSE and GK_DEFENSE map to DEFENSE, and GK_TOUGHNESS maps to TOUGHNESS.
	/// </summary>
	static PlayerInformationText.StatusLabel[] list =
	{
		PlayerInformationText.StatusLabel.FP_KICK_POWER,
		PlayerInformationText.StatusLabel.FP_KICK_ACCURACY,
		PlayerInformationText.StatusLabel.FP_HEADER,
		PlayerInformationText.StatusLabel.FP_SPEED,
		PlayerInformationText.StatusLabel.TOUGHNESS,
		PlayerInformationText.StatusLabel.STAMINA,
		PlayerInformationText.StatusLabel.FP_AGILTY,
		PlayerInformationText.StatusLabel.FP_ASSIST,
		PlayerInformationText.StatusLabel.FP_CONTROL,
		PlayerInformationText.StatusLabel.DEFENSE,
		PlayerInformationText.StatusLabel.FP_VISION,
		PlayerInformationText.StatusLabel.FP_TACKLE,
		PlayerInformationText.StatusLabel.DEFENSE,
		PlayerInformationText.StatusLabel.GK_JUMP,
		PlayerInformationText.StatusLabel.GK_SAVING,
		PlayerInformationText.StatusLabel.TOUGHNESS,
		PlayerInformationText.StatusLabel.GK_POSITIONING,
		PlayerInformationText.StatusLabel.GK_REACTION,
		PlayerInformationText.StatusLabel.GK_COARCHING,
		PlayerInformationText.StatusLabel.MENTAL,
		PlayerInformationText.StatusLabel.CAPTAINCY,
		PlayerInformationText.StatusLabel.SKILL1,
		PlayerInformationText.StatusLabel.SKILL2,
		PlayerInformationText.StatusLabel.SKILL3,
		PlayerInformationText.StatusLabel.SETPLAY_SKILL,
	};
	
	public static PlayerInformationText.StatusLabel GetLabelType(View _view)
	{
		// View.ALL (25) lies past the end of the list, so passing it throws
		// IndexOutOfRangeException.
		return list[(int)_view];
	}
}
