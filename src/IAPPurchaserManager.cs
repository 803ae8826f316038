/*
 * Sells the non-consumable remove-ads product and three consumable gem bundles. The first instance
 * registers the four products in Awake and starts Unity Purchasing with itself as the listener;
 * OnInitialized then stores the controller that the buy methods and ConvertToLocal need.
 * ProcessPurchase applies each purchase and, like a failure, reports through ShowResult, which
 * finds the loaded Main and starts one of its result coroutines.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Persistent store front: the non-consumable remove-ads product and three consumable gem
/// bundles. Results are shown through Main's result coroutines.
/// </summary>
public class IAPPurchaserManager : MonoBehaviour, IStoreListener
{
    public const string RemoveAdsProductId = "removeads";
    public const string GemsBundleOneProductId = "gemsbundleone";
    public const string GemsBundleSecondProductId = "gemsbundlesecond";
    public const string GemsBundleThirdProductId = "gemsbundlethird";

    IStoreController storeController;

    static IAPPurchaserManager instance = null;
    public static IAPPurchaserManager Instance
    {
        get
        {
            // The instance is created on first access when none exists yet.
            if (instance == null)
                instance = new GameObject("IAPPurchaserManager").AddComponent<IAPPurchaserManager>();
            return instance;
        }
    }
    void Awake()
    {
        // A second copy, for example from a reloaded scene, destroys itself, so the store is
        // initialised once.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(RemoveAdsProductId, ProductType.NonConsumable);
            builder.AddProduct(GemsBundleOneProductId, ProductType.Consumable);
            builder.AddProduct(GemsBundleSecondProductId, ProductType.Consumable);
            builder.AddProduct(GemsBundleThirdProductId, ProductType.Consumable);
            UnityPurchasing.Initialize(this, builder);
        }
    }

    /// <summary>
    /// Shows each gem bundle's price in the store's local currency on the menu.
    /// </summary>
    public void ConvertToLocal()
    {
        // Before initialization completes this returns without touching the labels.
        if (storeController == null)
        {
            return;
        }
        // This needs a Main in the loaded scene to write into.
        Main main = (Main)FindObjectOfType(typeof(Main));
        main.PurchaseOneInLocalCurrencyText.text = storeController.products.WithID(GemsBundleOneProductId).metadata.localizedPriceString;
        main.PurchaseTwoInLocalCurrencyText.text = storeController.products.WithID(GemsBundleSecondProductId).metadata.localizedPriceString;
        main.PurchaseThreeInLocalCurrencyText.text = storeController.products.WithID(GemsBundleThirdProductId).metadata.localizedPriceString;
    }

    public void BuyNonConsumable()
    {
        BuyProductID(RemoveAdsProductId);
    }
    public void BuyGemsBundleOneConsumable()
    {
        BuyProductID(GemsBundleOneProductId);
    }
    public void BuyGemsBundleSecondConsumable()
    {
        BuyProductID(GemsBundleSecondProductId);
    }
    public void BuyGemsBundleThirdConsumable()
    {
        BuyProductID(GemsBundleThirdProductId);
    }

    void BuyProductID(string productId)
    {
        // Before initialization a purchase fails at once, without contacting the store.
        if (storeController == null)
        {
            ShowResult(productId, false);
        }
        else
        {
            storeController.InitiatePurchase(storeController.products.WithID(productId));
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store not initialised: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        // Remove-ads records the flag and hides both banners.
        if (productId.Equals(RemoveAdsProductId))
        {
            GameManger.Instance.SetAdRemoved();
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.HideBanner2();
        }
        else
        {
            // Gems add to the saved total; for example, 500 saved plus the second bundle gives
            // 3000.
            PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + GemsOf(productId));
        }
        ShowResult(productId, true);
        // Complete tells the store the purchase has been handled.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        ShowResult(product.definition.id, false);
    }

    int GemsOf(string productId)
    {
        if (productId.Equals(GemsBundleOneProductId))
        {
            return 500;
        }
        else if (productId.Equals(GemsBundleSecondProductId))
        {
            return 2500;
        }
        // The third bundle's id and any unknown id both give 5000.
        return 5000;
    }

    void ShowResult(string productId, bool success)
    {
        // The messages appear through Main's coroutines, so a Main must be loaded.
        Main main = (Main)FindObjectOfType(typeof(Main));
        if (productId.Equals(RemoveAdsProductId))
        {
            main.StartCoroutine(main.RemoveAdsResultCo(success ? "ADS REMOVED. THANK YOU FOR YOUR PURCHASE!" : "PURCHASE FAILED. ADS ARE NOT REMOVED."));
        }
        else
        {
            main.StartCoroutine(main.GemsPurchaseOrNotCo(success ? "GEMS ADDED. ENJOY!" : "PURCHASE FAILED. NO GEMS ADDED."));
        }
    }
}
