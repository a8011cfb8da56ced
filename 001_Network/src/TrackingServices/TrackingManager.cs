/*
 * Forwards game events to tracking services through one persistent TrackingManager. Reading
 * sInstance creates the object if none exists; Awake keeps only the first instance, and setUp
 * registers an ITrackingEventDelegate for each enabled service flag, which with m_enableServices
 * fixed to ADJUST is the Adjust one. Init must then be called to initialise each registered
 * service. Each TrackEvent method maps its game values to a TrackingEvents value, and trackEvents
 * sends it, with optional parameters, to every registered service.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TrackingServices
{
	public class TrackingManager : MonoBehaviour
	{
		#region define / enum
		/// <summary>
		/// Bit flags, so enabled services can be combined with | and tested with &amp;.
		/// </summary>
		public enum Services{
			NONE							= 0,
			ADJUST							= 0x01 << 0,
		}
		#endregion
		
		#region property
		/// <summary>
		/// Fixed to ADJUST, which makes every checkEnableServices(ADJUST) test true.
		/// </summary>
		private Services m_enableServices
		{
			get{
				return Services.ADJUST;
			}
		}
		#endregion
		
		#region static member
		private static TrackingManager s_instance;
		#endregion
		
		#region public member
        /// <summary>
        /// When no instance exists, AddComponent runs the new component's Awake at once, which
        /// stores it in s_instance and registers services, and that same component is returned.
        /// </summary>
        public static TrackingManager sInstance
		{
			get{
				
				if( s_instance == null ){
					// 該当したものが見つからなかった
					GameObject o = new GameObject( "TrackingManager" );
					return o.AddComponent<TrackingManager>();
				}
					
				return s_instance;
			}
		}
		#endregion
		
		#region private member
		/// <summary>
		/// Holds one delegate per service flag; assigning the same key again replaces the earlier
		/// delegate.
		/// </summary>
		private Dictionary<Services, ITrackingEventDelegate> m_services = new Dictionary<Services, ITrackingEventDelegate>();
		#endregion
		#region mono methods
		private void Awake( )
		{
			// A second manager destroys its own GameObject and skips setup, so the first stays the
			// only instance that survives scene loads.
			if( s_instance != null && s_instance != this )
			{
				GameObject.Destroy( gameObject );
				return;
			}
			
			s_instance = this;
			DontDestroyOnLoad( gameObject );
			
			setUp();
		}
		#endregion
		
		#region private methods
		private void setUp()
		{
			if (checkEnableServices (Services.ADJUST)) {
				// Registers the Adjust manager's shared instance as the delegate for ADJUST.
				m_services[ Services.ADJUST ] = AdjustManager<BelleVoAdjustManager>.s_Instance;
			}
		}
		#endregion
		#region public methods
		/// <summary>
		/// Calls Init on every delegate that setUp registered.
		/// </summary>
		public void Init()
		{
			foreach( KeyValuePair<Services, ITrackingEventDelegate> pair in m_services )
			{
				pair.Value.Init();
			}
		}
		
		/// <summary>
		/// Sends one event to every registered service and passes param, which is null by default,
		/// on unchanged.
		/// </summary>
		private void trackEvents( TrackingEvents events, Dictionary<string, object> param = null )
		{
			foreach( KeyValuePair<Services, ITrackingEventDelegate> pair in m_services )
			{
				pair.Value.TrackEvent( events, param );
			}
        }

        private bool checkEnableServices( Services service )
        {
            // True when every bit of service is enabled; for example 0x01 & 0x01 == 0x01. NONE is
            // 0, so it always passes.
            return (m_enableServices & service) == service;
        }
        #endregion

        #region トラッキングイベント送信
        /// <summary>
        /// クラブ作成時
        /// </summary>
        public void TrackEventCreateClub()
        {
            trackEvents(TrackingEvents.CREATE_CLUB);
        }

        /// <summary>
        /// チュートリアルスキップ
        /// </summary>
        public void TrackEventSkipTutorial1()
        {
            trackEvents(TrackingEvents.TUT_SKIP_1);
        }

        /// <summary>
        /// 実績
        /// </summary>
        /// <param name="achievementId"></param>
        public void TrackEventAchievement(int achievementId)
        {

            // Only achievement ids 20001 and 30001 send an event; any other id sends nothing.
            switch (achievementId)
            {
                // H29.9.22　仕様書修正によりトラッキング送信イベント変更
                // C自己記録破棄
                case 20001:
                    trackEvents(TrackingEvents.LICENCE_C);
                    break;

                // H29.9.22　仕様書修正によりトラッキング送信イベント変更
                // B自己記録破棄
                case 30001:
                    if (checkEnableServices(Services.ADJUST))
                    {
                        trackEvents(TrackingEvents.LICENCE_B);
                    }
                    break;
            }
        }

        /// <summary>
        /// カップ終了時
        /// </summary>
        /// <param name="cupType"></param>
        /// <param name="phase"></param>
        public void TrackEventCupEnd(int cupType, int phase)
        {
            // An event is sent only for cupType 4 or 5, and only when phase is 2.
            switch (cupType)
            {
                case 4:
                    if (phase == 2)
                    {
                        //トラッキング送信
                        trackEvents(TrackingEvents.CUP_TUT);
                    }
                    break;
                case 5:
                    if (phase == 2)
                    {
                        //トラッキング送信
                        trackEvents(TrackingEvents.CUP_BEG);
                    }
                    break;
            }
        }

        /// <summary>
        /// 課金時
        /// </summary>
        /// <param name="price"></param>
        public void TrackEventBilling(int price, int tier, string type = "JPY")
        {
            // Starts as the generic BILLING event, and tiers 1, 3, 6, 10, 25, 50 and 54 switch to
            // their own event; so tier 6 sends BILLING_6 and tier 2 sends BILLING.
            TrackingEvents trackEvent = TrackingEvents.BILLING;

            switch (tier)
            {
                case 1:
                    trackEvent = TrackingEvents.BILLING_1;
                    break;

                case 3:
                    trackEvent = TrackingEvents.BILLING_3;
                    break;

                case 6:
                    trackEvent = TrackingEvents.BILLING_6;
                    break;

                case 10:
                    trackEvent = TrackingEvents.BILLING_10;
                    break;

                case 25:
                    trackEvent = TrackingEvents.BILLING_25;
                    break;

                case 50:
                    trackEvent = TrackingEvents.BILLING_50;
                    break;

                case 54:
                    trackEvent = TrackingEvents.BILLING_54;
                    break;
            }

            // Every billing event carries the price and the currency under the keys
            // 'BILLING_PLICE' and 'type', and the currency defaults to JPY.
            var param = new Dictionary<string, object>{
                { "BILLING_PLICE", price },
                { "type", type }
            };
            trackEvents(trackEvent, param);
        }

        /// <summary>
        /// クラブレベルアップ
        /// </summary>
        /// <param name="level">レベル</param>
        public void TrackEventClubLevelUp(int level)
        {
            // Multiples of 10 from 10 to 200 map to their own level event; for example, 40 gives
            // LEVEL_C40.
            TrackingEvents trackEvent = TrackingEvents.NONE;

            switch (level)
            {

                case 10:
                    trackEvent = TrackingEvents.LEVEL_C10;
                    break;

                case 20:
                    trackEvent = TrackingEvents.LEVEL_C20;
                    break;

                case 30:
                    trackEvent = TrackingEvents.LEVEL_C30;
                    break;

                case 40:
                    trackEvent = TrackingEvents.LEVEL_C40;
                    break;

                case 50:
                    trackEvent = TrackingEvents.LEVEL_C50;
                    break;

                case 60:
                    trackEvent = TrackingEvents.LEVEL_C60;
                    break;

                case 70:
                    trackEvent = TrackingEvents.LEVEL_C70;
                    break;

                case 80:
                    trackEvent = TrackingEvents.LEVEL_C80;
                    break;

                case 90:
                    trackEvent = TrackingEvents.LEVEL_C90;
                    break;

                case 100:
                    trackEvent = TrackingEvents.LEVEL_C100;
                    break;

                case 110:
                    trackEvent = TrackingEvents.LEVEL_C110;
                    break;

                case 120:
                    trackEvent = TrackingEvents.LEVEL_C120;
                    break;

                case 130:
                    trackEvent = TrackingEvents.LEVEL_C130;
                    break;

                case 140:
                    trackEvent = TrackingEvents.LEVEL_C140;
                    break;

                case 150:
                    trackEvent = TrackingEvents.LEVEL_C150;
                    break;

                case 160:
                    trackEvent = TrackingEvents.LEVEL_C160;
                    break;

                case 170:
                    trackEvent = TrackingEvents.LEVEL_C170;
                    break;

                case 180:
                    trackEvent = TrackingEvents.LEVEL_C180;
                    break;

                case 190:
                    trackEvent = TrackingEvents.LEVEL_C190;
                    break;

                case 200:
                    trackEvent = TrackingEvents.LEVEL_C200;
                    break;
            }

            // Any other level, such as 15, leaves NONE, and that value is still sent to every
            // service.
            trackEvents(trackEvent);
        }
        #endregion
    }
}
