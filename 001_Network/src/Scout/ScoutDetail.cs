/*
 * Drives the Scout detail screen: it shows one featured candidate of the selected gacha at a time,
 * along with that gacha's costs, draw count and retry or step notices. SetGachaId starts the flow.
 * It clears the screen, looks up the schedule and step for the user's gacha at that index, then
 * calls generate and generate_pickup to fill the UI. Update runs a small state machine (IDLE, OUT,
 * GENERATE, IN) that moves the layer-0 cameras sideways so one candidate slides out and the next
 * slides in. Every button handler is ignored unless the state is IDLE. clear releases textures,
 * data and the avatar when the screen is hidden or a new gacha is set.
 */
namespace Scout {
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

	//========================================
	//========================================
	//========================================
	/// <summary>
	/// Scoutシーンで使用するクラスです。
	/// </summary>
	public class ScoutDetail : ScoutBase {

		public ScoutScene eScoutScene;			// ガチャを制御するシーン情報.
		public ScoutDetailBox eScoutDetailBox;	// ガチャの詳細情報を表示するUI.
		public ScoutDetailStatus eScoutDetailStatus;	// 選手、マネージャーの情報を表示するUI.
		public ScoutTutorial eScoutTutorial;	// チュートリアル用.

		public Canvas eLayer0;					// 3D用のレイヤー.
		/// <summary>
		/// Only one camera in this array is active at a time. generate_pickup enables the camera
		/// whose index equals m_pickupScale. Update writes m_slide into the local x of every camera
		/// in the array to produce the slide.
		/// </summary>
		public Camera[] eLayer0Camera;			// 3D用のカメラ.
		public Canvas eLayer4;					// UI用のレイヤー.
		public Canvas eLayer5;					// fade用のレイヤー.

		public Footballer eFootballer;			// 選手.
		public MobPlayer eMobPlayer;			// 一般人.
		public Coach eCoach;					// 監督.
		public Trainer eTrainer;				// トレーナー.
		public Renderer eImageItem;				// アイテムの画像.

		public RawImage eImageBgEffect;			// 背景のエフェクト.
		public RawImage eImageFootballer;		// 選手と重ねて表示させる画像（太陽）.

		public GameObject eNoticeRetry;			// リトライの数.
		public Text eTextNoticeRetry;			// リトライ数のテキスト.
		public GameObject eButtonLeft;			// 左ボタン.
		public GameObject eButtonRight;			// 右ボタン.
		public GameObject eObjectNumScout;		// 引いた回数.
		public Text eTextNumScout;				// 引いた回数のテキスト.

		public GameObject eRarityWindow;		// レアリティのウィンドウ.
		public RawImage eImageRarity;			// レアリティの画像.

		public RawImage eButtonScout;			// ガチャ画面で引くボタン.
		public GameObject eButtonData;			// データを見るボタン.
		public GameObject eButtonBox;			// BOXボタン.

		public GameObject eNoticeLimit;			// 限定のお知らせ.
		public RemainingTime eRemainingTime;	// 残り時間を表示するUI.

		public GameObject ePlayerLineUpInfo;	// 選手が出るラインナップの情報.
		public Text eTextPlayerLineUp;			// 選手が出るラインナップの情報のテキスト.
		public Text eTextPlayerLineUpInfo;		// ガチャに含まれる選手のテキスト.
		public GameObject eItemLineUpInfo;		// アイテムが出るラインナップの情報.
		public Text eTextItemLineUp;			// アイテムが出るラインナップの情報のテキスト.
		public Text eTextItemLineUpInfo;		// ガチャに含まれるアイテムのテキスト.

		public GameObject eCostInfo;			// ガチャを引くために必要な情報.
		public Text eTextCostInfo;				// ガチャを引くために必要な情報のテキスト.
		public Text eTextCostOr;				// ガチャを引くために必要な情報の「または」のテキスト.
		/// <summary>
		/// Slots are filled in order by generate. The ticket cost goes first when the schedule has
		/// a ticket category, and the primary currency cost goes next. Any slots left over get
		/// their image hidden.
		/// </summary>
		public Cost[] eCost;					// コスト.
		/// <summary>
		/// generate shows this large base, together with the ticket-priority toggle, only when a
		/// gacha takes both a ticket and another currency. Otherwise it shows eCostBaseS.
		/// </summary>
		public GameObject eCostBaseL;			// コストの背景（大）.
		public GameObject eCostBaseS;			// コストの背景（小）.
		public Toggle eToggleTicket;			// チケットを優先するボタン.
		public Text eTextCostTicket;			// チケットを優先するのテキスト.

		public GameObject eBoxWindow;			// BOX画面を表示するウィンドウ.
		public ScoutDetailStatus eStatus;		// ステータスを表示するUI.

		public GameObject eMaskObject;			// 他のシーンに移る時に張りつけるマスク.
		public Flick eFlick;					// フリック検知.

		/// <summary>
		/// generate raises this flag only around its own assignment of eToggleTicket.isOn.
		/// ClickUseTicket does nothing while the flag is set, so that assignment never saves
		/// settings or opens a dialog.
		/// </summary>
		private bool m_isInitialize;			// 初期化を終えたかどうか.
		/// <summary>
		/// Set while the ticket-priority dialog is open and cleared in its close callback. While it
		/// is set, swipes are discarded in IDLE.
		/// </summary>
		private bool m_isDialog;				// ダイアログを表示しているかどうか.
		/// <summary>
		/// isBusy treats every value except IDLE as busy, so all click handlers return early during
		/// the slide or after a draw starts.
		/// </summary>
		private State m_state;					// 状態.
		/// <summary>
		/// Used as a position in the messenger's mUserGachas list, not as a schedule id. Every
		/// lookup checks Count &gt; m_gachaId first.
		/// </summary>
		private int m_gachaId;					// ガチャのID.
		/// <summary>
		/// Position of the shown candidate in m_pickupUnits. It wraps at both ends during the
		/// GENERATE step.
		/// </summary>
		private int m_gachaIndex;				// ガチャの配列情報.
		/// <summary>
		/// Set to +1 by ClickNextButton and -1 by ClickPrevButton. It is also the sign that sets
		/// the slide direction and makes the end tests in OUT and IN work for both directions.
		/// </summary>
		private int m_gachaIndexAdd;			// ガチャの加算情報.
		private List<PickupUnits> m_pickupUnits;// 外部データからガチャの生成情報を抜き出したデータ.
		/// <summary>
		/// Used directly as an index into eLayer0Camera. It is 1 for items or when no player data
		/// exists; otherwise it is the player's model_body_size.
		/// </summary>
		private int m_pickupScale;				// 該当キャラのモデルの大きさ.
		/// <summary>
		/// Local x offset given to every layer-0 camera each frame. It is reset to 0 in IDLE and
		/// moved by SLIDE_STEP in OUT and IN.
		/// </summary>
		private float m_slide;					// 背景とキャラがスライドして表示される事に使用する変数.
		/// <summary>
		/// Full travel distance. OUT stops at half of it (18 / 2 = 9), and GENERATE shifts by the
		/// full 18 so the new candidate starts 9 units off on the opposite side.
		/// </summary>
		private readonly float SLIDE_MAX = 18f;	// スライドの限界.
		/// <summary>
		/// At 2.25 per frame, each half of the slide takes 9 / 2.25 = 4 frames, so a full change of
		/// candidate takes about 8 frames plus the GENERATE frame.
		/// </summary>
		private readonly float SLIDE_STEP = 2.25f;	// スライドの加算情報.
		/// <summary>
		/// Looked up in SetGachaId and dropped by clear. generate, generate_pickup and BadgeUpdate
		/// require both it and m_step to be non-null.
		/// </summary>
		private GachaSchedulesData m_schedule;	// 外部データから該当したスケジュール情報を抜き出したデータ.
		/// <summary>
		/// Besides SetGachaId, Update looks this up again every frame from the user's current step,
		/// so a change in step after a draw is picked up without calling SetGachaId again.
		/// </summary>
		private GachaStepsData m_step;			// 外部データから該当したステップ情報を抜き出したデータ.

