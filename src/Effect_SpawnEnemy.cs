/*
 * Plays a teleport animation for one of three enemy groups, then hands over to the base
 * CheckDestroy. For types not listed, if pooling sets no animation and track 0 is empty, the
 * effect ends at the first check.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class Effect_SpawnEnemy : SkeletonEffectParent 
{
	#region Actions
    public void Init(EnemiesType enemyType)
    {
		switch (enemyType) {
			case EnemiesType.Apple :
			case EnemiesType.Watermelon :
			case EnemiesType.Peach :
				anim.state.SetAnimation (0, "tele_apple", false);
				break;
				
			case EnemiesType.Orange :
			case EnemiesType.Strawberry :
			case EnemiesType.Pear :
				anim.state.SetAnimation (0, "tele_manda_straw", false);
				break;
				
			case EnemiesType.Pineapple :
			case EnemiesType.AppleHard :
				anim.state.SetAnimation (0, "tele_water_pine", false);
				break;
		}
		CheckDestroy ();
    }
	#endregion
}
