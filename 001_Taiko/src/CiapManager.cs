/*
 * Runs consumable in-app purchases through Unity IAP and has the game server (Cserver) check each
 * receipt before the store transaction is confirmed. Setup copies the server's purchase master
 * list and registers its products with the store, and callers poll IsEndSetup and IsSuccessSetup
 * until OnInitialized or OnInitializeFailed arrives. Buy and BuyShop look up the master entry and
 * keep its id, pieces, price and tokens in fields, then start the store purchase. ProcessPurchase
 * leaves the transaction pending while a coroutine sends the receipt, waits for Cserver.IsEnd, and
 * confirms on success or on a listed error code. One purchase runs at a time, and callers poll
 * IsEndBuy, IsSuccessBuy and IsCancelBuy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using elrinex;
using elrinex.response;
using elrinex.api;
using elrinex.entity;

public class CiapManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Assigned only in OnInitialized; each public buy path checks m_Initialized before using it.
	/// </summary>
	private IStoreController m_Controller;
	private IAppleExtensions m_AppleExtensions;

	/// <summary>
	/// Computed in Initialize from the runtime platform and module.androidStore; the Google Play
	/// flag picks both the receipt parsing branch and whether a developer payload is sent.
	/// </summary>
	private bool m_IsGooglePlayStoreSelected;
	private bool m_IsSamsungAppsStoreSelected;
	private bool m_IsCloudMoolahStoreSelected;
	private string m_LastTransationID;
	private string m_LastReceipt;
	private string m_CloudMoolahUserName;
	private bool m_IsLoggedIn;

	/// <summary>
	/// Initializing is true while waiting for the store callback, which then sets exactly one of
	/// Initialized or InitializeFailed.
	/// </summary>
	private bool m_Initialized = false;
	private bool m_InitializeFailed = false;
	private bool m_Initializing = false;

	/// <summary>
	/// InProgress spans from InitiatePurchase to the store callback, Submitting spans the server
	/// round trip, and Failed and Cancel hold the outcome that the IsSuccessBuy and IsCancelBuy
	/// polls read.
	/// </summary>
	private bool m_PurchaseInProgress = false;
	private bool m_PurchaseSubmitting = false;
	private bool m_PurchaseFailed = false;
	private bool m_PurchaseCancel = false;
	private bool m_Restore = false;
	private bool m_RestoreFailed = false;
	/// <summary>
	/// True while ResumeCheckCoroutine runs, so ResumeCheck cannot start a second one.
	/// </summary>
	private bool m_Resume = false;
	/// <summary>
	/// Set when the server rejects a receipt whose error code is not in ReceiptDisposeErrorCode, so
	/// the next resume check resubmits it through BuyRetry.
	/// </summary>
	private bool m_NeedBuyRetry = false;
	/// <summary>
	/// Zero means no master entry is chosen; ProcessPurchase fills it from the master list when
	/// zero, and the coroutine sends nothing to the server while it is still zero.
	/// </summary>
	private long m_PurchaseID = 0;
	private int m_PurchaseItemPieces = 0;
	private double m_PurchaseItemYen = 0.0;
	private string[] m_PurchaseAdjustToken = null;
	/// <summary>
	/// Passed to the effect manager; BuyRetry can set it false so a resubmitted receipt plays
	/// without the purchase view.
	/// </summary>
	private bool m_PurchaseEffectIsPurchaseView = true;

	/// <summary>
	/// Values of -1 or 0 select the plain server requests and a positive value selects the Shop
	/// variants; Buy(string) resets it to -1 and BuyShop sets it from its argument.
	/// </summary>
	private long m_PruchaseShopID = -1;

	private List<PurchaseMasterData> _purchaseMaster = null;

	private static CiapManager _iapMgr = null;
	[SerializeField] private CiapEffectManager _iapEffectMgr = null;
	private const int EffectMinNum = 8;
	private const int EffectMaxNum = 30;
	private const float EffectViewRate = 0.003f;

	private string IAP_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private string TizenGroupID = "YOUR_TIZEN_GROUP_ID";

	/// <summary>
	/// Holds product ids whose confirmation waits on the server; an id is removed only after a
	/// server round trip ends, not when no request could be sent.
	/// </summary>
	private HashSet<string> m_PendingProducts = new HashSet<string>();

	/// <summary>
	/// Instantiates the prefab at the Resources path only once; later calls return while the
	/// instance exists, and Instance stays null if the prefab has no CiapManager component.
	/// </summary>
	public static void Initialize(string path)
	{
		if (_iapMgr != null) {
			return;
		}
		
		GameObject go = Instantiate(Resources.Load(path)) as GameObject;
		if (go != null) {
			go.name = "iapManager";
			_iapMgr = go.GetComponent<CiapManager>();
		}
	}
	public static CiapManager Instance
	{
		get {
			return _iapMgr;
		}
	}

	/// <summary>
	/// Ignores repeat calls while setup is running or done. Each distinct productId is registered
	/// once as a Consumable under the same id for GooglePlay and AppleAppStore; for a list A, B, A,
	/// only A and B are added and the third entry is logged.
	/// </summary>
	private void Initialize(PurchaseResponse pr)
	{
		if (m_Initialized || m_Initializing) {
			return;
		}
		if (pr == null || pr.purchaseData == null) {
			Debug.LogWarning("CiapManager.Setup() PurchaseResponse is none.");
			return;
		}
		
		StandardPurchasingModule module = StandardPurchasingModule.Instance();
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
		
		var builder = ConfigurationBuilder.Instance(module);
		// Configures the Microsoft, Google Play, Amazon and Samsung backends on the same builder
		// before Initialize is called.
		builder.Configure<IMicrosoftConfiguration>().useMockBillingSystem = true;
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey(IAP_KEY);

		m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;
		m_IsCloudMoolahStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.CloudMoolah;
		for (int i = 0; i < pr.purchaseData.Count; i++) {
			bool flag = false;
			for (int j = 0; j < i; j++) {
				if (pr.purchaseData[i].productId == pr.purchaseData[j].productId) {
					flag = true;
					break;
				}
			}
			
			if (flag) {
				Debug.Log("CiapManager.Setup() Duplicate product ID: " + pr.purchaseData[i].productId);
			} else {
				builder.AddProduct(pr.purchaseData[i].productId, ProductType.Consumable, new IDs() {
					{pr.purchaseData[i].productId, "GooglePlay", "AppleAppStore"}
				});
			}
		}
		builder.Configure<IAmazonConfiguration>().WriteSandboxJSON(builder.products);
		builder.Configure<ISamsungAppsConfiguration>().SetMode(SamsungAppsMode.AlwaysSucceed);
		m_IsSamsungAppsStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.SamsungApps;
		// The flags are set just before UnityPurchasing.Initialize because its result arrives
		// later through OnInitialized or OnInitializeFailed.
		m_Initialized = false;
		m_InitializeFailed = false;
		m_Initializing = true;
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Keeps the controller, registers the deferred listener and logs each purchasable product. A
	/// product that still has a receipt is only logged; it is resubmitted only when BuyRetry is
	/// called.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
		m_AppleExtensions.RegisterPurchaseDeferredListener(new Action<Product>(OnDeferred));
		Debug.Log("Available items:");
		foreach (var product in controller.products.all)
		{
			if (product.availableToPurchase)
			{
				Debug.Log(string.Join(" - ",
					new[]
				{
					product.metadata.localizedTitle,
					product.metadata.localizedDescription,
					product.metadata.isoCurrencyCode,
					product.metadata.localizedPrice.ToString(),
					product.metadata.localizedPriceString,
					product.transactionID,
					product.receipt
				}));
				if (product.hasReceipt) {
					Debug.Log("Unsubmit receipt: " + product.definition.id);
					Debug.Log("Need to BuyRetry()");
				}
			}
		}
		m_Initialized = true;
		m_InitializeFailed = false;
		m_Initializing = false;
	}

	/// <summary>
	/// Any failure reason ends setup with InitializeFailed set, so IsEndSetup becomes true and
	/// IsSuccessSetup false.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			Debug.Log("No products available for purchase!");
			break;
		}
		m_Initialized = false;
		m_InitializeFailed = true;
		m_Initializing = false;
	}

	/// <summary>
	/// Field names match the Unity IAP receipt JSON (Store, TransactionID, Payload). On Google Play
	/// the Payload string is itself JSON, read into CreceiptPayloadJsonAndroid to get json and
	/// signature.
	/// </summary>
	[Serializable]
	private class CreceiptJson
	{
		public string Store;
		public string TransactionID;
		public string Payload;
	}

	[Serializable]
	private class CreceiptPayloadJsonAndroid
	{
		public string json;
		public string signature;
	}
	
	/// <summary>
	/// Returns Pending so the store keeps the transaction open until ConfirmPendingPurchase runs
	/// after the server replies; an unconfirmed purchase keeps its receipt and can be retried.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("Receipt: " + e.purchasedProduct.receipt);
		m_LastTransationID = e.purchasedProduct.transactionID;
		m_LastReceipt = e.purchasedProduct.receipt;
		m_PurchaseInProgress = false;
		m_PurchaseCancel = false;

		// Zero here means no buy call chose an entry, as after Setup or for a purchase the store
		// delivers on its own, so the entry is found by product id.
		if (m_PurchaseID == 0) {
			for (int i = 0; i < _purchaseMaster.Count; i++) {
				if (_purchaseMaster[i].productId == e.purchasedProduct.definition.id) {
					m_PurchaseID = _purchaseMaster[i].id;
					m_PurchaseItemPieces = _purchaseMaster[i].pieces;
					m_PurchaseItemYen = _purchaseMaster[i].price;
					if (_purchaseMaster[i].adjustToken != null) {
						m_PurchaseAdjustToken = new string[_purchaseMaster[i].adjustToken.Length];
						for (int j = 0; j < m_PurchaseAdjustToken.Length; j++) {
							m_PurchaseAdjustToken[j] = _purchaseMaster[i].adjustToken[j];
						}
					}
					break;
				}
			}
		}

		// Submitting is set before InProgress would read false alone, so IsEndBuy stays false
		// until the coroutine finishes.
		m_PurchaseSubmitting = true;
		StartCoroutine(ConfirmPendingPurchaseCoroutine(e.purchasedProduct));
		return PurchaseProcessingResult.Pending;
	}
	
	/// <summary>
	/// Sends the receipt to the server, waits for the reply, confirms or keeps the purchase, and
	/// plays the effect. Used by both ProcessPurchase and BuyRetry.
	/// </summary>
	IEnumerator ConfirmPendingPurchaseCoroutine(Product p)
	{
		m_PendingProducts.Add(p.definition.id);
		Debug.Log("Delaying confirmation of " + p.definition.id);

		bool rightReceipt = false;
		// rightReceipt is true only when a server request was actually sent; otherwise no waiting
		// happens, the product stays unconfirmed and in m_PendingProducts, and only Submitting is
		// cleared.
		if (!string.IsNullOrEmpty(p.receipt)) {
			CreceiptJson receiptJson = JsonUtility.FromJson<CreceiptJson>(p.receipt);
			if (m_IsGooglePlayStoreSelected) {
				if (!string.IsNullOrEmpty(receiptJson.Payload)) {
					CreceiptPayloadJsonAndroid payloadJson = JsonUtility.FromJson<CreceiptPayloadJsonAndroid>(receiptJson.Payload);
					if (!string.IsNullOrEmpty(payloadJson.json) && !string.IsNullOrEmpty(payloadJson.signature) && m_PurchaseID != 0) {
						if (m_PruchaseShopID > 0)
						{
							Cserver.RequestPurchaseAndroidShop(payloadJson.json, payloadJson.signature, m_PurchaseID, m_PruchaseShopID);
						}
						else
						{
							Cserver.RequestPurchaseAndroid(payloadJson.json, payloadJson.signature, m_PurchaseID);
						}
						rightReceipt = true;
					}
				}
			}
			else {
				if (!string.IsNullOrEmpty(receiptJson.Payload) && !string.IsNullOrEmpty(p.transactionID) && m_PurchaseID != 0) {
					if (m_PruchaseShopID > 0)
					{
						Cserver.RequestPurchaseIOSShop(receiptJson.Payload, p.transactionID, m_PurchaseID, m_PruchaseShopID);
					}
					else
					{
						Cserver.RequestPurchaseIOS(receiptJson.Payload, p.transactionID, m_PurchaseID);
					}
					rightReceipt = true;
				}
			}
		}
		if (rightReceipt) {
			// The loop leaves only once Cserver.IsEnd is true while m_PurchaseFailed is clear;
			// until then it yields one frame at a time.
			while (true) {
				if (!Cserver.IsEnd) {
					yield return null;
				} else {
					if (m_PurchaseFailed) {
						yield return null;
					} else {
						
						if (Cserver.IsSuccess) {
							Debug.Log("Cserver.RequestPurchase: Success");
							m_PurchaseFailed = false;
							m_NeedBuyRetry = false;
							Debug.Log("Confirming purchase of " + p.definition.id);
							// Confirming only after server success means a rejected or unsent
							// receipt stays with the store for a later BuyRetry.
							m_Controller.ConfirmPendingPurchase(p);
							if (m_PurchaseAdjustToken != null) {
								for (int i = 0; i < m_PurchaseAdjustToken.Length; i++) {
									// The last token is sent with the price and the others without
									// it; with three tokens, the first two go plain and the third
									// carries m_PurchaseItemYen.
									if (i == m_PurchaseAdjustToken.Length - 1) {
										CadjustManager.Instance.SendToken(m_PurchaseAdjustToken[i], m_PurchaseItemYen);
									} else {
										CadjustManager.Instance.SendToken(m_PurchaseAdjustToken[i]);
									}
								}
							}
						} else {
							Debug.Log("Cserver.RequestPurchase: Failed");
							m_PurchaseFailed = true;
							m_NeedBuyRetry = true;
							bool flag = false;
							// For error codes in ReceiptDisposeErrorCode the purchase is confirmed
							// anyway and no retry is marked; any other failure keeps the receipt
							// and sets m_NeedBuyRetry.
							for (int i = 0; i < ReceiptDisposeErrorCode.Length; i++) {
								if (Cserver.ErrorCode == ReceiptDisposeErrorCode[i]) {
									flag = true;
									break;
								}
							}
							if (flag) {
								Debug.Log("Confirming purchase of " + p.definition.id);
								m_Controller.ConfirmPendingPurchase(p);
								m_NeedBuyRetry = false;
							}
						}
						break;
					}
				}
			}
			if (!m_PurchaseFailed) {
				if (m_PurchaseItemPieces > 0) {
					// The count is pieces times 0.003 plus 8, truncated and capped at 30. For
					// example, 1000 pieces gives 3 + 8 = 11, and 8000 pieces gives 24 + 8 = 32,
					// which is capped to 30.
					int numEffect = (int)((float)m_PurchaseItemPieces * EffectViewRate + (float)EffectMinNum);
					if (numEffect > EffectMaxNum) {
						numEffect = EffectMaxNum;
					}
					_iapEffectMgr.Create(numEffect, m_PurchaseEffectIsPurchaseView);
				}
			}
			m_PendingProducts.Remove(p.definition.id);
		}

		// Cleared on every path, so IsEndBuy turns true even when nothing was sent to the server.
		m_PurchaseSubmitting = false;
	}
	
	/// <summary>
	/// Both Failed and Cancel are set for every failure reason, so IsCancelBuy reports true for any
	/// store failure, not only a user cancel.
	/// </summary>
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Debug.Log("Purchase failed: " + item.definition.id);
		Debug.Log(r);
		m_PurchaseInProgress = false;
		m_PurchaseFailed = true;
		m_PurchaseCancel = true;
	}
	
	/// <summary>
	/// Callback for the Apple restore started in Restore; it ends the restore wait and records
	/// whether it succeeded.
	/// </summary>
	private void OnTransactionsRestored(bool success)
	{
		m_Restore = false;
		m_RestoreFailed = !success;
		Debug.Log("Transactions restored.");
	}
	
	private void OnDeferred(Product item)
	{
		Debug.Log("Purchase deferred: " + item.definition.id);
	}

	/// <summary>
	/// The login state is used only by Buy, which logs a warning when the CloudMoolah store is
	/// selected and login has not succeeded.
	/// </summary>
	public void LoginResult(LoginResultState state, string errorMsg)
	{
		if (state == LoginResultState.LoginSucceed) {
			m_IsLoggedIn = true;
		} else {
			m_IsLoggedIn = false;
		}
		Debug.Log("LoginResult: state: " + state.ToString() + " errorMsg: " + errorMsg);
	}

	public void RegisterSucceeded(string cmUserName)
	{
		Debug.Log("RegisterSucceeded: cmUserName = " + cmUserName);
		m_CloudMoolahUserName = cmUserName;
	}

	public void RegisterFailed(FastRegisterError error, string errorMessage)
	{
		Debug.Log("RegisterFailed: error = " + error.ToString() + ", errorMessage = " + errorMessage);
	}

	//- Start ----------------------------------------------------------------------------------
	private void Awake()
	{
		// Keeps the manager, and with it any running purchase coroutine, alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}	// function: Awake
	
	private void Start()
	{
	}	// function: Start
	
	private void Update()
	{
	}	// function: Update

	/// <summary>
	/// pr and pr.purchaseData must not be null here, because the List constructor throws on null
	/// before Initialize's own check runs. Resetting m_PurchaseID makes ProcessPurchase find the
	/// entry by product id for purchases the store delivers on its own.
	/// </summary>
	public void Setup(PurchaseResponse pr)
	{
		m_PurchaseID = 0;
		_purchaseMaster = new List<PurchaseMasterData>(pr.purchaseData);
		Initialize(pr);

		_iapEffectMgr.Setup();
	}
	
	/// <summary>
	/// True once either store callback has run; check IsSuccessSetup afterwards to tell the two
	/// apart.
	/// </summary>
	public bool IsEndSetup()
	{
		return m_Initialized || m_InitializeFailed;
	}
	
	public bool IsSuccessSetup()
	{
		return m_Initialized && !m_InitializeFailed;
	}

	/// <summary>
	/// Starts only when no resume is running and Cserver has no request open; otherwise the call
	/// does nothing and IsEndResumeCheck keeps its current value.
	/// </summary>
	public void ResumeCheck()
	{
		if (!m_Resume && Cserver.IsEnd) {
			m_Resume = true;
			StartCoroutine(ResumeCheckCoroutine());
		}
	}

	public bool IsEndResumeCheck()
	{
		return !m_Resume;
	}

	/// <summary>
	/// Fetches the purchase list, then either runs Setup if the store never initialized, or
	/// resubmits a rejected receipt without the purchase view, waiting for each step before
	/// clearing m_Resume.
	/// </summary>
	IEnumerator ResumeCheckCoroutine()
	{
		Cserver.RequestPurchaseList();
		while (!Cserver.IsEnd || Cserver.purchaseResponse == null) {
			yield return null;
		}
		if (!m_Initialized) {
			Setup(Cserver.purchaseResponse);
			while (!IsEndSetup()) {
				yield return null;
			}
		} else if (m_NeedBuyRetry) {
			BuyRetry(false);
			while (!IsEndBuy()) {
				yield return null;
			}
		}
		m_Resume = false;
	}

	/// <summary>
	/// Maps a master id to its product id. An unknown id leaves productID null, and Buy(string)
	/// then rejects it as an unknown product; the entry's fields are filled again there.
	/// </summary>
	public bool Buy(int purchaseID)
	{
		string productID = null;
		if (!m_Initialized) {
			Debug.LogWarning("CiapManager.Buy() が Setup() より先に呼ばれました");
			return false;
		}
		if (_purchaseMaster == null) {
			Debug.LogWarning("CiapManager.Buy() 課金販売マスターデータが未取得です");
			return false;
		}

		for (int i = 0; i < _purchaseMaster.Count; i++) {
			if (_purchaseMaster[i].id == purchaseID) {
				productID = _purchaseMaster[i].productId;
				break;
			}
		}

		m_PurchaseID = purchaseID;

		return Buy(productID);
	}
	
	/// <summary>
	/// The product must exist both in the store catalogue and in the master list. The master loop
	/// fills the id, pieces, price and tokens used later by the coroutine, and the shop id is reset
	/// so the plain server request is used.
	/// </summary>
	public bool Buy(string productID)
	{
		int index = -1;
		if (!m_Initialized) {
			Debug.LogWarning("CiapManager.Buy() が Setup() より先に呼ばれました");
			return false;
		}
		if (_purchaseMaster == null) {
			Debug.LogWarning("CiapManager.Buy() 課金販売マスターデータが未取得です");
			return false;
		}

		for (int i = 0; i < m_Controller.products.all.Length; i++) {
			if (m_Controller.products.all[i].definition.id == productID) {
				index = i;
				break;
			}
		}
		if ((index < 0) || (index >= m_Controller.products.all.Length)) {
			Debug.LogWarning("CiapManager.Buy() 不正なIDです");
			return false;
		}

		for (int i = 0; i < _purchaseMaster.Count; i++) {
			if (_purchaseMaster[i].productId == productID) {
				m_PurchaseID = _purchaseMaster[i].id;
				m_PurchaseItemPieces = _purchaseMaster[i].pieces;
				m_PurchaseItemYen = _purchaseMaster[i].price;
				if (_purchaseMaster[i].adjustToken != null) {
					m_PurchaseAdjustToken = new string[_purchaseMaster[i].adjustToken.Length];
					for (int j = 0; j < m_PurchaseAdjustToken.Length; j++) {
						m_PurchaseAdjustToken[j] = _purchaseMaster[i].adjustToken[j];
					}
				}
				break;
			}
		}
		m_PruchaseShopID = -1;
		return Buy(m_Controller.products.all[index]);
	}
	
	/// <summary>
	/// Same as Buy(string), except the shop id is stored, and only when a matching master entry is
	/// found.
	/// </summary>
	public bool BuyShop(string productID,long shopid)
	{
		int index = -1;
		if (!m_Initialized) {
			Debug.LogWarning("CiapManager.Buy() が Setup() より先に呼ばれました");
			return false;
		}
		if (_purchaseMaster == null) {
			Debug.LogWarning("CiapManager.Buy() 課金販売マスターデータが未取得です");
			return false;
		}

		for (int i = 0; i < m_Controller.products.all.Length; i++) {
			if (m_Controller.products.all[i].definition.id == productID) {
				index = i;
				break;
			}
		}
		if ((index < 0) || (index >= m_Controller.products.all.Length)) {
			Debug.LogWarning("CiapManager.Buy() 不正なIDです");
			return false;
		}

		for (int i = 0; i < _purchaseMaster.Count; i++) {
			if (_purchaseMaster[i].productId == productID) {
				m_PurchaseID = _purchaseMaster[i].id;
				m_PurchaseItemPieces = _purchaseMaster[i].pieces;
				m_PurchaseItemYen = _purchaseMaster[i].price;
				m_PruchaseShopID = shopid;
				if (_purchaseMaster[i].adjustToken != null) {
					m_PurchaseAdjustToken = new string[_purchaseMaster[i].adjustToken.Length];
					for (int j = 0; j < m_PurchaseAdjustToken.Length; j++) {
						m_PurchaseAdjustToken[j] = _purchaseMaster[i].adjustToken[j];
					}
				}
				break;
			}
		}
		return Buy(m_Controller.products.all[index]);
	}
	
	/// <summary>
	/// Refuses a new purchase while one is in progress or still being submitted. On Google Play a
	/// developer payload built from the user's id goes with the purchase.
	/// </summary>
	private bool Buy(Product product)
	{
		if (m_PurchaseInProgress || m_PurchaseSubmitting) {
			Debug.Log("Please wait, purchasing ...");
			return false;
		}
		if (m_IsCloudMoolahStoreSelected && !m_IsLoggedIn) {
			Debug.LogWarning("CloudMoolah purchase notifications will not be forwarded server-to-server. Login incomplete.");
		}
		m_PurchaseInProgress = true;
		m_PurchaseSubmitting = false;
		m_PurchaseFailed = false;
		m_PurchaseCancel = false;
		m_PurchaseEffectIsPurchaseView = true;
		if (m_IsGooglePlayStoreSelected) {
			string developerPayload;
			developerPayload = LorvariaHttp.GetDeveloperPayload(LorvariaWebManager.Instance.GetUuId());
			m_Controller.InitiatePurchase(product, developerPayload);
		} else {
			m_Controller.InitiatePurchase(product);
		}
		return true;
	}

	/// リトライ時は与えられた引数でPurchaseView再生を変更する
	public bool BuyRetry(bool purchaseView)
	{
		if (!m_Initialized) {
			Debug.LogWarning("CiapManager.BuyRetry() が Setup() より先に呼ばれました");
			return false;
		}
		if (_purchaseMaster == null) {
			Debug.LogWarning("CiapManager.BuyRetry() 課金販売マスターデータが未取得です");
			return false;
		}

		m_PurchaseInProgress = false;
		m_PurchaseCancel = false;
		m_PurchaseFailed = false;
		m_PurchaseSubmitting = false;

		for (int i = 0; i < m_Controller.products.all.Length; i++) {
			if (m_Controller.products.all[i].hasReceipt) {
				m_LastTransationID = m_Controller.products.all[i].transactionID;
				m_LastReceipt = m_Controller.products.all[i].receipt;

				m_PurchaseSubmitting = true;
				m_PurchaseEffectIsPurchaseView = purchaseView;
				for (int j = 0; j < _purchaseMaster.Count; j++) {
					if (_purchaseMaster[j].productId == m_Controller.products.all[i].definition.id) {
						m_PurchaseID = _purchaseMaster[j].id;
						m_PurchaseItemPieces = _purchaseMaster[j].pieces;
						m_PurchaseItemYen = _purchaseMaster[j].price;
						if (_purchaseMaster[j].adjustToken != null) {
							m_PurchaseAdjustToken = new string[_purchaseMaster[j].adjustToken.Length];
							for (int k = 0; k < m_PurchaseAdjustToken.Length; k++) {
								m_PurchaseAdjustToken[k] = _purchaseMaster[j].adjustToken[k];
							}
						}
						break;
					}
				}
				StartCoroutine(ConfirmPendingPurchaseCoroutine(m_Controller.products.all[i]));
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Finished once neither the store step nor the server step is running.
	/// </summary>
	public bool IsEndBuy()
	{
		return !m_PurchaseInProgress && !m_PurchaseSubmitting;
	}
	
	/// <summary>
	/// After OnPurchaseFailed both Cancel and Failed are set, so this returns false and IsCancelBuy
	/// returns true.
	/// </summary>
	public bool IsSuccessBuy()
	{
		return !m_PurchaseInProgress && !m_PurchaseCancel && !m_PurchaseFailed;
	}
	
	public bool IsCancelBuy()
	{
		return !m_PurchaseInProgress && m_PurchaseCancel;
	}

	/// <summary>
	/// Server error codes for which the receipt is confirmed and dropped instead of kept for a
	/// retry.
	/// </summary>
	private static string[] ReceiptDisposeErrorCode = {
		"P0046-01", "P0046-02", "P0046-03", "P0046-04", "P0046-05", "P0046-06", "P0046-07", "P0046-08", "P0046-09", "P0046-10", "P0046-11", "P0047-01", "P0047-02", "P0047-03", "P0048-01", "P0048-02", "P0048-03", "P0048-04", "P0048-05", "P0048-06", "P0048-07", "P0048-08", "P0048-09", "P0048-10"
	};
	
	/// <summary>
	/// Only the Apple path runs a real restore; when it returns true, callers poll IsEndRestore
	/// until OnTransactionsRestored runs. On Google Play, or when the Apple extension is missing,
	/// it returns false at once and the restore is already marked finished.
	/// </summary>
	public bool Restore()
	{
		bool result = true;
		m_Restore = true;
		m_RestoreFailed = false;
		if (m_IsGooglePlayStoreSelected) {
			m_Restore = false;
			result = false;
		}
		else if (m_AppleExtensions != null) {
			m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
		}
		else {
			m_Restore = false;
			result = false;
		}
		return result;
	}
	
	public bool IsEndRestore()
	{
		return !m_Restore;
	}
	
	public bool IsSuccessRestore()
	{
		return !m_Restore && !m_RestoreFailed;
	}
}