		/// <summary>
		/// Indexed directly by the player's rarity_id. Entry 0 is null, so only ids 1 to 7 map to a
		/// texture name in this 8-entry table.
		/// </summary>
		private readonly string[] ICON_RARITY_DETAIL = new string[] { // 選手詳細レアリティ表示Texutre名.
			null,
			"RareStar1",
			"RareStar2",
			"RareStar3",
			"RareStar4",
			"RareStar5",
			"RareStar6",
			"RareStar7",
		};
		/// <summary>
		/// Caches the rarity whose texture is currently loaded, so generate_pickup reloads only
		/// when the rarity changes. The value -1 (set again by clear) forces the next load.
		/// </summary>
		private int m_pickupRarityID = -1;		// 該当キャラのレアリティ情報.
		/// <summary>
		/// Built by generate_pickup for footballer candidates and reset to null at the start of
		/// each valid candidate. ClickDataButton uses it as the source of the avatar, and its
		/// commonData gives the model scale.
		/// </summary>
		private OwnedFootballerData m_pickupPlayer;	// 該当キャラのデータ.
		/// <summary>
		/// Lives only while the profile window is open. It is destroyed before a new one is made,
		/// in the window's close callback, and in clear.
		/// </summary>
		private PlayerAvatar.AvatarController m_pickupAvatar;	// 該当キャラのアバター.
		/// <summary>
		/// True while the profile window opened by ClickDataButton is showing. It blocks swipe
		/// navigation in IDLE.
		/// </summary>
		private bool m_profileActive;			// プロフィールを表示しているかどうか.
		/// <summary>
		/// With SWIPE_ANGLE_HIGH, this bounds the swipe angles that count as navigation, 45 to 135
		/// degrees inclusive. Swipes outside that range are left unconsumed in IDLE.
		/// </summary>
		private readonly float SWIPE_ANGLE_LOW = 45.0f;
		private readonly float SWIPE_ANGLE_HIGH = 135.0f;
		private ProfileWindow.Type m_profileType = ProfileWindow.Type.SCOUT_LIST;
		/// <summary>
		/// Divisor that turns SLIDE_MAX into the halfway threshold of 9 used by OUT. The sun fade
		/// in Update also uses it twice, giving 9 and then 4.5.
		/// </summary>
		private readonly int CAMERA_SLIDE_CORRECT = 2;

