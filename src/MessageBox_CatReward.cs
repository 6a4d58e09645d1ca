/*
 * Popup for a returning cat's reward, with a waiting state and a reward state. ShowTimer shows the
 * cat and a countdown, which FixedUpdate redraws once per second until the return time passes.
 * FixedUpdate then rolls gold or cash and calls Init. Init fills in the reward, and Refresh pays
 * it at once via GetReward, which also schedules the cat's next return. readyReward gates
 * FixedUpdate: ShowTimer clears it and Init sets it.
 */
using UnityEngine;

public class MessageBox_CatReward : MessageBoxParent
{
	public SpriteText Fnt_Title;
	public SpriteText Fnt_BtnTxt;

	public GameObject Go_Reward;
	public GameObject Go_Timer;

	public PackedSprite Ps_Cat;
	public GameObject Reward_Gold;
	public GameObject Reward_Cash;

	public SpriteText Fnt_Timer;

	SInt reward = new SInt();
	SInt CatIndex = new SInt();

	private bool readyReward = true;

	/// <summary>
	/// Starts at 1 so the first FixedUpdate after ShowTimer redraws the timer immediately.
	/// </summary>
	private float DeltaTime = 1.0f;

	public void ShowTimer()
	{
		Show(this, BoxSize.Short);

		Go_Timer.SetActive(true);
		Go_Reward.SetActive(false);

		Fnt_Title.Text = Localization.instance.Get("UICatRewardWait");
		Fnt_BtnTxt.Text = Localization.instance.Get("UINotCompleteCat");

		int CatIndex = GameData.AvailableCatIndex();
		// A negative index means no cat is available. The CAT preference is reset to 0 and cat 0
		// is shown.
		if (CatIndex < 0)
		{
			PlayerPrefs.SetInt("CAT", 0); 
			CatIndex = 0;
		}
		Ps_Cat.PlayAnim(CatIndex);

		GameData.CheckAvailableCatTimer();

		readyReward = false;
	}

	void FixedUpdate()
	{
		if (readyReward)
			return;

		int index = GameData.AvailableCatIndex();		
		if (index >= 0)  //고양이 리턴 시간 체크
		{
			if (GameData.GetRaminTimeOfCat() < 0)  //시간이 남아있다.
			{
				// Time accumulates so the label is rebuilt about once a second rather than on
				// every fixed step.
				DeltaTime = DeltaTime + Time.deltaTime;
				if (DeltaTime >= 1)
				{
					DeltaTime = 0;
					System.TimeSpan timespan = GameData.userinfo.CatReturnTime - GameData.GetCurrentServerTime();
					try
					{
						int Hour = timespan.Hours;
						int Min = timespan.Minutes;
						int Sec = timespan.Seconds;

						string time = string.Empty;
						// TimeSpan.Hours excludes whole days. 1 h 5 min 3 s shows "1:05:03", 5 min
						// 3 s shows "05:03", and 3 s shows "00:03".
						if (Hour > 0)
						{
							time = string.Format("{0:D1}:{1:D2}:{2:D2}", Hour, Min, Sec);
						}
						else if (Hour == 0 && Min > 0)
						{
							time = string.Format("{0:D2}:{1:D2}", Min, Sec);
						}
						else
						{
							time = string.Format("00:{0:D2}", Sec);
						}

						Fnt_Timer.Text = time;

					} catch
					{
					}
				}


			} else  // 리턴시간이 지났다
			{
				readyReward = true;

				bool CatReward = true;

				// Integer Random.Range excludes its upper bound, so this yields 1 to 99. Values at
				// or below column 3 of the cat's CatRewardInfo row give gold; a column value of 70
				// gives gold on 70 of the 99 values.
				int randomCatRate = Random.Range(1,100);

				if(randomCatRate <= CV.CatRewardInfo[index,3])
				{
					CatReward = true;
				} else
				{
					CatReward = false;
				}

				Init(index, CatReward);
			}
		} 
	}

