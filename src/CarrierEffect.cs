/*
 * Flies a carrier along a random four-point Bezier path from where an object spawned to the first
 * active score label, shrinking it on the way, then adds a score and destroys itself. Init must
 * run first. It scales the speeds to the screen, builds the path through CreatePath, makes a
 * colored Carrier prefab chosen by carrier type, and puts the passed object under it. FixedUpdate
 * then moves the spline iterator and the distance counter each physics step, and steers Tf_Carrier
 * toward the iterator's position. It calls Finish once the carrier is within a screen-scaled 40
 * units of FinalPos.
 */
using UnityEngine;

public class CarrierEffect : MonoBehaviour {

	#region Variables

	// 경로. 컴포넌트가 담긴 객체를 연결하도록.
	public BezierSplineComponent Path;
	
	/// <summary>
	/// Created in InitPath and moved forward in CreatePath and in every FixedUpdate, so FixedUpdate
	/// depends on Init having built it.
	/// </summary>
	private BaseSpline.SplineIterator Path_Iterator;

	public Transform Tf_Carrier;

	// 경로를 따라서 이동하면서 누적된 이동거리
	public float AccumulatedLength;

	// 캐리어가 이동하는 등속 운동의 속력.
	public float MovingSpeed;
	// 가속도
	public float AccelerateSpeed;

	// 캐리어가 이동하는 방향벡터
	private Vector3 MovingDirection;

	// 최종적으로 도달해야 하는 목표 위치.
	private Vector3 FinalPos;

	private CarrierType carrierType;

	private Carrier carrier;

	/// <summary>
	/// Holds the value passed to Init until Finish hands it to the score manager.
	/// </summary>
	private SInt carrierValue = new SInt();

	#endregion

	#region Initions

	public void Init(CarrierType TmpCarrierType, 
	                 int TmpCarrierValue, 
	                 GameObject TmpGO, 
	                 PackedSprite PS, 
	                 SpriteText Lbl) {
		carrierType = TmpCarrierType;
		carrierValue.set(TmpCarrierValue);

		// The speeds are scaled in place, so each call to Init multiplies them by ScreenRate
		// again.
		MovingSpeed *= Mng_Resolution.ScreenRate;
		AccelerateSpeed *= Mng_Resolution.ScreenRate;

		Vector3 spawnPosition = TmpGO.transform.position;
		// z is set to 0 so the spawn point shares the plane of FinalPos, which GetFinalPos also
		// sets to z 0.
		spawnPosition.z = 0f;
		CreatePath(spawnPosition);

		Tf_Carrier.position = spawnPosition;

		// Carrier Create
		string strPath = string.Empty;
		// Any carrier type not listed here leaves strPath empty.
		switch (TmpCarrierType) {
			case CarrierType.ComboPet:
			case CarrierType.ScoreRemainShot:
			case CarrierType.ScoreRemainShip:
				strPath = "Prefabs/40_Play/Etc/Carrier_Green";
				break;

			case CarrierType.ComboShaker:
			case CarrierType.ScoreRemainHealth:
				strPath = "Prefabs/40_Play/Etc/Carrier_Blue";
				break;

			case CarrierType.ComboDanger:
				strPath = "Prefabs/40_Play/Etc/Carrier_Red";
				break;
		}
		carrier = (Carrier)Instantiate(Resources.Load(strPath, typeof(Carrier)), Tf_Carrier.position, Quaternion.identity);
		if (carrier != null) {
			carrier.Init ();
			carrier.PS = PS;
			carrier.Lbl = Lbl;
			carrier.transform.parent = Tf_Carrier;
			carrier.transform.localPosition = Vector3.zero;
			// The passed object becomes a child of the carrier at local z -2, so it travels with
			// Tf_Carrier from now on.
			TmpGO.transform.parent = carrier.transform;
			TmpGO.transform.localPosition = new Vector3(0f, 0f, -2f);
		}
	}

	private void InitPath() {
		transform.position = Vector3.zero;
		transform.localScale = Vector3.one;

		Path_Iterator = Path.Spline.GetIterator ();

		Path_Iterator.SetTransform(Path.transform);
	}

