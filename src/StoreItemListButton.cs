/*
 * Holds one store row's fields and, on ClickButton, forwards its sID to StoreList.AttemptUnlock.
 */
using UnityEngine;

public class StoreItemListButton : MonoBehaviour {
	
	public SpriteText nameField;
	public SpriteText priceField;
	
	public Renderer currencyIconRenderer;
	public Renderer itemCurrencyIconRenderer;
	
	public StoreList myList;
	
	public int sID;
	
	public void ClickButton () {
		
		Debug.Log("clicked " + sID);
		myList.AttemptUnlock(sID);
		
	}
}
