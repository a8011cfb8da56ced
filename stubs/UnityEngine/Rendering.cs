// Stand-in of the engine (UnityEngine.Rendering): the two enums the game reads.
namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType { OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, Null = 4 }

	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
