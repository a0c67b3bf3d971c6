/*
 * Breaks a crate once when something on layer 15 enters its trigger: it spawns random pickups,
 * lets the side pieces fall under physics, counts the smash, and destroys the crate five seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class CrateScript : MonoBehaviour {
	
	public GameObject[] sides;
	public GameObject[] pickupPrefabs;
	bool triggered = false;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 15 && !triggered)
		{
			// The integer overload excludes the upper bound, giving 4 to 7 pickups.
			int rCount = Random.Range(4,8);
			for(int i = 0; i <rCount; i++)
			{
				int rando = Random.Range(0,pickupPrefabs.Length);
				Instantiate(pickupPrefabs[rando],transform.position,pickupPrefabs[rando].transform.rotation);
			}
			for(int s = 0; s < sides.Length; s++)
			{
				sides[s].AddComponent<Rigidbody>();
			}
			// Set so later trigger entries during the five-second wait spawn nothing more.
			triggered = true;
			StartCoroutine(DestroyMyself());
			GlobalGame.scoreTracker.smashedCrates++;
		}
	}
	
	IEnumerator DestroyMyself()
	{
		yield return new WaitForSeconds(5f);
		Destroy(gameObject);
	}
}
