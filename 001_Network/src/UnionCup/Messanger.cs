/*
 * Keeps the client-side state for the union cup screens and runs their server requests. Each
 * public request method records mCommand, sends a Network message with a private callback and sets
 * m_connect. The callback copies the non-null parts of the response into properties, records
 * mStatusCode, clears m_connect and returns whether the outcome counts as handled, which lets some
 * failure statuses pass as success. Several requests and helpers take the cup day from
 * mCurrentGuildCupScheduleId through GetGuildCupDay, so a successful GetGuildCupInfo has to store
 * a schedule id first; without one, day 1 is used. The point helpers read the per-day points of
 * the current and previous user results, and the mCurrentUserGuildCupResult setter is what keeps
 * the previous one.
 */
using UnityEngine;
using DataBase;
using System;
using System.Collections.Generic;
using A;
using Network;

namespace UnionCup
{
    /// <summary>
    /// One instance holds the results of every request kind, and m_connect is a single flag for all
    /// of them, so the first callback to finish clears it even if another request started later is
    /// still outstanding.
    /// </summary>
    public class Messanger
    {
        /// <summary>
        /// Receives the callback's success flag. callbackGetGuildCupRanks and
        /// callbackGetGuildCupResults replace their own result with its return value, while
        /// callbackChangeGuildCupMatchOpponent ignores what it returns.
        /// </summary>
        public delegate bool MessageAfter(bool result);

        /// <summary>
        /// True from the moment a request is sent until its callback clears it; IsConnect also
        /// drops it while an error dialog exists.
        /// </summary>
        private bool m_connect;
        /// <summary>
        /// Backing field, so the property setter can move the old value into
        /// mPrevUserGuildCupResult before it is replaced.
        /// </summary>
        private UserGuildCupResult m_currentUserGuildCupResult;

        /// <summary>
        /// Shared by the requests that take an after delegate. ChangeGuildCupMatchOpponent and
        /// GetGuildCupResults store theirs, GetGuildCupRanks stores null, and nothing clears it
        /// after it runs, so it stays until the next of these calls overwrites it.
        /// </summary>
        public MessageAfter mMessageAfter;

        /// <summary>
        /// Starts with no request outstanding and with every cached result nulled through init.
        /// </summary>
        public Messanger()
        {
            mStatusCode = StatusCode.BEFORE_SEND;
            m_connect = false;
            init();
        }
        
        #region property
        /// <summary>
        /// API type of the last request that was started; it is set before sending, and callbacks
        /// never change it.
        /// </summary>
        public Common.ApiType mCommand
        {
            get; private set;
        }
        /// <summary>
        /// Each callback copies the status of any non-null response here, so it holds the status of
        /// the last response received, which need not match mCommand.
        /// </summary>
        public StatusCode mStatusCode
        {
            get; private set;
        }
        /// <summary>
        /// Set when a GetGuild response carries a VersionList; MasterDownload consumes the flag and
        /// clears it.
        /// </summary>
        public bool mMasterDownload
        {
            get; private set;
        }
        /// <summary>
        /// Several callbacks set this on GUILD_NOT_BELONG. Only init, or outside code through the
        /// public setter, resets it to false.
        /// </summary>
        public bool mNotBelong
        {
            get; set;
        }
        ///////////////////////////////////////////////////////
        // GetGuildCupInfo
        ///////////////////////////////////////////////////////
        // ギルド情報
        public Guild mGuild
        {
            get; private set;
        }

        // ギルド招待状件数
        public int mGuildInvitingCount
        {
            get; private set;
        }
        // 該当者が参加しているユニオンカップ結果(個人)のDTO
        public UserGuildCupResult mCurrentUserGuildCupResult
        { 
            // Plain read of the backing field; only the setter carries logic.
            get { return m_currentUserGuildCupResult; }
            private set
            {
                // Every assignment, including those from init and SetUnionCupResult, first moves
                // the old value here. Example: info response A and then match result B leave A as
                // previous and B as current.
                mPrevUserGuildCupResult = m_currentUserGuildCupResult;
                m_currentUserGuildCupResult = value;
            }
        }
        /// <summary>
        /// Written only by the setter above; GetPrevGetPoint reads it through
        /// getCurrentSchedulePoints.
        /// </summary>
        public UserGuildCupResult mPrevUserGuildCupResult
        {
            get; private set;
        }
        // 該当者が参加しているユニオンカップ結果(ギルド)のDTO
        public GuildCupResult mCurrentGuildCupResult
        {
            get; private set;
        }
        // 直前のユニオンカップ結果(ギルド) のDTO
        public FinishedGuildCupResult mFinishedGuildCupResult
        {
            get; private set;
        }
        // 現在のユニオンカップスケジュールID
        public int? mCurrentGuildCupScheduleId
        {
            // Null until a successful GetGuildCupInfo response. Requests substitute 0, which
            // GetGuildCupDay maps to day 1.
            get; private set;
        }

        // 過去にマッチ済みのユニオンカップスケジュールID一覧
        public List<int> mPastGuildCupScheduleIds
        {
            get; private set;
        }

        ///////////////////////////////////////////////////////
        // GetGuildCupMatchOpponent
        ///////////////////////////////////////////////////////
        // 対戦相手のユーザ情報
        public Opponent mOpponent
        {
            get; private set;
        }

        // 対戦相手のギルド順位
        public int? mOpponentGuildRanking
        {
            get; private set;
        }

        // 対戦相手の本日獲得ポイント
        public int? mOpponentTodayPoint
        {
            get; private set;
        }

        // 対戦相手の銅週最大獲得ポイント
        public int? mOpponentWeekMaxPoint
        {
            get; private set;
        }

        public int? mOpponentWeekMaxGetDay
        {
            get; private set;
        }

        public int? mOpponentWeekTotalPoint
        {
            get; private set;
        }
        ///////////////////////////////////////////////////////
        // GetGuildCupHelpers
        ///////////////////////////////////////////////////////

        // サポートデータ(正ウイングはtypeが'h01'、副ウィングはtypeが'h02'のデータにする。)
        public List<GuildHelper> mHelpers
        {
            get; private set;
        }

        // 対戦相手の個人ユニフォームアイテム
        public FieldGuildUniformItems mOpponentFieldGuildUniformItems
        {
            // Filled from the helpers response together with the keeper items below.
            get; private set;
        }

        // 対戦相手の個人ユニフォームアイテム
        public KeeperGuildUniformItems mOpponentKeeperGuildUniformItems
        {
            get; private set;
        }

        // 該当者のギルドユニフォームアイテム
        public FieldGuildUniformItems mFieldGuildUniformItems
        {
            get; private set;
        }

