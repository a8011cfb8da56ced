/*
 * Turns a player's stats into display strings and writes them into the static textData array,
 * indexed by StatusParameter, which ParameterLabel later reads. GetPlayerParameters branches on
 * the object's tag and casts to GoalKeeper or FieldPlayer. It then writes either the real values
 * or, for an opponent while the constant DRAW_OPPPSING_STATUS is 0, a shared question text.
 * Experience and allocatable-point text are set for own players only. Any entry a branch does not
 * write keeps its value from the previous call, since one array is shared across all players.
 */
using UnityEngine;


/// <summary>
/// 選手情報のステータスに用いるデータをコードで決める処理
/// </summary>
public class PlayerParameter
{
	
	/// <summary>
	/// Invalid is 0 and All is the count, so every value from Kick to AllocatablePt indexes
	/// textData directly, and slot 0 is never written. Each stat that has a bonus is followed by
	/// its Bonus entry, and ParameterLabel's table refers to these by name.
	/// </summary>
	public enum StatusParameter
	{
		Invalid				= 0,
		Kick				,
		KickBonus			,
		KickAccuracy		,
		KickAccuracyBonus	,
		Header				,
		HeaderBonus			,
		Speed				,
		SpeedBonus			,
		Toughness			,
		ToughnessBonus		,
		Stamina				,
		StaminaBonus		,
		Agilty				,
		AgilityBonus		,
		Assist				,
		AssistBonus			,
		Control				,
		ControlBonus		,
		Vision				,
		VisionBonus			,
		Tackle				,
		TackleBonus			,
		Defense				,
		DefenseBonus		,
		Jump				,
		Saving				,
		Positioning			,
		Reaction			,
		Coarching			,
		Mental				,
		Captaincy			,
		Level				,
		Exp					,
		AllocatablePt		,
		All					,
	}
	
	//パラメータを追加する場合は、このクラスの中身も変更しておいて下さい。　2013/05/27
	static public string[] textData = new string[(int)StatusParameter.All];

