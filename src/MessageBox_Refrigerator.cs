/*
 * Runs the juice collection popup. Init hides an optional calling box, then lists each fruit the
 * player has collected or killed at least once, as a pair of small and big bottle items from the
 * juice manager. CommonAction gives each pair a shared running index and links the big item to its
 * small one. On close, DieCoroutine clears both lists and waits for the juice manager to take its
 * objects back. It then either shows the calling box again or plays the normal close animation.
 */
using UnityEngine;
using System.Collections;

public class MessageBox_Refrigerator : MessageBoxParent {

    private static MessageBox_Refrigerator _instance;

    public static MessageBox_Refrigerator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MessageBox_Refrigerator)) as MessageBox_Refrigerator;
            }

            return _instance;
        }
    }

    private GameObject temp;

    public SpriteText fnt_Cash;
    public SpriteText fnt_Gold;

    public UIScrollList ScList_Bottle;
    public UIScrollList ScList_BigBottle;

    /// <summary>
    /// Adds one fruit's small and big items to the two lists with the same index and returns the
    /// next free index; if either item is missing, nothing is added and the index is returned
    /// unchanged.
    /// </summary>
    private int CommonAction(int standardIndex, string name1, string name2)
    {
        UIListItemContainer item1 = Mng_MainJuice.Instance.Get(name1);
        UIListItemContainer item2 = Mng_MainJuice.Instance.Get(name2);

        if (item1 != null && item2 != null)
        {
            // The two items share Data, so entry n of ScList_Bottle and entry n of
            // ScList_BigBottle stand for the same fruit.
            item1.Data = standardIndex;
            item2.Data = standardIndex;

            MB_Refrigerator _ref = item2.GetComponentInChildren<MB_Refrigerator>();

            if (_ref != null)
            {
                _ref.Init(item1.gameObject);
            }

            ScList_Bottle.AddItem(item1);
            ScList_BigBottle.AddItem(item2);

            standardIndex++;
        }

        return standardIndex;
    }

    public void Init(GameObject messagebox)
    {
        // A null argument keeps any earlier caller; the caller stays hidden until DieCoroutine
        // shows it again.
        if (messagebox != null)
        {
            temp = messagebox;
        }

        if (temp != null)
        {
            temp.SetActive(false);
        }
        
        // Clipping is turned off while items are added and turned back on before the box is shown.
        ScList_BigBottle.clipContents = false;
        ScList_BigBottle.clipWhenMoving = false;

        int curIndex = 0;
        // The order of these checks sets the list order, for example banana before strawberry; if
        // only apple and pear qualify, they get indices 0 and 1.
        if (BookManager.IsExistPetInCollect("Enemies", 10) || GameData.userinfo.KillAppleCount.get() > 0) curIndex = CommonAction(curIndex, "Apple", "BigApple");
        if (BookManager.IsExistPetInCollect("Enemies", 20) || GameData.userinfo.KillBigAppleCount.get() > 0) curIndex = CommonAction(curIndex, "BApple", "BigBApple");
        if (BookManager.IsExistPetInCollect("Enemies", 30) || GameData.userinfo.KillPearCount.get() > 0) curIndex = CommonAction(curIndex, "Pear", "BigPear");
        if (BookManager.IsExistPetInCollect("Enemies", 40) || GameData.userinfo.KillOrangeCount.get() > 0) curIndex = CommonAction(curIndex, "Orange", "BigOrange");
        if (BookManager.IsExistPetInCollect("Enemies", 80) || GameData.userinfo.KillBananaCount.get() > 0) curIndex = CommonAction(curIndex, "Banana", "BigBanana");
        if (BookManager.IsExistPetInCollect("Enemies", 50) || GameData.userinfo.KillStrawberryCount.get() > 0) curIndex = CommonAction(curIndex, "Strawberry", "BigStrawberry");
        if (BookManager.IsExistPetInCollect("Enemies", 60) || GameData.userinfo.KillPineappleCount.get() > 0) curIndex = CommonAction(curIndex, "Pineapple", "BigPineapple");
        if (BookManager.IsExistPetInCollect("Enemies", 70) || GameData.userinfo.KillWatermelonCount.get() > 0) curIndex = CommonAction(curIndex, "Watermelon", "BigWatermelon");

        if (Mng_GCAchievement.Instance != null)
        {
            Mng_GCAchievement.Instance.CheckAllJuice();
        }

        Refresh();

        ScList_BigBottle.clipContents = true;
        ScList_BigBottle.clipWhenMoving = true;
        Show(this, BoxSize.Long);
        Anim_Show();
    }

    //-------------[[CubeValueSetting
    public void CubeValueSetting(PackedSprite Bronze, PackedSprite Silver, PackedSprite Gold, GameObject Go_Bronze_Per, GameObject Go_Silver_Per)
    {
        // Shows both percentage labels with fixed 20% and 50% values and moves the three cube
        // sprites to fixed positions.
        Go_Bronze_Per.SetActive(true);
        Go_Silver_Per.SetActive(true);

        SpriteText FntBronzePer = Go_Bronze_Per.GetComponentInChildren<SpriteText>();
        SpriteText FntSilverPer = Go_Silver_Per.GetComponentInChildren<SpriteText>();

        FntBronzePer.Text = string.Format("{0}%", 20);
        FntSilverPer.Text = string.Format("{0}%", 50);

        Bronze.transform.localPosition = new Vector3(-135, -257, -2.2f);
        Silver.transform.localPosition = new Vector3(-15, -257, -2.2f);
        Gold.transform.localPosition = new Vector3(185, -257, -2.2f);
    }

    public override void DieListener()
    {
        StartCoroutine(DieCoroutine());
    }

    private IEnumerator DieCoroutine()
    {
        //-------------[[UnNotification
        if (Mng_CheckNotification.Instance != null)
        {
            Mng_CheckNotification.Instance.UnNotification(0);
        }

        if (ScList_Bottle.Count > 0) ScList_Bottle.ClearList(false);
        if (ScList_BigBottle.Count > 0) ScList_BigBottle.ClearList(false);

        if (Mng_MainJuice.Instance != null)
        {
            // Objects handed out by the juice manager must be returned before the box closes;
            // returnFlag is polled every 0.02 seconds until it is true. With no manager, the wait
            // is skipped.
            Mng_MainJuice.Instance.ReturnObject();

            while (true)
            {
                if (Mng_MainJuice.Instance.returnFlag == true) break;
                yield return new WaitForSeconds(0.02f);
            }
        }

        // Opened from another box: that box is shown again and this one is simply deactivated,
        // with no scale-down animation.
        if (temp != null)
        {
            FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
            temp.SetActive(true);
            this.gameObject.SetActive(false);

            // Cleared so a later Init without a caller falls through to the normal close path.
            temp = null;
        }
        else
        {
            if (Mng_Main.Instance != null)
            {
                Mng_Main.Instance.ViewSetting();
            }

            if (Mng_UIMoving.Instance != null)
            {
                Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
            }
        }
    }

    //-------------[[Refresh & Purchase]]
    private void Refresh()
    {
        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
        }
    }

    public void PurchaseRefresh()
    {
        if (Mng_Wallet.Instance != null)
        {
            // Updates both labels with RenewGoldCash, while Refresh and PurchaseRefreshImm use
            // RenewImmediately.
            Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, fnt_Cash);
        }
    }

    public void PurchaseRefreshImm()
    {
        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
        }
    }
}
