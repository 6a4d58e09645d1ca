using UnityEngine;

/// <summary>
/// 안내 화살표. Bobs up and down over what it points at (the pet arrows of the team setup,
/// Prefabs/PetGuideArrow); UI_SetReady_SATIMiniSATI finds, shows, hides and removes the markers by
/// this component.
/// </summary>
public class PingPongButton : MonoBehaviour
{
	// 움직이는 거리 (로컬 y)
	public float Distance = 10f;
	// 한 번 오르내리는 데 걸리는 시간 (초)
	public float Period = 0.8f;

	private Vector3 BasePosition;
	private float ElapsedTime = 0f;

	void Start()
	{
		BasePosition = transform.localPosition;
	}

	void Update()
	{
		ElapsedTime += Time.deltaTime;

		float speed = (Period > 0f) ? (2f * Distance / Period) : 0f;
		float offset = Mathf.PingPong(ElapsedTime * speed, Distance);

		transform.localPosition = new Vector3(BasePosition.x, BasePosition.y + offset, BasePosition.z);
	}
}
