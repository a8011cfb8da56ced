/*
 * Defines numbered enums for body marks, player animations, ball failure animations and trick
 * patterns.
 */
namespace Lifting
{
	public enum BallAnim
	{
		/// <summary>
		/// StartNum and FailedHead share 62, the value of PlayerAnim.Max. The first seven failures
		/// follow Mark's order, so StartNum + (int)Mark.LeftKnee gives FailedLeftKnee (66).
		/// </summary>
		StartNum = 62,
		FailedHead = 62,
		FailedRightShoulder,
		FailedLeftShoulder,
		FailedRightKnee,
		FailedLeftKnee,
		FailedRightFoot,
		FailedLeftFoot,
		FailedTrickAOutSideRight,
		FailedTrickAOutSideLeft,
		FailedTrickAInSideRight,
		FailedTrickAInSideLeft,
		FailedTrickBRight,
		FailedTrickBLeft,
		FailedTrickCRight,
		FailedTrickCLeft,
		Num
	}
}
namespace Lifting
{
	public enum Mark
	{
		/// <summary>
		/// Invalid (-1) lies below the valid range of 0 to 6 that Num, 7, bounds.
		/// </summary>
		Invalid = -1,
		Head = 0,
		RightShoulder,
		LeftShoulder,
		RightKnee,
		LeftKnee,
		RightFoot,
		LeftFoot,
		Num
	}
}
namespace Lifting
{
	public enum PlayerAnim
	{
		Invalid = -1,
		Stand = 0,
		KickUpRight,
		RF_Head,
		RF_RS,
		RF_LS,
		RF_RK,
		RF_LK,
		RF_RF,
		RF_LF,
		Head_Head,
		Head_RS,
		Head_RK,
		Head_RF,
		RS_Head,
		RS_RS,
		RS_LS,
		RS_RK,
		RS_LK,
		RS_RF,
		RS_LF,
		RK_Head,
		RK_RS,
		RK_LS,
		RK_RK,
		RK_LK,
		RK_RF,
		RK_LF,
		TrickAOutSideRight,
		TrickAInSideRight,
		TrickBRight,
		TrickCRight,
		Failed,
		Joy,
		RightMax,
		/// <summary>
		/// KickUpLeft shares 33 with RightMax, so ToString on 33 may return either name, and a
		/// switch cannot list both.
		/// </summary>
		KickUpLeft = 33,
		LF_Head,
		LF_LS,
		LF_RS,
		LF_LK,
		LF_RK,
		LF_LF,
		LF_RF,
		Head_LS,
		Head_LK,
		Head_LF,
		LS_Head,
		LS_LS,
		LS_RS,
		LS_LK,
		LS_RK,
		LS_LF,
		LS_RF,
		LK_Head,
		LK_LS,
		LK_RS,
		LK_LK,
		LK_RK,
		LK_LF,
		LK_RF,
		TrickAOutSideLeft,
		TrickAInSideLeft,
		TrickBLeft,
		TrickCLeft,
		Max
	}
}
namespace Lifting
{
	public enum TrickPattern
	{
		ABC = 0,
		ACA,
		ACB,
		BAC,
		BCA,
		BCB,
		/// <summary>
		/// Num is 6, the count of patterns before it.
		/// </summary>
		Num
	}
}
