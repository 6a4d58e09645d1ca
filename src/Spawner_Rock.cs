/*
 * Instantiates the assigned rock prefab at a position and initialises it there with the given
 * level.
 */
using UnityEngine;

public class Spawner_Rock : MonoBehaviour
{
	public Enemies_Rock Pf_AIRock;
	public void SpawnRock(Vector3 TmpPos, int TmpLevel)
	{
		Enemies_Rock tmpEnemy =
			(Enemies_Rock)Instantiate(Pf_AIRock, TmpPos, Quaternion.identity);
		if (tmpEnemy != null)
		{
			tmpEnemy.Init();
			tmpEnemy.Init(SpawnType.Normal, TmpLevel, TmpPos, -1);
		}
	}
}
