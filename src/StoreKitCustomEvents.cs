using UnityEngine;
using Prime31;

public class StoreKitCustomEvents: MonoBehaviour
{
	/// <summary>
	/// Public so Unity serializes it and it can be assigned in the inspector.
	/// </summary>
	public StoreList storeList;
}
