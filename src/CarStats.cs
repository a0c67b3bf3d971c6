/// <summary>
/// Declared for DriverList and StoreList; nothing reads it.
/// </summary>
public class CarStats
{
}
