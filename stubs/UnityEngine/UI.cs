// Stand-in for the Unity engine: the UnityEngine.UI namespace, which scripts import but take no type from
namespace UnityEngine.UI
{
	// Placeholder so the namespace exists.
	internal static class NamespacePlaceholder
	{
	}
}
