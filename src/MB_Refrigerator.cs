/*
 * Shows one juice bottle's progress. Init reads the kill count and bottle level for MyType from
 * user data, decides from a per-type PlayerPrefs key whether to flag a notice, and passes
 * everything to Refresh. ClearBottle resets the kill count, raises the bottle level, redraws with
 * zero kills and resets the key.
 */
using UnityEngine;

public class MB_Refrigerator : JuiceParent
{
    public void Init(GameObject notiParent)
    {
        Initialize();

        // The key is "JuiceNoti" followed by the enum's integer value, for example JuiceNoti3 for
        // the type whose value is 3. ClearBottle builds the same key.
        string juiceNotiKey = string.Format("JuiceNoti{0}", (int)MyType);

        // 몇 마리 죽였는지 가져옴.
        int killCount = 0;
        int MyCurGage = 0;

        // 내꺼의 레벨 정보를 가져옴.
        switch (MyType)
        {
            case JuiceType.Apple:
                killCount = GameData.userinfo.KillAppleCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Apple.get();
                break;
            case JuiceType.BigApple:
                killCount = GameData.userinfo.KillBigAppleCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_BigApple.get();
                break;
            case JuiceType.Pear:
                killCount = GameData.userinfo.KillPearCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Pear.get();
                break;
            case JuiceType.Orange:
                killCount = GameData.userinfo.KillOrangeCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Orange.get();
                break;
            case JuiceType.Strawberry:
                killCount = GameData.userinfo.KillStrawberryCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Strawberry.get();
                break;
            case JuiceType.Pineapple:
                killCount = GameData.userinfo.KillPineappleCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Pineapple.get();
                break;
            case JuiceType.Watermelon:
                killCount = GameData.userinfo.KillWatermelonCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Watermelon.get();
                break;
            case JuiceType.Banana:
                killCount = GameData.userinfo.KillBananaCount.get();
                MyCurGage = GameData.userinfo.BottleLevel_Banana.get();
                break;
        }

        bool IsNoti = false;

        // 레벨업이 완료됬는지 체크한다.
        if (PlayerPrefs.GetInt(juiceNotiKey, 0) == 1)
        {
            IsNoti = true;
            PlayerPrefs.SetInt(juiceNotiKey, -1);
        }

        // 할일을 다했지만 이미 보상을 받은 상태인지.
        if (PlayerPrefs.GetInt(juiceNotiKey, 0) == 2)
        {
            IsNoti = true;
            PlayerPrefs.SetInt(juiceNotiKey, -2);
        }

        // 조건을 만족했지만 아직 보상을 받지는 않았다면.
        if (PlayerPrefs.GetInt(juiceNotiKey, 0) == 3)
        {
            IsNoti = true;
        }

        Refresh(MyType, killCount, MyCurGage, IsNoti, notiParent);
    }
    
    public override void ClearBottle()
    {
        // Kills are reset before the level-up, so the Refresh call's 0 kills and its level from
        // GetMyBottleLevel match the stored data. The notice is cleared with a null parent. The
        // key returns to 0, so Init shows no notice until the key is set again.
        CountReset();
        //레벨업
        GameData.userinfo.BottleLevelUp(MyType);
        Refresh(MyType, 0, GetMyBottleLevel(), false, null);

        string juiceNotiKey = string.Format("JuiceNoti{0}", (int)MyType);
        PlayerPrefs.SetInt(juiceNotiKey, 0);
    }
    
    private int GetMyBottleLevel()
    {
        // Uses the same type-to-field mapping as Init. Types not in the switch return 0.
        int count = 0;

		// 보틀 레벨을 가져옴.
		switch(MyType)
		{
		case JuiceType.Apple:
			count = GameData.userinfo.BottleLevel_Apple.get();
			break;
		case JuiceType.BigApple:
			count = GameData.userinfo.BottleLevel_BigApple.get();
			break;
		case JuiceType.Pear:
			count = GameData.userinfo.BottleLevel_Pear.get();
			break;
		case JuiceType.Orange:
			count = GameData.userinfo.BottleLevel_Orange.get();
			break;
		case JuiceType.Banana:
			count = GameData.userinfo.BottleLevel_Banana.get();
			break;
		case JuiceType.Strawberry:
			count = GameData.userinfo.BottleLevel_Strawberry.get();
			break;
		case JuiceType.Pineapple:
			count = GameData.userinfo.BottleLevel_Pineapple.get();
			break;
		case JuiceType.Watermelon:
			count = GameData.userinfo.BottleLevel_Watermelon.get();
			break;
		}

        return count;
    }
    
    private void CountReset()
    {
		// 죽인 수를 초기화함.
		switch(MyType)
		{
		case JuiceType.Apple:
            GameData.userinfo.KillAppleCount.set(0);
			break;
		case JuiceType.BigApple:
            GameData.userinfo.KillBigAppleCount.set(0);
			break;
		case JuiceType.Pear:
            GameData.userinfo.KillPearCount.set(0);
			break;
		case JuiceType.Orange:
            GameData.userinfo.KillOrangeCount.set(0);
			break;
		case JuiceType.Banana:
            GameData.userinfo.KillBananaCount.set(0);
			break;
		case JuiceType.Strawberry:
            GameData.userinfo.KillStrawberryCount.set(0);
			break;
		case JuiceType.Pineapple:
            GameData.userinfo.KillPineappleCount.set(0);
			break;
		case JuiceType.Watermelon:
            GameData.userinfo.KillWatermelonCount.set(0);
			break;
		}
    }
}
