/*
 * Runs the store list: it builds one row per storeItems entry, handles unlock prompts and applies
 * purchases to GlobalGame. Rows start disabled and are enabled by AndroidProductsReceived or
 * ProductsLoaded. AttemptUnlock either opens a confirm alert for gold or crystal items, recording
 * the index for AlertConfirmed, or passes real-money items to storeKitPrefabLogic; grants go
 * through PurchaseSuccessful, which matches by product identifier. Confirmed in-game purchases
 * rebuild the list afterwards.
 */
using UnityEngine;

public class StoreList : MonoBehaviour {

    public GameObject StoreListItemPrefab;
    public StoreItem[] storeItems;

    public PST_ShowHideElement myShowHide;
    public PST_ShowHideElement[] buttonsShowHide;

    public PST_ShowHideElement alertWindowShowHide;
    public SpriteText alertText;
    public GameObject alertConfirmButton;
    public GameObject alertCancelButton;

    public Material crystalMaterial;
    public Material coinMaterial;
    public Material slotTokenMaterial;

    public AudioSource negativeSound;

    UIScrollList list;

    public PST_ShowHideElement coinAndCrystalShowHide;

    /// <summary>
    /// Index chosen by the last affordable AttemptUnlock; AlertConfirmed charges and grants this
    /// item.
    /// </summary>
    int alertStoreItemID;

    public StoreKitPrefabLogic storeKitPrefabLogic;

    /// <summary>
    /// Parallel to storeItems: entry i is the button built for item i.
    /// </summary>
    UIButton[] storeItemButtonReferences;

    CarStats carSelected;

    void Start()
    {
        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
        list = GetComponent<UIScrollList>();
        PopulateList();
    }

    void PopulateList()
    {
        storeItemButtonReferences = new UIButton[storeItems.Length];
        for (int i = 0; i < storeItems.Length; i++)
        {
			// Identifiers are lowercased here and PurchaseSuccessful compares with exact equality,
			// so an identifier passed to it must be lowercase to match.
			storeItems[i].productIdentifier = storeItems[i].productIdentifier.ToLower();
            AddListItem(i);
        }
    }

    public void AndroidProductsReceived()
    {
        for (int i = 0; i < storeItems.Length; i++)
        {
            // Writes priceString into every row's button text and enables it; PopulateList must
            // have run first to fill the button references.
            storeItemButtonReferences[i].spriteText.Text = storeItems[i].priceString;
            storeItemButtonReferences[i].controlIsEnabled = true;
        }
    }

    public void ProductsLoaded()
    {
        for (int i = 0; i < storeItemButtonReferences.Length; i++)
        {
            storeItemButtonReferences[i].controlIsEnabled = true;
        }
    }

    public void PurchaseFailed()
    {
        alertText.Text = "Purchase failed.";
        alertCancelButton.SetActive(true);
    }

    //Receives the product identifier of the item that was purchased
	public void PurchaseSuccessful(string productIdentifier)
	{
		Debug.Log ("purchase successful " + productIdentifier); 	
		// Every item with a matching identifier is granted, so duplicate identifiers each pay out;
		// only crystals, gold and slot tokens are granted, and any other type just logs.
		for(int i=0; i < storeItems.Length; i++) {
			if(storeItems[i].productIdentifier == productIdentifier)
			{
				switch(storeItems[i].itemYoureBuyingCurrency)
				{
					case CurrencyType.Crystals:
						GlobalGame.PlayerCrystals += storeItems[i].amountYoureBuying;
						break;
					case CurrencyType.Gold:
						GlobalGame.PlayerGold += storeItems[i].amountYoureBuying;
						break;
					case CurrencyType.SlotTokens:
						GlobalGame.PlayerSlotMachineTokens += storeItems[i].amountYoureBuying;
						break;
					default:
						Debug.Log("Purchased item not recognized!");
						break;
				}
				
			}
		}
				
        
        alertText.Text = "Purchase successful!";
        alertCancelButton.SetActive(true);

        GlobalGame.SaveGame();
	}