		//========================================
		//
		//========================================
		/// <summary>
		/// 初期化処理を行います.
		/// </summary>
		private void Awake() {

			// 未初期化状態にする.
			m_isInitialize	= false;

			// ダイアログを表示していない.
			m_isDialog		= false;

			// 状態を初期状態にする.
			m_state			= State.IDLE;

			// 各値を初期化する.
			m_gachaId		= 0;
			m_gachaIndex	= 0;
			m_gachaIndexAdd	= 0;
			m_pickupUnits	= null;
			// Matches the fallback scale that generate_pickup uses when there is no player data.
			m_pickupScale	= 1;
			m_slide			= 0.0f;

			// プロフィールを表示していない.
			m_profileActive = false;
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// スタート時の処理を行います.
		/// </summary>
		private void Start() {
			
			// ガチャを引くボタンがnullでなかったら.
			if (eButtonScout != null) {

				// テキストテーブルからテクスチャを取得する.
				Texture data = GachaSchedulesData.LoadLanguageTexture( GachaSchedulesData.LANGUAGE_BUTTON_SCOUT );

				// テクスチャを読み込めていたら.
				if (data != null) {
					// テクスチャを設定する.
					eButtonScout.texture = data;
				}
				data = null;
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 更新時の処理を行います.
		/// </summary>
		private void Update() {

			// メッセンジャークラスを取得する.
			Messanger user = eScoutScene.GetMessanger();
			// Refreshes the step for the current gacha each frame, guarded by the count so that an
			// index beyond the list leaves the previous step in place.
			if (user != null && user.mUserGachas != null && user.mUserGachas.Count > m_gachaId) {
				// ガチャステップの情報を更新する.
				m_step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(
																		user.mUserGachas[m_gachaId].gacha_schedule_id,
																		user.mUserGachas[m_gachaId].step
																	);
			}


			// 各カメラのローカル座標を設定していたら.
			if ( eLayer0Camera != null) {
				// Only x is replaced and y and z are kept, so the slide moves the cameras purely
				// sideways, by the same m_slide, for every camera in the array.
				for (int i = 0; i < eLayer0Camera.Length; i++) {
					// カメラが設定されていたら.
					if (eLayer0Camera[i] != null) {
						// カメラのローカル座標を更新する.
						eLayer0Camera[i].transform.localPosition = new Vector3(
																			m_slide,
																			eLayer0Camera[i].transform.localPosition.y,
																			eLayer0Camera[i].transform.localPosition.z
																		);
					}
				}
			}

			// ネットワークに接続中でなかったら.
			if ( !eScoutScene.GetMessanger().IsConnect() ) {

				// The state machine advances only while the messenger is not connected. During a
				// request the slide pauses in whatever state it has reached. For a Next press the
				// sequence is IDLE, then OUT for 4 frames, then GENERATE for 1 frame, then IN for
				// 4 frames, then back to IDLE.
				switch ( m_state ) {
				// 一般.
				case State.IDLE:

					// スライド情報を初期化する.
					m_slide = 0;

					// ダイアログを表示しておらず, プロフィールを表示しておらず, チュートリアル中でなく, スワイプされたら.
					if ( !m_isDialog && !m_profileActive && eFlick != null && eFlick.IsSwiped() && eScoutTutorial != null && !eScoutTutorial.IsTutorialPlayGacha() && !eScoutTutorial.IsTutorialRetryGachaDescription() ) {
						// Navigation also requires that no dialog or profile is open, that a
						// tutorial object is assigned, and that neither tutorial step forbidding
						// gacha interaction is active.
						float swipeAngle = eFlick.GetSwipeAngle();
						if (swipeAngle >= SWIPE_ANGLE_LOW && swipeAngle <= SWIPE_ANGLE_HIGH) {
							Vector3 swipePos = eFlick.GetSwipePosition();
							// A negative x swipe position goes to the next candidate and any other
							// position goes to the previous one. The call still goes through
							// isBusy, which passes here because the state is IDLE.
							if (swipePos.x < 0) {
								ClickNextButton();
							} else {
								ClickPrevButton();
							}
							// Resets the flick so one swipe triggers navigation only once.
							eFlick.Init(false);
						}
					}
					else if ( eFlick != null && eFlick.IsSwiped() ) {
						// Swipes made while navigation is blocked are thrown away, so they do not
						// fire later when the block lifts.
						eFlick.Init(false);
					}
					break;

				// スライドアウト.
				case State.OUT:

					// スライド情報を加算する.
					m_slide += SLIDE_STEP * m_gachaIndexAdd;
					// Multiplying by the direction makes one test work both ways. Going next,
					// m_slide goes 2.25, 4.5, 6.75, 9 and stops at 9 >= 9. Going back, it goes to
					// -9, and -9 * -1 = 9 also passes.
					if (m_slide * m_gachaIndexAdd >= SLIDE_MAX / CAMERA_SLIDE_CORRECT) {

						if (eFootballer != null) {
							eFootballer.SetActive(false);
						}
						if (eMobPlayer != null) {
							eMobPlayer.SetActive(false);
						}
						if (eCoach != null) {
							eCoach.SetActive(false);
						}
						if ( eTrainer != null ) {
							eTrainer.SetActive(false);
						}
						if (eImageItem != null) {
							eImageItem.gameObject.SetActive(false);
						}

						// 状態を変更する.
						m_state = State.GENERATE;

						// Runs after the old candidate's models and item image are hidden and
						// before the next candidate is built in GENERATE.
						Resources.UnloadUnusedAssets();
					}
					break;

				// 生成.
				case State.GENERATE:
					if (m_pickupUnits != null) {
						// Wraps around in both directions: stepping back from index 0 lands on the
						// last candidate, stepping past the end lands on 0. With an empty list the
						// index stays 0 after a back step, so later guards on Count >
						// m_gachaIndex skip drawing.
						m_gachaIndex += m_gachaIndexAdd;
						if (m_gachaIndex < 0) {
							m_gachaIndex = Math.Max( m_pickupUnits.Count - 1, 0 );
						}
						else if (m_gachaIndex >= m_pickupUnits.Count) {
							m_gachaIndex = 0;
						}

						// Rebuilds the candidate for the new index. The line after it moves
						// m_slide by a full SLIDE_MAX in the opposite direction, for example 9 -
						// 18 = -9 going next or -9 + 18 = 9 going back, so the new candidate
						// enters from the other side.
						generate_pickup();

						// スライド情報を加算する.
						m_slide -= SLIDE_MAX * m_gachaIndexAdd;
					}
					// The state moves to IN even when m_pickupUnits is null. The IN case advances
					// only when a valid candidate exists at m_gachaIndex.
					m_state = State.IN;
					break;

				// スライドイン.
				case State.IN:

					// OUT hid every model, so this turns back on the one that matches the new
					// candidate's category before the slide finishes.
					if ( m_pickupUnits != null && m_pickupUnits.Count > m_gachaIndex && m_pickupUnits[ m_gachaIndex ] != null ) {

						// 選手.
						if ( ScoutScene.IsCategoryFootballer( m_pickupUnits[ m_gachaIndex ].target_type ) ) {
							if ( eFootballer != null ) {
								eFootballer.gameObject.SetActive( true );
							}
						}
						// アイテム.
						else if ( m_pickupUnits[ m_gachaIndex ].target_type == ScoutScene.TargetTypeItem ) {
							
							// The pickup's target value is first mapped through the substitute
							// table. The resulting item's category chooses between the coach, the
							// trainer, or the generic mob player with the item image.
							int itemId = SubstituteItemDataManager.Substitute( m_pickupUnits[ m_gachaIndex ].target_value, true );
							ItemData itemData = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( itemId );
							
							// アイテムのデータが存在したら.
							if (itemData != null) {
								// 監督.
								if ( ScoutScene.IsCategoryCoach( ref itemData ) ) {
									// Unlike the other branches, the coach is switched on only if
									// it is not already active.
									if ( eCoach != null && !eCoach.gameObject.activeSelf) {
										eCoach.gameObject.SetActive( true );
									}
								}
								// トレーナー.
								else if ( ScoutScene.IsCategoryTrainer( ref itemData ) ) {
									if ( eTrainer != null ) {
										eTrainer.gameObject.SetActive( true );
									}
								}
								// 選手以外.
								else {
									if ( eMobPlayer != null ) {
										eMobPlayer.gameObject.SetActive( true );
									}
									if ( eImageItem != null ) {
										eImageItem.gameObject.SetActive( true );
									}
								}
							}
							// アイテムのデータが存在しなかったら.
							else {
								if (eMobPlayer != null) {
									eMobPlayer.gameObject.SetActive(true);
								}
								if (eImageItem != null) {
									eImageItem.gameObject.SetActive(true);
								}
							}
							itemData = null;
						}

						// スライド情報を加算する.
						m_slide += SLIDE_STEP * m_gachaIndexAdd;
						// Completes the slide. Going next, m_slide rises from -9 in steps of 2.25
						// and reaches 0 after 4 frames, and -(0 * 1) <= 0 returns to IDLE. Going
						// back, it falls from 9 to 0 the same way.
						if (-(m_slide * m_gachaIndexAdd) <= 0) {

							// 状態を変更する.
							m_state = State.IDLE;
						}
					}
					break;

				// ガチャ.
				case State.SCOUT:
					// Nothing advances here. After ClickScoutButton the screen stays busy until
					// Reset or OnEnable puts the state back to IDLE.
					break;
				}
			}

			// 選手を重ねて表示させる画像(太陽).
			if ( eImageFootballer != null ) {

				// 太陽を透明にし始める角度.
				float cameraAngle = SLIDE_MAX / CAMERA_SLIDE_CORRECT;

				// 太陽をどれだけ透明にするのか計算する.
				float calcSlide = SLIDE_MAX - Math.Abs( m_slide ) - cameraAngle;
				// cameraAngle becomes 4.5. The result is (4.5 - |m_slide|) / 4.5, so the alpha is
				// 1 at rest, 0.5 at |m_slide| = 2.25, and 0 from 4.5 outward. The sun is therefore
				// already invisible before OUT reaches its threshold of 9.
				cameraAngle /= CAMERA_SLIDE_CORRECT;
				// Because calcSlide is 9 - |m_slide| at this point, the alpha can never exceed 1,
				// and Math.Max below stops it from going under 0.
				calcSlide = ( calcSlide - cameraAngle ) / cameraAngle;

				// 計算した結果がマイナスにならないように 0.0 より 大きい数を取得.
				float clampSlide = Math.Max( calcSlide, 0.0f );

				// 太陽の色のアルファを取得した数にする.
				Color color = new Color(
										eImageFootballer.color.r,
										eImageFootballer.color.g,
										eImageFootballer.color.b,
										clampSlide
									);

				// 太陽の色を設定する.
				eImageFootballer.color = color;
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// レイヤーを制御する.
		/// </summary>
		private void OnEnable() {

			// 3D用のレイヤーがnullでなかったら.
			if ( eLayer0 != null ) {
				// レイヤーを表示する.
				eLayer0.gameObject.SetActive( true );
			}

			// UI用のレイヤーがnullでなかったら.
			if ( eLayer4 != null ) {
				// レイヤーを表示する.
				eLayer4.gameObject.SetActive( true );
			}

			// エフェクト用のレイヤーがnullでなかったら.
			if ( eLayer5 != null ) {
				// レイヤーを表示する.
				eLayer5.gameObject.SetActive( true );
			}

			// マスクがnullでなかったら.
			if ( eMaskObject != null ) {
				// マスクを非表示にする.
				eMaskObject.SetActive( false );
			}

			// 状態を一般状態にする.
			m_state = State.IDLE;
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 表示する処理を行います.
		/// </summary>
		public override void SetActive(bool active) {
			// The base visibility is applied first and then passed to each model. Hiding also
			// closes the box and status panels and runs clear. Showing does not rebuild content;
			// that needs SetGachaId.
			base.SetActive(active);

			// ステータス情報のウィンドウがnullでなかったら.
			if (eScoutDetailStatus != null) {
				// 表示を設定する.
				eScoutDetailStatus.SetActive(active);
			}

			// 選手がnullでなかったら.
			if (eFootballer != null) {
				// 表示を設定する.
				eFootballer.SetActive(active);
			}

			// モブ選手がnullでなかったら.
			if (eMobPlayer != null) {
				// 表示を設定する.
				eMobPlayer.SetActive(active);
			}

			// 監督がnullでなかったら.
			if (eCoach != null) {
				// 表示を設定する.
				eCoach.SetActive(active);
			}

			// トレーナーがnullでなかったら.
			if ( eTrainer != null ) {
				// 表示を設定する.
				eTrainer.SetActive( active );
			}

			// アイテムの画像がnullでなかったら.
			if (eImageItem != null) {
				// 表示を設定する.
				eImageItem.gameObject.SetActive(active);
			}

			// 表示されていなかったら.
			if (!active) {
				// ボックスがnullでなかったら.
				if (eScoutDetailBox != null) {
					// 表示を設定する.
					eScoutDetailBox.SetActive( active );
				}

				// ステータスがnullでなかったら.
				if ( eStatus != null ) {
					// 表示を設定する.
					eStatus.SetActive( active );
				}

				// Releases textures, cached candidate data and the avatar whenever the screen is
				// hidden, so the next SetGachaId starts from an empty state.
				clear();
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// ガチャを引くボタンを押した時の処理を行います.
		/// </summary>
		public void ClickScoutButton() {

			//ビジー中だったら.
			if ( isBusy() ) {
				// Ignored unless the state is IDLE. A successful press moves the state to SCOUT,
				// which keeps every other button busy until Reset or OnEnable.
				return;
			}

			// 状態を変更する.
			m_state = State.SCOUT;

			// ガチャを引く.
			eScoutScene.GachaStart(false);

			// SE再生.
			Sound.PlayDecideSE();
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// データを見るボタンを押した時の処理を行います.
		/// </summary>
		public void ClickDataButton() {

			//ビジー中だったら.
			if ( isBusy() ) {
				return;
			}

			// アバターが存在していたら.
			if ( m_pickupAvatar != null ) {
				// Any avatar left from an earlier opening is cleaned and destroyed first, so only
				// one exists at a time.
				m_pickupAvatar.CleanAvatar( PlayerAvatar.AvatarController.AccessFlag.Normal );
				Destroy( m_pickupAvatar.gameObject );
				m_pickupAvatar = null;
			}

			// 選手情報が存在していたら.
			if ( m_pickupPlayer != null ) {
				// An avatar is created only for footballer candidates. Item candidates leave
				// m_pickupPlayer null, and generate_pickup hides this button for them.
				m_pickupAvatar = m_pickupPlayer.CreateAvatar( transform, null, true, 115 );
			}

			// アバターの生成に成功したら.
			if ( m_pickupAvatar != null ) {

				// 選手情報を取得する.
				Player player = m_pickupAvatar.gameObject.GetComponent<Player>();
				if (player != null) {
					// m_profileActive is set only when a window is actually created. The close
					// callback clears it, deletes the window and destroys the avatar, so swipes
					// resume once the profile closes.
					ProfileWindow profile_window = ProfileWindow.InstantiateProfileWindow();
					if (profile_window != null) {
						m_profileActive = true;
						profile_window.Init(player, (Player _player) => {
							m_profileActive = false;
							ProfileWindow.DeleteProfileWindow(profile_window);
							if ( m_pickupAvatar != null ) {
								m_pickupAvatar.CleanAvatar( PlayerAvatar.AvatarController.AccessFlag.Normal );
								Destroy( m_pickupAvatar.gameObject );
								m_pickupAvatar = null;
							}
						}, m_profileType);
					}
				}
			}

			// SE再生.
			Sound.PlayDecideSE();
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 次の候補のボタンを押した時の処理を行います.
		/// </summary>
		public void ClickNextButton() {

			//ビジー中だったら.
			if ( isBusy() ) {
				// Busy presses are dropped silently. When not busy, the decide sound plays even if
				// there is no candidate list and nothing moves.
				return;
			}

			// 配列情報が存在していたら.
			if ( m_pickupUnits != null ) {
				// 加算情報を設定する.
				m_gachaIndexAdd = 1;

				// 状態を変更する.
				m_state = State.OUT;
			}

			// SE再生.
			Sound.PlayDecideSE();
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 前の候補のボタンを押した時の処理を行います.
		/// </summary>
		public void ClickPrevButton() {

			//ビジー中だったら.
			if ( isBusy() ) {
				// Same rules as ClickNextButton but with direction -1, so from index 0 the
				// GENERATE step wraps to the last candidate.
				return;
			}

			// 配列情報が存在していたら.
			if ( m_pickupUnits != null ) {
				// 加算情報を設定する.
				m_gachaIndexAdd = -1;

				// 状態を変更する.
				m_state = State.OUT;
			}

			// SE再生.
			Sound.PlayDecideSE();
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// BOXボタンを押した時の処理を行います.
		/// </summary>
		public void ClickBoxButton() {

			//ビジー中だったら.
			if ( isBusy() ) {
				// Only opens the box window. generate closes it again the next time the gacha is
				// rebuilt.
				return;
			}

			// ガチャのボックス選択ウィンドウがnullでなかったら.
			if (eBoxWindow != null) {
				// ウィンドウを表示する.
				eBoxWindow.SetActive( true );
			}

			// SE再生.
			Sound.PlayDecideSE();

		}

		//========================================
		//
		//========================================
		/// <summary>
		/// ガチャのチケット使用ボタンを押した時の処理を行います.
		/// </summary>
		public void ClickUseTicket() {

			// 初期化中でなかったら.
			if ( !m_isInitialize ) {

				// ガチャに関する状態でなかったら.
				if ( eScoutScene.GetNowState() != ScoutScene.State.DETAIL &&
					 eScoutScene.GetNowState() != ScoutScene.State.RESULT &&
					 eScoutScene.GetInternalState() != ScoutScene.InternalState.MAIN ) {
					// Outside the detail or result scene states with a non-MAIN internal state,
					// the toggle is put back to the saved value, so a change made then is undone
					// and not saved.
					eToggleTicket.isOn = SaveDataManager.Data.m_ScoutUseTicket;
					return;
				}

				// 使用するかどうかを設定する.
				SaveDataManager.Data.m_ScoutUseTicket = eToggleTicket.isOn;

				// セーブする.
				SaveDataManager.Save();

				// SE再生.
				Sound.PlayDecideSE();

				// ダイアログを表示する.
				m_isDialog = true;
				// While this dialog is open, m_isDialog stops swipe navigation. It is cleared in
				// the callback whatever button result comes back.
				DialogManager dialogManager = DialogManager.mInstance;

				string message;
				if(eToggleTicket.isOn) {
					message = TextDataManager.Change("MSG_GACHA_COST_PRIORITY_03");
				}
				else {
					message = TextDataManager.Change("MSG_GACHA_COST_PRIORITY_02");
				}

				dialogManager.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
					m_isDialog = false;
				});
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// ガチャのIDを設定します.
		/// </summary>
		public void SetGachaId( int id ) {

			// Clears before the lookup, so if the schedule or step is missing the screen stays
			// empty rather than showing the previous gacha.
			clear();

			m_gachaId = id;
			m_gachaIndex = 0;


			// メッセンジャーを取得する.
			Messanger user = eScoutScene.GetMessanger();

			m_schedule = null;
			m_step = null;
			// The schedule and step both come from the user's gacha entry at this index, using its
			// schedule id and its current step.
			if (user != null && user.mUserGachas != null && user.mUserGachas.Count > m_gachaId) {
				// ガチャスケジュールの情報を取得する.
				m_schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(user.mUserGachas[m_gachaId].gacha_schedule_id);

				// ガチャステップの情報を取得する.
				m_step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(
																	user.mUserGachas[m_gachaId].gacha_schedule_id,
																	user.mUserGachas[m_gachaId].step
																);
			}

			if (m_schedule == null || m_step == null) {
				// Without both records nothing is generated, m_pickupUnits stays null, and the
				// Next and Prev buttons stop changing the candidate.
				return;
			}

			// ラインナップ情報を抽出する.
			if (user != null) {
				// The list is taken from the schedule as it is, so the candidate order and count
				// are exactly those of pickup_units_data.
				m_pickupUnits = m_schedule.pickup_units_data;
			}

			// 生成する.
			generate();

			// Sets which model is visible for the first candidate straight away, since there is no
			// slide on first display. Every model is switched off first, then the one for this
			// category is switched on.
			if ( m_pickupUnits != null && m_pickupUnits.Count > m_gachaIndex && m_pickupUnits[ m_gachaIndex ] != null ) {

				// 選手.
				if ( ScoutScene.IsCategoryFootballer( m_pickupUnits[ m_gachaIndex ].target_type ) ) {
					if ( eFootballer != null ) {
						eFootballer.gameObject.SetActive( true );
					}
					if ( eMobPlayer != null ) {
						eMobPlayer.gameObject.SetActive( false );
					}
					if ( eCoach != null ) {
						eCoach.gameObject.SetActive( false );
					}
					if ( eTrainer != null ) {
						eTrainer.gameObject.SetActive( false );
					}
					if ( eImageItem != null ) {
						eImageItem.gameObject.SetActive( false );
					}
				}
				// アイテム.
				else if ( m_pickupUnits[ m_gachaIndex ].target_type == ScoutScene.TargetTypeItem ) {
					if ( eFootballer != null ) {
						eFootballer.gameObject.SetActive( false );
					}
					if ( eMobPlayer != null ) {
						eMobPlayer.gameObject.SetActive( false );
					}
					if ( eCoach != null ) {
						eCoach.gameObject.SetActive( false );
					}
					if ( eTrainer != null ) {
						eTrainer.gameObject.SetActive( false );
					}
					if ( eImageItem != null ) {
						eImageItem.gameObject.SetActive( false );
					}

					// Same category choice as the IN state in Update. When the item is not found,
					// the mob player and item image are shown as the fallback.
					int itemId = SubstituteItemDataManager.Substitute( m_pickupUnits[ m_gachaIndex ].target_value, true );
					ItemData itemData = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( itemId );
					if (itemData != null) {
						// 監督.
						if ( ScoutScene.IsCategoryCoach( ref itemData ) ) {
							if ( eCoach != null ) {
								eCoach.gameObject.SetActive( true );
							}
						}
						// トレーナー.
						else if ( ScoutScene.IsCategoryTrainer( ref itemData ) ) {
							if ( eTrainer != null ) {
								eTrainer.gameObject.SetActive( true );
							}
						}
						else {
							if ( eMobPlayer != null ) {
								eMobPlayer.gameObject.SetActive( true );
							}
							if ( eImageItem != null ) {
								eImageItem.gameObject.SetActive( true );
							}
						}
					}
					else {
						if ( eMobPlayer != null ) {
							eMobPlayer.gameObject.SetActive( true );
						}
						if ( eImageItem != null ) {
							eImageItem.gameObject.SetActive( true );
						}
					}
					itemData = null;
				}
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 生成する処理を行います.
		/// </summary>
		private void generate() {

			// Returns before touching the UI when the lookup failed, so this is safe to reach only
			// after SetGachaId has set both records.
			if (m_schedule == null || m_step == null) {
				return;
			}

			// BOX選択画面が表示されていたら.
			if ( eBoxWindow != null ) {
				// ウィンドウを非表示にする.
				eBoxWindow.SetActive( false );
			}

			// メッセンジャーを取得する.
			Messanger user = eScoutScene.GetMessanger();

			// 候補の画像を読み込む
			generate_pickup();

			// 背景の画像がnullでなかったら.
			if ( eImageBgEffect != null ) {

				// テクスチャを取得する.
				Texture texture = m_schedule.LoadBackGround();
				if ( texture != null ) {

					// テクスチャを設定する.
					eImageBgEffect.texture = texture;
				}
				texture = null;
			}

			// Next free slot in eCost. At most two slots are filled: ticket first, then the
			// primary currency.
			int count = 0;

			// コストの表示をしていたら.
			if ( eCost != null ) {
				// For example, a schedule with a ticket category and a game-point cost type fills
				// slot 0 with the ticket and ticket_value, and slot 1 with game points and
				// cost_value. count ends at 2.
				if ( m_schedule.ticket_item_category != 0 ) {
					ItemData itemData = ScoutScene.GetCostItemData( m_schedule.ticket_item_category );
					setCostInfo( count, ref itemData, m_step.ticket_value );
					itemData = null;
					count++;
				}
				if ( m_schedule.cost_type != ScoutScene.CostTypeTicket ) {
					ItemData itemData = null;
					if ( m_schedule.cost_type == ScoutScene.CostTypeGamePoint ) {
						itemData = ScoutScene.GetCostItemData( ScoutScene.ItemCategoryGamePoint );
					}
					else if ( m_schedule.cost_type == ScoutScene.CostTypeMoney ) {
						itemData = ScoutScene.GetCostItemData( ScoutScene.ItemCategoryTollMoney );
					}
					else if( m_schedule.cost_type == ScoutScene.CostTypeMedal ) {
						itemData = ScoutScene.GetCostItemData( ScoutScene.ItemCategoryMedal );
					}
					// If cost_type matches none of the three currencies, itemData stays null and
					// setCostInfo changes nothing, yet the slot still counts as used.
					setCostInfo( count, ref itemData, m_step.cost_value );
					itemData = null;
					count++;
				}

				// コスト情報のテキストがnullでなかったら.
				if ( eTextCostInfo != null ) {

					// 引く回数(単発).
					eTextCostInfo.text = TextDataManager.Change( "MSG_GACHA_T_MAIN_11" ) + TextDataManager.Change( "MSG_GACHA_T_MAIN_12" );
				}

				// 「または」のテキストがnullでなかったら.
				if ( eTextCostOr != null ) {
					eTextCostOr.text = TextDataManager.Change( "MSG_GACHA_T_MAIN_14" );
				}

				// With one slot filled and two slots available, the "or" text and slot 1's image
				// are hidden. Only the image is hidden; the slot's text is left as clear set it.
				if ( count < eCost.Length ) {

					// 「または」のオブジェクトを非表示にする.
					if ( eTextCostOr != null ) {
						eTextCostOr.gameObject.SetActive( false );
					}

					// 足りていない場合は非表示の処理を行う.
					for ( ; count < eCost.Length; count++ ) {
						if ( eCost[ count ].image != null ) {
							eCost[ count ].image.gameObject.SetActive( false );
						}
					}
				}
			}

			// コストの背景がnullでなかったら.
			if ( eCostBaseL != null && eCostBaseS != null ) {

				// チケットの候補が存在しているかどうか.
				if ( m_schedule.ticket_item_category != 0 && m_schedule.cost_type != ScoutScene.CostTypeTicket ) {
					// Both a ticket and a currency cost exist, so the large base with the
					// ticket-priority toggle is shown.
					eCostBaseL.gameObject.SetActive( true );
					eCostBaseS.gameObject.SetActive( false );

					if ( eTextCostTicket != null ) {

						// チケットを優先して使うテキスト.
						eTextCostTicket.text = TextDataManager.Change( "MSG_GACHA_COST_PRIORITY_01" );
					}
					if ( eToggleTicket != null ) {
						// Guards the programmatic toggle assignment so ClickUseTicket returns at
						// once if it is reached during it.
						m_isInitialize = true;

						// チケットを優先して使うかどうかを取得する.
						eToggleTicket.isOn = SaveDataManager.Data.m_ScoutUseTicket;

						m_isInitialize = false;
					}
				}
				else {
					eCostBaseL.gameObject.SetActive( false );
					eCostBaseS.gameObject.SetActive( true );
				}
			}

			// ガチャを引いた回数を取得する.
			int num = eScoutScene.GetCount( m_gachaId, true );

			// ガチャを引いた数がnullでなかったら.
			if ( eObjectNumScout != null ) {
				// The draw count badge appears only once the user has drawn at least once.
				if ( num > 0 ) {
					eObjectNumScout.gameObject.SetActive( true );
				}
				else {
					eObjectNumScout.gameObject.SetActive( false );
				}
			}

			// 引いた回数情報のテキストがnullでなかったら.
			if ( eTextNumScout != null ) {

				// 引いた回数 〇〇回目.
				eTextNumScout.text = String.Format( TextDataManager.Change( "MSG_GACHA_T_MAIN_15" ), num.ToString() );
			}

			// ガチャを回すボタンの状態表示。
			eButtonLeft.SetActive(m_pickupUnits != null && m_pickupUnits.Count > 1);
			// Both arrows appear only when there are two or more candidates to cycle through.
			eButtonRight.SetActive(m_pickupUnits != null && m_pickupUnits.Count > 1);

			// 「時間内は同じ結果」ガチャの残り時間を求める.
			TimeSpan elapsed_limit = user.TimerGetElapsedLimit(false);

			// BOXガチャだったら.
			if (m_schedule.ex_gacha_type == 1) {
				// A value of 1 in ex_gacha_type turns on the box button. Every other value hides
				// it.
				if (eButtonBox != null) {
					eButtonBox.SetActive(true);
				}
			}
			else {
				if (eButtonBox != null) {
					eButtonBox.SetActive(false);
				}
			}

			// 期間ガチャの通知が設定されていたら.
			if ( eNoticeLimit != null ) {
				// 一旦非表示にする.
				eNoticeLimit.SetActive( false );
			}

			// リトライ可能なガチャの場合はリトライ通知.
			if( m_schedule.retry_num > 1 ) {

				// リトライ通知が設定されていて.
				if( eNoticeRetry != null ) {
					// リセットで非表示にしておく
					eNoticeRetry.SetActive( false );
				}

				// リトライテキストがnullでなかったら.
				if( eTextNoticeRetry != null ) {

					// リトライできる残り回数をテキストに設定する.
					eTextNoticeRetry.text = String.Format( TextDataManager.Change( "MSG_GACHA_T_MAIN_16" ), (m_schedule.retry_num - user.mRetryNum) );

					// テキストが空じゃなくて
					if( ! String.IsNullOrEmpty( eTextNoticeRetry.text ) ) {
						// 通知がnullでなかったら.
						if( eNoticeRetry != null ) {
							// 通知を表示しておく
							eNoticeRetry.SetActive( true );
						}
					}
				}

				// 通知とリトライガチャの制限時間
				if( user.mTransactionKey != null && TimeSpan.Compare(elapsed_limit, TimeSpan.Zero) != 0 && user.mTimer != null ) {
					// お知らせのオブジェクトが存在していたら.
					if( eNoticeLimit != null ) { 
						// The limit notice with the retry end time appears only while a
						// transaction key, a non-zero remaining time and a timer all exist. Before
						// that, the badge shows the retries left, for example retry_num 3 minus
						// mRetryNum 1 gives 2.
						eNoticeLimit.SetActive( true );
					}

					// 残り時間を表示するUIがnullでなかったら.
					if ( eRemainingTime != null ) {

						// 時間のタイプを設定する.
						eRemainingTime.SetType( RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1 );

						// 時間を設定する.
						eRemainingTime.SetTime( m_schedule.time_zone_type, user.mRetryEndTime, true );

						// カウントを表示する理由がないので.
						eRemainingTime.SetString( null, null, null, null );
					}
				}
			}
			// ステップガチャで2stepからで残り時間が0じゃなかったら.
			else if( m_schedule.step_num > 1 && user.mUserGachas != null && user.mUserGachas.Count > m_gachaId && user.mUserGachas[m_gachaId] != null && user.mUserGachas[m_gachaId].step > 1 && TimeSpan.Compare(elapsed_limit, TimeSpan.Zero) != 0 && user.mTimer != null ) {
				
				// リトライ通知が存在していたら.
				if ( eNoticeRetry != null ) {
					// リセットで非表示にしておく
					eNoticeRetry.SetActive( false );
				}

				// リトライテキストがnullでなかったら.
				if( eTextNoticeRetry != null ) {

					// バッジを転送する.
					eTextNoticeRetry.text = m_step.badge_text;

					// テキストが空じゃなくて
					if( ! String.IsNullOrEmpty( eTextNoticeRetry.text ) ) {
						// 通知がnullでなかったら.
						if( eNoticeRetry != null ) {
							// 通知を表示しておく
							eNoticeRetry.SetActive( true );
						}
					}
				}

				// お知らせのオブジェクトが存在していたら.
				if( eNoticeLimit != null ) { 
					// In step gachas from step 2 onward with time remaining, the step's badge text
					// is shown and the countdown uses this gacha's step_end_time instead of the
					// retry end time.
					eNoticeLimit.SetActive( true );
				}

				// 残り時間を表示するUIがnullでなかったら.
				if ( eRemainingTime != null ) {

					// 時間のタイプを設定する.
					eRemainingTime.SetType( RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1 );

					// 時間を設定する.
					eRemainingTime.SetTime( m_schedule.time_zone_type, user.mUserGachas[ m_gachaId ].step_end_time, true );

					// カウントを表示する理由がないので.
					eRemainingTime.SetString( null, null, null, null );
				}
			}
			// その他の状態のガチャ.
			else {

				// リトライ通知がnullでなかったら.
				if( eNoticeRetry != null ) {
					// リセットで非表示にしておく
					eNoticeRetry.SetActive( false );
				}

				// お知らせのオブジェクトがnullでなかったら.
				if ( eNoticeLimit != null ) {

					// 非表示にする.
					eNoticeLimit.SetActive( false );
				}
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 候補を生成する処理を行います.
		/// </summary>
		private void generate_pickup() {

			// Also called from the GENERATE state, so after clear it quietly does nothing until
			// SetGachaId succeeds again.
			if (m_schedule == null || m_step == null) {
				return;
			}

			// 配列情報が存在していたら.
			if ( m_pickupUnits != null && m_pickupUnits.Count > m_gachaIndex && m_pickupUnits[ m_gachaIndex ] != null ) {
				// Reset for every valid candidate, so an item candidate leaves it null and the
				// model scale falls back to 1.
				m_pickupPlayer = null;

				// 候補が選手の場合.
				if ( ScoutScene.IsCategoryFootballer( m_pickupUnits[ m_gachaIndex ].target_type ) ) {

					// Stays 0 when the target type is neither footballer type or the
					// max-footballer lookup fails. eFootballer is then initialised with 0.
					int _footballerId = 0;

					// A plain PC footballer is built at level 1. A max footballer is resolved
					// through its own table to a PC id and then given its max setup.
					if ( m_pickupUnits[ m_gachaIndex ].target_type == ScoutScene.TargetTypePcFootballer ) {
						// PcFootballerIdを取得する.
						_footballerId = SubstituteFootballerDataManager.Substitute( m_pickupUnits[ m_gachaIndex ].target_value, true );

						// 選手情報を取得する.
						m_pickupPlayer = new OwnedFootballerData( 0, 0, OwnedFootballerType.Pc, _footballerId );

						// 選手情報のnullチェックを行う.
						if ( m_pickupPlayer != null ) {

							// 選手の情報を設定する.
							m_pickupPlayer.SetupMyTeam( OwnedFootballerData.LEVEL_1 );
						}
					}
					else if ( m_pickupUnits[ m_gachaIndex ].target_type == ScoutScene.TargetTypeMaxFootballer ) {

						// MaxFootballerIdを取得する.
						MaxFootballerData _maxFootballerData = MaxFootballerDataManager.Get( m_pickupUnits[ m_gachaIndex ].target_value );

						// MaxFootballerIdのnullチェックを行う.
						if ( _maxFootballerData != null ) {

							// pc_footballerIdを取得する.
							_footballerId = SubstituteFootballerDataManager.Substitute( _maxFootballerData.pc_footballer_id, true );

							// 選手情報を取得する.
							m_pickupPlayer = new OwnedFootballerData( 0, 0, OwnedFootballerType.Pc, _footballerId );

							// 選手情報のnullチェックを行う.
							if ( m_pickupPlayer != null ) {

								// マックスの情報を設定する.
								m_pickupPlayer.SetupMaxFootballer( _maxFootballerData );
							}
						}
					}

					// 選手を初期化する.
					if (eFootballer != null) {
						// Runs for both footballer types, including the case where no player data
						// could be built.
						eFootballer.Init(_footballerId, false);
					}

					// レアリティの画像がnullでなかったら.
					if ( eImageRarity != null && m_pickupPlayer != null ) {

						// 現在のレアリティの画像が別の物だったら.
						if ( m_pickupPlayer.commonData.rarity_id != m_pickupRarityID ) {

							// リソースからレアリティの画像を取得して設定する.
							eImageRarity.texture = Resources.Load< Texture >( GachaSchedulesData.GACHA_RESOURCE_PATH + ICON_RARITY_DETAIL[ m_pickupPlayer.commonData.rarity_id ] );
						}

						// 前回のレアリティのIDを更新しておく.
						m_pickupRarityID = m_pickupPlayer.commonData.rarity_id;
					}

					// レアリティのウィンドウがnullでなかったら.
					if ( eRarityWindow != null ) {

						// ウィンドウを表示する.
						eRarityWindow.gameObject.SetActive( true );
					}

					// レアリティの画像がnullでなかったら.
					if ( eImageRarity != null ) {

						// レアリティの画像を表示する.
						eImageRarity.gameObject.SetActive( true );
					}

					// 選手が出る.
					if ( ePlayerLineUpInfo != null ) {
						ePlayerLineUpInfo.gameObject.SetActive( true );

						// 選手が出る情報のテキストがnullでなかったら.
						if ( eTextPlayerLineUp != null ) {
							eTextPlayerLineUp.text = TextDataManager.Change( "MSG_GACHA_T_MAIN_18" );
						}
						// 選手のテキストがnullでなかったら.
						if ( eTextPlayerLineUpInfo != null ) {
							eTextPlayerLineUpInfo.text = TextDataManager.Change( "MSG_GACHA_T_MAIN_19" );
						}
					}

					// アイテムが出る.
					if ( eItemLineUpInfo != null ) {
						// The item lineup block is hidden here and the player lineup block shown.
						// The item branch below does the reverse.
						eItemLineUpInfo.gameObject.SetActive( false );
					}

					// データを見るボタンがnullでなかったら.
					if ( eButtonData != null ) {

						// ボタンを表示する.
						eButtonData.SetActive( true );
					}
					
					// ガチャを引くボタンがnullでなかったら.
					if (eButtonScout != null) {
						eButtonScout.gameObject.SetActive(true);
					}

					// アイテムの画像がnullでなかったら.
					if (eImageItem != null) {
						eImageItem.gameObject.SetActive(false);
					}
				}

				// 候補がアイテムの場合.
				else if ( m_pickupUnits[ m_gachaIndex ].target_type == ScoutScene.TargetTypeItem ) {
					// Immediately overwritten to 1 again below, because m_pickupPlayer is null for
					// items.
					m_pickupScale = 1;

					int itemId = SubstituteItemDataManager.Substitute( m_pickupUnits[ m_gachaIndex ].target_value, true );
					ItemData itemData = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( itemId );
					if (itemData != null) {
						// The item image is shown only when its icon texture actually loaded.
						eImageItem.material.mainTexture = itemData.LoadIcon();
						eImageItem.gameObject.SetActive(eImageItem.material.mainTexture != null);
					}
					else {
						eImageItem.gameObject.SetActive(false);
					}

					// レアリティのウィンドウがnullでなかったら.
					if ( eRarityWindow != null ) {

						// ウィンドウを非表示にする.
						eRarityWindow.gameObject.SetActive( false );
					}

					// レアリティの画像がnullでなかったら.
					if ( eImageRarity != null ) {

						// レアリティの画像を非表示にする.
						eImageRarity.gameObject.SetActive( false );
					}

					// 選手が出る.
					if ( ePlayerLineUpInfo != null ) {
						ePlayerLineUpInfo.gameObject.SetActive( false );
					}

					// アイテムが出る.
					if ( eItemLineUpInfo != null ) {
						eItemLineUpInfo.gameObject.SetActive( true );

						// アイテムが出る情報のテキストがnullでなかったら.
						if ( eTextItemLineUp != null ) {
							eTextItemLineUp.text = TextDataManager.Change( "MSG_GACHA_T_MAIN_23" );
						}
						// アイテムのテキストがnullでなかったら.
						if ( eTextItemLineUpInfo != null ) {
							eTextItemLineUpInfo.text = TextDataManager.Change( "MSG_GACHA_T_MAIN_24" );
						}
					}

					// データを見るボタンがnullでなかったら.
					if ( eButtonData != null ) {

						// ボタンを非表示にする.
						eButtonData.SetActive( false );
					}

					// ガチャを引くボタンがnullでなかったら.
					if ( eButtonScout != null ) {
						eButtonScout.gameObject.SetActive( true );
					}

					// ガチャアイテムのカテゴリ情報があったら.
					if (itemData != null) {
						// 監督.
						if ( ScoutScene.IsCategoryCoach( ref itemData ) ) {
							if ( eCoach != null ) {
								// Coach and trainer items use their own models, so the flat item
								// image is hidden for them.
								eCoach.Init( itemId );
							}
							if ( eImageItem != null ) {
								eImageItem.gameObject.SetActive( false );
							}
						}
						// トレーナー.
						else if ( ScoutScene.IsCategoryTrainer( ref itemData ) ) {
							if ( eTrainer != null ) {
								eTrainer.Init( itemId );
							}
							if ( eImageItem != null ) {
								eImageItem.gameObject.SetActive( false );
							}
						}
					}
					itemData = null;
				}
			}

			// モデルの大きさを更新する.
			if ( m_pickupPlayer != null && m_pickupPlayer.commonData != null ) {
				// A footballer's model size decides which camera frames it, for example
				// model_body_size 2 selects eLayer0Camera[2].
				m_pickupScale = m_pickupPlayer.commonData.model_body_size;
			}
			else {
				m_pickupScale = 1;
			}
			if ( eLayer0Camera != null ) {
				for ( int i = 0; i < eLayer0Camera.Length; i++ ) {
					if ( eLayer0Camera[ i ] != null ) {
						// Every camera is switched off first, so a scale outside the array leaves
						// no layer-0 camera active.
						eLayer0Camera[ i ].gameObject.SetActive( false );
					}
				}
				if ( 0 <= m_pickupScale && m_pickupScale < eLayer0Camera.Length ) {
					if ( eLayer0Camera[ m_pickupScale ] != null ) {
						eLayer0Camera[ m_pickupScale ].gameObject.SetActive( true );
						if ( eLayer0 != null ) {
							// The enabled camera also becomes the world camera of the 3D canvas,
							// keeping that canvas drawn through the camera that matches the model
							// size.
							eLayer0.worldCamera = eLayer0Camera[ m_pickupScale ];
						}
					}
				}
			}

			// ステータス情報のnullチェックを行う.
			if ( eStatus != null && m_pickupUnits != null && m_pickupUnits.Count > m_gachaIndex && m_pickupUnits[ m_gachaIndex ] != null ) {
				// The status panel is refreshed with the same pickup unit whenever the candidate
				// changes.
				eStatus.Init( m_pickupUnits[ m_gachaIndex ] );
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// ビジー中かどうかを取得します.
		/// </summary>
		/// <returns>
		/// trueだったらビジー中.
		/// falseだったらビジー中じゃない.
		/// </returns>
		private bool isBusy() {
			// Only IDLE counts as not busy. OUT, GENERATE, IN and SCOUT all block input.
			return ( m_state == State.IDLE ) ? false : true;
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// コスト情報を設定します.
		/// </summary>
		/// <param name="index">引数の配列設定します.</param>
		/// <param name="item_data">アイテムのデータを設定します.</param>
		/// <param name="cost">コストを設定します.</param>
		private void setCostInfo(int index, ref ItemData item_data, int cost) {

			// 該当するデータが存在していたら.
			if (item_data != null) {

				// コストの画像が存在していたら.
				if ( eCost[ index ].image != null ) {
					// The slot's icon comes from the cost item, and the slot is made visible even
					// if it was hidden by an earlier gacha.
					eCost[ index ].image.texture = item_data.LoadIcon();
					eCost[ index ].image.gameObject.SetActive( true );
				}
				// コストのテキストが存在していたら.
				if ( eCost[ index ].text != null ) {
					int count = 0;
					// Stays empty for game points, money and medals. Only tickets fill it with an
					// owned-count string, so the final cost text shows the held amount only for
					// tickets.
					string text = string.Empty;

					// Userデータを取得する.
					UserData userData = GameStateManager.mUserData.mValue;

					// ゲームポイント.
					if ( ScoutScene.IsCategoryGamePoint( ref item_data ) ) {
						if ( userData != null ) {
							// ゲームポイントを設定する.
							count = userData.game_point;
						}
					}
					// マネー.
					else if ( ScoutScene.IsCategoryMoney( ref item_data ) ) {
						// Money counts free and paid money together.
						if ( userData != null ) {
							// 持ちマネーを設定する.
							count = userData.free_money + userData.toll_money;
						}
					}
					// メダル.
					else if ( ScoutScene.IsCategoryMedal( ref item_data ) ) {
						if ( userData != null ) {
							// メダルを設定する.
							count = userData.medal;
						}
					}
					// その他.
					else {

						// チケットを取得する.
						count = eScoutScene.GetTicketNum( (int)item_data.category );

						// 持ってるチケット数.
						text = String.Format( TextDataManager.Change( "MSG_GACHA_T_MAIN_13_HAVE" ), count.ToString() );
					}

					// コスト情報を設定する.
					eCost[ index ].text.text = String.Format( TextDataManager.Change( "MSG_GACHA_T_MAIN_13" ), cost.ToString(), text );
				}
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// バッジ更新処理.
		/// </summary>
		public void BadgeUpdate() {
	
			// メッセンジャーを取得する.
			Messanger user = eScoutScene.GetMessanger();
			// Without a messenger the badges are left as they are.
			if (user == null) {
				return;
			}

			// バッジ情報を更新する.
			if (m_schedule != null && m_step != null && m_schedule.retry_num > 1) {
				// Unlike generate, this refresh only updates the badges. The limit notice is
				// hidden once the transaction key is gone, but is never turned on here.
				if (eNoticeRetry != null) {
					eNoticeRetry.SetActive(false);
				}
				if (eTextNoticeRetry != null) {
					eTextNoticeRetry.text = String.Format(TextDataManager.Change("MSG_GACHA_T_MAIN_16"), (m_schedule.retry_num - user.mRetryNum));
					if (!String.IsNullOrEmpty(eTextNoticeRetry.text) && eNoticeRetry != null) {
						eNoticeRetry.SetActive(true);
					}
				}
				// Hides the retry countdown after the retry transaction ends.
				if (user.mTransactionKey == null && eNoticeLimit != null) {
					eNoticeLimit.SetActive(false);
				}
			}
			else if (m_schedule != null && m_step != null && m_schedule.step_num > 1) {
				if (eNoticeRetry != null) {
					eNoticeRetry.SetActive(false);
				}
				if(eTextNoticeRetry != null) {
					eTextNoticeRetry.text = m_step.badge_text;
					if (!String.IsNullOrEmpty(eTextNoticeRetry.text) && eNoticeRetry != null) {
						eNoticeRetry.SetActive(true);
					}
				}
				// Once the step equals PLANE_STEP, the step countdown is hidden.
				if (m_step.step == GachaStepsData.PLANE_STEP && eNoticeLimit != null) {
					eNoticeLimit.SetActive(false);
				}
			}
			else {
				if (eNoticeRetry != null) {
					eNoticeRetry.SetActive(false);
				}
				if (eNoticeLimit != null) {
					eNoticeLimit.SetActive(false);
				}
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// チュートリアル用にガチャを引くボタンを設定する
		/// </summary>
		public void LockTutorial() {

			// チュートリアル用のボタンを用意
			GameObject buttonObj = eScoutTutorial.SetButton(eButtonScout.gameObject, eLayer4, true);

			// ボタンが押されたら、スキップボタンのコピーを無効にする
			Button button = buttonObj.GetComponent<Button>();
			// When the tutorial copy of the scout button is pressed, the button on the copied skip
			// object is disabled, so skipping is no longer possible after the draw starts.
			button.onClick.AddListener(() => { 
				GameObject obj = TutorialManager.mInstance.GetCopySkipButtonObj();
				if(obj != null) {
					obj.transform.Find("TutorialSkip_Btn").GetComponent<Button>().enabled = false;
				}
			});

			// チュートリアル中はガチャ回数オブジェクトを表示しない
			if (eObjectNumScout != null) {
				// Hidden during the tutorial. generate turns it on again only if the draw count is
				// above zero.
				eObjectNumScout.gameObject.SetActive(false);
			}
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// Resetを行います.
		/// </summary>
		public void Reset() {
			// Sets the state back to IDLE without clearing data. This is how the screen leaves
			// SCOUT and accepts input again.
			m_state = State.IDLE;
		}

		//========================================
		//
		//========================================
		/// <summary>
		/// 情報をクリアします.
		/// </summary>
		private void clear() {

			// アイテムの画像がnullでなかったら.
			if ( eImageItem != null ) {

				// テクスチャをリセットする.
				eImageItem.material.mainTexture = null;
			}

			// 背景の画像がnullでなかったら.
			if ( eImageBgEffect != null ) {
				// Texture references are dropped so the assets they point to can be released.
				eImageBgEffect.texture = null;
			}

			// リトライ通知のテキストがnullでなかったら.
			if ( eTextNoticeRetry != null ) {
				eTextNoticeRetry.text = String.Empty;
			}

			// 引いた回数情報のテキストがnullでなかったら.
			if ( eTextNumScout != null ) {
				eTextNumScout.text = String.Empty;
			}

			// レアリティの画像がnullでなかったら.
			if ( eImageRarity != null ) {
				eImageRarity.texture = null;
			}
			// Setting -1 means the next footballer candidate always reloads its rarity texture,
			// even if it has the same rarity as before.
			m_pickupRarityID = -1;

			// 選手が出る情報のテキストがnullでなかったら.
			if ( eTextPlayerLineUp != null ) {
				eTextPlayerLineUp.text = String.Empty;
			}

			// 選手のテキストがnullでなかったら.
			if ( eTextPlayerLineUpInfo != null ) {
				eTextPlayerLineUpInfo.text = String.Empty;
			}

			// アイテムが出る情報のテキストがnullでなかったら.
			if ( eTextItemLineUp != null ) {
				eTextItemLineUp.text = String.Empty;
			}

			// アイテムのテキストがnullでなかったら.
			if ( eTextItemLineUpInfo != null ) {
				eTextItemLineUpInfo.text = String.Empty;
			}

			// コスト情報のテキストがnullでなかったら.
			if ( eTextCostInfo != null ) {
				eTextCostInfo.text = String.Empty;
			}

			// 「または」のテキストがnullでなかったら.
			if ( eTextCostOr != null ) {
				eTextCostOr.text = String.Empty;
			}

			// コストがnullでなかったら.
			if ( eCost != null ) {
				for ( int i = 0; i < eCost.Length; i++ ) {
					if ( eCost[ i ].image != null ) {
						eCost[ i ].image.texture = null;
					}
				}

				for ( int i = 0; i < eCost.Length; i++ ) {
					if ( eCost[ i ].text != null ) {
						eCost[ i ].text.text = String.Empty;
					}
				}
			}

			// チケットを優先して使うのテキストがnullでなかったら.
			if ( eTextCostTicket != null ) {
				eTextCostTicket.text = String.Empty;
			}


			// スケジュールの情報があったらnullにする.
			m_schedule = null;

			// ステップの情報があったらnullにする.
			m_step = null;

			// 抜き出した候補のデータnullにする.
			if (m_pickupUnits != null) {
				// With the list gone, Next and Prev no longer change anything and generate_pickup
				// has nothing to build.
				m_pickupUnits = null;
			}

			// 選手情報が存在していたら.
			if ( m_pickupPlayer != null ) {
				// The member data is nulled before the reference itself is dropped.
				m_pickupPlayer.pcData = null;
				m_pickupPlayer.commonData = null;
				m_pickupPlayer.dynamicData = null;
				m_pickupPlayer.levelData = null;
				m_pickupPlayer = null;
			}

			// アバターが存在していたら.
			if ( m_pickupAvatar != null ) {
				// Same clean-up order as ClickDataButton: clean the avatar, destroy its object,
				// then drop the reference.
				m_pickupAvatar.CleanAvatar( PlayerAvatar.AvatarController.AccessFlag.Normal );
				Destroy( m_pickupAvatar.gameObject );
				m_pickupAvatar = null;
			}
		}

		//========================================
		//========================================
		/// <summary>
		/// コスト情報を定義する構造体.
		/// </summary>
		[Serializable]
		public struct Cost {

			/// <summary>
			/// 画像情報.
			/// </summary>
			public RawImage image;

			/// <summary>
			/// テキスト情報.
			/// </summary>
			public Text text;
		}

		//========================================
		//========================================
		/// <summary>
		/// 状態を定義した列挙.
		/// </summary>
		private enum State {
			/// <summary>
			/// 一般.
			/// </summary>
			IDLE,

			/// <summary>
			/// スライドアウト.
			/// </summary>
			OUT,

			/// <summary>
			/// 生成.
			/// </summary>
			GENERATE,
			/// <summary>
			/// スライドイン.
			/// </summary>
			IN,
			/// <summary>
			/// ガチャ.
			/// </summary>
			SCOUT,

			/// <summary>
			/// 数.
			/// </summary>
			NUM,
		}
	}
}
