using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

namespace FriendList
{
	/// <summary>
	/// フレンド一覧のキャンバス．
	/// The friend screen, the friendly-match opponent list and the trade partner list share it; the
	/// mode decides the buttons of each row (FriendImageWindow). The friend screen's search lists the
	/// users found instead (friendship 0: a row's button asks for friendship). Friendship row actions
	/// run through FriendshipApplicationProcess (its confirmation and result dialogs); once it is done
	/// (the profile's friend release included) the list is asked for again. Other actions open the
	/// profile, the trade or the match.
	/// </summary>
	public class CanvasFriend : MonoBehaviour
	{
		public enum Mode
		{
			FRIENDS,			// フレンド一覧
			FRIENDLY_MATCH,		// フレンドマッチの相手選び
			TRADE,				// トレード相手選び
		}

		public GameObject	e_FriendPanelPrefab;		// FriendImageWindow
		public Transform	e_Content;
		public Text			e_TextEmpty;
		public InputField	e_InputSearch;				// 検索する招待ID（空なら条件なし）

		private Mode				m_mode = Mode.FRIENDS;
		private TradeNotify			m_tradeNotify = null;
		private CanvasTrade			m_canvasTrade = null;
		private List<GameObject>	m_panelList = new List<GameObject>();
		private SearchSetting		m_searchSetting = new SearchSetting();
		private bool				m_isProcessBusy = false;	// フレンド申請の処理中

		/// <summary>
		/// Opens the list in a mode. The trade screen hands over its notice and friends itself
		/// (SetFriendList); the other modes ask the server for the friendships.
		/// </summary>
		public void Init(Mode mode, TradeNotify trade_notify)
		{
			m_mode = mode;
			m_tradeNotify = trade_notify;
			gameObject.SetActive(true);
			clearPanels();
			if (m_mode != Mode.TRADE)
			{
				new MessageGetFriendships(callbackFriendships).Send();
			}
		}

		void Update()
		{
			// The process waits for its chat room while it is polled; when it is done the list is
			// asked for again.
			bool busy = FriendshipApplicationProcess.IsBusy();
			if (m_isProcessBusy && !busy && m_mode == Mode.FRIENDS)
			{
				new MessageGetFriendships(callbackFriendships).Send();
			}
			m_isProcessBusy = busy;
		}

		public void Uninit()
		{
			clearPanels();
			m_canvasTrade = null;
			gameObject.SetActive(false);
		}

		public void SetCanvasTrade(CanvasTrade canvas_trade)
		{
			m_canvasTrade = canvas_trade;
		}

		/// <summary>
		/// 一覧を作り直す
		/// </summary>
		public void SetFriendList(List<Friend> friends)
		{
			clearPanels();
			if (friends != null)
			{
				foreach (Friend friend in friends)
				{
					addFriendPanel(friend.other_user);
				}
			}
			if (e_TextEmpty != null)
			{
				e_TextEmpty.gameObject.SetActive(m_panelList.Count == 0);
			}
		}

		#region 行のアクション

		/// <summary>
		/// 検索ボタン：入力した招待IDのユーザー（空なら条件なしの候補）を一覧にする
		/// </summary>
		public void OnClickSearch()
		{
			Sound.PlayDecideSE();
			m_searchSetting.m_Value = e_InputSearch.text.Trim();
			m_searchSetting.m_Type = m_searchSetting.m_Value.Length > 0 ? SearchSetting.Type.INVITATION_ID : SearchSetting.Type.NONE;
			new MessageGetFriendCandidates(callbackCandidates, m_searchSetting).Send();
		}

		/// <summary>フレンド申請</summary>
		public void ApplicationFriendship(OtherUser user)
		{
			FriendshipApplicationProcess.StartPropose(user);
		}

		/// <summary>フレンド申請の承認</summary>
		public void ApprovalFriendship(OtherUser user)
		{
			FriendshipApplicationProcess.StartAccept(user);
		}

		/// <summary>フレンド申請の拒否</summary>
		public void DenialFriendship(OtherUser user)
		{
			FriendshipApplicationProcess.StartDecline(user);
		}

		/// <summary>フレンド申請の取り消し</summary>
		public void CancelFriendship(OtherUser user)
		{
			FriendshipApplicationProcess.StartWithdraw(user);
		}

		/// <summary>プロフィール（クラブ情報）</summary>
		public void DispProfileFriendship(OtherUser user)
		{
			ClubInformation.CreateInstance();
			ClubInformation.Instance.SetActive(true);
			ClubInformation.Instance.SetOtherClubInfo(user);
		}

