// Stand-in for the Unity engine (UnityEngine.dll): a small engine that runs the game's scripts frame
// by frame on this machine, without a renderer. Skeleton: the object model is filled in by Objects.cs.
namespace UnityEngine
{
	public partial class Object { public string name; }
	public partial class Component : Object { public GameObject gameObject; public Transform transform; }
	public partial class GameObject : Object { public Transform transform; }
}
