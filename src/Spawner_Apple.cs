/*
 * Queues timed apple spawn entries and turns each due entry into apples taken from per-class
 * object pools. AddPattern keeps the entries sorted by TimeOfSpawn. CheckSpawn, called repeatedly,
 * compares the head with Mng_Timer.SpawnerTime and hands at most one due entry per call to
 * ReserveSpawnApple. That method picks a position and a way of spawning (a loaded pattern or crowd
 * layout, a centred row, or a timed random sequence), then removes the head. Most routes end in
 * SpawnApple, which takes an inactive pooled apple for its class, or makes a fresh golden apple
 * during Fever waves. AppleWatermelonPattern holds one queued entry and rolls its spawn way and
 * difficulty from a wave's rates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Apple : MonoBehaviour {
	/// <summary>
	/// Prefab caches, each filled on the first request by its getter below and reused afterwards.
	/// </summary>
	Enemies_Apple Pf_AIApple0;
	Enemies_Apple Pf_AIApple1;
	Enemies_Apple Pf_AIGoldenApple;
	//Objects to be spawned on pool order
	public List<Enemies_Apple> listPooledEnemy0=new List<Enemies_Apple>();
	/// <summary>
	/// Pool for every enemyClass other than 0, while listPooledEnemy0 serves class 0; both grow on
	/// demand in GetPooledEnemy.
	/// </summary>
	public List<Enemies_Apple> listPooledEnemy1=new List<Enemies_Apple>();
	/// <summary>
	/// Pending entries, kept in ascending TimeOfSpawn order by AddPattern so that only the head
	/// needs checking.
	/// </summary>
	public List<AppleWatermelonPattern> listApple=new List<AppleWatermelonPattern>();

	//Returns Prefab 0
	public Enemies_Apple GetPrefabApple0(){
		// Loaded once: the folder follows MissionLevel at the first call (0 gives Normal, any
		// other value Hard), and a later change of MissionLevel does not reload the cached prefab.
		if(Pf_AIApple0==null){
			if(GameManager.MissionLevel.Get()==0)	Pf_AIApple0=Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Apple0",typeof(Enemies_Apple))as Enemies_Apple;
			else	Pf_AIApple0=Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Apple0",typeof(Enemies_Apple))as Enemies_Apple;
		}

		return Pf_AIApple0;
	}

	//Returns Prefab 1
	public Enemies_Apple GetPrefabApple1(){
		// Same lazy, level-dependent load as GetPrefabApple0, for the class-1 prefab.
		if(Pf_AIApple1==null){
			if(GameManager.MissionLevel.Get()==0)	Pf_AIApple1=Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Apple1",typeof(Enemies_Apple))as Enemies_Apple;
			else	Pf_AIApple1=Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Apple1",typeof(Enemies_Apple))as Enemies_Apple;
		}

		return Pf_AIApple1;
	}

	//Returns GoldenApple Prefab
	public Enemies_Apple GetPrefabGoldenApple(){
		// The golden apple has one prefab whatever MissionLevel is, and Fever waves instantiate it
		// on each spawn instead of pooling it.
		if(Pf_AIGoldenApple==null){
			Pf_AIGoldenApple=Resources.Load("Prefabs/40_Play/Enemies/AI_GoldenApple",typeof(Enemies_Apple))as Enemies_Apple;
		}

		return Pf_AIGoldenApple;
	}

	//Generates Item Pool List
	public void InitPoolList(int enemyClass,int Count)
	{
		// Class 0 fills listPooledEnemy0 and any other value fills listPooledEnemy1. The list is
		// cleared first, so afterwards it holds exactly Count new, deactivated instances, and none
		// when Count is zero or less.
		if(enemyClass==0){
			listPooledEnemy0.Clear();
			for(int i = 0; i < Count; i++)
			{
				Enemies_Apple Apple = Instantiate(GetPrefabApple0(), new Vector3(0,5000,0), Quaternion.identity)as Enemies_Apple;
				listPooledEnemy0.Add(Apple);
				Apple.OffActive();
			}
		}else{
			listPooledEnemy1.Clear();
			for(int i = 0; i < Count; i++)
			{
				Enemies_Apple Apple = Instantiate(GetPrefabApple1(), new Vector3(0,5000,0), Quaternion.identity)as Enemies_Apple;
				listPooledEnemy1.Add(Apple);
				Apple.OffActive();
			}
		}
	}

	/// <summary>
	/// Adds data of Pattern.
	/// </summary>
	/// <param name="TmpSpawnTime">Tmp spawn time.</param>
	/// <param name="wave">Wave.</param>
	public void AddPattern(float TmpSpawnTime,WaveOfAppleWatermelon wave){
		// Starts at the end and takes the first entry with a strictly later time, so equal times
		// queue behind existing ones. Example: with times [1,3,3], inserting 2 gives index 1 and
		// inserting 3 gives index 3.
		int InsertIndex=listApple.Count;
		for(int i=0;i<listApple.Count;i++){
			if(TmpSpawnTime<listApple[i].TimeOfSpawn){
				InsertIndex=i;
				break;
			}
		}
		listApple.Insert(InsertIndex,new AppleWatermelonPattern(TmpSpawnTime,wave));
	}

	public void AddPattern(AppleWatermelonPattern pattern){
		// Same sorted insert as the overload above, but it stores the given object itself rather
		// than building a new entry.
		int InsertIndex=listApple.Count;
		for(int i=0;i<listApple.Count;i++){
			if(pattern.TimeOfSpawn<listApple[i].TimeOfSpawn){
				InsertIndex=i;
				break;
			}
		}
		listApple.Insert(InsertIndex,pattern);
	}

	//Clear spawner queue
	public void ClearSpawnerBeforeCurrentTime(float TmpTime){
		// Walks backwards so RemoveAt does not shift entries not yet visited; entries exactly at
		// TmpTime are kept.
		for(int i=listApple.Count-1;i>=0;i--){
			if(listApple[i].TimeOfSpawn<TmpTime)	listApple.RemoveAt(i);
		}
	}

	//Add current time
	public void AddCurrentTime(float TmpTime){
		// Adds the same offset to every entry, so the sort order holds; e.g. times [1,4] with
		// TmpTime 10 become [11,14].
		for(int i=0;i<listApple.Count;i++){
			listApple[i].TimeOfSpawn+=TmpTime;
		}
	}

	//Check Spawn and Reserve Spawn
	public void CheckSpawn(){
		if (listApple.Count > 0){
			// Only the head is tested, so when several entries are due they are dispatched one per
			// call.
			if (Mng_Timer.SpawnerTime >= listApple [0].TimeOfSpawn){
				//Copy Data From List.
				ReserveSpawnApple();
			}
		}
	}

	/// <summary>
	/// Reads all its settings from listApple[0] and must do so before the RemoveAt at the end. The
	/// coroutines started here receive their values as arguments, so that removal does not affect
	/// them.
	/// </summary>
	private void ReserveSpawnApple(){
		int TmpIndexPattern = listApple [0].patternIndex;

		Vector3 TmpSpawnPos=Vector3.zero;
		float TmpPos = listApple [0].SpawnPos;
		switch(listApple[0].spawnType)
		{
		case SpawnType.Normal:
			// Normal treats SpawnPos as a fraction across the top edge; values outside 0..1, such
			// as the default -1, are replaced by a random fraction.
			if (TmpPos< 0 || TmpPos> 1) {
				TmpPos = Random.Range (0f, 1f);
			}
			TmpSpawnPos = Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent (TmpPos);
			break;
		case SpawnType.Middle:
			// Middle maps 0..1 to screen units centred on zero: spawnposX 0.75 gives
			// 0.25*Screen.width, and 0.5 gives 0. Any other spawn type keeps Vector3.zero.
			TmpSpawnPos.x=(listApple [0].spawnposX-0.5f)*Screen.width;
			TmpSpawnPos.y=(listApple [0].spawnposY-0.5f)*Screen.height;
			break;
		}
		
		
		switch (listApple [0].wayOfSpawn) {
		case WayOfSpawn.Pattern:
			string TmpPath="Prefabs/40_Play/Patterns/Apple/";
			Pattern TmpPattern=null;
			// A negative index loads every pattern in the difficulty folder and picks one at
			// random; otherwise the difficulty folder and the index together form the asset path.
			if(TmpIndexPattern<0){//Pick Random pattern
				switch(listApple [0].levelOfDifficulty){
				case LevelOfDifficulty.Easy:
					TmpPath = Mng_Text.CombineString(TmpPath,"Easy");
					break;
				case LevelOfDifficulty.Normal:				
					TmpPath = Mng_Text.CombineString(TmpPath,"Normal");
					break;
				case LevelOfDifficulty.Hard:	
					TmpPath = Mng_Text.CombineString(TmpPath,"Hard");
					break;
				}
				Object[] TmpArray=Resources.LoadAll(TmpPath,typeof(Pattern));
				// If the folder holds no patterns, TmpPattern stays null and nothing spawns for
				// this entry, though the entry is still dequeued.
				if(TmpArray!=null && TmpArray.Length>0){
					TmpPattern=TmpArray[Random.Range(0,TmpArray.Length)]as Pattern;
				}else{
					FADebug.Log("There is no Apple Pattern");
				}
			}else{
				switch(listApple [0].levelOfDifficulty){
				case LevelOfDifficulty.Easy:
					TmpPath = Mng_Text.CombineString(TmpPath,"Easy/",TmpIndexPattern.ToString());
					break;
				case LevelOfDifficulty.Normal:				
					TmpPath = Mng_Text.CombineString(TmpPath,"Normal/",TmpIndexPattern.ToString());
					break;
				case LevelOfDifficulty.Hard:	
					TmpPath = Mng_Text.CombineString(TmpPath,"Hard/",TmpIndexPattern.ToString());
					break;
				}
				
				try{
					// Resources.Load returns null for a missing asset, and the null check below
					// then turns this into a skipped entry.
					TmpPattern=Resources.Load(TmpPath,typeof(Pattern))as Pattern;
				}catch{
					FADebug.Log("Apple IndexOfPattern Is Fuck !");
				}
			}
			
			if(TmpPattern!=null){
				// With RandomSpawn positive, the pattern copy only counts its spawn points. That
				// count goes to spawnerPear's timed sequence with the fixed OneByOne area and
				// delay, and the copy is then destroyed.
				if(listApple[0].RandomSpawn>0){
					if(TmpPattern != null){// Copy pattern in this position.
						TmpPattern=Instantiate(TmpPattern,new Vector3(0,5000,0),Quaternion.identity)as Pattern;
					}
					List<Vector3> TmpList=TmpPattern.GetAllSpawnPos();
					int apples = TmpList.Count;
					Spawner_Enemies.instance.spawnerPear.StartTimeAttackOfEnemies(
						SpawnType.Middle,
						apples,
						CVEnemies.OneByOne_SpawnArea[0],
						CVEnemies.OneByOne_SpawnArea[1],
						CVEnemies.OneByOne_SpawnArea[2],
						CVEnemies.OneByOne_SpawnArea[3],
						CVEnemies.OneByOne_SpawnDelay,
						listApple[0].Level,
						false
					);
					Destroy(TmpPattern.gameObject);
				}else{
					// Otherwise the pattern is placed at TmpSpawnPos and spawned through the
					// SpawnPattern coroutine, with no on-screen warning.
					SpawnPattern(listApple[0].spawnType,TmpSpawnPos,listApple[0].Level,listApple[0].enemyClass,TmpPattern,false,false);
				}

			}
			break;
		case WayOfSpawn.Crowd:
			string TmpPath2="Prefabs/40_Play/Crowd/";
			Pattern TmpCrowd=null;
			// Crowds load from their own folder, using the same random-or-indexed rule as
			// patterns.
			if(TmpIndexPattern<0){//Pick Random crowd
				switch(listApple[0].levelOfDifficulty)
				{
				case LevelOfDifficulty.Easy:
					TmpPath2 = Mng_Text.CombineString(TmpPath2,"Easy");
					break;
				case LevelOfDifficulty.Normal:				
					TmpPath2 = Mng_Text.CombineString(TmpPath2,"Normal");
					break;
				case LevelOfDifficulty.Hard:	
					TmpPath2 = Mng_Text.CombineString(TmpPath2,"Hard");
					break;
				}
				Object[] TmpArray=Resources.LoadAll(TmpPath2,typeof(Pattern));
				
				if(TmpArray!=null && TmpArray.Length>0){
					TmpCrowd=TmpArray[Random.Range(0,TmpArray.Length)]as Pattern;
				}else{
					FADebug.Log("There is no Apple Crowd");
				}
			}else{
				switch(listApple [0].levelOfDifficulty)
				{
				case LevelOfDifficulty.Easy:
					TmpPath2 = Mng_Text.CombineString(TmpPath2,"Easy/",TmpIndexPattern.ToString());
					break;
				case LevelOfDifficulty.Normal:				
					TmpPath2 = Mng_Text.CombineString(TmpPath2,"Normal/",TmpIndexPattern.ToString());
					break;
				case LevelOfDifficulty.Hard:	
					TmpPath2 = Mng_Text.CombineString(TmpPath2,"Hard/",TmpIndexPattern.ToString());
					break;
				}
				
				try{
					TmpCrowd=Resources.Load(TmpPath2,typeof(Pattern))as Pattern;
				}catch{
					FADebug.Log("Apple IndexOfCrowd Is Fuck !");
				}
			}
			if(TmpCrowd!=null){
				// The copy is placed at TmpSpawnPos before its spawn points are read. Init runs
				// first, and the copy is destroyed once each point has been given an apple.
				TmpCrowd=Instantiate(TmpCrowd,TmpSpawnPos,Quaternion.identity)as Pattern;
			}
			
			if(TmpCrowd!=null){
				TmpCrowd.Init();
				List<Vector3> TmpList=TmpCrowd.GetAllSpawnPos();
				for(int i=0;i<TmpList.Count;i++){
					SpawnApple(listApple[0].spawnType,TmpList[i],listApple[0].Level,listApple[0].enemyClass,false,-1,false);
				}
				Destroy(TmpCrowd.gameObject);
			}
			break;
		case WayOfSpawn.Special:
			// patternIndex doubles as the row length; zero or less picks 3, 5 or 7 by difficulty.
			int TmpCount=TmpIndexPattern;
			if(TmpCount<=0){
				switch(listApple[0].levelOfDifficulty){
				case LevelOfDifficulty.Easy:
					TmpCount=3;
					break;
				case LevelOfDifficulty.Normal:
					TmpCount=5;
					break;
				case LevelOfDifficulty.Hard:
					TmpCount=7;
					break;
				}
			}
			
			// Moves TmpPos left by half the row width so that the row is centred on it, with 0.15
			// between apples. Odd case: 3 apples around 0.5 start at 0.35, giving 0.35, 0.5 and
			// 0.65. Even case: 4 apples start at 0.5-0.075-0.15=0.275, giving 0.275, 0.425, 0.575
			// and 0.725.
			int TmpMaxCount=TmpCount;
			float TmpDefaultPer=0.15f;
			if(TmpMaxCount%2!=0){
				TmpPos+=-TmpDefaultPer*((TmpMaxCount-1)*0.5f);
			}else{
				TmpPos+=-TmpDefaultPer*0.5f-TmpDefaultPer*((TmpMaxCount-2)*0.5f);
			}
			for(int i=0;i<TmpMaxCount;i++){
				SpawnApple(listApple[0].spawnType,Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(TmpPos),listApple[0].Level,listApple[0].enemyClass,false,-1,false);
				TmpPos+=TmpDefaultPer;
			}
			
			break;
		case WayOfSpawn.OnebyOne:
			// patternIndex is the number of apples, and the entry's bounds and IntervalTime drive
			// the sequence.
			StartCoroutine(TimeAttackOfEnemies(SpawnType.Middle,TmpIndexPattern,listApple[0].XMin,listApple[0].XMax,listApple[0].YMin,listApple[0].YMax,listApple[0].IntervalTime,listApple[0].Level, listApple[0].enemyClass));
			break;
		}
		// Removes the processed head; every branch above has finished reading listApple[0] by this
		// point.
		if (listApple.Count > 0) listApple.RemoveAt (0);
		CheckSpawnFinish ();
	}

	/// <summary>
	/// Spawns up to MaxCnt apples, one per step, and waits WaitingTime between steps when it is
	/// positive. Each step tries at most 10 random positions. A position is rejected if it lies
	/// closer than OneByOneMinObjectDistance, scaled by ScreenRate, to any still-active apple from
	/// this run. If all 10 tries fail, the step is used up without a spawn, so fewer than MaxCnt
	/// may appear.
	/// </summary>
	IEnumerator TimeAttackOfEnemies(SpawnType spawnType,int MaxCnt,float XMin,float XMax,float YMin,float YMax,float WaitingTime,int TmpLevel,int TmpEnemyClass){
		int Cnt=0;
		List<Transform>listSpawnPos=new List<Transform>();
		while(Cnt<MaxCnt){
			Vector3 SpawnPos=Vector3.zero;
			bool Escape=true;int LoopCnt=0;
			while (true){
				Escape=true;
				SpawnPos=Spawner_Enemies.instance.GetRandomPosInScreen(XMin,XMax,YMin,YMax);
				for (int i = 0; i < listSpawnPos.Count; ) {
					if (listSpawnPos [i] != null && listSpawnPos [i].gameObject.activeInHierarchy && Vector3.Distance (SpawnPos, listSpawnPos [i].position) < CVEnemies.OneByOneMinObjectDistance*Mng_Resolution.ScreenRate) {
						Escape = false;
						break;
					} else {
						i++;
					}
				}

				LoopCnt++;
				if(Escape == true)					break;
				if(LoopCnt>=10) break;
			}
			if (Escape == true) {
				Transform TmpTf = SpawnApple(spawnType,SpawnPos,TmpLevel,TmpEnemyClass,false,-1,false).transform;
				listSpawnPos.Add (TmpTf);
			}
			Cnt++;
			
			if(WaitingTime>0){
				yield return new WaitForSeconds(WaitingTime);
			}
		}
	}

	//Spawn Apple in Spawn pos.
	public Enemies_Apple SpawnApple(SpawnType spawnType,Vector3 TmpSpawnPos,int TmpLevel,int TmpEnemyClass,bool IsHorizontal,int StopIndex,bool IgnoreScoreGold){
		Enemies_Apple TmpAI = null;
		// Outside Fever the apple comes from the pool for its class; during Fever a new golden
		// apple is instantiated every time, whatever TmpEnemyClass is.
		if(Mng_Wave.waveType!=WaveCategory.Fever)	{
			TmpAI = GetPooledEnemy (TmpEnemyClass);
		}else{			
			TmpAI=Instantiate(GetPrefabGoldenApple(),new Vector3(0,5000,0),Quaternion.identity)as Enemies_Apple;
		}

		if(TmpAI!=null){
			// This overrides the false that the pool set, and it is assigned before Init runs.
			TmpAI.IsHorizontal = IsHorizontal;
			TmpAI.Init (spawnType,TmpLevel,TmpSpawnPos,StopIndex);

			if(IgnoreScoreGold){
				TmpAI.BeIgnoreScoreGold(true);
			}
		}
		return TmpAI;
	}

	/// <summary>
	/// Spawns the pattern.
	/// </summary>
	/// <param name="TmpPos">Temp position.</param>
	/// <param name="TmpLevel">Temp level.</param>
	/// <param name="TmpEnemyClass">Temp enemy class.</param>
	/// <param name="pattern">Pattern.</param>
	public void SpawnPattern(SpawnType spawnType,Vector3 TmpPos,int TmpLevel,int TmpEnemyClass,Pattern pattern,bool SpawnInScreen,bool IgnoreScoreGold){
		StartCoroutine(SpawnApplePatternInCoroutine(spawnType,TmpPos,TmpLevel,TmpEnemyClass,pattern,SpawnInScreen,IgnoreScoreGold));
	}

	IEnumerator SpawnApplePatternInCoroutine(SpawnType spawnType,Vector3 TmpPos,int TmpLevel,int TmpEnemyClass,Pattern pattern,bool SpawnInScreen,bool IgnoreScoreGold){
		// Works on a copy instantiated at TmpPos, so the pattern asset is left unchanged and the
		// copy can be destroyed at the end.
		if(pattern!=null){// Copy pattern in this position.
			pattern=Instantiate(pattern,TmpPos,Quaternion.identity)as Pattern;
		}
		if(pattern!=null){// Spawn After FadeIn
			pattern.Init();
			List<Vector3> listPos=pattern.GetAllSpawnPos();
			// With SpawnInScreen, a sound and one spawn effect per point play first, and the
			// apples appear only after EffectSpawnAnimTime; without it they appear in the same
			// frame.
			if(SpawnInScreen){
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/fruit_apear",true);
				for(int i=0;i<listPos.Count;i++){
					Mng_Effect.instance.CreateEffectSpawnEnemy(EnemiesType.Strawberry,listPos[i]+Vector3.forward);
				}
				yield return new WaitForSeconds(CVEnemies.EffectSpawnAnimTime);
			}
			for(int i=0;i<listPos.Count;i++){
				SpawnApple(spawnType,listPos[i],TmpLevel, TmpEnemyClass,false,-1,IgnoreScoreGold);
			}
			Destroy(pattern.gameObject);
		}
	}
	
	//Check if spawning is finished
	private void CheckSpawnFinish(){
		if(listApple.Count==0){
			listApple.Clear();
		}
	}

	/// <summary>
	/// Returns the first pooled apple of the class whose GameObject is inactive, after resetting
	/// IsHorizontal. When every pooled apple is active, it instantiates one more, deactivates it
	/// and adds it to the pool, so the pool grows by one each time demand exceeds it. Class 0 uses
	/// listPooledEnemy0, and any other value uses listPooledEnemy1.
	/// </summary>
	private Enemies_Apple GetPooledEnemy(int enemyClass)
	{
		Enemies_Apple temp=null;
		if(enemyClass==0){
			for(int i = 0; i < listPooledEnemy0.Count; i ++)
			{
				if(!listPooledEnemy0[i].gameObject.activeInHierarchy)
				{
					listPooledEnemy0[i].IsHorizontal = false;
					return listPooledEnemy0[i]; // Return To Spawn
				}
			}
			
			temp = Instantiate(GetPrefabApple0(), new Vector3(0,5000,0), Quaternion.identity)as Enemies_Apple;
			temp.OffActive();
			listPooledEnemy0.Add(temp);
		}else{
			for(int i = 0; i < listPooledEnemy1.Count; i ++)
			{
				if(!listPooledEnemy1[i].gameObject.activeInHierarchy)
				{
					listPooledEnemy1[i].IsHorizontal = false;
					return listPooledEnemy1[i]; // Return To Spawn
				}
			}
			
			temp = Instantiate(GetPrefabApple1(), new Vector3(0,5000,0), Quaternion.identity)as Enemies_Apple;
			temp.OffActive();
			listPooledEnemy1.Add(temp);
		}
		
		return temp;
	}
}

/// <summary>
/// Apple pattern.
/// </summary>
[System.Serializable]
public class AppleWatermelonPattern
{
	/// <summary>
	/// Compared with Mng_Timer.SpawnerTime by CheckSpawn and shifted by AddCurrentTime.
	/// </summary>
	public float TimeOfSpawn;//Spawn time of pattern
	public int Level;
	public int enemyClass;
	public WayOfSpawn wayOfSpawn;
	public LevelOfDifficulty levelOfDifficulty;
	/// <summary>
	/// A negative value loads a random pattern or crowd. For Special it is the row length, and for
	/// OnebyOne it is the apple count.
	/// </summary>
	public int patternIndex;
	public float IntervalTime;
	public float SpawnPos=-1;//if SpawnPos <0 then spawn at Random
	public SpawnType spawnType;
	public float spawnposX=0.5f;
	public float spawnposY=0.5f;
	public float XMin;
	public float XMax;
	public float YMin;
	public float YMax;
	/// <summary>
	/// Any positive value sends Pattern entries to spawnerPear's timed sequence instead of placing
	/// the pattern.
	/// </summary>
	public int RandomSpawn;

	//Apple AppleWatermelonPattern Constructor
	public AppleWatermelonPattern(float TmpSpawnTime,WaveOfAppleWatermelon wave)
	{	
		TimeOfSpawn=TmpSpawnTime;
		Level=wave.Level;
		enemyClass=wave.enemyClass;
		// Cumulative roll: with RateOfPattern 0.5 and RateOfSpecial 0.3, a roll of 0.4 gives
		// Pattern, 0.7 gives Special and 0.9 gives Crowd. This constructor never yields OnebyOne.
		float randomValue= FrequencyFunction.GetRandomValue(0f,1f);
		if(randomValue<=wave.RateOfPattern){
			wayOfSpawn=WayOfSpawn.Pattern;
		}else if(randomValue<=wave.RateOfPattern+wave.RateOfSpecial){
			wayOfSpawn=WayOfSpawn.Special;
		}else{
			wayOfSpawn=WayOfSpawn.Crowd;
		}
		
		// Difficulty uses the same cumulative scheme with RateOfEasy and RateOfNormal, and Hard
		// takes the remainder.
		randomValue=FrequencyFunction.GetRandomValue(0f,1f);
		if(randomValue<=wave.RateOfEasy){
			levelOfDifficulty=LevelOfDifficulty.Easy;
		}else if(randomValue<=wave.RateOfEasy+wave.RateOfNormal){
			levelOfDifficulty=LevelOfDifficulty.Normal;
		}else{
			levelOfDifficulty=LevelOfDifficulty.Hard;
		}
		
		patternIndex=wave.Index;
		SpawnPos=wave.SpawnPos;
		// Drawn once per entry from the wave's range, using UnityEngine's float overload.
		IntervalTime= UnityEngine.Random.Range(wave.MinIntervalTime,wave.MaxIntervalTime);
		
		//AI//
		spawnType=wave.spawnType;
		spawnposX=wave.spawnposX;
		spawnposY=wave.spawnposY;
		
		RandomSpawn = wave.RandomSpawn;
	}

	/// <summary>
	/// Field-by-field copy, including the XMin to YMax bounds.
	/// </summary>
	public AppleWatermelonPattern(AppleWatermelonPattern pattern){
		TimeOfSpawn=pattern.TimeOfSpawn;
		Level=pattern.Level;
		enemyClass = pattern.enemyClass;
		wayOfSpawn=pattern.wayOfSpawn;
		levelOfDifficulty=pattern.levelOfDifficulty;		
		patternIndex=pattern.patternIndex;
		SpawnPos=pattern.SpawnPos;
		IntervalTime=pattern.IntervalTime;
		
		spawnType=pattern.spawnType;
		spawnposX=pattern.spawnposX;
		spawnposY=pattern.spawnposY;
		XMin = pattern.XMin;
		XMax = pattern.XMax;
		YMin = pattern.YMin;
		YMax = pattern.YMax;
		RandomSpawn = pattern.RandomSpawn;
	}

	/// <summary>
	/// Defaults: due at time 0, a fixed pattern index 1 rather than a random one, and a random top
	/// position for Normal spawns.
	/// </summary>
	public AppleWatermelonPattern(){
		TimeOfSpawn=0;
		patternIndex=1;
		SpawnPos=-1;
	}
}
