/*
 * Declares the menu's shared enums, its callback delegate and the badge and lock state types that
 * MenuCommon refreshes and draws. Each per-footer badge type recomputes display flags in Update
 * from badge and campaign data, and lock, close and tap-cursor flags in LockUpdate from tutorial
 * event flags in save data, later checks overriding earlier ones. UseLockMessage turns a locked
 * panel index into a dialog text key, or null. The serializable classes describe the
 * inspector-assigned objects of each sub menu row, panel and badge.
 */
#region メニュー用
using UnityEngine;
using UnityEngine.UI;
using System;


public partial class MenuCommon : MonoBehaviour
{
    /// <summary>コールバック</summary>
    public delegate void CallbackFunc();

    /// <summary>
    /// Indexes e_HeaderTutorial in SetHeaderTutorialParts, so the order has to match that inspector
    /// array.
    /// </summary>
    public enum HeaderTutorialParts
    {
        FOCUS_GAME_COST = 0,       // 試合コストハイライト
        FOCUS_TARINING_COST,        // 練習コストハイライト
        FOCUS_HALF_TIME,            // 残り時間ハイライト
        FOCUS_TEAM_POWER,           // チーム総合力ハイライト
        TAP_GAME_COST,              // 試合コストタップ箇所ハイライト
        NUM,
    }

    /// <summary>メニュータイプ</summary>
    public enum MENU_TYPE
    {
        /// <summary>
        /// Value order has to match the rows of MENU_ELEMENT_TBL, IS_FOOTER_CTRL and
        /// IS_EMBLEM_CTRL; NUM sizes the two flag arrays.
        /// </summary>
        HIDE = 0,
        TOP,
        ADVERTISE,
        FORMATION,
        MINIGAME,
        OTHER,
        OTHER_NOFOOTER,
        NORETURN_NOFOOTER,
        NUM,
    }

    /// <summary>フッターサブメニュー状態</summary>
    public enum FOOTER_SUB_MENU_STATE
    {
        /// <summary>
        /// DISABLE and ENABLE are resting states; MENU_IN, MENU_OUT, MENU_OUT_IN and AUTO_SCROLL
        /// all make isClickEnable reject taps.
        /// </summary>
        DISABLE = 0,
        MENU_IN,
        ENABLE,
        MENU_OUT,
        MENU_OUT_IN,
        AUTO_SCROLL,
    }

    /// <summary>ゲームサブメニュー</summary>
    public enum SUBMENU_GAME_PANELS
    {
        /// <summary>
        /// Values are panel ids: the NN of a FooterMenuNN child, the index into the panel array and
        /// the index the click handler receives; NUM is the panel count.
        /// </summary>
        CAREER = 0,
        CUP,
        UNION,
        FRIENDLY_MATCH,
        NUM,
    }

    /// <summary>トレーニングサブメニュー</summary>
    public enum SUBMENU_TRAINING_PANELS
    {
        DAILY = 0,
        COACH,
        ENTIRE_TRAINING,
        INDIVIDUAL_TRAINING,
        ABROAD,
        NUM,
    }

    /// <summary>チームサブメニュー</summary>
    public enum SUBMENU_TEAM_PANELS
    {
        USER_TEAM = 0,
        STOCKYARD,
        ITEM,
        SELL,
        USER,
        USER_FOOTBALLER,
        NUM,
    }

    /// <summary>スカウトサブメニュー</summary>
    public enum SUBMENU_SCOUT_PANELS
    {
        GACHA = 0,
        SHOP,
        MEDAL,
        EXCHANGE_TICKETS,
        NUM,
    }

    /// <summary>コミュニティサブメニュー</summary>
    public enum SUBMENU_COMMUNITY_PANELS
    {
        UNION = 0,
        FRIENDSHIP,
        TEACHERDISCIPLE,
        TRADE,
        NUM,
    }

    /// <summary>その他サブメニュー</summary>
    public enum SUBMENU_OTHERS_PANELS
    {
        OPTION = 0,
        CHANGEUSERTERMINAL,
        HELP,
        SUPPORT,
        ENQUETE,
        NUM,
    }

