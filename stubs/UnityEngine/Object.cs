// Stand-in of the engine (UnityEngine): not the engine; it renders nothing.
namespace UnityEngine
{
	public class Object
	{
	}
}