        // 該当者のギルドユニフォームアイテム
        public KeeperGuildUniformItems mKeeperGuildUniformItems
        {
            get; private set;
        }

        // archiveで行ったイージスPHP通信を検証するためのもの
        public string mTransactionKey
        {
            // Kept from the last matching response that carried a non-null key.
            get; private set;
        }
        ///////////////////////////////////////////////////////
        // UseRematchGuildCup
        ///////////////////////////////////////////////////////

        public List<OwnedFootballerData> mUserFootballers
        {
            // Reset by init along with the other cached lists.
            get; private set;
        }

        /// <summary>
        /// Award items taken from the match-end message by SetUnionCupResult.
        /// </summary>
        public List<GetItem> mGetItems
        {
            get; private set;
        }

        /// <summary>
        /// Filled by SetUnionCupResult; ResetWeekTotalPointAwards clears it alone, without touching
        /// the other results.
        /// </summary>
        public List<AwardItem> mWeekTotalPointAwards
        {
            get; private set;
        }

        public ResultGetPoint mResultGetPoint
        {
            // Point result of the last match end passed to SetUnionCupResult.
            get; private set;
        }

        ///////////////////////////////////////////////////////
        // ChangeGuildCupMatchOpponent
        ///////////////////////////////////////////////////////

        ///////////////////////////////////////////////////////
        // GetGuildCupRanks
        ///////////////////////////////////////////////////////
        public List<GuildRanking> mGuildRankings
        {
            // Public setter. GetGuildCupRanks nulls it before sending, so it stays null when the
            // response brings no list.
            get; set;
        }

        ///////////////////////////////////////////////////////
        // GetGuildCupResults
        ///////////////////////////////////////////////////////
        public GuildCupResult mGuildCupResult
        {
            // Filled by callbackGetGuildCupResults only when the response carries a result;
            // otherwise the earlier one stays.
            get; private set;
        }
        public GuildCupMember mMineGuildCupMember
        {
            // The entry of mCurrentGuildCupResult whose user id matches the logged-in user, or
            // null; SearchMineGuildCupMember recomputes it.
            get; private set;
        }
        public int mPreUnionPenant
        {
            // The user's guild_point copied when ChangeGuildCupMatchOpponent is called, before the
            // response, so it holds the value from before that request.
            get; private set;
        }

        public int mRankingGuildCupScheduleId
        {
            // Schedule id passed to the last GetGuildCupRanks call, which tells which schedule
            // mGuildRankings was requested for.
            get; private set;
        }
        #endregion

        #region message
        /// <summary>
        ///  通信中か？
        /// </summary>
        public bool IsConnect()
        {
            // ダイアログシステムがエラーを通知していれば通信中はオフにする 
            // ola 中で通信に失敗した時にtrueのままになるため
            if (m_connect && DialogManager.mInstance.IsExistErrorDialog)
            {
                // Calling IsConnect therefore changes state: once cleared here, the flag stays
                // false after the dialog closes, until the next request sets it again.
                m_connect = false;
            }

            return m_connect;
        }
        
        ///////////////////////////////////////////////////////
        //ギルド情報取得
        ///////////////////////////////////////////////////////
        /// <param name="guild_id"> 該当者が所属しているギルドID or MessageBrowseStart.ChatInfo_GuildId</param>
        public void GetGuild(int? guild_id = null)
        {
            // Recorded before sending, whatever the response turns out to be.
            mCommand = Common.ApiType.GetGuild;

            // With no id, every cached result and mNotBelong are reset first. With an id, the
            // cached cup state is kept and only the guild fields are refreshed by the response.
            if (guild_id == null)
            {
                init();
            }

            // The list at key 109 of the scene master-check table is passed through to the message
            // unchanged.
            List<string> masterCheckList = SceneDefine.m_MasterCheckList[109];
            new Network.MessageGetGuild(callbackGetGuild, guild_id, masterCheckList).Send();
            // Set after Send returns; the callback clears it.
            m_connect = true;
        }

        /// <summary>
        /// gguリクエストに対するコールバック
        /// </summary>
        private bool callbackGetGuild(Core.NetworkMessage message)
        {
            // Stays false unless a success or an accepted status below sets it.
            bool isSuccess = false;
            if (message == null)
            {
                // A null message returns false without clearing m_connect, so the flag stays true
                // until IsConnect sees an error dialog.
                return isSuccess;
            }
            mStatusCode = message.Status;

            // The Api check guards the cast. A message for another API leaves the data untouched
            // but still clears m_connect and returns false.
            if (message.Api == Common.ApiType.GetGuild)
            {
                MessageGetGuild restRequest = (MessageGetGuild)message;
                if (message.IsSuccess == true)
                {
                    // ギルド情報
                    if (restRequest.mGuild != null)
                    {
                        // A response without a guild keeps whatever guild was stored before.
                        mGuild = restRequest.mGuild;
                    }
                    // ギルド招待状件数
                    mGuildInvitingCount = restRequest.mGuildInvitingCount;

                    isSuccess = true;

                    if (restRequest.VersionList != null)
                    {
                        // Starts master data setup from the version list and adds a network access
                        // count on DialogManager; mMasterDownload marks that MasterDownload later
                        // has to remove that count again.
                        GameTotalDataManager.mInstance.SetupAll(restRequest.VersionList, true, null);
                        DialogManager.mInstance.AddNetworkAccess();

                        mMasterDownload = true;
                    }
                }
                else 
				if(message.Status == StatusCode.GUILD_NOT_BELONG) {
					// ギルド所属なし
					mNotBelong = true;
					// Not belonging to a guild counts as handled; every other failure status
					// returns false.
					isSuccess = true;
				}
			}
            m_connect = false;
            return isSuccess;
        }

        ///////////////////////////////////////////////////////
        //ユニオンカップ情報取得
        ///////////////////////////////////////////////////////
        public void GetGuildCupInfo()
        {
            mCommand = Common.ApiType.GetGuildCupInfo;

            // Unlike the overload below, this keeps the stored guild and finished result, so they
            // survive when the response omits them.
            new Network.MessageGetGuildCupInfo(callbackGetGuildCupInfo).Send();
            m_connect = true;
        }

        /// <summary>
        /// The supplied callback replaces callbackGetGuildCupInfo, so nothing is stored and
        /// m_connect is not cleared unless that callback calls callbackGetGuildCupInfo itself,
        /// which is public for that reason of access.
        /// </summary>
        public void GetGuildCupInfo(Core.NetworkMessage.MessageCallback callback)
        {
            mCommand = Common.ApiType.GetGuildCupInfo;

            // Cleared first, so a response that omits them leaves null rather than values from an
            // earlier call.
            mGuild = null;
            mFinishedGuildCupResult = null;

            new Network.MessageGetGuildCupInfo(callback).Send();
            m_connect = true;
        }

