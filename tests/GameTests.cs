// One test a job of the game, through the scene that example/ builds and drives; then the rules
// the jobs rest on. The engine stand-in is one static scene, so tests run one at a time.
using System.Collections.Generic;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Writes key=value pairs to a new temp file for Host.Build to load; GetTempFileName gives each
	/// test its own file, so what one test saves is never read by another, and tests that check the
	/// saved text keep the returned path.
	/// </summary>
	static string Prefs(string lines)
	{
		string file = Path.GetTempFileName();
		// Semicolons become line breaks, so "PlayerGold=250;PlayerCrystals=2" turns into two
		// lines; an empty string gives an empty file.
		File.WriteAllText(file, lines.Replace(';', '\n'));
		return file;
	}

	/// <summary>Builds the scene and runs until billing has answered and the car is loaded.</summary>
	static Host Start(string file, int width = 1024, int height = 768)
	{
		Host host = Host.Build(file, width, height);
		// Tests that must act before this first stretch of time passes call Host.Build directly
		// instead.
		host.Run("wait 0.4");
		return host;
	}

	/// <summary>Starts, opens the store and taps one of its items.</summary>
	static Host TapStoreItem(string file, string item)
	{
		Host host = Start(file);
		host.Run("tap Store");
		host.Run("tap " + item);
		return host;
	}

	static List<PerlinTrackGenerator> Chunks()
	{
		List<PerlinTrackGenerator> chunks = Host.All<PerlinTrackGenerator>();
		// Sorted by z ascending, so each chunk follows the one before it along the track; the join
		// check in ChunksAreAddedPastTheTriggerAndStartWhereTheLastEnded indexes on this order.
		chunks.Sort(delegate (PerlinTrackGenerator a, PerlinTrackGenerator b) { return a.transform.position.z.CompareTo(b.transform.position.z); });
		return chunks;
	}

	static Vector2 Uv(Component part)
	{
		// The fourth texture coordinate of the mesh; the scrolling test reads its x or y as the
		// current offset.
		return part.GetComponent<MeshFilter>().mesh.uv[3];
	}

	[Fact]
	public void LoadingLoadsTheSaveTheDriverAndTheCarFrames()
	{
		// Driver 1 saved as current and unlocked makes Ace the driver, which the label shows with
		// its Speed and Spin bonuses.
		Host host = Start(Prefs("CurrentDriverID=1;DriverLocked1=0"));
		Assert.Equal(8, host.loader.imagesLoaded);
		Assert.Equal("Driver: Ace, Speed:+3, Spin:+2", host.driverList.driverNameLabel.Text);
		Assert.Equal("CarAlt/car0003", host.car.altframes[3].name);
	}

	[Fact]
	public void TrackIsBuiltWithTheCarOnItAndGrowsAsTheCarDrives()
	{
		Host.Build(Prefs(""), 1024, 768);
		// A single frame with no settling time, so the raycast and car placement checked below
		// already hold after the first frame.
		Engine.Frame();
		RaycastHit hit;
		Assert.True(Physics.Raycast(Host.All<RandomLineOfTracks>()[0].startPoint.position, -Vector3.up, out hit));
		// The car sits one unit above the point where a downward ray from the track's start point
		// hits, to 3 decimals.
		Assert.Equal(hit.point.y + 1, Host.All<CarSprite>()[0].transform.position.y, 3);
		Assert.Equal(4, Chunks().Count);
		Assert.True(Host.Pickups() + Host.All<CrateScript>().Count > 0);
		// The same tangent VoxelTangent gives for Forward at zero scale, which the last test
		// restores after changing the scale.
		Assert.Equal(new Vector4(0, 0, 0, -1), Chunks()[1].GetComponent<MeshFilter>().mesh.tangents[0]);
	}

	[Fact]
	public void ChunksAreAddedPastTheTriggerAndStartWhereTheLastEnded()
	{
		Host host = Start(Prefs(""));
		// The 200 and 201 steps pin where the first new chunk is triggered, and 401 checks that
		// the next one needs a further 200.
		host.Run("drive 200");
		Assert.Equal(4, Chunks().Count);
		host.Run("drive 201");
		Assert.Equal(5, Chunks().Count);
		host.Run("drive 401");
		List<PerlinTrackGenerator> chunks = Chunks();
		Assert.Equal(6, chunks.Count);
		for (int i = 1; i < chunks.Count; i++)
		{
			// Each chunk's first vertex must be at the height the previous chunk's getYpos
			// reports, so neighbouring chunks join without a step.
			Assert.Equal(chunks[i - 1].getYpos(), chunks[i].GetComponent<MeshFilter>().mesh.vertices[0].y, 3);
		}
	}

	[Fact]
	public void StartRaycastMissIsLogged()
	{
		Host host = Host.Build(Prefs(""), 1024, 768);
		// At x=500 the start point is away from the track, so the ray from it misses.
		host.track.startPoint.position = new Vector3(500, 100, 10);
		// Cleared first so that only this frame's output can hold the message.
		UnityEngine.Debug.lines.Clear();
		Engine.Frame();
		Assert.Contains("ERROR IN TRACK GENERATOR: Starting Raycast found no track!", UnityEngine.Debug.lines);
	}

	[Fact]
	public void CarSpriteAlternatesItsAltFramesEveryTwoTenthsOfASecond()
	{
		Host host = Start(Prefs(""));
		var sets = new List<bool>();
		// Forty samples 0.02 s apart span 0.8 s; at one swap every 0.2 s that is four swaps, seen
		// as 3 or 4 flips depending on where the first swap falls between samples.
		for (int i = 0; i < 40; i++)
		{
			host.Run("wait 0.02");
			sets.Add(host.car.renderer.sharedMaterial.mainTexture.name.StartsWith("CarAlt/"));
		}
		int flips = 0;
		for (int i = 1; i < sets.Count; i++)
		{
			flips += sets[i] != sets[i - 1] ? 1 : 0;
		}
		Assert.InRange(flips, 3, 4);
	}

	[Fact]
	public void CarSpritePicksTheFrameFromTheWheelAngle()
	{
		Host host = Host.Build(Prefs(""), 1024, 768);
		// 36 frames and no alt frames, so the plain frames array alone decides the texture.
		host.car.frameCount = 36;
		host.car.useAltFrames = false;
		for (int i = 0; i < 80; i++)
		{
			Engine.Frame();
		}
		for (int i = 0; i < 36; i++)
		{
			// Textures named by their index let the picked frame be read back from the renderer's
			// texture name.
			host.car.frames[i] = new Texture2D { name = i.ToString() };
		}
		host.car.backWheel.position = Vector3.zero;
		// Only the front wheel moves, with the back wheel at the origin, so each vector is the
		// direction between the wheels: straight up must give frame 27, straight down 9, and
		// forward tilted 1e-7 upward frame 0.
		foreach (var angle in new KeyValuePair<Vector3, string>[] { new KeyValuePair<Vector3, string>(new Vector3(0, 1, 0), "27"), new KeyValuePair<Vector3, string>(new Vector3(0, -1, 0), "9"), new KeyValuePair<Vector3, string>(new Vector3(0, 1e-7f, 1), "0") })
		{
			host.car.frontWheel.position = angle.Key;
			Engine.Frame();
			Assert.Equal(angle.Value, host.car.renderer.sharedMaterial.mainTexture.name);
		}
	}

	[Fact]
	public void CrateBreaksIntoPickupsAndGoesFiveSecondsLater()
	{
		Host host = Start(Prefs(""));
		var crate = (GameObject)UnityEngine.Object.Instantiate(host.track.cratePrefab, new Vector3(-20, 2, 15), Quaternion.identity);
		int pickups = Host.Pickups();
		host.Run("crate");
		// Breaking one crate adds 4 to 7 pickups, counted against the total taken before the
		// "crate" step.
		Assert.InRange(Host.Pickups() - pickups, 4, 7);
		Assert.Equal(1, GlobalGame.scoreTracker.smashedCrates);
		// Once broken, the crate's sides carry a Rigidbody.
		Assert.NotNull(crate.GetComponent<CrateScript>().sides[0].GetComponent<Rigidbody>());
		// At 4.9 s after breaking the crate still exists, and by 5.1 s it is gone.
		host.Run("wait 4.9");
		Assert.True(crate);
		host.Run("wait 0.2");
		Assert.False(crate);
	}

	[Fact]
	public void CrateBreaksOnLayer15OnlyAndOnlyOnce()
	{
		Host host = Start(Prefs(""));
		var crate = (GameObject)UnityEngine.Object.Instantiate(host.track.cratePrefab, new Vector3(-20, 2, 15), Quaternion.identity);
		int pickups = Host.Pickups();
		// A new GameObject keeps layer 0, so this trigger does not come from layer 15 and must
		// leave the crate whole.
		crate.SendMessage("OnTriggerEnter", new GameObject("Other").AddComponent<Collider>());
		Assert.Equal(pickups, Host.Pickups());
		host.Run("crate");
		// Recounted after the first break so the second "crate" step is measured alone; it must
		// add nothing, and the smashed count stays 1.
		pickups = Host.Pickups();
		host.Run("crate");
		Assert.Equal(pickups, Host.Pickups());
		Assert.Equal(1, GlobalGame.scoreTracker.smashedCrates);
	}

	[Fact]
	public void SelfDestructRemovesItsObjectAfterTimeOut()
	{
		Host host = Start(Prefs(""));
		// The first pickup prefab a crate spawns removes itself: its copy lives through 2.9 s and
		// is gone by 3.1 s.
		GameObject pickupPrefab = host.track.cratePrefab.GetComponent<CrateScript>().pickupPrefabs[0];
		var pickup = (GameObject)UnityEngine.Object.Instantiate(pickupPrefab, Vector3.zero, Quaternion.identity);
		host.Run("wait 2.9");
		Assert.True(pickup);
		host.Run("wait 0.2");
		Assert.False(pickup);
	}

	[Fact]
	public void ScrollingFollowsTheCarScrollsByItselfAndShowsTheReel()
	{
		Host host = Start(Prefs(""));
		host.Run("drive 100");
		host.Run("wait 0.04");
		// After driving, the background's UV x reads 1 to 3 decimals.
		Assert.Equal(1f, Uv(host.background).x, 3);
		float cloudsX = Uv(host.clouds).x;
		host.Run("wait 1");
		// The clouds move about one UV unit per second of waiting with no driving, checked to one
		// decimal.
		Assert.Equal(cloudsX + 1, Uv(host.clouds).x, 1);
		// A reel's yPos shows up as its UV y by the next frame, exactly.
		host.slotMachine.scrollingSlots[1].yPos = 0.5f;
		host.Run("wait 0.02");
		Assert.Equal(0.5f, Uv(host.slotMachine.scrollingSlots[1]).y);
	}

	[Fact]
	public void FunFactShowsOneOfItsFacts()
	{
		Host host = Start(Prefs(""));
		// Only checks that some fact text was set.
		Assert.NotEqual("", host.funFact.Text);
	}

	[Fact]
	public void DriversUnlockWithEnoughCoinsAndSelect()
	{
		// 300 coins is exactly Ace's price, so the unlock leaves 0.
		string file = Prefs("PlayerGold=300");
		Host host = Start(file);
		host.Run("tap ChangeDriver");
		// A locked driver's button ignores taps until it is unlocked.
		Assert.Contains("driver1 is disabled", host.Run("tap driver1"));
		host.Run("tap unlock1");
		Assert.Equal("Unlock Ace for 300 coins?", host.driverList.alertText.Text);
		host.Run("tap Confirm");
		Assert.Equal(0, GlobalGame.PlayerGold);
		Assert.Contains("DriverLocked1=0", File.ReadAllText(file));
		// The list holds three buttons, and the second now names Ace.
		Assert.Equal(3, host.driverList.transform.children.Count);
		Assert.Equal("Ace", host.driverList.transform.children[1].GetComponent<DriverListButton>().driverNameField.Text);
		host.Run("tap driver1");
		Assert.Equal(1, GlobalGame.CurrentDriverID);
		Assert.StartsWith("Driver: Ace", host.driverList.driverNameLabel.Text);
	}

	[Fact]
	public void DriverPricedInHeartTokensIsNotBoughtWithCoins()
	{
		// Four heart tokens is one short of the five Heart costs, and 1000 coins do not stand in
		// for them; cancelling leaves driver 2 locked and the coins untouched.
		Host host = Start(Prefs("PlayerGold=1000;PlayerCrystals=4"));
		host.Run("tap ChangeDriver");
		host.Run("tap unlock2");
		Assert.Equal("Unlocking Heart costs 5 heart tokens. You don't have enough!", host.driverList.alertText.Text);
		Assert.Contains("Confirm is hidden", host.Run("tap Confirm"));
		host.Run("tap Cancel");
		Assert.True(GlobalGame.modelRecords[2].isLocked);
		Assert.Equal(1000, GlobalGame.PlayerGold);
	}

	/// <summary>
	/// Compared exactly: 1024x768 gives 28, 1440x960 31, 1920x1080 36 and the square 800x800 20.
	/// </summary>
	[Theory]
	[InlineData(1024, 768, 28f)]
	[InlineData(1440, 960, 31f)]
	[InlineData(1920, 1080, 36f)]
	[InlineData(800, 800, 20f)]
	public void DriverListWidthFollowsTheScreenAspect(int width, int height, float listWidth)
	{
		Host host = Start(Prefs(""), width, height);
		Assert.Equal(listWidth, host.driverList.GetComponent<UIScrollList>().viewableArea.x);
	}

	[Fact]
	public void StoreSellsForCoinsAndHeartTokens()
	{
		string file = Prefs("PlayerGold=250;PlayerCrystals=2");
		// item0 turns 2 heart tokens into 250 coins (250 to 500, 2 to 0); item1 then turns 200
		// coins into 3 heart tokens (500 to 300, 0 to 3), and the new gold is in the file at once.
		Host host = TapStoreItem(file, "item0");
		host.Run("tap Confirm");
		Assert.Equal(0, GlobalGame.PlayerCrystals);
		Assert.Equal(500, GlobalGame.PlayerGold);
		Assert.Contains("PlayerGold=500", File.ReadAllText(file));
		host.Run("tap item1");
		host.Run("tap Confirm");
		Assert.Equal(3, GlobalGame.PlayerCrystals);
		Assert.Equal(300, GlobalGame.PlayerGold);
	}

	[Fact]
	public void StoreSaysWhenThereIsTooLittle()
	{
		// 99 coins is one short of the slot token's 100, so the alert says so, Confirm stays
		// hidden and no token is given.
		Host host = TapStoreItem(Prefs("PlayerGold=99"), "item2");
		Assert.Equal("Unlocking Slot Token costs 100 coins. You don't have enough!", host.storeList.alertText.Text);
		Assert.Contains("Confirm is hidden", host.Run("tap Confirm"));
		Assert.Equal(0, GlobalGame.PlayerSlotMachineTokens);
	}

	[Fact]
	public void StoreRealMoneyPurchaseFailsWithTheBillingsDefaultAnswer()
	{
		Host host = TapStoreItem(Prefs(""), "item3");
		// While billing is asked the alert has no Cancel; one short wait later the default answer
		// fails the purchase, Cancel comes back and no coins are given.
		Assert.Equal("Communicating...", host.storeList.alertText.Text);
		Assert.False(host.storeList.alertCancelButton.activeSelf);
		host.Run("wait 0.02");
		Assert.Equal("Purchase failed.", host.storeList.alertText.Text);
		Assert.True(host.storeList.alertCancelButton.activeSelf);
		Assert.Equal(0, GlobalGame.PlayerGold);
	}

	[Fact]
	public void StoreCreditsAnApprovedRealMoneyPurchaseUnderItsLowerCasedProduct()
	{
		string file = Prefs("");
		// The flag is static, so finally resets it to keep later tests on the failing default even
		// if this one throws.
		GoogleIAB.approvePurchases = true;
		try
		{
			TapStoreItem(file, "item3").Run("wait 0.02");
		}
		finally
		{
			GoogleIAB.approvePurchases = false;
		}
		// An approved purchase credits 5000 coins and writes them to the file.
		Assert.Equal(5000, GlobalGame.PlayerGold);
		Assert.Contains("PlayerGold=5000", File.ReadAllText(file));
	}

	[Fact]
	public void SlotSpinSpendsATokenAndCreditsEachReward()
	{
		string file = Prefs("PlayerSlotMachineTokens=1");
		Host host = Start(file);
		host.Run("tap Slots");
		host.Run("tap Spin");
		Assert.Equal(0, GlobalGame.PlayerSlotMachineTokens);
		var rewards = new HashSet<RewardPrefabScript>();
		// 300 waits of 0.02 s give the spin 6 s; rewards are gathered at every step because each
		// one is gone by the end.
		for (int i = 0; i < 300; i++)
		{
			host.Run("wait 0.02");
			rewards.UnionWith(Host.All<RewardPrefabScript>());
		}
		var credited = new Dictionary<string, int> { { "GoldIcon", 0 }, { "HeartIcon", 0 }, { "MagnetIcon", 0 }, { "BoostIcon", 0 }, { "DoubleIcon", 0 } };
		foreach (RewardPrefabScript reward in rewards)
		{
			Assert.False(reward);
			Assert.True(reward.transform.position.y > 3);
			// Each reward's icon texture picks the stat and its label the amount; an icon name
			// outside these five throws and fails the test.
			credited[reward.icon.sharedMaterial.mainTexture.name] += int.Parse(reward.text.Text);
		}
		Assert.Equal(3, rewards.Count);
		Assert.Equal(credited["GoldIcon"], GlobalGame.PlayerGold);
		Assert.Equal(credited["HeartIcon"], GlobalGame.PlayerCrystals);
		// Powerup counts are held in the order magnet, boost, double.
		Assert.Equal(new int[] { credited["MagnetIcon"], credited["BoostIcon"], credited["DoubleIcon"] }, GlobalGame.PlayerPowerups);
		Assert.Contains("PlayerGold=" + GlobalGame.PlayerGold, File.ReadAllText(file));
		// With its one token spent, Spin is disabled.
		Assert.Contains("Spin is disabled", host.Run("tap Spin"));
	}

	[Fact]
	public void WhatOneRunSavesTheNextLoads()
	{
		string file = Prefs("");
		Start(file);
		// Values changed after the first load are saved, then loaded again by a second Start on
		// the same file.
		GlobalGame.PlayerGold = 12;
		GlobalGame.PlayerCrystals = 3;
		GlobalGame.PlayerSlotMachineTokens = 2;
		GlobalGame.PlayerPowerups = new int[] { 4, 5, 6 };
		GlobalGame.CurrentDriverID = 2;
		GlobalGame.modelRecords[2].isLocked = false;
		GlobalGame.modelRecords[0].isLocked = true;
		GlobalGame.SaveGame();
		// Powerups are cleared before reloading, so their three counts must come back from the
		// file.
		GlobalGame.PlayerPowerups = new int[3];
		Start(file);
		Assert.Equal(new int[] { 12, 3, 2, 4, 5, 6, 2 }, new int[] { GlobalGame.PlayerGold, GlobalGame.PlayerCrystals, GlobalGame.PlayerSlotMachineTokens, GlobalGame.PlayerPowerups[0], GlobalGame.PlayerPowerups[1], GlobalGame.PlayerPowerups[2], GlobalGame.CurrentDriverID });
		// Driver 1 stays locked as the empty starting file left it, while drivers 0 and 2 keep
		// their flipped states.
		Assert.Equal(new bool[] { true, true, false }, new bool[] { GlobalGame.modelRecords[0].isLocked, GlobalGame.modelRecords[1].isLocked, GlobalGame.modelRecords[2].isLocked });
	}

	[Fact]
	public void VoxelTangentKeepsOrFlipsTheAxisByTheScaleSign()
	{
		// At zero scale, Forward gives w=-1 with no axis set.
		Assert.Equal(new Vector4(0, 0, 0, -1), VoxelTangent.GetCardinalTangentDirection(CardinalTangent.Forward));
		try
		{
			// With every scale component positive the axis keeps its sign; a negative y turns Up
			// into (0,-1,0).
			VoxelTangent.SetScale(new Vector3(2, 3, 4));
			Assert.Equal(new Vector4(1, 0, 0, -1), VoxelTangent.GetCardinalTangentDirection(CardinalTangent.Right));
			VoxelTangent.SetScale(new Vector3(2, -3, 4));
			Assert.Equal(new Vector4(0, -1, 0, -1), VoxelTangent.GetCardinalTangentDirection(CardinalTangent.Up));
		}
		finally
		{
			// Scale is static; putting it back to zero keeps the tangents other tests check, such
			// as the track chunk's in TrackIsBuiltWithTheCarOnItAndGrowsAsTheCarDrives, at their
			// default.
			VoxelTangent.SetScale(Vector3.zero);
		}
	}
}
