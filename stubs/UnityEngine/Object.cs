// Stand-in for the Unity engine (UnityEngine.Object): filled by the Unity stand-in's own work.
namespace UnityEngine
{
	public class Object
	{
	}
}
