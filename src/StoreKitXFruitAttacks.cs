/*
 * Drives in-app purchases for Android and a second store OSType through static entry points, with
 * replies handled by callback methods on the one component of this type. BeginPurchase stores the
 * mapped product id in the static CurItemID, raises a blocking loader and starts the store
 * purchase; the begin callback then either asks the server to verify or calls SuccessPurchase
 * directly. SuccessPurchase grants gems or a package by reading CurItemID, saves game data, and
 * goes through OnFinishPurchase_ForNotIOS to the finish callback, which removes the loader, sends
 * receipt analytics and clears CurItemID. Store prices are cached in the static listProducts by
 * the item-information callback and read back through GetProductInfo.
 */
#region Using

using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Procurios.Public;

#endregion

/// <summary>
/// Price, product id and currency of one store product, filled either from the store's
/// item-information reply or from the default that GetProductInfo falls back to.
/// </summary>
public struct ProductInfo
{
    public string Price;
    public string ProductId;
    public string Currency;

    public ProductInfo(string TmpPrice, string TmpProductId, string TmpCurrency)
    {
        Price = TmpPrice;
        ProductId = TmpProductId;
        Currency = TmpCurrency;
    }
}

public class StoreKitXFruitAttacks : MonoBehaviour
{
    #region 팝업

    /// <summary>
    /// While true, OnGUI draws the popup window every frame, and the window's OK button sets it
    /// back to false.
    /// </summary>
    private bool m_IsPopUpOpened = false;
    private string m_PopUpMessage = "message";
    private string m_PopUpTitle = "title";

    #endregion

    // 상품 정보
    private static List<ProductInfo> listProducts = new List<ProductInfo>();
    /// <summary>
    /// Set by FakeFinishPurchase and reset by BeginPurchase; while true, the finish callback skips
    /// the receipt and analytics work and only removes the loader and clears CurItemID.
    /// </summary>
    private static bool IsFake = false;

    // 현재 아이템 ID
    public static string CurItemID = string.Empty;


    #region 안드로이드 연동

    // 최초에 정보전송
    // Parameter : UserAccount
    // return : bool
    private static bool StoreKitXFruitAttacks_Initialize(string userAccontID)
    {
        // Creates a GameObject carrying Manager_Android and parents it under the scene's
        // ResolutionController when none exists yet; this runs for every OS type, not only
        // Android.
        if (Manager_Android.instance == null)
        {
            GameObject _H = new GameObject();
            _H.AddComponent<Manager_Android>();
            ResolutionController instance = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
            _H.transform.parent = instance.transform;
            _H.name = "Manager_Android";
        }

        // 안드로이드 결제 초기화
        if (Mng_Server.Instance.osType == OSType.Android)
        {
            // Only the Android and second store OSType values start billing; on any other OS type
            // only the holder object above is created.
            Manager_Android.instance.InAppInit();
        }
        else if (Mng_Server.Instance.osType == OSType.Amazon)
        {
            Manager_Amazon.Instance.InitializeAmazonBilling();
        }


        // Always returns false whichever branch ran, and Initialize passes this value straight
        // through.
        return false;
    }

    // 스토어 정보 받아오기
    // Parameter  : 아이템 종류
    // return : bool
    private static bool StoreKitXFruitAttacks_GetStoreItemInformation(string storeItemID)
    {
        // The storeItemID argument is not used; on Android all SKU details are requested at once,
        // and on other OS types nothing is requested.
        if (Mng_Server.Instance.osType == OSType.Android)
        {
            Manager_Android.instance.GetSkuDetailsAll();
        }

        return true;
    }

    // 아이템 구입 절차 시작
    // Parameter : 아이템 종류
    // return   : int
    private static int StoreKitXFruitAttacks_BeginPurchase(string storeItemID)
    {
        // Hands the store product id to the billing manager for the current OS type; the return is
        // 0 for every OS type, including ones with no branch here.
        if (Mng_Server.Instance.osType == OSType.Android)
        {
            Manager_Android.instance.Purchase(storeItemID);
        }
        else if (Mng_Server.Instance.osType == OSType.Amazon)
        {
            Manager_Amazon.Instance.Purchase(storeItemID);
        }

        return 0;
    }

