/*
 * Drives a boss enemy's wave schedule. InitPattern stores template waves, CopyToPattern turns them
 * into a live queue stamped with play-clock times, and SpawnEnemies, called each physics step by
 * the Boss_ subclasses, starts SpawnEnemiesInCoroutine for the head of the queue once its time has
 * come. The coroutine spawns minions in one of three ways: from timed per-position entries, from a
 * pear time attack, or from a Pattern asset loaded from Resources. DieListener updates the shared
 * boss count and score, then either clears the boss stage or may ask GameManager to finish the
 * game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossBaseAI : EnemiesBaseAI
{
	/// <summary>
	/// Set from the start of SpawnEnemiesInCoroutine until its end delay passes. The subclasses
	/// skip moving while it is true but keep calling SpawnEnemies.
	/// </summary>
	protected bool Spawning = false;
	/// <summary>
	/// Template waves whose SpawnTime is relative. They are never consumed, only copied from by
	/// CopyToPattern.
	/// </summary>
	public List<WaveOfSpawnByBoss> originSpawners = new List<WaveOfSpawnByBoss>();
	/// <summary>
	/// Live queue, consumed from index 0 by SpawnEnemies. Its SpawnTime values are absolute
	/// Mng_Timer.PlayTime values.
	/// </summary>
	public List<WaveOfSpawnByBoss> spawners = new List<WaveOfSpawnByBoss>();

	protected Vector3 TargetPos;
	protected float NextSpawnTime = 0f;

	#region Spawn Setting

	/// <summary>
	/// Rebuilds the templates from TmpSpawners, leaving them empty for a null or empty list, then
	/// fills the live queue with all of them.
	/// </summary>
	public void InitPattern( List<WaveOfSpawnByBoss> TmpSpawners )
	{
		originSpawners.Clear();

		if( TmpSpawners != null && TmpSpawners.Count > 0 )
		{
			for( int i = 0 ; i < TmpSpawners.Count ; i++ )
			{
				WaveOfSpawnByBoss NewWave = new WaveOfSpawnByBoss( TmpSpawners[i] );

				originSpawners.Add( NewWave );
			}
		}

		CopyToPattern( true );
	}

	public void CopyToPattern( bool IsAll )
	{
		spawners.Clear();

		if( IsAll )
		{
			for( int i = 0 ; i < originSpawners.Count ; i++ )
			{
				WaveOfSpawnByBoss NewWave = new WaveOfSpawnByBoss( originSpawners[i] );
				// Template times are offsets from now: a wave with SpawnTime 3 copied at PlayTime
				// 60 fires at 63.
				NewWave.SpawnTime += Mng_Timer.PlayTime;

				spawners.Add( NewWave );
			}
		}
		else
		{
			// Repeat mode re-queues only the last two templates. With fewer than two templates
			// nothing is queued, and the boss starts no further waves.
			int TmpIndex = originSpawners.Count - 2;

			if( TmpIndex >= 0 )
			{
				for( int i = TmpIndex ; i < originSpawners.Count ; i++ )
				{
					WaveOfSpawnByBoss NewWave = new WaveOfSpawnByBoss( originSpawners[i] );

					// Each step adds twice the sum of the two SATI times. With five templates
					// TmpIndex is 3, so if that sum were 4, the waves at index 3 and 4 would fire
					// 8 and 16 seconds from now.
					NewWave.SpawnTime = Mng_Timer.PlayTime + ( i + 1 - TmpIndex ) * ( CVSATI.SATI_FullPowerTime_First + CVSATI.SATI_FullPowerTime_Second ) * 2f;

					spawners.Add( NewWave );
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Stops any velocity and disables the collider before choosing a first target and starting the
	/// background appearance. While the collider is disabled, the subclasses' FixedUpdate does
	/// nothing and any running pattern loop ends.
	/// </summary>
	public override void InitListener()
	{
		if( rigidbody != null )
		{
			rigidbody.velocity = Vector3.zero;
		}

		collider.enabled = false;

		GetNextPos();

		AppearInBackGround( 1f );
	}

	/// <summary>
	/// Only the head of the queue is checked, so waves run in list order whatever their times. A
	/// wave is removed as soon as its coroutine starts, and Spawning is not consulted, so a due
	/// wave starts even while an earlier one still runs.
	/// </summary>
	protected void SpawnEnemies()
	{
		if( spawners.Count > 0 )
		{
			if( Mng_Timer.PlayTime >= spawners[0].SpawnTime )
			{
				RigidBodyZero();

				PlayVoiceIdle();

				StartCoroutine( SpawnEnemiesInCoroutine( spawners[0] ) );

				spawners.RemoveAt( 0 );

				if( spawners.Count <= 0 )
				{
					// Emptying the queue refills it at once in repeat mode, so the last two waves
					// keep cycling.
					CopyToPattern( false );
				}
			}
		}
	}

	IEnumerator SpawnEnemiesInCoroutine( WaveOfSpawnByBoss spawner )
	{
		Spawning = true;

		// Delays are measured on Mng_Timer.PlayTime, polled at every frame end, so they follow the
		// play clock rather than WaitForSeconds.
		float StartTimeOfSpawn = Mng_Timer.PlayTime + spawner.StartTimeDelay;

		while( StartTimeOfSpawn > Mng_Timer.PlayTime )
			yield return new WaitForEndOfFrame();

		// Minions are of the boss's fruit, with Apple for unlisted types. Orange and Pear are
		// forced out of Pattern mode, and Pear also loses its paths and timed entries, which sends
		// it to the time attack branch below.
		EnemiesType TmpEnemyType = EnemiesType.Apple;

		switch( enemyType )
		{
			case EnemiesType.BossApple :
			case EnemiesType.BossAppleHard :
				TmpEnemyType = EnemiesType.Apple;
				break;
			case EnemiesType.BossOrange :
				TmpEnemyType = EnemiesType.Orange;
				spawner.IsPattern = false;
				break;
			case EnemiesType.BossPineapple :
				TmpEnemyType = EnemiesType.Pineapple;
				break;
			case EnemiesType.BossStrawberry :
				TmpEnemyType = EnemiesType.Strawberry;
				break;
			case EnemiesType.BossWatermelon :
				TmpEnemyType = EnemiesType.Watermelon;
				break;
			case EnemiesType.BossPear :
				TmpEnemyType = EnemiesType.Pear;
				spawner.IsPattern = false;
				spawner.listPath.Clear();
				spawner.patterns.Clear();
				break;
		}

		Vector3 BossPos = transform.position;
		BossPos.z = 0f;

		if( spawner.IsPattern == false )
		{
			if( spawner.patterns.Count > 0 )
			{
				float SpawnDeltaTime = 0f;
				// One stop index is shared by every minion of this wave, and it is reset to -1 on
				// all of them after the loop.
				int StopIndex = Spawner_Enemies.instance.GetStopIndexCount();

				while( true )
				{
					// The loop ends when all entries are spawned or when the boss stops moving,
					// dies or has its collider disabled. Any entries left are then never spawned.
					if( spawner.patterns.Count <= 0 )
						break;

					if( IsMoving == false )
						break;

					if( Dead == true )
						break;

					if( collider.enabled == false )
						break;

					// Elapsed time is scaled by Mng_Timer.TimeScale, so each entry's WaitingTime
					// is in scaled seconds.
					SpawnDeltaTime += Time.deltaTime * Mng_Timer.TimeScale;

					// Each entry whose WaitingTime has elapsed spawns one minion and is removed,
					// so it fires only once.
					for( int i = 0 ; i < spawner.patterns.Count ; i ++ )
					{
						if( SpawnDeltaTime >= spawner.patterns[i].WaitingTime )
						{
							Vector3 SpawnPos = Vector3.zero;

							switch( spawner.patterns[i].bosschildSpawnType )
							{
								case BossChildSpawnType.Circle :
									float Angle = spawner.patterns[i].Angle;

									// Angle is in degrees, measured from straight up toward +x.
									// Angle 90 with Distance 100 and ScreenRate 1 gives an offset
									// of (100, 0) from the boss.
									SpawnPos.x = Mathf.Sin( Angle / 180f * Mathf.PI );
									SpawnPos.y = Mathf.Cos( Angle / 180f * Mathf.PI );

									SpawnPos.Normalize();

									SpawnPos *= spawner.patterns[i].Distance * Mng_Resolution.ScreenRate;

									SpawnPos = SpawnPos + BossPos;
									break;

								case BossChildSpawnType.Grid :
									SpawnPos = BossPos;
									SpawnPos.x += spawner.patterns[i].SpawnPos.x * Mng_Resolution.ScreenRate;
									SpawnPos.y += spawner.patterns[i].SpawnPos.y * Mng_Resolution.ScreenRate;
									break;
							}

							Spawner_Enemies.instance.SpawnEnemies( TmpEnemyType , spawner.Level , SpawnPos , spawner.Option1 , spawner.Option2 , spawner.LOD , spawner.listPath , StopIndex ) ;

							spawner.patterns.RemoveAt( i );
						}
					}

					yield return new WaitForEndOfFrame();
				}

				// Waits 10% longer than CVEnemies.EffectSpawnAnimTime, using WaitForSeconds rather
				// than the play clock, before clearing the stop index.
				yield return new WaitForSeconds( CVEnemies.EffectSpawnAnimTime * 1.1f );

				EnemiesBaseAI[] Enemies = FindObjectsOfType( typeof( EnemiesBaseAI ) ) as EnemiesBaseAI[];

				if( Enemies != null && Enemies.Length > 0 )
				{
					for( int i = 0 ; i < Enemies.Length ; i ++ )
					{
						if( Enemies[i].StopIndex == StopIndex )
							Enemies[i].StopIndex = -1;
					}
				}
			}
			else
			{
				switch( enemyType )
				{
					case EnemiesType.BossPear :
						Spawner_Enemies.instance.spawnerPear.StartTimeAttackOfEnemies( SpawnType.Normal , (int)spawner.Option1 , spawner.SpawnPosRate_Left , spawner.SpawnPosRate_Right , spawner.SpawnPosRate_Top , spawner.SpawnPosRate_Bottom , spawner.Option2 , spawner.Level , true );

						// Lasts Option1, truncated to int, times Option2: Option1 4.7 with Option2
						// 1.5 gives 4 × 1.5 = 6 seconds.
						float FinishTime = Mng_Timer.PlayTime + (int)spawner.Option1 * spawner.Option2;

						while( FinishTime > Mng_Timer.PlayTime )
							yield return new WaitForEndOfFrame();
						break;
				}
			}
		}
		else
		{
			string TmpPath = string.Empty;

			switch( enemyType )
			{
				case EnemiesType.BossApple :
				case EnemiesType.BossAppleHard :
					TmpPath = "Prefabs/40_Play/Patterns/Apple/Boss/";
					break;
				case EnemiesType.BossPineapple :
					TmpPath = "Prefabs/40_Play/Patterns/Pineapple/Boss/";
					break;
				case EnemiesType.BossStrawberry :
					TmpPath = "Prefabs/40_Play/Patterns/Strawberry/Boss/";
					break;
				case EnemiesType.BossWatermelon :
					TmpPath = "Prefabs/40_Play/Patterns/Watermelon/Boss/";
					break;
				case EnemiesType.BossPear :
					TmpPath = "Prefabs/40_Play/Patterns/Pear/Boss/";
					break;
			}

			// The asset path is the boss's folder plus PatternIndex, e.g. index 2 for BossApple
			// loads the asset named 2 in the Apple/Boss folder.
			TmpPath = Mng_Text.CombineString( TmpPath , spawner.PatternIndex.ToString() );

			// A failure while loading or spawning is only logged, so the end delay still runs and
			// Spawning is still cleared.
			try
			{
				Pattern TmpPattern = (Pattern)Resources.Load( TmpPath , typeof( Pattern ) );

				switch( enemyType )
				{
					case EnemiesType.BossApple :
					case EnemiesType.BossAppleHard :
						Spawner_Enemies.instance.spawnerApple.SpawnPattern( SpawnType.Normal , transform.position , spawner.Level , (int)spawner.Option1 , TmpPattern , true , true );
						break;
					case EnemiesType.BossPineapple :
						Spawner_Enemies.instance.spawnerPineapple.SpawnPineapplePattern( SpawnType.Normal , transform.position , spawner.Level , (int)spawner.Option1 , spawner.Option2 , TmpPattern , true , spawner.listPath , true );
						break;
					case EnemiesType.BossStrawberry :
						Spawner_Enemies.instance.spawnerStrawberry.SpawnStrawberryPattern( SpawnType.Normal , transform.position , spawner.Level , spawner.LOD , TmpPattern , true , spawner.Option1 , spawner.Option2 , spawner.listPath , true );
						break;
					case EnemiesType.BossWatermelon :
						Spawner_Enemies.instance.spawnerWatermelon.SpawnPattern( SpawnType.Normal , transform.position , spawner.Level , TmpPattern , true , true );
						break;
					case EnemiesType.BossPear :
						Spawner_Enemies.instance.spawnerPear.SpawnPattern( SpawnType.Normal , transform.position , spawner.Level , TmpPattern , true , true );
						break;
				}
			}
			catch
			{
				FADebug.Log( "Therer is no Boss Pattern" );
			}
		}

		float StopTimeOfSpawn = Mng_Timer.PlayTime + spawner.EndTimeDelay;

		while( StopTimeOfSpawn > Mng_Timer.PlayTime )
			yield return new WaitForEndOfFrame();

		Spawning = false;
	}

	/// <summary>
	/// Halts the body, asks Spawner_Boss for the next target for this boss type and steers toward
	/// it. The subclasses call this on arrival or when the boss leaves the allowed area.
	/// </summary>
	protected void GetNextPos()
	{
		RigidBodyZero();

		TargetPos = Spawner_Boss.GetBossPos( transform.position , enemyType , CVEnemies.MinDistanceBossMoving );

		SetMovingDirection( TargetPos );
	}

	protected override void OnDamageListener()
	{
		PlayVoiceDamaged();
	}

	/// <summary>
	/// Runs on every death call: the boss count drops and the remaining-life ratio is stored, e.g.
	/// Life 250 of TotalLife 1000 stores 0.25.
	/// </summary>
	public override void DieListener()
	{
		Mng_Wave.CountOfBoss--;
		Spawner_Enemies.instance.LastBossHealthRate = Life / TotalLife;

		// A real kill empties the wave queue. Only when no boss remains is the count clamped to 0,
		// Mng_Wave told to clear the boss at this position, and the death voice played.
		if( Life <= 0f )
		{
			Mng_Score.instance.CountKillBoss.Add( 1 );

			spawners.Clear();

			if( Mng_Wave.CountOfBoss <= 0 )
			{
				Mng_Wave.CountOfBoss = 0;

				Mng_Wave TmpWave = FindObjectOfType( typeof( Mng_Wave ) ) as Mng_Wave;

				if( TmpWave != null )
				{
					TmpWave.ClearBoss( enemyType , enemyLevel.get() , transform.position , skeletonEnemy.GetAnimEndTime() );
				}

				PlayVoiceDie0();
			}
		}
		else
		{
			// Ending with life left finishes the game only when neither revival popup is open.
			Popup_Revival TmpRevivalPopup = FindObjectOfType( typeof( Popup_Revival ) ) as Popup_Revival;
			Popup_RevivalItem TmpRevivalItemPopup = FindObjectOfType( typeof( Popup_RevivalItem ) ) as Popup_RevivalItem;

			if( TmpRevivalPopup == null && TmpRevivalItemPopup == null )
			{
				if( GameManager.instance != null )
				{
					GameManager.instance.DecisionFinishGame();
				}
			}
		}
	}

	/// <summary>
	/// Pear and AppleHard reuse the Apple voice folder. The clip name gets a suffix from
	/// FrequencyFunction.GetRandomValue(0, 3).
	/// </summary>
	private void PlayVoiceIdle()
	{
		string Path = string.Empty;

		switch( enemyType )
		{
		case EnemiesType.BossApple:
		case EnemiesType.BossPear:
		case EnemiesType.BossAppleHard:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossApple/Idle" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossOrange:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossOrange/Idle" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossPineapple:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossPineapple/Idle" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossStrawberry:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossStrawberry/Idle" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossWatermelon:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossWatermelon/Idle" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		}

		Mng_Audios.instance.OneShotAudio( Path );
	}

	private void PlayVoiceDamaged()
	{
		string Path = string.Empty;
		
		switch( enemyType )
		{
		case EnemiesType.BossApple:
		case EnemiesType.BossPear:
		case EnemiesType.BossAppleHard:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossApple/Hit" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossOrange:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossOrange/Hit" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossPineapple:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossPineapple/Hit" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossStrawberry:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossStrawberry/Hit" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		case EnemiesType.BossWatermelon:
			Path = Mng_Text.CombineString( "Sounds/Voice/Enemies/BossWatermelon/Hit" , FrequencyFunction.GetRandomValue( 0 , 3 ).ToString() );
			break;
		}
		
		Mng_Audios.instance.OneShotAudio( Path );
	}

	private void PlayVoiceDie0()
	{
		string Path = string.Empty;
		
		switch( enemyType )
		{
		case EnemiesType.BossApple:
		case EnemiesType.BossPear:
		case EnemiesType.BossAppleHard:
			Path = "Sounds/Voice/Enemies/BossApple/Die0";
			break;
		case EnemiesType.BossOrange:
			Path = "Sounds/Voice/Enemies/BossOrange/Die0";
			break;
		case EnemiesType.BossPineapple:
			Path = "Sounds/Voice/Enemies/BossPineapple/Die0";
			break;
		case EnemiesType.BossStrawberry:
			Path = "Sounds/Voice/Enemies/BossStrawberry/Die0";
			break;
		case EnemiesType.BossWatermelon:
			Path = "Sounds/Voice/Enemies/BossWatermelon/Die0";
			break;
		}
		
		Mng_Audios.instance.OneShotAudio( Path );
	}

	/// <summary>
	/// Touching and separating both call RigidBodyZero, the same reset used before a retarget or a
	/// wave start.
	/// </summary>
	void OnCollisionEnter( Collision collision )
	{
		RigidBodyZero();
	}

	void OnCollisionExit( Collision collision )
	{
		RigidBodyZero();
	}
}
