/*
 * Runs a pooled two-part splash. OnActive puts both halves at the spawn point with a random z
 * rotation and a 7-second lifetime. Each fixed step moves the left and right halves in opposite
 * directions along the object's right axis until Mng_Resolution.CheckOut, with a 1.5 margin,
 * reports a half off screen, which then hides it. The whole object is parked when both halves are
 * hidden or time runs out.
 */
using UnityEngine;

public class DangerousJuice : MonoBehaviour {

	public GameObject GO_Left;
	public GameObject GO_Right;

	public float HideTime;
	public float MovingSpeed;

	void Start()
	{
		// Scaled once in Start, which runs once per object, so reuse from the pool does not
		// compound the scaling.
		MovingSpeed *= Mng_Resolution.ScreenRate;
	}

	void FixedUpdate()
	{
		if (Time.time < HideTime) 
		{
			if (GO_Left.activeInHierarchy) 
			{
				if(true == Mng_Resolution.CheckOut(GO_Left.transform.position.x,1.5f))
					OffParticle(GO_Left);
				else
					GO_Left.transform.Translate(-transform.right * Time.deltaTime * MovingSpeed, Space.World);
			}
			
			if (GO_Right.activeInHierarchy) 
			{
				if(true == Mng_Resolution.CheckOut(GO_Right.transform.position.x,1.5f))
					OffParticle(GO_Right);
				else
					GO_Right.transform.Translate(transform.right * Time.deltaTime * MovingSpeed, Space.World);
			}
		} 
		else 
		{
			OffActive ();
		}
	}

	void OffParticle(GameObject GO)
	{
		GO.SetActive(false);
		if( !GO_Left.activeInHierarchy && !GO_Right.activeInHierarchy)
		{
			OffActive();
		}
	}

	public void OnActive(Vector3 SpawnPos)
	{
		// The lifetime is absolute game time, checked against Time.time in FixedUpdate.
		HideTime = Time.time + 7.0f;

		transform.position = SpawnPos;
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, Random.Range (0.0f, 360.0f)));

		GO_Left.transform.position = SpawnPos;
		GO_Left.SetActive (true);
		GO_Right.transform.position = SpawnPos;
		GO_Right.SetActive (true);

		gameObject.SetActive (true);
	}

	public void OffActive()
	{
		// Parked far above the play area before deactivation so it cannot linger where it can be
		// seen or hit.
		transform.position = new Vector3 (0, 5000, 0);
		gameObject.SetActive (false);
	}
}