    // 최종 결제처리
    // 파라메터 : 스토어 아이템 ID
    // 리턴 : Bool
    private static bool StoreKitXFruitAttacks_FinishPurchase(string storeItemID)
    {
        // Returns true with no other work; both FinishPurchase overloads and FakeFinishPurchase
        // end here.
        return true;
    }

    // 비정상 결제 처리 프로그램
    // 파라메터 : 없음
    private static void StoreKitXFruitAttacks_ProcessErrorPurchase()
    {

    }

    #endregion

    #region 사용된 함수

    // 개체 이름 설정하기
    void Awake()
    {
        // 개체 이름 설정하기. 플러그인 콜백함수로 값 보내기 예외처리
        gameObject.name = "StoreKitXFruitAttacks";
    }

    // Androd 얼럿 화면
    void OnGUI()
    {
        if (m_IsPopUpOpened)
        {
            // A 300 by 250 window whose corner is half the screen size minus 150 across and 75
            // down; on a 1280 by 720 screen the corner lands at 490, 285.
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250),
                PopUpWindow,
                m_PopUpTitle);
        }
    }

    // 팝업 창
    // parameter : WindowID
    private void PopUpWindow(int windowID)
    {
        GUI.Label(new Rect(65, 40, 200, 30), m_PopUpMessage);

        // GUI.Button returns true only on the frame it is clicked, and clearing the flag stops
        // OnGUI drawing the window from the next frame.
        if (GUI.Button(new Rect(50, 150, 75, 30), "OK"))
        {
            m_IsPopUpOpened = false;
        }
    }

    /// <summary>
    /// The text is stored before the flag is raised, so the next OnGUI pass draws the new title and
    /// message together.
    /// </summary>
    private void ShowPopUpWindow(string popupTitle, string popupMessage)
    {
        m_PopUpTitle = popupTitle;
        m_PopUpMessage = popupMessage;
        m_IsPopUpOpened = true;
    }

    #endregion

    #region 개체 접근

    // 최초에 정보전송
    // return : bool
	public static bool Initialize()
	{
	    FADebug.Log("Storekit Initialize");
	    // The account text is fixed, and the private initializer does not use its argument.
	    return StoreKitXFruitAttacks_Initialize("UserAccountSomething");
	}

    // 아이템 구입
    // parameter : 아이템 종류
    // return : int (0:결제 진행, 4:결제 실패)
    public static int BeginPurchase(StoreItemID storeItemID)
    {
        FADebug.Log("BeginPurchase!");
        // Needs both a working network and OnServerStatus; otherwise a network message box is
        // shown and 4 is returned without touching CurItemID or IsFake.
        if (Mng_Server.Instance.CheckNetworkState() == true && Mng_Server.Instance.OnServerStatus)
        {
            // CurItemID holds the store product id rather than the enum, and the callbacks and
            // SuccessPurchase all read it, so only one purchase can be tracked at a time.
            CurItemID = PluginIDManager.Instance.GetProductId(storeItemID);
            // Reset so that a fake finish from an earlier purchase does not make this purchase's
            // finish callback skip its receipt.
            IsFake = false;
            // Loading Image
            if (Mng_Server.Instance != null)
            {
                // Raises a blocking loading overlay; the error, finish and fake-finish paths each
                // call BlockEnd to remove it.
                Mng_Server.Instance.BlockLoading(0.8f, new Vector3(0, 0, -180), 1, Color.white, Localization.instance.Get("UIConnectServer"));
            }
            return StoreKitXFruitAttacks_BeginPurchase(CurItemID);
        }
        else
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CheckNetworkMessageBox(-145);
            }
        }        

        return 4;
    }

    //3.24 추가
    public static void InitProductInfos()
    {
        // China-type servers return here, so no product information is requested for them.
        if (Mng_Server.Instance != null && Mng_Server.Instance.serverType == Mng_Server.ServerType.China)
        {
            return;
        }

        // 정보 초기화. 설정정보가 있으면 패스. 없으면 설정함
        if (Mng_Server.Instance != null && Mng_Server.Instance.osType == OSType.Android)
        {
            // Nine or more cached entries count as already loaded; fewer, including an empty list,
            // lead to a fresh request if the network is up.
            if (listProducts.Count >= 9)
            {
                return;
            }
            if (Mng_Server.Instance.CheckNetworkState() == false)
            {
                return;
            }
            StoreKitXFruitAttacks_GetStoreItemInformation(string.Empty);
        } 
    }

    //3.24 추가
    public void Callback_StoreKitXFruitAttacks_OnStoreItemInformationResponse(string storeItemInformationJSON)
    {
        FADebug.Log("Callback_StoreKitXFruitAttacks_OnStoreItemInformationResponse");
        // The cache is cleared first, so each reply replaces it instead of appending, and a reply
        // that does not decode to a table leaves it empty.
        listProducts.Clear();
        var JSONObject = Procurios.Public.JSON.JsonDecode(storeItemInformationJSON) as Hashtable;

        if (JSONObject != null)
        {
            ArrayList tmpList = new ArrayList();

            // Expects a datas array of tables with price_currency_code, price and productId keys;
            // a value that is not a string becomes null through the as casts.
            tmpList = (ArrayList)JSONObject["datas"];
            for (int i = 0; i < tmpList.Count; i++)
            {
                Hashtable tmpInfo = (Hashtable)tmpList[i];
                if (tmpInfo != null)
                {
                    string curency = string.Empty;
                    string price = string.Empty;
                    string productID = string.Empty;

                    curency = tmpInfo["price_currency_code"] as string;
                    price = tmpInfo["price"] as string;
                    productID = tmpInfo["productId"] as string;

                    ProductInfo newProductInfo = new ProductInfo(price, productID, curency);
                    listProducts.Add(newProductInfo);
                }
            }

            //상품 가격이 로드 될 떄까지 버튼을 막아 놓음
            MB_Select_GetGemSeed gemSeedUI = FindObjectOfType(typeof(MB_Select_GetGemSeed)) as MB_Select_GetGemSeed;
            // Once the cache is rebuilt, every price display found in the scene is told to refresh
            // its prices.
            if (gemSeedUI != null)
            {
                gemSeedUI.SetPrice();
            }
            LIC_SaleStore[] sales = FindObjectsOfType(typeof(LIC_SaleStore)) as LIC_SaleStore[];
            if (sales != null)
            {
                for (int si = 0; si < sales.Length; si++)
                {
                    sales[si].SetPrice();
                }
            }
            MessageBox_LimitedPackage limited = FindObjectOfType(typeof(MessageBox_LimitedPackage)) as MessageBox_LimitedPackage;
            if (limited != null)
            {
                limited.SetPrice();
            }
        }
    }

    // 상품 정보를 반환함
    // 파라메터 : 아이템 종류
    public static ProductInfo GetProductInfo(StoreItemID storeItemID)
    {
        // Starts with empty strings so the ProductId test below also covers an empty cache and an
        // id with no match.
        ProductInfo resultInfo = new ProductInfo(string.Empty, string.Empty, string.Empty);        
        if (listProducts.Count > 0)
        {
            string productID = PluginIDManager.Instance.GetProductId(storeItemID);
            for (int i = 0 ; i < listProducts.Count ; i++)
            {
                // The first cached entry whose ProductId equals the mapped store id wins;
                // string.Equals compares ordinally and is case-sensitive.
                if (string.Equals(listProducts[i].ProductId, productID))
                {
                    resultInfo = listProducts[i];
                    break;
                }
            }
        }

        if (string.IsNullOrEmpty(resultInfo.ProductId) == true)
        {
            // With no match, the value comes from CV.GetDefaultProductInto and its ProductId is
            // overwritten with the mapped id, so the result always carries the requested product's
            // id.
            resultInfo = CV.GetDefaultProductInto(storeItemID);
            resultInfo.ProductId = PluginIDManager.Instance.GetProductId(storeItemID);
        }

        return resultInfo;
    }

    // * 최종 결제처리
    // 파라메터 : 스토어 아이템 ID
    // 리턴 : Bool
    public static bool FinishPurchase(StoreItemID storeItemID)
    {
        FADebug.Log("FinishPurchase(StoreItemID storeItemID)");
        return StoreKitXFruitAttacks_FinishPurchase(PluginIDManager.Instance.GetProductId(storeItemID));
	}

    public static bool FinishPurchase()
    {
        FADebug.Log("FinishPurchase()");
        return StoreKitXFruitAttacks_FinishPurchase(CurItemID);
    }

    public static bool FakeFinishPurchase()
    {
        FADebug.Log("FakeFinishPurchase()");
        // While IsFake stays set, which lasts until the next BeginPurchase, the finish callback
        // skips receipt and analytics work.
        IsFake = true;
        return StoreKitXFruitAttacks_FinishPurchase(CurItemID);
    }

    // * 비정상 결제 처리
    // 파라메터 : 없음
    public static void ProcessErrorPurchase()
    {
        StoreKitXFruitAttacks_ProcessErrorPurchase();
    }

    #endregion

    #region IOS 오류처리에 의해 강제로 호출됨

    // * IOS가 아닌 경우에 결제 오류시 강제 호출됩니다.
    // Callback_StoreKitXFruitAttacks_OnErrorPurchaseResponse
    // 파라메터 : 오류 내용
    public void OnErrorPurchase_ForNotIOS(string error)
    {
        FADebug.Log("OnErrorPurchase_ForNotIOS");
        // Wraps the error in the keys the error callback reads, using CurItemID as the item and an
        // empty errorCode, then runs that shared callback.
        Hashtable hashtable = new Hashtable();
        hashtable["storeItemID"] = CurItemID;
        hashtable["errorDescription"] = error;
        hashtable["errorCode"] = string.Empty;

        string errorInfoJSON = JSON.JsonEncode(hashtable);
        FADebug.Log(errorInfoJSON);
        Callback_StoreKitXFruitAttacks_OnErrorPurchaseResponse(errorInfoJSON);
    }

    #endregion

    #region 콜백함수

    // 결제 오류시 강제 호출됩니다.
    // 파라메터 : (string)
    //           Json 형식 ÷ storeItemID:스토어 아이템 ID   ,   errorDescription : 에러 내용
    private void Callback_StoreKitXFruitAttacks_OnErrorPurchaseResponse(string errorInfoJSON)
    {
        FADebug.Log("Callback_StoreKitXFruitAttacks_OnErrorPurchaseResponse");

        // LoadingImage 제거
        if (Mng_Server.Instance != null)
        {
            // The loader raised by BeginPurchase is removed before the reply is parsed.
            Mng_Server.Instance.BlockEnd();
        }

        var JSONObject = Procurios.Public.JSON.JsonDecode(errorInfoJSON) as Hashtable;

        string storeItemID = string.Empty;
        // Each field is read only when its key holds a value; otherwise it keeps the empty-string
        // default.
        if (JSONObject["storeItemID"] != null)
        {
            storeItemID = JSONObject["storeItemID"] as string;
		}

        string errorDescription = string.Empty;
        if (JSONObject["errorDescription"] != null)
        {
            errorDescription = JSONObject["errorDescription"] as string;
        }

        string errorCode = string.Empty;
        if (JSONObject["errorCode"] != null)
        {
            errorCode = JSONObject["errorCode"] as string;
        }

        FADebug.Log("StoreItemID:" + storeItemID + "ErrorDescription:" + errorDescription);
        // Clearing CurItemID ends tracking of this purchase for the callbacks and SuccessPurchase
        // that follow.
        CurItemID = string.Empty;
    }

    // 구매 요청 후의 콜백함수이다.
    // 서버 검증이 가능하면 서버에 검증을 요청하고, 아니면 바로 결제 성공 처리합니다.
    // Parameter : 구매 정보 Json
    private void Callback_StoreKitXFruitAttacks_OnBeginPurchaseResponse(string json)
    {
        FADebug.Log("Callback_StoreKitXFruitAttacks_OnBeginPurchaseResponse");

        StoreItemID curID = PluginIDManager.Instance.GetStoreItemID(CurItemID);
      
        var JSONObject = Procurios.Public.JSON.JsonDecode(json) as Hashtable;
        string storeItemID = string.Empty;
        string transactionID = string.Empty;
        string idfaId = string.Empty;
        string receipt = string.Empty;
        string signature = string.Empty;
        if (JSONObject != null)
        {
            storeItemID = JSONObject["storeItemID"].ToString();
            transactionID = JSONObject["transactionID"].ToString();
            idfaId = JSONObject["idfaID"].ToString();

            // The receipt and signature are used only by the server verification below.
            receipt = JSONObject["receipt"].ToString();
            signature = JSONObject["signature"].ToString();
        }

        bool isVerifyToServer = false;
        // Verification goes to the server only when an instance exists, it is up and the network
        // works; otherwise the reward is granted locally at once with the parsed transaction id.
        if (Mng_Server.Instance != null && Mng_Server.Instance.OnServerStatus && Mng_Server.Instance.CheckNetworkState())
        {
            isVerifyToServer = true;
        }

        if (isVerifyToServer)
        {
            // VerifyPurchaseIOS is called on every platform here, receiving the idfaID field,
            // receipt, transaction id, item id and signature.
            Mng_Server.Instance.VerifyPurchaseIOS(idfaId, receipt, transactionID, storeItemID, signature);
        }
        else
        {
            SuccessPurchase(transactionID);
        }
    }

    // IOS가 아닌 경우에 결제 후처리 시 강제 호출됩니다.
    public static void OnFakeFinishPurchase_ForNotIOS()
    {
        // LoadingImage 제거
        if (Mng_Server.Instance != null)
        {
            // Removes the loader, shows the fake-purchase message and clears CurItemID; this path
            // grants no reward and sends no receipt.
            Mng_Server.Instance.BlockEnd();
        }
        if (Mng_BtnFunction.Instance != null)
        {
            Mng_BtnFunction.Instance.DelayOkayBtn(Localization.instance.Get("UIFakePurchase"), 0.2f);
        }
        CurItemID = string.Empty;
    }

    // IOS가 아닌 경우에 결제 후처리 시 강제 호출됩니다.
    // Callback_StoreKitXFruitAttacks_OnFinishPurchaseResponse
    // Parameter : 구매 트랜잭션 ID
    public void OnFinishPurchase_ForNotIOS(string transactionID)
    {
        FADebug.Log("OnFinishPurchase_ForNotIOS");

		// Builds the three keys the finish callback reads, from CurItemID and the given
		// transaction id; idfaID gets fixed text.
		Hashtable hashtable = new Hashtable();
        hashtable["storeItemID"] = CurItemID;
        hashtable["transactionID"] = transactionID;
        hashtable["idfaID"] = "It's not iOS Device.";

        string errorInfoJSON = JSON.JsonEncode(hashtable);
        FADebug.Log(errorInfoJSON);
        Callback_StoreKitXFruitAttacks_OnFinishPurchaseResponse(errorInfoJSON);
    }

    // call back when purchase done.
    //   Json÷ storeItemID ÷ transactionID 결재 TransactionID
    private void Callback_StoreKitXFruitAttacks_OnFinishPurchaseResponse(string json)
    {
        FADebug.Log("Callback_StoreKitXFruitAttacks_OnFinishPurchaseResponse");

        // LoadingImage 제거
        if (Mng_Server.Instance != null)
        {
            // The loader is removed before the IsFake check, so fake purchases lose it too.
            Mng_Server.Instance.BlockEnd();
        }

        if (IsFake == false)
        {
            var JSONObject = Procurios.Public.JSON.JsonDecode(json) as Hashtable;
            string storeItemID = string.Empty;
            string transactionID = string.Empty;
            string idfaID = string.Empty;

            if (JSONObject != null)
            {
                storeItemID = JSONObject["storeItemID"].ToString();
                transactionID = JSONObject["transactionID"].ToString();
                idfaID = JSONObject["idfaID"].ToString();
            }


            // "0" marks an unmapped item; each known StoreItemID maps to the product name sent
            // with the receipt and analytics, for example TestGem120 becomes Gem_2.
            string productId = "0";
            StoreItemID curItemID = PluginIDManager.Instance.GetStoreItemID(storeItemID);
            switch (curItemID)
            {
                case StoreItemID.TestGem10:
                    productId = "Gem_0";
                    break;

                case StoreItemID.TestGem60:
                    productId = "Gem_1";
                    break;

                case StoreItemID.TestGem120:
                    productId = "Gem_2";
                    break;
                case StoreItemID.TestGem240:
                    productId = "Gem_3";
                    break;

                case StoreItemID.TestGem600:
                    productId = "Gem_4";
                    break;
                case StoreItemID.LimitedPackage_SATI4:
                    productId = "JamPack_SATI4";
                    break;
                case StoreItemID.LimitedPackage_Gold:
                    productId = "JamPack_Gold";
                    break;
                case StoreItemID.LimitedPackage_SATI5:
                    productId = "JamPack_SATI5";
                    break;
                case StoreItemID.LimitedPackage_SATI6:
                    productId = "JamPack_SATI6";
                    break;
                case StoreItemID.SpecialPurchase:
                    productId = "SpecialPurchase";
                    break;
            }


            if (productId.Equals("0"))
            {
                FADebug.Log("Invalid StoreItemID : " + storeItemID);                
                // Unmapped items log and return here, so no receipt or analytics event is sent for
                // them.
                return;
            }

            //게임분석 데이터 분석
            Mng_Server server = Mng_Server.Instance;
            // Receipt and analytics go out only when the server instance exists and
            // IsTrackedAnalyticEvent is true; this callback grants no reward itself.
            if (server != null && server.IsTrackedAnalyticEvent == true)
            {
                string tempOS = "window";
                // Any platform other than Android reports iOS, so the initial window value is
                // always replaced.
                if (Application.platform == RuntimePlatform.Android)
                {
                    tempOS = "Android";
                }
                else
                {
                    tempOS = "iOS";
                }
                string country = "america";
                string userID = server.UserID;
                // An empty user id is sent as "0", and the country is always the fixed text above.
                if (string.IsNullOrEmpty(userID) == true)
                {
                    userID = "0";
                }
                server.SendReceipt(productId, transactionID, tempOS, country, 0, userID, idfaID);
                server.SaveData(false, false);

                string storeCategory = "Purchase store";
                // Splitting on the underscore gives the prefix, so JamPack_Gold yields JamPack; a
                // package bought while loadedLevel is 3 is filed under Stage fail, everything else
                // under Purchase store.
                string[] productIDSplit = productId.Split('_');
                if (productIDSplit[0].Equals("JamPack") && Application.loadedLevel == 3)
                {
                    //점핑팩일때
                    storeCategory = "Stage fail";
                }
                KochavaManager.CheckKochava_BuyCashItem(productId, storeCategory);
            }
        }

        // Reached for fake purchases and for mapped items, which clears CurItemID on both paths.
        CurItemID = string.Empty;
    }

    private void Callback_StoreKitXFruitAttacks_OnProcessErrorPurchase(string json)
    {
        FADebug.Log("Callback_StoreKitXFruitAttacks_OnProcessErrorPurchase");

        var JSONObject = Procurios.Public.JSON.JsonDecode(json) as Hashtable;
        string storeItemID = string.Empty;
        string transactionID = string.Empty;
        if (JSONObject != null)
        {
            storeItemID = JSONObject["storeItemID"].ToString();
            transactionID = JSONObject["transactionID"].ToString();
        }
        FADebug.Log(storeItemID + " : " + transactionID);

        // CurItemID is set from the reply before anything else, because SuccessPurchase reads the
        // item only from CurItemID.
        CurItemID = storeItemID;
        string productId = "0";
        // Same item-to-name mapping as the finish callback; here it serves only as a validity
        // check, and the name is not used afterwards.
        switch (PluginIDManager.Instance.GetStoreItemID(storeItemID))
        {
            case StoreItemID.TestGem10:
                productId = "Gem_0";
                break;

            case StoreItemID.TestGem60:
                productId = "Gem_1";
                break;

            case StoreItemID.TestGem120:
                productId = "Gem_2";
                break;
            case StoreItemID.TestGem240:
                productId = "Gem_3";
                break;

            case StoreItemID.TestGem600:
                productId = "Gem_4";
                break;
            case StoreItemID.LimitedPackage_SATI4:
                productId = "JamPack_SATI4";
                break;
            case StoreItemID.LimitedPackage_Gold:
                productId = "JamPack_Gold";
                break;
            case StoreItemID.LimitedPackage_SATI5:
                productId = "JamPack_SATI5";
                break;
            case StoreItemID.LimitedPackage_SATI6:
                productId = "JamPack_SATI6";
                break;
            case StoreItemID.SpecialPurchase:
                productId = "SpecialPurchase";
                break;
        }

        if (productId.Equals("0"))
        {
            FADebug.Log("Invalid StoreItemID : " + storeItemID);
            return;
        }

        SuccessPurchase(transactionID);
    }

    /* 결제시 후처리 함수
     * 보상 처리 후 OnFinishPurchase_ForNotIOS를 호출한다.
     */
    public static void SuccessPurchase(string transactionId)
    {
        FADebug.Log("SuccessPurchase : " + transactionId);

        FADebug.Log(CurItemID + " : " + transactionId);
        // The item comes from the static CurItemID, not from the transaction; a result of None
        // logs and returns without granting anything.
        StoreItemID curItemID = PluginIDManager.Instance.GetStoreItemID(CurItemID);
        if (curItemID == StoreItemID.None)
        {
            FADebug.Log("Invalid StoreItemID : " + CurItemID);
            return;
        }
        int cash = 0;
        // 첫 구매 확인 후 2배 적립 보상
        bool cashDouble = false;
        // Base gem amounts per item; each gem item is doubled on its first purchase only, tracked
        // by its own IsPurchaseGem flag set to 1 here, so a first TestGem60 gives 60 doubled to
        // 120 and later ones give 60.
        switch (curItemID)
        {
            case StoreItemID.TestGem10:
                cash = 20;
                if (GameData.userinfo.IsPurchaseGem0.get() == 0)
                {
                    cashDouble = true;
                    GameData.userinfo.IsPurchaseGem0.set(1);
                }
                break;

            case StoreItemID.TestGem60:
                cash = 60;
                if (GameData.userinfo.IsPurchaseGem1.get() == 0)
                {
                    cashDouble = true;
                    GameData.userinfo.IsPurchaseGem1.set(1);
                }
                break;

            case StoreItemID.TestGem120:
                cash = 150;
                if (GameData.userinfo.IsPurchaseGem2.get() == 0)
                {
                    cashDouble = true;
                    GameData.userinfo.IsPurchaseGem2.set(1);
                }
                break;
            case StoreItemID.TestGem240:
                cash = 350;
                if (GameData.userinfo.IsPurchaseGem3.get() == 0)
                {
                    cashDouble = true;
                    GameData.userinfo.IsPurchaseGem3.set(1);
                }
                break;

            case StoreItemID.TestGem600:
                cash = 1000;
                if (GameData.userinfo.IsPurchaseGem4.get() == 0)
                {
                    cashDouble = true;
                    GameData.userinfo.IsPurchaseGem4.set(1);
                }
                break;

            // Limited packages leave cash at 0 and so take the item branch below.
            case StoreItemID.LimitedPackage_SATI4:
            case StoreItemID.LimitedPackage_Gold:
            case StoreItemID.LimitedPackage_SATI5:
            case StoreItemID.LimitedPackage_SATI6:
                break;

            case StoreItemID.SpecialPurchase:
                // Any positive value sends SpecialPurchase into the cash branch, where the amount
                // is replaced by an entry of CV.SpecialGemPurchaseCount.
                cash = 1123123;
                break;
        }
        if (cashDouble)
        {
            cash *= 2;
        }
        if (cash > 0)
        {
            if (curItemID == StoreItemID.SpecialPurchase)
            {
                // The stored level is capped at 2 before it indexes the table, and it is set to -1
                // after the grant.
                int level = PlayerPrefs.GetInt("SpecialPurchaseLevel", 0);
                if (level > 2)
                {
                    level = 2;
                }
                int index = CV.SpecialGemPurchaseCount[level];
                cash = index;
				if (Mng_Wallet.Instance != null)
				{
					Mng_Wallet.Instance.GetCash(cash, false);
					Mng_Wallet.Instance.RenewCash(null);
				}
				PlayerPrefs.SetInt("SpecialPurchaseLevel", -1);
                
                MessageBox_SpecialPurchase msg = FindObjectOfType(typeof(MessageBox_SpecialPurchase)) as MessageBox_SpecialPurchase;
                if (msg != null)
                {
                    msg.GetGemSeed();
                }
            }
            else
            {
                // Every other gem item is credited straight to the wallet.
                Mng_Wallet.Instance.GetCash(cash, false);
            }
        }
        else
        {
            // jamType is the satis Type the package refers to; Gold uses 0, which skips the
            // ownership check below.
            int jamType = 0;
            switch (curItemID)
            {
                case StoreItemID.LimitedPackage_SATI4:
                    jamType = 3;
                    GameData.userinfo.IsCheckPurchaseLimitedPackage_sati4.Add(1);
                    break;
                
                case StoreItemID.LimitedPackage_Gold:
                    jamType = 0;
                    GameData.userinfo.IsCheckPurchaseLimitedPackage_gold.Add(1);
                    break;

                case StoreItemID.LimitedPackage_SATI5:
                    jamType = 4;
                    GameData.userinfo.IsCheckPurchaseLimitedPackage_sati5.Add(1);
                    break;

                case StoreItemID.LimitedPackage_SATI6:
                    jamType = 5;
                    GameData.userinfo.IsCheckPurchaseLimitedPackage_sati6.Add(1);
                    break;
            }
            
            // An open limited-package box grants the item itself; otherwise Mng_Reward receives
            // the package with check 1 when GameData.satis already holds that type, so SATI5 sets
            // jamType 4 and check becomes 1 if any satis entry has Type 4.
            MessageBox_LimitedPackage limitedPackage = FindObjectOfType(typeof(MessageBox_LimitedPackage)) as MessageBox_LimitedPackage;
            if (limitedPackage != null)
            {
                limitedPackage.GetItem();
            }
            else
            {
                // 점핑팩
                int check = 0;
                if (jamType > 0)
                {
                    for (int i = 0; i < GameData.satis.Count; i++)
                    {
                        if (GameData.satis[i].Type.get() == jamType)
                        {
                            check = 1;
                            break;
                        }
                    }
                }
                if (Mng_Reward.Instance != null)
                {
                    Mng_Reward.Instance.GetJamPack(check, jamType);
                }
            }

        }

        // Records that at least one purchase was made, then saves all game data before any UI
        // refresh.
        if (GameData.userinfo.IsPurchaseForAnyItem.get() == 0)
        {
            GameData.userinfo.IsPurchaseForAnyItem.set(1);
        }
        GameData.SaveGameData();

        // An open gem-seed box refreshes itself; only without one is a reward message with the
        // cash amount shown and the wallet display renewed.
        MB_Select_GetGemSeed msgCash = FindObjectOfType(typeof(MB_Select_GetGemSeed)) as MB_Select_GetGemSeed;
        if (msgCash != null)
        {
            msgCash.Refresh();
        }
        else if (cash > 0)
        {
            if (Mng_BtnFunction.Instance != null)
            {
                Mng_BtnFunction.Instance.DelayOkayBtn(string.Format(Localization.instance.Get("CuponRewardMsg_GemSeed"), cash), 0.3f);
            }
            if (Mng_Wallet.Instance != null)
            {
                Mng_Wallet.Instance.RenewGoldCash(null, null);
            }
        }

        // This static method needs the scene's instance to run the finish chain, which removes the
        // loader, sends the receipt and clears CurItemID.
        StoreKitXFruitAttacks serverInfo = FindObjectOfType(typeof(StoreKitXFruitAttacks)) as StoreKitXFruitAttacks;
        serverInfo.OnFinishPurchase_ForNotIOS(transactionId);
    }
    #endregion
}
