/*
 * Shows one of five login-bonus screens at a time and pairs it with a secretary message that lists
 * the rewards. InitBonus records the mode, hides and resets every sub-screen through
 * all_screen_off, then runs the matching init_ routine. That routine activates its panel, builds
 * the secretary text from the static LoginBonusScene.mLoginBonusAll data, and registers the
 * secretary for back-button handling; the title texture is then chosen by the mode's position in
 * TITLE_TEXTURE_NAME. The secretary's click callback, also handed to BackButtonManager each frame,
 * sets m_secretary_clicked, which callers poll with IsClickAreaSecretary and reset with
 * ClearClickAreaSecretary.
 */
namespace Login
{
	using System.Collections.Generic;
	using System.Text;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ログインボーナスウィンドウ
	/// </summary>
	public class LoginBonusWindow : MonoBehaviour
	{
		// ◆ [Type]

		/// <summary>
		/// ボーナス
		/// </summary>
		public enum BONUS
		{
			/// <summary>カムバック</summary>
			COMEBACK = 0,
			/// <summary>デイリー</summary>
			NORMAL = 1,
			/// <summary>特別・初回</summary>
			SPECIAL = 2,
			/// <summary>特別・次回</summary>
			SPECIAL_NEXT = 3,
			/// <summary>連続ログイン</summary>
			CONTINUES = 4,
			/// <summary>ボーナスの数</summary>
			NUM = 5,
		}


		// ◆ [Constant]

		/// <summary>ログインボーナスのタイトルテクスチャ名（画面毎）</summary>
		private readonly string[] TITLE_TEXTURE_NAME =
			new string[]{
				"LoginTitle02",
				"LoginTitle00",
				"LoginTitle01",
				"LoginTitle01",
				"LoginTitle03",
			};


		// ◆ [Member]

		/// <summary>ログインボーナスシーン（基底クラス）</summary>
		public LoginBonusScene eLoginBonusScene;

		/// <summary>ボーナスウィンドウ・カムバック</summary>
		public ComebackBonus eComebackBonus;

		/// <summary>ボーナスウィンドウ・デイリー</summary>
		public NormalBonus eNormalBonus;

		/// <summary>ボーナスウィンドウ・特別（初回）</summary>
		public SpecialBonus eSpecialBonus;

		/// <summary>ボーナスウィンドウ・特別（次回）</summary>
		public SpecialNextBonus eSpecialNextBonus;

		/// <summary>ボーナスウィンドウ・連続ログイン</summary>
		public ContinuesBonus eContinuesBonus;

		/// <summary>特別：Days表示するテキスト</summary>
		public Text eTextSpecialDays;

		/// <summary>特別：Period表示するテキスト</summary>
		public Text eTextSpecial;

		/// <summary>秘書ウィンドウ</summary>
		public SecretaryWindow eSecretaryWindow;

		/// <summary>タイトルの画像</summary>
		public RawImage eImageTitle;

		/// <summary>1ページあたりの行数</summary>
		[Range(1, 6)]
		public int ePageLineCount = 4;

		/// <summary>秘書ウィンドウのクリックエリアを押した</summary>
		private bool m_secretary_clicked = false;

		/// <summary>現在表示してるログインボーナスの種類</summary>
		private BONUS m_bonus_mode = BONUS.NORMAL;


		//-------------------------------------------------------------------------
		// [Unity Event Function]
		//-------------------------------------------------------------------------

		void OnApplicationQuit()
		{
			// Destroys only this component, not its GameObject, when the application quits.
			Destroy(this);
		}

		/// <summary>
		/// Every enable registers the window for back-button handling and starts with all panels
		/// and the secretary hidden, so nothing appears until InitBonus runs; Exit is the matching
		/// removal of the window from that list.
		/// </summary>
		void OnEnable()
		{
			// BackButtonの管理リストに追加
			BackButtonManager.Instance.AddList(gameObject);

			all_screen_off();
		}


