/*
 * Owns the pet's model and its charging effect for one slot. CreatePet loads both from Resources,
 * replacing any earlier model, starts with the effect off and plays the appear animation. The Idle
 * and AttackReady calls then turn the effect off or on along with the model's animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetController : MonoBehaviour
{
	public SkeletonPet skeletonPet;
	public SkeletonFlag skeletonFlag;

	public GameObject GO_EffectCharging;

	private void Awake()
	{
	}

	/// <summary>
	/// Unlike the animation methods, this does not check skeletonPet for null, so the model must
	/// exist first.
	/// </summary>
	public Vector3 GetPetPos()
	{
		return skeletonPet.transform.position;
	}

	public void PlayAnim_Idle()
	{
		HideEffectCharging();
		if (skeletonPet != null)
		{
			skeletonPet.Idle();
		}
	}

	public void PlayAnim_AttackReady()
	{
		ShowEffectCharging();
		if (skeletonPet != null)
		{
			skeletonPet.AttackReady();
		}
	}

	public void CreatePet(int SlotIndex, int PetType, int Properties)
	{
		if (skeletonPet != null)
		{
			Destroy(skeletonPet.gameObject);
		}

		// The prefab path ends with the pet type number, so each type needs a SkeletonPet prefab
		// under that name.
		skeletonPet = (SkeletonPet)Instantiate(Resources.Load("Prefabs/40_Play/Pets/" + PetType, typeof(SkeletonPet)), this.transform.position, Quaternion.identity);
		skeletonPet.transform.parent = this.transform;
		skeletonPet.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
		// Slot 0 is turned 180 degrees around Y, mirroring it against the other slots.
		if (SlotIndex == 0)
		{
			skeletonPet.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		}
		else
		{
			skeletonPet.transform.eulerAngles = Vector3.zero;
		}

		// With a negative Properties the old charge effect is neither destroyed nor replaced;
		// values 0 to 3 choose one of four effect prefabs.
		if (Properties >= 0)
		{
			if (GO_EffectCharging != null)
			{
				Destroy(GO_EffectCharging);
			}

			string ResName = string.Empty;
			switch (Properties)
			{
				case 0:
					{
						ResName = "Prefabs/40_Play/PetEffect/STONE_CHARGE01";
						break;
					}
				case 1:
					{
						ResName = "Prefabs/40_Play/PetEffect/ICE_CHARGE01";
						break;
					}
				case 2:
					{
						ResName = "Prefabs/40_Play/PetEffect/ELEC_CHARGE01";
						break;
					}
				case 3:
					{
						ResName = "Prefabs/40_Play/PetEffect/FIRE_CHARGE01";
						break;
					}
			}

			// Placed 50 scaled units above the controller and 10 units further along z.
			GO_EffectCharging = (GameObject)Instantiate(Resources.Load(ResName), this.transform.position + new Vector3(0.0f, 50.0f * Mng_Resolution.ScreenRate, 10.0f), Quaternion.identity);
			if (GO_EffectCharging != null)
			{
				GO_EffectCharging.transform.parent = this.transform;
			}
		}

		// The new effect stays inactive until PlayAnim_AttackReady shows it.
		HideEffectCharging();
		AppearPet();
	}

	private void ShowEffectCharging()
	{
		if (GO_EffectCharging != null)
		{
			GO_EffectCharging.SetActive(true);
		}
	}

	private void HideEffectCharging()
	{
		if (GO_EffectCharging != null)
		{
			GO_EffectCharging.SetActive(false);
		}
	}

	public void AppearPet()
	{
		StartCoroutine(AppearPetInCoroutine());
	}
	private IEnumerator AppearPetInCoroutine()
	{
		if (skeletonPet != null)
		{
			skeletonPet.Appear();
			yield return new WaitForSeconds(skeletonPet.GetAnimEndTime());
		}
	}

	public void DisappearPet()
	{
		HideEffectCharging();
		StartCoroutine(DisappearPetInCoroutine());
	}
	private IEnumerator DisappearPetInCoroutine()
	{
		if (skeletonPet != null)
		{
			skeletonPet.Disappear();
			yield return new WaitForSeconds(skeletonPet.GetAnimEndTime() + 0.25f);
		}
	}
}
