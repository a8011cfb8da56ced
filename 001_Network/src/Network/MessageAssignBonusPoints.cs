/*
 * Spends bonus points on one owned footballer's abilities and keeps the footballer record the
 * server sends back. The constructor only stores the footballer ID and seventeen optional
 * per-ability amounts. SendContent copies them into the request dictionary, and
 * CallbackNetworkContent parses the reply into mOwnedFootballer. An ability passed as null is left
 * out of the request entirely rather than sent as zero, so a caller can touch just the abilities
 * it changes.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ボーナスポイントを割り振るメッセージ
	/// </summary>
	public class MessageAssignBonusPoints : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// 更新されたフットボーラー
		/// </summary>
		public OwnedFootballerData mOwnedFootballer { get; private set; }
	#endregion
	
	 #region Variables
		// フットボーラーID
		private int	m_userFootballerId;
		// 決定力
		private System.Nullable<int> m_abilityFinish;
		// Heading
		private System.Nullable<int> m_abilityHeading;
		// Ball control
		private System.Nullable<int> m_abilityControl;
		// Assist
		private System.Nullable<int> m_abilityAssist;
		// Vision
		private System.Nullable<int> m_abilityVision;
		// Defense
		private System.Nullable<int> m_abilityDeffense;
		// Tackle
		private System.Nullable<int> m_abilityTackle;
		// Kick power
		private System.Nullable<int> m_abilityKickPower;
		// Kick precision
		private System.Nullable<int> m_abilityKickAccuracy;
		// Speed
		private System.Nullable<int> m_abilitySpeed;
		// Toughness
		private System.Nullable<int> m_abilityToughness;
		// Stamina
		private System.Nullable<int> m_abilityStamina;
		// Saving
		private System.Nullable<int> m_abilitySaving;
		// Jump
		private System.Nullable<int> m_abilityJump;
		// Positioning
		private System.Nullable<int> m_abilityPositioning;
		// Reaction
		private System.Nullable<int> m_abilityReaction;
		// Coaching
		private System.Nullable<int> m_abilityCoaching;
		#endregion

		/// <summary>
		/// ボーナスを割り振る
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		/// <param name="user_footballer_id">ボーナスポイントを割り振るフットボーラー</param>
		/// <param name="finish">決定力に振り分けるボーナスポイント</param>
		/// <param name="heading">Headingに振り分けるボーナスポイント</param>
		/// <param name="control">Ball control</param>
		/// <param name="assist">Assist</param>
		/// <param name="vision">Vision</param>
		/// <param name="deffence">Defense</param>
		/// <param name="tackle">Tackle</param>
		/// <param name="kickPower">Kick power</param>
		/// <param name="kickAccuracy">Kick precision</param>
		/// <param name="speed">Speed</param>
		/// <param name="toughness">Toughness</param>
		/// <param name="stamina">Stamina</param>
		/// <param name="saving">Saving</param>
		/// <param name="jump">Jump</param>
		/// <param name="positioning">Positioning</param>
		/// <param name="reaction">Reaction</param>
		/// <param name="coaching">Coaching</param>
		public MessageAssignBonusPoints( MessageCallback callback, int user_footballer_id, int? finish, int? heading, int? control, int? assist, int? vision, int? deffence, int? tackle, int? kickPower, int? kickAccuracy, int? speed, int? toughness, int? stamina, int? saving, int? jump, int? positioning, int? reaction, int? coaching )
			: base( Common.ApiType.AssignBonusPoints, callback )
		{
			// Values are only stored here, with no range or sign check on the client, so a
			// negative or oversized amount reaches the request exactly as given.
			m_userFootballerId = user_footballer_id;
			m_abilityFinish = finish;
			m_abilityHeading = heading;
			m_abilityControl = control;
			m_abilityAssist = assist;
			m_abilityVision = vision;
			m_abilityDeffense = deffence;
			m_abilityTackle = tackle;
			m_abilityKickPower = kickPower;
			m_abilityKickAccuracy = kickAccuracy;
			m_abilitySpeed = speed;
			m_abilityToughness = toughness;
			m_abilityStamina = stamina;
			m_abilitySaving = saving;
			m_abilityJump = jump;
			m_abilityPositioning = positioning;
			m_abilityReaction = reaction;
			m_abilityCoaching = coaching;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			// If GetCheckData yields null, none of the fields below are added, yet the method
			// still returns true.
			data = GetCheckData();
			if( data != null )
			{
				// The footballer ID is always sent, but each ability after it is added only when
				// its nullable holds a value. For example, finish 3 and heading null send
				// "ability_finish" = 3 and no "ability_heading" key at all.
				data.Add( "user_footballer_id", m_userFootballerId);
				if ( m_abilityFinish.HasValue )
				{
					data.Add ("ability_finish", m_abilityFinish.Value);
				}
				if ( m_abilityHeading.HasValue )
				{
					data.Add ("ability_heading", m_abilityHeading.Value);
				}
				if ( m_abilityControl.HasValue )
				{
					data.Add ("ability_control", m_abilityControl.Value);
				}
				if ( m_abilityAssist.HasValue )
				{
					data.Add ("ability_assist", m_abilityAssist.Value);
				}
				if ( m_abilityVision.HasValue )
				{
					data.Add ("ability_vision", m_abilityVision.Value);
				}
				if ( m_abilityDeffense.HasValue )
				{
					// Only the string literal decides the key put in the request; the field and
					// parameter names have no effect on it.
					data.Add ("ability_deffense", m_abilityDeffense.Value);
				}
				if ( m_abilityTackle.HasValue )
				{
					data.Add ("ability_tackle", m_abilityTackle.Value);
				}
				if ( m_abilityKickPower.HasValue )
				{
					data.Add ("ability_kick_power", m_abilityKickPower.Value);
				}
				if ( m_abilityKickAccuracy.HasValue )
				{
					data.Add ("ability_kick_accuracy", m_abilityKickAccuracy.Value);
				}
				if ( m_abilitySpeed.HasValue )
				{
					data.Add ("ability_speed", m_abilitySpeed.Value);
				}
				if ( m_abilityToughness.HasValue )
				{
					data.Add ("ability_toughness", m_abilityToughness.Value);
				}
				if ( m_abilityStamina.HasValue )
				{
					data.Add ("ability_stamina", m_abilityStamina.Value);
				}
				if ( m_abilitySaving.HasValue )
				{
					data.Add ("ability_saving", m_abilitySaving.Value);
				}
				if ( m_abilityJump.HasValue )
				{
					data.Add ("ability_jump", m_abilityJump.Value);
				}
				if ( m_abilityPositioning.HasValue )
				{
					data.Add ("ability_positioning", m_abilityPositioning.Value);
				}
				if ( m_abilityReaction.HasValue )
				{
					data.Add ("ability_reaction", m_abilityReaction.Value);
				}
				if ( m_abilityCoaching.HasValue )
				{
					data.Add ("ability_coaching", m_abilityCoaching.Value);
				}
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// A failed call returns before any parsing, leaving mOwnedFootballer at its earlier
			// value, which is null on a fresh message.
			if( success == false ) { return false; }
			
			OwnedFootballerData ownedFootballer = null;
			// The footballer is read from the "user_footballer" key into a local first, so a
			// failed parse returns false without overwriting the property.
			if (!JsonHelper.FromJson<OwnedFootballerData>( data, out ownedFootballer, "user_footballer"))
			{
				return false;
			}
			// The private setter means this assignment is the only writer, so callers should read
			// the property only after a successful reply.
			mOwnedFootballer = ownedFootballer;
			
			return true;
		}
	}
}
