/*
 * Maps game menu indices, cup types, cup steps and phase numbers to fixed analytics events and
 * sends each event's label through the Miladex FlurryManager singleton. Each public logging method
 * switches on its integer arguments and calls LogEvent at most once; any value without a matching
 * case logs nothing and raises no error. LogEvent is the single point where an event leaves this
 * class, so changes to how labels are derived or sent belong there. Create builds the manager up
 * front; if it has not run, the instance accessor used by LogEvent builds one on first use.
 */
using UnityEngine;
using System;


public static class BellevoFlurryManager
{

	#region FlurryManager 
	/// <summary>
	/// Adds a FlurryManager component to a new GameObject; that component's Awake keeps only the
	/// first instance and destroys later ones, so calling this twice still leaves one manager.
	/// </summary>
	public static void Create() {
		Miladex.FlurryManager.Create ();
	}
	#endregion FlurryManager
	
	#region Footer
	
	/// <summary>
	/// Casts the raw footer index straight to FOOTER_MENUS, so the integer must match the enum's
	/// underlying values; an index with no case, including out-of-range values, is silently
	/// dropped.
	/// </summary>
	public static void FlurryLogEventFooterMenuButton(int footer)
	{
		switch((MenuCommon.FOOTER_MENUS)footer)
		{
			case MenuCommon.FOOTER_MENUS.GAME:		//試合メニュー
				LogEvent(BellevoFlurryEvents.Competitions);
				break;
			case MenuCommon.FOOTER_MENUS.TRAINING:	//トレーニングメニュー
				LogEvent(BellevoFlurryEvents.Training);
				break;
			case MenuCommon.FOOTER_MENUS.TEAM:		//チームメニュー
				LogEvent(BellevoFlurryEvents.MyTeam);
				break;
			case MenuCommon.FOOTER_MENUS.SCOUT:		//Scout/ショップメニュー
				LogEvent(BellevoFlurryEvents.Scout_Shop);
				break;
			case MenuCommon.FOOTER_MENUS.COMMUNITY:	//コミュニティメニュー
				LogEvent(BellevoFlurryEvents.Community);
				break;
			case MenuCommon.FOOTER_MENUS.OTHERS:	//その他メニュー
				LogEvent(BellevoFlurryEvents.Options);
				break;
		}
	}
	
	#endregion footer
	
	
	#region sub_menu
	/// <summary>
	/// Same cast-and-switch pattern for the game sub-menu: one event for each recognised panel and
	/// nothing for any other index.
	/// </summary>
	public static void FlurryLogEventGameSubMenu(int index)
	{
		switch((MenuCommon.SUBMENU_GAME_PANELS)index)
		{
			case MenuCommon.SUBMENU_GAME_PANELS.CAREER:	//キャリアモードメニュー.
				LogEvent(BellevoFlurryEvents.CareerMode);
				break;
			case MenuCommon.SUBMENU_GAME_PANELS.CUP:	//BFBCupメニュー
				LogEvent(BellevoFlurryEvents.BFBCup);
				break;
			case MenuCommon.SUBMENU_GAME_PANELS.UNION:	//ユニオンカップメニュー

				LogEvent(BellevoFlurryEvents.UnionCup);
				break;
			case MenuCommon.SUBMENU_GAME_PANELS.FRIENDLY_MATCH: //親善試合メニュー
				LogEvent(BellevoFlurryEvents.FriendlyMatch);
				break;
		}
	}
	
	public static void FlurryLogEventTrainingSubMenu(int index)
	{
		switch((MenuCommon.SUBMENU_TRAINING_PANELS)index)
		{
			case MenuCommon.SUBMENU_TRAINING_PANELS.DAILY:	//日々の練習メニュー
				LogEvent(BellevoFlurryEvents.DailyTraining);
				break;
			case MenuCommon.SUBMENU_TRAINING_PANELS.COACH:	//コーチ指導メニュー
				LogEvent(BellevoFlurryEvents.UseMyCoaches);
				break;
			case MenuCommon.SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING:	//チーム練習メニュー
				LogEvent(BellevoFlurryEvents.TeamTraining);
				break;
			case MenuCommon.SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING:	//個人練習メニュー
				LogEvent(BellevoFlurryEvents.IndividualTraining);
				break;
			case MenuCommon.SUBMENU_TRAINING_PANELS.ABROAD:	//FC BFB合宿メニュー
				LogEvent(BellevoFlurryEvents.TrainingCamp);
				break;
		}

	}
	