	/// <summary>
	/// Creates the path.
	/// 
	/// 캐리어가 곡선 형태로 UI쪽으로 날아가도록 만드는 메소드.
	/// 
	/// 시작점은 넘겨받았다.
	/// </summary>
	/// <param name="SpawnPos">Spawn position.</param>
	void CreatePath(Vector3 SpawnPos) {
		InitPath ();

		// 제어점의 높이값을 정해준다.
		int HeightTableIndex;
		// Picks the control-point layout from the screen band the spawn is in. For a screen 1080
		// high, GetHeight(0.33) is about -184 and GetHeight(0.66) is about 173. The bottom band
		// gets layout 0, the middle band gets 0 or 1 at even odds, and the top band gets 2.
		if (SpawnPos.y <= GetHeight (0.33f)) {
			// 데드 플레이스
			HeightTableIndex = 0;
		}else if(SpawnPos.y <= GetHeight (0.66f)) {
			if (Random.Range(0f, 1f) < 0.5f) {
				HeightTableIndex = 0;
			}else {
				HeightTableIndex = 1;
			}
		}else {
			HeightTableIndex = 2;
		}

		// 목표 지점을 지정해준다. 
		FinalPos = GetFinalPos ();

		// 상하로 자연스럽게 움직이도록.
		Path.Spline.m_points [0].m_point = SpawnPos;

		// Points 0 and 3 are the curve's ends, and points 1 and 2 are the control points set
		// below.
		Path.Spline.m_points [3].m_point = FinalPos;
		// 첫 번째, 두 번째 Point를 정해준다.
		
		Vector3 tmpControlPoint = Vector3.zero;
		// The signed vertical distance from spawn to target, which layouts 0 and 1 split into
		// steps.
		float HeightGap = FinalPos.y - SpawnPos.y;
		int HeightRate = 1;
		switch (HeightTableIndex) {
			// Layout 0 puts the control points at one third and two thirds of the climb, at 20–40%
			// of the screen width on opposite sides of x 0, which makes an S-shaped curve. For
			// example, with spawn y -300 and target y 450 the step is 250, so the points sit at y
			// -50 and y 200.
			case 0 : 
				HeightGap /= 3f;
				if (Random.Range(0f, 1f) < 0.5f) {
					HeightRate = -1;
				}
				tmpControlPoint = Vector3.zero;
				tmpControlPoint.x = Random.Range(Screen.width * 0.2f, Screen.width * 0.4f) * HeightRate;
				tmpControlPoint.y = SpawnPos.y + HeightGap;
				Path.Spline.m_points[1].m_point = tmpControlPoint;
				HeightRate *= -1;

				tmpControlPoint = Vector3.zero;
				tmpControlPoint.x = Random.Range(Screen.width * 0.2f, Screen.width * 0.4f) * HeightRate;
				tmpControlPoint.y = SpawnPos.y + (HeightGap * 2f);
				Path.Spline.m_points[2].m_point = tmpControlPoint;
				break;
			// Layout 1 puts one control point halfway up, at any x within ±40% of the width. Point
			// 2 equals FinalPos, so the curve ends straight into the target.
			case 1 :
				HeightGap /= 2f;
				tmpControlPoint = Vector3.zero;
				tmpControlPoint.x = Random.Range(-Screen.width * 0.4f , Screen.width * 0.4f);
				tmpControlPoint.y = SpawnPos.y + HeightGap;
				Path.Spline.m_points[1].m_point = tmpControlPoint;
				Path.Spline.m_points[2].m_point = FinalPos;
				break;
			case 2 :
				// Layout 2 ignores the target for height and puts the control point halfway
				// between the spawn and y 0. A spawn at y 400 gets a control point at y 200, so
				// carriers from the top dip toward the middle first.
				HeightGap = SpawnPos.y;
				HeightGap /= 2f;
				tmpControlPoint = Vector3.zero;
				tmpControlPoint.x = Random.Range(-Screen.width * 0.4f , Screen.width * 0.4f);
				tmpControlPoint.y = SpawnPos.y - HeightGap;
				Path.Spline.m_points[1].m_point = tmpControlPoint;
				Path.Spline.m_points[2].m_point = FinalPos;
				break;
		}

		// Must run after all four points are set, because FixedUpdate reads Spline.Length from the
		// built curve.
		Path.Spline.Build ();
		
		// The iterator restarts at the curve's start and moves one step ahead, so the first
		// direction points along the path.
		Path_Iterator.SetOffset (0f);
		Path_Iterator.Iterate (MovingSpeed * Time.deltaTime);
		
		SetMovingDirection (Path_Iterator.GetPosition());
	}

