/// <summary>
/// Indexes GlobalGame.PlayerPowerups.
/// </summary>
public enum PowerupType
{
	Magnet,
	SpeedBoost,
	DoubleCoins
}
