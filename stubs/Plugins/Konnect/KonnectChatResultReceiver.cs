// Stand-in of the Konnect chat service wrapper: the chat service kept in memory (see KonnectChatInterface).

/// <summary>
/// One result slot per kind of chat request.
/// </summary>
public class KonnectChatResultReceiver
{
	public readonly ResultReceiverBase Create11PrivateRoom = new ResultReceiverBase();
	public readonly ResultReceiverBase CreateGroupPrivateRoom = new ResultReceiverBase();
	public readonly ResultReceiverBase GetLatestMsgs = new ResultReceiverBase();
	public readonly ResultReceiverBase SendText = new ResultReceiverBase();
	public readonly ResultReceiverBase Invite = new ResultReceiverBase();
	public readonly ResultReceiverBase GetMembersInRoom = new ResultReceiverBase();
	public readonly ResultReceiverBase ClearUnreadCountForRoom = new ResultReceiverBase();
	public readonly ResultReceiverBase GetRoomsInfoAll = new ResultReceiverBase();
}
