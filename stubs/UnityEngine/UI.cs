// Stand-in for the Unity engine (UnityEngine.UI): the namespace is only named in `using` lines; one type makes it exist.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour { }
}
