/*
 * Enumerates the avatar animations and tags each member with a LabelAttribute string. Members are
 * grouped by F_, G_ and C_ prefixes, and five F_ entries and one G_ entry follow the C_ group.
 * Values are implicit, so F_Stand is 0 and each later member is one higher, ending at Kind.
 */
namespace PlayerAvatar
{
	public enum AnimationId
	{
		/// <summary>
		/// The label is a separate string from the member name. The prefix is dropped and casing
		/// can change, so F_Halfspeed carries HalfSpeed; code that matches labels must read the
		/// attribute, not the enum name.
		/// </summary>
		[LabelAttribute("Stand")]
		F_Stand,
		[LabelAttribute("Walk")]
		F_Walk,
		[LabelAttribute("HalfSpeed")]
		F_Halfspeed,
		[LabelAttribute("FullSpeed")]
		F_Fullspeed,
		[LabelAttribute("SlidingRight")]
		F_SlidingRight,
		[LabelAttribute("SlidingLeft")]
		F_SlidingLeft,
		[LabelAttribute("JumpA")]
		F_JumpA,
		[LabelAttribute("JumpB")]
		F_JumpB,
		[LabelAttribute("TrapARight")]
		F_TrapARight,
		[LabelAttribute("TrapALeft")]
		F_TrapALeft,
		[LabelAttribute("TrapBRight")]
		F_TrapBRight,
		[LabelAttribute("TrapBLeft")]
		F_TrapBLeft,
		[LabelAttribute("DirectShotRight")]
		F_DirectshotRight,
		[LabelAttribute("DirectShotLeft")]
		F_DirectshotLeft,
		[LabelAttribute("VolleyShotRight")]
		F_VolleyshotRight,
		[LabelAttribute("VolleyShotLeft")]
		F_VolleyshotLeft,
		[LabelAttribute("Heading")]
		F_Heading,
		[LabelAttribute("DivingHead")]
		F_Divinghead,
		[LabelAttribute("DribbleA")]
		F_DribbleA,
		[LabelAttribute("DribbleB")]
		F_DribbleB,
		[LabelAttribute("DribbleShotRight")]
		F_DribbleshotRight,
		[LabelAttribute("DribbleShotLeft")]
		F_DribbleshotLeft,
		[LabelAttribute("TurnARight")]
		F_TurnRight,
		[LabelAttribute("TurnALeft")]
		F_TurnLeft,
		[LabelAttribute("PathRight")]
		F_PathRight,
		[LabelAttribute("PathLeft")]
		F_PathLeft,
		[LabelAttribute("CrossShotRight")]
		F_CrossshotRight,
		[LabelAttribute("CrossShotLeft")]
		F_CrossshotLeft,
		[LabelAttribute("Trip")]
		F_Trip,
		[LabelAttribute("PlaySetRight")]
		F_PlaysetRight,
		[LabelAttribute("PlaySetLeft")]
		F_PlaysetLeft,
		[LabelAttribute("StandB")]
		F_StandB,
		[LabelAttribute("Joy")]
		F_Joy,
		[LabelAttribute("Decline")]
		F_Decline,
		[LabelAttribute("Applause")]
		F_Applause,
		[LabelAttribute("JumpRight")]
		G_JumpRight,
		[LabelAttribute("JumpLeft")]
		G_JumpLeft,
		[LabelAttribute("HighJumpRight")]
		G_HighjumpRight,
		[LabelAttribute("HighJumpLeft")]
		G_HighjumpLeft,
		[LabelAttribute("VerticalJump")]
		G_Verticaljump,
		[LabelAttribute("CatchFront")]
		G_CatchFront,
		[LabelAttribute("CatchRight")]
		G_CatchRight,
		[LabelAttribute("CatchLeft")]
		G_CatchLeft,
		/// <summary>
		/// G_Pratfall is labelled PratfallLeft, while its counterpart G_PratfallRight sits near the
		/// end, so the two are not adjacent in value.
		/// </summary>
		[LabelAttribute("PratfallLeft")]
		G_Pratfall,
		[LabelAttribute("Frustrated")]
		G_Frustrated,
		/// <summary>
		/// Labels are not unique: Applause is shared with F_Applause, and Walk with F_Walk, G_Walk
		/// and C_Walk. A lookup from label to member can therefore match more than one value.
		/// </summary>
		[LabelAttribute("Applause")]
		G_Applause,
		[LabelAttribute("Walk")]
		G_Walk,
		[LabelAttribute("Ready")]
		G_Ready,
		[LabelAttribute("Lie")]
		G_Lie,
		[LabelAttribute("JumpOutLeft")]
		G_Jumpout,
		[LabelAttribute("StandUp")]
		G_Standup,
		[LabelAttribute("Walk")]
		C_Walk,
		[LabelAttribute("Select")]
		C_Select,
		[LabelAttribute("TrophyA")]
		C_TrophyA,
		[LabelAttribute("TrophyB")]
		C_TrophyB,
		[LabelAttribute("TrophyHurryA")]
		C_TrophyHurrayA,
		[LabelAttribute("TrophyHurryB")]
		C_TrophyHurrayB,
		[LabelAttribute("TrophyJumpA")]
		C_TrophyJumpA,
		[LabelAttribute("TrophyJumpB")]
		C_TrophyJumpB,
		[LabelAttribute("TrophyOneHand")]
		C_TrophyOnehand,
		/// <summary>
		/// These entries follow the C_ group, so moving them into their prefix groups would change
		/// the integer value of every member that shifts.
		/// </summary>
		[LabelAttribute("PlaySetStandLeft")]
		F_PlaySetStandLeft,
		[LabelAttribute("PlaySetStandRight")]
		F_PlaySetStandRight,
		[LabelAttribute("PratfallRight")]
		G_PratfallRight,
		[LabelAttribute("DriveShotARight")]
		F_DriveShotARight,
		[LabelAttribute("OverHeadRight")]
		F_OverHeadRight,
		[LabelAttribute("OverHeadLeft")]
		F_OverHeadLeft,
		/// <summary>
		/// Kind has no label, and with 66 members before it, it equals 66, the count of animations.
		/// </summary>
		Kind
	}
}
