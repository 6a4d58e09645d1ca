// The scene table: for each scene number, the root objects and the src components on them that the scene holds,
// with the few inspector values a scene must set.
using System;
using UnityEngine;
using static Parts;

public static partial class Scenes
{
	public static void Build(int scene)
	{
		switch (scene)
		{
			case 0: Boot(); break;
			case 1: Preload(); break;
			case 2: Lobby(); break;
			case 3: Stage(); break;
			case 4: Loading(); break;
			case 5: Cartoon(); break;
			case 6: Home(); break;
			default:
				Debug.Log("scene " + scene + " has no objects in this build yet");
				break;
		}
	}

	static GameObject Root(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}
}
