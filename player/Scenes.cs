// The scene table: for each scene number, the root objects and the src components on them that the scene holds.
using UnityEngine;

public static class Scenes
{
	public static void Build(int scene)
	{
		switch (scene)
		{
			case 0:
				// Boot / title: the login form.
				new GameObject("Login", typeof(CheckLogin));
				break;
			default:
				Debug.Log("scene " + scene + " has no objects in this build yet");
				break;
		}
	}
}
