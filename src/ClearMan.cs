/*
 * While the game is playing it spins about the world x axis at 100 degrees per second; any
 * EatingItem or enemy entering its trigger is killed, enemies with Die(0.0f).
 */
using UnityEngine;

public class ClearMan : MonoBehaviour {

	void FixedUpdate ()
	{
		if( GameManager.gameState != GameState.Play )
			return;

		transform.Rotate (Vector3.right * Time.deltaTime * 100, Space.World);
	}

	void OnTriggerEnter (Collider other) 
	{	
		if (other.CompareTag ("EatingItems")) 
		{
			EatingItem item = other.GetComponent<EatingItem>();
			if(item != null) item.Die ();
		} 
		else if(other.CompareTag ("Enemies")) 
		{
			EnemiesBaseAI enemy = other.GetComponent<EnemiesBaseAI>();
			if(enemy != null) enemy.Die (0.0f);
		}
	}
}
