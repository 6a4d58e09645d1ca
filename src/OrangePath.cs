/*
 * Spawns a chain of oranges that follow one shared Bezier path, each spaced about 50 scaled pixels
 * behind the one before it. Init sets the start point and the count, and either CreatePath or
 * CreatePathByTargeting fills the rest of the path. The path then opens an optional portal and
 * spawns the first orange. FixedUpdate moves each orange to the spline point at its own travelled
 * distance and spawns the next orange when SpawnTime passes. The path registers itself with the
 * wave's enemy count and releases it once the last orange has spawned, or when Die runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrangePath : MonoBehaviour
{
	public BezierSplineComponent Path;
	BaseSpline.SplineIterator Path_Iterator;
	/// <summary>
	/// Zero means no path has been made yet; each later CreatePath on the same object uses two
	/// fewer points.
	/// </summary>
	int CountOfPathPoints = 0;

	Enemies_Orange TmpOrange;
	int PathIndex;

	public List<Enemies_Orange> Oranges = new List<Enemies_Orange>();

	// orange path variable
	int Level;
	public int CntOranges;
	float SpawnTime;

	bool IsCounted;

	Portal spawnPortal;

	public void Init( Vector3 TmpPos, int TmpLevel, int TmpCntOranges, bool TmpIgnoreScoreGold, int TmpPathIndex )
	{
		PathIndex = TmpPathIndex;
		// IsCounted keeps this path from being added to, or removed from, the wave's enemy count
		// more than once.
		if( IsCounted == false )
		{
			IsCounted = true;
			Mng_Wave.CountOfEnemies++;
		}

		transform.position = Vector3.zero;

		Path_Iterator = Path.Spline.GetIterator();
		Path_Iterator.SetTransform( Path.transform );

		Path.Spline.m_points[0].m_point = TmpPos;

		Level = TmpLevel;
		CntOranges = TmpCntOranges;
		// At least two oranges are always spawned, whatever count is given.
		if( CntOranges < 2 )
		{
			CntOranges = 2;
		}

		IgnoreScoreGold = TmpIgnoreScoreGold;
		if( Mng_Wave.waveType == WaveCategory.Fever )
		{
			GoldenFruit = true;
		}
		else
		{
			GoldenFruit = false;
		}
	}

	bool OnSpawn = false;
	public bool GoldenFruit = false;
	bool IgnoreScoreGold = false;

	void CreateOrange()
	{
		Enemies_Orange TmpEnemies = Spawner_Enemies.instance.spawnerOrange.SpawnOrange( Level, Path.Spline.m_points[0].m_point, IgnoreScoreGold );
		TmpEnemies.SetPathIndex( PathIndex );
		Oranges.Add( TmpEnemies );

		// The spawn gap is the time an orange needs to cover 50 scaled pixels, so the gap in
		// distance stays the same at any speed.
		float tmpTime = 50f * Mng_Resolution.ScreenRate / TmpEnemies.MovingSpeed;
		SpawnTime = Mng_Timer.PlayTime + tmpTime;

		CntOranges--;
		if( CntOranges <= 0 )
		{
			CheckDecreaseCountOfEnemies();
			// After the last orange spawns, the portal stays open for a set delay before it is
			// hidden.
			Invoke( "HidePortal", CVEnemies.Orange_WaitingTimeClosePortal );
		}
	}

	void CheckDecreaseCountOfEnemies()
	{
		if( IsCounted == true )
		{
			Mng_Wave.DecreaseCountOfEnemies();
			IsCounted = false;
		}
	}

	void HidePortal()
	{
		if( spawnPortal != null )
		{
			spawnPortal.Hide();
		}
	}

	public void CreatePath( float TmpHeight, bool ShowPortal )
	{
		if( CountOfPathPoints == 0 )
		{
			// Unity's integer Random.Range leaves out the maximum.
			CountOfPathPoints = Random.Range( CVEnemies.OrangePath_MinHeightCount, CVEnemies.OrangePath_MaxHeightCount );
		}
		else
		{
			CountOfPathPoints -= 2;
			if( CountOfPathPoints < 4 )
			{
				CountOfPathPoints = 4;
			}
		}

		Vector3 TmpPos = Vector3.zero;
		// Splits the drop from TmpHeight to the screen bottom into equal steps: with TmpHeight 300
		// and a screen height of 600, seven points give 600 / 6 = 100 per step, so inner points
		// sit at y 200 down to -200.
		float HeightOfStep = ( TmpHeight + Screen.height * 0.5f ) / ( CountOfPathPoints - 1 );
		float WidthRate = Random.Range( CVEnemies.OrangePath_MinWidthRate, CVEnemies.OrangePath_MaxWidthRate );
		bool GoToLeft = false;
		if( Random.Range( 0f, 1f ) < 0.5f )
		{
			GoToLeft = true;
		}

		for( int i = 1; i < CountOfPathPoints - 1; i++ )
		{
			TmpPos.y = TmpHeight - HeightOfStep*i;
			if( GoToLeft )
			{
				TmpPos.x = Screen.width * Random.Range( -WidthRate, -0.1f );
			}
			else
			{
				TmpPos.x = Screen.width * Random.Range( 0.1f, WidthRate );
			}
			// Inner points switch sides each step, which gives a zigzag at least a tenth of the
			// screen width off centre.
			GoToLeft = !GoToLeft;
			TmpPos.z = 0f;
			Path.Spline.m_points[i].m_point = TmpPos;
		}
		
		Vector3 FinalPos = GetFinalPos();
		// The last point and every unused one are set to the bottom centre of the screen.
		for( int i = CountOfPathPoints - 1; i < Path.Spline.m_points.Count; i++ )
		{
			Path.Spline.m_points[i].m_point = FinalPos;
		}
		
		Path.Spline.Build();

		StartCoroutine( StartSpawnInCoroutine( ShowPortal ) );
	}

	IEnumerator StartSpawnInCoroutine( bool ShowPortal )
	{
		if( ShowPortal )
		{
			// The portal is pushed 100 units along z from the path start.
			Vector3 SpawnPos = Path.Spline.m_points[0].m_point + Vector3.forward * 100f;
			spawnPortal = (Portal)Instantiate( Resources.Load( "Prefabs/40_Play/Etc/Portal", typeof(Portal) ), SpawnPos, Quaternion.identity );
			
			Mng_Audios.instance.OneShotAudio( "Sounds/40_Play/OrangePortal", true );
			
			yield return new WaitForSeconds( CVEnemies.Orange_TimeOpenPortal );
		}
		
		CreateOrange();
		OnSpawn = true;
	}

	public void CreatePathByTargeting( List<Vector2> listPath, bool ShowPortal )
	{
		Vector3 FinalPos = GetFinalPos();
		Vector3 tmpPos = FinalPos;

		for( int i = 0; i < listPath.Count; i++ )
		{
			// Point 0 is left as set by Init; listed fractions become centred screen positions
			// from index 1 onward.
			tmpPos = new Vector3( ( listPath[i].x - 0.5f ) * Screen.width, ( listPath[i].y - 0.5f ) * Screen.height, 0f );
			Path.Spline.m_points[i+1].m_point = tmpPos;
		}
		for( int i = listPath.Count; i < Path.Spline.m_points.Count; i++ )
		{
			// The remaining points repeat the last listed point, or the bottom centre when the
			// list is empty.
			Path.Spline.m_points[i].m_point = tmpPos;
		}
		
		Path.Spline.Build();
		
		StartCoroutine( StartSpawnInCoroutine( ShowPortal ) );
	}

	void FixedUpdate()
	{
		if( OnSpawn == false )
		{
			return;
		}

		// Moving
		if( Oranges != null )
		{
			if( Oranges.Count > 0 )
			{
				for( int i = 0; i < Oranges.Count; i++ )
				{
					// Oranges that are gone, inactive or now on another path index are dropped
					// from the list, and i steps back so no entry is skipped.
					if( Oranges[i] != null && Oranges[i].gameObject.activeInHierarchy && Oranges[i].PathIndex == PathIndex )
					{
						TmpOrange = Oranges[i];
						if( TmpOrange.collider.enabled )
						{
							if( TmpOrange.IsMoving )
							{
								TmpOrange.AccumulatedDistance += TmpOrange.MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale;

								// The shared iterator is reset for each orange and advanced by
								// that orange's own distance, so many oranges can use one
								// iterator.
								Path_Iterator.SetOffset(0f);
								Path_Iterator.Iterate( TmpOrange.AccumulatedDistance );
								if( Path_Iterator.GetOffsetPercent() < 1f )
								{
									TmpOrange.SetMovingDirection( Path_Iterator.GetPosition() );
								}
								else
								{
									// Past the end of the spline the orange aims at the last
									// point.
									TmpOrange.SetMovingDirection( Path.Spline.m_points[Path.Spline.m_points.Count - 1].m_point );
								}
								TmpOrange.MoveToTargetPos();
							}
							else
							{
								TmpOrange.WaitInAttack();
							}
							TmpOrange.CheckDamagedState();
						}
					}
					else
					{
						Oranges.RemoveAt( i );
						i--;
					}
				}
			}
			else if( CntOranges <= 0 )
			{
				// The path ends only when its list is empty and no oranges are left to spawn.
				Die();
			}
		}

		// create orange
		if( CntOranges > 0 && Mng_Timer.PlayTime >= SpawnTime )
		{
			CreateOrange();
		}
	}

	public void Die()
	{
		CheckDecreaseCountOfEnemies();
		HidePortal();
		Destroy( gameObject );

	}

	Vector3 GetFinalPos()
	{
		Vector3 FinalPos = Vector3.zero;
		
		FinalPos = new Vector3( 0f, Screen.height * -0.5f, 0f );
		return FinalPos;
	}
}

public class OrangeController
{
	public Enemies_Orange enemy;
	public float AccumulatedDistance;
}
