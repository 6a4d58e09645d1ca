/*
 * Opens a bronze, silver or gold cube: one random roll picks a reward category, a Set* or *Seed
 * method grants the reward and records what was won, and EffectStart saves the game and spawns the
 * opening effect. The reward is passed from the grant step to the effect through three fields:
 * itemkind, itemvalue and itemValue2. Categories that are locked behind a tutorial flag, or have
 * nothing left to give, fall back to GoldenSeed, which replaces the reward with gold for the same
 * cube level. A Create call does the whole sequence at once. IsAvailableOpenCube returns false
 * while the last spawned effect object still exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mng_Cube : MonoBehaviour
{
    /// <summary>
    /// Cached by Instance on first access so that later reads skip the scene search.
    /// </summary>
    private static Mng_Cube _instance;
    bool IsWait;

    /// <summary>
    /// These are the itemkind codes that have names. The other codes (0, 1, 2, 3, 6, 7 and 9) are
    /// written as literals in the grant methods, and all of them are passed to Effect_Cube.Init.
    /// </summary>
    const int Elec_Gold = 11;
    const int Cash = 4;
    const int C_Ticket = 8;
    const int R_Ticket = 5;
	const int Elec = 10;
	/// <summary>
	/// Scratch state for the reward being granted. A Set* method writes it during one Create, and
	/// EffectStart reads it. itemValue2 carries the extra detail, such as a furniture index, item
	/// quantity or battery tier.
	/// </summary>
	int itemkind;
	int itemvalue;
    int itemValue2;
	/// <summary>
	/// Set to the last effect instance spawned. IsAvailableOpenCube tests it against null.
	/// </summary>
	private GameObject cube;
    public static Mng_Cube Instance
    {
        get
        {
            // The lookup repeats while no Mng_Cube exists in the scene, and once one is found the
            // result is cached.
            if (_instance == null)
                _instance = FindObjectOfType(typeof(Mng_Cube)) as Mng_Cube;
            return _instance;
        }
    }

    void Start()
    {
        // Moves the manager under the ResolutionController, if there is one, and resets the local
        // scale so that the parent's scale does not stretch it.
        ResolutionController res = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
        if (res != null)
        {
            this.transform.parent = res.transform;
            this.transform.localScale = Vector3.one;
        }
        // Destroys the game object of every other Mng_Cube found, so the remaining one is the
        // instance this object represents.
        Mng_Cube[] mng = FindObjectsOfType(typeof(Mng_Cube)) as Mng_Cube[];
        if (mng != null && mng.Length > 1)
        {
            for (int i = 0; i < mng.Length; ++i)
            {
                if (mng[i] != this)
                {
                    Destroy(mng[i].gameObject);
                }
            }
        }
    }


    // Cube의 int값을 입력받고 타입 분류해서 출력
    public void Create(CV.CUBE index, bool isWait)
    {
        // This value is stored so that EffectStart can pass it on to Effect_Cube.Init after the
        // tier method returns.
        IsWait = isWait;
        itemvalue = 0;
        // Random.Range with integers excludes its upper bound, so randNum is 1 to 9999 and randPro
        // is 0.01 to 99.99. For example, 4581 becomes 45.81, which in Bronze lands just above the
        // first threshold of 45.8.
        int randNum = UnityEngine.Random.Range(1, 10000);
        float randPro = (float)randNum / 100f;
        switch (index)
        {
            case CV.CUBE.BRONZE:
                Bronze(randPro);
                break;
            case CV.CUBE.SILVER:
                Silver(randPro);
                break;
            case CV.CUBE.GOLD:
                Gold(randPro);
                break;
        }

        // The cube counter is increased after the tier method has already run EffectStart and
        // saved game data. Any CUBE value other than the three tiers grants nothing but is still
        // counted.
        PlayerRecord record = RecordManager.GetRecord();
        record.CountGetCube++;
        RecordManager.SetRecord(record);
    }

    public void Create(CV.CUBE index)
    {
        // Cubes opened through this overload never ask the effect to wait.
        IsWait = false;
        itemvalue = 0;
        int randNum = UnityEngine.Random.Range(1, 10000);
        float randPro = (float)randNum / 100f;
        switch (index)
        {
            case CV.CUBE.BRONZE:
                Bronze(randPro);
                break;
            case CV.CUBE.SILVER:
                Silver(randPro);
                break;
            case CV.CUBE.GOLD:
                Gold(randPro);
                break;
        }

        PlayerRecord record = RecordManager.GetRecord();
        record.CountGetCube++;
        RecordManager.SetRecord(record);
    }

    public void Create(string key)
    {
    }

    public void Create(CV.CUBE index, string location)
    {
        // IsWait is not assigned here, so the effect uses the value left by the previous Create
        // call.
        itemvalue = 0;
        int randNum = UnityEngine.Random.Range(1, 10000);
        float randPro = (float)randNum / 100f;
        switch (index)
        {
            case CV.CUBE.BRONZE:
                Bronze(randPro);
                break;
            case CV.CUBE.SILVER:
                Silver(randPro);
                break;
            case CV.CUBE.GOLD:
                Gold(randPro);
                break;
        }
        // Passes the caller's location string and the tier's enum name to a static reporting call
        // after the reward has been granted.
        KochavaManager.CheckKochava_GetCube(location, index.ToString());

        PlayerRecord record = RecordManager.GetRecord();
        record.CountGetCube++;
        RecordManager.SetRecord(record);
    }


    private void GoldenSeed(int cubeLevel)
    {
        // cubeLevel is 0, 1 or 2 for bronze, silver or gold. Any other value grants nothing.
        switch (cubeLevel)
        {
            case 0:
                SetGold(CV.BronzeCubeProbGold_Detail, CV.BronzeGolds);
                break;
            case 1:
                SetGold(CV.SilverCubeProbGold_Detail, CV.SilverGolds);
                break;
            case 2:
                SetGold(CV.GoldCubeProbGold_Detail, CV.GoldGolds);
                break;
        }
    }

    private void GemSeed(int cubeLevel)
    {
        switch (cubeLevel)
        {
            case 0:
                // A single bucket of 100 always contains randPro, which ranges from 0 to 99, so a
                // bronze gem roll always pays BronzeCashs[0].
                float[] cash = {100f};
                SetCash(cash, CV.BronzeCashs);
                break;
            case 1:
                SetCash(CV.SilverCubeProbCash_Detail, CV.SilverCashs);
                break;
            case 2:
                SetCash(CV.GoldCubeProbCash_Detail, CV.GoldCashs);
                break;
        }
    }

    private void SetGold(float[] ProbArray, int[] itemArray)
    {
        itemkind = Elec_Gold;
        // This is an integer from 0 to 99, compared against the cumulative bucket edges built
        // below.
        int randPro = UnityEngine.Random.Range(0, 100);

		List<float> layer_Array = new List<float>();
		layer_Array.Add (0.0f);
		float cd = 0.0f;

		// The loop turns the per-bucket percentages into edges. For example, {50, 30, 20} becomes
		// 0, 50, 80, 100.
		for (int i = 0; i < ProbArray.Length; ++i) {
			cd = cd + ProbArray[i];
			layer_Array.Add (cd);
		}

		// Picks the bucket where edge[i] <= randPro < edge[i+1]. With the edges above, randPro 65
		// selects bucket 1. If the percentages add up to less than 100 and randPro is higher than
		// the total, itemvalue keeps the 0 that Create set.
		for (int i = 0; i < layer_Array.Count-1; ++i) {
			if(randPro >= layer_Array[i] && randPro < layer_Array[i+1]){
                // The gold amount is randomized to about ±20% of the table value, with the upper
                // bound excluded. For example, a table value of 100 gives Range(80, 120), which is
                // 80 to 119.
                itemvalue = UnityEngine.Random.Range((int)(itemArray[i] * 0.8f), (int)(itemArray[i] * 1.2f));
			}
		}

        GetGold();
    }

    private void SetCash(float[] ProbArray, int[] itemArray)
    {
        itemkind = Cash;
        int randPro = UnityEngine.Random.Range(0, 100);

        List<float> layer_Array = new List<float>();
        layer_Array.Add(0.0f);
        float cd = 0.0f;

        for (int i = 0; i < ProbArray.Length; ++i)
        {
            cd = cd + ProbArray[i];
            layer_Array.Add(cd);
        }

        for (int i = 0; i < layer_Array.Count - 1; ++i)
        {
            if (randPro >= layer_Array[i] && randPro < layer_Array[i + 1])
            {
                // Cash is paid at exactly the table value, without the ±20% spread applied to
                // gold.
                itemvalue = itemArray[i];
            }
        }

        GetCash();
    }

    private void SetFurniture(int cubeLevel, int fn_indexLevel)
    {
		// Furniture is offered only after the TV tutorial step. Before that, the roll becomes
		// gold.
		if (GameData.tutorial.GetTV > 0) {
			List<FURNITURE> furniture_Temp = new List<FURNITURE> ();

			for (int i = 0; i < GameData.furniture.Count; ++i) {
				// Number 2 is skipped here because SetCat stores cats as furniture number 2 at a
				// given index.
				if (GameData.furniture [i].Index == fn_indexLevel && GameData.furniture [i].Number != 2) {
					furniture_Temp.Add (GameData.furniture [i]);
				}
			}

			// Numbers 0 to 10 without 2 make ten pieces per index. Fewer than ten owned pieces
			// means at least one can still be given.
			if (furniture_Temp.Count < 10) {
				List<int> getNumber = new List<int> ();
                if (furniture_Temp.Count > 0)
                {
                    // The candidates are all numbers from 0 to 10 except 2 and the numbers already
                    // owned. For example, if 0, 1 and 3 are owned, the candidates are 4 to 10.
                    for (int i = 0; i < 11; ++i)
                    {
                        if (i != 2)
                        {
                            bool IsSame = true;
                            for (int j = 0; j < furniture_Temp.Count; ++j)
                            {
                                if (furniture_Temp[j].Number == i)
                                {
                                    IsSame = false;
                                }
                            }
                            if (IsSame)
                            {
                                getNumber.Add(i);
                            }
                        }
                    }
                }
                else
                {
                    // When nothing at this index is owned yet, any number except 2 can be chosen,
                    // so one is drawn directly by retrying whenever the draw is 2.
                    int rand = 0;
                    while (true)
                    {
                        rand = UnityEngine.Random.Range(0, 11);
                        if (rand != 2) break;
                    }
                    getNumber.Add(rand);
                }

                // If the candidate list is empty (possible when the owned list holds duplicates),
                // the roll becomes gold.
                if (getNumber.Count > 0)
                {
                    int _rand = UnityEngine.Random.Range(0, getNumber.Count);
                    int number = getNumber[_rand];
                    // The new piece is added with a third argument of 1. itemkind 7, with the
                    // number and index, tells the effect which piece to show.
                    GameData.furniture.Add(new FURNITURE(number, fn_indexLevel, 1));
					FADebug.Log (number + ":" + fn_indexLevel);
                    //최종 상자 연출정보
                    itemkind = 7;
                    itemvalue = number;
                    itemValue2 = fn_indexLevel;

                    PlayerRecord record = RecordManager.GetRecord();
                    record.CountGetFurniture++;
                    RecordManager.SetRecord(record);
                }
                else
                {
                    GoldenSeed(cubeLevel);
                }
			} else {
				GoldenSeed (cubeLevel);
			}
		}
		else
		{
			GoldenSeed (cubeLevel);
		}
    }

    private void SetCupon(int cubeLevel, float[] ProbArray)
    {
        // Coupons need the MiniSATIPickup tutorial step. Without it, the roll becomes gold.
        if (GameData.tutorial.MiniSATIPickup > 0)
        {
            int itemIndex = 0;
            // itemIndex starts at 0, so a roll above the total of the percentages gives a normal
            // coupon.
            int randPro = UnityEngine.Random.Range(0, 100);

            List<float> layer_Array = new List<float>();
            layer_Array.Add(0.0f);
            float cd = 0.0f;

            for (int i = 0; i < ProbArray.Length; ++i)
            {
                cd = cd + ProbArray[i];
                layer_Array.Add(cd);
            }

            for (int i = 0; i < layer_Array.Count - 1; ++i)
            {
                if (randPro >= layer_Array[i] && randPro < layer_Array[i + 1])
                {
                    itemIndex = i;
                }
            }

            // Bucket 0 grants a normal capsule coupon and bucket 1 a rare one. itemvalue stays 0
            // for coupons.
            switch (itemIndex)
            {
                case 0:
                    itemkind = C_Ticket;
                    GameData.items.NormalCapsuleCupon.Add(1);
                    break;
                case 1:
                    itemkind = R_Ticket;
                    GameData.items.RareCapsuleCupon.Add(1);
                    break;
            }

            // This flag is stored in PlayerPrefs, and the stage, if one is loaded, is told to
            // refresh its coupon display.
            PlayerPrefs.SetInt("CuponNoti", 1);
            if (Mng_Stage.Instance != null)
            {
                Mng_Stage.Instance.NewCuponSetting();
            }
        }
        else
        {
            GoldenSeed(cubeLevel);
        }
    }

    private void SetItem(int cubeLevel, float[] ProbArray)
    {
        // itemkind 9 marks a capsule item. The bucket index chosen below selects which capsule it
        // is.
        itemkind = 9;
        int randPro = UnityEngine.Random.Range(0, 100);

        List<float> layer_Array = new List<float>();
        layer_Array.Add(0.0f);
        float cd = 0.0f;

        for (int i = 0; i < ProbArray.Length; ++i)
        {
            cd = cd + ProbArray[i];
            layer_Array.Add(cd);
        }

        for (int i = 0; i < layer_Array.Count - 1; ++i)
        {
            if (randPro >= layer_Array[i] && randPro < layer_Array[i + 1])
            {
                itemvalue = i;
            }
        }

        // The quantity granted grows with the tier: 1 for bronze, 2 for silver and 3 for gold.
        switch (cubeLevel)
        {
            case 0:
                itemValue2 = 1;
                break;
            case 1:
                itemValue2 = 2;
                break;
            case 2:
                itemValue2 = 3;
                break;
        }

        // Each capsule needs its own tutorial flag. If the flag is not set, GoldenSeed overwrites
        // itemkind and itemvalue with a gold reward.
        switch (itemvalue)
        {
            case 0:
                if (GameData.tutorial.GetItem_RandomCapsule > 0)
                {
                    GameData.items.RandomItemCupon.Add(itemValue2);
                }
                else
                {
                    GoldenSeed(cubeLevel);
                }
                break;
            case 1:
                if (GameData.tutorial.GetItem_BombCapsule > 0)
                {
                    GameData.items.BoomItemCount.Add(itemValue2);
                }
                else
                {
                    GoldenSeed(cubeLevel);
                }
                break;
            case 2:
                if (GameData.tutorial.GetItem_RevivalCapsule > 0)
                {
                    GameData.items.RevivalItemCount.Add(itemValue2);
                }
                else
                {
                    GoldenSeed(cubeLevel);
                }
                break;
        }
    }

    private void SetElec(float[] ProbArray, int[] itemArray)
    {
        itemkind = Elec;
        int randPro = UnityEngine.Random.Range(0, 100);

        List<float> layer_Array = new List<float>();
        layer_Array.Add(0.0f);
        float cd = 0.0f;

        for (int i = 0; i < ProbArray.Length; ++i)
        {
            cd = cd + ProbArray[i];
            layer_Array.Add(cd);
        }

        for (int i = 0; i < layer_Array.Count - 1; ++i)
        {
            if (randPro >= layer_Array[i] && randPro < layer_Array[i + 1])
            {
				itemvalue = itemArray[i];
                // The bucket index is kept as the battery tier. Bucket 0 leaves itemValue2 at 0,
                // so EffectStart uses the shorter Init.
                itemValue2 = i;
            }
        }


		GetElec();
    }

	private void SetBlueprint(int cubeLevel)
	{
		if (GameData.tutorial.GetBlueprint > 0) {
			// This counts failed draws so that the loop ends after 200 tries even if no blueprint
			// can be given.
			int errorCount = 0;
			while (true) {
				// 청사진 확률
				int bluePrintType = UnityEngine.Random.Range (0, GameData.blueprint.Count) + 1;
				FADebug.Log ("Bluepront  Type: " + bluePrintType);

                int maxCount = 0;
                int curMaxCount = 0;
                // Type 1 is capped at 8 and types 2 to 5 at 12, and each type also has its own
                // limit from the CV table. Any other type leaves both caps at 0, so it can never
                // be granted.
                switch (bluePrintType)
                {
                    case 1:
                        maxCount = 8;
                        curMaxCount = CV.BlueprintGetInCubeMaxValue[0];
                        break;
                    case 2:
                        maxCount = 12;
                        curMaxCount = CV.BlueprintGetInCubeMaxValue[1];
                        break;
                    case 3:
                        maxCount = 12;
                        curMaxCount = CV.BlueprintGetInCubeMaxValue[2];
                        break;
                    case 4:
                        maxCount = 12;
                        curMaxCount = CV.BlueprintGetInCubeMaxValue[3];
                        break;
                    case 5:
                        maxCount = 12;
                        curMaxCount = CV.BlueprintGetInCubeMaxValue[4];
                        break;
                }
                
				// 이미 가지고 있는 청사진 체크
				bool IsResult = false;
				for (int i = 0; i < GameData.blueprint.Count; ++i) {
					// Only the first blueprint entry whose SATI type matches is checked, and then
					// the inner loop stops.
					if (bluePrintType == GameData.blueprint [i].SATIType.get ()) {
 
						bool __Have = false;
						for (int j = 0 ; j < GameData.satis.Count; ++j)
						{
							if (bluePrintType == GameData.satis[j].Type.get())
							{
								__Have = true;
								break;
							}
						}
						// A blueprint is not given for a SATI type the player already owns.
						if(!__Have)
						{ 
                            int curCount = GameData.blueprint[i].CurrentCount.get();
                            // The count must be below both caps. For example, with a current count
                            // of 7, a table limit of 10 and a fixed cap of 8, the count rises to 8
                            // and that type is refused from then on.
                            if (curCount < curMaxCount && curCount < maxCount)
							{
								itemkind = 2;
								GameData.blueprint [i].CurrentCount.Add (1);
								itemvalue = bluePrintType - 1;
								IsResult = true;
                                if (Mng_Stage.Instance != null)
                                {
                                    Mng_Stage.Instance.NewBlueprintSetting();
                                }
							}
						}
						break;
					}
				}
				if (IsResult == true) {
					break;
				}
				++errorCount;
				// After 200 draws without a grant, the roll becomes gold.
				if(errorCount >= 200){
					GoldenSeed (cubeLevel);
					break;
				}
			}
		}
		else
		{
			GoldenSeed (cubeLevel);
		}
	}

	private void SetCat(int cubeLevel, int catIndex)
	{
		// Cats need the GetCat tutorial step. itemkind 7 with itemvalue 0 is the default before
		// the checks below change it.
		if (GameData.tutorial.GetCat > 0) {
			itemkind = 7;
			itemvalue = 0;

			bool Existence_Cat = false;

			for (int i = 0; i < GameData.furniture.Count; ++i) {
				// A cat is stored as furniture number 2 at its index, so an existing entry means
				// this cat is already owned and gold is given instead.
				if (GameData.furniture [i].Index == catIndex && GameData.furniture [i].Number == 2) {
					Existence_Cat = true;
					break;
				}
			}

			if (Existence_Cat) {
				GoldenSeed (cubeLevel);
			} else {
				// Cat index 3 uses effect kind 6 and cat index 6 uses kind 3. Any other index
				// keeps kind 7.
				switch (catIndex) {
				case 3:
					itemkind = 6;
					break;
				case 6:
					itemkind = 3;
					break;
				}
				GameData.furniture.Add (new FURNITURE (2, catIndex, 1));

                if (Mng_GCAchievement.Instance != null)
                {
                    Mng_GCAchievement.Instance.CheckAllCat();
                }
			}
		}
		else
		{
			GoldenSeed (cubeLevel);
		}
	}

    public void Bronze(float probability)
    {
        // These are cumulative upper edges: 45.8, 46.8, 63.8, 68.8, 89.9 and 99.9. Rolls from
        // 99.91 to 99.99 (9 of the 9999 outcomes) reach the gold jackpot.
        float a = 45.8f;
        float b = a + 1f;
        float c = b + 17f;
        float d = c + 5f;
        float e = d + 21.1f;
        float f = e + 10f;

        if (probability <= a)
        {
            GoldenSeed(0);
        }
        else if (probability <= b)
        {
            GemSeed(0);
        }
        else if (probability <= c)
        {
            SetCupon(0, CV.BronzeCubeProbCupon_Detail);
        }
        else if (probability <= d)
        {
            SetItem(0, CV.BronzeCubeProbItem_Detail);
        }
		else if(probability <= e)
		{
			SetElec(CV.BornzeCubeProbElec_Detail, CV.BronzeElecs);
		}
        else if (probability <= f)
        {
            // 가구
            SetFurniture(0, 1);
        }

		else
		{
			// itemkind 1 marks a gold jackpot, credited at the fixed amount in CV.BronzeJackpot.
			itemkind = 1;
			itemvalue = CV.BronzeJackpot;
			GetGold ();
		}
		EffectStart(0);
    }

	void Silver(float probability)
	{
		// The edges are 49.9, 54.9, 82.9, 92.9, 97.9 and 99.9. Only rolls above 99.9 reach the
		// gold jackpot.
		float a = 49.9f;
		float b = a + 5f;
		float c = b + 28f;
		float d = c+ 10f;
		float e = d + 5f;
        float f = e + 2f;

		if (probability <= a)
		{
            GoldenSeed(1);
		}
		else if(probability <= b)
		{
            GemSeed(1);
		}
		else if(probability <= c)
		{
            SetCupon(1, CV.SilverCubeProbCupon_Detail);
		}
		else if(probability <= d)
		{
            SetItem(1, CV.SilverCubeProbItem_Detail);
		}
		else if(probability <= e)
		{
            SetBlueprint(1);
		}
        else if (probability <= f)
        {
            // 가구
            SetFurniture(1, 2);
        }
        else
        {
            itemkind = 1;
            itemvalue = CV.SilverJackpot;
            GetGold();
        }
        EffectStart(1);
    }

	void Gold(float probability)
	{
		// The edges are 40, 45, 70.9, 85.9, 93.9, 96.9, 98.9 and 99.9. The branches below skip f,
		// so rolls above 93.9 up to 98.9 all try cat index 3.
		float a = 40f;
		float b = a + 5f;
		float c = b + 25.9f;
		float d = c+ 15f;
		float e = d + 8f;
		float f = e+ 3f;
        float g = f + 2f;
        float h = g + 1f;

        if (probability <= a)
        {
            GoldenSeed(2);
        }
        else if (probability <= b)
        {
            GemSeed(2);
        }
        else if (probability <= c)
        {
            SetCupon(2, CV.GoldCubeProbCupon_Detail);
        }
        else if (probability <= d)
        {
            SetItem(2, CV.GoldCubeProbItem_Detail);
        }
        else if (probability <= e)
        {
            SetBlueprint(2);
        }
		else if(probability <= g)
		{
			SetCat(2,3);
		}
		else if(probability <= h)
		{
			SetCat(2,6);
		}
        else
        {
            // Unlike the other tiers, the gold cube jackpot pays cash and uses itemkind 0.
            itemkind = 0;
            itemvalue = CV.GoldJackpot;
            GetCash();
        }
        EffectStart(2);
    }

    void GetGold()
    {
        // With no wallet in the scene, gold is not credited and nothing is reported.
        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.GetGold(itemvalue, 0, true);
            Mng_Wallet.Instance.RenewImmediately(null, null);
			KochavaManager.CheckKochava_GetGold("Cube", itemvalue);
        }
    }
    void GetCash()
    {
        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.GetCash(itemvalue, true);
            Mng_Wallet.Instance.RenewImmediately(null, null);
			KochavaManager.CheckKochava_GetCash("Cube", itemvalue);
        }
    }
	void GetElec()
	{
        // Without the fatigability manager, the amount is added straight to the saved value, and
        // the report is sent in either case.
        if (Mng_Fatigability.Instance != null)
		{
			Mng_Fatigability.Instance.ChargedFatigability(itemvalue);
		}
		else
		{
			GameData.userinfo.Fatigability.Add(itemvalue);
		}
		KochavaManager.CheckKochava_GetBattery("Cube", itemvalue);
	}

	/// <summary>
	/// The game is saved before the effect spawns, so the granted prize persists even if the effect
	/// is interrupted. The achievement count is skipped when Mng_GCAchievement.Instance is absent.
	/// </summary>
	private void EffectStart(int boxLevel)
	{
        if (Mng_GCAchievement.Instance != null)
        {
            Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountCubeGold, 1);
        }

		GameData.SaveGameData();

        // Scene index 3 places the effect at z = -152. Every other scene uses -300.
        float pos_z = -152f;
        if (Application.loadedLevel != 3)
        {
            pos_z = -300f;
        }

        // Keeping this reference makes IsAvailableOpenCube return false until Unity destroys the
        // effect object, because destroyed objects compare equal to null.
        cube = Instantiate(Resources.Load("Prefabs/CubeEffect"), new Vector3(0f, 0f, pos_z), Quaternion.identity) as GameObject;
        Effect_Cube Cubeinfo = cube.GetComponent<Effect_Cube>();
        if (Cubeinfo != null)
        {
            // Kinds that leave itemValue2 at 0 use the shorter Init. The field is reset after each
            // effect starts, so a value from an earlier roll does not carry over.
            if (itemValue2 != 0)
            {
                Cubeinfo.Init(boxLevel, itemkind, itemvalue, itemValue2, IsWait);
            }
            else
            {
                Cubeinfo.Init(boxLevel, itemkind, itemvalue, IsWait);
            }
        }
        itemValue2 = 0;
	}

    public bool IsAvailableOpenCube()
    {
        // Returns true when no effect has been spawned yet or the last one has been destroyed.
        bool b = true;
        if (cube != null)
        {
            b = false;
        }
        return b;
    }
}