		/// <summary>トレードを始める：トレード券の数を取り直してからトレード画面を開く</summary>
		public void TradeFriendship(OtherUser user)
		{
			if (m_canvasTrade == null)
			{
				return;
			}
			new MessageGetTrade((Core.NetworkMessage message) => {
				MessageGetTrade msg = (MessageGetTrade)message;
				if (msg.IsSuccess)
				{
					gameObject.SetActive(false);
					m_canvasTrade.Open(TradeUtil.CalcItemTotalNum(msg.mUserItemStacks), m_tradeNotify, user);
				}
				return msg.IsSuccess;
			}).Send();
		}

		/// <summary>
		/// フレンドマッチ：相手のクラブを取って試合画面へ (the match screen's kick-off builds the
		/// opponent's team from it and opens the formation, as for the other matches)
		/// </summary>
		public void CompetitionFriendship(OtherUser user)
		{
			new MessageGetFriendMatchOpponents((Core.NetworkMessage message) => {
				MessageGetFriendMatchOpponents msg = (MessageGetFriendMatchOpponents)message;
				if (msg.IsSuccess)
				{
					Opponent opponent = msg.mOpponent;
					GameStateManager.mGameMode = GameStateManager.GameMode.FriendlyMatch;
					GameStateManager.mIsFriendlyMatchType = GameStateManager.FriendlyMatchType.Friend;
					MatchSceneData.GetInstance().m_FriendlyMatchOpponentData = new OpponentData(opponent.other_user.GetConvertUserData(), opponent.user_team, opponent.user_footballers);
					MatchSceneData.GetInstance().m_OpponentOtherUser = opponent.other_user;
					SceneChanger.Instance.SceneChange(SceneChanger.SceneName.MATCH, true);
				}
				return msg.IsSuccess;
			}, user.user_id).Send();
		}

		/// <summary>SNSフレンドの表示・非表示（つながりの有効・無効）</summary>
		public void SNSFriendPanelNoDisp(SnsFriend sns_friend, bool is_disp)
		{
			sns_friend.social_data.is_disable = is_disp ? 0 : 1;
		}

		/// <summary>SNSフレンドへのフレンド申請</summary>
		public void SNSApplicationFriendship(SnsFriend sns_friend, OtherUser user)
		{
			ApplicationFriendship(user);
		}

		/// <summary>SNSフレンドのプロフィール</summary>
		public void SNSDispProfileFriendship(OtherUser user, SnsFriend sns_friend)
		{
			DispProfileFriendship(user);
		}

		#endregion

		// フレンド関係の返答から一覧を作る
		private bool callbackFriendships(Core.NetworkMessage message)
		{
			MessageGetFriendships get = (MessageGetFriendships)message;
			if (!get.IsSuccess)
			{
				return false;
			}
			List<Friend> friends = new List<Friend>();
			addFriends(friends, get.mInvited, get.mInviting, get.mFriends);
			SetFriendList(friends);
			return true;
		}

		// 検索で見つかったユーザーを一覧にする
		private bool callbackCandidates(Core.NetworkMessage message)
		{
			MessageGetFriendCandidates candidates = (MessageGetFriendCandidates)message;
			if (!candidates.IsSuccess)
			{
				return false;
			}
			List<Friend> found = new List<Friend>();
			foreach (OtherUser user in candidates.mFriendCandidates)
			{
				found.Add(new Friend { other_user = user });
			}
			SetFriendList(found);
			return true;
		}

		// 申請を受けた人、申請中の人、フレンドの順に並べる
		private void addFriends(List<Friend> list, List<Friend> invited, List<Friend> inviting, List<Friend> friends)
		{
			if (invited != null)
			{
				list.AddRange(invited);
			}
			if (inviting != null)
			{
				list.AddRange(inviting);
			}
			if (friends != null)
			{
				list.AddRange(friends);
			}
		}

		private void addFriendPanel(OtherUser user)
		{
			GameObject obj = Instantiate(e_FriendPanelPrefab) as GameObject;
			obj.transform.SetParent(e_Content, false);
			obj.SetActive(true);
			FriendImageWindow window = obj.GetComponent<FriendImageWindow>();
			window.SetCanvasFriend(this);
			window.SetMode(m_mode);
			window.SetUserData(user);
			m_panelList.Add(obj);
		}

		private void clearPanels()
		{
			foreach (GameObject panel in m_panelList)
			{
				Destroy(panel);
			}
			m_panelList.Clear();
		}
	}
}
