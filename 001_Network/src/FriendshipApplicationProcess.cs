/*
 * Runs one friendship action at a time (propose, accept, decline, withdraw or cancel) as a static
 * state machine shared by all callers. A Start method refuses while busy; otherwise it records the
 * target user, sets BUSY and asks for confirmation. A Yes (result 1) sends the matching server
 * message, and any other answer returns to READY. Accepting first creates a one-to-one chat room
 * and parks in GET_CHAT_ROOM_ID_WAIT, which only IsBusy advances, so callers must keep polling it.
 * Each response is stored for the GetResult methods and reported in a dialog whose closing sets
 * READY again.
 */
using Network;
using UnityEngine;

public class FriendshipApplicationProcess {
	/// <summary>
	/// READY accepts a new action; BUSY covers the confirmation dialog, the request in flight and
	/// the result dialog.
	/// </summary>
	private enum State {
		READY = 0,
		BUSY,
		GET_CHAT_ROOM_ID_WAIT,
	}

	/// <summary>
	/// Changed only by the Start methods, IsBusy and the callbacks below.
	/// </summary>
	private static State s_state = State.READY;

	public static bool IsBusy() {
		// This is the only way out of the chat-room wait. Once the room is created, the accept
		// request is sent with the new room id, and the state goes back to BUSY until the response
		// arrives.
		if (s_state == State.GET_CHAT_ROOM_ID_WAIT) {
			if (KonnectChatInterface.ResultReceiver.Create11PrivateRoom.IsReceived()) {
				string room_id = ChatData.Instance.m_CreatedRoomId;
				new MessageAcceptFriendshipProposals(callbackMessageAcceptFriendships,
													 room_id,
													 s_targetUser.user_id).Send();
				s_state = State.BUSY;
			}
		}
		return s_state != State.READY;
	}

	/// <summary>
	/// Target of the current action, read by every dialog and message callback; it is replaced only
	/// when a new action starts.
	/// </summary>
	private static OtherUser s_targetUser;
	/// <summary>
	/// Latest response for each action. The matching Start method clears it to null, so a null
	/// result means no response has arrived for the current action.
	/// </summary>
	private static MessageProposeFriendships s_msgPropose;
	private static MessageAcceptFriendshipProposals s_msgAccept;
	private static MessageDeclineFriendshipProposals s_msgDecline;
	private static MessageWithdrawFriendshipProposals s_msgWithdraw;
	private static MessageCancelFriendships s_msgCancel;

	public static MessageProposeFriendships GetResultPropose() {
		return s_msgPropose;
	}

	public static MessageAcceptFriendshipProposals GetResultAccept() {
		return s_msgAccept;
	}

	public static MessageDeclineFriendshipProposals GetResultDecline() {
		return s_msgDecline;
	}

	public static MessageWithdrawFriendshipProposals GetResultWithdraw() {
		return s_msgWithdraw;
	}

	public static MessageCancelFriendships GetResultCancel() {
		return s_msgCancel;
	}

	///////////////////////////////////////////////////

	public static bool StartPropose(OtherUser target_user) {
		// Calling IsBusy here can itself send a pending accept request and leave the state BUSY,
		// which makes this call fail.
		bool rent = !IsBusy();
		if (rent) {
			s_msgPropose = null;
			// The target must not be null, because its club_name is read right away for the dialog
			// text.
			s_targetUser = target_user;

			s_state = State.BUSY;

			string text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST01");
			text = StringUtility.Format(text, s_targetUser.club_name);

			// The dialog is shown with Yes/No/Close buttons and no title; its callback decides
			// whether anything is sent.
			const string TITLE = null;
			DialogManager.mInstance.CallAppliDialogBase(text,
													BaseDialog.ButtonType.YesNoClose,
													callbackDialogProposeCheck,
													true,
													TITLE,
													false);
		}
		return rent;
	}

	/// <summary>
	/// Same flow as StartPropose, with the approval text and callbackDialogAcceptCheck.
	/// </summary>
	public static bool StartAccept(OtherUser target_user) {
		bool rent = !IsBusy();
		if (rent) {
			s_msgAccept = null;
			s_targetUser = target_user;

			s_state = State.BUSY;

			string text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPAPPROVAL");
			text = StringUtility.Format(text, s_targetUser.club_name);

			const string TITLE = null;
			DialogManager.mInstance.CallAppliDialogBase(text,
													BaseDialog.ButtonType.YesNoClose,
													callbackDialogAcceptCheck,
													true,
													TITLE,
													false);
		}
		return rent;
	}

