/*
 * Shows the bonus awards after a league result or an area result, then hands control back to
 * LeagueResultScene. A start method sets a waiting state and splits the award lists from
 * CareerDataManager into ordinary awards and feature awards. It then chains secretary dialogs
 * through their callbacks: bonus items, then entry awards parsed from the league's JSON, then one
 * dialog per feature award, and last a star-rating message. Update counts down the wait using
 * unscaled time, plays the frame-in animations and shows the button once every frame has finished.
 * Init should run first so player and item data are loaded and leftover animation objects are
 * destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;

/// <summary>
/// c[X[Av[Aiꃖʕt@C
/// </summary>
public class LeagueDropItem : MonoBehaviour
{
	// JnEFCg
	private static float START_WAIT_TIME;

	// Av[AeLXg̎
	private static readonly string[] RESULT_LEAGUE_MESSAGE = new string[] {
		"MSG_RESULT_S_LEAGUEAWARD_PRIZE",
		"MSG_RESULT_S_LEAGUEAWARD1STAR",
		"MSG_RESULT_S_LEAGUEAWARD2STAR",
		"MSG_RESULT_S_LEAGUEAWARD3STAR"
	};
	/// <summary>
	/// Indexed by the highest area evaluation_type; index 0 and index 1 hold the same one-star key,
	/// so an area result rated 0 or 1 gets the same message.
	/// </summary>
	private static readonly string[] RESULT_AREA_MESSAGE = new string[] {
		"MSG_RESULT_S_AREAAWARD1STAR",
		"MSG_RESULT_S_AREAAWARD1STAR",
		"MSG_RESULT_S_AREAAWARD2STAR",
		"MSG_RESULT_S_AREAAWARD3STAR"
	};

	/// <summary>
	/// ԑJ
	/// </summary>
	private enum State
	{
		/// <summary>
		/// League states come before AREA_WAIT and area states after it. onButtonClickFeature
		/// compares the numeric values, so new states must keep to that order.
		/// </summary>
		NONE = 0,
		WAIT,					// 
		ITEM_IN,				// CodẏC
		SECRETARY,				// V[ẏ
		BUTTON_WAIT,			// {^^͑҂
 		AREA_WAIT,				// 
 		AREA_ITEM_IN,			// iA}̏CodẏC
 		AREA_SECRETARY,			// iA}̃V[ẏ
 		AREA_BUTTON_WAIT,		// iA}̃{^^͑҂
	}
	private State m_state;		// ԑJ
	/// <summary>
	/// Seconds left before the frames animate in; counted down with unscaled time, so a paused
	/// timeScale does not stall it.
	/// </summary>
	private float m_waitTime;	// ҋ

	public LeagueResultScene eLeagueResultScene;	// lg
	public Text			eTitleText;		// 쐬
	public GameObject	eItemFrame;		// I~t@C p̃{bNX

	/// <summary>
	/// Non-feature awards from the current result. Both setData and setDataArea clear and refill
	/// this list.
	/// </summary>
	private List<AwardItem> m_awards = new List<AwardItem>();	// {[i
	/// <summary>
	/// Participation awards read from the league's entry_award_items JSON and added to by setData.
	/// </summary>
	private List<AwardItem> m_entryAwards = new List<AwardItem>();	// Q
	/// <summary>
	/// Awards whose target_type is Feature. onButtonClickFeature shows them one per dialog and
	/// removes each one after its dialog.
	/// </summary>
	private List<AwardItem> m_featureAwards = new List<AwardItem>();// @\J

	private List<AnimeData> m_leagueAnimeDataList = new List<AnimeData>();		// 
	private List<AnimeData> m_areaAnimeDataList = new List<AnimeData>();		// iA}

	public GameObject eButton;			// {^

	public SecretaryWindow eSecretaryWindow;	// V[

	public void Init()
	{
		setInitData();
		m_state = State.NONE;
		if(eButton != null) {
			eButton.SetActive(false);
		}
	}

	/// <summary>
	/// AjV
	/// </summary>
	public void StartAnimationLeague()
	{
		// The state is set before setData starts the dialog chain, because onButtonClickFeature
		// and OnButtonClick read m_state to choose the title and the scene callback.
		m_state = State.WAIT;
		m_waitTime = 1.0f;

		if(eButton != null)
		{
			eButton.SetActive(false);
		}

		setData();
	}

	/// <summary>
	/// iA}AjV
	/// </summary>
	public void StartAnimationArea()
	{
		m_state = State.AREA_WAIT;
		m_waitTime = 1.0f;

		if(eButton != null) { 
			eButton.SetActive(false);
		}

		// Unlike setData, this always opens the bonus dialog, even when m_awards is empty, and
		// there is no entry-award step.
		setDataArea();

	}

	/// <summary>
	/// 
	/// </summary>
	private void setData()
	{
		if(eSecretaryWindow == null) {
			// Pꍇ͂ȂȂƎv
		}
		else
		{
			m_awards.Clear();
			m_featureAwards.Clear();
			// Each award's bonus items are copied into new AwardItem objects and sorted by
			// target_type; an award with no item list adds nothing.
			foreach(ResultCareerAward award in CareerDataManager.Instance.mResultLeagueAwards)
			{
				if(award.result_bonus_item == null)
				{
					continue;
				}
				foreach (AwardItem item in award.result_bonus_item)
				{
					if(item.target_type == (int)ResultCareerAward.AwardType.Feature)
					{
						AwardItem awardItem = new AwardItem(item);
						m_featureAwards.Add(awardItem);
					} else {
						AwardItem awardItem = new AwardItem(item);
						m_awards.Add(awardItem);
					}
				}
			}

			// Entry awards are looked up only for a positive league id, by matching it against
			// every CareerLeaguesData in the full list.
			if(CareerDataManager.Instance.GetLeagueId() > 0)
			{
				int id = CareerDataManager.Instance.GetLeagueId();
				
				CareerLeaguesData[] list = CareerLeaguesDataManager.MakeListAll();
				foreach(CareerLeaguesData data in list)
				{
					if(data.id != id)
					{
						continue;
					}
					if(data.entry_award_items == null)
					{
						continue;
					}
					// entry_award_items is a JSON array of objects. A null element or a failed
					// parse ends the loop, so the items after it are not read.
					IList m_items = (IList)Json.Deserialize(data.entry_award_items);
					if(m_items != null)
					{
						foreach (IDictionary awardItemDictionary in m_items)
						{
							if (awardItemDictionary == null)
								break;

							AwardItem entryReward;
							if (JsonHelper.FromJson(awardItemDictionary, out entryReward) == false)
								break;
							if(entryReward != null) {
								m_entryAwards.Add(entryReward);
							}
						}
					}
				}
			}


			eSecretaryWindow.gameObject.SetActive(false);
			// With no ordinary awards the bonus dialog is skipped and the chain starts directly at
			// the entry-award step.
			if(m_awards.Count > 0)
			{
				DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_LEAGUEBONUS"), GameStateManager.GetAssistantMessage("MSG_RESULT_S_LEAGUEAWARD"), SecretaryWindow.ButtonType.OK, m_awards,
					(Dialog dialog, int result) =>
					{
						if(m_entryAwards.Count > 0) {
							entryAwardDialog();
						} else {
						if(m_featureAwards.Count <= 0) {
							// l̃{^
							onButtonClickLeagueSecretary();
						} else {
							// @\J
							onButtonClickFeature();
						}
						}
					}
				);
			} else {
				entryAwardDialog();
			}
		}
		if(eTitleText != null) {
			eTitleText.text = TextDataManager.Change("MSG_RESULT_T_LEAGUEBONUS");
		}

		if(eItemFrame != null) { 
			eItemFrame.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the entry awards if there are any. In both branches it then moves on to the feature
	/// dialogs, or to the closing league message when there are no feature awards.
	/// </summary>
	private void entryAwardDialog() {
		if(m_entryAwards.Count > 0) {
			DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_LEAGUE_T_AWARDPARTICIPATION"), GameStateManager.GetAssistantMessage("MSG_RESULT_S_PRIZE_FOR_PARTICIPATION"), SecretaryWindow.ButtonType.OK, m_entryAwards,
				(Dialog dialog, int result) =>
				{
					if(m_featureAwards.Count <= 0) {
						// l̃{^
						onButtonClickLeagueSecretary();
					} else {
						// @\J
						onButtonClickFeature();
					}
				}
			);
		} else {
			if(m_featureAwards.Count <= 0) {
				// l̃{^
				onButtonClickLeagueSecretary();
			} else {
				// @\J
				onButtonClickFeature();
			}
		}
	}

	/// <summary>
	/// 
	/// </summary>
	private void setDataArea()
	{
		if(eSecretaryWindow == null) {
			// Pꍇ͂ȂȂƎv
		}
		else
		{
			m_awards.Clear();
			m_featureAwards.Clear();
			foreach(ResultCareerAward award in CareerDataManager.Instance.mResultAreaAwards)
			{
				if(award.result_bonus_item == null)
				{
					continue;
				}
				foreach (AwardItem item in award.result_bonus_item)
				{
					if(item.target_type == (int)ResultCareerAward.AwardType.Feature)
					{
						AwardItem awardItem = new AwardItem(item);
						m_featureAwards.Add(awardItem);
					} else {
						AwardItem awardItem = new AwardItem(item);
						m_awards.Add(awardItem);
					}
				}
			}

			eSecretaryWindow.gameObject.SetActive(false);
			DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage("MSG_RESULT_S_AREAAWARD"), SecretaryWindow.ButtonType.OK, m_awards,
				(Dialog dialog, int result) =>
				{
					if(m_featureAwards.Count <= 0) {
						// l̃{^
						onButtonClickAreaSecretary();
					} else {
						// @\J
						onButtonClickFeature();
					}
				}
			);
		}
		if(eTitleText != null) {
			eTitleText.text = TextDataManager.Change("MSG_RESULT_T_AREABONUS");
		}
		
		if(eItemFrame != null) { 
			eItemFrame.SetActive(false);
		}
	}

	/// <summary>
	/// f[^bZbg
	/// </summary>
	private void setInitData()
	{
		if(PcFootballerDataManager.Count <= 0)
		{
			PcFootballerDataManager.Instance.Load();
		}
		if(DataBase.ManagerBase<ItemDataManager, ItemData>.Count <= 0)
		{
			DataBase.ManagerBase<ItemDataManager, ItemData>.Instance.Load();
		}
		
		// The count is captured before the loop and index 0 is removed each time, so the loop
		// empties the list even as its size shrinks.
		int Num = m_leagueAnimeDataList.Count;
		for( int i=0; i<Num; i++)
		{
			AnimeData aData = m_leagueAnimeDataList[ 0 ];
			// Detaching first takes the object out of the hierarchy at once, since Destroy only
			// takes effect at the end of the frame.
			aData.mObj.transform.SetParent (null);
			Destroy(aData.mObj);
			m_leagueAnimeDataList.Remove(aData);
		}
		
		Num = m_areaAnimeDataList.Count;
		for( int i=0; i<Num; i++)
		{
			AnimeData aData = m_areaAnimeDataList[ 0 ];
			aData.mObj.transform.SetParent (null);
			Destroy(aData.mObj);
			m_areaAnimeDataList.Remove(aData);
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	public struct AnimeData
	{
		/// <summary>
		/// Update writes aData.mAnimCtrl.m_IsFinish on the foreach copy, which C# allows only
		/// because mAnimCtrl is a reference type, so the change reaches the shared controller.
		/// </summary>
		public GameObject		mObj;
		public LeagueItemFrame	mLeagueItemFrame;
		public Animator			mAnim;
		public AnimationControler mAnimCtrl;
	}

	// Update is called once per frame
	void Update()
	{
		switch (m_state)
		{
		case State.NONE:
			break;
		case State.WAIT:
			// Example: at 60 frames per second, the 1.0 second set by StartAnimationLeague runs
			// out after about 60 frames, and the next frame moves to ITEM_IN.
			m_waitTime -= Time.unscaledDeltaTime;
			if (m_waitTime <= 0.0f)
			{
				m_state = State.ITEM_IN;
				
				foreach (AnimeData aData in m_leagueAnimeDataList)
				{
					aData.mObj.SetActive(true);
					aData.mAnim.enabled = true;
					aData.mAnim.Play("ItemFrameIn");
					Sound.Play(Sound.SE.ID_003);
					// The finish flag is reset here and ITEM_IN waits for it to become true again.
					aData.mAnimCtrl.m_IsFinish = false;
					
				}
			}
			break;
		case State.ITEM_IN:
			{
				// With an empty list isFinish stays true, so the button appears on the first
				// ITEM_IN frame.
				bool isFinish = true;

				foreach (AnimeData aData in m_leagueAnimeDataList)
				{
					if (aData.mAnimCtrl.m_IsFinish == false)
					{
						isFinish = false;
						break;
					}
				}	
				if (isFinish)
				{
					m_state = State.BUTTON_WAIT;
					if(eButton != null)
					{
						eButton.SetActive(true);
					}
				}
			}
			break;
		case State.SECRETARY:
			break;
		case State.BUTTON_WAIT:
			break;
				
		case State.AREA_WAIT:
			m_waitTime -= Time.unscaledDeltaTime;
			if (m_waitTime <= 0.0f)
			{
				m_state = State.AREA_ITEM_IN;
				
				foreach (AnimeData aData in m_areaAnimeDataList)
				{
					aData.mObj.SetActive(true);
					aData.mAnim.enabled = true;
					aData.mAnim.Play("ItemFrameIn");
					Sound.Play(Sound.SE.ID_003);
					aData.mAnimCtrl.m_IsFinish = false;
					
				}
			}
			break;
		case State.AREA_ITEM_IN:
			{
				bool isFinish = true;
				
				foreach (AnimeData aData in m_areaAnimeDataList)
				{
					if (aData.mAnimCtrl.m_IsFinish == false)
					{
						isFinish = false;
						break;
					}
				}	
				if (isFinish)
				{
					m_state = State.AREA_BUTTON_WAIT;
					eButton.SetActive (true);
				}
			}
			break;
		case State.AREA_SECRETARY:
			break;
		case State.AREA_BUTTON_WAIT:
			break;
		}
	}

	// CodẏĂ܂莟hI
	private void onButtonClickFeature()
	{
		string message = GameStateManager.GetAssistantMessage("MSG_AREA_S_OPENFUNCTION");
		// target_value of the first feature award is used as a formation id, and that formation's
		// name fills the message placeholder.
		FormationData data = DataBase.ManagerBase<FormationDataManager, FormationData>.Get(m_featureAwards[0].target_value);
		message = StringUtility.Format(message, new object[] { data.name });
		
		List<AwardItem> awards = new List<AwardItem>();
		awards.Add(m_featureAwards[0]);
		
		string title = string.Empty;
		// m_state still holds the state of the flow that was started, so the title follows whether
		// the league or the area path is running.
		if((int)m_state < (int)State.AREA_WAIT) {
			title = TextDataManager.Change("MSG_RESULT_T_LEAGUEBONUS");
		} else {
			title = TextDataManager.Change("MSG_RESULT_T_AREABONUS");
		}
		
		DialogManager.mInstance.CallSecretaryWindowDialog(title, message, SecretaryWindow.ButtonType.OK, awards,
			(Dialog dialog, int result) =>
			{
				// Ƀt@C݂΂
				m_featureAwards.Remove(m_featureAwards[0]);
				if(m_featureAwards.Count > 0)
				{
					onButtonClickFeature();
				} else {
					// Every state declared before AREA_WAIT counts as the league flow here; the
					// area states fall through to the area closing message.
					if((int)m_state < (int)State.AREA_WAIT) {
						// l̃{^
						onButtonClickLeagueSecretary();
					} else {
						// iA}̃{^
						onButtonClickAreaSecretary();
					}
				}
			}
		);
	}

	//`[gGCuڏoꂽ^COł2096łV[CxggpBvo
	private void onButtonClickTutorial2096()
	{
		DialogManager.mInstance.CallSecretaryWindowDialog(
			TextDataManager.Change("MSG_RESULT_T_LEAGUEBONUS"), 
			GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY00430"), 
			SecretaryWindow.ButtonType.TOUCH, null,
			(Dialog dialog, int result) => 
		{
			OnButtonClick();
		});
	}

	/// <summary>
	/// l̃{^
	/// </summary>
	private void onButtonClickLeagueSecretary()
	{
		// hoshi becomes the highest evaluation_type, or 0 for an empty list. Example: ratings 1
		// and 3 give index 3, the three-star message. Values must be between 0 and 3 to index the
		// four-entry table.
		int hoshi = 0;
		foreach(ResultCareerAward award in CareerDataManager.Instance.mResultLeagueAwards)
		{
			if(hoshi < award.evaluation_type)
			{
				hoshi = award.evaluation_type;
			}
		}
		string message = GameStateManager.GetAssistantMessage(RESULT_LEAGUE_MESSAGE[hoshi]);
			DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_LEAGUEBONUS"), message, SecretaryWindow.ButtonType.TOUCH, null,
				(Dialog dialog, int result) =>
			{
				// While the tutorial flag is unset, one more tutorial dialog is shown before
				// OnButtonClick.
				if(SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD") == false) {
					onButtonClickTutorial2096();
				}else{
					OnButtonClick();
				}
			});
	}

	/// <summary>
	/// iA}̃{^
	/// </summary>
	private void onButtonClickAreaSecretary()
	{
		int hoshi = 0;
		foreach(ResultCareerAward award in CareerDataManager.Instance.mResultAreaAwards)
		{
			if(hoshi < award.evaluation_type)
			{
				hoshi = award.evaluation_type;
			}
		}
		string message = GameStateManager.GetAssistantMessage(RESULT_AREA_MESSAGE[hoshi]);
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), message, SecretaryWindow.ButtonType.TOUCH, null,
			(Dialog dialog, int result) =>
			{
				OnButtonClick();
			});
	}

	/// <summary>
	/// {^Nbẏ
	/// </summary>
	public void OnButtonClick()
	{
		// Acts only in BUTTON_WAIT or AREA_BUTTON_WAIT. If the dialogs finish while the frames are
		// still waiting or animating, the click does nothing.
		if(eLeagueResultScene != null) {
			if(m_state == State.BUTTON_WAIT) { 
				// The secretary window callback is cleared before control passes to the scene.
				eSecretaryWindow.SetCallback(null);
				eLeagueResultScene.OnButtonClickLeagueDropItem();
			} else if(m_state == State.AREA_BUTTON_WAIT) {
				eSecretaryWindow.SetCallback(null);
				eLeagueResultScene.OnButtonClickAreaDropItem();
			}
		}

	}
}
