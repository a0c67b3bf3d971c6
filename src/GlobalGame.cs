using UnityEngine;

/// <summary>
/// The saved game: balances, powerups, the current driver and the drivers' locks, kept through
/// PlayerPrefs. modelRecords is indexed by driver ID, lined up with DriverList.driverStats.
/// </summary>
public static class GlobalGame
{
	public class ModelRecord
	{
		public bool isLocked;
	}
	
	public class ScoreTracker
	{
		public int smashedCrates;
	}
	
	public static int PlayerGold;
	public static int PlayerCrystals;
	public static int PlayerSlotMachineTokens;
	// One count per PowerupType.
	public static int[] PlayerPowerups = new int[3];
	public static int CurrentDriverID;
	public static ModelRecord[] modelRecords;
	public static ScoreTracker scoreTracker = new ScoreTracker();
	public static bool goToSlots;
	
	/// <summary>
	/// Reads what SaveGame wrote. A driver never saved is locked unless it is free. The score
	/// starts again with each run.
	/// </summary>
	public static void LoadGame(DriverStats[] drivers)
	{
		PlayerGold = PlayerPrefs.GetInt("PlayerGold", 0);
		PlayerCrystals = PlayerPrefs.GetInt("PlayerCrystals", 0);
		PlayerSlotMachineTokens = PlayerPrefs.GetInt("PlayerSlotMachineTokens", 0);
		for(int i = 0; i < PlayerPowerups.Length; i++)
		{
			PlayerPowerups[i] = PlayerPrefs.GetInt("Powerup" + (PowerupType)i, 0);
		}
		CurrentDriverID = PlayerPrefs.GetInt("CurrentDriverID", 0);
		modelRecords = new ModelRecord[drivers.Length];
		for(int i = 0; i < drivers.Length; i++)
		{
			modelRecords[i] = new ModelRecord();
			modelRecords[i].isLocked = PlayerPrefs.GetInt("DriverLocked" + i, drivers[i].price > 0 ? 1 : 0) == 1;
		}
		scoreTracker = new ScoreTracker();
	}
	
	public static void SaveGame()
	{
		PlayerPrefs.SetInt("PlayerGold", PlayerGold);
		PlayerPrefs.SetInt("PlayerCrystals", PlayerCrystals);
		PlayerPrefs.SetInt("PlayerSlotMachineTokens", PlayerSlotMachineTokens);
		for(int i = 0; i < PlayerPowerups.Length; i++)
		{
			PlayerPrefs.SetInt("Powerup" + (PowerupType)i, PlayerPowerups[i]);
		}
		PlayerPrefs.SetInt("CurrentDriverID", CurrentDriverID);
		for(int i = 0; i < modelRecords.Length; i++)
		{
			PlayerPrefs.SetInt("DriverLocked" + i, modelRecords[i].isLocked ? 1 : 0);
		}
		PlayerPrefs.Save();
	}
}
