/// <summary>
/// Kind of an owned footballer: a player card (Pc) or a club's NPC. Both read their master row
/// through PcFootballerDataManager; any other value is rejected by OwnedFootballerData.SetupCommon,
/// so 0 (a missing footballer_type key) is not a valid kind.
/// </summary>
public enum OwnedFootballerType : int
{
	Pc = 1,
	NPC = 2,
}
