/*
 * Drives a strawberry enemy that either flies straight across the screen or follows a Bezier path
 * it builds for itself, then dives at a final point near the bottom of the screen. The path can be
 * made in one of three ways: it can be random by difficulty, taken from a list of screen
 * fractions, or copied from another strawberry with an offset. Each of these ends in
 * CompleteCreateMyPath. FixedUpdate first flies to the path's first point, then follows the spline
 * point by point until it passes TurningPointIndex. After that it either waits with OnReadyToRush
 * set, when GroupIndex is zero or more, or rushes to FinalPos at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemies_Strawberry : EnemiesBaseAI
{
	public BezierSplineComponent Path;
	/// <summary>
	/// Walks the spline by distance; it is valid only after InitMyPath has run.
	/// </summary>
	BaseSpline.SplineIterator Path_Iterator;

	bool Rush = false;
	bool Warning = false;
	public bool OnPath = false;
	public int CurrentPointIndex = 0;
	/// <summary>
	/// The last path point the strawberry must reach before it stops following the spline.
	/// </summary>
	public int TurningPointIndex = 0;
	public bool IsHorizontal = false;
	public Vector3 FinalPos;

	public bool OnReadyToRush = false;

	public int GroupIndex;

	override public void InitListener()
	{
		Warning = false;
		Rush = false;
		CurrentPointIndex = 0;
		OnPath = false;
		OnReadyToRush = false;

		// Horizontal strawberries never use the path: they aim at the point mirrored across the
		// vertical centre line and start rushing straight away.
		if (IsHorizontal)
		{
			Path.gameObject.SetActive(false);

			Vector3 pos = transform.position;
			pos.x *= -1f;
			SetMovingDirection( pos );
			StartRush();
		}
	}

	public void SetGroupIndex( int TmpGroupIndex )
	{
		GroupIndex = TmpGroupIndex;
		OnReadyToRush = false;
	}

	void InitMyPath()
	{
		Path.gameObject.SetActive(true);

		// Detaches the path and resets its transform so the spline points are read as plain world
		// positions, not offsets from the enemy.
		Path.transform.parent = null;
		Path.transform.position = Vector3.zero;
		Path.transform.localScale = Vector3.one;
		Path_Iterator = Path.Spline.GetIterator();
		Path_Iterator.SetTransform( Path.transform );
	}

	Vector3 GetFinalPos()
	{
		return Spawner_Enemies.instance.GetRandomSpawnPosAtBottomInRect( 1f, 0.5f, 0.5f );
	}

	public void CreatePath( LevelOfDifficulty lod )
	{
		FinalPos = GetFinalPos();

		InitMyPath();

		Vector3 tmpPos = Vector3.zero;
		switch( lod )
		{
		case LevelOfDifficulty.Easy :
			tmpPos = Vector3.zero;
			// Points are centred on the screen middle, so for a 1000-pixel-wide screen x falls
			// between -400 and 400.
			tmpPos.x = Random.Range( -Screen.width * 0.4f, Screen.width * 0.4f );
			tmpPos.y = Random.Range( Screen.height * 0.15f, Screen.height * 0.2f );
			Path.Spline.m_points[1].m_point = tmpPos;

			tmpPos.x = Random.Range( -Screen.width * 0.4f, Screen.width * 0.4f );
			tmpPos.y = Random.Range( Screen.height * 0.25f, Screen.height * 0.4f );
			Path.Spline.m_points[2].m_point = tmpPos;

			// Point 0 is the current position, so the spline starts where the enemy already is.
			Path.Spline.m_points[0].m_point = TfMy.position;

			// Every unused point after the turn collapses onto FinalPos, so the spline ends in one
			// straight approach to it.
			for( int i = 3; i < Path.Spline.m_points.Count; i++ )
			{
				Path.Spline.m_points[i].m_point = FinalPos;
			}
			TurningPointIndex = 2;
			break;
		case LevelOfDifficulty.Normal :
			tmpPos = Vector3.zero;
			tmpPos.x = Random.Range( -Screen.width * 0.35f, Screen.width * 0.35f );
			tmpPos.y = Random.Range( Screen.height * 0.3f, Screen.height * 0.4f );
			Path.Spline.m_points[0].m_point = TfMy.position;
			Path.Spline.m_points[1].m_point = tmpPos;

			for( int i = 2; i < Path.Spline.m_points.Count; i++ )
			{
				Path.Spline.m_points[i].m_point = FinalPos;
			}
			TurningPointIndex = 1;
			break;
		case LevelOfDifficulty.Hard :
			tmpPos = Vector3.zero;
			tmpPos.x = Random.Range( -Screen.width * 0.35f, Screen.width * 0.35f );
			tmpPos.y = Random.Range( Screen.height * 0.2f, Screen.height * 0.3f );
			Path.Spline.m_points[0].m_point = TfMy.position;
			Path.Spline.m_points[1].m_point = tmpPos;

			for( int i = 2; i < Path.Spline.m_points.Count; i++ )
			{
				Path.Spline.m_points[i].m_point = FinalPos;
			}
			TurningPointIndex = 1;
			break;
		}

		CompleteCreateMyPath();
	}

	public void CreatePathByTargeting( List<Vector2> listPath )
	{
		InitMyPath();

		Vector3 tmpPos = GetFinalPos();
		
		Path.Spline.m_points[0].m_point = TfMy.position;
		for( int i = 0; i < listPath.Count; i++ )
		{
			// Maps 0..1 screen fractions to centred coordinates: on an 800x600 screen, (0.75, 0.5)
			// becomes (150, 0, 0).
			tmpPos = new Vector3( ( listPath[i].x - 0.5f ) * Screen.width, ( listPath[i].y - 0.5f ) * Screen.height, 0f );
			Path.Spline.m_points[i+1].m_point = tmpPos;

			if( i == listPath.Count - 1 )
			{
				// The turning index is the list position i, while the point itself was stored one
				// slot later at i+1.
				TurningPointIndex = i;
			}
		}

		// With an empty list, FinalPos keeps the random bottom position and TurningPointIndex
		// keeps its old value.
		FinalPos = tmpPos;

		for( int i = listPath.Count; i < Path.Spline.m_points.Count; i++ )
		{
			Path.Spline.m_points[i].m_point = FinalPos;
		}

		CompleteCreateMyPath();
	}

	public void CopyPath( BezierSplineComponent TmpPath, int TmpTurningPointIndex, Vector3 relativePos )
	{
		InitMyPath();

		Path.Spline.m_points[0].m_point = TfMy.position;
		for( int i = 1; i < Path.Spline.m_points.Count; i++ )
		{
			// The last point is copied as-is and not offset, so strawberries copying the same path
			// all end at the same spot.
			if( i == Path.Spline.m_points.Count - 1 )
			{
				FinalPos = TmpPath.Spline.m_points[i].m_point;
				Path.Spline.m_points[i].m_point = FinalPos;
			}
			else
			{
				Path.Spline.m_points[i].m_point = TmpPath.Spline.m_points[i].m_point + relativePos;
			}
		}
		TurningPointIndex = TmpTurningPointIndex;

		CompleteCreateMyPath();
	}

	void CompleteCreateMyPath()
	{
		Path.Spline.Build();
		// Resets the iterator to the start and advances one frame's travel, so the first aim point
		// sits just ahead of the start.
		Path_Iterator.SetOffset(0f);
		Path_Iterator.Iterate( MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale );
		SetMovingDirection( Path_Iterator.GetPosition() );
	}

	void FixedUpdate()
	{
		if( collider.enabled )
		{
			if( IsMoving )
			{
				if( !IsHorizontal )
				{
					if( OnPath )
					{
						if( !Rush )
						{
							if( !OnReadyToRush )
							{
								Path_Iterator.Iterate( MovingSpeed * Time.deltaTime * Mng_Timer.TimeScale );
								SetMovingDirection( Path_Iterator.GetPosition() );
								MoveToTargetPos();

								// A point counts as reached within 40 pixels, scaled by screen
								// rate; CurrentPointIndex starts at 0, so the first check is
								// against the start point.
								if( Vector3.Distance( TfMy.position, Path.Spline.m_points[CurrentPointIndex].m_point ) < 40f * Mng_Resolution.ScreenRate )
								{
									CurrentPointIndex++;
									if( CurrentPointIndex > TurningPointIndex )
									{
										if( GroupIndex >= 0 )
										{
											// A grouped strawberry stops here with OnReadyToRush
											// set, and FixedUpdate skips all path movement while
											// that flag stays true.
											OnReadyToRush = true;
										}
										else
										{
											PlayAudioWarning();
											StartRush();
										}
									}
								}
							}
						}
						else
						{
							SetMovingDirection( FinalPos );
							// Once rushing, it heads straight for FinalPos at a faster speed and
							// ignores the spline.
							MoveToTargetPos( CVEnemies.Strawberry_SpeedUpRate );
						}
					}
					else
					{
						SetMovingDirection( Path.Spline.m_points[0].m_point );
						MoveToTargetPos();

						if( Vector3.Distance( TfMy.position, Path.Spline.m_points[0].m_point ) < 40f * Mng_Resolution.ScreenRate )
						{
							OnPath = true;
						}
					}
				}
				else
				{
					MoveToTargetPos();
					CheckOut( 1.2f );
				}
			}
			else
			{
				WaitInAttack();
			}
			CheckDamagedState();
		}
	}

	public void StartRush()
	{
		// The guard makes repeated calls harmless, so the voice lines play only once per rush.
		if( Rush == true )
		{
			return;
		}

		Rush = true;
		Mng_Audios.instance.OneShotAudio( Mng_Text.CombineString( new string[]{ "Sounds/Voice/Enemies/Strawberry/Wow", Random.Range( 0, 3 ).ToString() } ), false );

		// Cancelling first keeps just one rush line pending, 0.25 s after the exclamation.
		CancelInvoke( "PlayAudioRush" );
		Invoke( "PlayAudioRush", 0.25f );
	}

	void PlayAudioWarning()
	{
		Mng_Audios.instance.OneShotAudio( Mng_Text.CombineString( new string[]{ "Sounds/Voice/Enemies/Strawberry/Warning", Random.Range( 0, 2 ).ToString() } ), true );
	}

	void PlayAudioRush()
	{
		Mng_Audios.instance.OneShotAudio( "Sounds/Voice/Enemies/Strawberry/Rush", true );
	}

	override public void DieListener()
	{
		// Hides the path object, which was detached from the enemy in InitMyPath.
		if( Path.gameObject != null )
		{
			Path.gameObject.SetActive(false);
		}
	}
}
