/*
 * Groups a person look, a uniform and a shirt number for one avatar. CopyFrom copies field by
 * field into the person and uniform objects that already exist, so a clone gets its own copies;
 * footballer_id is not copied.
 */
using System;

public class PlayerAvatarInfomation : ICloneable
{
	public int footballer_id;

	public PersonAvatarInfomation person = new PersonAvatarInfomation();

	public UniformAvatarInfomation uniform = new UniformAvatarInfomation();

	public int number = 1;

	public PlayerAvatarInfomation()
	{
	}

	public override string ToString()
	{
		return Util.CreateJsonString(this);
	}

	public object Clone()
	{
		PlayerAvatarInfomation data = new PlayerAvatarInfomation();
		data.CopyFrom(this);
		return data;
	}

	public void CopyFrom(PlayerAvatarInfomation src)
	{
		if (src == null)
		{
			return;
		}
		person.CopyFrom(src.person);
		uniform.CopyFrom(src.uniform);
		number = src.number;
	}
}
