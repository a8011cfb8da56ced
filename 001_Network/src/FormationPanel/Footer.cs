using UnityEngine;
using UnityEngine.UI;

namespace FormationPanel
{
	/// <summary>
	/// PlayerPanelFormationのフッター部クラス
	/// レア表示レベルと名前をトグルする
	/// </summary>
	public class Footer : MonoBehaviour
	{
		public GameObject	eStar;				//!< フッター部の星
		public GameObject	eRare;				//!< フッター部レア表示オブジェクト
		public GameObject	eSpeciality;		//!< 特化表示オブジェクト
		public GameObject	eName;				//!< フッター部名前表示オブジェクト
		
		private Text		m_rareLabel;		//!< レア表示テキスト
		private Text		m_nameLabel;		//!< 名前表示テキスト

		/// <summary>
		/// Defaults to the name view until SetShowType is called.
		/// </summary>
		private Type		m_showType 			= Type.Name;		//!< 表示モード
		private bool		m_isExistSpeciality	= false;			//!< 特化表示データがあるかどうか

		//! フッター部の表示モードのEnumクラス
		public enum Type
		{
			Invalid		= -1,		//!< 無効
			Rare,					//!< レア表示
			Name,					//!< 名前表示
			/// <summary>
			/// Only Rare and Name change the labels; Invalid and All leave them as they are and
			/// hide the speciality.
			/// </summary>
			All,
		}
		
		/// <summary>
		/// フッターのレアラベル
		/// </summary>
		private Text RareLabel {	get { if ( m_rareLabel == null ) m_rareLabel = GetTextObj( eRare ); return m_rareLabel; } }
		/// <summary>
		/// 名前のラベル
		/// </summary>
		private Text NameLabel {	get { if ( m_nameLabel == null ) m_nameLabel = GetTextObj( eName ); return m_nameLabel; } }
		
		/// <summary>
		/// オブジェクトからテキストを取得
		/// </summary>
		private Text GetTextObj( GameObject _obj )
		{
			if( _obj!=null ) return _obj.GetComponent<Text>();
			return null;
		}
		
		/// <summary>
		/// フッターのパラメーター
		/// </summary>
		/// <param name="player">表示選手のデータ</param>
		public void SetParam( Player player )
		{
			if ( player != null )
			{
				//! フッターのレア（○○）の表示
				string str = TextDataManager.Change( "MSG_FORMATION_T_HUMBNAIL_RARE" );
				RareLabel.text = string.Format( str, player.mRarityCount );
				//! フッターの（名前）の表示
				str = TextDataManager.Change( "MSG_COMMON_T_PLAYERNAME" );
				NameLabel.text = string.Format( str, player.mName, player.mPlayingYear );
				//! (特化)の表示
				if( eSpeciality != null )
				{
					// The flag records whether a short rarity image could be set, and it decides
					// the speciality visibility in every later SetShowType.
					m_isExistSpeciality = GameCommonManager.SetRarityShortImage( eSpeciality, player.mRarityType );
					eSpeciality.SetActive( isVisibleSpeciality() );
				}
			}
		}
		
		/// <summary>
		/// 表示レベルを設定
		/// </summary>
		public void SetShowType( Type type )
		{
			m_showType = type;
			
			switch( m_showType )
			{
				//! レア表示なら星のオブジェクトを表示
				case Type.Rare:	eStar.SetActive( true ); RareLabel.gameObject.SetActive( true ); NameLabel.gameObject.SetActive( false ); break;
				
				//! 名前表示なら星のオブジェクトを非表示
				case Type.Name:	eStar.SetActive( false ); RareLabel.gameObject.SetActive( false ); NameLabel.gameObject.SetActive( true ); break;
			}
			
			// eSpeciality is used here with the same null check that SetParam has.
			if( eSpeciality != null ) eSpeciality.SetActive( isVisibleSpeciality() );
		}

		/// <summary>
		/// 特化表示が可能なら表示、不可能なら非表示
		/// </summary>
		/// <returns>The speciality.</returns>
		private bool isVisibleSpeciality()
		{
			// The speciality shows only in the Rare view and only when SetParam found an image.
			return ( m_showType == Type.Rare && m_isExistSpeciality ) ? true : false;
		}

		/// <summary>
		/// Copies the state only, without touching the objects; call SetShowType afterwards to
		/// apply it.
		/// </summary>
		public void CopySetting( Footer origin )
		{
			if( origin == null ){ return; }

			m_showType			= origin.m_showType;
			m_isExistSpeciality = origin.m_isExistSpeciality;
		}
	}
}
