/*
 * Spawns Spine character prefabs for one main character slot and two pet slots under
 * caller-supplied parent objects, and starts a looping "idle" animation on each. Before spawning,
 * it destroys the parent's existing children, so each parent holds one character at a time. The
 * main slot remembers its last type and parent, so a repeat call with the same pair does nothing.
 * Start reparents the component under a ResolutionController and removes duplicate managers. It
 * also computes remaining upgrade pieces and plays two upgrade effects: a timed Spine effect run
 * by a coroutine, and a spawned effect prefab.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class Mng_CharacterSetting : MonoBehaviour
{
	/// <summary>
	/// -1 means nothing has been shown yet, so the first View_SATISetting call always spawns.
	/// </summary>
	private int SATIType = -1;
	private int Pet0Type = -1;
	private int Pet1Type = -1;

	private GameObject SATI;
	private GameObject Pet0;
	private GameObject Pet1;

	private static Mng_CharacterSetting s_Instance = null;
	public static Mng_CharacterSetting Instance
	{
		get
		{
			// The casts make the comparison use Unity's equality, so a destroyed instance counts
			// as null and triggers a fresh scene search; the result is null if none exists.
			if((UnityEngine.Object)s_Instance == (UnityEngine.Object)null)
			{
				s_Instance = UnityEngine.Object.FindObjectOfType(typeof(Mng_CharacterSetting)) as Mng_CharacterSetting;
			}
			return s_Instance;
		}
	}

	void Start()
	{
		ResolutionController rc = UnityEngine.Object.FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if(rc != null)
		{
			// The scale is reset to one after reparenting so the new parent's scale is not carried
			// over.
			this.transform.parent = rc.transform;
			this.transform.localScale = Vector3.one;
		}

		// Every other manager's GameObject is destroyed so this instance is the one left in the
		// scene.
		Mng_CharacterSetting[] instances = UnityEngine.Object.FindObjectsOfType(typeof(Mng_CharacterSetting)) as Mng_CharacterSetting[];
		if(instances != null && instances.Length > 1)
		{
			for(int i = 0 ; i < instances.Length ; ++i)
			{
				if(instances[i] != this)
				{
					UnityEngine.Object.Destroy(instances[i].gameObject);
				}
			}
		}
	}

	#region SATI Setting
	/// <summary>
	/// 사티 세팅
	/// </summary>
	/// <param name="parent"></param>
	public void View_SATISetting(GameObject parent)
	{
		int SATIIndex = GameData.GetSelectedSATIType();
		var isChanged = true;

		// The call is skipped only when both the type and the parent match the last call; for
		// example, type 2 shown on X, then called again with type 2 and X, spawns nothing.
		if(this.SATIType >= 0 && this.SATI != null)
		{
			if(this.SATIType == SATIIndex && parent == this.SATI)
			{
				isChanged = false;
			}
		}

		// A null parent leaves the cached type and parent untouched.
		if(isChanged && parent != null)
		{
			this.SATIType = SATIIndex;
			this.SATI = parent;

			NotSelectedMiniSATI(parent);

			#region 아이템 탭에서 사티가 장착된 상태에서 마을 이미지가 제거된 사티가 설정되어 있을 때
			// If the selected type is absent from GameData.satis, the stored selection is reset to
			// type 0 and type 0 is spawned instead.
			var isNotCollect = false;
			for (int i = 0; i < GameData.satis.Count; i++)
			{
				if (SATIIndex == GameData.satis[i].Type.get())
				{
					isNotCollect = true;
				}
			}

			if (isNotCollect == false)
			{
				PlayerPrefs.SetInt("Selected_SATI", 0);
				SATIIndex = 0;
			}
			#endregion

			GameObject SATIObject = null;
			if (SATIIndex != -1)
			{
				// For example, type 3 loads "Prefabs/40_Play/SATIs/SATI3".
				string path = string.Format("Prefabs/40_Play/SATIs/SATI{0}", SATIIndex);
				GameObject SATI = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
				SATI.layer = 31;
				SATI.transform.parent = parent.transform;
				// All spawn methods use layer 31 and a local z of -3 relative to the parent.
				SATI.transform.localPosition = new Vector3(0, 0, -3);
				SATI.transform.localRotation = Quaternion.identity;
				SATI.transform.localScale = Vector3.one;
                
                SATIObject = SATI;
			}

			// Idle
            if (SATIObject != null)
            {
                SkeletonAnimation sa = SATIObject.GetComponent<SkeletonAnimation>();
                if (sa != null)
                {
                    sa.state.SetAnimation(0, "idle", true);
                }
            }
		}
	}

	/// <summary>
	/// 특정 사티를 보여주고 싶을 때 (즉 상태와는 관계가 없을 때)
	/// </summary>
	/// <param name="mType"></param>
	/// <param name="parent"></param>
	public void View_MiniSATIForType (int mType, GameObject parent)
	{
		// Ignores all cached slot state and loads from the Pets folder by bare number; for
		// example, 5 loads "Prefabs/40_Play/Pets/5".
		NotSelectedMiniSATI(parent);

		string path = string.Format("Prefabs/40_Play/Pets/{0}", mType);
		GameObject MiniSATI = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
		MiniSATI.layer = 31;
		MiniSATI.transform.parent = parent.transform;
		MiniSATI.transform.localPosition = new Vector3(0, 0, -3);
		MiniSATI.transform.localRotation = Quaternion.identity;
		MiniSATI.transform.localScale = Vector3.one;

		// Idle
		SkeletonAnimation sa = MiniSATI.GetComponent<SkeletonAnimation>();
		if (sa != null)
		{
			sa.state.SetAnimation(0, "idle", true);
		}
	}

	/// <summary>
	/// 사티의 타입을 받아서 해당 타입의 사티를 나오게끔한다.
	/// </summary>
	/// <param name="mType"></param>
	/// <param name="parent"></param>
	public void View_SATIForType(int mType, GameObject parent)
	{
		GameObject SATIObject = null;

			// Unlike View_SATISetting, the parent's existing children are not cleared and no
			// cached state changes; -1 spawns nothing.
			if (mType != -1)
			{
				string path = string.Format("Prefabs/40_Play/SATIs/SATI{0}", mType);
				GameObject SATI = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
				SATI.layer = 31;
				SATI.transform.parent = parent.transform;
				SATI.transform.localPosition = new Vector3(0, 0, -3);
				SATI.transform.localRotation = Quaternion.identity;
				SATI.transform.localScale = Vector3.one;

				SATIObject = SATI;
			}

			// Idle
			if (SATIObject != null)
			{
				SkeletonAnimation sa = SATIObject.GetComponent<SkeletonAnimation>();
				if (sa != null)
				{
					sa.state.SetAnimation(0, "idle", true);
				}
			}
	}
	#endregion
	
	#region Mini SATI Setting
	/// <summary>
	/// 미니 사티 세팅
	/// </summary>
	/// <param name="SlotIndex"></param>
	/// <param name="parent"></param>
	public void View_MiniSATISetting(int SlotIndex, GameObject parent)
	{
		// Slot 0 and slot 1 select their own PlayerPrefs key and cached fields; any other slot
		// value leaves the key empty.
		int GameDataPetIndex = 0;
		GameObject getPetObject = null;
		string PetKeyName = string.Empty;
		bool isChanged = true;

		// 다른 페이지에서 끌어옴으로, 참조를 따로 두어야 찾기 편함.
		switch(SlotIndex)
		{
		case 0 :
			PetKeyName = "Selected_Pet0";
			GameDataPetIndex = this.Pet0Type;
			getPetObject = this.Pet0;
			break;
		case 1 :
			PetKeyName = "Selected_Pet1";
			GameDataPetIndex = this.Pet1Type;
			getPetObject = this.Pet1;
			break;
		}

		// 원본 GameData
		int originPetIndex = PlayerPrefs.GetInt(PetKeyName, -1);
		int GameDataPetType = 0;
		if (originPetIndex >= 0 && originPetIndex < GameData.pets.Count)
		{
			GameDataPetType = GameData.pets[originPetIndex].Type.get();
		}
			
		if(GameDataPetIndex >= 0 && getPetObject != null)
		{
			if(GameDataPetIndex == GameDataPetType && parent == getPetObject)
			{
				isChanged = false;
			}
		}

		if(isChanged)
		{
			// The parent is emptied even when no pet is spawned afterwards, such as when nothing
			// is stored or the index is out of range.
			NotSelectedMiniSATI(parent);

			if(parent != null && originPetIndex >= 0 && originPetIndex < GameData.pets.Count)
			{
				switch(SlotIndex)
				{
				case 0 :
					this.Pet0Type = GameDataPetType;
					this.Pet0 = getPetObject;
					break;
				case 1 :
					this.Pet1Type = GameDataPetType;
					this.Pet1 = getPetObject;
					break;
				}

				string path = string.Format("Prefabs/40_Play/Pets/{0}", GameDataPetType);
				GameObject Pet = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
				Pet.layer = 31;
				Pet.transform.parent = parent.transform;
				Pet.transform.localPosition = new Vector3(0, 0, -3);
				Pet.transform.localRotation = Quaternion.identity;
				Pet.transform.localScale = Vector3.one;

				// Idle
				SkeletonAnimation sa = Pet.GetComponent<SkeletonAnimation>();
				if (sa != null)
				{
					sa.state.SetAnimation(0, "idle", true);
				}
					
			}
		}
	}
	#endregion
	
	#region 캐릭터들 초기 설정
	/// <summary>
	/// 이 부분에서 알 수 있는 걸 정리해보면, 
	/// 캐릭터가 이미 존재 하고 있다면, 그 캐릭터는 파괴하고 캐릭터를 새로 붙인다.
	/// 이 때, 자신이 가지고 있는 타입이 같다면, 캐릭터를 다시 붙이지 않는다.
	/// </summary>
	/// <param name="target"></param>
	public void NotSelectedMiniSATI(GameObject target)
	{
		if(target != null)
		{
			// The true argument includes inactive children, and the result also contains target
			// itself, which is why target is skipped below.
			Transform[] trfs = target.GetComponentsInChildren<Transform>(true);
			
			for ( int i = 0; i < trfs.Length; ++i )
			{
				var trf = trfs[ i ];

				if(trf != null && trf.gameObject != target)
				{
					// Destroying a child also takes its descendants; Unity defers the destruction
					// to the end of the frame.
					Destroy(trf.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// 설정에서 캐릭터들 정보가 바뀌었을 때
	/// </summary>
	/// <param name="Spine_SATI"></param>
	/// <param name="Spine_MiniSATI"></param>
	/// <param name="Spine_MiniSATI2"></param>
	public void ViewSetting(GameObject Spine_SATI, GameObject Spine_MiniSATI, GameObject Spine_MiniSATI2 )
	{
		// Each slot is refreshed independently with its own change check.
		View_SATISetting(Spine_SATI);
		View_MiniSATISetting(0, Spine_MiniSATI);
		View_MiniSATISetting(1, Spine_MiniSATI2);
	}
	#endregion

	#region SATI 현재 업그레이드에 필요한 갯수
	public int SATIPieceRemainCount(int type)
	{
		int total = 0;
		int piececount = 0;

		// The total is 8 for type 1 and 12 for types 2 to 5; any other type keeps a total of 0.
		switch(type)
		{
		case 1 :
			total = 8;
			break;
		case 2 :
		case 3 :
		case 4 :
		case 5 :
			total = 12;
			break;
		}

		for(int i = 0 ; i < GameData.blueprint.Count ; ++i)
		{
			if(GameData.blueprint[i].SATIType.get() == type)
			{
				// The first matching blueprint decides; for example, type 3 with a CurrentCount of
				// 5 gives 12 - 5 = 7, and with no match the result is 0.
				piececount = total - GameData.blueprint[i].CurrentCount.get();
				break;
			}
		}

		return piececount;
	}
	#endregion

	public void SATIUpgradeAnimation(SkeletonAnimation Effect)
	{
		// Stops every coroutine on this component, including an earlier ReturnIdle, so the effect
		// restarts from the beginning.
		StopAllCoroutines ();
		StartCoroutine (ReturnIdle (Effect));
	}
	IEnumerator ReturnIdle(SkeletonAnimation Effect)
	{
		Effect.gameObject.SetActive (true);
		string animName = string.Empty;
		int SelectedSATIType = GameData.GetSelectedSATIType();
		if (SelectedSATIType != -1)
        {
            // Types 0 to 5 all map to the same animation; any other type leaves the name empty, so
            // the effect is hidden again in the same frame.
            switch (SelectedSATIType)
            {
                case 0 : animName = "idle_MaxCharge";
                    break;
                case 1 : animName = "idle_MaxCharge";
                    break;
                case 2 : animName = "idle_MaxCharge";
                    break;
                case 3: animName = "idle_MaxCharge";
                    break; 
                case 4: animName = "idle_MaxCharge";
                    break;

                case 5: animName = "idle_MaxCharge";
                    break;
            }
        }

		if (!string.IsNullOrEmpty (animName) && Effect != null)
        {
            Effect.state.SetAnimation(0, animName, false);

            // Waits the track entry's EndTime in seconds, then hides the effect.
            yield return new WaitForSeconds(Effect.state.GetCurrent(0).EndTime);
        }

        if (Effect != null)
        {
            Effect.gameObject.SetActive(false);
        }
    }

	public void PlayPetUpgradeEffect(GameObject target)
	{
		// The offset places the effect below the target and in front of it on z.
		Vector3 localposition = new Vector3 (0f, -55f, -10f);
		DestroyEffect effect = (DestroyEffect)Instantiate (Resources.Load ("Prefabs/MessageBox/Object/PetUpgradeEffect", typeof(DestroyEffect)));
		if (effect != null)
		{
			effect.transform.parent = target.transform;
			effect.transform.localPosition = localposition;
			// Init runs after parenting and positioning.
			effect.Init ();
		}
	}
}