	/// <summary>
	/// Team sub-panels map one-to-one to events whose names differ from the panel names, for
	/// example STOCKYARD logs Clubhouse and USER logs ClubProfile.
	/// </summary>
	public static void FlurryLogEventTeamSubMenu(int index)
	{
		switch((MenuCommon.SUBMENU_TEAM_PANELS)index)
		{
			case MenuCommon.SUBMENU_TEAM_PANELS.USER_TEAM:
				LogEvent(BellevoFlurryEvents.SquadManagement);
				break;
			case MenuCommon.SUBMENU_TEAM_PANELS.STOCKYARD:
				LogEvent(BellevoFlurryEvents.Clubhouse);
				break;
			case MenuCommon.SUBMENU_TEAM_PANELS.ITEM:
				LogEvent(BellevoFlurryEvents.MyItems);
				break;
			case MenuCommon.SUBMENU_TEAM_PANELS.SELL:
				LogEvent(BellevoFlurryEvents.SellPlayers);
				break;
			case MenuCommon.SUBMENU_TEAM_PANELS.USER:
				LogEvent(BellevoFlurryEvents.ClubProfile);
				break;
			case MenuCommon.SUBMENU_TEAM_PANELS.USER_FOOTBALLER:
				LogEvent(BellevoFlurryEvents.PlayerList);
				break;
		}
	}
	
	public static void FlurryLogEventScoutSubMenu(int index)
	{
		switch((MenuCommon.SUBMENU_SCOUT_PANELS)index)
		{
			case MenuCommon.SUBMENU_SCOUT_PANELS.GACHA:
				LogEvent(BellevoFlurryEvents.Scout);
				break;
			case MenuCommon.SUBMENU_SCOUT_PANELS.SHOP:
				LogEvent(BellevoFlurryEvents.Shop);
				break;
			case MenuCommon.SUBMENU_SCOUT_PANELS.MEDAL:
				LogEvent(BellevoFlurryEvents.MedalExchange);
				break;
		}
	}
	
	public static void FlurryLogEventCommunitySubMenu(int index)
	{
		switch((MenuCommon.SUBMENU_COMMUNITY_PANELS)index)
		{
			case MenuCommon.SUBMENU_COMMUNITY_PANELS.UNION:	//クラブUnionメニュー
				LogEvent(BellevoFlurryEvents.ClubUnion);
				break;
			case MenuCommon.SUBMENU_COMMUNITY_PANELS.FRIENDSHIP:	//友情関係メニュー
				LogEvent(BellevoFlurryEvents.Friends);
				break;
			case MenuCommon.SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE://師弟関係メニュー
				LogEvent(BellevoFlurryEvents.MentorSystem);
				break;
			case MenuCommon.SUBMENU_COMMUNITY_PANELS.TRADE:	//移籍制度メニュー
				LogEvent(BellevoFlurryEvents.PlayerTransfer);
				break;
		}

	}
	
	public static void FlurryLogEventOthersSubMenu(int index)
	{
		switch((MenuCommon.SUBMENU_OTHERS_PANELS)index)
		{
			case MenuCommon.SUBMENU_OTHERS_PANELS.HELP:	//ヘルプメニュー
				LogEvent(BellevoFlurryEvents.Help);
				break;
			case MenuCommon.SUBMENU_OTHERS_PANELS.CHANGEUSERTERMINAL:	//データ引継ぎメニュー
				LogEvent(BellevoFlurryEvents.DataMigration);
				break;
			case MenuCommon.SUBMENU_OTHERS_PANELS.SUPPORT:	//サポートメニュー
				LogEvent(BellevoFlurryEvents.Support);
				break;
			case MenuCommon.SUBMENU_OTHERS_PANELS.OPTION:	//オプションメニュー
				LogEvent(BellevoFlurryEvents.Settings);
				break;
			case MenuCommon.SUBMENU_OTHERS_PANELS.ENQUETE:	//アンケート
				LogEvent(BellevoFlurryEvents.Enquete);
				break;
		}
	}

