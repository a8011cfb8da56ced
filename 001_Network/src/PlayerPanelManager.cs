/*
 * Fills and edits a scrolling list of player panels, with nearly every call forwarded to eScroll.
 * SetSortList rebuilds the list in the given order. SetPlayer either creates a panel from the
 * ePlayerPanel prefab or, once the scroll view's panel limit is over, hands the scroll view only
 * the Player.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 選手パネル管理基底クラス
/// </summary>
public class PlayerPanelManager : MonoBehaviour
{
	public	GameObject						ePlayerPanel;
	public	ScrollPlayerGridViewControl		eScroll;

	/// <summary>
	/// 破棄
	/// </summary>
	protected virtual void OnDestroy()
	{
		ePlayerPanel = null;
		eScroll = null;
	}

	/// <summary>
	/// The count is the scroll view's mLength.
	/// </summary>
	public int	PlayerCount{ get{ return eScroll.mLength; } }

	public void ResetList()
	{
		eScroll.Reset();
	}

	/// <summary>
	/// 並び替えられた配列の設定
	/// </summary>
	public virtual void SetSortList( GameObject[] _list )
	{
		// Clears the list first, so calling with null leaves it empty.
		eScroll.Reset();

		if(_list != null)
		{
			foreach( GameObject g in _list )
			{
				// Objects without a Player component are skipped.
				Player player = g.GetComponent<Player>();

				if(player != null)
				{
					SetPlayer(player);
				}
			}
		}
	}

	//選手の配置
	public virtual void SetPlayer(Player _player)
	{
		// Past the limit no new panel is created; only the player data is given to the scroll
		// view.
		if(eScroll.IsPanelLimitOver())
		{
			eScroll.AddPlayer(_player);
		}else{
			GameObject p = GameObject.Instantiate(ePlayerPanel) as GameObject;
			PlayerPanelBase pb = p.GetComponent<PlayerPanelBase>();
			// Uses SetPlayer's defaults: the category is kept and the frame is shown.
			pb.SetPlayer(_player);

			eScroll.AddPanel(pb);
		}
	}

	/// <summary>
	/// 選手の削除
	/// </summary>
	public virtual void DeletePlayers( List<Player> _players )
	{
		// A null list is ignored; otherwise each player is removed from the scroll view one by
		// one.
		if(_players == null)
		{
			return;
		}

		int count = _players.Count;
		for ( int i=0; i<count; ++i )
		{
			eScroll.DeletePlayer( _players[i] );
		}
	}

	public virtual void DeletePlayer( GameObject _panel )
	{
		PlayerPanelBase panel = _panel.GetComponent<PlayerPanelBase>();

		eScroll.DeletePanel( panel, false );
	}

	/// <summary>
	/// player情報取得
	/// </summary>
	public Player GetPlayer( int no ){
		return eScroll.GetPlayer(no);
	}

	/// <summary>
	/// プレイヤーのインデックスを取得
	/// </summary>
	public int GetPlayerIndex( Player _player ){
		return eScroll.GetPlayerIndex(_player);
		
	}

	/// <summary>
	/// PlayerPanelBaseを取得
	/// </summary>
	public PlayerPanelBase GetPlayerPanel( int no ){
		return eScroll.GetPlayerPanel(no);
		
	}

	/// <summary>
	/// PlayerBase情報を変更
	/// </summary>
	public bool ChangePlayer( int no, Player _player ){
		return eScroll.ChangePlayer(no, _player);
	}


}
