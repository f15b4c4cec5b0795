/*
 * Sells consumable in-app products through Unity IAP and credits the inventory when a purchase
 * completes. Start opens the loading popup and initializes purchasing with every ID in
 * kProductIDConsumables. OnInitialized stores the controller and extension provider and closes
 * that popup. BuyConsumable starts a purchase, and ProcessPurchase later maps the purchased ID
 * back to its index in kProductIDConsumables to choose the reward, so the array's order decides
 * what each product grants. OnEnable binds SceneController's gold and shield texts, which
 * ProcessPurchase updates.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    public string[] kProductIDConsumables;

    private static int productNo;
    /// <summary>
    /// Shared by all instances: ProcessPurchase sets it true at its start, and only index 5 clears
    /// it.
    /// </summary>
    public static bool isIap;

    public Image shieldImg;
    
    void OnEnable()
    {
        SceneController.IAPGoldTxt = transform.Find("UIPanel/MoneyPanel/CashText").GetComponent<Text>();
        SceneController.IAPShieldTxt = transform.Find("UIPanel/ShieldPanel/ShieldText").GetComponent<Text>();
        SceneController.IAPGoldTxt.text = Inventory.Instance.SavedGold.ToString("n0");

        // When the ultimate shield is active, a fixed label and the ultimate sprite replace the
        // shield count.
        if (PlayerManager.Instance.playerData.UltimateShieldActivated)
        {
            SceneController.IAPShieldTxt.text = "AKTIF";
            shieldImg.sprite = SceneController.Instance.ultiShield;
        }
        else
        {
            SceneController.IAPShieldTxt.text = Inventory.Instance.SavedShield.ToString("n0");
            shieldImg.sprite = SceneController.Instance.normalShield;
        }
    }

    void Start()
    {
        // Initialization starts only when no controller has been received. The loading popup stays
        // open until OnInitialized closes it.
        if (m_StoreController == null)
        {
            PopUpManager.Instance.OpenPopUp(PopUp.LOADING);
            InitializePurchasing();
        }
    }

    public event Action<int> OnPurchasedCompleted;

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Products are registered as Consumable, so the store lets each one be bought repeatedly.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < kProductIDConsumables.Length; i++)
        {
            builder.AddProduct(kProductIDConsumables[i], ProductType.Consumable);
        }
        
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// num indexes kProductIDConsumables, so an index outside its length throws before any store
    /// call, after the loading popup has already opened.
    /// </summary>
    public void BuyConsumable(int num)
    {
        PopUpManager.Instance.OpenPopUp(PopUp.LOADING);

        productNo = num;

        Debug.Log("Product number =" + productNo);

        BuyProductID(kProductIDConsumables[num]);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // When the product is missing or unavailable, or the store is not initialized, only a
            // log line is written.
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

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iPhone and macOS players. The callback only logs the result.
        if ((Application.platform == RuntimePlatform.IPhonePlayer) ||
            (Application.platform == RuntimePlatform.OSXPlayer))
        {
            Debug.Log("RestorePurchases started ...");
            IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        PopUpManager.Instance.OpenPopUp(PopUp.CLOSE);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The totals before crediting are kept so IAPCycleGold can animate from the old values to
        // the new ones.
        int savedGold = Inventory.Instance.SavedGold;
        int savedShield = Inventory.Instance.SavedShield;
        isIap = true;

        for (int i = 0; i < kProductIDConsumables.Length; i++)
        {
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumables[i], StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // i is the array index of the matched ID, e.g. index 6 adds 20 shields and
                // 1,000,000 gold, while index 5 records a purchase time instead of changing
                // counts.
                switch (i)
                {
                    case 0:
                        Inventory.Instance.SavedGold += 100000;
                        Debug.Log("Bought 1st Item");
                        break;

                    case 1:
                        Inventory.Instance.SavedGold += 500000;
                        Debug.Log("Bought 2nd Item");
                        break;

                    case 2:
                        Inventory.Instance.SavedShield += 1;
                        Debug.Log("Bought 3rd Item");
                        break;

                    case 3:
                        Inventory.Instance.SavedShield += 3;
                        Debug.Log("Bought 4th Item");
                        break;
                    
                    case 4:
                        Inventory.Instance.SavedShield += 10;
                        Debug.Log("Bought 5th Item");
                        break;

                    case 5:
                        PlayerManager.Instance.playFab.UpdateUltimateShieldPurchasedTime(PlayfabManager.GetTime().ToString());
                        SceneController.IAPShieldTxt.text = "AKTIF";
                        shieldImg.sprite = SceneController.Instance.ultiShield;
                        // Clearing isIap skips the gold and shield count animation, since no
                        // counts changed.
                        isIap = false;
                        Debug.Log("Bought 6th Item");
                        break;

                    case 6:
                        Inventory.Instance.SavedShield += 20;
                        Inventory.Instance.SavedGold += 1000000;
                        Debug.Log("Bought 7th Item");
                        break;
                }

                if (isIap)
                {
                    SceneController.Instance.IAPCycleGold(savedGold, savedShield);
                }

                // For any recognized product, saved gold and shield are sent to the server, and
                // its callbacks then close or open the disconnected panel.
                PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, null, null, null, null, () => { PopUpManager.Instance.connected(); }, () => { PopUpManager.Instance.disconnected(); });
                
                PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Pembelian Selesai", "Transaksi anda telah berjaya dan telah ditambah dalam Inventori anda!");

                if (OnPurchasedCompleted != null)
                {
                    OnPurchasedCompleted(i);
                }
                break;
            }

            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned whether or not the ID was recognized, which tells the store the
        // transaction needs no further processing.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Logs the store-specific ID and the reason, then shows the error notification with a fixed
    /// title and message.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Pembelian Gagal", "Transaksi anda tidak berjaya. Sila cuba lagi.");
    }
}
