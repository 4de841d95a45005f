// Stand-in for Unity's ScriptableObject: a data asset class, loaded by Resources.Load.
namespace UnityEngine
{
    public class ScriptableObject : Object { }
}
