using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// Configures Unity Purchasing for one non-consumable and three consumable products. Rewards are
/// granted and saved in ProcessPurchase.
/// </summary>
public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    ///Hooking
    CBLManager cblManager;

    // Initialise Unity Purchasing
    private static IStoreController m_StoreController;
    /// <summary>
    /// Static, so a later instance's Start skips re-initialisation once the controller is set.
    /// cblManager is still looked up per instance.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the non-consumable and consumable products.
    // Use these handles in the code to reference which product to purchase.
    private static string kProductIDCBLClub = "CBLClub";
    /// <summary>
    /// ProcessPurchase matches definition.id against these ids by exact ordinal comparison.
    /// Renaming one without updating the builder stops that purchase from being granted.
    /// </summary>
    private static string kProductIDSmallConsumable = "8000DNA";
    private static string kProductIDMediumConsumable = "20000DNA";
    private static string kProductIDBigConsumable = "40000DNA";

    // ALL NEW FORMATS
    private static string kProductNameAppleCBLClub = "com.telbelia.creaturebattlelab.creaturebattlelabclub";
    /// <summary>
    /// Store-specific ids. Here they are the same string on every store and must match each store's
    /// dashboard.
    /// </summary>
    private static string kProductNameAppleSmallConsumable = "com.telbelia.creaturebattlelab.8000ydna";
    private static string kProductNameAppleMediumConsumable = "com.telbelia.creaturebattlelab.20000ydna";
    private static string kProductNameAppleBigConsumable = "com.telbelia.creaturebattlelab.40000ydna";

    private static string kProductNameGooglePlayCBLClub = "com.telbelia.creaturebattlelab.creaturebattlelabclub";
    private static string kProductNameGooglePlaySmallConsumable = "com.telbelia.creaturebattlelab.8000ydna";
    private static string kProductNameGooglePlayMediumConsumable = "com.telbelia.creaturebattlelab.20000ydna";
    private static string kProductNameGooglePlayBigConsumable = "com.telbelia.creaturebattlelab.40000ydna";

    private static string kProductNameWP8CBLClub = "com.telbelia.creaturebattlelab.creaturebattlelabclub";
    private static string kProductNameWP8SmallConsumable = "com.telbelia.creaturebattlelab.8000ydna";
    private static string kProductNameWP8MediumConsumable = "com.telbelia.creaturebattlelab.20000ydna";
    private static string kProductNameWP8BigConsumable = "com.telbelia.creaturebattlelab.40000ydna";

    private void Awake()
    {
        // Uses the first active CBLManager found. If none exists, every Buy method and
        // ProcessPurchase fail with a null reference.
        cblManager = GameObject.FindObjectOfType<CBLManager>();
    }


    /// <summary>
    /// Checks only the controller; InitializePurchasing re-checks both references before building.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }



    private void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //// CBL CLUB MEMBERSHIP
        builder.AddProduct(kProductIDCBLClub, ProductType.NonConsumable, new IDs()
        {
            {kProductNameAppleCBLClub, AppleAppStore.Name},
            {kProductNameGooglePlayCBLClub,GooglePlay.Name},
            {kProductNameWP8CBLClub, WindowsStore.Name}
        });

        //// CONSUMABLES
        builder.AddProduct(kProductIDSmallConsumable, ProductType.Consumable, new IDs()
        {
            {kProductNameAppleSmallConsumable, AppleAppStore.Name},
            {kProductNameGooglePlaySmallConsumable, GooglePlay.Name},
            {kProductNameWP8SmallConsumable, WindowsStore.Name}
        });
        builder.AddProduct(kProductIDMediumConsumable, ProductType.Consumable, new IDs()
        {
            {kProductNameAppleMediumConsumable, AppleAppStore.Name},
            {kProductNameGooglePlayMediumConsumable, GooglePlay.Name},
            {kProductNameWP8MediumConsumable, WindowsStore.Name}
        });
        builder.AddProduct(kProductIDBigConsumable, ProductType.Consumable, new IDs()
        {
            {kProductNameAppleBigConsumable, AppleAppStore.Name},
            {kProductNameGooglePlayBigConsumable, GooglePlay.Name},
            {kProductNameWP8BigConsumable, WindowsStore.Name}
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyCBLClub()
    {
        // Debug mode grants and saves immediately. It skips the store and transaction tracking.
        if (cblManager.debugMode)
        {
            cblManager.playerInfo.inClub = true;
            cblManager.playerInfo.EncryptedXmlSave();
        }
        else
        {
            BuyProductID(kProductIDCBLClub);
        }
    }

    public void BuySmallConsumable()
    {
        if (cblManager.debugMode)
        {
            // These amounts must stay equal to the amounts granted in ProcessPurchase for the same
            // product: 8000, 20000 and 40000.
            cblManager.playerInfo.UpdateYdna(8000);
            cblManager.playerInfo.EncryptedXmlSave();
        }
        else
        {
            BuyProductID(kProductIDSmallConsumable);
        }
    }

    public void BuyMediumConsumable()
    {
        if (cblManager.debugMode)
        {
            cblManager.playerInfo.UpdateYdna(20000);
            cblManager.playerInfo.EncryptedXmlSave();
        }
        else
        {
            BuyProductID(kProductIDMediumConsumable);
        }
    }


    public void BuyBigConsumable()
    {
        if (cblManager.debugMode)
        {
            cblManager.playerInfo.UpdateYdna(40000);
            cblManager.playerInfo.EncryptedXmlSave();
        }
        else
        {
            BuyProductID(kProductIDBigConsumable);
        }
    }

    /// <summary>
    /// Every failure here is only logged, and only in debug builds. The caller gets no signal that
    /// nothing was bought.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    if (Debug.isDebugBuild)
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // The result arrives asynchronously in ProcessPurchase or OnPurchaseFailed,
                    // not here.
                    m_StoreController.InitiatePurchase(product);

                }

                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    if (Debug.isDebugBuild)
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                if (Debug.isDebugBuild)
                    Debug.Log("BuyProductID FAIL. Not initialized.");

            }
        }
        catch (Exception e)
        {
            // Exceptions are swallowed so a button press never throws.
            if (Debug.isDebugBuild)
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        if (Debug.isDebugBuild)
            Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        if (Debug.isDebugBuild)
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

    }


    /// <summary>
    /// Called for new purchases and for restored or pending ones. Consumables add to the balance on
    /// every call; restoring the club only sets inClub to true again. The grant and the save both
    /// happen before Complete is returned.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A non-consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDCBLClub, StringComparison.Ordinal))
        {
            if (Debug.isDebugBuild)
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            cblManager.playerInfo.inClub = true;
            // Fixed GBP prices are tracked, not the localized price the store actually charged.
            TrackActivity.TrackTransaction(kProductIDCBLClub, 6.99m, "GBP",null,null);
        }

        // A consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSmallConsumable, StringComparison.Ordinal))
        {
            if (Debug.isDebugBuild)
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            cblManager.playerInfo.UpdateYdna(8000);
            TrackActivity.TrackTransaction(kProductIDSmallConsumable, 1.49m, "GBP", null, null);

        }
          
        // A consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDMediumConsumable, StringComparison.Ordinal))
        {
            if (Debug.isDebugBuild)
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            cblManager.playerInfo.UpdateYdna(20000);
            TrackActivity.TrackTransaction(kProductIDMediumConsumable, 2.99m, "GBP", null, null);
        }
              
        // A consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBigConsumable, StringComparison.Ordinal))
        {
            if (Debug.isDebugBuild)
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            cblManager.playerInfo.UpdateYdna(40000);
            TrackActivity.TrackTransaction(kProductIDBigConsumable, 4.49m, "GBP", null, null);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            if (Debug.isDebugBuild)
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            // An unknown product grants nothing. It is still saved and acknowledged as Complete,
            // so the store will not deliver it again.
            TrackActivity.Track("IAP_Failed");

        }

        //SAVE DATA
        cblManager.playerInfo.EncryptedXmlSave();

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Only logs. Nothing is granted and nothing is saved.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        if (Debug.isDebugBuild)
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));


    }


    //
    //// --- EXTRA
    //


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Without an initialised store there is nothing to restore from.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

}
