/*
 * Shows one SNS friend as a panel. SetSnsUserData stores the user records and fills the texts,
 * icon, division and buttons from them. The click handlers pass the same records back to the
 * CanvasFriend given through SetCanvasFriend, and until that canvas is set, each handler does
 * nothing. The friendship value decides the layout: 3 shows the link icon and hides both
 * profile-visibility buttons, and 0 shows the friend-request button. The icon helpers let a caller
 * fetch the RawImage and put a downloaded texture on it.
 */
using System;
using FriendList;
using A;

using UnityEngine.UI;
using UnityEngine;
using TownData;
using RestAPI;

namespace FriendList
{
	public class SnsFriendImageWindow : MonoBehaviour{
		public Text e_TextSnsName = null; //SNS名前
		public Text e_TextClubName = null; //クラブ名
		public Text e_TextClubLevel = null; //クラブレベル
		public GameObject e_ObjDivision = null; //ランク
		public Text e_TextLastTime = null; //最終プレイ時間表示
		public Text e_TextLastTimeValue = null; //最終プレイ時間表示
		
		public GameObject e_LinkIcon = null;
		public GameObject e_SnsIcon = null; //SNSプロフィール画像
		public GameObject e_ObjApplyingBtn = null; //変更申請ボタンオブジェクト
		public GameObject e_ObjDisplayNgBtn = null; //非表示にするボタンオブジェクト
		public GameObject e_ObjDisplayOkBtn = null;//表示にするボタンオブジェクト

		private CanvasFriend m_canvasFriend = null; //キャンバスフレンド

		/// <summary>
		/// These start as empty objects, so the getter and the handlers have a value before
		/// SetSnsUserData runs.
		/// </summary>
		private SnsFriend m_snsuserInfo = new SnsFriend();
		private OtherUser m_userInfo = new OtherUser();


		//******************************************
		//		public 関数
		//******************************************

		/// <summary>
		/// 参照を貰う
		/// </summary>
		/// <param name="canvas_friend">参照するキャンバスフレンド</param>
		public void SetCanvasFriend( CanvasFriend canvas_friend )
		{
			// Only the first non-null canvas is kept, and later calls leave it unchanged.
			if (m_canvasFriend == null)
			{
				m_canvasFriend = canvas_friend;

			}
		}

		/// <summary>
		/// テクスチャを解放する
		/// </summary>
		public void DestroyTexture()
		{

		}

		/// <summary>
		/// プロフィール表示ボタン
		/// </summary>
		public void OnClickProfile()
		{
			if( m_canvasFriend != null)
			{
				// The decide sound plays only once sounds are loaded; the canvas call runs either
				// way.
				if( Sound.mIsSoundLoad )
				{
					Sound.PlayDecideSE();
				}

				// ソーシャルユーザー情報を渡してSNSプロフィール表示を開始する
				m_canvasFriend.SNSDispProfileFriendship( m_userInfo, m_snsuserInfo );

			}
		}

		/// <summary>
		/// 非表示にするボタン
		/// </summary>
		public void OnClickNoDisplay()
		{
			if( m_canvasFriend != null)
			{
				if( Sound.mIsSoundLoad )
				{
					Sound.PlayDecideSE();
				}

				// This false, against true in OnClickDisplay, is the only difference between the
				// two handlers.
				m_canvasFriend.SNSFriendPanelNoDisp( m_snsuserInfo, false );

			}
		}

		/// <summary>
		/// 表示するボタン
		/// </summary>
		public void OnClickDisplay()
		{
			if( m_canvasFriend != null)
			{
				if( Sound.mIsSoundLoad )
				{
					Sound.PlayDecideSE();
				}

				m_canvasFriend.SNSFriendPanelNoDisp( m_snsuserInfo, true );

			}
		}

		/// <summary>
		/// SNSフレンド申請押下
		/// </summary>
		public void OnClickPropose()
		{
			if( m_canvasFriend != null)
			{
				if( Sound.mIsSoundLoad )
				{
					Sound.PlayDecideSE();
				}
				
				// ソーシャルユーザー情報を渡してSNSフレンド申請を開始する
				m_canvasFriend.SNSApplicationFriendship( m_snsuserInfo,m_userInfo );

			}
		}

		/// <summary>
		/// SNSユーザー情報を配置
		/// </summary>
		public void SetSnsUserData( SnsFriend snsuser_info, OtherUser userInfo )
		{
			m_snsuserInfo = snsuser_info;
			m_userInfo = userInfo;
			// Rebuilds every display field from the new records. A null snsuser_info would throw
			// here, because the refresh reads its fields without a null check.
			updateSnsUserInfoDisp();

		}

		/// <summary>
		/// SNSユーザー情報を返す(フレンド申請時に使用する)
		/// </summary>
		/// <returns></returns>
		public SnsFriend GetSnsUserData()
		{	
			return m_snsuserInfo;
		}


