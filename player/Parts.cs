// The parts the scene and prefab tables put on objects, as a scene file or a prefab holds them: a child object,
// a button wired to a method of a script, a text.
using System;
using UnityEngine;

public static class Parts
{
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// A control that calls the method of the script when tapped.
	public static T Wired<T>(T control, MonoBehaviour script, string method) where T : EZControl
	{
		control.scriptWithMethodToInvoke = script;
		control.methodToInvoke = method;
		return control;
	}

	// A button on its own child object.
	public static UIButton Button(GameObject parent, string name, MonoBehaviour script, string method)
	{
		return Wired(Child(parent, name, typeof(UIButton)).GetComponent<UIButton>(), script, method);
	}

	// The control of the object (a plain button when it has none).
	public static EZControl ButtonOn(GameObject go, MonoBehaviour script, string method)
	{
		return Wired(go.GetComponent<EZControl>() ?? go.AddComponent<UIButton>(), script, method);
	}

	public static SpriteText Text(GameObject parent, string name)
	{
		return Child(parent, name, typeof(SpriteText)).GetComponent<SpriteText>();
	}
}
