// Stand-in for the EZ GUI asset: SpriteManager (SpriteManager 2), which makes sprites from prefabs.
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	// Makes a live copy of the sprite prefab at the position and rotation.
	public GameObject CreateSprite(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Instantiate(prefab, position, rotation);
	}
}
