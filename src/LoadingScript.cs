using UnityEngine;

/// <summary>
/// The start: loads the saved game, hands it to the driver list and loads the car's frames,
/// counting each image that CarSprite reports.
/// </summary>
public class LoadingScript : MonoBehaviour {
	
	public DriverList driverList;
	public CarSprite carSprite;
	public int imagesLoaded;
	
	void Start () 
	{
		GlobalGame.LoadGame(driverList.driverStats);
		driverList.GameLoaded();
		carSprite.Load(this);
	}
	
	public void imageLoaded()
	{
		imagesLoaded++;
	}
}
