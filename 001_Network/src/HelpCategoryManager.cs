/*
 * Builds and runs a help screen with a category tree and a text window. On open, it reads every
 * help menu record and nests the records into large, middle and small categories ordered by seq,
 * then creates their toggles. It can also expand a requested entry and scroll to it. Selecting an
 * entry calls UpdateTextView, which clears the text window and refills it with text, image and
 * blank prefabs, or with version text for help_154. Both paths set m_isUpdate so Update rechecks
 * the scrollbar over the following frames, and a selection sets m_isClick so Update plays the
 * decide sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HelpCategoryManager : MonoBehaviour {

	private static string m_vertexFixingTexName;
	private static string m_vertexFixingTexAssetName;

	/// <summary>
	/// Top-level nodes of the tree, re-sorted by seq after each SetupCategorys pass.
	/// </summary>
	public List<HelpCategorys> mLargeCategorys = new List<HelpCategorys>();

	public GameObject eVerticalObj;

	public ScrollRect eScrollRect;
	public ToggleGroup eToggleGroup;

	/// <summary>
	/// Set by Open; later Open calls do nothing, and UpdateTextView then ignores the top id.
	/// </summary>
	public bool m_isOpen;

	/// <summary>
	/// Subtracted in SetScrollPosition when the target is a large or middle accordion.
	/// </summary>
	public int eLargeTabScrollPadding = 25;
	public int eSmallTabScrollPadding = -10;

	public ScrollRect eTextWindowScroll;
	public GameObject eTextWindowObj;

	public Text eTitleText;

	readonly string HELP_ASSET_NAME = "help";
	readonly string HELP_TEXT_PREFAB_NAME = "HelpText";
	readonly string HELP_IMAGE_PREFAB_NAME = "HelpImage";
	readonly string HELP_BLANK_PREFAB_NAME = "Blank";

	/// <summary>
	/// Set on each UpdateTextView call and cleared by the next Update, so several selections in one
	/// frame play one sound.
	/// </summary>
	private bool m_isClick;

	readonly int UPDATE_CNT = 2;
	/// <summary>
	/// Counts down from UPDATE_CNT in Update, so scrollbar visibility is re-evaluated on the two
	/// frames after each content change.
	/// </summary>
	int m_isUpdate;

	/// <summary>
	/// Loaded once in Open from bundle "help1" and used as the background sprite and size for every
	/// image entry.
	/// </summary>
	private Sprite m_vertexFixingTex;
	
	public IEnumerator Start() {
		yield return StartCoroutine(Open(HelpDefine.HelpID.help_10));
	}

	/// <summary>
	/// UpdateTextView(top) runs before m_isOpen is set, so the top page is shown here; after that,
	/// top is ignored.
	/// </summary>
	public IEnumerator Open(HelpDefine.HelpID help_id) {

		if (!m_isOpen) {

			UpdateTextView(HelpDefine.HelpID.top);

			m_isOpen = true;

			HelpMenuData[] data_array = HelpMenuDataManager.AllDataToArray();
			SetupCategorys( data_array.ToList());

			GameObject open_obj = null;
			AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(HELP_ASSET_NAME + "1");
			if (bundle != null) {
				m_vertexFixingTex = bundle.LoadAsset("HelpBaseSize", typeof(Sprite)) as Sprite;
			}

			if (help_id != HelpDefine.HelpID.top) {

				// OpenHelpCategorys switches on the target's toggle and its ancestors;
				// GetOpenObjList then fills list with the target followed by its ancestors.
				var list = new List<GameObject>();
				foreach (var category in mLargeCategorys) {
					open_obj = category.OpenHelpCategorys(help_id);
					if (open_obj != null) {
						category.GetOpenObjList(help_id,ref list);
						break;
					}
				}
				// Waits one frame after the toggles are switched on, before their animations are
				// checked.
				yield return 0;

				if (open_obj != null) {

					var controllers = new List<AnimationControler>();

					foreach (var skip_obj in list) {
						var toggle = skip_obj.GetComponent<HelpToggleButton>();
						if (toggle != null && toggle.eOpenAnimationController != null) {
							controllers.Add(toggle.eOpenAnimationController);
						}
					}

					// Polls once per frame until every collected open animation reports
					// m_IsFinish; with no controllers the loop ends after one frame.
					bool skip_flag = false;
					do {
						skip_flag = true;
						foreach (var skip_contller in controllers) {
							if (!skip_contller.m_IsFinish) {
								skip_flag = false;
							}
						}
						yield return 0;
					} while ( skip_flag == false );
					yield return new WaitForSeconds(0.1f);

					// コルーチン終了後の配置場所へのスクロールが行われていなかった為、
					// さらにwaitを挟んで　スクロールさせるように修正
					yield return StartCoroutine(SetScrollPosition(open_obj));
				}
			}

			// 動的にビューポートの制御を切る
			eVerticalObj.GetComponent<Mask>().enabled = false;

			m_isUpdate = UPDATE_CNT;
			yield return null;
		}
	}

	/// <summary>
	/// Unplaced records are retried recursively, because a child can sort before its parent. Each
	/// pass stops early when all records were placed, or when none were (trush_cnt equals the input
	/// count), so orphans are dropped. Example: 5 records with 2 unplaced retries those 2, and if
	/// both fail again the recursion ends.
	/// </summary>
	void SetupCategorys(List<HelpMenuData> list) {

		// Sorts ascending by seq.
		list.Sort(delegate(HelpMenuData a, HelpMenuData b) {
			return a.seq - b.seq;
		});

		int tmp_cnt = list.Count;

		var trush = new List<HelpMenuData>();

		foreach (var data in list) {
			if (!AddCategory(data)) {
				trush.Add(data);
			}
		}
		
		foreach (var category in mLargeCategorys) {
			category.SetupToggleView(eVerticalObj);
			category.SetupHelpToggleButton(eVerticalObj.transform, eToggleGroup, UpdateTextView);
		}		
		
		int trush_cnt = trush.Count;

		mLargeCategorys = mLargeCategorys.OrderBy(data => data.mCategory.seq).ToList();

		if (trush_cnt > 0 && trush_cnt != tmp_cnt) {
			SetupCategorys(trush);
		}
	}

	/// <summary>
	/// A large record is always added. A middle record needs an existing large parent, and a small
	/// record attaches under a large node or one of its middle children. Returns false for any
	/// other case, including unknown scale types, so the caller can retry.
	/// </summary>
	bool AddCategory(HelpMenuData data) {

		if (data.help_scale_type == HelpDefine.LARGE_CATEGORY) {
			mLargeCategorys.Add(new HelpCategorys(data));
			return true;
		}

		if (data.help_scale_type == HelpDefine.MIDDLE_CATEGORY) {
			HelpCategorys category = mLargeCategorys.FirstOrDefault(category_ => category_.mCategory.id == data.parent_help_menu_id);
			if (category != null) {
				category.mChildren.Add(new HelpCategorys(data));
				return true;
			}
		}

		if (data.help_scale_type == HelpDefine.SMALL_CATEGORY) {
			foreach( var category in mLargeCategorys ){
				if(category.mCategory.id == data.parent_help_menu_id){
					category.mChildren.Add(new HelpCategorys(data));
					return true;
				}

				if(category.mChildren.Count > 0){
					foreach(var child in category.mChildren){
						if(child.mCategory.id == data.parent_help_menu_id){
							child.mChildren.Add(new HelpCategorys(data));
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}


	/// <summary>
	/// Moves the vertical content by the y translation of the target's worldToLocalMatrix (m13),
	/// minus half the toggle height and the padding. Example: a large toggle of height 138 with
	/// padding 25 is offset by 94. Other toggle types use padding 0.
	/// </summary>
	public IEnumerator SetScrollPosition(GameObject target_obj) {
		// スクロール位置設定
		var rect = eVerticalObj.GetComponent<RectTransform>();

		var the_rect = target_obj.GetComponent<RectTransform>();
		var toggle = the_rect.GetComponent<HelpToggleButton>();

		float own_size = toggle.eToggle.gameObject.GetComponent<RectTransform>().sizeDelta.y;

		int padding = 0;
		if ((toggle is HelpLargeVerticalController) || (toggle is HelpMidVerticalController)) {
			padding = eLargeTabScrollPadding;
		}
		else {
			//高校生英語構文がうまく飛ばないバグへの対応
			eSmallTabScrollPadding = -10;
		}

		rect.localPosition = new Vector3(rect.localPosition.x, rect.anchoredPosition.y + the_rect.worldToLocalMatrix.m13 - (own_size / 2 + padding), 0);

		yield return null;
	}

	/// <summary>
	/// Returns early for top once the screen is open. If the id has text records, it clears the
	/// window, resets the scroll, sets the title (except for top) and adds one prefab per record.
	/// help_154 without records shows version text. Any other id without records leaves the window
	/// as it is, but still restarts the scrollbar check.
	/// </summary>
	public void UpdateTextView(HelpDefine.HelpID id) {

		m_isClick = true;

		if (id == HelpDefine.HelpID.top && m_isOpen) {
			return;
		}

		HelpTextData[] list = HelpTextDataManager.GetHelpTextDataList((int)id);
		if (list.Length > 0) {
			// リセット処理
			var texts = eTextWindowObj.transform.GetComponentsInChildren<Transform>().Where(child => child.gameObject != eTextWindowObj).ToArray();
			foreach (var text in texts) {
				Destroy(text.gameObject);
			}

			// Viewに戻す
			var rect = eTextWindowObj.GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0);
			if (eTextWindowScroll != null) {
				eTextWindowScroll.velocity = new Vector2(0, 0);
			}

			if (id != HelpDefine.HelpID.top) {
				eTitleText.text = string.Format(TextDataManager.Change("MSG_HELPCONTENTS_T_LITTLE_TITLE"), HelpMenuDataManager.GetData((int)id).text);
			}

			foreach (var data in list) {

				GameObject obj = null;

				if (data.type == HelpTextData.TYPE.TEXT) {
					obj = Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + HELP_TEXT_PREFAB_NAME)) as GameObject;
					Text text = obj.GetComponent<Text>();
					// Literal backslash-n sequences in the data become real line breaks before
					// formatting and hyphenation.
					string tmp = String.Format(TextDataManager.Change("MSG_HELPCONTENTS_T_HELPABOUT"),data.text.Replace("\\n", "\n"));
					text.text = TextDataManager.HyphenationString(tmp, obj, false, true);
				}
				else if (data.type == HelpTextData.TYPE.IMAGE) {
					obj = Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + HELP_IMAGE_PREFAB_NAME)) as GameObject;
					if (AssetBundleLoader.mInstance) {

						// The sprite is set only when bundle "help" plus assetbundle_no exists
						// locally and loads; otherwise the image prefab is still added, without a
						// sprite.
						if (AssetBundleLoader.mInstance.IsExistFile(HELP_ASSET_NAME + data.assetbundle_no.ToString())) {
							AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(HELP_ASSET_NAME + data.assetbundle_no.ToString());
							if (ab != null) {

								var rect_tra = obj.transform.GetChild(0).gameObject.GetComponent<RectTransform>();

								if (m_vertexFixingTex != null) {
									obj.GetComponent<Image>().sprite = m_vertexFixingTex;
									rect_tra.sizeDelta = new Vector2(m_vertexFixingTex.textureRect.size.x, m_vertexFixingTex.textureRect.size.y);
								}

								rect_tra.gameObject.GetComponent<Image>().sprite = ab.LoadAsset(data.image, typeof(Sprite)) as Sprite;
							}
						}
					}
				}
				else if (data.type == HelpTextData.TYPE.SPACE) {
					// 空行
					for (int i = 0; i < data.space; i++) {
						// Adds data.space blank prefabs, each parented at once; obj ends as the
						// last blank, and a space of 0 leaves it null.
						obj = Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + HELP_BLANK_PREFAB_NAME)) as GameObject;
						if (obj != null) {
							obj.transform.SetParent(eTextWindowObj.transform, false);
						}
					}
				}

				if (obj != null) {
					obj.transform.SetParent(eTextWindowObj.transform, false);
				}
			}
		}
		else if (id == HelpDefine.HelpID.help_154) {

			//バージョン情報
			eTitleText.text = string.Format(TextDataManager.Change("MSG_HELPCONTENTS_T_LITTLE_TITLE"), HelpMenuDataManager.GetData((int)id).text);

			// リセット処理
			var texts = eTextWindowObj.transform.GetComponentsInChildren<Transform>().Where(child => child.gameObject != eTextWindowObj).ToArray();
			foreach (var text in texts) {
				Destroy(text.gameObject);
			}

			GameObject obj = Instantiate(Resources.Load(HelpDefine.PREFAB_PATH + HELP_TEXT_PREFAB_NAME)) as GameObject;
			Text t = obj.GetComponent<Text>();
			string tmp = String.Format(TextDataManager.Change("MSG_HELPCONTENTS_T_HELPABOUT"),getVersionText());
			t.text = TextDataManager.HyphenationString(tmp, obj, false, true);
			obj.transform.SetParent(eTextWindowObj.transform, false);
		}

		m_isUpdate = UPDATE_CNT;
	}

	/// <summary>
	/// Formats four values into MSG_HELPCONTENTS_T_VERSION in order: app version name, current view
	/// level id, the purchase target as an int, and the publisher from client edition group 2, or
	/// "1" when that group is missing.
	/// </summary>
	string getVersionText() {
		string versionTxt = string.Empty;
		string projectLvTxt = string.Empty;
		string GameName = string.Empty;
		string PublisherID = string.Empty;

		versionTxt = AppVersion.GetAppVersionName();
		projectLvTxt = MasterProfileDataManager.mInstance.mCurrentViewLevelID.ToString();
		GameName = ((int)InAppPurchaseManager.mTarget).ToString();

		ClientEditionGroupsData clientEditionGroupsData = ClientEditionGroupsDataManager.GetFromClientEdition(2);
		if (clientEditionGroupsData != null)
		{
			PublisherID = clientEditionGroupsData.publisher.ToString();
		}
		else
		{
			PublisherID = "1";
		}

		return string.Format(TextDataManager.Change("MSG_HELPCONTENTS_T_VERSION"), versionTxt, projectLvTxt, GameName, PublisherID);
	}

	void Update() {

		if (m_isClick) {
			m_isClick = false;
			Sound.PlayDecideSE();
		}

		if (m_isUpdate > 0) {
			m_isUpdate--;

			if (eTextWindowScroll != null) {
				var viewport_rect = eTextWindowScroll.GetComponent<RectTransform>();
				var content_rect = eTextWindowScroll.content.GetComponent<RectTransform>();
				// Hides the scrollbar when the viewport is taller than the content, and shows it
				// otherwise.
				if (viewport_rect.sizeDelta.y > content_rect.sizeDelta.y) {
					if (eTextWindowScroll.verticalScrollbar != null) {
						eTextWindowScroll.verticalScrollbar.gameObject.SetActive(false);
					}
				}
				else {
					if (eTextWindowScroll.verticalScrollbar != null) {
						eTextWindowScroll.verticalScrollbar.gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
