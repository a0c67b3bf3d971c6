// Stand-in for the EZ GUI controls (outside code that can't be had here): SpriteText, UIButton
// and UIScrollList, with only the members the scripts call.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public SpriteText spriteText;

	/// <summary>
	/// A finger's press (the stand-in's own call): calls methodToInvoke on scriptWithMethodToInvoke,
	/// private methods too, only while the control is enabled and its object active.
	/// </summary>
	public bool Press()
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy)
		{
			return false;
		}
		Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
		return true;
	}
}

/// <summary>Its items are the children of its transform.</summary>
public class UIScrollList : MonoBehaviour
{
	public Vector2 viewableArea;

	public void AddItem(GameObject item)
	{
		item.transform.parent = transform;
	}

	public void ClearList(bool destroy)
	{
		foreach (Transform item in transform.children.ToArray())
		{
			item.parent = null;
			if (destroy)
			{
				Object.Destroy(item.gameObject);
			}
		}
	}
}
