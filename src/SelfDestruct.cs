using UnityEngine;

public class SelfDestruct : MonoBehaviour {

	//destroys object at timeOut second's in.
	public float timeOut = 3.0f;
	
	
	/// <summary>
	/// The timer starts at Awake, so changing timeOut afterwards has no effect.
	/// </summary>
	void Awake () {

		Destroy(gameObject, timeOut);

	
	}
}
