/*
 * A debug options panel that unlocks game content and progress by rewriting the shared GameData
 * lists, user counters and PlayerPrefs flags. Each unlock is guarded by its own PlayerPrefs key,
 * so it runs once and later attempts only show an "already open" message box. A successful unlock
 * saves GameData and then calls GameReset, which opens a Yes/No box. That box names this object
 * and ReturnGameReset as its callback; ReturnGameReset counts down 3, 2, 1 on the option box and
 * saves after each tick. The two round unlocks share TransformMaxPower, which differs only in how
 * it records cleared progress.
 */
using UnityEngine;
using System.Collections;

public class MB_Option_Cheats : MonoBehaviour {

    /// <summary>
    /// Replaces any existing SATI entries with ids 0 to 2 and records each in the collection book.
    /// It then raises both counters of blueprint entries 0 and 1, to 8 and 12. If the blueprint
    /// list has fewer than two entries, those indexers throw before anything is saved, although the
    /// PlayerPrefs flag has already been set.
    /// </summary>
    private void OpenAllSATI()
    {
        if (PlayerPrefs.GetInt("OpenAllSATI", 0) == 0)
        {
            // The flag is written before the work starts, so a second call takes the else branch
            // even if this one fails partway.
            PlayerPrefs.SetInt("OpenAllSATI", 1);

            if (GameData.satis.Count > 0)
            {
                GameData.satis.Clear();
            }

            for (int i = 0; i < 3; i++)
            {
                GameData.satis.Add(new SATI(i, 0, 0));
                BookManager.AddObjectToCollection("SATI", i);
            }

            GameData.blueprint[0].CurrentCount.set(8);
            GameData.blueprint[0].CurrentAnimCount.set(8);
            GameData.blueprint[1].CurrentCount.set(12);
            GameData.blueprint[1].CurrentAnimCount.set(12);

            GameData.SaveGameData();
            GameReset();
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f), "You already open sati.");
            }
        }
    }

    /// <summary>
    /// Rebuilds the pet list from scratch as 44 pets with ids 0 to 43 and registers each in the
    /// MINISATI collection. The achievement check runs only after the list is full, so it sees all
    /// 44.
    /// </summary>
    private void OpenAllMiniSATI()
    {
        if (PlayerPrefs.GetInt("OpenAllMiniSATI", 0) == 0)
        {
            PlayerPrefs.SetInt("OpenAllMiniSATI", 1);
            PlayerPrefs.SetInt("PlayAnim_MinisatiLockOut0", 1);
            PlayerPrefs.SetInt("Selected_Pet0", 0);
            GameData.userinfo.MiniSATIInventoryLevel.set(8);

            if (GameData.pets.Count > 0)
            {
                GameData.pets.Clear();
            }

            for (int i = 0; i < 44; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so the passive type is
                // 0 to 22.
                int iType = Random.Range(0, 23);
                GameData.pets.Add(new Pet(i, 4, 0, FrequencyFunction.GetRandomValue(0.8f, 1f), (PetPassiveType)iType, 2, 0));
                BookManager.AddObjectToCollection("MINISATI", i);
            }

            if (Mng_GCAchievement.Instance != null)
            {
                Mng_GCAchievement.Instance.CheckAllMiniSATI();
            }
            GameData.SaveGameData();
            GameReset();
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f), "You already open mini-sati.");
            }
        }
    }

    /// <summary>
    /// Keeps only entries whose Number is 2, then adds 40 new entries, and may move early-episode
    /// progress forward.
    /// </summary>
    private void OpenAllFurniture()                         // TV, BOX, MAT, PORTRAIT
    {
        if (PlayerPrefs.GetInt("OpenAllFurniture", 0) == 0)
        {
            PlayerPrefs.SetInt("OpenAllFurniture", 1);

            for (int i = 0; i < GameData.furniture.Count; i++)
            {
                // The i-- after a removal re-reads the element that shifted into slot i. For
                // example, with Numbers [0, 2, 5], removing at i=0 moves the 2 to index 0, which
                // is checked next and kept; the 5 is then removed.
                if (GameData.furniture[i].Number != 2)
                {
                    GameData.furniture.Remove(GameData.furniture[i]);
                    i--;
                }
            }

            // Indexes 0 to 10 other than 2 and 3 get variants 0 to 3 each (9 × 4 = 36 entries),
            // index 2 gets only variant 0, and index 3 gets variants 0 to 2, for 40 in total.
            for (int i = 0; i < 11; i++)
            {
                if (i != 2 && i != 3)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        GameData.furniture.Add(new FURNITURE(i, j, 0));
                    }
                }
                else if (i == 2)
                {
                    GameData.furniture.Add(new FURNITURE(i, 0, 0));
                }
                else if (i == 3)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        GameData.furniture.Add(new FURNITURE(i, j, 0));
                    }
                }
            }

            // The progress bump applies only in episode 0 below round 13, so players who are
            // already further along keep their progress.
            if (GameData.userinfo.ClearRound.get() < 13 && GameData.userinfo.ClearEpisode.get() == 0)      // B21 하면 블루프린트까지 언락됨
            {
                GameData.userinfo.ClearRound.set(13);
                BookManager.AddObjectToCollection("Enemies", 10);
                BookManager.AddObjectToCollection("Enemies", 40);
                PlayerPrefs.SetInt("CAT", 0);
                PlayerPrefs.SetInt("TV", 0);
                GameData.tutorial.GetBlueprint = 1;
                GameData.tutorial.GetCat = 1;
                GameData.tutorial.GetTV = 1;
            }

            if (Mng_GCAchievement.Instance != null) Mng_GCAchievement.Instance.CheckFurniture();
            GameData.SaveGameData();
            GameReset();
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f), "You already open furniture.");
            }
        }
    }

    /// <summary>
    /// This is the complement of OpenAllFurniture: it drops only entries whose Number is 2 and adds
    /// FURNITURE(2, k, 0) for k from 0 to 7.
    /// </summary>
    private void OpenAllCat()
    {
        if (PlayerPrefs.GetInt("OpenAllCat", 0) == 0)
        {
            PlayerPrefs.SetInt("OpenAllCat", 1);

            for (int i = 0; i < GameData.furniture.Count; i++)
            {
                if (GameData.furniture[i].Number == 2)
                {
                    GameData.furniture.Remove(GameData.furniture[i]);
                    i--;
                }
            }

            for (int k = 0; k < 8; k++)
            {
                GameData.furniture.Add(new FURNITURE(2, k, 0));
            }

            // This path uses a lower round threshold, 9, and unlike the furniture path it leaves
            // GetTV untouched.
            if (GameData.userinfo.ClearRound.get() < 9 && GameData.userinfo.ClearEpisode.get() == 0)    // B08 하면 블루프린트까지 언락됨
            {
                GameData.userinfo.ClearRound.set(9);
                BookManager.AddObjectToCollection("Enemies", 10);
                BookManager.AddObjectToCollection("Enemies", 40);
                PlayerPrefs.SetInt("CAT", 0);
                PlayerPrefs.SetInt("TV", 0);
                GameData.tutorial.GetBlueprint = 1;
                GameData.tutorial.GetCat = 1;
            }

            if (Mng_GCAchievement.Instance != null) Mng_GCAchievement.Instance.CheckAllCat();
            GameData.SaveGameData();
            GameReset();
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f), "You already open cat.");
            }
        }
    }

    private void Reset()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        if (Mng_Main.Instance != null)
        {
            Mng_Main.Instance.ResetGame();
        }
    }

    /// <summary>
    /// The once-only guard for the normal-mode round unlock; the actual work is in
    /// TransformMaxPower(false).
    /// </summary>
    private void OpenAllRound()
    {
        if (PlayerPrefs.GetInt("OpenAllRound", 0) == 0)
        {
            PlayerPrefs.SetInt("OpenAllRound", 1);
            TransformMaxPower(false);
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f), "You already open round.");
            }
        }
    }

    /// <summary>
    /// Uses a separate PlayerPrefs key from OpenAllRound, so the hard unlock can run even after the
    /// normal one has run.
    /// </summary>
    private void OpenAllRound_Hard()
    {
        if (PlayerPrefs.GetInt("OpenAllRound_Hard", 0) == 0)
        {
            PlayerPrefs.SetInt("OpenAllRound_Hard", 1);
            TransformMaxPower(true);
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f), "You already open round(hard).");
            }
        }
    }

    /// <summary>
    /// Fills the apple and orange kill counters to the maximum allowed for the current bottle level
    /// of each. It then registers six enemy entries and writes the cleared progress for the chosen
    /// mode.
    /// </summary>
    private void TransformMaxPower(bool isHard)
    {
        GameData.userinfo.KillAppleCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Apple, GameData.userinfo.BottleLevel_Apple.get()));
        GameData.userinfo.KillOrangeCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Orange, GameData.userinfo.BottleLevel_Orange.get()));


        // Enemies Unlock
        BookManager.AddObjectToCollection("Enemies", 10);
        BookManager.AddObjectToCollection("Enemies", 40);
        BookManager.AddObjectToCollection("Enemies", 60);
        BookManager.AddObjectToCollection("Enemies", 50);
        BookManager.AddObjectToCollection("Enemies", 70);
        BookManager.AddObjectToCollection("Enemies", 80);
        PlayerPrefs.SetInt("CAT", 0);
        PlayerPrefs.SetInt("TV", 0);

        if (isHard)
        {
            // Hard mode sets both the normal and the hard progress pairs to episode 3, round 0.
            GameData.userinfo.ClearRound.set(0);
            GameData.userinfo.ClearEpisode.set(3);
            GameData.userinfo.ClearHardRound.set(0);
            GameData.userinfo.ClearHardEpisode.set(3);
        }
        else
        {
            // Normal mode appends one Pet(0) on every run. Only the OpenAllRound flag keeps this
            // from adding duplicates.
            GameData.pets.Add(new Pet(0));

            GameData.userinfo.ClearRound.set(0);
            GameData.userinfo.ClearEpisode.set(3);
        }
        GameData.SaveGameData();
        GameReset();
    }

    /// <summary>
    /// Does nothing when no message box manager exists, so the countdown in ReturnGameReset is
    /// never started in that case.
    /// </summary>
    private void GameReset()
    {
        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, -100f), string.Format("Cheat complete.\n{0}", Localization.instance.Get("TestStageOpenMessage")), gameObject, "ReturnGameReset", 0);
        }
    }

    /// <summary>
    /// Looks up the option box once and reuses it for every tick, so a box created after the lookup
    /// is never updated. GameData is saved at each of the three ticks. After the final second the
    /// label is cleared and the fade effect's Z position is set to -99.
    /// </summary>
    private IEnumerator ReturnGameReset()
    {
        MessageBox_Option mp = GameObject.FindObjectOfType(typeof(MessageBox_Option)) as MessageBox_Option;
        if (mp != null)
        {
            mp.Counting("3");
        }
        GameData.SaveGameData();
        
        yield return new WaitForSeconds(1f);
        if (mp != null)
        {
            mp.Counting("2");
        }
        GameData.SaveGameData();
        
        yield return new WaitForSeconds(1f);
        if (mp != null)
        {
            mp.Counting("1");
        }    

        GameData.SaveGameData();

        yield return new WaitForSeconds(1f);
        if (mp != null)
        {
            mp.Counting(string.Empty);
        }
        if (Effect_Fade.Instance != null)
            Effect_Fade.Instance.JustZPositionSetting(-99f);

    }

    /// <summary>
    /// Sends the option box back to its main state without touching any data.
    /// </summary>
    private void Back()
    {
        MessageBox_Option mp = GameObject.FindObjectOfType(typeof(MessageBox_Option)) as MessageBox_Option;
        if (mp != null)
        {
            mp.Init(MessageBox_Option.STATE.Main, false);
        }
    }
}
