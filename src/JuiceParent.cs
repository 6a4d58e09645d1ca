using UnityEngine;

/// <summary>
/// 냉장고 주스병. A bottle of one fruit (MyType) fills with the kills of that fruit up to the
/// bottle's size at its level (CV.GetJuiceMaxCountForLevel). Along the gauge sit three cubes: from
/// 20% full the bottle can be emptied for a bronze cube, from 50% for a silver one, full for a
/// gold one. Emptying it (ClearBottle, which MB_Refrigerator fills in) starts the next level.
/// </summary>
public class JuiceParent : MonoBehaviour
{
	public UIProgressBar Pg_Bar1;		// 병 게이지
	public UIProgressBar Pg_Bar2;		// 게이지 그림자 (같이 줄어든다)
	public PackedSprite Ps_Fruit;
	public SpriteText Fnt_Count;
	public SpriteText Fnt_Level;

	public UIButton Btn_Bronze;
	public UIButton Btn_Silver;
	public UIButton Btn_Gold;

	// 게이지 위의 큐브 표시 (MessageBox_Refrigerator.CubeValueSetting)
	public PackedSprite Ps_Bronze;
	public PackedSprite Ps_Silver;
	public PackedSprite Ps_Gold;
	public SpriteText Fnt_Bronze_Per;
	public SpriteText Fnt_Silver_Per;

	public const float BronzeRate = 0.2f;
	public const float SilverRate = 0.5f;
	public const float GoldRate = 1f;

	[HideInInspector]
	public JuiceType MyType = JuiceType.Apple;

	private GameObject NotiParent = null;

	public void SetMyType(JuiceType type)
	{
		MyType = type;
	}

	public JuiceType GetMyType()
	{
		return MyType;
	}

	/// <summary>
	/// The bottle as it is made (Mng_MainJuice): its fruit, empty until Refresh shows its state.
	/// </summary>
	public void BottleSetting()
	{
		Initialize();
	}

	/// <summary>
	/// An empty gauge with no cube to take; the buttons call this bottle's claims.
	/// </summary>
	public void Initialize()
	{
		Ps_Fruit.PlayAnim((int)MyType);

		Pg_Bar1.Value = 0f;
		Pg_Bar2.Value = 0f;
		Fnt_Count.Text = string.Empty;
		Fnt_Level.Text = string.Empty;

		SetButton(Btn_Bronze, "BronzeBtnFunction", false);
		SetButton(Btn_Silver, "SilverBtnFunction", false);
		SetButton(Btn_Gold, "GoldBtnFunction", false);
	}

