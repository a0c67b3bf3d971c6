/*
 * Shows a reward popup that rises 4 units per second for about one second, holds for 1.2 seconds
 * and then destroys itself; the spawner fills in its icon and text.
 */
using UnityEngine;
using System.Collections;

public class RewardPrefabScript : MonoBehaviour {
	
	public Renderer icon;
	
	public SpriteText text;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(FloatUp());
	}
	
	IEnumerator FloatUp()
	{
		float t = 0;
		
		while(t < 1.0f)
		{
			transform.position += new Vector3(0,Time.deltaTime*4,0);
			
			yield return null;
			t += Time.deltaTime;
		}
		
		yield return new WaitForSeconds(1.2f);
		
		Destroy(gameObject);
	}
}
