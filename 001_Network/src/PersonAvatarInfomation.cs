/*
 * Stores the face and body part ids of a person avatar, plus body_size, which starts at 1.
 * face_all_id and nose_shape_id are left out of the JSON, but CopyFrom still copies them, so a
 * clone keeps them. Clone builds a new instance and fills it through CopyFrom, and CopyFrom with a
 * null source leaves the target unchanged.
 */
using System;

[JsonSerializable]
public class PersonAvatarInfomation : ICloneable
{
	public int skin_id;

	public int hair_shape_id;

	public int hair_color_id;

	public int hair_texture_id;

	public int face_shape_id;

	[JsonNonSerialized]
	public int face_all_id;

	[JsonNonSerialized]
	public int nose_shape_id;

	public int wrinkle_id;

	public int eye_id;

	public int eyebrow_id;

	public int mouth_id;

	public int beard_id;

	public int body_id;

	public int body_size = 1;

	public PersonAvatarInfomation()
	{
	}

	public override string ToString()
	{
		return Util.CreateJsonString(this);
	}

	public object Clone()
	{
		PersonAvatarInfomation data = new PersonAvatarInfomation();
		data.CopyFrom(this);
		return data;
	}

	public void CopyFrom(PersonAvatarInfomation src)
	{
		if (src == null)
		{
			return;
		}
		skin_id = src.skin_id;
		hair_shape_id = src.hair_shape_id;
		hair_color_id = src.hair_color_id;
		hair_texture_id = src.hair_texture_id;
		face_shape_id = src.face_shape_id;
		face_all_id = src.face_all_id;
		nose_shape_id = src.nose_shape_id;
		wrinkle_id = src.wrinkle_id;
		eye_id = src.eye_id;
		eyebrow_id = src.eyebrow_id;
		mouth_id = src.mouth_id;
		beard_id = src.beard_id;
		body_id = src.body_id;
		body_size = src.body_size;
	}
}