	void SetButton(UIButton btn, string method, bool on)
	{
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = method;
		btn.controlIsEnabled = on;
		btn.Color = on ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	/// <summary>
	/// Shows the bottle of that fruit with killCount kills at bottle level: the gauge, the count,
	/// which cubes can be taken, and (isNoti) a "new" mark on notiParent (null keeps the last one).
	/// </summary>
	public void Refresh(JuiceType type, int killCount, int level, bool isNoti, GameObject notiParent)
	{
		MyType = type;
		if (notiParent != null)
		{
			NotiParent = notiParent;
		}

		int maxCount = CV.GetJuiceMaxCountForLevel(type, level);
		float rate = maxCount > 0 ? Mathf.Clamp01((float)killCount / (float)maxCount) : 0f;

		Ps_Fruit.PlayAnim((int)type);

		Pg_Bar1.Value = rate;
		Pg_Bar2.Value = rate;

		Fnt_Count.Text = string.Format("{0}/{1}", Mathf.Min(killCount, maxCount), maxCount);
		Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel"), level + 1);

		SetButton(Btn_Bronze, "BronzeBtnFunction", rate >= BronzeRate);
		SetButton(Btn_Silver, "SilverBtnFunction", rate >= SilverRate);
		SetButton(Btn_Gold, "GoldBtnFunction", rate >= GoldRate);

		if (MessageBox_Refrigerator.Instance != null)
		{
			MessageBox_Refrigerator.Instance.CubeValueSetting(Ps_Bronze, Ps_Silver, Ps_Gold, Fnt_Bronze_Per.gameObject, Fnt_Silver_Per.gameObject);
		}

		if (Mng_CheckNotification.Instance != null && NotiParent != null)
		{
			if (isNoti)
			{
				Mng_CheckNotification.Instance.CreateNewIcon(NotiParent, new Vector3(30f, 30f, -1f));
			}
			else
			{
				Mng_CheckNotification.Instance.DestroyNewIcon(NotiParent);
			}
		}
	}

	/// <summary>
	/// The bottle came into view: its "new" mark goes.
	/// </summary>
	public void ClearNewIcon()
	{
		if (Mng_CheckNotification.Instance != null && NotiParent != null)
		{
			Mng_CheckNotification.Instance.DestroyNewIcon(NotiParent);
		}
	}

	//-------------------------------------------------------// 큐브 받기

	public void BronzeBtnFunction()
	{
		Claim(CV.CUBE.BRONZE, BronzeRate);
	}

	public void SilverBtnFunction()
	{
		Claim(CV.CUBE.SILVER, SilverRate);
	}

	public void GoldBtnFunction()
	{
		Claim(CV.CUBE.GOLD, GoldRate);
	}

	/// <summary>
	/// Empties the bottle for the cube when it is full enough for it; nothing happens while the
	/// last claim still animates or a cube is open.
	/// </summary>
	void Claim(CV.CUBE cube, float needRate)
	{
		int maxCount = CV.GetJuiceMaxCountForLevel(MyType, GetBottleLevel());
		float rate = maxCount > 0 ? (float)GetKillCount() / (float)maxCount : 0f;
		if (rate < needRate)
			return;

		if (Mng_MainJuice.Instance != null && Mng_MainJuice.Instance.AnimFlag)
			return;

		if (Mng_Cube.Instance == null || !Mng_Cube.Instance.IsAvailableOpenCube())
			return;

		// 게이지가 줄어드는 동안 병은 이미 비워져 있다.
		if (Mng_MainJuice.Instance != null)
		{
			Mng_MainJuice.Instance.ClameAnimation(Pg_Bar1, Pg_Bar2);
		}

		Mng_Cube.Instance.Create(cube, "Refrigerator");

		ClearBottle();
	}

	/// <summary>
	/// What a claimed bottle does: MB_Refrigerator empties it (the kills of its fruit go back to 0)
	/// and raises its level.
	/// </summary>
	public virtual void ClearBottle()
	{
	}

	int GetKillCount()
	{
		switch (MyType)
		{
		case JuiceType.Apple:		return GameData.userinfo.KillAppleCount.get();
		case JuiceType.BigApple:	return GameData.userinfo.KillBigAppleCount.get();
		case JuiceType.Pear:		return GameData.userinfo.KillPearCount.get();
		case JuiceType.Orange:		return GameData.userinfo.KillOrangeCount.get();
		case JuiceType.Banana:		return GameData.userinfo.KillBananaCount.get();
		case JuiceType.Strawberry:	return GameData.userinfo.KillStrawberryCount.get();
		case JuiceType.Pineapple:	return GameData.userinfo.KillPineappleCount.get();
		case JuiceType.Watermelon:	return GameData.userinfo.KillWatermelonCount.get();
		case JuiceType.Peach:		return GameData.userinfo.KillPeachCount.get();
		}
		return 0;
	}

	int GetBottleLevel()
	{
		switch (MyType)
		{
		case JuiceType.Apple:		return GameData.userinfo.BottleLevel_Apple.get();
		case JuiceType.BigApple:	return GameData.userinfo.BottleLevel_BigApple.get();
		case JuiceType.Pear:		return GameData.userinfo.BottleLevel_Pear.get();
		case JuiceType.Orange:		return GameData.userinfo.BottleLevel_Orange.get();
		case JuiceType.Banana:		return GameData.userinfo.BottleLevel_Banana.get();
		case JuiceType.Strawberry:	return GameData.userinfo.BottleLevel_Strawberry.get();
		case JuiceType.Pineapple:	return GameData.userinfo.BottleLevel_Pineapple.get();
		case JuiceType.Watermelon:	return GameData.userinfo.BottleLevel_Watermelon.get();
		case JuiceType.Peach:		return GameData.userinfo.BottleLevel_Peach.get();
		}
		return 0;
	}
}