	public static bool StartDecline(OtherUser target_user) {
		bool rent = !IsBusy();
		if (rent) {
			s_msgDecline = null;
			s_targetUser = target_user;

			s_state = State.BUSY;

			string text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYREFUSE");
			text = StringUtility.Format(text, s_targetUser.club_name);

			const string TITLE = null;
			DialogManager.mInstance.CallAppliDialogBase(text,
													BaseDialog.ButtonType.YesNoClose,
													callbackDialogDeclineCheck,
													true,
													TITLE,
													false);
		}
		return rent;
	}

	public static bool StartWithdraw(OtherUser target_user) {
		bool rent = !IsBusy();
		if (rent) {
			s_msgWithdraw = null;
			s_targetUser = target_user;

			s_state = State.BUSY;

			string text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYCANCEL");
			text = StringUtility.Format(text, s_targetUser.club_name);

			const string TITLE = null;
			DialogManager.mInstance.CallAppliDialogBase(text,
													BaseDialog.ButtonType.YesNoClose,
													callbackDialogWithdrawCheck,
													true,
													TITLE,
													false);
		}
		return rent;
	}

	public static bool StartCancel(OtherUser target_user) {
		bool rent = !IsBusy();
		if (rent) {
			s_msgCancel = null;
			s_targetUser = target_user;

			s_state = State.BUSY;

			string text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPREMOVE");
			text = StringUtility.Format(text, s_targetUser.club_name);

			const string TITLE = null;
			DialogManager.mInstance.CallAppliDialogBase(text,
													BaseDialog.ButtonType.YesNoClose,
													callbackDialogCancelCheck,
													true,
													TITLE,
													false);
		}
		return rent;
	}

	///////////////////////////////////////////////////

	private static void callbackDialogResult(Dialog dialog, int result) {
		s_state = State.READY;
	}

	private static void callbackDialogProposeCheck(Dialog dialog, int result) {
		switch (result) {
		case 1:
			// A null friend_count on the target stops the request locally and shows the same text
			// as the target-has-max-friends response; closing that dialog returns to READY.
			if (s_targetUser.friend_count != null) {
				new MessageProposeFriendships(callbackMessageProposeFriendships,
											  s_targetUser.user_id).Send();
			}
			else {
				string text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST05");
				text = StringUtility.Format(text);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
			}
			break;
		default:
			// Any result other than 1 ends the action without contacting the server.
			s_state = State.READY;
			break;
		}
	}

	private static void callbackDialogAcceptCheck(Dialog dialog, int result) {
		switch (result) {
		case 1:
			// The chat room user id is built from the target's invitation_id and division_id. The
			// accept request then waits in IsBusy until the room creation result is received.
			KonnectChatInterface.Create11PrivateRoom(KonnectUser.GetUserId(s_targetUser.invitation_id, s_targetUser.division_id), KonnectDefine.m_WorldString);
			s_state = State.GET_CHAT_ROOM_ID_WAIT;
			break;
		default:
			s_state = State.READY;
			break;
		}
	}

	/// <summary>
	/// Decline, withdraw and cancel send their request right after a Yes, with no intermediate wait
	/// state.
	/// </summary>
	private static void callbackDialogDeclineCheck(Dialog dialog, int result) {
		switch (result) {
		case 1:
			new MessageDeclineFriendshipProposals(callbackMessageDeclineFriendships,
												  s_targetUser.user_id).Send();
			break;
		default:
			s_state = State.READY;
			break;
		}
	}

	private static void callbackDialogWithdrawCheck(Dialog dialog, int result) {
		switch (result) {
		case 1:
			new MessageWithdrawFriendshipProposals(callbackMessageWithdrawFriendships,
												   s_targetUser.user_id).Send();
			break;
		default:
			s_state = State.READY;
			break;
		}
	}

	private static void callbackDialogCancelCheck(Dialog dialog, int result) {
		switch (result) {
		case 1:
			new MessageCancelFriendships(callbackMessageCancelFriendships,
										 s_targetUser.user_id).Send();
			break;
		default:
			s_state = State.READY;
			break;
		}
	}

	///////////////////////////////////////////////////

