/*
 * Builds and plays the level-up reports shown after club or footballer progress. LevelUpReportData
 * is one report, made of a type, a message and optional list rows, and its static factories fill
 * it from text and master data. LevelUpReportList collects reports, can derive them by comparing
 * old and new footballer or user data, and hands itself to LevelUpReport. LevelUpReport is a
 * temporary component that shows the reports one dialog at a time. Each dialog's close callback
 * moves it to the next report, and after the last one it runs the caller's callback and destroys
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// レベルアップ情報
/// </summary>
public class LevelUpReportData
{
	/// <summary>
	/// レポートの種類
	/// </summary>
	public enum ReportType : int
	{
		/// <summary>
		/// LevelUpReport's dialog switch handles each of these members and throws on any other
		/// value.
		/// </summary>
		FootballerLevelUp,
		ClubLevelUp,
		AwardItem,
		TeacherAwardItem,
		TeacherEnd,
		AbroadRelease,
		EntireTrainingRelease,
		TeacherRelease,
		ShoesRelease,
	}

	/// <summary>
	/// リストパラメータ
	/// </summary>
	public class ListItemParam
	{
		/// <summary>
		/// Each constructor fills a different subset of these fields; the rest keep their defaults
		/// of 0, null or false.
		/// </summary>
		public long m_Id;
		public string m_Name;
		public int m_OldLevel;
		public int m_NewLevel;
		public long m_OldExperience;
		public long m_Experience;
		public int m_OldLevelExperience;
		public int m_LevelExperience;
		public int m_ItemId;		// アイテムＩＤ
		public int m_ItemCount;		// アイテム数
		public AwardItem m_AwardItem;
		public bool m_IsSingle;
		
		/// <summary>
		/// Footballer row with level and experience before and after; isSingle is true from the
		/// single-footballer factory and false from AutoAddFootballerLevelUp.
		/// </summary>
		public ListItemParam(long id, string name, int oldLevel, int newLevel, long oldExperience, long experience, int old_level_experience, int level_experience, bool isSingle)
		{
			this.m_Id = id;
			this.m_Name = name;
			this.m_OldLevel = oldLevel;
			this.m_NewLevel = newLevel;
			this.m_OldExperience = oldExperience;
			this.m_Experience = experience;
			this.m_OldLevelExperience = old_level_experience;
			this.m_LevelExperience = level_experience;
			this.m_IsSingle = isSingle;
		}
		
		public ListItemParam(int itemId, int itemCount)
		{
			this.m_ItemId = itemId;
			this.m_ItemCount = itemCount;
		}
		
		/// <summary>
		/// Award row; the dialog later reads m_AwardItem back out of each row.
		/// </summary>
		public ListItemParam(AwardItem awardItem)
		{
			this.m_AwardItem = new AwardItem(awardItem);
		}
	}

	/// <summary>
	/// 種類
	/// </summary>
	public ReportType m_Type;

	/// <summary>
	/// メッセージ
	/// </summary>
	public string m_Message;

	/// <summary>
	/// ListItemParam配列
	/// </summary>
	public List<ListItemParam> m_ItemParams;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="type">種類</param>
	/// <param name="message">メッセージ</param>
	/// <param name="itemParams">リストパラメータ</param>
	public LevelUpReportData(ReportType type, string message, List<ListItemParam> itemParams=null)
	{
		// itemParams may stay null; the dialog treats a null list as having no award items, but
		// footballer reports call ToArray on it and so need a list.
		this.m_Type = type;
		this.m_Message = message;
		this.m_ItemParams = itemParams;
	}
	
	/// <summary>
	/// 文字列化
	/// </summary>
	/// <returns>文字列化された値</returns>
	public override string ToString()
	{
		// m_ItemParams is formatted with List's own ToString, which prints the type name rather
		// than the entries.
		return string.Format("type:{0} message:{1} itemList:{2}", this.m_Type, this.m_Message, this.m_ItemParams);
	}

	/// <summary>
	/// 選手報告作成
	/// </summary>
	/// <param name="itemParams">リストパラメータ</param>
	/// <param name="textTitle">タイトルテキスト</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateFootballerLevelUp(List<ListItemParam> itemParams, string textTitle = null)
	{
		string title = string.Empty;

		// Only null falls back to the localized default title; an empty string is kept as given.
		if(textTitle != null)
		{
			title = textTitle;
		}
		else
		{
			title = TextDataManager.Change("MSG_TEAMTRAINING_T_LEVELUP_TITLE");
		}

		return new LevelUpReportData(ReportType.FootballerLevelUp, title, itemParams);
	}

	/// <summary>
	/// 選手報告作成
	/// </summary>
	/// <param name="textTitle">タイトルテキスト</param>
	/// <param name="id">アイテムＩＤ</param>
	/// <param name="name">名前</param>
	/// <param name="oldLevel">報告前レベル</param>
	/// <param name="newLevel">報告後レベル</param>
	/// <param name="oldExperience">報告前経験値</param>
	/// <param name="experience">報告後経験値</param>
	/// <param name="old_level_experience">報告前経験値</param>
	/// <param name="level_experience">報告後経験値</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateFootballerLevelUp(string textTitle, int id, string name, int oldLevel, int newLevel, int oldExperience, int experience, int old_level_experience, int level_experience)
	{
		List<ListItemParam> itemParams = new List<ListItemParam>();

		ListItemParam param = new ListItemParam(id, name, oldLevel, newLevel, oldExperience, experience, old_level_experience, level_experience, true);

		itemParams.Add(param);
		return CreateFootballerLevelUp(itemParams, textTitle);
	}

	/// <summary>
	/// チーム報告作成
	/// </summary>
	/// <param name="oldLevel">報告前レベル</param>
	/// <param name="newLevel">報告後レベル</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateClubLevelUp(int oldLevel, int newLevel)
	{
		// The template is formatted with the old level as argument 0 and the new level as argument
		// 1.
		string message = string.Format(GameStateManager.GetAssistantMessage ("MSG_CLUBLEVELUP_S_LEVELUP01"), oldLevel, newLevel);
		
		return new LevelUpReportData(ReportType.ClubLevelUp, message, null);
	}

	/// <summary>
	/// チーム効果報告作成
	/// </summary>
	/// <param name="oldLevel">報告前レベル</param>
	/// <param name="newLevel">報告後レベル</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateClubLevelUpCost(int oldLevel, int newLevel)
	{
		// Adds one newline-prefixed line for each club limit that differs between the two levels;
		// a match point max of 10 at the old level and 12 at the new one adds a single line
		// formatted with 10 and 12.
		string message = string.Empty;
		bool isMember = false;
		// Both levels are read without a null check, so club level data must already be loaded;
		// AutoAddClubLevelUp loads it first when the manager is empty.
		ClubLevelData newData = ClubLevelDataManager.Get(newLevel);
		ClubLevelData oldData = ClubLevelDataManager.Get(oldLevel);

		if(newData.match_point_max != oldData.match_point_max)
		{
			message += "\n" + string.Format(GameStateManager.GetAssistantMessage ("MSG_CLUBLEVELUP_S_LEVELUP01_PARAMETER01"), oldData.match_point_max, newData.match_point_max);
			isMember = true;
		}

		if(newData.training_point_max != oldData.training_point_max)
		{
			message += "\n" + string.Format(GameStateManager.GetAssistantMessage ("MSG_CLUBLEVELUP_S_LEVELUP01_PARAMETER02"), oldData.training_point_max, newData.training_point_max);
			isMember = true;
		}

		if(newData.friend_cnt_max != oldData.friend_cnt_max)
		{
			message += "\n" + string.Format(GameStateManager.GetAssistantMessage ("MSG_CLUBLEVELUP_S_LEVELUP01_PARAMETER03"), oldData.friend_cnt_max, newData.friend_cnt_max);
			isMember = true;
		}

		if(newData.footballer_cnt_max != oldData.footballer_cnt_max)
		{
			message += "\n" + string.Format(GameStateManager.GetAssistantMessage ("MSG_CLUBLEVELUP_S_LEVELUP01_PARAMETER04"), oldData.footballer_cnt_max, newData.footballer_cnt_max);
			isMember = true;
		}

		// Returns null when no limit changed, and AutoAddClubLevelUp then adds nothing.
		if(!isMember)
		{
			return null;
		}

		return new LevelUpReportData(ReportType.ClubLevelUp, message, null);
	}

	/// <summary>
	/// 報酬報告作成
	/// </summary>
	/// <param name="newLevel">報告後レベル</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpAward(int newLevel)
	{
		List<ListItemParam> itemParams = new List<ListItemParam>();
		
		// The template receives the name of the first award whose target type equals
		// TARGET_TYPE_ITEM, or an empty string if there is no such award.
		string message = GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP02");
		string itemName = string.Empty;
		
		ClubLevelData data = ClubLevelDataManager.Get(newLevel);
		// Every award of the level becomes a row whatever its target type; only the name lookup is
		// limited to item targets.
		foreach (AwardItem item in data.levelup_award_item_list)
		{
			ListItemParam presentListItem = new ListItemParam(item);
			itemParams.Add(presentListItem);
			
			if (itemName.Length == 0 && item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				ItemData itemData = ItemDataManager.Get(item.target_value);
				itemName = itemData.name;
			}
		}
		message = string.Format(message, itemName);
		
		return new LevelUpReportData(ReportType.AwardItem, message, itemParams);
	}

	/// <summary>
	/// 師弟の報酬報告作成
	/// </summary>
	/// <param name="newLevel">報告後レベル</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpTeacherAward(int newLevel)
	{
		List<ListItemParam> itemParams = new List<ListItemParam>();
		
		// Returns null when the teacher award data is absent or has no entry for this level; a
		// found entry with a null item list still gives a report with no rows and an empty item
		// name.
		if (TeacherAwardDataManager.GetInstance().FailSafeAllData != null)
		{
			TeacherAwardData teacherAwardData = TeacherAwardDataManager.GetNowLevelDiscipleAward(newLevel);
			
			string itemName = string.Empty;
			bool isPrintName = true;
			
			if (teacherAwardData != null)
			{
				if (teacherAwardData.m_TeacherAwardItemList != null)
				{
					foreach (AwardItem item in teacherAwardData.m_TeacherAwardItemList)
					{
						ListItemParam presentListItem = new ListItemParam(item);
						itemParams.Add(presentListItem);
						
						if (isPrintName && item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
						{
							isPrintName = false;
							ItemData itemData = ItemDataManager.Get(item.target_value);
							itemName = itemData.name;
						}
					}
				}
			
				string message = string.Format(GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP03"), itemName);
				
				return new LevelUpReportData(ReportType.TeacherAwardItem, message, itemParams);
			}
		}

		return null;
	}

	/// <summary>
	/// 師弟終了報告作成
	/// </summary>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpTeacherAward()
	{
		string message = GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP04");	
		return new LevelUpReportData(ReportType.TeacherEnd, message, null);
	}

	/// <summary>
	/// 海外練習解放報告作成
	/// </summary>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpAbroadRelease()
	{
		string message = GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP05");
		return new LevelUpReportData(ReportType.AbroadRelease, message, null);
	}

	/// <summary>
	/// まるごと練習解放報告作成
	/// </summary>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpEntireTrainingRelease()
	{
		string message = GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP06");
		return new LevelUpReportData(ReportType.EntireTrainingRelease, message, null);
	}

	/// <summary>
	/// 師弟解放報告作成
	/// </summary>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpTeacherRelease()
	{
		string message = GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP07");
		return new LevelUpReportData(ReportType.TeacherRelease, message, null);
	}

	/// <summary>
	///  スパイク装備解放報告作成
	/// </summary>
	/// <param name="newLevel">報告後レベル</param>
	/// <returns>レベル報告データ</returns>
	public static LevelUpReportData CreateLevelUpShoesRelease(int newLevel)
	{
		string message = string.Format(GameStateManager.GetAssistantMessage("MSG_CLUBLEVELUP_S_LEVELUP08"), newLevel);
		bool isFirstLoad = false;
		
		// 経験値チケットの取得が未処理ならロード
		if (ExperienceTicketsDataManager.Count == 0)
		{
			// isFirstLoad records that this method did the load, so the ticket data can be reset
			// afterwards and the manager is left as it was found.
			ExperienceTicketsDataManager.Instance.Load(-1);
			isFirstLoad = true;
		}
		
		// スパイク名をコメントに追加
		string remarkFormat = TextDataManager.Change("MSG_CLUBLEVELUP_S_DISCARDSPIKENAME");
		string remark = string.Empty;
		
		foreach (ExperienceTicketsData expData in ExperienceTicketsDataManager.MakeList())
		{
			// Only tickets whose experience_type is 7 or higher add a line naming their item;
			// tickets whose item lookup returns null are skipped.
			if (expData.experience_type >= 7)
			{
				ItemData item = ItemDataManager.Get(expData.item_id);
				
				if (item != null)
				{
					remark += "\n" + string.Format(remarkFormat, item.name);
				}
			}
		}
		
		message += remark;
		
		// 追加でロードしていたら一旦経験値チケットのリストをクリアする
		if (ExperienceTicketsDataManager.IsExistInstance && isFirstLoad)
		{
			ExperienceTicketsDataManager.Instance.Reset();
		}
		
		return new LevelUpReportData(ReportType.ShoesRelease, message, null);
	}
}

/// <summary>
/// レベルアップ報告リスト
/// </summary>
public class LevelUpReportList
{
	/// <summary>
	/// Passed to LevelUpReport, where it is used only as the title of footballer level-up dialogs.
	/// </summary>
	private string mTitle = string.Empty;
	/// <summary>
	/// Reports play in insertion order; null entries are skipped both by IsExistLvUpTeam and by the
	/// dialog loop.
	/// </summary>
	private List<LevelUpReportData> list = new List<LevelUpReportData>();

	/// <summary>
	/// リスト追加
	/// </summary>
	/// <param name="data">追加データ</param>
	public void Add(LevelUpReportData data)
	{
		this.list.Add(data);
	}
	
	/// <summary>
	/// リスト数
	/// </summary>
	public int Count
	{
		get { return this.list.Count; }
	}

	/// <summary>
	/// インデクサー
	/// </summary>
	/// <param name="index">位置</param>
	/// <returns>データ</returns>
	public LevelUpReportData this[int index]
	{
		get { return list[index]; }
		set { list[index] = value; }
	}

	/// <summary>
	/// タイトル設定
	/// </summary>
	/// <param name="title">タイトル</param>
	public void SetTitle(string title)
	{
		this.mTitle = title;
	}

	/// <summary>
	/// 報告開始
	/// </summary>
	/// <param name="callback">終了時のコールバック</param>
	public void StartReport(LevelUpReport.Callback callback=null)
	{
		// The list itself is handed over, so reports added before the dialogs reach them are still
		// shown.
		LevelUpReport.StartReport(this, this.mTitle, callback);
	}

	/// <summary>
	/// キャラの使用自動追加
	/// </summary>
	/// <param name="oldOwnedFootballerData">変更前の所持選手データ</param>
	/// <param name="newOwnedFootballerData">変更後の所持選手データ</param>
	/// <returns>報告を追加した場合はtrue</returns>
	public bool AutoAddFootballerLevelUp(Dictionary<long, OwnedFootballerData> oldOwnedFootballerData, Dictionary<long, OwnedFootballerData> newOwnedFootballerData)
	{
		if (oldOwnedFootballerData == null || newOwnedFootballerData == null)
		{
			return false;
		}
		
		List<LevelUpReportData.ListItemParam> list = new List<LevelUpReportData.ListItemParam>();
		bool result = false;
		
		// Only footballers present in both dictionaries count. A rise from level 4 to level 6
		// gives one row with an old level of 4 and a new level of 6.
		foreach (OwnedFootballerData newData in newOwnedFootballerData.Values)
		{
			if (!oldOwnedFootballerData.ContainsKey(newData.id))
			{
				continue;
			}
			
			OwnedFootballerData oldData = oldOwnedFootballerData[newData.id];
			if (oldData.level < newData.level)
			{
				// The row id is footballer_id, not the id key used for matching.
				LevelUpReportData.ListItemParam param = new LevelUpReportData.ListItemParam((long)newData.footballer_id, newData.commonData.name, oldData.level, newData.level, oldData.experience, newData.experience, oldData.level_experience, newData.level_experience, false);
				list.Add(param);
				result = true;
			}
		}
		
		// All rows go into one combined report with the default title, and result is true exactly
		// when that report is added.
		if (list.Count > 0)
		{
			LevelUpReportData reportData = LevelUpReportData.CreateFootballerLevelUp(list);

			this.Add(reportData);
			result = true;
		}
		
		return result;
	}

	/// <summary>
	/// クラブの使用自動追加
	/// </summary>
	/// <param name="oldUserData">変更前のユーザーデータ</param>
	/// <param name="newUserData">変更後のユーザーデータ</param>
	/// <returns>報告を追加した場合はtrue</returns>
	public bool AutoAddClubLevelUp(UserData oldUserData, UserData newUserData)
	{
		if (oldUserData == null || newUserData == null)
		{
			return false;
		}
		
		bool result = false;

		// A level rise is the only thing that makes this method add reports or return true.
		if (oldUserData.level < newUserData.level)
		{
			result = true;
		}

		// Sends one tracking event per level gained, so going from 5 to 7 tracks 6 and 7; the loop
		// runs zero times when the level did not rise.
		for (int i = oldUserData.level +1; i <= newUserData.level; i++)
		{
			TrackingServices.TrackingManager.sInstance.TrackEventClubLevelUp(i);
		}
		
		if (result)
		{
			// 報告追加
			LevelUpReportData reportData = LevelUpReportData.CreateClubLevelUp(oldUserData.level, newUserData.level);
			// The summary report comes first and the limit-change report second, ahead of any
			// per-level reports.
			this.Add(reportData);
			
			// 解放された機能アイコン
			if (ClubLevelDataManager.Count <= 0)
			{
				// Club level data is loaded on demand because CreateClubLevelUpCost and the
				// per-level loop read it.
				ClubLevelDataManager.Instance.Load(-1);
			}
			reportData = LevelUpReportData.CreateClubLevelUpCost(oldUserData.level, newUserData.level);
			if (reportData != null)
			{
				this.Add(reportData);
			}

			bool isTutorialFlag = false;
			if (ClubLevelDataManager.Count <= 0)
			{
				ClubLevelDataManager.Instance.Load(-1);
			}

			// Levels gained are handled in ascending order, each adding reports in a fixed order:
			// award, teacher award, teacher end, abroad, entire training, teacher release, then
			// shoes.
			for (int i = oldUserData.level + 1; i <= newUserData.level; i++)
			{
				ClubLevelData data = ClubLevelDataManager.Get(i);
				
				// An award report is added only for levels that exist in the data and carry at
				// least one award item.
				if(data != null && data.levelup_award_item_list != null && data.levelup_award_item_list.Count > 0)
				{
					reportData = LevelUpReportData.CreateLevelUpAward(i);
					this.Add(reportData);
				}

				// 師弟が解放されているかどうか
				if (!GameStateManager.IsDisableInvite)
				{
					// Teacher reports need invites to be enabled and either a non-null, non-zero
					// teacher_user_id in the previous user data or isTutorialFlag.
					if (GameStateManager.mUserData.mPrevValue.teacher_user_id != null &&
						( GameStateManager.mUserData.mPrevValue.teacher_user_id != 0 )
						||
						isTutorialFlag)
					{
						reportData = LevelUpReportData.CreateLevelUpTeacherAward(i);
						if (reportData != null)
						{
							this.Add(reportData);
						}

						// A teacher end report is added for each gained level above
						// LIMIT_DISCIPLE_LEVEL, so a jump across several such levels adds one per
						// level.
						if (i > GameConstantDataManager.Get("LIMIT_DISCIPLE_LEVEL").intValue)
						{
							reportData = LevelUpReportData.CreateLevelUpTeacherAward();
							this.Add(reportData);
						}
					}
				}
				// 海外練習解放
				if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ABROAD_TRAINING_OPEN"))
				{
					// Reported only after the abroad tutorial flag is set, and only on one of the
					// three configured slot levels.
					if (i == GameConstantDataManager.Get("ABROAD_RELEASE_LEVEL_SLOT_1").intValue ||
						i == GameConstantDataManager.Get("ABROAD_RELEASE_LEVEL_SLOT_2").intValue ||
						i == GameConstantDataManager.Get("ABROAD_RELEASE_LEVEL_SLOT_3").intValue ||
						isTutorialFlag )
					{
						reportData = LevelUpReportData.CreateLevelUpAbroadRelease();
						this.Add(reportData);
					}
				}

				// まるごと練習解放
				if (EntireTraningsDataManager.Count <= 0)
				{
					EntireTraningsDataManager.Instance.Load(-1);
				}
				
				EntireTraningsData[] entireTrainingData = EntireTraningsDataManager.MakeList();
				bool isFindData = false;
				
				foreach (EntireTraningsData entireData in entireTrainingData)
				{
					if (entireData.unlock_club_level == i)
					{
						isFindData = true;
						break;
					}
				}
				
				// One report per level however many entries unlock at it, since the search stops
				// at the first match.
				if (isFindData || isTutorialFlag)
				{
					reportData = LevelUpReportData.CreateLevelUpEntireTrainingRelease();
					this.Add(reportData);
				}

				// 師弟解放
				if (!GameStateManager.IsDisableInvite)
				{
					// Teacher release and shoes release both fire at LIMIT_DISCIPLE_LEVEL plus
					// one; only the teacher release also depends on invites being enabled.
					if (i == GameConstantDataManager.Get("LIMIT_DISCIPLE_LEVEL").intValue + 1 || isTutorialFlag)
					{
						reportData = LevelUpReportData.CreateLevelUpTeacherRelease();
						this.Add(reportData);
					}
				}
				
				// スパイク解放
				if (i == GameConstantDataManager.Get("LIMIT_DISCIPLE_LEVEL").intValue + 1 || isTutorialFlag)
				{
					reportData = LevelUpReportData.CreateLevelUpShoesRelease(i);
					this.Add(reportData);
				}
			}
		}
		
		// Once the level rose this is true, since the summary report is always added in that case.
		return result;
	}
	/// <summary>
	/// クラブレベルアップリストはあるかどうかの確認
	/// </summary>
	/// <returns>クラブのレベルアップがあれば、true。なければfalse</returns>
	public bool IsExistLvUpTeam()
	{
		// True when any non-null report has the ClubLevelUp type, which covers both the summary
		// report and the limit-change report.
		bool ret = false;
		
		for (int i = 0; i < list.Count; ++i)
		{
			LevelUpReportData reportData = list[i];
			
			if (reportData == null) {
				continue;
			}
			
			if (reportData.m_Type == LevelUpReportData.ReportType.ClubLevelUp)
			{
				ret = true;
				break;
			}
		}

		return ret;
	}
}

// レベルアップ報告
public class LevelUpReport : MonoBehaviour
{
	
	/// <summary>
	/// 完了時コールバック
	/// </summary>
	public delegate void Callback();

	/// <summary>
	/// Position of the next report to show; it advances past each report taken, null entries
	/// included.
	/// </summary>
	private int m_index;
	private LevelUpReportList m_list;
	private Callback m_callback;
	public string mTitle = string.Empty;

	/// <summary>
	/// 報告開始スタティック関数
	/// 
	/// </summary>
	/// <param name="list">報告内容リスト</param>
	/// <param name="title">タイトルテキスト</param>
	/// <param name="callback">終了時のコールバック</param>
	public static void StartReport(LevelUpReportList list, string title, Callback callback=null)
	{
		if (list == null)
		{
			return;
		}
		
		// The reporter lives on its own new GameObject so that it can destroy itself when
		// finished.
		GameObject gameObject = new GameObject();
		gameObject.name = "LevelUpReport";
		
		LevelUpReport reporter = gameObject.AddComponent<LevelUpReport>();
		reporter.m_index = 0;
		reporter.m_list = list;
		reporter.m_callback = callback;
		reporter.mTitle = title;
		
		// With no club level-up report the dialogs start at once; the callback ignores the null
		// dialog and the 0 result.
		if (!list.IsExistLvUpTeam ())
		{
			reporter.CallbackDialogLevelup(null, 0);
		}
		else 
		{
			GameStateManager gsm = GameStateManager.GetInstance();
			// Otherwise the ClubLevelUp prefab named by eClubLevelUp plays first, and only its
			// completion callback, which also destroys the prefab instance, starts the dialogs.
			Object obj = Resources.Load(gsm.eClubLevelUp) as GameObject;
			GameObject instObject = Instantiate(obj) as GameObject;
			obj = null;
			ClubLevelUp cLvUp = instObject.GetComponent<ClubLevelUp> ();
			cLvUp.SetCallback (delegate(ClubLevelUp instance) {
				Destroy (instance.gameObject);
				// Unity's overloaded null check treats a destroyed reporter as null, and in that
				// case no dialogs start.
				if( reporter != null ){
					reporter.CallbackDialogLevelup(null,0);
				}
			});
		}
	}

	/// <summary>
	/// ダイアログからのコールバック処理
	/// </summary>
	/// <param name="dialog">ダイアログ</param>
	/// <param name="result">結果</param>
	private void CallbackDialogLevelup(Dialog dialog, int result)
	{
		// Shows at most one dialog per call: the dialog gets this method as its close callback,
		// and the return after the switch waits for that call. Null entries are skipped within the
		// same call.
		while (this.m_index < this.m_list.Count)
		{
			LevelUpReportData data = this.m_list[m_index++];
			
			if (data == null)
			{
				continue;
			}

			string message = data.m_Message;
			switch (data.m_Type)
			{
			default:
				// An unhandled type throws, so the remaining reports are not shown and the
				// callback does not run.
				throw new System.Exception("wrong report type=" + data.m_Type);
			case LevelUpReportData.ReportType.ClubLevelUp:
				List<AwardItem> presentList = new List<AwardItem>();
			                    DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_CLUBLEVELUP_T_TITLE"), message, SecretaryWindow.ButtonType.OK, presentList, this.CallbackDialogLevelup);
				break;
				
			case LevelUpReportData.ReportType.FootballerLevelUp:
				List<LevelUpReportData.ListItemParam> paramList = data.m_ItemParams;
				// Uses the list's title rather than a title from the report.
				DialogManager.mInstance.CallLevelUpDialog(this.mTitle, message, LevelUpDialog.ButtonType.Ok, paramList.ToArray(), this.CallbackDialogLevelup);
				break;
				
			case LevelUpReportData.ReportType.AwardItem:
			case LevelUpReportData.ReportType.TeacherAwardItem:
			                    case LevelUpReportData.ReportType.TeacherEnd:
			                    case LevelUpReportData.ReportType.AbroadRelease:
			                    case LevelUpReportData.ReportType.EntireTrainingRelease:
			                    case LevelUpReportData.ReportType.TeacherRelease:
			                    case LevelUpReportData.ReportType.ShoesRelease:
				// Shows each row's m_AwardItem; rows built by the other constructors would add
				// null entries.
				List<AwardItem> list = new List<AwardItem>();
				if (data.m_ItemParams != null)
				{
					foreach (LevelUpReportData.ListItemParam presentParam in data.m_ItemParams)
					{
						list.Add(presentParam.m_AwardItem);
					}
				}
				DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_CLUBLEVELUP_T_TITLE"), message, SecretaryWindow.ButtonType.OK, list, this.CallbackDialogLevelup);
				break;
			}
			return;
		}
		
		// Reached only after every report has been shown or skipped; the caller's callback runs,
		// then the reporter's GameObject is destroyed.
		if (this.m_callback != null)
		{
			m_callback();
		}
		
		Object.Destroy(this.gameObject);
	}
}