        /// <summary>
        /// gcpiリクエストに対するコールバック
        /// </summary>
        public bool callbackGetGuildCupInfo(Core.NetworkMessage message)
        {
            bool isSuccess = false;
            if (message == null)
            {
                return isSuccess;
            }
            mStatusCode = message.Status;

            if (message.Api == Common.ApiType.GetGuildCupInfo)
            {
                MessageGetGuildCupInfo restRequest = (MessageGetGuildCupInfo)message;
                if (message.IsSuccess == true)
                {
                    if (restRequest.mGuild != null)
                    {
                        mGuild = restRequest.mGuild;
                    }
                    if (restRequest.mCurrentUserGuildCupResult != null)
                    {
                        // The setter moves the old value into mPrevUserGuildCupResult, which
                        // GetPrevGetPoint later compares against.
                        mCurrentUserGuildCupResult = restRequest.mCurrentUserGuildCupResult;
                        GetMatchCount();
                    }
                    if (restRequest.mCurrentGuildCupResult != null)
                    {
                        mCurrentGuildCupResult = restRequest.mCurrentGuildCupResult;
                        // Run after assigning, so the member lookup uses the new guild result.
                        SearchMineGuildCupMember();
                    }
                    if (restRequest.mFinishedGuildCupResult != null)
                    {
                        mFinishedGuildCupResult = restRequest.mFinishedGuildCupResult;
                    }
                    // Assigned on every success, even when null, so a response without an id
                    // clears the stored one and later requests fall back to day 1.
                    mCurrentGuildCupScheduleId = restRequest.mCurrentGuildCupScheduleId;

                    isSuccess = true;
                }
                else
                {
                    // On failure the guild and the finished result are still taken when the
                    // response carries them.
                    if (restRequest.mGuild != null)
                    {
                        mGuild = restRequest.mGuild;
                    }
                    if (restRequest.mFinishedGuildCupResult != null)
                    {
                        mFinishedGuildCupResult = restRequest.mFinishedGuildCupResult;
                    }

                    if (message.Status == StatusCode.GUILD_NOT_BELONG)
                    {
                        // ギルド所属なし
                        mGuild = null;
                        // The guild is cleared even if the response carried one, and the state is
                        // reported as handled.
                        mNotBelong = true;
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_JOIN)
                    {
                        // ユニオンカップ未参加
                        isSuccess = true;
                    }
                }
            }
            m_connect = false;
            return isSuccess;
        }

        ///////////////////////////////////////////////////////
        //ユニオンカップマッチング相手取得
        ///////////////////////////////////////////////////////
        public void GetGuildCupMatchOpponent()
        {
            mCommand = Common.ApiType.GetGuildCupMatchOpponent;

            // A missing schedule id becomes 0, which GetGuildCupDay turns into day 1.
            int scheduleId = mCurrentGuildCupScheduleId ?? 0;
            int day = GetGuildCupDay(scheduleId);
            
            // The day number is sent with the request so the server matches the opponent for that
            // cup day.
            new Network.MessageGetGuildCupMatchOpponent(callbackGetGuildCupMatchOpponent, day).Send();
            m_connect = true;
        }

        /// <summary>
        /// gcpmoリクエストに対するコールバック
        /// </summary>
        private bool callbackGetGuildCupMatchOpponent(Core.NetworkMessage message)
        {
            bool isSuccess = false;
            if (message == null)
            {
                return isSuccess;
            }
            mStatusCode = message.Status;

            if (message.Api == Common.ApiType.GetGuildCupMatchOpponent)
            {
                MessageGetGuildCupMatchOpponent restRequest = (MessageGetGuildCupMatchOpponent)message;
                if (message.IsSuccess == true)
                {
                    // 今日の相手
                    if (restRequest.mOpponent != null)
                    {
                        // An absent opponent keeps the one stored before; the ranking and week-max
                        // fields below are overwritten even when null.
                        mOpponent = restRequest.mOpponent;
                    }

                    // 相手のギルド順位
                    mOpponentGuildRanking = restRequest.mOpponentGuildRanking;
                    // 対戦相手の週間最大獲得ポイント
                    mOpponentWeekMaxPoint = restRequest.mOpponentWeekMaxPoint;

                    // トランザクションキー
                    if (restRequest.mTransactionKey != null)
                    {
                        mTransactionKey = restRequest.mTransactionKey;
                    }
                    // Called with the response key even when it is null, while mTransactionKey
                    // keeps its earlier value in that case.
                    TransactionManager.instance.SetReserveCommention(restRequest.mTransactionKey); // ValidationのTransactionKeyを記録させる

                    isSuccess = true;
                }
                else
                {
                    // Not belonging, not joined and wrong day open a dialog and return true. Cup
                    // not open, the daily upper limit and any other status return false with no
                    // dialog. mNotBelong is left unchanged here, unlike the other callbacks.
                    if (message.Status == StatusCode.GUILD_NOT_BELONG)
                    {
                        // ギルド所属なし
                        OpenGuildNotBelongErrorDialog();
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_JOIN)
                    {
                        // ユニオンカップ未参加
                        OpenNotJoinErrorDialog();
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_OPEN)
                    {
                        // ユニオンカップ開催中ではない
                        isSuccess = false;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_DAY_NOT_MATCH)
                    {
                        // 期日外
                        OpenDayNotMatchErrorDialog();
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_UPPER_LIMIT_TODAY_MATCH)
                    {
                        // 上限
                        isSuccess = false;
                    }
                }
            }
            m_connect = false;
            return isSuccess;
        }


        ///////////////////////////////////////////////////////
        //ユニオンカップサポート取得
        ///////////////////////////////////////////////////////
        public void GetGuildCupHelpers()
        {
            mCommand = Common.ApiType.GetGuildCupHelpers;

            // Same day derivation as the opponent request; with no schedule id stored, day 1 is
            // sent.
            int scheduleId = mCurrentGuildCupScheduleId ?? 0;
            int day = GetGuildCupDay(scheduleId);

            new Network.MessageGetGuildCupHelpers(callbackGetGuildCupHelpers, day).Send();
            m_connect = true;
        }

