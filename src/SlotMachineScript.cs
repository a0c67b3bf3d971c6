/*
 * Runs the slot machine screen: Show swaps it in for the main menu, Spin spends a token and rolls
 * three results, and SpinThread eases each reel onto its result in turn before RewardItem pays it
 * out. The results array is filled by Spin and read by SpinThread and RewardItem. Rewards go
 * straight into GlobalGame totals and are saved once all three reels have stopped.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineScript : MonoBehaviour {
	
	public ScrollingSlot[] scrollingSlots;
	
	public SpriteText slotTokenQtyLabel;
	
	public UIButton spinButton;
	public UIButton backButton;
	
	public PST_ShowHideElement coinSpendIconShowHide;
					
	public PST_ShowHideElement myShowHide;
	public PST_ShowHideElement coinAndCrystalShowHide;
	public PST_ShowHideElement mainMenuShowHide;
	

	public GameObject rewardPrefab;
	
	public Texture2D goldIcon;
	public Texture2D heartIcon;
	public Texture2D magnetIcon;
	public Texture2D boostIcon;
	public Texture2D doubleIcon;
	
	/// <summary>
	/// Indexed by result values 0 to 7, so it needs at least eight entries; each is added to a
	/// reel's target yPos for that result.
	/// </summary>
	public float[] resultMagnitude;
	
	int[] results;
	
	void Start(){
		// Opens the slots at once when GlobalGame.goToSlots is set, clearing the flag so this
		// happens only once.
		if(GlobalGame.goToSlots){
			GlobalGame.goToSlots = false;
			Show ();
		}
	}
	
	public void Show(){
		slotTokenQtyLabel.Text = "x" + GlobalGame.PlayerSlotMachineTokens;
		
		// Spinning is offered only while tokens remain.
		if(GlobalGame.PlayerSlotMachineTokens > 0){
			spinButton.controlIsEnabled = true;
		}
		else{
			spinButton.controlIsEnabled = false;
		}
		
		
		mainMenuShowHide.Hide();

		myShowHide.Show ();	
	}
	
	public void Hide(){
		
		mainMenuShowHide.Show();
		myShowHide.Hide ();
	
		
	}
	
	public void Spin(){
		
		
		coinSpendIconShowHide.Hide();
		
		// Spin does not check the balance itself; it relies on the spin button being disabled at
		// zero tokens.
		GlobalGame.PlayerSlotMachineTokens --;
		slotTokenQtyLabel.Text = "x" + GlobalGame.PlayerSlotMachineTokens;
		
		// Both buttons stay off until SpinThread finishes, so a new spin cannot start mid-spin.
		spinButton.controlIsEnabled = false;
		backButton.controlIsEnabled = false;
		
		results = new int[3];
		// A 1 is rerolled once, so it comes up with chance 1/64, while each other value gets 1/8 +
		// 1/64 = 9/64.
		for(int i = 0; i < 3; i++){
			int num = Random.Range(0,8);
			if(num == 1){
				num = Random.Range(0,8);
			}
			results[i] = num;
		}
		
		StartCoroutine(SpinThread());
	}
	
	IEnumerator SpinThread(){
		
		float slotOffset = 0.11f;
		
		// Reels lerp from their current yPos with fractions t, t/2 and t/3, so each nears its
		// target as its own phase ends: reel 0 after about one second, reel 1 after two, reel 2
		// after three. Targets are 6, 12 and 18 plus the result's magnitude minus slotOffset.
		for(float t = 0; t < 1.0f; t += Time.deltaTime){
			scrollingSlots[0].yPos = Mathf.Lerp(scrollingSlots[0].yPos, 6 + resultMagnitude[results[0]] - slotOffset,t);
			scrollingSlots[1].yPos = Mathf.Lerp(scrollingSlots[1].yPos, 12 + resultMagnitude[results[1]] - slotOffset,t/2);
			scrollingSlots[2].yPos = Mathf.Lerp(scrollingSlots[2].yPos, 18 + resultMagnitude[results[2]] - slotOffset,t/3);
			
			yield return null;
		}
		
		// Paying out after each phase makes the reels stop and reward left to right.
		RewardItem(0);
		
		for(float t = 1; t < 2.0f; t += Time.deltaTime){
			scrollingSlots[1].yPos = Mathf.Lerp(scrollingSlots[1].yPos, 12 + resultMagnitude[results[1]] - slotOffset,t/2);
			scrollingSlots[2].yPos = Mathf.Lerp(scrollingSlots[2].yPos, 18 + resultMagnitude[results[2]] - slotOffset,t/3);
			
			yield return null;
		}
		
		RewardItem(1);
		
		for(float t = 2; t < 3.0f; t += Time.deltaTime){

			scrollingSlots[2].yPos = Mathf.Lerp(scrollingSlots[2].yPos, 18 + resultMagnitude[results[2]] - slotOffset,t/3);
			
			yield return null;
		}
		
		RewardItem(2);
		
		// Holds the popups on screen before the controls come back.
		yield return new WaitForSeconds(1.5f);

		coinSpendIconShowHide.Place(true);
		backButton.controlIsEnabled = true;
		
		if(GlobalGame.PlayerSlotMachineTokens > 0){
			spinButton.controlIsEnabled = true;
		}
		else{
			spinButton.controlIsEnabled = false;
		}
		
		// Saves all three rewards at once, after they have been added.
		GlobalGame.SaveGame();
		
		//reset all numbers by positioning them again.

		
		for(int i = 0; i < 3; i++){			
			// RewardItem hid the reels; resetting yPos to 0 and reactivating them readies the next
			// spin.
			scrollingSlots[i].yPos = 0;
			scrollingSlots[i].gameObject.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Hides reel id and spawns a popup in its place, then applies results[id]: gold, crystals
	/// shown with the heart icon, or two of a powerup.
	/// </summary>
	public void RewardItem(int id){
		
		GameObject popRewardObj = Instantiate(rewardPrefab,scrollingSlots[id].gameObject.transform.position,rewardPrefab.transform.rotation) as GameObject;
		
		RewardPrefabScript popupRewardScript = popRewardObj.GetComponent<RewardPrefabScript>();
		
		//set number false;
		
		scrollingSlots[id].gameObject.SetActive(false);
		
		int result = results[id];
	
					switch(result){
						case 0: //200 coins
							popupRewardScript.icon.material.mainTexture = goldIcon;
							popupRewardScript.text.Text = "+200";
						
							GlobalGame.PlayerGold += 200;
							break;
						case 1: //3 crystals
							popupRewardScript.icon.material.mainTexture = heartIcon;
							popupRewardScript.text.Text = "+3";
							
						 	GlobalGame.PlayerCrystals += 3;
							break;
						case 2: //15 Coins
							popupRewardScript.icon.material.mainTexture = goldIcon;
							popupRewardScript.text.Text = "+15";
						
							GlobalGame.PlayerGold += 15;
							break;
						case 3: //1 Crystal
							popupRewardScript.icon.material.mainTexture = heartIcon;
							popupRewardScript.text.Text = "+1";
							
							GlobalGame.PlayerCrystals += 1;
							break;
						case 4: //50 Gold
							popupRewardScript.icon.material.mainTexture = goldIcon;
							popupRewardScript.text.Text = "+50";
							
							GlobalGame.PlayerGold += 50;
							break;
						case 5: //Magnets
							popupRewardScript.icon.material.mainTexture = magnetIcon;
							popupRewardScript.text.Text = "+2";
							
							GlobalGame.PlayerPowerups[(int)PowerupType.Magnet] += 2;
							break;
						case 6: //Boost
							popupRewardScript.icon.material.mainTexture = boostIcon;
							popupRewardScript.text.Text = "+2";
							
							GlobalGame.PlayerPowerups[(int)PowerupType.SpeedBoost] += 2;
							break;
						case 7: //Doubles
							popupRewardScript.icon.material.mainTexture = doubleIcon;
							popupRewardScript.text.Text = "+2";
							
							GlobalGame.PlayerPowerups[(int)PowerupType.DoubleCoins] += 2;
							break;
					
					}
					


	}
	
	public void Cancel(){
		
	}
}
