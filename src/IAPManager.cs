using System;
using UnityEngine;
using UnityEngine.Purchasing;

using eldetec;
using GaldaBex.MVC;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public ValidationManager validationManager;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public Action OnPurchaseSucceed;
    public Action OnPurchaseFail;
    public Action OnRestoreSucceed;
    public Action OnRestoreFailed;

    ProductData productData;

    public void Initialize (ProductData[] productDatas) {

        // Check Initialized 
        if (IsInitialized ()) {
            return;
        }

        // Build New Configure
        var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

        Debug.Log ("App Receipt : " + builder.Configure<IAppleConfiguration> ().appReceipt);
        Debug.Log ("Can Make Payments : " + builder.Configure<IAppleConfiguration> ().canMakePayments);

        // Initialize 
        IDs ids = new IDs ();
        foreach (ProductData productData in productDatas) {
            builder.AddProduct (productData.playstoreID, productData.productType, ids);
        }

        // Initialize
        UnityPurchasing.Initialize (this, builder);
     

        // Configure validationmanager 
        validationManager.verifyUrlIos = GameController.Instance.dataManager.configurationData.verifyUrliOS;
        validationManager.verifyUrlAndroid = GameController.Instance.dataManager.configurationData.verifyUrlAndroid;

        // Register EventHandlers
        ValidationManager.OnVerifyStart += OnVerifyStart;
        ValidationManager.OnVerifyComplete += OnVerifyComplete;
        ValidationManager.OnVerifyError += OnVerifyError;
    }

    bool IsInitialized () {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void PurchaseProduct (ProductData productData) {

        this.productData = productData;

        // Has Initialized
        if (IsInitialized ()) {

            // Get Product
            Product product = m_StoreController.products.WithID (productData.productID);

            // Check Product
            if (product != null && product.availableToPurchase) {
                Debug.Log (string.Format ("[IAPManager] : Start Purchasing Product '{0}'", product.definition.id));

                m_StoreController.InitiatePurchase (product);
            } else {
                Debug.LogError ("[IAPManager] : Purchase Product Failed, either is not found or is not available for purchase.");

                // Show Alert :
                MobileNative.Alert ("Purchase Failed", "Product is unavailable.",
                    "OK", null, null, null, null, null);

                if (OnPurchaseFail != null)
                    OnPurchaseFail ();

                CommandManager.DispatchEvent(new IAPEvent("OnIapPurchaseFailed"));

            }
        } else {
            Debug.LogError ("[IAPManager] : Purchase Failed. IAP Manager Not initialized.");
      

            // Show Alert :
            MobileNative.Alert ("Purchase Failed", "Product is unavailable.",
                "OK", null, null, null, null, null);

            if (OnPurchaseFail != null)
                OnPurchaseFail ();


            CommandManager.DispatchEvent(new IAPEvent("OnIapPurchaseFailed"));
        }
    }

    public void RestorePurchases () {

        // Has Initialized 
        if (!IsInitialized ()) {
            Debug.Log ("[IAPManager] : RestorePurchases FAIL. Not initialized.");

            // Show Alert :
            MobileNative.Alert ("Purchase Failed", "Restore failed.",
                "OK", null, null, null, null, null);

            if (OnRestoreFailed != null)
                OnRestoreFailed ();

            return;
        }

        // If Apple Platform 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log ("[IAPManager] : RestorePurchases started ...");

            // Get Appstore Extension
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();

            // Call RestorePurchases
            apple.RestoreTransactions ( (result) => {
                // The first phase until the server returns `success` or `failed` has been processed
                Debug.Log ("[IAPManager] : RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                if (OnRestoreSucceed != null)
                    OnRestoreSucceed ();

                return;
            });
        } else {
            Debug.LogError ("[IAPManager] : RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

             // Show Alert :
            MobileNative.Alert ("Purchase Failed", "Restore failed.",
                "OK", null, null, null, null, null);

            if (OnRestoreFailed != null)
                OnRestoreFailed ();
        }
    }

    // API : Initialize Event :
    /// --> Event : CALL WHEN INIT IS SUCCEED.
    public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log ("[IAPManager] : Initialization Succeed.");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        foreach (Product product in controller.products.all) {
            if (product.availableToPurchase) {
                Debug.Log (string.Join (" - ",
                    new [] {
                        product.metadata.localizedTitle,
                        product.metadata.localizedDescription,
                        product.metadata.isoCurrencyCode,
                        product.metadata.localizedPrice.ToString (),
                        product.metadata.localizedPriceString
                    }));
            }
        }
    }

    // API : Initialize Event :
    public void OnInitializeFailed (InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check InitializationFailureReason for more information.
        Debug.LogError ("[IAPManager] : Initialization Failed : " + error);
    }

    // API : Purchase Event :
    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
        Debug.Log (string.Format("[IAPManager] : '{0}' Product Purchase Succeed.", args.purchasedProduct.definition.id) );

        //-----------Receipt Information-------
        Debug.Log ("[IAPManager] Receipt : " + args.purchasedProduct.receipt);

        ReceiptInformation recepitInformation = JsonUtility.FromJson<ReceiptInformation> (args.purchasedProduct.receipt);
        Debug.Log ("[IAPManager] Receipt Information Store : " + recepitInformation.Store);
        Debug.Log ("[IAPManager] Receipt Information TransactionID : " + recepitInformation.TransactionID);
        Debug.Log ("[IAPManager] Receipt Information Payload : " + recepitInformation.Payload);

        ReceiptPayLoad payLoad = JsonUtility.FromJson<ReceiptPayLoad> (recepitInformation.Payload);
        Debug.Log ("[IAPManager] Receipt Information JSon : " + payLoad.json);
        Debug.Log ("[IAPManager] Receipt Information Signature : " + payLoad.signature);

#if (UNITY_ANDROID) && (!UNITY_EDITOR)
        GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay ("USD", 200, "NoAds", "com.telbetor.fit.noads", "store", args.purchasedProduct.receipt, payLoad.signature);
        ValidationManager.GetInstance ().Verify (payLoad.json, payLoad.signature, args.purchasedProduct.definition.id);
#endif
        return PurchaseProcessingResult.Complete;
    }

    // API : Purchase Event :
    public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
        if(failureReason.ToString() == "DuplicateTransaction"){
            if (OnPurchaseSucceed != null)
                OnPurchaseSucceed ();

            CommandManager.DispatchEvent(new IAPEvent("OnIapPurchaseSucceed", productData));
        }else{
            Debug.LogError (string.Format ("[IAPManager] : '{0}' Product Purhcase Failed., Reason of '{1}'", product.definition.storeSpecificId, failureReason));

            // Show Android / iOS
            MobileNative.Alert ("Purchase Failed", "Purchase failed.",
                "OK", null, null, null, null, null);

            if (OnPurchaseFail != null)
                OnPurchaseFail ();

            // Dispatch IAPFAILED Event
            CommandManager.DispatchEvent(new IAPEvent("OnIapPurchaseFailed"));
        }
        
    }

    // Callback From ValidationManager.cs :
    void OnVerifyStart () {
        Debug.Log ("[IAPManager] : OnVerifyStart : " + validationManager.verifyUrlIos);
    }

    void OnVerifyComplete (JSONValidationResultData result) {
        Debug.Log ("[IAPManager] : OnVerifyComplete : " + result.status);


        if (OnPurchaseSucceed != null)
            OnPurchaseSucceed ();

        // Dispatch IAPSUCCEED Event
        CommandManager.DispatchEvent(new IAPEvent("OnIapPurchaseSucceed", productData));
    }

    void OnVerifyError (JSONValidationResultData result) {
        Debug.LogError ("[IAPManager] : OnVerifyError : " + result.status + " >> " + result.message);

        // Show Android / iOS
        MobileNative.Alert ("Purchase Failed", "Validation failed.",
            "OK", null, null, null, null, null);

        if (OnPurchaseFail != null)
            OnPurchaseFail ();

        // Dispatch IAPFAILED Event
        CommandManager.DispatchEvent(new IAPEvent("OnIapPurchaseFailed"));
    }
}