        /// <summary>
        /// gcphリクエストに対するコールバック
        /// </summary>
        private bool callbackGetGuildCupHelpers(Core.NetworkMessage message)
        {
            bool isSuccess = false;
            if (message == null)
            {
                return isSuccess;
            }
            mStatusCode = message.Status;

            if (message.Api == Common.ApiType.GetGuildCupHelpers)
            {
                MessageGetGuildCupHelpers restRequest = (MessageGetGuildCupHelpers)message;
                if (message.IsSuccess == true)
                {
                    //サポート
                    if (restRequest.mHelpers != null)
                    {
                        // Each part is replaced only when the response carries it; absent parts
                        // keep values from an earlier call.
                        mHelpers = restRequest.mHelpers;
                    }
                    //対戦相手のユニフォームアイテム
                    if (restRequest.mOpponentFieldGuildUniformItems != null)
                    {
                        mOpponentFieldGuildUniformItems = restRequest.mOpponentFieldGuildUniformItems;
                    }
                    //対戦相手のユニフォームアイテム
                    if (restRequest.mOpponentKeeperGuildUniformItems != null)
                    {
                        mOpponentKeeperGuildUniformItems = restRequest.mOpponentKeeperGuildUniformItems;
                    }
                    //対戦相手のユニフォームアイテム
                    if (restRequest.mOpponentKeeperGuildUniformItems != null)
                    {
                        mOpponentKeeperGuildUniformItems = restRequest.mOpponentKeeperGuildUniformItems;
                    }
                    //該当者のユニフォームアイテム
                    if (restRequest.mFieldGuildUniformItems != null)
                    {
                        mFieldGuildUniformItems = restRequest.mFieldGuildUniformItems;
                    }
                    //該当者のユニフォームアイテム
                    if (restRequest.mKeeperGuildUniformItems != null)
                    {
                        mKeeperGuildUniformItems = restRequest.mKeeperGuildUniformItems;
                    }
                    isSuccess = true;
                }
                else
                {
                    // Both accepted statuses return true without opening a dialog; only not
                    // belonging sets mNotBelong.
                    if (message.Status == StatusCode.GUILD_NOT_BELONG)
                    {
                        // ギルド所属なし
                        mNotBelong = true;
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_JOIN)
                    {
                        // ユニオンカップ未参加
                        isSuccess = true;
                    }
                }
            }

            m_connect = false;
            return isSuccess;
        }

        ///////////////////////////////////////////////////////
        //ユニオンカップ再戦実行
        ///////////////////////////////////////////////////////
        public void UseRematchGuildCup()
        {
            mCommand = Common.ApiType.UseRematchGuildCup;

            int scheduleId = mCurrentGuildCupScheduleId ?? 0;
            int day = GetGuildCupDay(scheduleId);
            
            // Uses the same day derivation as the other cup requests.
            new Network.MessageUseRematchGuildCup(callbackUseRematchGuildCup, day).Send();
            m_connect = true;
        }

        /// <summary>
        /// grgcリクエストに対するコールバック
        /// </summary>
        private bool callbackUseRematchGuildCup(Core.NetworkMessage message)
        {
            bool isSuccess = false;
            if (message == null)
            {
                return isSuccess;
            }
            mStatusCode = message.Status;

            if (message.Api == Common.ApiType.UseRematchGuildCup)
            {
                MessageUseRematchGuildCup restRequest = (MessageUseRematchGuildCup)message;
                if (message.IsSuccess == true)
                {
                    //該当者が参加しているユニオンカップ結果(個人)のDTO
                    if (restRequest.mCurrentUserGuildCupResult != null)
                    {
                        mCurrentUserGuildCupResult = restRequest.mCurrentUserGuildCupResult;
                        // GetMatchCount reads the per-day points of the result just stored.
                        GetMatchCount();
                    }
                    //該当者が参加しているユニオンカップ結果(ギルド)のDTO
                    if (restRequest.mCurrentGuildCupResult != null)
                    {
                        mCurrentGuildCupResult = restRequest.mCurrentGuildCupResult;
                        // Refreshes mMineGuildCupMember from the new guild result.
                        SearchMineGuildCupMember();
                    }
                    isSuccess = true;
                }
                else
                {
                    // Four statuses open a dialog and return true. An unused revenge ticket
                    // returns false, and too few tickets returns true with no dialog. Any other
                    // status returns false.
                    if (message.Status == StatusCode.GUILD_NOT_BELONG)
                    {
                        // ギルド所属なし
                        OpenGuildNotBelongErrorDialog();
                        mNotBelong = true;
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_JOIN)
                    {
                        // ユニオンカップ未参加
                        OpenNotJoinErrorDialog();
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_OPEN)
                    {
                        // ユニオンカップ開催中ではない
                        OpenCupNotOpenErrorDialog();
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_DAY_NOT_MATCH)
                    {
                        // 期日外
                        OpenDayNotMatchErrorDialog();
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_USE_REVENGE_TICKET)
                    {
                        // 再戦チケット未使用
                        isSuccess = false;
                    }
                    else
                    if (message.Status == StatusCode.NOT_ENOUGH_REVENGE_TICKET)
                    {
                        // 再戦チケット不足
                        isSuccess = true;
                    }
                }
            }
            m_connect = false;
            return isSuccess;
        }

        ///////////////////////////////////////////////////////
        //ユニオンカップマッチング相手変更
        ///////////////////////////////////////////////////////
        public void ChangeGuildCupMatchOpponent(MessageAfter after = null)
        {
            // Recorded before sending, as in the other request methods.
            mCommand = Common.ApiType.ChangeGuildCupMatchOpponent;

            // 通信後に呼ぶ処理を一旦、保存しておく
            mMessageAfter = after; 

            // ギルド上昇ポイントを取得
            mPreUnionPenant = GameStateManager.mUserData.mValue.guild_point;

            // Day derived from the stored schedule id, with 0 meaning day 1.
            int scheduleId = mCurrentGuildCupScheduleId ?? 0;
            int day = GetGuildCupDay(scheduleId);

            new Network.MessageChangeGuildCupMatchOpponent(callbackChangeGuildCupMatchOpponent, day).Send();
            m_connect = true;
        }
        /// <summary>
        /// gccmoリクエストに対するコールバック
        /// </summary>
        private bool callbackChangeGuildCupMatchOpponent(Core.NetworkMessage message)
        {
            bool isSuccess = false;

            if (message == null)
            {
                // Unlike most callbacks here, a null message still runs the stored delegate with
                // false; m_connect is left set.
                if (mMessageAfter != null)
                {
                    mMessageAfter(isSuccess);
                }

                return isSuccess;
            }
            mStatusCode = message.Status;

            if (message.Api == Common.ApiType.ChangeGuildCupMatchOpponent)
            {
                MessageChangeGuildCupMatchOpponent restRequest = (MessageChangeGuildCupMatchOpponent)message;
                if (message.IsSuccess == true)
                {
                    //今日の相手
                    if (restRequest.mOpponent != null)
                    {
                        // An absent opponent keeps the stored one; the two fields below are
                        // overwritten even when the response holds null.
                        mOpponent = restRequest.mOpponent;
                    }
                    //相手のギルド順位
                    mOpponentGuildRanking = restRequest.mOpponentGuildRanking;
                    //対戦相手の週間最大獲得ポイント
                    mOpponentWeekMaxPoint = restRequest.mOpponentWeekMaxPoint;
                    isSuccess = true;
                }
                else
                {
                    // Not belonging sets mNotBelong and counts as handled; not joined counts as
                    // handled with no other change.
                    if (message.Status == StatusCode.GUILD_NOT_BELONG)
                    {
                        // ギルド所属なし
                        mNotBelong = true;
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_NOT_JOIN)
                    {
                        // ユニオンカップ未参加
                        isSuccess = true;
                    }
                }
            }
            // Cleared before the delegate runs, so code in the delegate sees no request
            // outstanding.
            m_connect = false;

            if (mMessageAfter != null)
            {
                // Runs for every non-null message, whatever its API or status; its return value is
                // ignored here.
                mMessageAfter(isSuccess);
            }

            return isSuccess;
        }
        
