/*
 * Turns slowly about the world z axis and tells each enemy entering its trigger, unless already
 * Dead, to attack the earth.
 */
using UnityEngine;

public class EarthCollider : MonoBehaviour {

	void FixedUpdate ()
	{
		transform.Rotate (Vector3.forward * Time.deltaTime, Space.World);
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if(other.CompareTag ("Enemies")) 
		{
			EnemiesBaseAI item = other.GetComponent<EnemiesBaseAI>();
			if (item != null && !item.Dead) 
			{
				item.AttackToEarth();
			}
		}
	}
}