	/// <summary>
	/// Unlike the sub-menu handlers, state is matched as a raw integer: 1 logs WorldTour, 2 logs
	/// Events, and any other value logs nothing.
	/// </summary>
	public static void FlurryLogEventCareer(int state)
	{
		switch(state)
		{
			case 1:
				LogEvent(BellevoFlurryEvents.WorldTour);
				break;
			case 2:
				LogEvent(BellevoFlurryEvents.Events);
				break;
		}
	}


	/// <summary>
	/// cupType selects the cup family, and isOpen picks between the not-yet-open event (false) and
	/// the Ongoing event (true); for example cupType 5 with isOpen true logs BeginnersCup_Ongoing.
	/// Only cupType 1 also reads cupStep, and steps outside 1 to 3 log nothing.
	/// </summary>
	public static void FlurryLogCup(int cupType, int cupStep, bool isOpen)
	{
		switch(cupType)
		{
			case 1:
				switch(cupStep)
				{
					case 1:
						// isOpen false logs the Tutorial variant and true logs the Ongoing one;
						// for example, type 1 step 2 closed logs ContinentalPhase_Pre_registrationperiod.
						LogEvent((!isOpen)?BellevoFlurryEvents.GroupPhase_Pre_registrationperiod:BellevoFlurryEvents.GroupPhase_Ongoing);
						break;
					case 2:
						LogEvent((!isOpen)?BellevoFlurryEvents.ContinentalPhase_Pre_registrationperiod:BellevoFlurryEvents.ContinentalPhase_Ongoing);
						break;
					case 3:
						LogEvent((!isOpen)?BellevoFlurryEvents.GlobalPhase_Pre_registrationperiod:BellevoFlurryEvents.GlobalPhase_Ongoing);
						break;
				}
				// Leaves the outer switch after the inner cupStep switch has run, whether or not a
				// step matched.
				break;
			case 2://UnionCup
				LogEvent((!isOpen)?BellevoFlurryEvents.SpecialRulesCup_Pre_registrationperiod:BellevoFlurryEvents.SpecialRulesCup_Ongoing);
				break;
			case 3://FriendlyMatch
				LogEvent((!isOpen)?BellevoFlurryEvents.ChallengeCup_info:BellevoFlurryEvents.ChallengeCup_Ongoing);
				break;
			case 4://チュートリアル
				// The tutorial cup has no not-yet-open event, so a call with isOpen false logs
				// nothing.
				if(isOpen)
				{
					LogEvent(BellevoFlurryEvents.TutorialCup_Ongoing);
				}
				break;
			case 5://BecomeMercenaryCupmatch
				LogEvent((!isOpen)?BellevoFlurryEvents.BeginnersCup_Pre_registrationperiod:BellevoFlurryEvents.BeginnersCup_Ongoing);
				break;
		}

	}
	