        ///////////////////////////////////////////////////////
        //ユニオンカップギルド順位一覧取得
        ///////////////////////////////////////////////////////
        public void GetGuildCupRanks(int schedule_id)
        {
            mCommand = Common.ApiType.GetGuildCupRanks;
            // Recorded before sending, so it names the schedule even while the response is
            // pending.
            mRankingGuildCupScheduleId = schedule_id;
            // カップをまたぐと前回分も表示されるのでいっかい初期化
            mGuildRankings = null;
            // No callback after this request: an earlier opponent change's is not run again.
            mMessageAfter = null;

            // No after delegate is taken, and the null stored above keeps an earlier one from
            // running on this response.
            new Network.MessageGetGuildCupRanks(callbackGetGuildCupRanks, schedule_id).Send();
            m_connect = true;
        }

        /// <summary>
        /// gcprリクエストに対するコールバック
        /// </summary>
        private bool callbackGetGuildCupRanks(Core.NetworkMessage message)
        {
            // Stays false unless a success or an accepted status below sets it.
            bool isSuccess = false;
            if (message == null)
            {
                // GetGuildCupRanks clears mMessageAfter, so no callback of an earlier
                // ChangeGuildCupMatchOpponent or GetGuildCupResults call runs here.
                if (mMessageAfter != null)
                {
                    mMessageAfter(isSuccess);
                }

                return isSuccess;
            }
            mStatusCode = message.Status;

            // The Api check guards the cast; a message for another API still clears m_connect and
            // reaches the delegate check.
            if (message.Api == Common.ApiType.GetGuildCupRanks)
            {
                MessageGetGuildCupRanks restRequest = (MessageGetGuildCupRanks)message;
                if (message.IsSuccess == true)
                {
                    //ギルド順位一覧
                    if (restRequest.mGuildRankings != null)
                    {
                        // On success without a list, mGuildRankings stays null because the request
                        // cleared it.
                        mGuildRankings = restRequest.mGuildRankings;
                    }

                    isSuccess = true;
                }
                else
                {
                    // Schedule not found, not belonging and ranking not found all count as
                    // handled, leaving mGuildRankings null.
                    if (message.Status == StatusCode.GUILD_CUP_SCHEDULE_NOT_FOUND)
                    {
                        // 該当スケジュールが見つからない
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_NOT_BELONG)
                    {
                        // ギルド所属なし
                        mNotBelong = true;
                        isSuccess = true;
                    }
                    else
                    if (message.Status == StatusCode.GUILD_CUP_RANKING_NOT_FOUND)
                    {
                        // ギルド順位が見つからない
                        isSuccess = true;
                    }
                }
            }
            // Cleared before any delegate runs, so the delegate sees no request outstanding.
            m_connect = false;

            if (mMessageAfter != null)
            {
                // The delegate's return value replaces the callback's own result.
                isSuccess = mMessageAfter(isSuccess);
            }

            return isSuccess;
        }

        ///////////////////////////////////////////////////////
        //ユニオンカップ結果取得
        ///////////////////////////////////////////////////////
        public void GetGuildCupResults(int guild_id, int schedule_id, MessageAfter after = null)
        {
            // Recorded before sending, as in the other request methods.
            mCommand = Common.ApiType.GetGuildCupResults;

            // 通信後に呼ぶ処理を一旦、保存しておく
            mMessageAfter = after;

            // The guild and schedule ids are passed straight through; nothing stored here is used
            // to derive them.
            new Network.MessageGetGuildCupResults(callbackGetGuildCupResults, guild_id, schedule_id).Send();
            m_connect = true;
        }

        /// <summary>
        /// gcreリクエストに対するコールバック
        /// </summary>
        private bool callbackGetGuildCupResults(Core.NetworkMessage message)
        {
            bool isSuccess = false;
            if (message == null)
            {
                // Unlike the ranks and opponent-change callbacks, a null message returns without
                // running the stored delegate and leaves m_connect set.
                return isSuccess;
            }
            mStatusCode = message.Status;

            if (message.Api == Common.ApiType.GetGuildCupResults)
            {
                MessageGetGuildCupResults restRequest = (MessageGetGuildCupResults)message;
                if (message.IsSuccess == true)
                {
                    //ユニオンカップ結果
                    if (restRequest.mGuildCupResult != null)
                    {
                        // An absent result keeps the one from an earlier call.
                        mGuildCupResult = restRequest.mGuildCupResult;
                    }

                    isSuccess = true;
                }
                else
                {
                    // Only schedule not found is accepted; every other failure returns false,
                    // unless the delegate changes it.
                    if (message.Status == StatusCode.GUILD_CUP_SCHEDULE_NOT_FOUND)
                    {
                        // 該当スケジュールが見つからない
                        isSuccess = true;
                    }
                }
            }
            // Cleared before the delegate runs.
            m_connect = false;

            if (mMessageAfter != null)
            {
                // The delegate decides the final result, as in callbackGetGuildCupRanks.
                isSuccess = mMessageAfter(isSuccess);
            }

            return isSuccess;
        }
        #endregion

