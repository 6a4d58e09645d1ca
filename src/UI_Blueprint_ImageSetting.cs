/*
 * Shows the collected blueprint pieces for one SATI type and animates pieces gained since the last
 * refresh. Refresh reads the type's record in GameData.blueprint, shows already-seen pieces at
 * once, queues new ones for RefreshAnimation, then saves CurrentAnimCount so they animate only
 * once. When the count reaches maxCount, the animation coroutine waits and calls BuySATI on the
 * parent UI_IsNotPurchaseSATI. It also clears that parent's AnimEndFlag so purchases are accepted
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Blueprint_ImageSetting : MonoBehaviour 
{
	public List<PackedSprite> Ps_Blueprints = new List<PackedSprite>();
	
	private bool LastPuzzleSettingFlag = false;
	
	private bool OnInit = false;
	
	private void Init()
	{
		for (int i = 0; i < Ps_Blueprints.Count; ++i)
		{
			Ps_Blueprints[i].gameObject.SetActive(false);
		}
		OnInit = true;
	}
	
	public void Refresh(int SATIType, int maxCount)
	{
		if (!OnInit)
		{
			Init();
		}
		
		int CurrentCount = 0;
		int CurrentAnimCount = 0;
		List<GameObject> tmp_List = new List<GameObject>();
		for (int i = 0; i < GameData.blueprint.Count; ++i)
		{
			if (GameData.blueprint[i].SATIType.get() == SATIType)
			{
				CurrentCount = GameData.blueprint[i].CurrentCount.get();
				CurrentAnimCount = GameData.blueprint[i].CurrentAnimCount.get();
				// Example with 8 pieces, CurrentAnimCount 3 and CurrentCount 5: pieces 0 to 2 show
				// now, 3 and 4 stay hidden until animated, 5 to 7 stay hidden.
				for (int j = 0; j < Ps_Blueprints.Count; ++j)
				{
					if (j < CurrentAnimCount)
					{
						Ps_Blueprints[j].gameObject.SetActive(true);
					}
					else if (CurrentAnimCount <= j && j < CurrentCount)
					{
						tmp_List.Add(Ps_Blueprints[j].gameObject);
						Ps_Blueprints[j].gameObject.SetActive(false);
					}
					else if (j >= CurrentCount)
					{
						Ps_Blueprints[j].gameObject.SetActive(false);
					}
				}
				
				// Recording the count as animated and saving at once keeps the same pieces from
				// animating again on the next refresh.
				GameData.blueprint[i].CurrentAnimCount.set(GameData.blueprint[i].CurrentCount.get() );
				break;
			}
		}
		GameData.SaveGameData();
		
		// Completion is acted on only inside RefreshAnimation, so it fires only when this refresh
		// queued at least one new piece.
		if (CurrentCount >= maxCount)	//INDEX가 1부터 시작함.
        {
            LastPuzzleSettingFlag = true;
        }
        else
        {
            LastPuzzleSettingFlag = false;
        }
		
		UIProgressBar gage = GetComponentInChildren<UIProgressBar>();
        if (gage != null)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("{0}/{1}", CurrentCount, maxCount);
            gage.Text = builder.ToString();
            gage.Value = (float)CurrentCount / (float)maxCount;
        }
		
		if (tmp_List.Count > 0)
		{
			StartCoroutine(RefreshAnimation(tmp_List));
		}
	}
	
	IEnumerator RefreshAnimation(List<GameObject> CountObj)
	{
		int count = 0;
		while (count < CountObj.Count)
		{
			CountObj[count].SetActive(true);
			// Each piece pops in at triple size and bounces to normal over 0.3 seconds, with 0.1
			// seconds between pieces.
			CountObj[count].transform.localScale = Vector3.one * 3f;
			FrequencyFunction.OneShotAudio("Sounds/UI/Main/BuyBlueprint");
			iTween.ScaleTo(CountObj[count], iTween.Hash("scale", Vector3.one, "easeType", iTween.EaseType.easeOutBounce, "time", 0.3f));
			
			yield return new WaitForSeconds(0.1f);
			
			ShakeCamera sc = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;
			if (sc != null)
			{
				sc.SetOption(4.0f, 20.0f);
				sc.StartShake(0.2f);
			}
			
			count++;
		}
		
		if (LastPuzzleSettingFlag)
		{
			LastPuzzleSettingFlag = false;
			StartCoroutine(CompleteBlueprint() );
		}
		
		// Clearing the parent's flag re-enables BuyCash and BuyGold, which return early while it
		// is set.
		UI_IsNotPurchaseSATI satuiclass = GetComponentInParent<UI_IsNotPurchaseSATI>();
		if (satuiclass != null)
		{
			satuiclass.AnimEndFlag = false;
		}
	}

	IEnumerator CompleteBlueprint()
	{
		yield return new WaitForSeconds(0.45f);
		
		UI_IsNotPurchaseSATI script = GetComponentInParent<UI_IsNotPurchaseSATI>();
		if (script != null)
		{
			script.BuySATI();
		}
	}
}
