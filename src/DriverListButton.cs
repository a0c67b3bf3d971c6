/*
 * One row of the driver list; AddListItem fills its fields and sets driverID and driverList, and
 * both button handlers forward that ID to the owning DriverList.
 */
using UnityEngine;

public class DriverListButton : MonoBehaviour {
	
	public SpriteText driverNameField;
	public SpriteText driverBonusField;
	public Renderer iconRenderer;
	public Renderer currencyIconRenderer;
	public GameObject unlockButton;
	public DriverList driverList;
	public SpriteText unlockText;
	public int driverID;
	
	public void Clicked()
	{
		driverList.DriverSelected(driverID);
	}
	
	public void UnlockPressed()
	{
		driverList.AttemptUnlock(driverID);
	}
	

}