        /// <summary>
        /// Nulls every cached result. Because the user result goes through its setter, the old
        /// current value moves into mPrevUserGuildCupResult instead of being cleared. mCommand,
        /// mStatusCode, mMasterDownload, mPreUnionPenant, mRankingGuildCupScheduleId, mMessageAfter
        /// and m_connect are not touched.
        /// </summary>
        private void init()
        {
            mNotBelong = false;
            // ギルド情報
            mGuild = null;
            // ギルド招待状件数
            mGuildInvitingCount = 0;
            // 該当者が参加しているユニオンカップ結果(個人)のDTO
            mCurrentUserGuildCupResult = null;
            // 該当者が参加しているユニオンカップ結果(ギルド)のDTO
            mCurrentGuildCupResult = null;
            // 直前のユニオンカップ結果(ギルド)のDTO
            mFinishedGuildCupResult = null;
            // 現在のユニオンカップスケジュールID
            mCurrentGuildCupScheduleId = null;
            // 過去にマッチ済みのユニオンカップスケジュールID一覧
            mPastGuildCupScheduleIds = null;
            // 対戦相手のユーザ情報
            mOpponent = null;
            // 対戦相手のギルド順位
            mOpponentGuildRanking = null;
            // 対戦相手の本日獲得ポイント
            mOpponentTodayPoint = null;
            // 対戦相手の銅週最大獲得ポイント
            mOpponentWeekMaxPoint = null;
            // 対戦相手の週間最大獲得ポイントを達成した日 1-7
            mOpponentWeekMaxGetDay = null;
            // 対戦相手の週間ポイント
            mOpponentWeekTotalPoint = null;
            // サポートデータ(正ウイングはtypeが'h01'、副ウィングはtypeが'h02'のデータにする。)
            mHelpers = null;
            // 対戦相手の個人ユニフォームアイテム
            mOpponentFieldGuildUniformItems = null;
            // 対戦相手の個人ユニフォームアイテム
            mOpponentKeeperGuildUniformItems = null;
            // 該当者のギルドユニフォームアイテム
            mFieldGuildUniformItems = null;
            // 該当者のギルドユニフォームアイテム
            mKeeperGuildUniformItems = null;
            // archiveで行ったイージスPHP通信を検証するためのもの
            mTransactionKey = null;

            // The fields from here on are set outside the info requests, mostly by
            // SetUnionCupResult.
            mUserFootballers = null;

            mGetItems = null;

            mWeekTotalPointAwards = null;

            mResultGetPoint = null;

            mGuildRankings = null;

            mGuildCupResult = null;

            mMineGuildCupMember = null;
        }

        // ユニオンカップ結果のメッセージをメンバ変数に格納
        public void SetUnionCupResult(MessageEndGuildCupMatch message)
        {
            // A null message changes nothing.
            if (message == null)
            {
                return;
            }
            // Unlike the callbacks, each value is assigned even when null, so a message without
            // awards clears the stored awards.
            mGetItems = message.mAwards;
            mWeekTotalPointAwards = message.mTotalPointAwardItems;
            mResultGetPoint = message.mResultGetPoint;
            mCurrentUserGuildCupResult = message.mUserGuildCupResult; // setterで前回分がmPrevUserGuildCupResultにはいる
            // mMineGuildCupMember is left as it was; only SearchMineGuildCupMember recomputes it
            // from this result.
            mCurrentGuildCupResult = message.mGuildCupResult;
        }

        public void ResetWeekTotalPointAwards()
        {
            // Clears only the week total awards; the other match-end results stay.
            mWeekTotalPointAwards = null;
        }

        public void SearchMineGuildCupMember()
        {
            // Cleared first, so it stays null when user data, the guild result or its member list
            // is missing, or when no entry matches.
            mMineGuildCupMember = null;
            UserData user_data = GameStateManager.mUserData.mValue;
            if(user_data != null && mCurrentGuildCupResult != null && mCurrentGuildCupResult.guild_cup_members != null)
            {
                // Linear scan that returns on the first entry whose user id equals the logged-in
                // user's id; null entries and entries without a user are skipped.
                for(int i = 0; i < mCurrentGuildCupResult.guild_cup_members.Count; i ++)
                {
                    if(mCurrentGuildCupResult.guild_cup_members[i] != null && mCurrentGuildCupResult.guild_cup_members[i].user != null && 
                        mCurrentGuildCupResult.guild_cup_members[i].user.user_id == user_data.user_id)
                    {
                        mMineGuildCupMember = mCurrentGuildCupResult.guild_cup_members[i];
                        return;
                    }
                }
            }   
        }

        /// <summary> 一日の合計スコアを算出 </summary>
        public int GetTotalDailyGetPoint(DailyGetPoint point)
        {
            // Null points or null slots add nothing, so an empty day gives 0.
            int totalScore = 0;

            if (point != null)
            {
                // Example: 1st = 120, 2nd = null, 3rd = 80 and the rest null give 200.
                if (point.get_point_1st != null) { totalScore += (int)point.get_point_1st; }
                if (point.get_point_2nd != null) { totalScore += (int)point.get_point_2nd; }
                if (point.get_point_3rd != null) { totalScore += (int)point.get_point_3rd; }
                if (point.get_point_4th != null) { totalScore += (int)point.get_point_4th; }
                if (point.get_point_5th != null) { totalScore += (int)point.get_point_5th; }
                if (point.get_point_6th != null) { totalScore += (int)point.get_point_6th; }
                if (point.get_point_7th != null) { totalScore += (int)point.get_point_7th; }
                if (point.get_point_8th != null) { totalScore += (int)point.get_point_8th; }
                if (point.get_point_9th != null) { totalScore += (int)point.get_point_9th; }
				if (point.get_point_10th != null) { totalScore += (int)point.get_point_10th; }
			}

			return totalScore;
        }

        public int GetGuildCupTodayMaxScore()
        {
            // Stays null for any day value that no case handles, and is returned as 0.
            int? maxTodayPoint = null;

            int scheduleId = mCurrentGuildCupScheduleId ?? 0;
            // Takes today's day from the stored schedule id, with 0 meaning day 1.
            GuildCupSchedulesData.DAY day = (GuildCupSchedulesData.DAY)GetGuildCupDay(scheduleId);
            switch (day)
            {
                case GuildCupSchedulesData.DAY.NONE: maxTodayPoint = null; break;
                case GuildCupSchedulesData.DAY._1: 
                    // Days 1 to 7 read mCurrentUserGuildCupResult directly, so a stored user
                    // result is needed before calling this.
                    maxTodayPoint = mCurrentUserGuildCupResult.day_1_max_point; break;
                case GuildCupSchedulesData.DAY._2:
                    maxTodayPoint = mCurrentUserGuildCupResult.day_2_max_point; break;
                case GuildCupSchedulesData.DAY._3:
                    maxTodayPoint = mCurrentUserGuildCupResult.day_3_max_point; break;
                case GuildCupSchedulesData.DAY._4:
                    maxTodayPoint = mCurrentUserGuildCupResult.day_4_max_point; break;
                case GuildCupSchedulesData.DAY._5:
                    maxTodayPoint = mCurrentUserGuildCupResult.day_5_max_point; break;
                case GuildCupSchedulesData.DAY._6:
                    maxTodayPoint = mCurrentUserGuildCupResult.day_6_max_point; break;
                case GuildCupSchedulesData.DAY._7:
                    maxTodayPoint = mCurrentUserGuildCupResult.day_7_max_point; break;
            }

            // A null maximum, for a day or for the result field, is reported as 0.
            return maxTodayPoint ?? 0;
        }