	/// <summary>
	/// Maps a fraction of screen height to a y that is 0 at mid-screen; 0.5 gives 0 and 1 gives
	/// half the height.
	/// </summary>
	float GetHeight(float TmpRate) {
		return (TmpRate - 0.5f) * Screen.height;
	}



	/// <summary>
	/// Gets the end pos.
	/// 
	/// 최종적으로 캐리어가 도달해야 할 지점을 넘겨주는 메소드.
	/// </summary>
	/// <returns>The end position.</returns>
	Vector3 GetFinalPos() {
		Vector3 pos = Vector3.zero;
		
		switch (carrierType) {
			case CarrierType.ComboPet:
			case CarrierType.ComboShaker:
			case CarrierType.ComboDanger:
			case CarrierType.ScoreRemainHealth:
			case CarrierType.ScoreRemainShot:
			case CarrierType.ScoreRemainShip:
				// Takes the first score label that is active in the hierarchy. If none is active,
				// pos stays at the origin.
				for (int i=0; i<Mng_Score.instance.Lbl_Score.Length; i++) {
					if (Mng_Score.instance.Lbl_Score[i].gameObject.activeInHierarchy) {
						pos = Mng_Score.instance.Lbl_Score[i].transform.position;
						break;
					}
				}
				break;
		}

		pos.z = 0f;

		return pos;
	}

	#endregion

	#region Standards

	void FixedUpdate() {
		// Speed grows linearly with the screen-scaled acceleration, so each step covers more of
		// the path.
		MovingSpeed += AccelerateSpeed * Time.deltaTime;

		// 실제 캐리어의 위치를 갱신해주기.
		Path_Iterator.Iterate (MovingSpeed * Time.deltaTime);
		// Counts the same distance the iterator moved, which is what the shrink below measures
		// against.
		AccumulatedLength += MovingSpeed * Time.deltaTime;
		SetMovingDirection (Path_Iterator.GetPosition());
		MoveToTargetPos ();

		// 캐리어의 크기가 점점 작아지도록. 경로를 이용한다.
		float CurrentScale = (Path.Spline.Length - AccumulatedLength) / Path.Spline.Length;
		carrier.SetSize (CurrentScale);

		// 캐리어와 목표지점 거리가 얼마나 가까워지면 끝났다고 판단할 것인가!!
		if (Vector3.Distance (Tf_Carrier.position, FinalPos) < 40f * Mng_Resolution.ScreenRate) {
			Finish ();
		}
	}

	void SetMovingDirection(Vector3 TmpTargetPos) {
		// Z값은 Tf_Carrier의 원래 z값을 유지해줌.
		TmpTargetPos.z = Tf_Carrier.position.z;
		
		// Because the target's z is copied from the carrier, the direction only has x and y parts.
		MovingDirection = TmpTargetPos - Tf_Carrier.position;
		MovingDirection.Normalize ();
	}
	
	void MoveToTargetPos() {
		// A speed of zero or below, which a negative acceleration could give, skips the move.
		if (MovingSpeed > 0f) {
			// Translate moves along Tf_Carrier's local axes by default.
			Tf_Carrier.Translate(MovingDirection * Time.deltaTime * MovingSpeed);
		}
	}

	#endregion

	#region Actions

	void Finish() {
		Mng_Score.instance.PunchLblScore (0.5f);
		Mng_Score.instance.LightLblScore (carrierType);
		
		// ComboPet only gets the label punch, the light and the sound; it adds no score.
		switch (carrierType) {
			case CarrierType.ComboPet:
				break;
			case CarrierType.ComboShaker:
				Mng_Score.instance.AddShakerScore (carrierValue.get());
				break;
			case CarrierType.ComboDanger:
				Mng_Score.instance.AddDangerScore (carrierValue.get());
				break;
			case CarrierType.ScoreRemainHealth:
			case CarrierType.ScoreRemainShot:
			case CarrierType.ScoreRemainShip:
				Mng_Score.instance.AddEtcScore (carrierValue.get());
				break;
		}
		
		Mng_Audios.instance.OneShotAudio ("Sounds/40_Play/UI/CarrierEnd");

		// Destroy takes effect later, so turning the component off first stops another FixedUpdate
		// in the same frame from calling Finish again.
		enabled = false;
		Destroy(this.gameObject);
	}

	#endregion


	
}