    public void AttemptUnlock(int sID)
    {
        Debug.Log("attempt unlock " + sID);

        UIButton confirm = alertConfirmButton.GetComponent<UIButton>();

        // Points the shared confirm button at this list so its click reaches this script.
        confirm.scriptWithMethodToInvoke = this; //how we point it to the right script.

        if (storeItems[sID].currency == CurrencyType.Gold)
        {
            // Example: price 500 with 480 gold takes the else branch, so the confirm button is
            // hidden and only cancel remains.
            if (storeItems[sID].price <= GlobalGame.PlayerGold)
            {
                alertText.Text = "Unlock " + storeItems[sID].name + " for " + storeItems[sID].price + " coins?";
                alertConfirmButton.SetActive(true);
                alertCancelButton.SetActive(true);
                alertStoreItemID = sID;
            }
            else
            {
                alertText.Text = "Unlocking " + storeItems[sID].name + " costs " + storeItems[sID].price + " coins. You don't have enough!";
                alertConfirmButton.SetActive(false);
                alertCancelButton.SetActive(true);
                negativeSound.Play();
            }
        }
        else if (storeItems[sID].currency == CurrencyType.Crystals)
        {
            if (storeItems[sID].price <= GlobalGame.PlayerCrystals)
            {
                alertText.Text = "Unlock " + storeItems[sID].name + " for " + storeItems[sID].price + " heart tokens?";
                alertConfirmButton.SetActive(true);
                alertCancelButton.SetActive(true);
                alertStoreItemID = sID;
            }
            else
            {
                alertText.Text = "Unlocking " + storeItems[sID].name + " costs " + storeItems[sID].price + " heart tokens. You don't have enough!";
                alertConfirmButton.SetActive(false);
                alertCancelButton.SetActive(true);
                negativeSound.Play();
            }
        }
        else if (storeItems[sID].currency == CurrencyType.RealMoney)
        {
            // Real-money purchases hide the store and both alert buttons; PurchaseSuccessful or
            // PurchaseFailed brings the cancel button back.
            myShowHide.Hide();
            alertText.Text = "Communicating...";

            alertConfirmButton.SetActive(false);
            alertCancelButton.SetActive(false);

            storeKitPrefabLogic.PurchaseProduct(storeItems[sID].productIdentifier);
        }

        // The alert opens on every path; for a currency none of the branches handle, it keeps its
        // previous text and buttons.
        alertWindowShowHide.Show();
    }

    public void AlertCancelled()
    {
        alertWindowShowHide.Hide();
    }

    public void AlertConfirmed()
    {
        // The balance was checked only in AttemptUnlock when alertStoreItemID was recorded; it is
        // not checked again here.
        if (storeItems[alertStoreItemID].currency == CurrencyType.Crystals)
        {
            GlobalGame.PlayerCrystals -= storeItems[alertStoreItemID].price;
        }
        else if (storeItems[alertStoreItemID].currency == CurrencyType.Gold)
        {
            GlobalGame.PlayerGold -= storeItems[alertStoreItemID].price;
        }

        // Grants through the same identifier path as store purchases, which also saves; the save
        // below runs after it.
        PurchaseSuccessful(storeItems[alertStoreItemID].productIdentifier);

        alertWindowShowHide.Hide();

        GlobalGame.SaveGame();

        RefreshList();

    }

    void RefreshList()
    {
        // Rebuilding recreates every row and button reference; AndroidProductsReceived then
        // re-enables them.
        list.ClearList(true);
        PopulateList();
        AndroidProductsReceived();
    }
    public void Show()
    {
        myShowHide.Show();
        coinAndCrystalShowHide.Show();
    }



    void BackButton()
    {
        myShowHide.Hide();
        coinAndCrystalShowHide.Hide();
    }

    void AddListItem(int sID)
    {
        GameObject newListItem = Instantiate(StoreListItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        list.AddItem(newListItem);

        StoreItemListButton itemButton = newListItem.GetComponent<StoreItemListButton>();

        //Now set all values of this Object so it displays what we want.
        itemButton.nameField.Text = storeItems[sID].name;

        itemButton.myList = this;

        UIButton refButton = itemButton.GetComponent<UIButton>();

        // Stays disabled until product info arrives through AndroidProductsReceived or
        // ProductsLoaded.
        refButton.controlIsEnabled = false;

        storeItemButtonReferences[sID] = refButton;

        // Cost icon: crystal or coin material with the numeric price, or for real money no icon
        // and priceString; other currencies keep the prefab's icon and text.
        if (storeItems[sID].currency == CurrencyType.Crystals)
        {
            itemButton.currencyIconRenderer.material = crystalMaterial;
            itemButton.priceField.Text = storeItems[sID].price.ToString();
        }
        else if (storeItems[sID].currency == CurrencyType.Gold)
        {
            itemButton.currencyIconRenderer.material = coinMaterial;
            itemButton.priceField.Text = storeItems[sID].price.ToString();
        }
        else if (storeItems[sID].currency == CurrencyType.RealMoney)
        {
            itemButton.currencyIconRenderer.enabled = false;
            itemButton.priceField.Text = storeItems[sID].priceString;
        }

        // Granted-item icon by currency; types outside these three keep the prefab's material.
        if (storeItems[sID].itemYoureBuyingCurrency == CurrencyType.Crystals)
        {
            itemButton.itemCurrencyIconRenderer.material = crystalMaterial;
        }
        else if (storeItems[sID].itemYoureBuyingCurrency == CurrencyType.Gold)
        {
            itemButton.itemCurrencyIconRenderer.material = coinMaterial;
        }
        else if (storeItems[sID].itemYoureBuyingCurrency == CurrencyType.SlotTokens)
        {
            itemButton.itemCurrencyIconRenderer.material = slotTokenMaterial;
        }

        // The row reports this index back through AttemptUnlock.
        itemButton.sID = sID;
    }
}
