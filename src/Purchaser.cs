/*
 * Connects the game to Unity IAP for six consumable gold packs, six consumable money packs and
 * seven non-consumable upgrades, each identified by a string product ID. Start registers all
 * nineteen products and begins initialization. The store controller and extension provider are
 * static, so every instance shares them once OnInitialized stores them. UI code calls
 * buyGoldSwitcher or buyMoneySwitcher with a pack amount, which maps it to an ID and passes it
 * through BuyProductID to InitiatePurchase. The store then calls back ProcessPurchase, which
 * credits GamePrefs by product ID and saves to PlayerPrefs, or OnPurchaseFailed, which shows the
 * purchase error panel found under Canvas.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Stores;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    /// <summary>
    /// Reassigned from the Canvas levelHolder's purchaseError each time an error is shown, so any
    /// value set in the Inspector is replaced before use.
    /// </summary>
    public GameObject Erro;
    private int quantity;
    void Start()
    {
        // The controller is static, so an instance created after a successful initialization in
        // the same run reuses it. While initialization is still pending the field stays null, so
        // another instance starting then would call InitializePurchasing again.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }
 
    /// <summary>
    /// Store product IDs. ProcessPurchase matches them with ordinal, case-sensitive comparison, so
    /// each must equal the ID configured in the store exactly. They are static and not readonly, so
    /// a change made before InitializePurchasing changes what gets registered.
    /// </summary>
    public static string kProductIDHandfulOfCoins = "fps001_coins_1";
    public static string kProductIDSackOfCoins = "fps001_coins_2";
    public static string kProductIDBagOfCoins = "fps001_coins_3";
    public static string kProductIDBoxOfCoins = "fps001_coins_4";
    public static string kProductIDChestOfCoins = "fps001_coins_5";
    public static string kProductIDGoldVault = "fps001_coins_6";


    /// <summary>
    /// Money packs are registered as consumables, like the coin packs, so they can be bought
    /// repeatedly.
    /// </summary>
    public static string kProductIDHandfulofmoney = "fps001_money_1";
    public static string kProductIDSackofmoney = "fps001_money_2";
    public static string kProductIDBagofmoney = "fps001_money_3";
    public static string kProductIDBoxofmoney = "fps001_money_4";
    public static string kProductIDChestofmoney = "fps001_money_5";
    public static string kProductIDMoneyVault = "fps001_money_6";


    /// <summary>
    /// One-time upgrades, registered as non-consumables; ProcessPurchase also records each one as a
    /// PlayerPrefs int set to 1 under its own ID.
    /// </summary>
    public static string kProductIDRemoveNonRewardAds = "fps001_permanent_1";
    public static string kProductID2xallMoneyEarn = "fps001_permanent_2";
    public static string kProductID3xMoneyEarn = "fps001_permanent_3";
    public static string kProductID2xGoldCoinRewards = "fps001_permanent_4";
    public static string kProductID3xGoldCoinRewards = "fps001_permanent_5";
    public static string kProductIDUnlockAllGoldWeapons = "fps001_permanent_6";
    public static string kProductIDUnlockAllExceptGold = "fps001_permanent_7";



    /// <summary>
    /// Registers every product ID with its type and hands this component to UnityPurchasing as the
    /// listener. The result arrives later through OnInitialized or OnInitializeFailed, not when
    /// this method returns.
    /// </summary>
    public void InitializePurchasing()
    {
 
        // Prevents building and initializing a second time when the static references are already
        // set.
        if (IsInitialized())
        {
            return;
        }


        // StandardPurchasingModule selects the store implementation for the current platform.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDHandfulOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDSackOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDBagOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDBoxOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDChestOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDGoldVault, ProductType.Consumable);

        builder.AddProduct(kProductIDHandfulofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDSackofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDBagofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDBoxofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDChestofmoney, ProductType.Consumable);
        builder.AddProduct(kProductIDMoneyVault, ProductType.Consumable);




        builder.AddProduct(kProductIDRemoveNonRewardAds, ProductType.NonConsumable);
        builder.AddProduct(kProductID2xallMoneyEarn, ProductType.NonConsumable);
        builder.AddProduct(kProductID3xMoneyEarn, ProductType.NonConsumable);
        builder.AddProduct(kProductID2xGoldCoinRewards, ProductType.NonConsumable);
        builder.AddProduct(kProductID3xGoldCoinRewards, ProductType.NonConsumable);
        builder.AddProduct(kProductIDUnlockAllGoldWeapons, ProductType.NonConsumable);
        builder.AddProduct(kProductIDUnlockAllExceptGold, ProductType.NonConsumable);

      
        // Initialization is asynchronous; until OnInitialized runs, BuyProductID and
        // RestorePurchases only log a failure.
        UnityPurchasing.Initialize(this, builder);

    }
   

    /// <summary>
    /// OnInitialized sets both references together, so both being non-null means initialization
    /// succeeded.
    /// </summary>
    private bool IsInitialized()
    {
      
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

 
    /// <summary>
    /// Looks the ID up in the initialized catalogue and starts the purchase only if the store
    /// reports the product available. The outcome comes back through ProcessPurchase or
    /// OnPurchaseFailed. An ID that InitializePurchasing did not add gives null here, so the method
    /// only logs.
    /// </summary>
    public void BuyProductID(string productId)
    {
  
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
              
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
           
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }


    }


    /// <summary>
    /// Asks the Apple store to replay past transactions; Unity IAP delivers restored items through
    /// ProcessPurchase, which applies upgrades again. On other platforms this method only logs.
    /// </summary>
    public void RestorePurchases()
    {
      
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

     
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            
            Debug.Log("RestorePurchases started ...");

            
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
          
            // The callback's bool only reports whether the restore ran; the restored products
            // themselves arrive separately through ProcessPurchase.
            apple.RestoreTransactions((result) => {
               
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Unity Purchasing calls this after a successful Initialize. It stores the references in
    /// static fields shared by all instances and read by the static price and name getters.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Only logs, and the static references stay null. Every later buy or restore call therefore
    /// fails its initialization check.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The store calls this for each completed or restored transaction. The ID is compared against
    /// the constants in order. Consumable packs add a fixed amount to GamePrefs.gold or
    /// GamePrefs.money. Upgrades set a GamePrefs field and write both that field and a flag under
    /// the product ID to PlayerPrefs. Returning Complete tells Unity Purchasing the transaction is
    /// finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.LogWarning("OVO su Arguments>>> "+args);

        // Example: a purchase of fps001_coins_1 adds 20 to GamePrefs.gold, and the gold total is
        // then written to PlayerPrefs after the branch chain.
        if (string.Equals(args.purchasedProduct.definition.id, kProductIDHandfulOfCoins, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));            
           
            GamePrefs.gold += 20;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSackOfCoins, StringComparison.Ordinal))
        {
           
            GamePrefs.gold += 120;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDBagOfCoins, StringComparison.Ordinal))
        {
           
            GamePrefs.gold += 350;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDBoxOfCoins, StringComparison.Ordinal))
        {
           
            GamePrefs.gold += 650;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDChestOfCoins, StringComparison.Ordinal))
        {
          
            GamePrefs.gold += 2200;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDGoldVault, StringComparison.Ordinal))
        {
           
            GamePrefs.gold += 10000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        


        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDHandfulofmoney, StringComparison.Ordinal))
        {
          
            // Money packs follow the coin pattern but add to GamePrefs.money; the amounts match
            // the cases in buyMoneySwitcher.
            GamePrefs.money += 2000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSackofmoney, StringComparison.Ordinal))
        {
           
            GamePrefs.money += 12000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDBagofmoney, StringComparison.Ordinal))
        {
           
            GamePrefs.money += 35000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDBoxofmoney, StringComparison.Ordinal))
        {
            
            GamePrefs.money += 65000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDChestofmoney, StringComparison.Ordinal))
        {
          
            GamePrefs.money += 220000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDMoneyVault, StringComparison.Ordinal))
        {
            
            GamePrefs.money += 1000000;
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
        }

        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDRemoveNonRewardAds, StringComparison.Ordinal))
        {
            // Stores a flag under the product's own ID as well as the adverts value, so the
            // purchase is recorded under two PlayerPrefs keys.
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
        
            GamePrefs.adverts = 1;
            PlayerPrefs.SetInt("adverts", GamePrefs.adverts);
			androidCall.callAdvertismentString("ProcessPurchaseComplete");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductID2xallMoneyEarn, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
        
            // Assigns 2 rather than multiplying. The 3x upgrade assigns 3 in the next branch, so
            // the stored value comes from whichever money upgrade was processed last.
            GamePrefs.moneyMultiplyer = 2;
            PlayerPrefs.SetInt("moneyMultiplyer", GamePrefs.moneyMultiplyer);
			androidCall.callAdvertismentString("ProcessPurchaseComplete");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductID3xMoneyEarn, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
        
            GamePrefs.moneyMultiplyer = 3;
            PlayerPrefs.SetInt("moneyMultiplyer", GamePrefs.moneyMultiplyer);
			androidCall.callAdvertismentString("ProcessPurchaseComplete");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductID2xGoldCoinRewards, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
        
            // Gold reward multiplier, same pattern as money: this branch assigns 2, the next
            // assigns 3, and the value from the last one processed is kept.
            GamePrefs.goldMultiplyer = 2;
            PlayerPrefs.SetInt("goldMultiplyer", GamePrefs.goldMultiplyer);
			androidCall.callAdvertismentString("ProcessPurchaseComplete");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductID3xGoldCoinRewards, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            GamePrefs.goldMultiplyer = 3;
            PlayerPrefs.SetInt("goldMultiplyer", GamePrefs.goldMultiplyer);
			androidCall.callAdvertismentString("ProcessPurchaseComplete");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDUnlockAllGoldWeapons, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
            // Gold-only and non-gold unlocks are separate flags; buying one does not set the
            // other.
            GamePrefs.unlockedGoldOnly = 1;
            PlayerPrefs.SetInt("unlockedGoldOnly", GamePrefs.unlockedGoldOnly);
			androidCall.callAdvertismentString("ProcessPurchaseComplete");
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDUnlockAllExceptGold, StringComparison.Ordinal))
        {
          
            PlayerPrefs.SetInt(args.purchasedProduct.definition.id, 1);
		    androidCall.callAdvertismentString("ProcessPurchaseComplete");
            GamePrefs.unlockedNonGold = 1;
            PlayerPrefs.SetInt("unlockedNonGold", GamePrefs.unlockedNonGold);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
		    // Unrecognized IDs still reach the Complete return below, so the store treats the
		    // transaction as finished.
		    androidCall.callAdvertismentString("ProcessPurchaseUnknown");
              Erro = GameObject.Find("Canvas").GetComponent<levelHolder>().purchaseError;
              errorHandler.msgstr = "Purchase failed";
              Erro.SetActive(true);
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            GamePrefs.gold += 5;
        }
        // The gold and money totals are saved after every branch, including upgrades that did not
        // change them. Save writes PlayerPrefs to disk at once instead of waiting for a normal
        // quit.
        PlayerPrefs.SetInt("gold", GamePrefs.gold);
        PlayerPrefs.SetInt("money", GamePrefs.money);


        PlayerPrefs.Save();
        return PurchaseProcessingResult.Complete; 

    }

    /// <summary>
    /// The store calls this when a purchase started by InitiatePurchase does not complete. A user
    /// cancel and any other reason both show the same error panel, with different messages and
    /// different strings passed to androidCall.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
              {
                     Debug.LogWarning(failureReason);
        if(failureReason == PurchaseFailureReason.UserCancelled)
        {
            errorHandler.msgstr = "Purchase has been cancelled. No charges were made.";
             Erro = GameObject.Find("Canvas").GetComponent<levelHolder>().purchaseError;
            Erro.SetActive(true);
            androidCall.callAdvertismentString("ProcessPurchaseCanceled");
        }
        else
        {
            errorHandler.msgstr = "Sorry! Your Purchase has failed. No charges were made. Please try again later. ";
            Erro = GameObject.Find("Canvas").GetComponent<levelHolder>().purchaseError;
            Erro.SetActive(true);
            androidCall.callAdvertismentString("ProcessPurchaseFailed");

        }
      
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 

        // this reason with the user to guide their troubleshooting actions.
                     Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                        product.definition.storeSpecificId, failureReason));
              }

    /// <summary>
    /// Reads the store-localized price for an ID from the static controller. It requires
    /// initialization to have completed and the ID to be one that InitializePurchasing registered.
    /// </summary>
    public static string PriceIdGet(string idtemp)
    {
        string localizedDisplay;
        localizedDisplay = m_StoreController.products.WithID(idtemp).metadata.localizedPriceString;
		
        return localizedDisplay;
    }
    /// <summary>
    /// Same lookup as PriceIdGet, but it returns the store-localized product title and logs the
    /// requested ID first.
    /// </summary>
    public static string NameIdGet(string idtemp)
    {
           
        Debug.Log(idtemp);
        string localizedDisplay;
        localizedDisplay = m_StoreController.products.WithID(idtemp).metadata.localizedTitle;
		
        return localizedDisplay;
    }


   /// <summary>
   /// Maps a gold amount to its pack ID, using the same amounts that ProcessPurchase credits. For
   /// example, 350 buys fps001_coins_3, which later adds 350 gold. Any other amount matches no
   /// case, and nothing is bought.
   /// </summary>
   public void buyGoldSwitcher(int quantity)
    {
        switch(quantity)
        {
            case 20:
               BuyProductID(kProductIDHandfulOfCoins);
                break;

            case 120:
                 BuyProductID(kProductIDSackOfCoins);
                break;
            case 350:
                BuyProductID(kProductIDBagOfCoins);
                break;
            case 650:
               BuyProductID(kProductIDBoxOfCoins);
                break;
            case 2200:
                BuyProductID(kProductIDChestOfCoins);
                break;
            case 10000:
               BuyProductID(kProductIDGoldVault);
                break;
           
        }
    }

    /// <summary>
    /// Example: 35000 starts fps001_money_3, which ProcessPurchase later credits as 35000 money;
    /// amounts not listed here start no purchase.
    /// </summary>
    public void buyMoneySwitcher(int quantity)
    {
        switch (quantity)
        {
            case 2000:
              BuyProductID(kProductIDHandfulofmoney);
                break;

            case 12000:
               BuyProductID(kProductIDSackofmoney);
                break;
            case 35000:
                BuyProductID(kProductIDBagofmoney);
                break;
            case 65000:
              BuyProductID(kProductIDBoxofmoney);
                break;
            case 220000:
                BuyProductID(kProductIDChestofmoney);
                break;
            case 1000000:
               BuyProductID(kProductIDMoneyVault);
                break;
           
        }
    }

    public void getNameAndPrice()
    {
    }
}
