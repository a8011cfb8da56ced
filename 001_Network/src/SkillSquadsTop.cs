/// <summary>
/// The emit steps that a mirrored pattern (RtoC_GrounderCross, RtoC_TikiTaka, RtoC_Decoy) raises
/// before it runs the left-side routine: the last field contest (step 4) and the keeper contest
/// (step 5) of that routine.
/// </summary>
public class SkillSquadsTop : Singleton<SkillSquadsTop>
{
	public bool EmitStep_Offense4;
	public bool EmitStep_Deffense4;
	public bool EmitStep_Offense5;
	public bool EmitStep_Deffense5;
}
