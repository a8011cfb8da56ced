/*
 * Runs the scout screen's server calls: master version checks, the gacha list, drawing, cancelling
 * a retry, resetting a box gacha, history pages and selling a drawn item. Each public request
 * method returns false while a call is in flight, records the command, clears the status flags and
 * sends a message whose callback records the status, copies the response into properties and
 * clears mConnect last. A caller polls mConnect, mSuccess, mErrDialog and mErrDialogClose to learn
 * the outcome. Received gacha lists pass through tutorial filtering, limit filtering and sorting.
 * Received results drop some entries and are copied into a snapshot list. Failures map through a
 * status table to dialogs, and a stopwatch tracks retry and step-up deadlines.
 */
using DataBase;
using Network;
using NetworkBase;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Scout
{
	/// <summary>
	/// Many steps depend on the scene set by SetScoutScene: the tutorial filter, selecting a gacha
	/// index, chat posts and the step-up flag. While no scene is set, applyTutorialUserGachas adds
	/// nothing, so any received gacha list ends up empty.
	/// </summary>
	public class Messanger
	{
		/// <summary>
		/// Pairs a master data name with its version number.
		/// </summary>
		private struct Masters
		{
			public string data_name;

			public int version;

			public Masters(string name, int v)
			{
				this.data_name = name;
				this.version = v;
			}
		}

		/// <summary>
		/// One row of errorDataTable. It holds the status code to match, a text key resolved
		/// through TextDataManager, the dialog buttons, and disp, which when true formats the
		/// numeric status code into the message.
		/// </summary>
		private class ErrorData
		{
			public StatusCode code;

			public string text;

			public BaseDialog.ButtonType type;

			public bool disp;

			public ErrorData(StatusCode _code, string _text, BaseDialog.ButtonType _type, bool _disp)
			{
				this.code = _code;
				this.text = _text;
				this.type = _type;
				this.disp = _disp;
			}
		}

		/// <summary>
		/// The API most recently started. It is set before sending and is not cleared when the
		/// callback arrives.
		/// </summary>
		private Common.ApiType m_command;

		/// <summary>
		/// Status of the last received response. It is BEFORE_SEND from construction until the
		/// first callback.
		/// </summary>
		private StatusCode m_statusCode;

		/// <summary>
		/// True from the moment a request is sent until its callback runs. Every public request
		/// method checks it through IsConnect, so only one call is in flight at a time.
		/// </summary>
		private bool m_connect;

		private bool m_success;

		/// <summary>
		/// Static, so it is shared by all instances. Each constructor replaces it with an empty
		/// list, which discards IDs loaded through an earlier instance. It is sent with every
		/// PlayGacha request.
		/// </summary>
		public static List<int> m_CampaignScheduleIDs = null;

		/// <summary>
		/// Set when a response reports newer master data and SetupAll has been started.
		/// MasterDownload reads it to show the update dialog.
		/// </summary>
		private bool m_masterDownload;

		/// <summary>
		/// Keeps MasterDownload from opening the update dialog twice. It is reset whenever a new
		/// download is flagged.
		/// </summary>
		private bool m_masterDownloadDialog;

		/// <summary>
		/// True when a failure's status matched no row in errorDataTable and was handed to the
		/// generic error handler, or when the GetPlayGachas error callback ran.
		/// </summary>
		private bool m_errDialog;

		/// <summary>
		/// Set by CallBackErrorDialog and by callbackErrorDialogGetPlayGachas.
		/// </summary>
		private bool m_errDialogClose;

		/// <summary>
		/// The gacha list exactly as received, before tutorial and limit filtering replace
		/// mUserGachas with new lists.
		/// </summary>
		private List<UserGacha> m_originalUserGachas;

		private List<UserGacha> m_userGachas;

		private List<UserTicket> m_userTickets;

		/// <summary>
		/// Snapshot built by duplicateGachaResults. It is a new list holding the same result
		/// objects, so removals from mGachaResults leave it intact, but field edits on a result
		/// show in both lists.
		/// </summary>
		private List<GachaResult> m_originalGachaResults;

		/// <summary>
		/// Index of the last snapshot entry. It is 0 both for an empty snapshot and for a single
		/// entry, so check the Count as well.
		/// </summary>
		private int m_originalGachaResultLastIndex;

		private List<GachaResult> m_gachaResults;

		private RetryGachaStatus m_retryGachaStatus;

		/// <summary>
		/// Key of an open retry transaction, sent with PlayGacha and CancelRetryGacha. While it is
		/// non-empty, msgChatRarityGet posts nothing.
		/// </summary>
		private string m_transactionKey;

		private int m_retryNum;

		/// <summary>
		/// Deadline text from the server, meant for TimerSetLimitRetry to parse.
		/// </summary>
		private string m_retryEndTime;

		/// <summary>
		/// Schedule passed to the last PlayGacha. sortUserGachas looks it up to reselect the same
		/// gacha after a resort. It is 0 before any draw.
		/// </summary>
		public int mScheduleId;

		public int mStepId;

		public int mUsePriorityTicket;

		/// <summary>
		/// The four page fields are zeroed when a history request starts and filled from the
		/// response.
		/// </summary>
		private int m_nowPage;

		private int m_minPage;

		private int m_maxPage;

		private int m_maxPageCnt;

		private List<GachaHistory> m_gachaHistories;

		/// <summary>
		/// Null until TimerStart, and null again after TimerOff.
		/// </summary>
		private StopWatchTimer m_timer;

		/// <summary>
		/// Time left to the deadline as measured when it was set. TimerGetElapsedLimit subtracts
		/// the stopwatch's elapsed time from it.
		/// </summary>
		private TimeSpan m_limitTime;

		private ScoutScene m_scout;

		/// <summary>
		/// Copied from the scene when a gacha list request starts. While it is set, the current
		/// draw results survive one list refresh that carries no retry status.
		/// </summary>
		private bool m_stepupLimitOver;

		/// <summary>
		/// Searched from the top by callErrorDialog, and the first matching code wins. Several
		/// codes share one text key, and rows with disp false show the text without the code
		/// number.
		/// </summary>
		private readonly ErrorData[] errorDataTable = new ErrorData[]
		{
			new ErrorData(StatusCode.INVALID_REQUEST_PARAMETER, "MSG_ERROR_01", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.INVALID_REQUEST_BODY, "MSG_ERROR_01", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.USER_FOOTBALLER_NOT_FOUND, "MSG_ERROR_05", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.CAMPAIGN_EXPIRED, "MSG_ERROR_08", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.TRANSACTION_NOT_FOUND, "MSG_ERROR_09", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.TRANSACTION_ALREADY_COMMITTED, "MSG_ERROR_09", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.INVALID_TRANSACTION_STATE, "MSG_ERROR_09", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.INVALID_TRANSACTION_PARAM, "MSG_ERROR_09", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.USER_ITEM_NOT_FOUND, "MSG_ERROR_11", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.NOT_ENOUGH_GAME_POINT, "MSG_SHOP_D_GAMEPOINTSHORT", BaseDialog.ButtonType.YesNoClose, false),
			new ErrorData(StatusCode.NOT_ENOUGH_MONEY, "MSG_GACHA_D_CHECK02", BaseDialog.ButtonType.YesNoClose, false),
			new ErrorData(StatusCode.NOT_ENOUGH_MEDAL, "MSG_COMMON_D_SHORTAGE01", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_UPPER_LIMIT_LEVEL, "MSG_ERROR_15", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_UPPER_LIMIT_TIME_STEP, "MSG_ERROR_16", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_UPPER_LIMIT_TIME_RETRY, "MSG_GACHA_D_CHECK13", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_UPPER_LIMIT_NUMBER, "MSG_ERROR_18", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_UPPER_LIMIT_NUMBER_RETRY, "MSG_ERROR_19", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_EXPIRED, "MSG_ERROR_20", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_EXPIRED_RETRY, "MSG_ERROR_21", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_BOX_NON_RESERT_ERROR, "MSG_ERROR_81", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.NOT_ENOUGH_ITEM_COUNT, "MSG_ERROR_41", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GIFT_NOT_FOUND, "MSG_ERROR_47", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.ITEM_CANNOT_SELL, "MSG_ERROR_49", BaseDialog.ButtonType.Ok, true),
			new ErrorData(StatusCode.ITEM_CANNOT_SELL_ON_TRADE, "MSG_ERROR_66", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.LIMIT_GAME_POINT, "MSG_ERROR_64", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.ITEM_CANNOT_SELL_ON_DECK, "MSG_ERROR_50", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.ITEM_CANNOT_SELL_ON_ABROAD, "MSG_ERROR_65", BaseDialog.ButtonType.Ok, false),
			new ErrorData(StatusCode.GACHA_MASTER_NOT_MATCH, "MSG_MASTER_CHECK_GACHA", BaseDialog.ButtonType.Ok, false)
		};

		/// <summary>
		/// Returned by updateGachaId when no entry matches. A value of -1 can never be a list
		/// index.
		/// </summary>
		private readonly int INVALID_GACHA_ID = -1;

		/// <summary>
		/// The m-prefixed properties below let other classes read these fields. Only this class's
		/// own methods can change them.
		/// </summary>
		public Common.ApiType mCommand
		{
			get
			{
				return this.m_command;
			}
			private set
			{
				this.m_command = value;
			}
		}

		public StatusCode mStatusCode
		{
			get
			{
				return this.m_statusCode;
			}
			private set
			{
				this.m_statusCode = value;
			}
		}

		public bool mConnect
		{
			get
			{
				return this.m_connect;
			}
			private set
			{
				this.m_connect = value;
			}
		}

		public bool mSuccess
		{
			get
			{
				return this.m_success;
			}
			private set
			{
				this.m_success = value;
			}
		}

		public bool mMasterDownload
		{
			get
			{
				return this.m_masterDownload;
			}
			private set
			{
				this.m_masterDownload = value;
			}
		}

		public bool mMasterDownloadDialog
		{
			get
			{
				return this.m_masterDownloadDialog;
			}
			private set
			{
				this.m_masterDownloadDialog = value;
			}
		}

		public bool mErrDialog
		{
			get
			{
				return this.m_errDialog;
			}
			private set
			{
				this.m_errDialog = value;
			}
		}

		public bool mErrDialogClose
		{
			get
			{
				return this.m_errDialogClose;
			}
			private set
			{
				this.m_errDialogClose = value;
			}
		}

		public List<UserGacha> mOriginalUserGachas
		{
			get
			{
				return this.m_originalUserGachas;
			}
			private set
			{
				this.m_originalUserGachas = value;
			}
		}

		public List<UserGacha> mUserGachas
		{
			get
			{
				return this.m_userGachas;
			}
			private set
			{
				this.m_userGachas = value;
			}
		}

		public List<UserTicket> mUserTickets
		{
			get
			{
				return this.m_userTickets;
			}
			private set
			{
				this.m_userTickets = value;
			}
		}

		public List<GachaResult> mOriginalGachaResults
		{
			get
			{
				return this.m_originalGachaResults;
			}
			private set
			{
				this.m_originalGachaResults = value;
			}
		}

		public int mOriginalGachaResultLastIndex
		{
			get
			{
				return this.m_originalGachaResultLastIndex;
			}
			private set
			{
				this.m_originalGachaResultLastIndex = value;
			}
		}

		public List<GachaResult> mGachaResults
		{
			get
			{
				return this.m_gachaResults;
			}
			private set
			{
				this.m_gachaResults = value;
			}
		}

		public RetryGachaStatus mRetryGachaStatus
		{
			get
			{
				return this.m_retryGachaStatus;
			}
			private set
			{
				this.m_retryGachaStatus = value;
			}
		}

		public string mTransactionKey
		{
			get
			{
				return this.m_transactionKey;
			}
			private set
			{
				this.m_transactionKey = value;
			}
		}

		public int mRetryNum
		{
			get
			{
				return this.m_retryNum;
			}
			private set
			{
				this.m_retryNum = value;
			}
		}

		public string mRetryEndTime
		{
			get
			{
				return this.m_retryEndTime;
			}
			private set
			{
				this.m_retryEndTime = value;
			}
		}

		public int mNowPage
		{
			get
			{
				return this.m_nowPage;
			}
			private set
			{
				this.m_nowPage = value;
			}
		}

		public int mMinPage
		{
			get
			{
				return this.m_minPage;
			}
			private set
			{
				this.m_minPage = value;
			}
		}

		public int mMaxPage
		{
			get
			{
				return this.m_maxPage;
			}
			private set
			{
				this.m_maxPage = value;
			}
		}

		public int mMaxPageCnt
		{
			get
			{
				return this.m_maxPageCnt;
			}
			private set
			{
				this.m_maxPageCnt = value;
			}
		}

		public List<GachaHistory> mGachaHistories
		{
			get
			{
				return this.m_gachaHistories;
			}
			private set
			{
				this.m_gachaHistories = value;
			}
		}

		public StopWatchTimer mTimer
		{
			get
			{
				return this.m_timer;
			}
			private set
			{
				this.m_timer = value;
			}
		}

		/// <summary>
		/// Starts with no request in flight, empty lists, no retry transaction, no timer and a zero
		/// deadline.
		/// </summary>
		public Messanger()
		{
			this.mStatusCode = StatusCode.BEFORE_SEND;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mUserGachas = new List<UserGacha>();
			this.mUserTickets = new List<UserTicket>();
			this.mGachaResults = new List<GachaResult>();
			this.mRetryGachaStatus = null;
			this.mTransactionKey = null;
			this.mRetryEndTime = null;
			this.mScheduleId = 0;
			this.mStepId = 0;
			this.mUsePriorityTicket = 0;
			this.mGachaHistories = new List<GachaHistory>();
			this.mTimer = null;
			this.m_limitTime = new TimeSpan(0L);
			// Resets the static schedule list shared by all instances.
			Messanger.m_CampaignScheduleIDs = new List<int>();
		}

		/// <summary>
		/// Leaves mConnect false in every case. This lets the next request start even if the
		/// previous callback has not run.
		/// </summary>
		public void Reset()
		{
			if (this.mConnect && DialogManager.mInstance.IsExistErrorDialog)
			{
				this.mConnect = false;
			}
			this.mConnect = false;
		}

		/// <summary>
		/// A true return means the request was sent, not that it succeeded. The outcome arrives in
		/// callbackGetMasterVersions.
		/// </summary>
		public bool GetMasterVersions()
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.GetMasterVersions;
			this.playGetMasterVersions();
			return true;
		}

		private void playGetMasterVersions()
		{
			this.mConnect = true;
			this.mSuccess = false;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			new MessageGetMaster(new Core.NetworkMessage.MessageCallback(this.callbackGetMasterVersions), SceneDefine.m_MasterCheckList[12]).Send();
		}

		/// <summary>
		/// A null message returns false without touching any flags, so mConnect stays true. A
		/// message for another API still clears mConnect but leaves mSuccess false.
		/// </summary>
		private bool callbackGetMasterVersions(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.GetMasterVersions)
			{
				MessageGetMaster messageGetMasterVersions = (MessageGetMaster)message;
				if (message.IsSuccess)
				{
					// When the server's version list is newer, SetupAll starts the download and
					// the dialog flag is cleared, so MasterDownload can announce the update once
					// setup succeeds.
					if (messageGetMasterVersions.VersionList != null && GameTotalDataManager.mInstance.CheckUpdate(messageGetMasterVersions.VersionList))
					{
						GameTotalDataManager.mInstance.SetupAll(messageGetMasterVersions.VersionList, true, null);
						this.mMasterDownload = true;
						this.mMasterDownloadDialog = false;
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			// Cleared after all fields are written, so a caller that sees mConnect false can read
			// complete results.
			this.mConnect = false;
			return result;
		}

		/// <summary>
		/// Replaces the static list with IDs from the campaign master data. Call it before
		/// PlayGacha so the current IDs go with the draw.
		/// </summary>
		public void GetGachaCampaignScheduleIDs()
		{
			Messanger.m_CampaignScheduleIDs = null;
			Messanger.m_CampaignScheduleIDs = CampaignSchedulesDataManager.GetGachaCampaignScheduleIDs();
		}

		public bool GetPlayGachas()
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.GetPlayGachas;
			this.playGetPlayGachas();
			return true;
		}

		/// <summary>
		/// Clears the lists and retry state before sending. Until the callback runs, mUserGachas
		/// and mUserTickets are null, and callers must allow for that.
		/// </summary>
		private void playGetPlayGachas()
		{
			this.mConnect = true;
			this.mSuccess = false;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mUserGachas = null;
			this.mUserTickets = null;
			this.mRetryGachaStatus = null;
			this.mTransactionKey = null;
			// When the scene reports a step-up limit overrun, the current results are kept instead
			// of cleared, and the flag is remembered for the callback.
			if (this.m_scout != null && this.m_scout.mStepupLimitOver)
			{
				this.m_stepupLimitOver = true;
			}
			else
			{
				this.mGachaResults = null;
				this.m_stepupLimitOver = false;
			}
			this.mRetryEndTime = null;
			new MessageGetPlayGachas(new Core.NetworkMessage.MessageCallback(this.callbackGetPlayGachas), SceneDefine.m_MasterCheckList[12], new Core.NetworkMessage.ErrorCallback(this.callbackErrorDialogGetPlayGachas)).Send();
		}

		/// <summary>
		/// On success, this method handles the gacha list, then tickets, then retry status and
		/// results, then removes extra entries and rebuilds the snapshot, and finally checks master
		/// versions.
		/// </summary>
		private bool callbackGetPlayGachas(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.GetPlayGachas)
			{
				MessageGetPlayGachas messageGetPlayGachas = (MessageGetPlayGachas)message;
				if (message.IsSuccess)
				{
					// An empty or missing list in the response leaves mUserGachas null, because
					// the list was cleared before sending.
					if (messageGetPlayGachas.mUserGachas != null && messageGetPlayGachas.mUserGachas.Count > 0)
					{
						this.mUserGachas = messageGetPlayGachas.mUserGachas;
						this.mOriginalUserGachas = this.mUserGachas;
						this.applyTutorialUserGachas();
						this.applyLimitUserGachas();
						this.sortUserGachas();
					}
					if (messageGetPlayGachas.mUserTickets != null && messageGetPlayGachas.mUserTickets.Count > 0)
					{
						this.mUserTickets = messageGetPlayGachas.mUserTickets;
					}
					if (messageGetPlayGachas.mRetryGachaStatus != null)
					{
						this.mRetryGachaStatus = messageGetPlayGachas.mRetryGachaStatus;
					}
					// This is non-null only when the response carried a retry status, because
					// playGetPlayGachas cleared it before sending.
					if (this.mRetryGachaStatus != null)
					{
						this.mTransactionKey = messageGetPlayGachas.mRetryGachaStatus.transaction_key;
						if (messageGetPlayGachas.mRetryGachaStatus.gacha_results != null && messageGetPlayGachas.mRetryGachaStatus.gacha_results.Count > 0)
						{
							// Retry results replace the local list. When the retry status has no
							// results, the previous list stays: null, unless the step-up flag kept
							// it.
							this.mGachaResults = messageGetPlayGachas.mRetryGachaStatus.gacha_results;
						}
						this.mRetryEndTime = messageGetPlayGachas.mRetryGachaStatus.retry_end_time;
						this.mRetryNum = messageGetPlayGachas.mRetryGachaStatus.retry_num;
					}
					else
					{
						// The step-up flag keeps the results for one refresh and is then cleared,
						// so the next refresh without retry status clears them.
						if (this.m_stepupLimitOver)
						{
							this.m_stepupLimitOver = false;
						}
						else
						{
							this.mGachaResults = null;
						}
						this.mRetryNum = 0;
					}
					// Removing first keeps the dropped entry kinds out of the snapshot as well.
					this.removeAdditionGachaResult();
					this.duplicateGachaResults();
					if (messageGetPlayGachas.VersionList != null && GameTotalDataManager.mInstance.CheckUpdate(messageGetPlayGachas.VersionList))
					{
						GameTotalDataManager.mInstance.SetupAll(messageGetPlayGachas.VersionList, true, null);
						this.mMasterDownload = true;
						this.mMasterDownloadDialog = false;
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			this.mConnect = false;
			return result;
		}

		/// <summary>
		/// Error callback passed with the GetPlayGachas message. On any non-success status it sets
		/// both dialog flags together and returns true. It does not use errorDataTable.
		/// </summary>
		private bool callbackErrorDialogGetPlayGachas(Core.NetworkMessage message, StatusCode status)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Status != StatusCode.SUCCESS)
			{
				this.mErrDialog = true;
				this.mErrDialogClose = true;
				this.mSuccess = false;
				result = true;
			}
			this.mConnect = false;
			return result;
		}

		/// <summary>
		/// A true return means the request was sent. The step defaults to 0 and the priority ticket
		/// to 1. The scene's review flag is reset before sending.
		/// </summary>
		public bool PlayGacha(int id, int step = 0, int priorityTicket = 1)
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.PlayGacha;
			if (this.m_scout != null)
			{
				this.m_scout.ResetReviewFlag();
			}
			this.playPlayGacha(id, step, priorityTicket);
			return true;
		}

		/// <summary>
		/// The arguments are kept in public fields, and mScheduleId later drives which gacha
		/// sortUserGachas selects.
		/// </summary>
		private void playPlayGacha(int id, int step, int priorityTicket)
		{
			this.mScheduleId = id;
			this.mStepId = step;
			this.mUsePriorityTicket = priorityTicket;
			this.mConnect = true;
			this.mSuccess = false;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			// The request carries the locally held version of each of these four master tables. A
			// GACHA_MASTER_NOT_MATCH status has its own row in errorDataTable.
			List<MasterVersion> list = new List<MasterVersion>
			{
				new MasterVersion(DataBase.ManagerBase<GachaSchedulesDataManager, GachaSchedulesData>.GetDatabaseName(), DataBase.ManagerBase<GachaSchedulesDataManager, GachaSchedulesData>.GetMasterVersion()),
				new MasterVersion(DataBase.ManagerBase<GachaStepsDataManager, GachaStepsData>.GetDatabaseName(), DataBase.ManagerBase<GachaStepsDataManager, GachaStepsData>.GetMasterVersion()),
				new MasterVersion(DataBase.ManagerBase<GachaUnitsDataManager, GachaUnitsData>.GetDatabaseName(), DataBase.ManagerBase<GachaUnitsDataManager, GachaUnitsData>.GetMasterVersion()),
				new MasterVersion(DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.GetDatabaseName(), DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.GetMasterVersion())
			};
			// mTransactionKey is null for a fresh draw, or holds the key of the open retry
			// transaction.
			new MessagePlayGacha(new Core.NetworkMessage.MessageCallback(this.callbackPlayGacha), this.mTransactionKey, this.mScheduleId, this.mStepId, new int?(this.mUsePriorityTicket), list, Messanger.m_CampaignScheduleIDs).Send();
		}

		private bool callbackPlayGacha(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.PlayGacha)
			{
				MessagePlayGacha messagePlayGacha = (MessagePlayGacha)message;
				if (message.IsSuccess)
				{
					if (messagePlayGacha.mGachaResults != null && messagePlayGacha.mGachaResults.Count > 0)
					{
						// When the response has no results, the previous mGachaResults is kept and
						// reprocessed.
						this.mGachaResults = messagePlayGacha.mGachaResults;
					}
					this.removeAdditionGachaResult();
					this.duplicateGachaResults();
					this.mTransactionKey = messagePlayGacha.mTransactionKey;
					this.mRetryEndTime = messagePlayGacha.mRetryEndTime;
					this.mRetryNum = messagePlayGacha.mRetryNum;
					// Runs after the snapshot rebuild and after the new transaction key is stored.
					// Chat posts therefore happen only when the response left no transaction open.
					this.msgChatRarityGet();
					if (messagePlayGacha.mUserGachas != null && messagePlayGacha.mUserGachas.Count > 0)
					{
						this.mUserGachas = messagePlayGacha.mUserGachas;
						this.mOriginalUserGachas = this.mUserGachas;
						this.applyTutorialUserGachas();
						this.applyLimitUserGachas();
						this.sortUserGachas();
					}
					if (messagePlayGacha.mUserTickets != null && messagePlayGacha.mUserTickets.Count > 0)
					{
						this.mUserTickets = messagePlayGacha.mUserTickets;
					}
					if (messagePlayGacha.mUserTeams != null)
					{
						this.setTeamData(ref messagePlayGacha.mUserTeams, false);
					}
					if (messagePlayGacha.mUserFootballers != null)
					{
						List<OwnedFootballerData> mUserFootballers = messagePlayGacha.mUserFootballers;
						// ToDictionary throws if two footballers in the response share an id.
						Dictionary<long, OwnedFootballerData> dictionary = mUserFootballers.ToDictionary((OwnedFootballerData data) => data.id, (OwnedFootballerData data) => data);
						GameStateManager.OwnedFootballerDataReSetup(dictionary);
						// New footballers are merged into the owned-footballer data and also added
						// to the team manager's reserves.
						TeamManager.mInstance.AddPlayerReserves(messagePlayGacha.mUserFootballers.ToList<OwnedFootballerData>());
					}
					// Advances the tutorial: the first tutorial draw or the premium description
					// step moves on to the next stage.
					if (this.m_scout != null && this.m_scout.eScoutTutorial != null)
					{
						if (this.m_scout.eScoutTutorial.IsTutorialPlayGacha())
						{
							this.m_scout.eScoutTutorial.FirstScoutPlay();
						}
						else if (this.m_scout.eScoutTutorial.IsTutorialPremiumGachaDescription())
						{
							this.m_scout.eScoutTutorial.SecondScoutPlay();
						}
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			this.mConnect = false;
			return result;
		}

		/// <summary>
		/// A true return means the request was sent with the current transaction key.
		/// </summary>
		public bool CancelRetryGacha(int id)
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.CancelRetryGacha;
			this.playCancelRetryGacha(id);
			return true;
		}

		private void playCancelRetryGacha(int id)
		{
			this.mConnect = true;
			this.mSuccess = false;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			new MessageCancelRetryGacha(new Core.NetworkMessage.MessageCallback(this.callbackCancelRetryGacha), this.mTransactionKey, id).Send();
		}

		private bool callbackCancelRetryGacha(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.CancelRetryGacha)
			{
				MessageCancelRetryGacha messageCancelRetryGacha = (MessageCancelRetryGacha)message;
				if (message.IsSuccess)
				{
					// Clearing the key closes the retry transaction, which also allows the chat
					// post at msgChatRarityGet below.
					this.mTransactionKey = null;
					if (messageCancelRetryGacha.mGachaResults != null && messageCancelRetryGacha.mGachaResults.Count > 0 && this.mGachaResults != null && this.mGachaResults.Count > 0)
					{
						// Merges by position into the existing result objects. Example: with 5
						// local results and 3 from the server, the first 3 take the server's
						// fields and the last 2 keep their values. Null entries on either side are
						// skipped.
						for (int i = 0; i < this.mGachaResults.Count; i++)
						{
							if (messageCancelRetryGacha.mGachaResults.Count > i && messageCancelRetryGacha.mGachaResults[i] != null && this.mGachaResults.Count > i && this.mGachaResults[i] != null)
							{
								this.mGachaResults[i].gacha_result = messageCancelRetryGacha.mGachaResults[i].gacha_result;
								this.mGachaResults[i].target_type = messageCancelRetryGacha.mGachaResults[i].target_type;
								this.mGachaResults[i].target_value = messageCancelRetryGacha.mGachaResults[i].target_value;
								this.mGachaResults[i].cnt = messageCancelRetryGacha.mGachaResults[i].cnt;
								this.mGachaResults[i].user_box_id = messageCancelRetryGacha.mGachaResults[i].user_box_id;
							}
						}
						// The snapshot is rebuilt before sorting, so mOriginalGachaResults keeps
						// the received order while mGachaResults is sorted by rarity.
						this.removeAdditionGachaResult();
						this.duplicateGachaResults();
						this.GachaResultSort();
					}
					// Reads the snapshot. If the merge block did not run, the snapshot is the one
					// left from the previous draw.
					this.msgChatRarityGet();
					if (messageCancelRetryGacha.mUserGachas != null && messageCancelRetryGacha.mUserGachas.Count > 0)
					{
						this.mUserGachas = messageCancelRetryGacha.mUserGachas;
						this.mOriginalUserGachas = this.mUserGachas;
						this.applyTutorialUserGachas();
						this.applyLimitUserGachas();
						this.sortUserGachas();
					}
					if (messageCancelRetryGacha.mUserTickets != null && messageCancelRetryGacha.mUserTickets.Count > 0)
					{
						this.mUserTickets = messageCancelRetryGacha.mUserTickets;
					}
					if (messageCancelRetryGacha.mUserTeams != null)
					{
						this.setTeamData(ref messageCancelRetryGacha.mUserTeams, false);
					}
					if (messageCancelRetryGacha.mUserFootballers != null)
					{
						List<OwnedFootballerData> mUserFootballers = messageCancelRetryGacha.mUserFootballers;
						Dictionary<long, OwnedFootballerData> dictionary = mUserFootballers.ToDictionary((OwnedFootballerData data) => data.id, (OwnedFootballerData data) => data);
						GameStateManager.OwnedFootballerDataReSetup(dictionary);
						TeamManager.mInstance.AddPlayerReserves(messageCancelRetryGacha.mUserFootballers.ToList<OwnedFootballerData>());
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			this.mConnect = false;
			return result;
		}

		public bool ResetBoxGacha(int id)
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.ResetBoxGacha;
			this.playResetBoxGacha(id);
			return true;
		}

		private void playResetBoxGacha(int id)
		{
			this.mConnect = true;
			this.mSuccess = false;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			new MessageResetBoxGacha(new Core.NetworkMessage.MessageCallback(this.callbackResetBoxGacha), id).Send();
		}

		/// <summary>
		/// A successful reset updates only the gacha list, through the same filter and sort steps
		/// as the other callbacks.
		/// </summary>
		private bool callbackResetBoxGacha(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.ResetBoxGacha)
			{
				MessageResetBoxGacha messageResetBoxGacha = (MessageResetBoxGacha)message;
				if (message.IsSuccess)
				{
					if (messageResetBoxGacha.mUserGachas != null && messageResetBoxGacha.mUserGachas.Count > 0)
					{
						this.mUserGachas = messageResetBoxGacha.mUserGachas;
						this.mOriginalUserGachas = this.mUserGachas;
						this.applyTutorialUserGachas();
						this.applyLimitUserGachas();
						this.sortUserGachas();
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			this.mConnect = false;
			return result;
		}

		public bool GachaFootballerHistories(int page = 1)
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.GetGachaHistories;
			this.playGachaFootballerHistories(page);
			return true;
		}

		/// <summary>
		/// The per-page count starts at the scene's default and is overwritten by the server's
		/// value on success.
		/// </summary>
		private void playGachaFootballerHistories(int page)
		{
			this.mConnect = true;
			this.mSuccess = false;
			this.mNowPage = 0;
			this.mMinPage = 0;
			this.mMaxPage = 0;
			this.mMaxPageCnt = ScoutScene.GachaHistoryNumber;
			this.mGachaHistories = null;
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			new MessageGetGachaHistories(new Core.NetworkMessage.MessageCallback(this.callbackGetGachaFootballerHistories), page).Send();
		}

		private bool callbackGetGachaFootballerHistories(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.GetGachaHistories)
			{
				MessageGetGachaHistories messageGetGachaHistories = (MessageGetGachaHistories)message;
				if (message.IsSuccess)
				{
					this.mNowPage = messageGetGachaHistories.mNowPage;
					// The minimum page is 1 when any pages exist, otherwise 0. Example: mMaxPage 0
					// gives a range of 0 to 0, and mMaxPage 4 gives 1 to 4.
					this.mMinPage = ((messageGetGachaHistories.mMaxPage != 0) ? 1 : 0);
					this.mMaxPage = messageGetGachaHistories.mMaxPage;
					this.mMaxPageCnt = messageGetGachaHistories.mCountPerPage;
					// An empty history leaves mGachaHistories null, because it was cleared before
					// sending.
					if (messageGetGachaHistories.mGachaHistories != null && messageGetGachaHistories.mGachaHistories.Count > 0)
					{
						this.mGachaHistories = messageGetGachaHistories.mGachaHistories;
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			this.mConnect = false;
			return result;
		}

		/// <summary>
		/// Returns true even when playSellItem sends nothing. For an unrecognised result kind,
		/// mConnect and mSuccess are left false.
		/// </summary>
		public bool SellItem(ref GachaResult result)
		{
			if (this.IsConnect())
			{
				return false;
			}
			this.mCommand = Common.ApiType.SellItem;
			this.playSellItem(ref result);
			return true;
		}

		private void playSellItem(ref GachaResult result)
		{
			this.mConnect = true;
			this.mSuccess = false;
			List<SellItem> list = new List<SellItem>();
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			// Footballers added to the user's roster or the clubhouse are sold by target_value,
			// one at a time.
			if (result.gacha_result == ScoutScene.AddFootballerToUserFootballer || result.gacha_result == ScoutScene.AddFootballerToClubHouse)
			{
				list.Add(new SellItem(2, result.target_value, 1));
				new MessageSellItem(new Core.NetworkMessage.MessageCallback(this.callbackSellItem), list).Send();
			}
			else if (result.gacha_result == ScoutScene.AddFootballerToBox || result.gacha_result == ScoutScene.AddFootballerToBox2 || result.gacha_result == ScoutScene.AddItemToBox1)
			{
				// Box entries are sold by user_box_id instead of by target value.
				int? user_box_id = result.user_box_id;
				if (user_box_id.HasValue)
				{
					new MessageSellUserBoxItem(new Core.NetworkMessage.MessageCallback(this.callbackSellItem), result.user_box_id.Value).Send();
				}
				else
				{
					Debug.BreakOrThrow("result.user_box_id is null. result.gacha_result( " + result.gacha_result + " )");
				}
			}
			else if (result.gacha_result == ScoutScene.AddItemToStacks)
			{
				// Stacked items are sold by target_value with the result's cnt as the amount.
				list.Add(new SellItem(1, result.target_value, result.cnt));
				new MessageSellItem(new Core.NetworkMessage.MessageCallback(this.callbackSellItem), list).Send();
			}
			else
			{
				this.mConnect = false;
				this.mSuccess = false;
				return;
			}
		}

		/// <summary>
		/// Handles both sell APIs. The box path updates no local data, while the plain sell path
		/// refreshes footballers and teams, also removing the edit team's reserves.
		/// </summary>
		private bool callbackSellItem(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null)
			{
				return result;
			}
			this.mErrDialog = false;
			this.mErrDialogClose = false;
			this.mStatusCode = message.Status;
			if (message.Api == Common.ApiType.SellItem)
			{
				MessageSellItem messageSellItem = (MessageSellItem)message;
				if (message.IsSuccess)
				{
					if (messageSellItem.mUserFootballers != null)
					{
						List<OwnedFootballerData> mUserFootballers = messageSellItem.mUserFootballers;
						Dictionary<long, OwnedFootballerData> dictionary = mUserFootballers.ToDictionary((OwnedFootballerData data) => data.id, (OwnedFootballerData data) => data);
						GameStateManager.OwnedFootballerDataReSetup(dictionary);
					}
					if (messageSellItem.mUserTeams != null)
					{
						this.setTeamData(ref messageSellItem.mUserTeams, true);
					}
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			else if (message.Api == Common.ApiType.SellUserBoxItem)
			{
				if (message.IsSuccess)
				{
					this.mSuccess = true;
					result = true;
				}
				else
				{
					this.callErrorDialog(message);
					this.mSuccess = false;
				}
			}
			this.mConnect = false;
			return result;
		}

		public bool IsConnect()
		{
			bool result = false;
			result = this.mConnect;
			return result;
		}

		/// <summary>
		/// Builds a fresh list on each call and skips null entries. Example: 10 results give a last
		/// index of 9, and no results give 0.
		/// </summary>
		private void duplicateGachaResults()
		{
			this.mOriginalGachaResults = new List<GachaResult>();
			this.mOriginalGachaResultLastIndex = 0;
			if (this.mOriginalGachaResults != null)
			{
				if (this.mGachaResults != null)
				{
					for (int i = 0; i < this.mGachaResults.Count; i++)
					{
						GachaResult gachaResult = this.mGachaResults[i];
						if (gachaResult != null)
						{
							this.mOriginalGachaResults.Add(gachaResult);
						}
					}
				}
				if (this.mOriginalGachaResults.Count > 0)
				{
					this.mOriginalGachaResultLastIndex = this.mOriginalGachaResults.Count - 1;
				}
			}
		}

		/// <summary>
		/// Example: in the list [A, X, B] where X is an extra box entry, X is removed at i = 1,
		/// then i steps back so B, now at index 1, is checked next.
		/// </summary>
		private void removeAdditionGachaResult()
		{
			if (this.mGachaResults != null)
			{
				for (int i = 0; i < this.mGachaResults.Count; i++)
				{
					GachaResult gachaResult = this.mGachaResults[i];
					if (gachaResult != null && (gachaResult.gacha_result == ScoutScene.AddFootballerToBox3 || gachaResult.gacha_result == ScoutScene.AddItemToBox2))
					{
						this.mGachaResults.Remove(gachaResult);
						i--;
					}
				}
			}
		}

		/// <summary>
		/// The order comes from GachaResultRearitySort. The snapshot list is not reordered.
		/// </summary>
		public void GachaResultSort()
		{
			if (this.mGachaResults != null)
			{
				this.mGachaResults.Sort(new GachaResultRearitySort());
			}
		}

		/// <summary>
		/// The index must be zero or more. Out-of-range indexes past the end and null entries are
		/// ignored.
		/// </summary>
		public void GachaResultRemoveAt(int index)
		{
			if (this.mGachaResults != null && index < this.mGachaResults.Count && this.mGachaResults[index] != null)
			{
				this.mGachaResults.RemoveAt(index);
			}
		}

		/// <summary>
		/// Each call replaces the previous stopwatch, so elapsed time restarts from zero.
		/// </summary>
		public void TimerStart()
		{
			this.mTimer = new StopWatchTimer();
			this.mTimer.Start();
		}

		/// <summary>
		/// The offset is the zone's current time minus UTC now. The parsed deadline minus that
		/// offset is the deadline in UTC, and subtracting UTC now gives the time left. Example: for
		/// a zone 9 hours ahead, a deadline of 12:00 local becomes 03:00 UTC. A null or unparsable
		/// string gives zero.
		/// </summary>
		public void TimerSetLimitRetry(string time, int time_zone_type)
		{
			DateTime dateTime;
			if (time != null && DateTime.TryParse(time, out dateTime))
			{
				TimeSpan timeZoneTypeTime = GameStateManager.GetTimeZoneTypeTime(time_zone_type) - DateTime.UtcNow;
				this.m_limitTime = dateTime - timeZoneTypeTime - DateTime.UtcNow;
			}
			else
			{
				this.m_limitTime = new TimeSpan(0L);
			}
		}

		/// <summary>
		/// Uses the same calculation as TimerSetLimitRetry and writes the same field, so whichever
		/// of the two runs last sets the deadline.
		/// </summary>
		public void TimerSetLimitStepUp(string time, int time_zone_type)
		{
			DateTime dateTime;
			if (time != null && DateTime.TryParse(time, out dateTime))
			{
				TimeSpan timeZoneTypeTime = GameStateManager.GetTimeZoneTypeTime(time_zone_type) - DateTime.UtcNow;
				this.m_limitTime = dateTime - timeZoneTypeTime - DateTime.UtcNow;
			}
			else
			{
				this.m_limitTime = new TimeSpan(0L);
			}
		}

		/// <summary>
		/// Requires TimerStart first, because it reads mTimer without a null check.
		/// </summary>
		public TimeSpan TimerGetElapsed()
		{
			return this.mTimer.GetElapsed();
		}

		/// <summary>
		/// Example: with a 60-second limit and 75 seconds elapsed, the difference is -15 seconds.
		/// That returns zero, or -15 seconds when check is true. Without a timer the result is
		/// zero.
		/// </summary>
		public TimeSpan TimerGetElapsedLimit(bool check = false)
		{
			if (this.mTimer != null)
			{
				TimeSpan timeSpan = this.m_limitTime - this.mTimer.GetElapsed();
				if (!check && timeSpan.TotalSeconds < 0.0)
				{
					return new TimeSpan(0L);
				}
				return timeSpan;
			}
			return new TimeSpan(0L);
		}

		/// <summary>
		/// Stops the stopwatch but keeps it, so elapsed time can still be read.
		/// </summary>
		public void TimerStop()
		{
			if (this.mTimer != null)
			{
				this.mTimer.Stop();
			}
		}

		/// <summary>
		/// After this, TimerGetElapsedLimit returns zero and TimerGetElapsed cannot be used until
		/// TimerStart.
		/// </summary>
		public void TimerOff()
		{
			this.mTimer = null;
		}

		/// <summary>
		/// The second-scout tutorial is checked first and keeps only the retry tutorial schedule.
		/// The first scout keeps only the five-draw tutorial schedule. Outside the tutorial, both
		/// tutorial schedules are removed and everything else is kept.
		/// </summary>
		private void applyTutorialUserGachas()
		{
			List<UserGacha> list = new List<UserGacha>();
			for (int i = 0; i < this.mUserGachas.Count; i++)
			{
				UserGacha userGacha = this.mUserGachas[i];
				if (userGacha != null && this.m_scout != null)
				{
					if (this.m_scout.eScoutTutorial.IsSecondScout())
					{
						if (userGacha.gacha_schedule_id == ScoutScene.TutorialRetryGachaScheduleId)
						{
							list.Add(userGacha);
						}
					}
					else if (this.m_scout.eScoutTutorial.IsFirstScout())
					{
						if (userGacha.gacha_schedule_id == ScoutScene.TutorialFiveGachaScheduleId)
						{
							list.Add(userGacha);
						}
					}
					else if (userGacha.gacha_schedule_id != ScoutScene.TutorialFiveGachaScheduleId && userGacha.gacha_schedule_id != ScoutScene.TutorialRetryGachaScheduleId)
					{
						list.Add(userGacha);
					}
				}
			}
			this.mUserGachas = list;
		}

		/// <summary>
		/// Schedules found by group id with ex_gacha_type 4 are kept when a positive limit_level is
		/// at least the user's level, or when limit_number is positive. The flag stops a double
		/// add. Example: with limit_level 10 and limit_number 0, level 8 is kept and level 12 is
		/// dropped. Schedules not found, or of other types, are kept.
		/// </summary>
		private void applyLimitUserGachas()
		{
			List<UserGacha> list = new List<UserGacha>();
			UserData value = GameStateManager.mUserData.mValue;
			for (int i = 0; i < this.mUserGachas.Count; i++)
			{
				bool flag = false;
				UserGacha userGacha = this.mUserGachas[i];
				if (userGacha != null)
				{
					GachaSchedulesData gachaSchedulesDataWithGroupId = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(userGacha.gacha_schedule_id);
					if (gachaSchedulesDataWithGroupId != null && gachaSchedulesDataWithGroupId.ex_gacha_type == 4)
					{
						if (gachaSchedulesDataWithGroupId.limit_level > 0 && value != null && value.level <= gachaSchedulesDataWithGroupId.limit_level)
						{
							list.Add(userGacha);
							flag = true;
						}
						if (gachaSchedulesDataWithGroupId.limit_number > 0)
						{
							if (!flag)
							{
								list.Add(userGacha);
							}
						}
					}
					else
					{
						list.Add(userGacha);
					}
				}
			}
			this.mUserGachas = list;
		}

		/// <summary>
		/// Sorts first, then hands the scene the new index of the last-played schedule, so the
		/// selection follows that gacha after reordering. When the schedule is gone, the scene's
		/// index is left unchanged.
		/// </summary>
		private void sortUserGachas()
		{
			this.mUserGachas.Sort(new UserGachaComparer());
			int num = this.updateGachaId(this.mScheduleId);
			if (num != this.INVALID_GACHA_ID && this.m_scout != null)
			{
				this.m_scout.mGachaId = num;
			}
		}

		/// <summary>
		/// Returns the first matching position in the current filtered and sorted list.
		/// </summary>
		private int updateGachaId(int gacha_schedule_id)
		{
			for (int i = 0; i < this.mUserGachas.Count; i++)
			{
				if (this.mUserGachas[i].gacha_schedule_id == gacha_schedule_id)
				{
					return i;
				}
			}
			return this.INVALID_GACHA_ID;
		}

		public void SetScoutScene(ScoutScene scout)
		{
			this.m_scout = scout;
		}

		/// <summary>
		/// Meant to be called repeatedly. It shows the update dialog once SetupAll has succeeded,
		/// and for the mIsDlAstMaster case it returns to the title. The flags are cleared only when
		/// the button result is 0.
		/// </summary>
		public void MasterDownload()
		{
			if (this.mMasterDownload && GameTotalDataManager.mInstance.IsSetupSuccess() && !this.mMasterDownloadDialog)
			{
				this.mMasterDownloadDialog = true;
				if (GameTotalDataManager.mInstance.mIsDlAstMaster)
				{
					DialogManager.GetInstance().CallAppliDialogError(TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
					{
						if (result == 0)
						{
							GameStateManager.GotoTitle(false, false);
							this.mMasterDownload = false;
							this.mMasterDownloadDialog = false;
						}
					}, StatusCode.SUCCESS, true, null);
				}
				else
				{
					DialogManager.GetInstance().CallAppliDialogError(TextDataManager.Change("MSG_COMMON_D_VER_UP_01"), BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
					{
						if (result == 0)
						{
							this.mMasterDownload = false;
							this.mMasterDownloadDialog = false;
						}
					}, StatusCode.SUCCESS, true, null);
				}
			}
		}

		/// <summary>
		/// The team list is passed on unchanged. With remove true, the edit team is reloaded and
		/// its reserves are then removed from the team manager's reserve list.
		/// </summary>
		private void setTeamData(ref List<TeamData> teams, bool remove = false)
		{
			GameStateManager.UpdateTeamData(teams);
			EditTeamData mEditTeam = TeamManager.mInstance.mEditTeam;
			if (mEditTeam != null)
			{
				mEditTeam.Reload();
				if (remove)
				{
					TeamManager.mInstance.RemovePlayerReserves(mEditTeam.mReserves);
				}
			}
		}

		/// <summary>
		/// On the first table match, the text is localised and, when disp is set, formatted with
		/// the numeric status code, then shown with the row's buttons. With no match,
		/// CallBackErrorDialog is installed as the message's OnError handler and mErrDialog is set.
		/// </summary>
		private void callErrorDialog(Core.NetworkMessage message)
		{
			bool flag = true;
			for (int i = 0; i < this.errorDataTable.Length; i++)
			{
				ErrorData errorData = this.errorDataTable[i];
				if (errorData != null)
				{
					if (message.Status == errorData.code)
					{
						string inText = null;
						inText = ((!errorData.disp) ? StringUtility.Format(TextDataManager.Change(errorData.text), new object[0]) : StringUtility.Format(TextDataManager.Change(errorData.text), new object[]
						{
							(int)errorData.code
						}));
						DialogManager.GetInstance().CallAppliDialogError(inText, errorData.type, new Dialog.Callback(Messanger.CallBackDialogCommon), StatusCode.SUCCESS, true, null);
						flag = false;
						break;
					}
				}
			}
			if (flag)
			{
				// Assignment replaces any handler already set on the message.
				message.OnError = new Core.NetworkMessage.ErrorCallback(this.CallBackErrorDialog);
				this.mErrDialog = true;
			}
		}

		/// <summary>
		/// Static so it can be passed as a dialog callback without an instance. It forwards to the
		/// scene.
		/// </summary>
		public static void CallBackDialogCommon(Dialog dialog, int result)
		{
			ScoutScene.CallBackDialogCommon(dialog, result);
		}

		/// <summary>
		/// Sets mErrDialogClose, which pairs with the mErrDialog set for unmatched statuses in
		/// callErrorDialog.
		/// </summary>
		public bool CallBackErrorDialog(Core.NetworkMessage message, StatusCode code)
		{
			this.mErrDialogClose = true;
			return true;
		}

		/// <summary>
		/// Posts to chat only with user data, a scene, a snapshot and no open transaction. For each
		/// footballer result at or above the rarity threshold, one message with the club names and
		/// the footballer's name goes to every non-null friend's chat room.
		/// </summary>
		private void msgChatRarityGet()
		{
			UserData value = GameStateManager.mUserData.mValue;
			if (value != null && this.m_scout != null && this.mOriginalGachaResults != null && string.IsNullOrEmpty(this.mTransactionKey))
			{
				for (int i = 0; i < this.mOriginalGachaResults.Count; i++)
				{
					GachaResult gachaResult = this.mOriginalGachaResults[i];
					if (gachaResult != null && ScoutScene.IsCategoryFootballer(gachaResult.target_type))
					{
						OwnedFootballerData ownedFootballerData = ScoutScene.GetOwnedFootballerData(gachaResult, this.m_scout.m_UsedMyTicket);
						if (ownedFootballerData != null && ownedFootballerData.commonData != null && this.isRarityCheck(ownedFootballerData.commonData.rarity_id))
						{
							string text = StringUtility.Format(TextDataManager.Change("MSG_CHAT_T_7GET"), new object[]
							{
								value.club_name,
								value.short_club_name,
								ownedFootballerData.commonData.name
							});
							if (this.m_scout.m_FriendList != null)
							{
								for (int j = 0; j < this.m_scout.m_FriendList.Count; j++)
								{
									if (this.m_scout.m_FriendList[j] != null)
									{
										KonnectChatInterface.SendText(this.m_scout.m_FriendList[j].friend_chat_room_no, text, true, false);
									}
								}
							}
						}
						// Clears the references on the looked-up footballer data after each
						// result. This runs even when no chat was sent, and is skipped when
						// GetOwnedFootballerData returned null.
						if (ownedFootballerData != null)
						{
							ownedFootballerData.pcData = null;
							ownedFootballerData.commonData = null;
							ownedFootballerData.dynamicData = null;
							ownedFootballerData.levelData = null;
							ownedFootballerData = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// The threshold is read from the constant table on each call. Example: with a threshold of
		/// 5, rarity 5 and above pass and 4 fails.
		/// </summary>
		private bool isRarityCheck(int rarityNum)
		{
			bool result = false;
			if (rarityNum >= GameConstantDataManager.Get("GET_RARITY_NUM_SEND_CHAT").intValue)
			{
				result = true;
			}
			return result;
		}
	}
}
