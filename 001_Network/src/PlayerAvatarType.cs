/// <summary>
/// Which avatar an item or uniform belongs to. The values match PlayerAvatar.PlayerType and are used
/// as indexes into the two-entry field/keeper arrays (ItemData.SetUniformItem, SetupUniform).
/// </summary>
public enum PlayerAvatarType : int
{
	FieldPlayer = 0,
	GoalKeeper = 1,
}
