/*
 * Places the obstacle prefab at a position by handing it to the sprite manager.
 */
using UnityEngine;

public class Spawner_Rocks : MonoBehaviour
{
	public SpriteManager SM;
	public GameObject Pf_Rock;
	public void SpawnObstacles(Vector3 SpawnPos)
	{
		SM.CreateSprite(Pf_Rock, SpawnPos, Quaternion.identity);
	}
}