    /// <summary>ゲームメニューのバッジ・ロック情報</summary>
    public class BadgeInfoGame
    {
        /// <summary>
        /// Update sets the badge flags; LockUpdate sets the lock and close flags and m_TapCursor.
        /// </summary>
        public bool m_Event_Career;
        public bool m_AdvRegister_Cup;
        public bool m_Open_Cup;
        public bool m_AdvRegister_Union;
        public bool m_Open_Union;
        public bool m_Lock_Career;
        public bool m_Lock_Cup;
        public bool m_Lock_Union;
        public bool m_Lock_FriendlyMatch;
        public bool m_Close_Career;
        public bool m_Close_Cup;
        public bool m_Close_Union;
        public bool m_Close_FriendlyMatch;
        /// <summary>
        /// Panel id that gets the tutorial cursor, or NUM for none.
        /// </summary>
        public int m_TapCursor;

        public void Update()
        {
            // Cup badge priority: normal cup open, its entry, then regulation cup open, regulation
            // entry and challenge open; each is checked only while no earlier one matched, so open
            // and entry are never both set.
            m_Open_Cup = false;
            m_AdvRegister_Cup = false;
            if (GameStateManager.mUserBadge.is_cup_open == 1)
            {
                m_Open_Cup = true;
            }
            if (!m_Open_Cup && GameStateManager.mUserBadge.is_cup_entry_open == 1)
            {
                m_AdvRegister_Cup = true;
            }
            if (!m_Open_Cup && !m_AdvRegister_Cup)
            {
                if (GameStateManager.mUserBadge.is_regulation_cup_open == 1)
                {
                    m_Open_Cup = true;
                }
                if (!m_Open_Cup && GameStateManager.mUserBadge.is_regulation_cup_entry_open == 1)
                {
                    m_AdvRegister_Cup = true;
                }
                if (!m_Open_Cup && !m_AdvRegister_Cup && GameStateManager.mUserBadge.is_challenge_cup_open == 1)
                {
                    m_Open_Cup = true;
                }
            }

            // Master tables the career checks need are loaded when empty.
            if (DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.Count == 0)
            {
                DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.Instance.Load(-1);
            }
            if (DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Count == 0)
            {
                DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Instance.Load(-1);
            }
            if (DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.Count == 0)
            {
                DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.Instance.Load(-1);
            }
            CareerDataManager.GetInstance();

            bool isExcellenceAreaEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
            if (!isExcellenceAreaEnd)
            {
                m_Event_Career = false;
            }
            else
            {
                // Non-short-circuit |, so both the event and the campaign checks run every time.
                m_Event_Career = CareerAreasDataManager.IsCareerAreaEventOpen() | CampaignSchedulesDataManager.IsCareerCampaign();
            }

            m_AdvRegister_Union = false;
            m_Open_Union = false;
            // Union never shows an entry badge; only its open flag can be set.
            if (GameStateManager.mUserBadge.is_guild_cup_open == 1)
            {
                m_Open_Union = true;
            }
        }

