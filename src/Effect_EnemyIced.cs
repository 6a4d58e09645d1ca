/*
 * Shows an ice overlay for an enemy. The enemy type picks a Spine animation and a scale, a random
 * skin is chosen, and the animation plays once. Hide detaches the effect and calls OffActive,
 * which clears the tracks, parks the object at y 5000 and turns it off so it can be reused.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class Effect_EnemyIced : MonoBehaviour {

	public SkeletonAnimation anim;

	#region Actions
	public void Appear(EnemiesType enemyType)
	{
		gameObject.SetActive (true);

		// Enemy types the switch does not list keep this default animation and a scale of 1.
		string animationName = "Nomal_Apple_Pear";
		float scale = 1f;
		switch (enemyType) 
		{
			case EnemiesType.Apple :
			case EnemiesType.StarFruit :
			case EnemiesType.Peach :
			case EnemiesType.Pear :
			case EnemiesType.GoldenApple :
			case EnemiesType.TutorialApple0 :
			case EnemiesType.TutorialApple1 :
				animationName = "Nomal_Apple_Pear";
				break;
				
			case EnemiesType.Orange :
			case EnemiesType.GoldenOrange :
				animationName = "Nomal_Manda";
				break;
				
			case EnemiesType.Strawberry :
			case EnemiesType.GoldenStrawberry :
				animationName = "Nomal_Straw";
				break;
	
			case EnemiesType.Pineapple :
			case EnemiesType.Watermelon :
			case EnemiesType.Kiwano :
			case EnemiesType.GoldenPineapple :
			case EnemiesType.GoldenWatermelon :
			case EnemiesType.TutorialApple2 :
			case EnemiesType.AppleHard :
				animationName = "Nomal_BigApple_Kiwano_Pine_Water";
				break;
				
			case EnemiesType.Banana :
				animationName = "Nomal_Banana";
				break;
				
			// Boss types play at double scale.
			case EnemiesType.BossApple :
			case EnemiesType.BossPear :
				animationName = "Boss_Apple_Pear";
				scale = 2f;
				break;
			case EnemiesType.BossOrange :
			case EnemiesType.BossStrawberry :
				animationName = "Boss_Manda_Straw";
				scale = 2f;
				break;
			case EnemiesType.BossPineapple :
			case EnemiesType.BossWatermelon :
				animationName = "Boss_Pine_Water";
				scale = 2f;
				break;
			case EnemiesType.BossAppleHard :
				animationName = "Boss_BigApple";
				scale = 2f;
				break;
				
			case EnemiesType.DropShipApple :
				animationName = "Ship_Apple";
				break;
			case EnemiesType.DropShipOrange :
			case EnemiesType.DropShipPineapple :
				animationName = "Ship_Manda_Pine";
				break;
			case EnemiesType.DropShipStrawberry :
				animationName = "Ship_Straw";
				break;
			case EnemiesType.DropShipWatermelon :
				animationName = "Ship_Water";
				break;
			case EnemiesType.GoldenAppleBig :
				animationName = "Nomal_BigGoldApple";
				break;
		}


		if (string.IsNullOrEmpty(animationName) == false) {

			// The scale goes on the animation child, so this object's own transform is left
			// unchanged.
			anim.transform.localScale = Vector3.one * scale;
			anim.gameObject.SetActive (true);
			
			// Integer Random.Range leaves out its upper bound, so the skin name is "1", "2" or
			// "3".
			string skinName = UnityEngine.Random.Range(1, 4).ToString();
			anim.skeleton.SetSkin(skinName);
			
			anim.state.ClearTracks ();
			anim.state.SetAnimation (0, animationName, false);
		} else {
			anim.gameObject.SetActive(false);
		}
	}

	public void Hide()
	{
		// Detaching before turning the object off keeps the parked object out of the enemy's
		// hierarchy.
		transform.parent = null;
		OffActive ();
	}

	public void OffActive()
	{
		anim.state.ClearTracks ();
		// The object is moved far off-screen before being turned off, the same way the other
		// pooled effects park themselves.
		transform.position = new Vector3 (0, 5000, 0);
		gameObject.SetActive (false);
	}

	#endregion
}
