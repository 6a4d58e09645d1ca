/*
 * Shows a warning marker and, one second later, creates a bomb or meteor sprite at the requested
 * position through SpriteManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Bombs : MonoBehaviour {
	public SpriteManager SM;
	public GameObject Pf_Bomb;
	public GameObject Pf_Warning;
	public GameObject Pf_Meteor;

	//Spawn Bomb Obstacle.
	public void SpawnObstacles(Vector3 SpawnPos){
		StartCoroutine(SpawnObstacleCoroutine(SpawnPos));
	}
	
	IEnumerator SpawnObstacleCoroutine(Vector3 SpawnPos){
		Vector3 TmpSpawnPosOfAlert=SpawnPos;
		// Moves the warning 150 scaled units toward x = 0: to the left of a spawn with positive x,
		// and to the right of any other.
		if(SpawnPos.x>0){
			TmpSpawnPosOfAlert.x-=150*Mng_Resolution.ScreenRate;
		}else{
			TmpSpawnPosOfAlert.x+=150*Mng_Resolution.ScreenRate;
		}

		Instantiate(Pf_Warning,TmpSpawnPosOfAlert,Quaternion.identity);
		yield return new WaitForSeconds(1.0f);
		SM.CreateSprite(Pf_Bomb,SpawnPos, Quaternion.identity);
	}
	
	//Spawn Meteor
	public void SpawnMeteor(Vector3 SpawnPos){
		StartCoroutine(SpawnMeteorCoroutine(SpawnPos));
	}
	
	IEnumerator SpawnMeteorCoroutine(Vector3 SpawnPos){
		Vector3 TmpSpawnPosOfAlert=SpawnPos;
		// The meteor's warning sits 150 scaled units below its spawn point.
		TmpSpawnPosOfAlert.y-=150*Mng_Resolution.ScreenRate;
		
		Instantiate(Pf_Warning,TmpSpawnPosOfAlert,Quaternion.identity);
		yield return new WaitForSeconds(1.0f);
		SM.CreateSprite(Pf_Meteor,SpawnPos, Quaternion.identity);
	}
}
