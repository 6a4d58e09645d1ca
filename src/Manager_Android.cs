/*
 * Bridges the game to the Android activity: Java methods on the current UnityPlayer activity are
 * called by name. Results come back through the public On and Receive methods, addressed to this
 * GameObject, whose name Awake fixes to "Manager_Android". It drives in-app billing (init, product
 * details, purchase) and checks purchase signatures before completing an order, either through the
 * server or locally. It also forwards screenshot sharing and a few device queries.
 * OnBillingProccess marks a purchase as in progress from Purchase until the success or failure
 * callback. If focus returns while it is still set, the server block is ended after a short wait.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Manager_Android : MonoBehaviour
{
    /// <summary>
    /// Key string handed to the native InAppInit and PurchaseItem calls and used to build the
    /// GoogleSignatureVerify for purchase results.
    /// </summary>
    const string Base64RSA = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY_BASE64";

    public string AdID;
    private bool OnBillingProccess;

    /// <summary>
    /// Finds the scene instance lazily on first access; it returns null if none exists and never
    /// creates one.
    /// </summary>
    public static Manager_Android instance {
        get {
            if (s_Instance == null) {
                s_Instance = GameObject.FindObjectOfType (typeof(Manager_Android)) as Manager_Android;
            }
            return s_Instance;
        }
    }

    private static Manager_Android s_Instance = null;

    void Awake () {
        // Kept across scene loads so native callbacks still reach this object after a scene
        // change.
        DontDestroyOnLoad (gameObject);

        gameObject.name = "Manager_Android";

        // 안드로이드일때만 사용되는 GCM
        if (Mng_Server.Instance.osType == OSType.Google) {
            // The GCM manager is created only on Google builds and only when none exists yet, and
            // it is parented under the scene's ResolutionController.
            if (Manager_GoogleCloudMessage.instance == null) {
                GameObject tempGameObject = new GameObject ();
                tempGameObject.AddComponent<Manager_GoogleCloudMessage> ();
                ResolutionController tempController = GameObject.FindObjectOfType (typeof(ResolutionController)) as ResolutionController;
                tempGameObject.transform.parent = tempController.transform;
                tempGameObject.name = "Manager_GoogleCloudMessage";
            }
        }
    }

    /// <summary>
    /// Calls methodName on the current activity on the calling thread. Any exception from the call
    /// is shown as an Android message titled "Error:" plus the method name instead of propagating.
    /// </summary>
    void SendAndroid (string methodName, params object[] args) {
        try {
            AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo;

            jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
            jo.Call (methodName, args);
        }
        catch (Exception e) {
            AndroidMessage.Create ("Error:" + methodName, e.Message);
        }
    }

    /// <summary>
    /// Like SendAndroid, but the call is posted to the activity's UI thread through runOnUiThread.
    /// It returns before the Java method runs, so exceptions inside the runnable are not caught by
    /// this try block.
    /// </summary>
    void SendAndroidWithThread (string methodName, params object[] args) {
        try {
            AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo;

            jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
            jo.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
                jo.Call (methodName, args);
            }));
        }
        catch (Exception e) {
            AndroidMessage.Create ("Error:" + methodName, e.Message);
        }
    }

    public void checkFreedom () {
        SendAndroidWithThread ("checkFreedom");
    }

    public void GetAdvertisingId () {
        SendAndroid ("GetAdvertisingId");
    }

    /// <summary>
    /// 결과값 받기
    /// </summary>
    public void ReceiveAdIDFromAndroid (string result) {
        // Stores the native result with a fixed suffix appended, so even a null or empty result
        // leaves AdID non-empty.
        AdID = result + "LI";
    }

    private bool IsAvailableAdID () {
        return !(string.IsNullOrEmpty (AdID));
    }

    public void InAppInit () {
        FADebug.Log ("InAppInit");
        SendAndroidWithThread ("InAppInit", Base64RSA);
    }

    /// <summary>
    /// 빌링 연결 성공 시
    /// </summary>
    public void OnInAppInitSuccess (string result) {
    }

    /// <summary>
    /// Requests store details for a fixed list of ten store items, each mapped to its platform
    /// product id by PluginIDManager.
    /// </summary>
    public void GetSkuDetailsAll () {
        GetSkuDetails (PluginIDManager.Instance.GetProductId (StoreItemID.TestGem10),
                       PluginIDManager.Instance.GetProductId (StoreItemID.TestGem60),
                       PluginIDManager.Instance.GetProductId (StoreItemID.TestGem120),
                       PluginIDManager.Instance.GetProductId (StoreItemID.TestGem240),
                       PluginIDManager.Instance.GetProductId (StoreItemID.TestGem600),
                       PluginIDManager.Instance.GetProductId (StoreItemID.LimitedPackage_SATI4),
                       PluginIDManager.Instance.GetProductId (StoreItemID.LimitedPackage_Gold),
                       PluginIDManager.Instance.GetProductId (StoreItemID.LimitedPackage_SATI5),
                       PluginIDManager.Instance.GetProductId (StoreItemID.LimitedPackage_SATI6),
                       PluginIDManager.Instance.GetProductId (StoreItemID.SpecialPurchase)  // 스페셜 구매
                       );
    }

    /// <summary>
    /// Order matters: the native list is cleared, each id is added, then the query is sent. All of
    /// these are posted to the UI thread in that order, and an empty or null args array sends an
    /// empty list.
    /// </summary>
    void GetSkuDetails (params string[] args) {
        SendAndroidWithThread ("ClearSkuDetails");
        if (args != null && args.Length > 0) {
            for (int i = 0; i < args.Length; i++) {
                SendAndroidWithThread ("AddSkuDetails", args[i]);
            }
        }

        SendAndroidWithThread ("GetSkuDetails");
    }

    /// <summary>
    /// Hands the raw details string to the store controller if one is in the scene; any exception
    /// it throws is swallowed.
    /// </summary>
    public void OnGetSkuDetailsSuccess (string result) {
        try {
            StoreKitXFruitAttacks tmpController = GameObject.FindObjectOfType (typeof(StoreKitXFruitAttacks)) as StoreKitXFruitAttacks;

            if (tmpController != null) {
                tmpController.Callback_StoreKitXFruitAttacks_OnStoreItemInformationResponse (result);
            }
        }
        catch {
        }
    }

    public void Purchase (string productID) {
        FADebug.Log ("Purchase Start!");

        // Set before the native call so that a focus return during the purchase screen can be
        // recognized in OnApplicationFocus.
        OnBillingProccess = true;

        SendAndroidWithThread ("PurchaseItem", Base64RSA, productID);
    }

    public void OnPurchaseSuccess (string result) {
        OnBillingProccess = false;
        FADebug.Log ("OnPurchaseSuccess");

        // An empty result goes to OnFakeFinishPurchase_ForNotIOS and stops, the same path taken
        // when verification fails.
        if (string.IsNullOrEmpty (result)) {
            StoreKitXFruitAttacks.OnFakeFinishPurchase_ForNotIOS ();
            return;
        }

        Hashtable ht = Procurios.Public.JSON.JsonDecode (result) as Hashtable;

        // Signature holds the "jsn" value and Original the "sig" value. They go to Verify in that
        // order, and Signature is the text later decoded as the purchase data.
        string Signature = ht["jsn"].ToString ();
        string Original = ht["sig"].ToString ();

        bool IsVerifySuccess = true;

        GoogleSignatureVerify verify = new GoogleSignatureVerify (Base64RSA);

        // Verification runs only when both strings are non-empty; otherwise the purchase counts as
        // unverified.
        if (!string.IsNullOrEmpty (Signature) && !string.IsNullOrEmpty (Original)) {
            IsVerifySuccess = verify.Verify (Signature, Original);
        }
        else
            IsVerifySuccess = false;

        if (!IsVerifySuccess) {
            StoreKitXFruitAttacks.OnFakeFinishPurchase_ForNotIOS ();
            return;
        }

        // Purchase fields are read from the verified JSON; orderId and productId feed the server
        // check below.
        Hashtable ht2 = Procurios.Public.JSON.JsonDecode (Signature) as Hashtable;

        string orderId = ht2["orderId"].ToString ();
        string purchaseToken = ht2["purchaseToken"].ToString ();
        string productId = ht2["productId"].ToString ();
        long purchaseTime = Convert.ToInt64 (ht2["purchaseTime"]);
        string developerPayload = ht2["developerPayload"].ToString ();
        string packageName = ht2["packageName"].ToString ();
        string purchaseState = ht2["purchaseState"].ToString ();

        bool bServerStatus = false;

        // The server path needs the server singleton, its OnServerStatus flag and a passing
        // network check. If any of these fails, SuccessPurchase is called locally with only the
        // orderId.
        if (Mng_Server.Instance != null && Mng_Server.Instance.OnServerStatus && Mng_Server.Instance.CheckNetworkState ()) {
            bServerStatus = true;
        }

        if (bServerStatus) {
            // 서버에서 확인
            Mng_Server.Instance.VerifyPurchaseGoogle (Signature, Original, orderId, productId);
        }
        else {
            // 로컬에서 확인
            StoreKitXFruitAttacks.SuccessPurchase (orderId);
        }

        // Looks up the item being bought through StoreKitXFruitAttacks.CurItemID to read its price
        // and currency; a Price that won't convert leaves dPrice at 0.
        StoreItemID tmpItemId = PluginIDManager.Instance.GetStoreItemID (StoreKitXFruitAttacks.CurItemID);
        ProductInfo tmpProductInfo = StoreKitXFruitAttacks.GetProductInfo (tmpItemId);

        double dPrice = 0;
        try {
            dPrice = Convert.ToDouble (tmpProductInfo.Price);
        }
        catch {
        }

        string strCurrency = tmpProductInfo.Currency;
    }

    /// <summary>
    /// Clears the in-progress flag and passes the native error text to the store controller found
    /// in the scene.
    /// </summary>
    public void OnPurchaseFailed (string Error) {
        OnBillingProccess = false;
        FADebug.Log ("OnPurchaseFailed");

        StoreKitXFruitAttacks tmpStore = GameObject.FindObjectOfType (typeof(StoreKitXFruitAttacks)) as StoreKitXFruitAttacks;
        tmpStore.OnErrorPurchase_ForNotIOS (Error);
    }

    //on/off Focus: 현재 창이 focus를 받는지 안받는지 여부
    void OnApplicationFocus (bool focusStatus) {
        //안드로이드
        if (focusStatus && OnBillingProccess) {
            // Acts only when focus comes back while a purchase is still marked in progress.
            StartCoroutine (CheckBlockInCoroutine ());
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, which gives a success or failure callback that arrives with the focus
    /// change a chance to clear the flag first. If the flag is still set, it is dropped and
    /// Mng_Server.BlockEnd is called.
    /// </summary>
    IEnumerator CheckBlockInCoroutine () {
        yield return new WaitForSeconds (0.2f);

        if (OnBillingProccess) {
            OnBillingProccess = false;

            if (Mng_Server.Instance != null) {
                Mng_Server.Instance.BlockEnd ();
            }
        }
    }

    #region GooglePlay


    /// <summary>
    /// 결제 성공여부 체크
    /// </summary>
    /// <param name="jsn"></param>
    public void OnSuccessCheckReceipt (string jsn) {
        // Only logs the receipt JSON.
        Debug.Log (jsn);
    }

    #endregion //GooglePlay


    #region ShareScreenShot

    /// <summary>
    /// Shares through PostScreenshot with an empty package pattern, so no target app is named.
    /// </summary>
    public void ShareImage (string caption,
                            string message,
                            Texture2D screenshot) {
        PostScreenshot (caption,
                       message,
                       string.Empty,
                       screenshot);
    }

    /// <summary>
    /// Passes "facebook.katana" as the package pattern so the share intent is aimed at that
    /// package.
    /// </summary>
    public void ShareImageWithFacebook (string caption,
                                        string message,
                                        Texture2D screenshot) {
        PostScreenshot (caption,
                       message,
                       "facebook.katana",
                       screenshot);
    }

    private void PostScreenshot (string caption,
                                 string message,
                                 string packageNamePattern,
                                 Texture2D screenshot) {
        // A null screenshot makes the call do nothing; otherwise the pattern is passed to
        // StartShareIntent whether empty or not.
        if (screenshot != null) {
            if (string.IsNullOrEmpty (packageNamePattern)) {
                AndroidSocialGate.StartShareIntent (caption, message, screenshot, string.Empty);
            }
            else {
                AndroidSocialGate.StartShareIntent (caption, message, screenshot, packageNamePattern);
            }
        }
    }

    #endregion //ShareScreenShot

    // 우측 하단 베크버튼 토스트 창
    public void Click_BtnBackButton (string strTitle, string strMessage, string strYes, string strCancel) {
        // The four strings reach the native dialog in this order: title, message, confirm label,
        // cancel label.
        SendAndroidWithThread ("Click_BtnBackButton", strTitle, strMessage, strYes, strCancel);
    }

    // 음소거 상태 체크
    public void CheckAudioState () {
        SendAndroidWithThread ("CheckAudioState");
    }

    /// <summary>
    /// Shows the native result only as a log line and a toast; no state is kept.
    /// </summary>
    public void OnCheckAudioState (string result) {
        Debug.Log ("OnCheckAudioState : " + result);
        AndroidNative.ShowToastNotification ("OnCheckAudioState : " + result, 1);
    }
}