		//-------------------------------------------------------------------------
		// [Local Public Function]
		//-------------------------------------------------------------------------

		public void Exit()
		{
			// BackButtonの管理リストから削除
			BackButtonManager.Instance.DeleteList(gameObject);
		}

		/// <summary>
		/// Each frame passes this window and OnButtonClickAreaSecretary to BackButtonManager as the
		/// back-button handler, so a back press can end the secretary step the same way a click
		/// does.
		/// </summary>
		void Update()
		{
			// バックボタンで秘書ウィンドウを閉じる
			BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickAreaSecretary);
		}


		//-------------------------------------------------------------------------
		// [Local Public Function]
		//-------------------------------------------------------------------------

		/// <summary>
		/// ボーナスの初期化
		/// </summary>
		public void InitBonus(BONUS bonus_mode, int index, bool immediate = false)
		{
			// ボーナスの種類によって初期化を分ける
			m_bonus_mode = bonus_mode;

			// Hiding everything first means a mode change never leaves the previous panel or the
			// secretary visible before the new one is set up.
			all_screen_off();

			// Only SPECIAL, SPECIAL_NEXT and CONTINUES use index; COMEBACK and NORMAL ignore it,
			// and NUM matches no case, so every panel stays hidden.
			switch (m_bonus_mode)
			{
				case BONUS.COMEBACK:
				{
					init_comeback(immediate);
				}break;

				case BONUS.NORMAL:
				{
					init_normal(immediate);
				}break;

				case BONUS.SPECIAL:
				{
					init_special(index, immediate);
				}break;

				case BONUS.SPECIAL_NEXT:
				{
					init_special_next(index, immediate);
				}break;

				case BONUS.CONTINUES:
				{
					init_continues(index, immediate);
				}break;
			}

			// タイトルのセット
			if (m_bonus_mode < (BONUS)TITLE_TEXTURE_NAME.Length)
			{
				// The enum value is the array index: COMEBACK uses LoginTitle02, NORMAL
				// LoginTitle00, both SPECIAL modes LoginTitle01 and CONTINUES LoginTitle03, while
				// NUM equals the array length 5, fails the guard and leaves the title untouched.
				set_title_texture(TITLE_TEXTURE_NAME[ (int)m_bonus_mode ]);
			}
		}


		/// <summary>
		/// ボーナスのクリア
		/// </summary>
		public void Clear()
		{
			// Unlike all_screen_off this keeps each panel's active state, and it also blanks both
			// special texts and the title texture; every reference is optional and skipped when
			// unassigned.
			if (eComebackBonus != null)
			{
				eComebackBonus.Clear();
			}

			if (eNormalBonus != null)
			{
				eNormalBonus.Clear();
			}

			if (eSpecialBonus != null)
			{
				eSpecialBonus.Clear();
			}

			if (eSpecialNextBonus != null)
			{
				eSpecialNextBonus.Clear();
			}

			if (eContinuesBonus != null)
			{
				eContinuesBonus.Clear();
			}

			if (eTextSpecialDays != null)
			{
				eTextSpecialDays.text = string.Empty;
			}

			if (eTextSpecial != null)
			{
				eTextSpecial.text = string.Empty;
			}

			if (eImageTitle != null)
			{
				eImageTitle.texture = null;
			}
		}


		//-------------------------------------------------------------------------
		// [Local Private Function]
		//-------------------------------------------------------------------------

		/// <summary>
		/// ログインボーナスを全て消す
		/// </summary>
		private void all_screen_off()
		{
			// The special-days text is not touched here; each init_ routine shows or hides it
			// itself.
			if (eSecretaryWindow != null)
			{
				eSecretaryWindow.gameObject.SetActive(false);
			}

			if (eComebackBonus != null)
			{
				eComebackBonus.gameObject.SetActive(false);
				eComebackBonus.Clear();
			}

			if (eNormalBonus != null)
			{
				eNormalBonus.gameObject.SetActive(false);
				eNormalBonus.Clear();
			}

			if (eSpecialBonus != null)
			{
				eSpecialBonus.gameObject.SetActive(false);
				eSpecialBonus.Clear();
			}

			if (eSpecialNextBonus != null)
			{
				eSpecialNextBonus.gameObject.SetActive(false);
			}

			if (eContinuesBonus != null)
			{
				eContinuesBonus.gameObject.SetActive(false);
				eContinuesBonus.Clear();
			}
		}