        public void LockUpdate()
        {
            // Everything starts unlocked and open with no cursor, then tutorial flags add
            // restrictions.
            m_Lock_Career = false;
            m_Lock_Cup = false;
            m_Lock_Union = false;
            m_Lock_FriendlyMatch = false;
            m_Close_Career = false;
            m_Close_Cup = false;
            m_Close_Union = false;
            m_Close_FriendlyMatch = false;
            m_TapCursor = (int)SUBMENU_GAME_PANELS.NUM;

            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_FRIEND_MATCH_OPEN"))
            {
                m_Close_FriendlyMatch = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END"))
            {
                m_Lock_Cup = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END"))
            {
                m_Lock_Union = true;
            }
            // Career carries the cursor from the first gacha until the third match ends.
            if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_MATCH_3_END"))
            {
                m_TapCursor = (int)SUBMENU_GAME_PANELS.CAREER;
            }
            // During the cup description step every game panel but cup is closed and the cursor
            // moves to cup, overriding the flags above.
            if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_CUP_DESCRIPTION"))
            {
                m_Close_Career = true;
                m_Close_FriendlyMatch = true;
                m_Close_Cup = false;
                m_Close_Union = true;
                m_TapCursor = (int)SUBMENU_GAME_PANELS.CUP;
            }
        }

        public string UseLockMessage(int index)
        {
            // Only cup and union have lock messages; other and out-of-range indexes return null.
            if (index >= 0 && index < (int)SUBMENU_GAME_PANELS.NUM)
            {
                switch ((SUBMENU_GAME_PANELS)index)
                {
                case SUBMENU_GAME_PANELS.CUP:
                    if (m_Lock_Cup)
                    {
                        return SUB_LOCK_MESSAGE_3;
                    }
                    break;
                case SUBMENU_GAME_PANELS.UNION:
                    if (m_Lock_Union)
                    {
                        return SUB_LOCK_MESSAGE_3;
                    }
                    break;
                }
            }
            return null;
        }
    }

    /// <summary>トレーニングメニューのバッジ・ロック情報</summary>
    public struct BadgeInfoTraining
    {
        /// <summary>
        /// Held by value inside BadgeInfo and updated through that field.
        /// </summary>
        public bool m_New_Daily;
        public bool m_Campaign_Daily;
        public bool m_Campaign_Daily_Rookie;
        public bool m_Campaign_Coach;
        public bool m_Campaign_EntireTraining;
        public bool m_Campaign_EntireTraining_Rookie;
        public bool m_Campaign_IndividualTraining;
        public bool m_Campaign_IndividualTraining_Rookie;
        public bool m_Campaign_Abroad;
        public bool m_Lock_Daily;
        public bool m_Lock_Coach;
        public bool m_Lock_EntireTraining;
        public bool m_Lock_IndividualTraining;
        public bool m_Lock_Abroad;
        public bool m_Close_Daily;
        public bool m_Close_Coach;
        public bool m_Close_EntireTraining;
        public bool m_Close_IndividualTraining;
        public bool m_Close_Abroad;
        public int m_TapCursor;

        public void Update()
        {
            // All campaign and new flags are cleared first, then each is set when any campaign in
            // its list is open.
            m_Campaign_Abroad = false;
            m_Campaign_Coach = false;
            m_New_Daily = false;
            m_Campaign_Daily_Rookie = false;
            m_Campaign_Daily = false;
            m_Campaign_EntireTraining_Rookie = false;
            m_Campaign_EntireTraining = false;
            m_Campaign_IndividualTraining_Rookie = false;
            m_Campaign_IndividualTraining = false;

            // NEW is shown when the last daily play falls on a different login day.
            if (GameStateManager.IsOtherLoginDay(SaveDataManager.Data.m_DailyTrainingLastPlayed))
            {
                m_New_Daily = true;
            }

            foreach (int campaignType in CampaignSchedulesDataManager.GetDailyTrainingNormalCampaignTypeList())
            {
                if (CampaignSchedulesDataManager.IsOpeningCampaign(campaignType))
                {
                    m_Campaign_Daily = true;
                }
            }
            foreach (int campaignType in CampaignSchedulesDataManager.GetDailyTrainingBeginnerCampaignTypeList())
            {
                if (CampaignSchedulesDataManager.IsOpeningCampaign(campaignType))
                {
                    m_Campaign_Daily_Rookie = true;
                }
            }
            foreach (int campaignType in CampaignSchedulesDataManager.GetEntireTrainingNormalCampaignTypeList())
            {
                if (CampaignSchedulesDataManager.IsOpeningCampaign(campaignType))
                {
                    m_Campaign_EntireTraining = true;
                }
            }
            foreach (int campaignType in CampaignSchedulesDataManager.GetEntireTrainingBeginnerCampaignTypeList())
            {
                if (CampaignSchedulesDataManager.IsOpeningCampaign(campaignType))
                {
                    m_Campaign_EntireTraining_Rookie = true;
                }
            }
            foreach (int campaignType in CampaignSchedulesDataManager.GetIndividualTrainingNormalCampaignTypeList())
            {
                if (CampaignSchedulesDataManager.IsOpeningCampaign(campaignType))
                {
                    m_Campaign_IndividualTraining = true;
                }
            }
            foreach (int campaignType in CampaignSchedulesDataManager.GetIndividualTrainingBeginnerCampaignTypeList())
            {
                if (CampaignSchedulesDataManager.IsOpeningCampaign(campaignType))
                {
                    m_Campaign_IndividualTraining_Rookie = true;
                }
            }

            int abroadTimeReduction = GameConstantDataManager.Get("CAMPAIGN_TYPE_ABROAD_TIME_REDUCTION").intValue;
            int careerClubMoney = GameConstantDataManager.Get("CAMPAIGN_TYPE_CAREER_CLUB_MONEY").intValue;
            // Both constants go into a single IsOpeningCampaign call for the abroad badge.
            if (CampaignSchedulesDataManager.IsOpeningCampaign(abroadTimeReduction, careerClubMoney))
            {
                m_Campaign_Abroad = true;
            }
        }

        public void LockUpdate()
        {
            m_Lock_Daily = false;
            m_Lock_Coach = false;
            m_Lock_EntireTraining = false;
            m_Lock_IndividualTraining = false;
            m_Lock_Abroad = false;
            m_Close_Daily = false;
            m_Close_Coach = false;
            m_Close_EntireTraining = false;
            m_Close_IndividualTraining = false;
            m_Close_Abroad = false;
            m_TapCursor = (int)SUBMENU_TRAINING_PANELS.NUM;

            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_DAILY_TRAINING_OPEN"))
            {
                m_Lock_Daily = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION"))
            {
                m_Lock_Coach = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_OPEN"))
            {
                m_Lock_EntireTraining = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_INDIVIDUAL_TRAINING_OPEN"))
            {
                m_Lock_IndividualTraining = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ABROAD_TRAINING_OPEN"))
            {
                m_Lock_Abroad = true;
            }

            // Between the second gacha and the coach description, coach is unlocked, two tutorial
            // flags are written to save data, daily is closed and coach gets the cursor.
            if (m_Lock_Coach)
            {
                if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2") &&
                    !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION"))
                {
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_SAVE_DAILY_TRAINING");
                    SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_DAILY_TRAINING_DESCRIPTION");
                    m_Close_Daily = true;
                    m_Lock_Coach = false;
                    m_TapCursor = (int)SUBMENU_TRAINING_PANELS.COACH;
                }
                else if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION") &&
                    !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"))
                {
                    m_Close_Daily = true;
                    m_Close_Coach = true;
                    m_Lock_Coach = false;
                }
            }
            else
            {
                // With coach unlocked, daily and coach close while the assistant is open and the
                // compulsory tutorial hasn't ended.
                bool isAssistantOpen = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
                bool isCompulsoryEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
                if (isAssistantOpen && !isCompulsoryEnd)
                {
                    m_Close_Daily = true;
                    m_Close_Coach = true;
                }
            }

            // Entire training step: it is unlocked with the cursor and the rest closed; after its
            // description, until the first return to top, every training panel is closed.
            if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SENIOR_AREA_END") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION"))
            {
                m_Lock_EntireTraining = false;
                m_Close_Daily = true;
                m_Close_Coach = true;
                m_Close_IndividualTraining = true;
                m_Close_Abroad = true;
                m_TapCursor = (int)SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING;
            }
            else if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION") &&
                !GameStateManager.Instance.GetTutorialEntireTrainingEndAndGoneToTop())
            {
                m_Close_EntireTraining = true;
                m_Close_Daily = true;
                m_Close_Coach = true;
                m_Close_IndividualTraining = true;
                m_Close_Abroad = true;
            }

            // Applied last: between the coach description and the assistant opening every training
            // panel is closed.
            if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN"))
            {
                m_Close_Daily = true;
                m_Close_Coach = true;
                m_Close_EntireTraining = true;
                m_Close_IndividualTraining = true;
                m_Close_Abroad = true;
            }
        }

        public string UseLockMessage(int index)
        {
            // Entire and individual training share one lock text key; abroad uses the other.
            if (index >= 0 && index < (int)SUBMENU_TRAINING_PANELS.NUM)
            {
                switch ((SUBMENU_TRAINING_PANELS)index)
                {
                case SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING:
                    if (m_Lock_EntireTraining)
                    {
                        return SUB_LOCK_MESSAGE_1;
                    }
                    break;
                case SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING:
                    if (m_Lock_IndividualTraining)
                    {
                        return SUB_LOCK_MESSAGE_1;
                    }
                    break;
                case SUBMENU_TRAINING_PANELS.ABROAD:
                    if (m_Lock_Abroad)
                    {
                        return SUB_LOCK_MESSAGE_3;
                    }
                    break;
                }
            }
            return null;
        }
    }

    /// <summary>チームメニューのバッジ・ロック情報</summary>
    public struct BadgeInfoTeam
    {
        /// <summary>
        /// Team has no badges or locks; Update and LockUpdate only reset fields.
        /// </summary>
        public bool m_Dummy;
        public bool m_Lock_UserTeam;
        public bool m_Lock_StockYard;
        public bool m_Lock_Item;
        public bool m_Lock_Sell;
        public bool m_Lock_User;
        public bool m_Lock_UserFootballer;

        public void Update()
        {
            m_Dummy = false;
        }

        public void LockUpdate()
        {
            m_Lock_UserTeam = false;
            m_Lock_StockYard = false;
            m_Lock_Item = false;
            m_Lock_Sell = false;
            m_Lock_User = false;
            m_Lock_UserFootballer = false;
        }
    }

    /// <summary>スカウトメニューのバッジ・ロック情報</summary>
    public struct BadgeInfoScout
    {
        public bool m_Limited_Gacha;
        public bool m_SuperUp_Gacha;
        public bool m_Sale_Shop;
        public string m_SaleShopText;
        public bool m_Medal_New;
        public bool m_ExchangeTicket_New;
        public bool m_Lock_Gatcha;
        public bool m_Lock_Shop;
        public bool m_Lock_Medal;
        public bool m_Lock_ExcangeTikets;
        public bool m_Close_Gatcha;
        public bool m_Close_Shop;
        public bool m_Close_Medal;
        public bool m_Close_ExcangeTikets;
        public int m_TapCursor;

        public void Update()
        {
            // Gacha shows the limited badge or the chance-up badge, limited taking precedence.
            m_Limited_Gacha = false;
            m_SuperUp_Gacha = false;
            m_Sale_Shop = false;
            m_Medal_New = false;
            m_ExchangeTicket_New = false;

            int campaignType = GameConstantDataManager.Get("CAMPAIGN_TYPE_GACHA_TELOP_LIMIT").intValue;
            CampaignSchedulesData schedule = null;
            schedule = CampaignSchedulesDataManager.GetSchduleData(campaignType);
            if (schedule != null)
            {
                m_Limited_Gacha = true;
            }
            if (!m_Limited_Gacha)
            {
                campaignType = GameConstantDataManager.Get("CAMPAIGN_TYPE_GACHA_CHANCE_UP").intValue;
                schedule = CampaignSchedulesDataManager.GetSchduleData(campaignType);
                if (schedule != null)
                {
                    m_SuperUp_Gacha = true;
                }
            }

            if (DataBase.ManagerBase<ShopItemDataManager, ShopItemData>.Count == 0)
            {
                DataBase.ManagerBase<ShopItemDataManager, ShopItemData>.Instance.Load(-1);
            }
            // Shop badge text key by priority: level limit, time limit, quantity limit, then a
            // shop sale campaign.
            if (ShopItemDataManager.IsLimitLevel())
            {
                m_Sale_Shop = true;
                m_SaleShopText = "MSG_BADGE_LIMITED_LV";
            }
            else if (ShopItemDataManager.IsLimitTime())
            {
                m_Sale_Shop = true;
                m_SaleShopText = "MSG_BADGE_B_LIMIT";
            }
            else if (ShopItemDataManager.IsLimitNumber())
            {
                m_Sale_Shop = true;
                m_SaleShopText = "MSG_BADGE_LIMITED_QUANTITY";
            }
            else
            {
                campaignType = GameConstantDataManager.Get("CAMPAIGN_TYPE_SHOP_SALE").intValue;
                schedule = CampaignSchedulesDataManager.GetSchduleData(campaignType);
                if (schedule != null)
                {
                    m_Sale_Shop = true;
                    m_SaleShopText = "MSG_SCOUT_MENU_T_003";
                }
            }

            // Exchange tables are loaded when not set up and reset after the new-product checks,
            // even when they were set up before this call.
            if (!DataBase.ManagerBase<ExchangeMedalDataManager, ExchangeMedalData>.IsSetup())
            {
                DataBase.ManagerBase<ExchangeMedalDataManager, ExchangeMedalData>.Instance.Load(-1);
            }
            if (!DataBase.ManagerBase<ExchangeTicketsDataManager, ExchangeTicketsData>.IsSetup())
            {
                DataBase.ManagerBase<ExchangeTicketsDataManager, ExchangeTicketsData>.Instance.Load(-1);
            }
            if (ExchangeMedalDataManager.IsNewProductExists())
            {
                m_Medal_New = true;
            }
            if (ExchangeTicketsDataManager.IsNewProductExists())
            {
                m_ExchangeTicket_New = true;
            }
            if (DataBase.ManagerBase<ExchangeMedalDataManager, ExchangeMedalData>.IsSetup())
            {
                DataBase.ManagerBase<ExchangeMedalDataManager, ExchangeMedalData>.Instance.Reset();
            }
            if (DataBase.ManagerBase<ExchangeTicketsDataManager, ExchangeTicketsData>.IsSetup())
            {
                DataBase.ManagerBase<ExchangeTicketsDataManager, ExchangeTicketsData>.Instance.Reset();
            }
        }

        public void LockUpdate()
        {
            m_Lock_Gatcha = false;
            m_Lock_Shop = false;
            m_Lock_Medal = false;
            m_Lock_ExcangeTikets = false;
            m_Close_Gatcha = false;
            m_Close_Shop = false;
            m_Close_Medal = false;
            m_Close_ExcangeTikets = false;
            m_TapCursor = (int)SUBMENU_SCOUT_PANELS.NUM;

            // Shop stays closed until the shop opens; medal and ticket exchange until medal
            // exchange opens.
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SHOP_OPEN"))
            {
                m_Close_Shop = true;
            }
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCHANGE_MEDAL_OPEN"))
            {
                m_Close_Medal = true;
                m_Close_ExcangeTikets = true;
            }
            // Gacha gets the cursor before the first gacha, and again between the achievement
            // award and the second gacha with the other panels closed.
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1"))
            {
                m_TapCursor = (int)SUBMENU_SCOUT_PANELS.GACHA;
            }
            else if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2"))
            {
                m_TapCursor = (int)SUBMENU_SCOUT_PANELS.GACHA;
                m_Close_Shop = true;
                m_Close_Medal = true;
                m_Close_ExcangeTikets = true;
            }
        }
    }

    /// <summary>コミュニティメニューのバッジ・ロック情報</summary>
    public struct BadgeInfoCommunity
    {
        public int m_Application_Friendship;
        public bool m_Notification_Trade;
        public bool m_Lock_Union;
        public bool m_Lock_Friendship;
        public bool m_Lock_TeacherDisciple;
        public bool m_Lock_Trade;
        public bool m_Close_Union;
        public bool m_Close_Friendship;
        public bool m_Close_TeacherDisciple;
        public bool m_Close_Trade;
        public int m_TapCursor;

        public void Update()
        {
            // Friend application count, 0 when friend info is disabled or user data is missing.
            if (GameStateManager.mIsFriendInfoEnable && GameStateManager.mUserData.mValue != null)
            {
                m_Application_Friendship = GameStateManager.mUserData.mValue.friend_invited_count;
            }
            else
            {
                m_Application_Friendship = 0;
            }

            m_Notification_Trade = false;
            UserBadges badges = GameStateManager.mUserBadge;
            // Without badge data the trade notice stays off.
            if (badges != null && badges.is_trade > 0)
            {
                m_Notification_Trade = true;
            }
        }

        public void LockUpdate()
        {
            m_Lock_Union = false;
            m_Lock_Friendship = false;
            m_Lock_TeacherDisciple = false;
            m_Lock_Trade = false;
            m_Close_Union = false;
            m_Close_Friendship = false;
            m_Close_TeacherDisciple = false;
            m_Close_Trade = false;
            m_TapCursor = (int)SUBMENU_COMMUNITY_PANELS.NUM;

            // Union stays locked until the guild opens.
            if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_GUILD_OPEN"))
            {
                m_Lock_Union = true;
            }
            // Between the coach description and the assistant opening, teacher-disciple gets the
            // cursor and the other community panels close.
            if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION") &&
                !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN"))
            {
                m_TapCursor = (int)SUBMENU_COMMUNITY_PANELS.TEACHERDISCIPLE;
                m_Close_Union = true;
                m_Close_Friendship = true;
                m_Close_Trade = true;
                if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN") &&
                    !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END"))
                {
                    m_Close_Friendship = true;
                    m_Close_TeacherDisciple = true;
                    m_Close_Trade = true;
                }
            }
        }

        public string UseLockMessage(int index)
        {
            // Only union has a lock message.
            if (index >= 0 && index < (int)SUBMENU_COMMUNITY_PANELS.NUM)
            {
                switch ((SUBMENU_COMMUNITY_PANELS)index)
                {
                case SUBMENU_COMMUNITY_PANELS.UNION:
                    if (m_Lock_Union)
                    {
                        return SUB_LOCK_MESSAGE_3;
                    }
                    break;
                }
            }
            return null;
        }
    }

    /// <summary>その他メニューのバッジ・ロック情報</summary>
    public struct BadgeInfoOther
    {
        public bool m_Dummy;
        public bool m_Lock_Option;
        public bool m_Lock_Help;
        public bool m_Lock_ChangeUserTerminal;
        public bool m_Lock_Support;
        public bool m_Lock_Enquete;

        public void Update()
        {
            m_Dummy = false;
        }

        public void LockUpdate()
        {
            m_Lock_Option = false;
            m_Lock_Help = false;
            m_Lock_ChangeUserTerminal = false;
            m_Lock_Support = false;
            m_Lock_Enquete = false;
        }
    }

    /// <summary>全メニューのバッジ・ロック情報</summary>
    public class BadgeInfo
    {
        /// <summary>
        /// Only m_Game is a class and needs construction; the structs start zeroed, so their flags
        /// read false and m_TapCursor 0 until the first LockUpdate.
        /// </summary>
        public BadgeInfoTraining m_Training;
        public BadgeInfoTeam m_Team;
        public BadgeInfoScout m_Scout;
        public BadgeInfoCommunity m_Community;
        public BadgeInfoOther m_Other;
        public BadgeInfoGame m_Game = new BadgeInfoGame();
    }

    /// <summary>サブメニューのバッジ</summary>
    [Serializable]
    public class SubMenuBadge
    {
        public GameObject e_Badge;
        public Image e_Image;
        public Text e_Text;
        public string e_TextID;
        public bool e_UseTextID;

        public void SetText(string _str)
        {
            // With e_UseTextID a null argument reuses the stored key and a non-null one replaces
            // it before translation; without it the argument is shown as given. Nothing happens
            // when e_Text is unset.
            string text = _str;
            if (e_Text != null)
            {
                if (e_UseTextID)
                {
                    if (text == null)
                    {
                        text = e_TextID;
                    }
                    else
                    {
                        e_TextID = text;
                    }
                    text = TextDataManager.Change(text);
                }
                e_Text.text = text;
            }
        }
    }

    /// <summary>サブメニューのパネル</summary>
    [Serializable]
    public class SubMenuPanel
    {
        /// <summary>
        /// UpdateLockDisp null-checks the lock icon, key icon and tap cursor but not e_Button.
        /// </summary>
        public GameObject e_Panel;
        public Button e_Button;
        public Text e_Mode;
        public Text e_Description;
        public GameObject e_LockIcon;
        public GameObject e_KeyIcon;
        public GameObject e_TapCursor;
        public string e_PanelTexName;
        public int e_PanelBundleNum;
        /// <summary>
        /// Sized to SUB_MENU_BADGE_MAX; UpdateBadgeDisp fills slots by index.
        /// </summary>
        public SubMenuBadge[] e_Badge = new SubMenuBadge[SUB_MENU_BADGE_MAX];
    }

    /// <summary>フッター押下時のサブメニュー</summary>
    [Serializable]
    public class FooterSubMenu
    {
        /// <summary>
        /// Root activated to open the sub menu and hidden after it closes; anim and animCtrl run
        /// its in and out animations.
        /// </summary>
        public GameObject rootObject;
        public Animator anim;
        public AnimationControler animCtrl;
        public GameObject scrollMenu;
        /// <summary>
        /// Centered slot counted among active panels, derived from scrollPosX and saved to save
        /// data.
        /// </summary>
        public int mainPanelId;
        public float scrollPosX;
        public SubMenuPanel[] panel = new SubMenuPanel[SUB_MENU_MAX];
    }

}
#endregion
