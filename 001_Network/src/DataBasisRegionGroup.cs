using System;
using System.Runtime.Serialization;

/// <summary>
/// Row of a table whose rows apply to one region group each (column region_group; 0 applies to
/// every region).
/// </summary>
[Serializable]
public abstract class DataBasisRegionGroup : DataBase.DataBasis
{
	public readonly int region_group = 0;

	protected DataBasisRegionGroup()
	{
	}

	protected DataBasisRegionGroup(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}

	/// <summary>
	/// True when the row applies to every region or to one of the user's region groups
	/// (GameStateManager.mUserRegionGroup). Before the user's groups are known only rows for
	/// every region pass.
	/// </summary>
	public bool IsOkRegionGroup()
	{
		if (region_group == 0)
		{
			return true;
		}

		int[] user_region_group = GameStateManager.mUserRegionGroup;
		if (user_region_group != null)
		{
			foreach (int value in user_region_group)
			{
				if (region_group == value)
				{
					return true;
				}
			}
		}
		return false;
	}
}