	private static bool callbackMessageProposeFriendships(Core.NetworkMessage message) {
		// The cast relies on this callback being registered only with a MessageProposeFriendships
		// request.
		s_msgPropose = (MessageProposeFriendships)message;

		bool rentNext = true;
		string text = string.Empty;

		// Storing the response first lets GetResultPropose see it even when no dialog follows.
		if (s_msgPropose.IsSuccess) {
			// On success, the unread count of the target's friend chat room is cleared before the
			// confirmation dialog is shown.
			KonnectChatInterface.ClearUnreadCountForRoom(s_targetUser.friend_chat_room_no);

			text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST02");
			text = StringUtility.Format(text, s_targetUser.club_name);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
		}
		else {
			// Each known failure code gets its own dialog and stays busy until that dialog closes.
			// An unlisted code returns to READY at once, with no dialog, and makes the callback
			// return false.
			switch (s_msgPropose.Status) {
			case StatusCode.ALREADY_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST03_2");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.ALREADY_INVITED:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST08");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.INVITER_REACHED_MAX_NUM_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST04");
				text = StringUtility.Format(text);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.TARGET_REACHED_MAX_NUM_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST05");
				text = StringUtility.Format(text);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			default:
				s_state = State.READY;
				rentNext = false;
				break;
			}
		}

		// True for success and for each handled failure code; false only in the default branch.
		return rentNext;
	}

	private static bool callbackMessageAcceptFriendships(Core.NetworkMessage message) {
		s_msgAccept = (MessageAcceptFriendshipProposals)message;

		bool rentNext = true;
		string text = string.Empty;

		if (s_msgAccept.IsSuccess) {
			KonnectChatInterface.ClearUnreadCountForRoom(s_targetUser.friend_chat_room_no);

			text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPSUCCESS");
			text = StringUtility.Format(text, s_targetUser.club_name);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
		}
		else {
			switch (s_msgAccept.Status) {
			case StatusCode.ALREADY_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST03");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.INCONSISTENT:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST18");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.INVITER_REACHED_MAX_NUM_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST13");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.TARGET_REACHED_MAX_NUM_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST14");
				text = StringUtility.Format(text);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			default:
				s_state = State.READY;
				rentNext = false;
				break;
			}
		}

		return rentNext;
	}

	private static bool callbackMessageDeclineFriendships(Core.NetworkMessage message) {
		s_msgDecline = (MessageDeclineFriendshipProposals)message;

		bool rentNext = true;
		string text = string.Empty;

		if (s_msgDecline.IsSuccess) {
			text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYREFUSECOMPLETION");
			text = StringUtility.Format(text, s_targetUser.club_name);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
		}
		else {
			// ALREADY_FRIEND and INCONSISTENT are the only failures that get a dialog here.
			switch (s_msgDecline.Status) {
			case StatusCode.ALREADY_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST03");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.INCONSISTENT:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST10");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			default:
				s_state = State.READY;
				rentNext = false;
				break;
			}
		}

		return rentNext;
	}

	private static bool callbackMessageWithdrawFriendships(Core.NetworkMessage message) {
		s_msgWithdraw = (MessageWithdrawFriendshipProposals)message;

		bool rentNext = true;
		string text = string.Empty;

		if (s_msgWithdraw.IsSuccess) {
			text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPAPPLYCANCELCOMPLETION");
			text = StringUtility.Format(text, s_targetUser.club_name);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
		}
		else {
			switch (s_msgWithdraw.Status) {
			case StatusCode.ALREADY_FRIEND:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST03");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			case StatusCode.INCONSISTENT:
				text = TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST12");
				text = StringUtility.Format(text, s_targetUser.club_name);
				DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
				break;
			default:
				s_state = State.READY;
				rentNext = false;
				break;
			}
		}

		return rentNext;
	}

	private static bool callbackMessageCancelFriendships(Core.NetworkMessage message) {
		s_msgCancel = (MessageCancelFriendships)message;

		bool rentNext = true;
		string text = string.Empty;

		if (s_msgCancel.IsSuccess) {
			// After a successful cancel, a "leave" text is sent into the friend chat room before
			// the completion dialog is shown.
			KonnectChatInterface.SendText(s_targetUser.friend_chat_room_no, "leave", true, true);

			text = TextDataManager.Change("MSG_FRIENDSHIP_D_FRIENDSHIPREMOVECOMPLETION");
			text = StringUtility.Format(text, s_targetUser.club_name);
			DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok, callbackDialogResult);
		}
		else {
			// Every failure code of a cancel takes the default path: no dialog, state READY, and
			// false returned.
			switch (s_msgCancel.Status) {
			default:
				s_state = State.READY;
				rentNext = false;
				break;
			}
		}

		return rentNext;
	}
}
