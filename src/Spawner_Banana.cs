/*
 * Queues timed banana spawn entries in TimeOfSpawn order and releases the head once
 * Mng_Timer.SpawnerTime reaches it. Each banana is preceded by a red alert and appears one second
 * later, taken from a pool that grows on demand. Entries wait untouched during Fever waves, and a
 * banana whose alert is already showing is dropped if Fever begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Banana : MonoBehaviour {
	Enemies_Banana Pf_AIBanana;
	public GameObject Pf_RedAlert;
	//Objects to be spawned on pool order
	public List<Enemies_Banana> listPooledEnemy=new List<Enemies_Banana>();
	public List<BananaPattern> listBanana=new List<BananaPattern>();
	
	//Returns Banana Prefab
	public Enemies_Banana GetPrefabBanana(){
		// Loaded once: MissionLevel 0 picks the Normal folder and any other value picks Hard, and
		// later level changes do not reload it.
		if(Pf_AIBanana==null){
			if(GameManager.MissionLevel.Get()==0)	Pf_AIBanana=Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Banana",typeof(Enemies_Banana))as Enemies_Banana;
			else	Pf_AIBanana=Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Banana",typeof(Enemies_Banana))as Enemies_Banana;
		}
			
		return Pf_AIBanana;
	}

	//Generates Item Pool List
	public void InitPoolList(int Count)
	{
		listPooledEnemy.Clear();
		for(int i = 0; i < Count; i++)
		{
			Enemies_Banana _EnemiesBanana = Instantiate(GetPrefabBanana(),new Vector3(0,5000,0),Quaternion.identity)as Enemies_Banana;
			_EnemiesBanana.OffActive();
			listPooledEnemy.Add(_EnemiesBanana);
		}
	}
		
	///Adds data of banana pattern.
	public void AddPattern(float TmpSpawnTime,WaveOfBanana wave){
		// Same ordered insert as the apple spawner, so entries with equal times go after existing
		// ones.
		int InsertIndex=listBanana.Count;
		for(int i=0;i<listBanana.Count;i++){
			if(TmpSpawnTime<listBanana[i].TimeOfSpawn){
				InsertIndex=i;
				break;
			}
		}
		
		listBanana.Insert(InsertIndex,new BananaPattern(TmpSpawnTime,wave));
	}
	
	//Add current time
	public void AddCurrentTime(float TmpTime){
		for(int i=0;i<listBanana.Count;i++){
			listBanana[i].TimeOfSpawn+=TmpTime;
		}
	}
	
	//Clear spawner queue
	public void ClearSpawnerBeforeCurrentTime(float TmpTime){
		// Backward loop so that removals do not skip entries; entries exactly at TmpTime stay.
		for(int i=listBanana.Count-1;i>=0;i--){
			if(listBanana[i].TimeOfSpawn<TmpTime)	listBanana.RemoveAt(i);
		}
	}
	
	//Check Spawn
	public void CheckSpawn(){
		if(Mng_Wave.waveType==WaveCategory.Fever)	return;
		if(listBanana.Count>0){
			if(Mng_Timer.SpawnerTime>=listBanana[0].TimeOfSpawn){
				// A negative SpawnPos spawns Count bananas at random top positions; otherwise one
				// banana goes to that fraction across the top, and Count is ignored.
				if (listBanana[0].SpawnPos < 0) {
					for(int i=0;i<listBanana[0].Count;i++){
						SpawnBanana(Spawner_Enemies.instance.GetRandomSpawnPosAtTop(),listBanana[0].Level);
					}
				} else {
					SpawnBanana(Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent (listBanana [0].SpawnPos), listBanana [0].Level);
				}

				listBanana.RemoveAt(0);
				CheckSpawnFinish();
			}			
		}
	}
	
	//Spawn Banana in Spawn pos.
	public void SpawnBanana(Vector3 TmpPos,int TmpLevel){
		StartCoroutine(SpawnBananaInCoroutine(TmpPos,TmpLevel));
	}
	
	IEnumerator SpawnBananaInCoroutine(Vector3 TmpPos,int TmpLevel){
		// The counter covers the one-second warning so that the pending banana counts as an enemy.
		// It is lowered again even when Fever began meanwhile and no banana was spawned.
		Mng_Wave.CountOfEnemies++;
		// The alert sits 10 units forward of the spawn position.
		Instantiate(Pf_RedAlert,TmpPos+ Vector3.forward *10,Quaternion.identity);
		yield return new WaitForSeconds(1.0f);

		if(Mng_Wave.waveType!=WaveCategory.Fever)	{
			Enemies_Banana TmpBanana=GetPooledEnemy();
			TmpBanana.Init(SpawnType.Normal,TmpLevel,TmpPos,-1);
		}
		Mng_Wave.CountOfEnemies--;
	}
	
	//Check if spawning is finished
	private void CheckSpawnFinish(){
		if(listBanana.Count==0){
			listBanana.Clear();
		}
	}

	/// <summary>
	/// Returns the first inactive pooled banana, or else appends one new deactivated instance to
	/// the pool and returns it.
	/// </summary>
	private Enemies_Banana GetPooledEnemy()
	{
		for(int i = 0; i < listPooledEnemy.Count; i ++)
		{
			if(!listPooledEnemy[i].gameObject.activeInHierarchy)
			{
				return listPooledEnemy[i]; // Return To Spawn
			}
		}

		Enemies_Banana temp = Instantiate(GetPrefabBanana(),new Vector3(0,5000,0),Quaternion.identity)as Enemies_Banana;
		temp.OffActive();
		listPooledEnemy.Add(temp);

		return temp;
	}
}

/// <summary>
/// Banana pattern.
/// </summary>
[System.Serializable]
public class BananaPattern{
	public float TimeOfSpawn;
	public int Level;
	public int Count;
	public float SpawnPos;

	//Banana BananaPattern Constructor
	public BananaPattern(){

	}
	
	//Banana BananaPattern Constructor
	public BananaPattern(float TmpTimeOfSpawn,WaveOfBanana wave){
		TimeOfSpawn=TmpTimeOfSpawn;
		Level=wave.Level;
		// Integer Random.Range excludes the maximum: MinCount 2 and MaxCount 5 give 2, 3 or 4.
		Count=UnityEngine.Random.Range(wave.MinCount,wave.MaxCount);
		SpawnPos=wave.SpawnPos;
	}

	public BananaPattern(BananaPattern pattern){
		TimeOfSpawn=pattern.TimeOfSpawn;
		Level=pattern.Level;
		Count=pattern.Count;
		SpawnPos=pattern.SpawnPos;
	}
}
