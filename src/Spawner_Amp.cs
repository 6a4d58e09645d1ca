/*
 * Spawns the assigned rock enemy prefab at a position and initialises it with the given level.
 */
using UnityEngine;

public class Spawner_Amp : MonoBehaviour
{	
	public Enemies_Rock Pf_AIAmp;

	public void SpawnRock(Vector3 TmpPos, int TmpLevel){
		Enemies_Rock tmp = (Enemies_Rock) Instantiate( Pf_AIAmp, TmpPos, Quaternion.identity);
		if(tmp != null){
			tmp.Init();
			tmp.Init(SpawnType.Normal, TmpLevel, TmpPos, -1);
		}
	}
}
