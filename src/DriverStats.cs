/// <summary>
/// One driver of DriverList.driverStats: its name, image, bonuses and unlock price.
/// </summary>
[System.Serializable]
public class DriverStats
{
	public string name;
	public string imageName;
	public int speed;
	public int turning;
	public int price;
	public bool priceIsInCrystals;
}
