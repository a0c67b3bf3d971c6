/*
 * Runs the driver selection and unlock screen. Start fits the scroll list's width to the screen
 * aspect. GameLoaded fills the list with one item per driverStats entry and shows the current
 * driver. Each list item's button calls back into DriverSelected or AttemptUnlock with its index.
 * AttemptUnlock fills an alert with the price or a shortfall message; on confirm, AlertConfirmed
 * spends the currency, unlocks the record, saves the game and rebuilds the list. The index into
 * driverStats is the same index used for GlobalGame.modelRecords.
 */
using UnityEngine;

public class DriverList : MonoBehaviour {
	
	public GameObject DriverListItemPrefab;
	public DriverStats[] driverStats;
	UIScrollList list;
	CarStats carSelected;
	public PST_ShowHideElement myShowHide;
	public PST_ShowHideElement[] buttonsShowHide;
	public PST_ShowHideElement alertWindowShowHide;
	public SpriteText alertText;
	public GameObject alertConfirmButton;
	public Renderer bigDriverIcon;
	public SpriteText driverNameLabel;
	public Material crystalMaterial;
	public Material coinMaterial;
	public AudioSource negativeSound;
	public PST_ShowHideElement coinAndCrystalShowHide;
	int alertDriverID;
	// Use this for initialization
	void Start () 
	{
		list = GetComponent<UIScrollList>();
		float aspect = (float)Screen.width/Screen.height;
		
		// Ratios are matched within 0.06, so 1024x768 (1.333) gets width 28 and 1920x1080 (1.778)
		// gets 36. Any other ratio leaves the list's viewable area as it was.
		if(approximatelyEqual(aspect, 1.5f))
		{
			list.viewableArea = new Vector2(31f, 8f);
		}
		else if(approximatelyEqual(aspect, 1.775f))
		{
			list.viewableArea = new Vector2(36f, 8f);
		}
		else if(approximatelyEqual(aspect, 1.333f))
		{
			list.viewableArea = new Vector2(28f, 8f);
		}
		
	}
	
