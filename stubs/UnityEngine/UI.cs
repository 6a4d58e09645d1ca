// Stand-in for the Unity engine: the UnityEngine.UI and UnityEngine.Rendering namespaces, which scripts import but take no type from.
namespace UnityEngine.UI
{
}

namespace UnityEngine.Rendering
{
}