		//-------------------------------------------------------------------------
		// [Local Private Function]
		//-------------------------------------------------------------------------

		/// <summary>
		/// カムバックボーナスの初期化
		/// </summary>
		private void init_comeback(bool immediate = false)
		{
			// カムバックボーナスの初期化
			if (eComebackBonus != null)
			{
				eComebackBonus.gameObject.SetActive(true);
				eComebackBonus.Init(immediate);
			}


			// 秘書ウィンドウ
			if (eSecretaryWindow != null)
			{
				eSecretaryWindow.gameObject.SetActive(true);

				// 秘書メッセージの作成
				StringBuilder sb = new StringBuilder();
				// Every init_ routine builds the secretary text the same way: the mode's headline
				// message, a page-break code, then the reward lines paged by ePageLineCount, so
				// the rewards always start on a fresh page.
				sb.Append( StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_LOGBO_S_COMEBACK_GETITEMS")) );
				sb.Append( SecretaryManager.CODE_NEW_PAGE );

				// アイテム名
				setStringBuilderLoginItems(LoginBonusScene.mLoginBonusAll.mComeback.login_comeback_items, ePageLineCount, ref sb);

				eSecretaryWindow.SetAwardItemData(null);
				eSecretaryWindow.SetMessage(sb.ToString());
				// The callback sets m_secretary_clicked and removes the secretary from the
				// back-button list it is added to just below.
				eSecretaryWindow.SetCallback(OnButtonClickAreaSecretary);
				eSecretaryWindow.StartAnimation();

				eSecretaryWindow.gameObject.SetActive(true);

				// BackButtonの管理リストに追加
				BackButtonManager.Instance.AddList(eSecretaryWindow.gameObject);
			}

			// The days text only applies to the special modes, so it is hidden here.
			if (eTextSpecialDays != null)
			{
				eTextSpecialDays.gameObject.SetActive(false);
			}
		}


		/// <summary>
		/// デイリーボーナスの初期化
		/// </summary>
		private void init_normal(bool immediate = false)
		{
			// デイリーボーナスの初期化
			if (eNormalBonus != null)
			{
				eNormalBonus.gameObject.SetActive(true);
				eNormalBonus.Init(immediate);
			}


			// 秘書ウィンドウ
			if (eSecretaryWindow != null)
			{
				// 秘書有効
				eSecretaryWindow.gameObject.SetActive(true);

				// 秘書メッセージの作成
				StringBuilder sb = new StringBuilder();
				sb.Append( StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_LOGBO_S_NORMAL_GETITEMS")) );
				// The reward list comes from the daily entry that get_normal_index picks: the
				// entry for today's claimed day if it has items, otherwise entry 0.
				sb.Append( SecretaryManager.CODE_NEW_PAGE );

				// アイテム名
				setStringBuilderLoginItems( LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days[ get_normal_index() ].login_bonus_item,
											ePageLineCount,
											ref sb );

				eSecretaryWindow.SetAwardItemData(null);
				eSecretaryWindow.SetMessage(sb.ToString());
				eSecretaryWindow.SetCallback(OnButtonClickAreaSecretary);
				eSecretaryWindow.StartAnimation();

				eSecretaryWindow.gameObject.SetActive(true);

				// BackButtonの管理リストに追加
				BackButtonManager.Instance.AddList(eSecretaryWindow.gameObject);
			}

			if (eTextSpecialDays != null)
			{
				eTextSpecialDays.gameObject.SetActive(false);
			}
		}


		/// <summary>
		/// 特別ボーナス（初回）の初期化
		/// </summary>
		private void init_special(int index, bool immediate = false)
		{
			// 特別ボーナス（初回）の初期化
			if (eSpecialBonus != null)
			{
				eSpecialBonus.gameObject.SetActive(true);
				// index must be valid for mSpecial.login_specials, because the secretary and text
				// code below reads that entry without a range check.
				eSpecialBonus.Init(index, immediate);
			}

			// 秘書ウィンドウ
			if (eSecretaryWindow != null)
			{
				// 秘書有効
				eSecretaryWindow.gameObject.SetActive(true);

				// 秘書メッセージの作成
				StringBuilder sb = new StringBuilder();
				sb.Append( StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_LOGBO_S_SPECIAL1_GETITEMS")) );
				sb.Append( SecretaryManager.CODE_NEW_PAGE );

				// アイテム名
				setStringBuilderLoginItems( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_items,
											ePageLineCount,
											ref sb );

				eSecretaryWindow.SetMessage(sb.ToString());
				eSecretaryWindow.SetCallback(OnButtonClickAreaSecretary);
				eSecretaryWindow.StartAnimation();

				eSecretaryWindow.gameObject.SetActive(true);

				// BackButtonの管理リストに追加
				BackButtonManager.Instance.AddList(eSecretaryWindow.gameObject);
			}

			if (eTextSpecialDays != null)
			{
				eTextSpecialDays.gameObject.SetActive(true);
				
				// Fills the days template with the selected entry's login_day and last_day as
				// strings; for example, values 3 and 7 are inserted as "3" and "7".
				eTextSpecialDays.text = StringUtility.Format(TextDataManager.Change("MSG_LOGBO_T_SPECIAL_DAYS"),
					LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_day.ToString(),
					LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day.ToString()
				);
			}
	
			if (eTextSpecial != null)
			{
				// 特別ボーナス期間表示
				System.DateTime dt_start = System.DateTime.Parse(LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].start_at);
						// start_at is read by DateTime.Parse under the current culture (a null or
						// malformed value throws) and converted by LocalTimeZone, then formatted
						// with GameCommonManager's NORMAL year-month-day pattern; end_at below
						// goes through the same steps.
						dt_start = LocalTimeZone.ConvertToLocalTime(dt_start);

				string str_start = dt_start.ToString( GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL) );

				System.DateTime dt_end	 = System.DateTime.Parse(LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].end_at);
						dt_end = LocalTimeZone.ConvertToLocalTime(dt_end);

				string str_end	 = dt_end.ToString( GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL) );

				// The period template receives the formatted start and end dates in that order.
				eTextSpecial.text = StringUtility.Format(TextDataManager.Change("MSG_LOGBO_T_SPECIAL_PERIOD"), str_start, str_end);
			}
		}


		/// <summary>
		/// 特別ボーナス（次回）の初期化
		/// </summary>
		private void init_special_next(int index, bool immediate = false)
		{
			// 特別ボーナス（次回）の初期化
			if (eSpecialNextBonus != null)
			{
				eSpecialNextBonus.gameObject.SetActive(true);
				eSpecialNextBonus.Init(index, immediate);
			}

			// 秘書ウィンドウ
			if (eSecretaryWindow != null)
			{
				// 秘書有効
				eSecretaryWindow.gameObject.SetActive(true);

				// 秘書メッセージの作成
				StringBuilder sb = new StringBuilder();
				sb.Append( StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_LOGBO_S_SPECIAL2_GETITEMS")) );
				// This differs from init_special only in the headline message and in listing
				// login_special_next_items of the same login_specials entry; the days and period
				// texts are built identically.
				sb.Append( SecretaryManager.CODE_NEW_PAGE );

				// アイテム名
				setStringBuilderLoginItems( LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_special_next_items,
											ePageLineCount,
											ref sb );

				eSecretaryWindow.SetMessage(sb.ToString());
				eSecretaryWindow.SetCallback(OnButtonClickAreaSecretary);
				eSecretaryWindow.StartAnimation();

				eSecretaryWindow.gameObject.SetActive(true);

				// BackButtonの管理リストに追加
				BackButtonManager.Instance.AddList(eSecretaryWindow.gameObject);
			}

			if (eTextSpecialDays != null)
			{
				eTextSpecialDays.gameObject.SetActive(true);
				
				eTextSpecialDays.text = StringUtility.Format(TextDataManager.Change("MSG_LOGBO_T_SPECIAL_DAYS"),
					LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].login_day.ToString(),
					LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].last_day.ToString()
				);
			}

			if (eTextSpecial != null)
			{
				// 特別ボーナス期間表示
				System.DateTime dt_start = System.DateTime.Parse(LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].start_at);
						dt_start = LocalTimeZone.ConvertToLocalTime( dt_start );
						
				string str_start = dt_start.ToString( GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL) );

				System.DateTime dt_end	 = System.DateTime.Parse(LoginBonusScene.mLoginBonusAll.mSpecial.login_specials[index].end_at);
						dt_end = LocalTimeZone.ConvertToLocalTime( dt_end );

				string str_end	 = dt_end.ToString( GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL) );

				eTextSpecial.text = StringUtility.Format(TextDataManager.Change("MSG_LOGBO_T_SPECIAL_PERIOD"), str_start, str_end);
			}
		}

		/// <summary>
		/// 継続ボーナスの初期化
		/// </summary>
		/// <param name="index">The index.</param>
		///         ・添字 インデックス.
		private void init_continues(int index, bool immediate = false)
		{
			// 継続ボーナスの初期化
			if (eContinuesBonus != null)
			{
				eContinuesBonus.gameObject.SetActive (true);
				eContinuesBonus.Init (index, immediate);
			}
			
			
			// 秘書ウィンドウ
			if (eSecretaryWindow != null)
			{
				// 秘書メッセージの作成
				System.Text.StringBuilder sb = new System.Text.StringBuilder ();
				// Only this headline takes an argument: the continue_day of the selected
				// login_continues entry is formatted into it.
				sb.Append (StringUtility.Format(GameStateManager.GetAssistantMessage ("MSG_LOGBO_S_CONTINUATION_GETITEMS"), LoginBonusScene.mLoginBonusAll.mContinue.login_continues [index].continue_day));
				sb.Append (SecretaryManager.CODE_NEW_PAGE);

				// アイテム名
				setStringBuilderLoginItems (LoginBonusScene.mLoginBonusAll.mContinue.login_continues [index].login_continue_items, ePageLineCount, ref sb);

				eSecretaryWindow.SetAwardItemData (null);
				eSecretaryWindow.SetMessage (sb.ToString ());
				eSecretaryWindow.SetCallback (OnButtonClickAreaSecretary);
				eSecretaryWindow.StartAnimation ();

				eSecretaryWindow.gameObject.SetActive (true);

				// BackButtonの管理リストに追加
				BackButtonManager.Instance.AddList (eSecretaryWindow.gameObject);
			}

			if (eTextSpecialDays != null) 
			{
				eTextSpecialDays.gameObject.SetActive (false);
			}
		}


		/// <summary>
		/// タイトルの画像をセットする
		/// </summary>
		private void set_title_texture(string title_image)
		{
			// A null or empty name hides the title image; otherwise the texture is loaded through
			// LoginBonusScene.LoadLanguageTexture and the image is shown, keeping its previous
			// texture when loading returns null.
			Texture		texture = null;
			
			if (string.IsNullOrEmpty(title_image))
			{
				if (eImageTitle != null)
				{
					eImageTitle.gameObject.SetActive(false);
				}
			}
			else
			{
				texture = LoginBonusScene.LoadLanguageTexture( title_image );

				if (eImageTitle != null)
				{
					if (texture != null)
					{
						eImageTitle.texture = texture;
					}

					eImageTitle.gameObject.SetActive(true);
				}
			}
		}


		/// <summary>
		/// StringBuilderにアイテム情報の追加
		/// </summary>
		private static void setStringBuilderLoginItems(List<LoginItem> items, int page_count, ref StringBuilder builder)
		{
			// check turns true once a non-null item has been visited, so no separator precedes the
			// first line. Before each later index, a page break is added when i is a multiple of
			// page_count and a newline otherwise. With page_count 4 and six items, items 0–3 share
			// a page, a page break comes before item 4 and a newline before item 5. Because the
			// position follows i, a null entry still takes a slot. A page_count of 0 would throw
			// DivideByZeroException; the Range attribute keeps ePageLineCount at 1–6.
			bool check = false;

			for (int i=0; i<items.Count; i++)
			{
				if (check)
				{
					if ((i%page_count) == 0)
					{
						builder.Append( SecretaryManager.CODE_NEW_PAGE );
					}
					else
					{
						builder.AppendLine();
					}
				}

				if (items[i] != null)
				{
					// target_type is compared with ids read from GameConstantDataManager; a type
					// that matches none of the three adds no text but still sets check.
					if (items[i].target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
					{
						// 選手
						OwnedFootballerData player = new OwnedFootballerData
						(
							0, 0,
							OwnedFootballerType.Pc,
							items[i].target_value
						);

						// A PC footballer is built from target_value, and cnt is passed to
						// SetupMyTeam; a MAX footballer is first looked up by target_value and
						// built from its pc_footballer_id instead.
						player.SetupMyTeam(items[i].cnt);

						if (player != null)
						{
							setStringBuilderPlayerInfo(player, ref builder);
						}
					}
					else if (items[i].target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
					{
						// アイテム
						ItemData item = ItemDataManager.Get(items[i].target_value);

						// An item id that ItemDataManager cannot resolve adds no text.
						if (item != null)
						{
							setStringBuilderItemInfo(item, items[i].cnt, ref builder);
						}
					}
					else if (items[i].target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
					{
						// MAX選手
						MaxFootballerData max_player = MaxFootballerDataManager.Get(items[i].target_value);

						if (max_player != null)
						{
							OwnedFootballerData player = new OwnedFootballerData
							(
								0, 0,
								OwnedFootballerType.Pc,
								max_player.pc_footballer_id
							);
							player.SetupMaxFootballer(max_player);

							if (player != null)
							{
								setStringBuilderPlayerInfo(player, ref builder);
							}
						}
					}

					check = true;
				}
			}
		}


		/// <summary>
		/// StringBuilderに選手情報の追加
		/// </summary>
		private static void setStringBuilderPlayerInfo(OwnedFootballerData player, ref StringBuilder builder)
		{
			// The message with a specialty is used when other_pc_footballers_specialty_id resolves
			// to a specialty with a name; otherwise the variant without it is used, and both
			// insert the player's name and playing_year.
			PcFootballerSpecialtiesData sp = PcFootballerSpecialtiesDataManager.Get(player.commonData.other_pc_footballers_specialty_id);

			if (player != null)
			{
				if (sp != null && sp.name != null)
				{
					builder.Append( StringUtility.Format(GameStateManager.GetAssistantMessage ("MSG_LOGBO_S_REWARD_PLAYER_SP"), sp.name, player.commonData.name, player.commonData.playing_year) );
				}
				else
				{
					builder.Append( StringUtility.Format(GameStateManager.GetAssistantMessage ("MSG_LOGBO_S_REWARD_PLAYER_NOSP"), player.commonData.name, player.commonData.playing_year) );
				}
			}
		}


		/// <summary>
		/// StringBuilderにアイテム情報の追加
		/// </summary>
		private static void setStringBuilderItemInfo(ItemData item, int count, ref StringBuilder builder)
		{
			if (item != null)
			{
				// The count is inserted as a string after the item name.
				builder.Append( StringUtility.Format(GameStateManager.GetAssistantMessage("MSG_LOGBO_S_REWARD_ITEM"), item.name, count.ToString()) );
			}
		}


		/// <summary>
		/// 表示できるデイリーボーナスのインデックス取得
		/// </summary>
		private int get_normal_index()
		{
			// Returns the first entry whose login_day equals get_login_bonus_day and which has at
			// least one item; with entries for days 1–5 in order and get_login_bonus_day 3, that
			// is index 2. If nothing matches, it returns 0.
			for (int i=0; i<LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days.Count; i++)
			{
				if (LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days[i] != null &&
					LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days[i].login_day == LoginBonusScene.mLoginBonusAll.mNormal.get_login_bonus_day &&
					0 < LoginBonusScene.mLoginBonusAll.mNormal.login_bonus_five_days[i].login_bonus_item.Count)
				{
					return i;
				}
			}

			return 0;
		}


		//-------------------------------------------------------------------------
		// 説明：ボーナス画面のオフ
		// 引数：ボーナスの種類
		//-------------------------------------------------------------------------
		public void ScreenOff( BONUS bonus_mode )
		{
			// Hides only the given mode's panel and leaves the secretary and the other panels as
			// they are; NUM matches no case and changes nothing.
			switch (bonus_mode)
			{
				case BONUS.COMEBACK:
					{
						if (eComebackBonus != null)
						{
							eComebackBonus.gameObject.SetActive(false);
							eComebackBonus.Clear();
						}
					}
					break;

				case BONUS.NORMAL:
					{
						if (eNormalBonus != null)
						{
							eNormalBonus.gameObject.SetActive(false);
							eNormalBonus.Clear();
						}
					}
					break;

				case BONUS.SPECIAL:
					{
						if (eSpecialBonus != null)
						{
							eSpecialBonus.gameObject.SetActive(false);
							eSpecialBonus.Clear();
						}
					}
					break;

				case BONUS.SPECIAL_NEXT:
					{
						if (eSpecialNextBonus != null)
						{
							eSpecialNextBonus.gameObject.SetActive(false);
						}
					}
					break;

				case BONUS.CONTINUES:
					{
						if (eContinuesBonus != null)
						{
							eContinuesBonus.gameObject.SetActive(false);
							eContinuesBonus.Clear();
						}
					}
					break;

			}
		}


		/// <summary>
		/// 秘書ウィンドウのクリックエリアを押したか
		/// </summary>
		/// <returns></returns>
		public bool IsClickAreaSecretary()
		{
			// Callers poll this to learn that the secretary step has ended, by click or by back
			// button.
			return m_secretary_clicked;
		}

		/// <summary>
		/// クリック情報をクリア
		/// </summary>
		/// <returns></returns>
		public void ClearClickAreaSecretary()
		{
			// Nothing else in this class resets the flag, so it stays true after a click until
			// this is called.
			m_secretary_clicked = false;
		}


		/// <summary>
		/// 秘書ウィンドウのクリックエリアを押した時のコールバック
		/// </summary>
		private void OnButtonClickAreaSecretary()
		{
			// Reached from the secretary's click callback or the back-button handler set in
			// Update; it removes the secretary registered by the init_ routines.
			m_secretary_clicked = true;

			// BackButtonの管理リストから削除
			BackButtonManager.Instance.DeleteList(eSecretaryWindow.gameObject);
		}


		/// <summary>
		/// 未受取の特別ログインボーナスがあるか
		/// </summary>
		/// <returns>あるならtrue</returns>
		public bool IsUnclaimedPrize()
		{
			// 強制チュートリアル終了後でなければ受け取れない
			if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" ) )
			{
				// Returns true only when the compulsory-tutorial end flag is set, a scene is
				// assigned and that scene reports today's first play; no bonus data is examined.
				return false;
			}

			if( eLoginBonusScene == null )
			{
				return false;
			}

			// 本日の初回ログインかどうか
			if( !eLoginBonusScene.IsTodayFirstPlay() )
			{
				return false;
			}

			return true;
		}
	}
}
