/*
 * Six face layers, each with a name format whose d3 pads the index to three digits, so 7 becomes
 * 007.
 */
namespace PlayerAvatar
{
	public enum FacePart
	{
		[NameFormatAttribute("FaceBase/face_base_{0:d3}")]
		Base,
		[NameFormatAttribute("FaceWrinkle/face_wrinkle_{0:d3}")]
		Wrinkle,
		[NameFormatAttribute("FaceEye/face_eye_{0:d3}")]
		Eye,
		[NameFormatAttribute("FaceEyebrow/face_eyebrow_{0:d3}")]
		Eyebrow,
		[NameFormatAttribute("FaceMouth/face_mouth_{0:d3}")]
		Mouth,
		[NameFormatAttribute("FaceBeard/face_beard_{0:d3}")]
		Beard,
		Kind
	}
}
