// The prefab table: what a prefab asset carries beside the component the code asks Resources for
// (colliders, children, inspector values), completed on the template Resources makes for a path.
using UnityEngine;

public static class Prefabs
{
	public static void Build(string path, GameObject template)
	{
	}

	static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
