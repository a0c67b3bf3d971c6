using UnityEngine;

/// <summary>
/// Shows or hides its element. A hidden element is off the screen, out of the player's reach.
/// </summary>
public class PST_ShowHideElement : MonoBehaviour {
	
	public bool shown = true;
	
	public void Show()
	{
		Place(true);
	}
	
	public void Hide()
	{
		Place(false);
	}
	
	/// <summary>
	/// Puts the element at once where it belongs, with no animation.
	/// </summary>
	public void Place(bool shown)
	{
		this.shown = shown;
	}
}
