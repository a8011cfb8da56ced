/*
 * Load states of a texture, with NONE as the zero default and ERROR last.
 */
namespace Miladex.GpgPlugin
{
	public enum TextureState
	{
		NONE = 0,
		UNLOAD = 1,
		LOADING = 2,
		COMPLETE = 3,
		NOTHING = 4,
		ERROR = 5,
	}
}