	/// <summary>
	/// Three-level lookup: cupType first, then cupStep only for cupType 1, then phase. The default
	/// cupStep of -1 matches no inner case, so cupType 1 without a step logs nothing, while other
	/// types ignore cupStep. cupType 3 has no case here. Example: phase 2, cupType 1, cupStep 3
	/// logs GlP_Stage2; phase 3 with cupType 4 logs nothing because that family has only stages 1
	/// and 2.
	/// </summary>
	public static void FlurryLogEventPhase(int phase, int cupType, int cupStep = -1)
	{
		switch(cupType)
		{
			case 1://BFBCUP
				switch(cupStep)
				{
					case 1://GrouP-Stage
						switch(phase)
						{
							case 1:
								LogEvent(BellevoFlurryEvents.GrP_Stage1);
								break;
							case 2:
								LogEvent(BellevoFlurryEvents.GrP_Stage2);
								break;
							case 3:
								LogEvent(BellevoFlurryEvents.GrP_Stage3);
								break;
							case 4:
								LogEvent(BellevoFlurryEvents.GrP_Stage4);
								break;
						}
						break;
					case 2://Char-Phase
						switch(phase)
						{
							case 1:
								LogEvent(BellevoFlurryEvents.CP_Stage1);
								break;
							case 2:
								LogEvent(BellevoFlurryEvents.CP_Stage2);
								break;
						}
						break;
					case 3://Glory-Phase
						switch(phase)
						{
							case 1:
								LogEvent(BellevoFlurryEvents.GlP_Stage1);
								break;
							case 2:
								LogEvent(BellevoFlurryEvents.GlP_Stage2);
								break;
						}
						break;
				}
				break;
			case 2://Union--Stageフェーズ種類・回数が変更する可能性あり。
				switch(phase)
				{
					case 1:
						LogEvent(BellevoFlurryEvents.SRC_Stage1);
						break;
					case 2:
						LogEvent(BellevoFlurryEvents.SRC_Stage2);
						break;
					case 3:
						LogEvent(BellevoFlurryEvents.SRC_Stage3);
						break;
					case 4:
						LogEvent(BellevoFlurryEvents.SRC_Stage4);
						break;
				}
				break;
			case 4://Chart--Stageフェーズ種類・回数が変更する可能性あり。
				switch(phase)
				{
					case 1:
						LogEvent(BellevoFlurryEvents.TC_Stage1);
						break;
					case 2:
						LogEvent(BellevoFlurryEvents.TC_Stage2);
						break;
				}
				break;
			case 5://BecomeMercenaryCup
				switch(phase)
				{
					case 1:
						LogEvent(BellevoFlurryEvents.BC_Stage1);
						break;
					case 2:
						LogEvent(BellevoFlurryEvents.BC_Stage2);
						break;
				}
				break;
		}
	}
	
	
	/// <summary>
	/// Follows the same cupType and cupStep rules as FlurryLogEventPhase without the phase level;
	/// cupType 3 has no match-menu event, and cupType 1 needs a step from 1 to 3.
	/// </summary>
	public static void FlurryLogEventMatchMenu(int cupType, int cupStep = -1)
	{
		switch(cupType)
		{
			case 1://BFBCUP
				switch(cupStep)
				{
					case 1://GrouP-Stage
						LogEvent(BellevoFlurryEvents.GrP_MatchMenuScreen);
						break;
					case 2://Char-Phase
						LogEvent(BellevoFlurryEvents.CP_MatchMenuScreen);
						break;
					case 3://Glory-Phase
						LogEvent(BellevoFlurryEvents.GlP_MatchMenuScreen);
						break;
				}
				break;
			case 2://Union--Stageフェーズ種類・回数が変更する可能性あり。
				LogEvent(BellevoFlurryEvents.SRC_MatchMenuScreen);
				break;
			case 4://Chart--Stageフェーズ種類・回数が変更する可能性あり。
				LogEvent(BellevoFlurryEvents.TC_MatchMenuScreen);
				break;
			case 5://BecomeMercenaryCup
				LogEvent(BellevoFlurryEvents.BC_MatchMenuScreen);
				break;
		}
	}
	
	
	/// <summary>
	/// Mirrors FlurryLogEventMatchMenu case for case, logging the VS-menu event of each family
	/// instead.
	/// </summary>
	public static void FlurryLogEventVSMenu(int cupType, int cupStep = -1)
	{
		switch(cupType)
		{
			case 1://BFBCUP
				switch(cupStep)
				{
					case 1://GrouP-Stage
						LogEvent(BellevoFlurryEvents.GrP_VSMenu);
						break;
					case 2://Char-Phase
						LogEvent(BellevoFlurryEvents.CP_VSMenu);
						break;
					case 3://Glory-Phase
						LogEvent(BellevoFlurryEvents.GlP_VSMenu);
						break;
				}
				break;
			case 2://Union--Stageフェーズ種類・回数が変更する可能性あり。
				LogEvent(BellevoFlurryEvents.SRC_VSMenu);
				break;
			case 4://Chart--Stageフェーズ種類・回数が変更する可能性あり。
				LogEvent(BellevoFlurryEvents.TC_VSMenu);
				break;
			case 5://BecomeMercenaryCup
				LogEvent(BellevoFlurryEvents.BC_VSMenu);
				break;
		}
	}

	#endregion


	#region statual_function
	
	
	/// <summary>
	/// Turns the enum value into its label with GetLabel and forwards that string. The record
	/// status the manager returns is discarded, and when no platform agent was created the manager
	/// returns None without sending anything.
	/// </summary>
	public static void LogEvent(BellevoFlurryEvents ev)
	{
		string logstring = ev.GetLabel ();
		Miladex.FlurryManager.instance.LogEvent(logstring);
	}


	#endregion

}