        // 本日の日数を算出
        public int GetGuildCupDay(int schedule_id)
        {
            if (schedule_id == 0)
            {
                // Schedule id 0 stands for "no id stored" in the callers above and is reported as
                // day 1 without any lookup.
                return 1;
            }

            // 本日の日
            int today = 0;

            // An unknown schedule leaves today at 0.
            GuildCupSchedulesData schedulesData = GuildCupSchedulesDataManager.Get(schedule_id);

            if (schedulesData != null)
            {
                // Each day has a play window from its start to its end, and the gap from its end
                // to the next day's start counts as the same day. Example: a time between day 2's
                // end and day 3's start gives 2. The first matching range wins, and a time before
                // day 1 or after day 7 gives 0.
                if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_1_start_at, schedulesData.day_1_end_at))
                {
                    today = 1;
                }
                else  if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_1_end_at, schedulesData.day_2_start_at))
                {
                    today = 1;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_2_start_at, schedulesData.day_2_end_at))
                {
                    today = 2;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_2_end_at, schedulesData.day_3_start_at))
                {
                    today = 2;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_3_start_at, schedulesData.day_3_end_at))
                {
                    today = 3;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_3_end_at, schedulesData.day_4_start_at))
                {
                    today = 3;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_4_start_at, schedulesData.day_4_end_at))
                {
                    today = 4;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_4_end_at, schedulesData.day_5_start_at))
                {
                    today = 4;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_5_start_at, schedulesData.day_5_end_at))
                {
                    today = 5;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_5_end_at, schedulesData.day_6_start_at))
                {
                    today = 5;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_6_start_at, schedulesData.day_6_end_at))
                {
                    today = 6;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_6_end_at, schedulesData.day_7_start_at))
                {
                    today = 6;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_7_start_at, schedulesData.day_7_end_at))
                {
                    today = 7;
                }
            }

            // 0 means outside the cup week or an unknown schedule; 1 to 7 is the cup day.
            return today;
        }

        // 日程の合間か
        public bool GetGuildCupInterval(int schedule_id)
        {
            // Stays false for play windows, for times outside the week and for an unknown
            // schedule.
            bool interval = false;

            // Unlike GetGuildCupDay, schedule id 0 is not special-cased here but looked up like
            // any other.
            GuildCupSchedulesData schedulesData = GuildCupSchedulesDataManager.Get(schedule_id);

            if (schedulesData != null)
            {
                if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_1_start_at, schedulesData.day_1_end_at))
                {
                    interval = false;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_1_end_at, schedulesData.day_2_start_at))
                {
                    // True only inside the gaps between one day's end and the next day's start,
                    // the same ranges GetGuildCupDay maps to the earlier day.
                    interval = true;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_2_start_at, schedulesData.day_2_end_at))
                {
                    interval = false;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_2_end_at, schedulesData.day_3_start_at))
                {
                    interval = true;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_3_start_at, schedulesData.day_3_end_at))
                {
                    interval = false;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_3_end_at, schedulesData.day_4_start_at))
                {
                    interval = true;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_4_start_at, schedulesData.day_4_end_at))
                {
                    interval = false;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_4_end_at, schedulesData.day_5_start_at))
                {
                    interval = true;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_5_start_at, schedulesData.day_5_end_at))
                {
                    interval = false;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_5_end_at, schedulesData.day_6_start_at))
                {
                    interval = true;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_6_start_at, schedulesData.day_6_end_at))
                {
                    interval = false;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_6_end_at, schedulesData.day_7_start_at))
                {
                    interval = true;
                }
                else if (GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, schedulesData.day_7_start_at, schedulesData.day_7_end_at))
                {
                    interval = false;
                }
			}

			return interval;
        }

		private DailyGetPoint getCurrentSchedulePoints(bool prev = false)
		{
			// Null when there is no result, when the day is outside 1 to 7, or when that day holds
			// no points.
			DailyGetPoint point = null;

			int scheduleId = mCurrentGuildCupScheduleId ?? 0;
			// The day always comes from the current schedule id, even when the previous result is
			// read.
			GuildCupSchedulesData.DAY day = (GuildCupSchedulesData.DAY)GetGuildCupDay(scheduleId);

			// 日ごとに分けたものをひとつのクラスにまとめる
			UserGuildCupResult userGuildCupResult = prev ? mPrevUserGuildCupResult : mCurrentUserGuildCupResult;
			if(userGuildCupResult != null)
			{
				switch(day)
				{
					case GuildCupSchedulesData.DAY._1: point = userGuildCupResult.day_1_get_points; break;
					case GuildCupSchedulesData.DAY._2: point = userGuildCupResult.day_2_get_points; break;
					case GuildCupSchedulesData.DAY._3: point = userGuildCupResult.day_3_get_points; break;
					case GuildCupSchedulesData.DAY._4: point = userGuildCupResult.day_4_get_points; break;
					case GuildCupSchedulesData.DAY._5: point = userGuildCupResult.day_5_get_points; break;
					case GuildCupSchedulesData.DAY._6: point = userGuildCupResult.day_6_get_points; break;
					case GuildCupSchedulesData.DAY._7: point = userGuildCupResult.day_7_get_points; break;
				}
			}

			return point;
		}

		// マッチ回数を取得
		public int GetMatchCount()
		{
			// 0 when today has no points.
			int cnt = 0;

			DailyGetPoint point = getCurrentSchedulePoints();

			if(point != null)
			{
				// Counts the highest filled slot, not the number of filled slots. Example: 1st and
				// 3rd set and 2nd null give 3.
				if(point.get_point_10th != null) { cnt = 10; }
				else if(point.get_point_9th != null) { cnt = 9; }
				else if(point.get_point_8th != null) { cnt = 8; }
				else if(point.get_point_7th != null) { cnt = 7; }
				else if(point.get_point_6th != null) { cnt = 6; }
				else if(point.get_point_5th != null) { cnt = 5; }
				else if(point.get_point_4th != null) { cnt = 4; }
				else if(point.get_point_3rd != null) { cnt = 3; }
				else if(point.get_point_2nd != null) { cnt = 2; }
				else if(point.get_point_1st != null) { cnt = 1; }
			}

			return cnt;
		}

		// 今日の開催分にいままでポイントを獲得した合計
		public int GetPrevGetPoint()
		{
			// Reads today's slot of the previous result. Example: previous 200 and current 320
			// give a difference of 120 between the two stored results.
			DailyGetPoint point = getCurrentSchedulePoints(true);

			return sumOneDayScore(point);
		}

		public int GetCurrentGetPoint()
		{
			// Reads today's slot of the current result, with the same null handling as the
			// previous one.
			DailyGetPoint point = getCurrentSchedulePoints();

			return sumOneDayScore(point);
		}

		/// <summary>
		/// Same sum as GetTotalDailyGetPoint; the reversed order of the slots does not change the
		/// result.
		/// </summary>
		private int sumOneDayScore(DailyGetPoint points)
		{
			int sum = 0;

			if(points != null)
			{
				if(points.get_point_10th != null) { sum += (int)points.get_point_10th; }
				if(points.get_point_9th != null) { sum += (int)points.get_point_9th; }
				if(points.get_point_8th != null) { sum += (int)points.get_point_8th; }
				if(points.get_point_7th != null) { sum += (int)points.get_point_7th; }
				if(points.get_point_6th != null) { sum += (int)points.get_point_6th; }
				if(points.get_point_5th != null) { sum += (int)points.get_point_5th; }
				if(points.get_point_4th != null) { sum += (int)points.get_point_4th; }
				if(points.get_point_3rd != null) { sum += (int)points.get_point_3rd; }
				if(points.get_point_2nd != null) { sum += (int)points.get_point_2nd; }
				if(points.get_point_1st != null) { sum += (int)points.get_point_1st; }
			}

			return sum;
		}

		// 現在の日程で終了までの制限時間を取得
		public TimeSpan GetLimitTime(int schedule_id, bool last = false)
		{
			// Zero when the schedule is unknown or today is outside days 1 to 7.
			TimeSpan ts = new TimeSpan(0);

			GuildCupSchedulesData schedulesData = GuildCupSchedulesDataManager.Get(schedule_id);

			if(schedulesData != null)
			{
				// With last set, the span is taken up to day 7's end whatever today is; the bool
				// that IsWithinTheTime returns is ignored and only its out value is used.
				if(last) { GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_7_end_at, out ts); }
				else
				{
					// Otherwise the end of today's play window is used. Example: during day 3, or
					// the gap after it, the span runs to day_3_end_at.
					GuildCupSchedulesData.DAY day = (GuildCupSchedulesData.DAY)GetGuildCupDay(schedule_id);
					switch(day)
					{
                        case GuildCupSchedulesData.DAY._1: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_1_end_at, out ts); break;
						case GuildCupSchedulesData.DAY._2: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_2_end_at, out ts); break;
						case GuildCupSchedulesData.DAY._3: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_3_end_at, out ts); break;
						case GuildCupSchedulesData.DAY._4: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_4_end_at, out ts); break;
						case GuildCupSchedulesData.DAY._5: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_5_end_at, out ts); break;
						case GuildCupSchedulesData.DAY._6: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_6_end_at, out ts); break;
						case GuildCupSchedulesData.DAY._7: GameStateManager.IsWithinTheTime(schedulesData.time_zone_type, null, schedulesData.day_7_end_at, out ts); break;
					}
				}
			}

			return ts;
		}

		/// <summary>
		/// aglアップデート後でユーザデータ等の更新が成功してから呼ばれるもの
		/// </summary>
		public void MasterDownload()
        {
            // Acts only after a GetGuild response flagged a download and the setup has succeeded;
            // until then it changes nothing and can be called again.
            if (mMasterDownload && GameTotalDataManager.mInstance.IsSetupSuccess())
            {
                // Removes the network access count added in callbackGetGuild, and the cleared flag
                // keeps it from being removed twice.
                DialogManager.mInstance.SubNetworkAccess();
                mMasterDownload = false;
                
                // タイトルに戻す
                if (GameTotalDataManager.mInstance.mIsDlAstMaster)
                {
                    // When the asset master was downloaded, a dialog is shown, and its button
                    // result 0 returns to the title.
                    DialogManager.mInstance.CallAppliDialogBase(
                        TextDataManager.Change("MSG_COMMON_D_VER_UP_02"),
                        BaseDialog.ButtonType.Ok,
                            (Dialog dialog, int result) => {
                                if (result == 0)
                                {
                                    GameStateManager.GotoTitle(false);
                                }
                            }
                    );
                }
            }
        }

        public void OpenNotJoinErrorDialog()
		{
			// The message is formatted with the status name. Whatever button closes it, the scene
			// changes to the one recorded in UnionCupDataManager.mUnionCupTopMenuFromScene.
			DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_ERROR_130"), StatusCode.GUILD_CUP_NOT_JOIN.ToString()), BaseDialog.ButtonType.Ok,
				(Dialog _dialog, int _result) =>
				{
					SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene);
				});
		}

        public void OpenDayNotMatchErrorDialog()
        {
            // With no stored schedule id, nothing is shown.
            if (mCurrentGuildCupScheduleId != null)
            {
                // One past today's day number. Example: during day 2 or the gap after it, day is
                // 3, and outside the week, today 0 gives 1.
                int day = GetGuildCupDay((int)mCurrentGuildCupScheduleId) + 1;
                GuildCupSchedulesData data = GuildCupSchedulesDataManager.Get((int)mCurrentGuildCupScheduleId);

                // The date and time of that day come from the schedule data and are formatted
                // separately for the message.
                DateTime dayTimeTime = data.GetDateTime(day);
                // 02-21 19:55
                string ymd = dayTimeTime.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
                // 08:00
                string hms = dayTimeTime.ToString(GameCommonManager.GetHMS(true));
                // [color=#ff0000]ユニオンカップは本日朝8:00に開催予定です。[/color]
                string msg = string.Format(TextDataManager.Change("MSG_GUILDCUP_D_INTERVAL"), day, ymd, hms);
                // No close callback is given, so the dialog leaves the scene as it is.
                DialogManager.mInstance.CallAppliDialogBase(msg, BaseDialog.ButtonType.Ok, null);
            }
        }
        
        /// <summary>
        /// ユニオンカップ開催中ではない
        /// </summary>
        public void OpenCupNotOpenErrorDialog()
        {
            // Closing it returns to the scene recorded in
            // UnionCupDataManager.mUnionCupTopMenuFromScene.
            DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_97"), BaseDialog.ButtonType.Ok,
                (Dialog _dialog, int _result) =>
                {
                    SceneChanger.Instance.SceneChange(UnionCupDataManager.mUnionCupTopMenuFromScene);
                });
        }

        /// <summary>
        /// ギルド所属なし
        /// </summary>
        public void OpenGuildNotBelongErrorDialog()
        {
            // Closing it moves to the UNION scene instead of the recorded top-menu scene.
            DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_33"), BaseDialog.ButtonType.Ok,
                (Dialog _dialog, int _result) =>
                {
                    SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION);
                });
        }
    }
}