		//******************************************
		//		private 関数
		//******************************************
		/// <summary>
		/// ユーザー情報を反映する
		/// </summary>
		private void updateSnsUserInfoDisp()
		{
			// 名前
			if (e_TextSnsName != null)
			{
				e_TextSnsName.text = string.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_CLUBNAME"), m_snsuserInfo.social_data.name);
			}
			// クラブ名
			if (e_TextClubName != null)
			{
				e_TextClubName.text = string.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_CLUBNAME"), m_snsuserInfo.club_name);
			}

			if( e_TextLastTime != null )
			{
				e_TextLastTime.text = TextDataManager.Change("MSG_COMMON_T_FINALPLAY");
			}

			// DateTime.Parse throws if played_at is null or not a date, and this runs even when
			// e_TextLastTimeValue is null.
			DateTime play_time = LocalTimeZone.ConvertToLocalTime(DateTime.Parse(m_snsuserInfo.played_at));
			string play_date = play_time.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
			string play_hour = play_time.ToString(GameCommonManager.GetHMS(false));

			// 最終プレイ時間
			if (e_TextLastTimeValue != null)
			{
				e_TextLastTimeValue.text = string.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_FINALPLAY"), 
					play_date, play_hour);
			}

			// ディビジョン
			if ( e_ObjDivision != null )
			{
				// The division image is set only when division display is enabled and more than
				// one division exists. Otherwise the object is hidden, so a Count of 1 hides it.
				bool is_disp_division = (!GameStateManager.IsDisableDivision) && (DivisionDataManager.Count > 1);
				if( is_disp_division == true )
				{	// ロールインターバル中はディビジョン無しを表示
					GameCommonManager.SetDivisionImage( e_ObjDivision, m_snsuserInfo.division_id );
				}
				e_ObjDivision.SetActive( is_disp_division );
			}

			// クラブレベル
			if (e_TextClubLevel != null)
			{
				e_TextClubLevel.text = string.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"),
					m_snsuserInfo.level);
			}

			// Only friendship 3 turns the link icon on; every other value turns it off.
			if (m_snsuserInfo.friendship == 3)
			{
				if (e_LinkIcon != null)
				{
					e_LinkIcon.SetActive(true);
				}
			}
			else
			{
				if (e_LinkIcon != null)
				{
					e_LinkIcon.SetActive(false);
				}
			}

			// プロフィール表示ボタンのテキストを更新する
			updateSnsUserDispSwitch();

			// フレンド申請ボタン
			if ( e_ObjApplyingBtn != null )
			{
				// Only friendship 0 offers the request button, and its label is reloaded from text
				// data on each refresh.
				if (m_snsuserInfo.friendship == 0)
				{
					e_ObjApplyingBtn.GetComponentInChildren<Text>().text = TextDataManager.Change("MSG_COMMON_B_REQUEST_FRIEND");
					e_ObjApplyingBtn.SetActive(true);
				}
				else
				{
					e_ObjApplyingBtn.SetActive(false);
				}
			}
			
		}

		/// <summary>
		/// プロフィール公開の設定を反映する
		/// </summary>
		private void updateSnsUserDispSwitch()
		{
			// フレンドの場合、プロフィール公開の設定は重要ではないので、処理は行わない
			if ( m_snsuserInfo.friendship == 3 )
			{	
				if( e_ObjDisplayNgBtn != null )
				{
					e_ObjDisplayNgBtn.SetActive( false );
				}

				if( e_ObjDisplayOkBtn != null )
				{
					e_ObjDisplayOkBtn.SetActive( false );
				}

				return;
			}

			// 非表示設定『されていない』場合は、『非表示にする』ボタンを表示
			// 参照：SNS連携API.doc Enum.是非フラグ
			//       ０：YES（非表示ではない）
			//			ローカル表示：左記の通り
			//			他クラブ表示：プロフィール表示を許可する
			if( m_snsuserInfo.social_data.is_disable == 0 )
			{
				if( e_ObjDisplayNgBtn != null )
				{
					e_ObjDisplayNgBtn.GetComponentInChildren<Text>().text = TextDataManager.Change("MSG_SNS_FRIEND_LIST_05");	// 非表示にする

					e_ObjDisplayNgBtn.SetActive( true );
				}

				if( e_ObjDisplayOkBtn != null )
				{
					e_ObjDisplayOkBtn.SetActive( false );
				}
			}
			// 非表示設定『されている』場合は、『表示にする』ボタンを表示
			// 参照：SNS連携API.doc Enum.是非フラグ
			//       １：NO（非表示にしている）
			//			ローカル表示：非表示
			//			他クラブ表示：プロフィール表示を許可しない
			else
			{
				if( e_ObjDisplayNgBtn != null )
				{
					e_ObjDisplayNgBtn.SetActive( false );
				}

				if( e_ObjDisplayOkBtn != null )
				{
					e_ObjDisplayOkBtn.GetComponentInChildren<Text>().text = TextDataManager.Change("MSG_SNS_FRIEND_LIST_06");	// 表示にする

					e_ObjDisplayOkBtn.SetActive( true );
				}
			}
		}

		/// <summary>
		/// アイコンコンポーネントを取得する
		/// </summary>
		public RawImage SnsUserIconComponentGet()
		{

			// e_SnsIcon must be set here, and GetComponent returns null if it has no RawImage.
			RawImage sepiaTone = e_SnsIcon.GetComponent<RawImage>();
			return sepiaTone;
		}

		/// <summary>
		/// アイコンを表示させる
		/// </summary>
		public void SnsUserIconComponentSet(
			WWW _sns_www,
			RawImage _rawImage)
		{
			// The WWW should have finished downloading first; textureNonReadable gives a texture
			// whose pixels script can't read back.
			_rawImage.texture = _sns_www.textureNonReadable;
		}
	}
}