	public static void GetPlayerParameters(Player _player, bool _isOpponent)
	{
		const string QUESTION_TEXT_ID = "MSG_PLAYERSTATUS_T_QUESTION_02";
		// The question text is fetched once per call and reused for every hidden stat.
		string question = TextDataManager.Change(QUESTION_TEXT_ID);
		bool isExMode;
		//キーパー
		if(_player.gameObject.tag == "Goal Keeper")
		{
			// The cast relies on the "Goal Keeper" tag; objects tagged neither way fall through
			// both branches, and nothing is written.
			GoalKeeper gk = (GoalKeeper)_player;

			//対戦中で敵選手、及び敵選手のステータスを表示しない場合
			if(_isOpponent && GameConstantDataManager.GetConstantData("DRAW_OPPPSING_STATUS").intValue == 0)
			{
				// In the hidden case Level is not written, so it keeps its earlier content.
				textData[(int)StatusParameter.Jump]			= question;
				textData[(int)StatusParameter.Toughness]	= question;
				textData[(int)StatusParameter.Saving]		= question;
				textData[(int)StatusParameter.Positioning]	= question;
				textData[(int)StatusParameter.Reaction]		= question;
				textData[(int)StatusParameter.Coarching]	= question;
				textData[(int)StatusParameter.Mental]		= question;
				textData[(int)StatusParameter.Captaincy]	= question;
			}
			else
			{
				//レベル
				string level = gk.mCurrentLevel.ToString();
				// With mMaxLevel above 0, the level is shown as current and max through a format
				// text; for example, level 12 of 30 passes "12" and "30". Otherwise only the
				// current level appears.
				if(gk.mMaxLevel>0){
					string levelFormat = TextDataManager.Change("MSG_PLAYERSTATUS_T_LEVEL_NUM");
					level = StringUtility.Format(levelFormat, level, gk.mMaxLevel.ToString());
				}
				
				textData[(int)StatusParameter.Level]		= level;
				textData[(int)StatusParameter.Jump]			= gk.mJump.ToString();
				textData[(int)StatusParameter.Toughness]	= gk.mToughness.ToString();
				textData[(int)StatusParameter.Saving]		= gk.mSaving.ToString();
				textData[(int)StatusParameter.Positioning]	= gk.mPositioning.ToString();
				textData[(int)StatusParameter.Reaction]		= gk.mReaction.ToString();
				textData[(int)StatusParameter.Coarching]	= gk.mCoarching.ToString();
				textData[(int)StatusParameter.Mental]		= gk.mMental.ToString();
				textData[(int)StatusParameter.Captaincy]	= gk.mCaptaincy.ToString();
			}

			// Cleared first, so Exp stays empty for opponents and for players at max level.
			textData[(int)StatusParameter.Exp]				= string.Empty;
			if(_isOpponent == false)
			{
				// Example: level 30 with max 30 gives true and no experience text, while level 12
				// with max 30 shows the current and needed EXP. A max of 0 with a level of 0 or
				// more also gives true.
				isExMode = gk.mCurrentLevel >= gk.mMaxLevel;
				//最大レベルじゃない場合のみ、経験値を表示する。
				if(!isExMode)
				{
					string exp = StringUtility.Format(
						TextDataManager.Change("MSG_PLAYERSTATUS_T_GROWTH"),
						gk.mCurrentEXP.ToString(),
						gk.mNeededEXP.ToString()
					);
					textData[(int)StatusParameter.Exp]			= exp;
				}

				// Own players get their points as a number. The else branch clears the entry for
				// opponents, so an earlier own player's value does not remain.
				textData[(int)StatusParameter.AllocatablePt]	= gk.mAllocatablePt.ToString();
			}
			else
			{
				textData[(int)StatusParameter.AllocatablePt]	= string.Empty;
			}
		}
		//フィールドプレーヤー
		else if(_player.gameObject.tag == "Field Player")
		{
			// Same flow as the keeper branch, plus the twelve bonus entries that ParameterLabel
			// reads as second labels.
			FieldPlayer fp = (FieldPlayer)_player;
			
			//対戦中で、及び敵選手のステータスを表示しない場合
			if(_isOpponent && GameConstantDataManager.GetConstantData("DRAW_OPPPSING_STATUS").intValue == 0)
			{
				textData[(int)StatusParameter.Kick]				= question;
				textData[(int)StatusParameter.KickAccuracy]		= question;
				textData[(int)StatusParameter.Header]			= question;
				textData[(int)StatusParameter.Speed]			= question;
				textData[(int)StatusParameter.Toughness]		= question;
				textData[(int)StatusParameter.Stamina]			= question;
				textData[(int)StatusParameter.Agilty]			= question;
				textData[(int)StatusParameter.Assist]			= question;
				textData[(int)StatusParameter.Control]			= question;
				textData[(int)StatusParameter.Vision]			= question;
				textData[(int)StatusParameter.Tackle]			= question;
				textData[(int)StatusParameter.Defense]			= question;
				textData[(int)StatusParameter.Mental]			= question;
				textData[(int)StatusParameter.Captaincy]		= question;
				
				// Bonuses are cleared rather than given the question text, so a hidden opponent
				// shows one label per stat.
				textData[(int)StatusParameter.KickBonus]		= string.Empty;
				textData[(int)StatusParameter.KickAccuracyBonus]= string.Empty;
				textData[(int)StatusParameter.HeaderBonus]		= string.Empty;
				textData[(int)StatusParameter.SpeedBonus]		= string.Empty;
				textData[(int)StatusParameter.ToughnessBonus]	= string.Empty;
				textData[(int)StatusParameter.StaminaBonus]		= string.Empty;
				textData[(int)StatusParameter.AgilityBonus]		= string.Empty;
				textData[(int)StatusParameter.AssistBonus]		= string.Empty;
				textData[(int)StatusParameter.ControlBonus]		= string.Empty;
				textData[(int)StatusParameter.VisionBonus]		= string.Empty;
				textData[(int)StatusParameter.TackleBonus]		= string.Empty;
				textData[(int)StatusParameter.DefenseBonus]		= string.Empty;
				
			}else
			{
				//レベル
				string level = fp.mCurrentLevel.ToString();
				if(fp.mMaxLevel>0){
					string levelFormat = TextDataManager.Change("MSG_PLAYERSTATUS_T_LEVEL_NUM");
					level = StringUtility.Format(levelFormat, level, fp.mMaxLevel.ToString());
				}
				
				textData[(int)StatusParameter.Level]			= level;
				textData[(int)StatusParameter.Kick]				= fp.mShotPower.ToString();
				// Only a positive bonus is shown. A bonus of 0 or less leaves an empty string,
				// which ParameterLabel passes on as an empty second label.
				if(fp.mShotBonus>0){
					textData[(int)StatusParameter.KickBonus]	= fp.mShotBonus.ToString();
				}else{
					textData[(int)StatusParameter.KickBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.KickAccuracy]		= fp.mShotAccuracy.ToString();
				if(fp.mShotAccuracyBonus>0){
					textData[(int)StatusParameter.KickAccuracyBonus] = fp.mShotAccuracyBonus.ToString();
				}else{
					textData[(int)StatusParameter.KickAccuracyBonus] = string.Empty;
				}
				textData[(int)StatusParameter.Header]			= fp.mHeader.ToString();
				if(fp.mHeaderBonus>0){
					textData[(int)StatusParameter.HeaderBonus]	= fp.mHeaderBonus.ToString();
				}else{
					textData[(int)StatusParameter.HeaderBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Speed]			= fp.mSpeed.ToString();
				if(fp.mSpeedBonus>0){
					textData[(int)StatusParameter.SpeedBonus]	= fp.mSpeedBonus.ToString();
				}else{
					textData[(int)StatusParameter.SpeedBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Toughness]		= fp.mToughness.ToString();
				if(fp.mToughnessBonus>0){
					textData[(int)StatusParameter.ToughnessBonus]	= fp.mToughnessBonus.ToString();
				}else{
					textData[(int)StatusParameter.ToughnessBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Stamina]			= fp.mStamina.ToString();
				if(fp.mStaminaBonus>0){
					textData[(int)StatusParameter.StaminaBonus]	= fp.mStaminaBonus.ToString();
				}else{
					textData[(int)StatusParameter.StaminaBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Agilty]			= fp.mAgility.ToString();
				if(fp.mAgilityBonus>0){
					textData[(int)StatusParameter.AgilityBonus]	= fp.mAgilityBonus.ToString();
				}else{
					textData[(int)StatusParameter.AgilityBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Assist]			= fp.mAssist.ToString();
				if(fp.mAssistBonus>0){
					textData[(int)StatusParameter.AssistBonus]	= fp.mAssistBonus.ToString();
				}else{
					textData[(int)StatusParameter.AssistBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Control]			= fp.mControl.ToString();
				if(fp.mControlBonus>0){
					textData[(int)StatusParameter.ControlBonus]	= fp.mControlBonus.ToString();
				}else{
					textData[(int)StatusParameter.ControlBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Vision]			= fp.mVision.ToString();
				if(fp.mVisionBonus>0){
					textData[(int)StatusParameter.VisionBonus]	= fp.mVisionBonus.ToString();
				}else{
					textData[(int)StatusParameter.VisionBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Tackle]			= fp.mTackle.ToString();
				if(fp.mTackleBonus>0){
					textData[(int)StatusParameter.TackleBonus]	= fp.mTackleBonus.ToString();
				}else{
					textData[(int)StatusParameter.TackleBonus]	= string.Empty;
				}
				textData[(int)StatusParameter.Defense]			= fp.mDefense.ToString();
				if(fp.mDefenseBonus>0){
					textData[(int)StatusParameter.DefenseBonus]	= fp.mDefenseBonus.ToString();
				}else{
					textData[(int)StatusParameter.DefenseBonus]	= string.Empty;
				}
				// Mental and Captaincy have no bonus entry.
				textData[(int)StatusParameter.Mental]			= fp.mMental.ToString();
				textData[(int)StatusParameter.Captaincy]		= fp.mCaptaincy.ToString();
			}
			
			textData[(int)StatusParameter.Exp]				= string.Empty;
			if(_isOpponent == false)
			{
				// Same rule as the keeper branch: at or past mMaxLevel, the Exp text stays empty.
				isExMode = fp.mCurrentLevel >= fp.mMaxLevel;
				//最大レベルじゃない場合のみ、経験値を表示する。
				if(!isExMode)
				{
					string format = TextDataManager.Change("MSG_PLAYERSTATUS_T_GROWTH");
					string exp = StringUtility.Format(
						format,
						fp.mCurrentEXP.ToString(),
						fp.mNeededEXP.ToString()
					);
					textData[(int)StatusParameter.Exp]			= exp;
				}
				
				textData[(int)StatusParameter.AllocatablePt]	= fp.mAllocatablePt.ToString();
			}
			else
			{
				textData[(int)StatusParameter.AllocatablePt]	= string.Empty;
			}
		}
	}
}
