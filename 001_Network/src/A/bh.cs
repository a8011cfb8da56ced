namespace A
{
	/// <summary>
	/// Kind of a server environment (bi.bsr). bj.ibg treats bso, bsp and bss alike, and bj.ibh picks
	/// out bsw.
	/// </summary>
	public enum bh
	{
		bso,
		bsp,
		bsq,
		bss,
		bsw,
	}
}