	public void Init(int catIndex, bool TrueIsGoldFalseIsCash)
	{
		readyReward = true;

		Go_Timer.SetActive(false);
		Go_Reward.SetActive(true);
		Fnt_Title.Text = Localization.instance.Get("UICatReward");
		Fnt_BtnTxt.Text = Localization.instance.Get("UIThanksCat");
		CatIndex.set(catIndex);
		if (TrueIsGoldFalseIsCash)
		{
			Refresh(catIndex, 1);
		} else
		{
			Refresh(catIndex, 0);
		}
		Show(this, BoxSize.Short);
	}

	private void Refresh(int index, int flag)
	{		
		Ps_Cat.PlayAnim(index);
		GameObject targetObj = Reward_Gold;

		switch (flag)
		{
			//cash
		case 0:
			{
				Reward_Gold.SetActive(false);
				Reward_Cash.SetActive(true);
				targetObj = Reward_Cash;
			}
			break;
			//gold
		case 1:
			{
				Reward_Gold.SetActive(true);
				Reward_Cash.SetActive(false);
				targetObj = Reward_Gold;
			}
			break;
		}

		foreach (SpriteText spriteText in targetObj.GetComponentsInChildren<SpriteText>())
		{
			// Only children whose name has Count after the first underscore receive the amount.
			if (spriteText.name.Split('_')[1].Equals("Count") == true)
			{
				reward.set(Reward (index, flag));
				spriteText.Text = reward.get().ToString();
			}
		}

		// The reward is paid as soon as it is shown, not when the button is pressed.
		GetReward();
	}

	/// <summary>
	/// Reward
	/// </summary>
	private int Reward(int catIndex, int flag)
	{
		int rewards = 0;
		if (flag == 1)
		{
			//내 보상
			rewards = Random.Range(CV.CatRewardInfo[catIndex, 0], CV.CatRewardInfo[catIndex, 1]);
		} else
		{
			//cash보상
			rewards = CV.CatRewardInfo[catIndex, 2];
		}
		return rewards;
	}

	/// <summary>
	/// GetReward
	/// </summary>
	private void GetReward()
	{

		if (readyReward)
		{
			int goldValue = 0;
			int cashValue = 0;
			
			// The payout type is chosen here by amount, not by flag. Amounts at or below
			// CatRewardInfo[7, 2] are paid as cash and larger ones as gold.
			if (reward.get() <= CV.CatRewardInfo[7, 2])
			{
				if (Mng_Wallet.Instance != null)
					Mng_Wallet.Instance.GetCash(reward.get(), true);
				cashValue = reward.get();

				KochavaManager.CheckKochava_GetCash("Cat Reward", reward.get());
			}else
			{
				if (Mng_Wallet.Instance != null)
					Mng_Wallet.Instance.GetGold(reward.get(), 0, true);

				KochavaManager.CheckKochava_GetGold("Cat Reward", reward.get());

				//Kochava catReward 다이아로 주는건 안줌
				string txt = "CAT" + CatIndex.get();
				string Name = Localization.instance.Get(txt);
				KochavaManager.CheckKochava_GetCatReward(Name);
				goldValue = reward.get();
			}

			// Schedules the next return through Mng_Cat when it exists, otherwise directly in
			// GameData.
			if (Mng_Cat.Instance != null)
				Mng_Cat.Instance.SetCatReturnTime(CatIndex.get());
			else
				GameData.SetCatRuturnTime(CatIndex.get());
			
			if (Mng_CheckNotification.Instance != null)
			{
				// Cat checks restart only when scene 2 is loaded; notification 1 is cleared either
				// way.
				if (Application.loadedLevel == 2)
					Mng_CheckNotification.Instance.StartCatCheck();
				Mng_CheckNotification.Instance.UnNotification(1);
			}
		}
	}

	/// <summary>
	/// Click_BtnDie
	/// </summary>
	private void Click_BtnDie()
	{
		if (BackButtonManager.Instance != null)
			BackButtonManager.Instance.RemoveFinalStack(gameObject);


		Off();
	}

	/// <summary>
	/// Pop Up 꺼질때 처리하는 부분
	/// </summary>
	public override void DieListener()
	{
		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.RenewGoldCash ();

		// Clears Mng_Cat's ready-reward state, then destroys the popup object instead of scaling
		// it down.
		if (Mng_Cat.Instance != null)
			Mng_Cat.Instance.SetReadyRewardState(false);

		Destroy(this.gameObject);
	}
}