	bool approximatelyEqual(float one, float two)
	{
		if(Mathf.Abs(one - two) < .06f)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Opens the list and hides the screen's other buttons; DriverSelected reverses this.
	/// </summary>
	public void ChangeDriver()
	{
		myShowHide.Show();
		for(int i = 0; i < buttonsShowHide.Length; i++)
		{
			buttonsShowHide[i].Hide();
		}
		coinAndCrystalShowHide.Show();
	}
	
	public void GameLoaded()
	{
		PopulateList();
		
		int id = GlobalGame.CurrentDriverID;

		// Uses the full-size image from the "Driver" folder, while list items use the smaller
		// "DriverIcon" folder.
		bigDriverIcon.sharedMaterial.mainTexture = Resources.Load("Driver/" + driverStats[id].imageName) as Texture2D;
		driverNameLabel.Text = "Driver: " + driverStats[id].name + ", Speed:+" + driverStats[id].speed + ", Spin:+" + driverStats[id].turning;
	}
	
	void PopulateList()
	{
		for(var i = 0; i < driverStats.Length; i++)
		{
			AddListItem(i);
		}
	}
	
	public void DriverSelected(int dID)
	{
		GlobalGame.CurrentDriverID = dID;
		bigDriverIcon.sharedMaterial.mainTexture = Resources.Load("Driver/" + driverStats[dID].imageName) as Texture2D;
		driverNameLabel.Text = "Driver: " + driverStats[dID].name + ", Speed:+" + driverStats[dID].speed + ", Spin:+" + driverStats[dID].turning;
		myShowHide.Hide();
		for(int i = 0; i < buttonsShowHide.Length; i++)
		{
			buttonsShowHide[i].Show();
		}
		// Frees textures no longer referenced, such as the previously shown driver image.
		Resources.UnloadUnusedAssets();
		
		coinAndCrystalShowHide.Hide();
	}
	
	public void AttemptUnlock(int driverID)
	{
		UIButton myButton = alertConfirmButton.GetComponent<UIButton>();
		// The confirm button is pointed at this list so that pressing it reaches AlertConfirmed.
		myButton.scriptWithMethodToInvoke = this;
		if(driverStats[driverID].priceIsInCrystals)
		{
			if(driverStats[driverID].price<=GlobalGame.PlayerCrystals)
			{
				alertText.Text = "Unlock " + driverStats[driverID].name + " for " + driverStats[driverID].price + " heart tokens?"; 
				alertConfirmButton.SetActive(true);
				// The driver is stored only when affordable; when it is not, the confirm button is
				// deactivated, so confirming uses the last affordable choice.
				alertDriverID = driverID;
			}
			else
			{
				alertText.Text = "Unlocking " + driverStats[driverID].name + " costs " + driverStats[driverID].price + " heart tokens. You don't have enough!"; 
				alertConfirmButton.SetActive(false);
				negativeSound.Play();
			}
		}
		else
		{
			if(driverStats[driverID].price<=GlobalGame.PlayerGold)
			{
				alertText.Text = "Unlock " + driverStats[driverID].name + " for " + driverStats[driverID].price + " coins?"; 
				alertConfirmButton.SetActive(true);
				alertDriverID = driverID;
			}
			else
			{
				alertText.Text = "Unlocking " + driverStats[driverID].name + " costs " + driverStats[driverID].price + " coins. You don't have enough!"; 
				alertConfirmButton.SetActive(false);
				negativeSound.Play();
			}
		}

		alertWindowShowHide.Show();
	}
	
	public void AlertCancelled()
	{
		alertWindowShowHide.Hide();
	}
	
	public void AlertConfirmed()
	{
		// Relies on AttemptUnlock having set alertDriverID and checked the balance; nothing is
		// checked again here.
		GlobalGame.modelRecords[alertDriverID].isLocked = false;
		if(driverStats[alertDriverID].priceIsInCrystals)
		{
			GlobalGame.PlayerCrystals-=driverStats[alertDriverID].price;
		}
		else
		{
		GlobalGame.PlayerGold-=driverStats[alertDriverID].price;
		}
		alertWindowShowHide.Hide();
		// Saved before the rebuild so the unlock and the new balance are stored together.
		GlobalGame.SaveGame();
		RefreshList();
	}
	
	void RefreshList()
	{
		// Removes all current items before repopulating, so the rebuilt rows reflect the new
		// locked state.
		list.ClearList(true);
		PopulateList();
	}
	
	void CarWindowBackButton()
	{

	}
	
	void AddListItem(int driverID)
	{
		GameObject listItem = Instantiate(DriverListItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		list.AddItem(listItem);
		DriverListButton myListButton = listItem.GetComponent<DriverListButton>();
		myListButton.driverNameField.Text = driverStats[driverID].name;
		myListButton.driverBonusField.Text = "Speed +" + driverStats[driverID].speed + ", Spin +" + driverStats[driverID].turning;
		myListButton.iconRenderer.material.mainTexture = Resources.Load("DriverIcon/" + driverStats[driverID].imageName) as Texture2D;
		myListButton.driverList = this;
		UIButton button = myListButton.GetComponent<UIButton>();
		// MAKE SELECTABLE OR GRAYED OUT AND NOT SELECTABLE;
		if(GlobalGame.modelRecords[driverID].isLocked)
		{
			myListButton.unlockButton.SetActive(true);
			if(driverStats[driverID].priceIsInCrystals)
			{
				myListButton.currencyIconRenderer.material = crystalMaterial;
			}
			else
			{
				myListButton.currencyIconRenderer.material = coinMaterial;
			}
			myListButton.unlockText.Text = "Unlock for " + driverStats[driverID].price;
			// A locked driver shows its price and unlock button, and its row cannot be clicked to
			// select.
			button.controlIsEnabled = false;
		}
		else
		{
			button.controlIsEnabled = true;
		}
		// Stored on the item so its button handlers can report which driver they belong to.
		myListButton.driverID = driverID;
	}
}
