// The start: plays the engine's part, as Unity would for these scripts. It builds the objects that
// the game's scenes would hold (scene data only: public fields, prefabs, names), runs the engine
// stand-in's frames, plays the physics' part for the car, and takes the player's taps from
// standard input, printing after each what changed on screen and in the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Run answers any input it cannot parse with this line and skips Changes, so the remembered
	/// snapshot stays as it was.
	/// </summary>
	public const string Usage = "usage: tap NAME | wait SECONDS | drive Z | crate";

	public DriverList driverList;
	public StoreList storeList;
	public SlotMachineScript slotMachine;
	public RandomLineOfTracks track;
	public CarSprite car;
	public LoadingScript loader;
	public SpriteText funFact;
	public ScrollingBackground background;
	public ScrollingTexture clouds;
	/// <summary>
	/// Every panel made through Panel, in the order made; State reports each one as shown or hidden
	/// under its object's name.
	/// </summary>
	List<PST_ShowHideElement> panels = new List<PST_ShowHideElement>();
	/// <summary>
	/// The last snapshot printed, keyed as State builds it; Changes compares against it so each
	/// command prints only what moved.
	/// </summary>
	Dictionary<string, string> shown = new Dictionary<string, string>();

	/// <summary>
	/// Needs a prefs file path, with an optional size such as 800x600, and reads one command per
	/// line from standard input until it ends.
	/// </summary>
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: PREFS [WIDTHxHEIGHT] < taps");
			return 1;
		}
		// int.Parse throws on a size that is not two integers joined by x.
		string[] size = (args.Length > 1 ? args[1] : "1024x768").Split('x');
		Host host = Build(args[0], int.Parse(size[0]), int.Parse(size[1]));
		// One frame's worth of waiting runs the first frame, which wakes the scripts and calls
		// Start, LoadingScript's included; the first Changes then prints every key, since nothing
		// was shown before.
		Console.Write(host.Run("wait " + Engine.Step));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(host.Run(line));
		}
		return 0;
	}

	/// <summary>Builds the scene; its scripts wake with the first frame.</summary>
	public static Host Build(string prefsFile, int width, int height)
	{
		// Destroys whatever an earlier Build left, with its routines and timers, and resets game
		// time to zero.
		Engine.Clear();
		PlayerPrefs.Load(prefsFile);
		if (PlayerPrefs.GetString("CarLoadPath") == "")
		{
			// CarLoadPath defaults to Car when the file lacks it; Save then writes the file,
			// creating it if it was missing.
			PlayerPrefs.SetString("CarLoadPath", "Car");
		}
		PlayerPrefs.Save();
		Screen.width = width;
		Screen.height = height;
		var host = new Host();
		var coin = new Material { name = "Coin" };
		var heart = new Material { name = "HeartToken" };

		PST_ShowHideElement menu = host.Panel("MainMenu", true, null);
		PST_ShowHideElement balance = host.Panel("Balance", false, null);
		PST_ShowHideElement alert = host.Panel("Alert", false, null);
		SpriteText alertText = Add<SpriteText>("AlertText", alert);
		// The confirm button has no target: Engine.Call finds no script in a null part, so
		// pressing it calls nothing while the target stays null.
		UIButton confirm = Button(Make("Confirm", alert), null, "AlertConfirmed");
		UIButton cancel = Button(Make("Cancel", alert), null, "AlertCancelled");
		AudioSource negativeSound = Add<AudioSource>("NegativeSound", null);

		PST_ShowHideElement driverPanel = host.Panel("DriverPanel", false, null);
		DriverList drivers = host.driverList = Add<DriverList>("DriverList", driverPanel);
		// Only the driver list is given a viewable area; the store's list keeps the default.
		drivers.gameObject.AddComponent<UIScrollList>().viewableArea = new Vector2(20f, 8f);
		// Rookie costs nothing, so GlobalGame.LoadGame leaves it unlocked when no saved lock
		// exists; Ace costs 300 and Heart 5 with priceIsInCrystals set.
		drivers.driverStats = new DriverStats[] {
			new DriverStats { name = "Rookie", imageName = "rookie", speed = 1, turning = 1 },
			new DriverStats { name = "Ace", imageName = "ace", speed = 3, turning = 2, price = 300 },
			new DriverStats { name = "Heart", imageName = "heart", speed = 2, turning = 4, price = 5, priceIsInCrystals = true } };
		DriverListButton driverItem = Add<DriverListButton>("DriverListItem", null);
		Button(driverItem.gameObject, driverItem, "Clicked");
		driverItem.driverNameField = Add<SpriteText>("Name", driverItem);
		driverItem.driverBonusField = Add<SpriteText>("Bonus", driverItem);
		driverItem.iconRenderer = Icon("Icon", driverItem);
		driverItem.currencyIconRenderer = Icon("Currency", driverItem);
		driverItem.unlockText = Add<SpriteText>("UnlockText", driverItem);
		driverItem.unlockButton = Button(Make("Unlock", driverItem), driverItem, "UnlockPressed").gameObject;
		// The unlock button starts inactive; State lists an unlockN entry only for items whose
		// button is active.
		driverItem.unlockButton.SetActive(false);
		// The template leaves Engine.scene with its children, so it is never woken, found by
		// Find's name scan or counted by All.
		Engine.Prefab(driverItem.gameObject);
		drivers.DriverListItemPrefab = driverItem.gameObject;
		drivers.myShowHide = driverPanel;
		drivers.buttonsShowHide = new PST_ShowHideElement[] { menu };
		drivers.alertWindowShowHide = alert;
		drivers.alertText = alertText;
		drivers.alertConfirmButton = confirm.gameObject;
		drivers.bigDriverIcon = Icon("DriverImage", menu);
		drivers.driverNameLabel = Add<SpriteText>("DriverLabel", menu);
		drivers.crystalMaterial = heart;
		drivers.coinMaterial = coin;
		drivers.negativeSound = negativeSound;
		drivers.coinAndCrystalShowHide = balance;
		// Cancel is aimed at the driver list, though the store list also gets it as its
		// alertCancelButton.
		cancel.scriptWithMethodToInvoke = drivers;
		Button(Make("ChangeDriver", menu), drivers, "ChangeDriver");

		PST_ShowHideElement storePanel = host.Panel("StorePanel", false, null);
		StoreList store = host.storeList = Add<StoreList>("StoreList", storePanel);
		store.gameObject.AddComponent<UIScrollList>();
		// Four items: two priced in heart tokens or coins that buy coins or hearts, one slot token
		// for coins, and 5000 coins priced as real money with no numeric price.
		store.storeItems = new StoreItem[] {
			new StoreItem { name = "250 Coins", itemYoureBuyingCurrency = CurrencyType.Gold, amountYoureBuying = 250, currency = CurrencyType.Crystals, price = 2, priceString = "2", productIdentifier = "coins250" },
			new StoreItem { name = "3 Heart Tokens", itemYoureBuyingCurrency = CurrencyType.Crystals, amountYoureBuying = 3, currency = CurrencyType.Gold, price = 200, priceString = "200", productIdentifier = "hearts3" },
			new StoreItem { name = "Slot Token", itemYoureBuyingCurrency = CurrencyType.SlotTokens, amountYoureBuying = 1, currency = CurrencyType.Gold, price = 100, priceString = "100", productIdentifier = "slottoken" },
			new StoreItem { name = "5000 Coins", itemYoureBuyingCurrency = CurrencyType.Gold, amountYoureBuying = 5000, currency = CurrencyType.RealMoney, priceString = "$0.99", productIdentifier = "Coins5000" } };
		StoreItemListButton storeItem = Add<StoreItemListButton>("StoreListItem", null);
		Button(storeItem.gameObject, storeItem, "ClickButton").spriteText = Add<SpriteText>("Label", storeItem);
		storeItem.nameField = Add<SpriteText>("Name", storeItem);
		storeItem.priceField = Add<SpriteText>("Price", storeItem);
		storeItem.currencyIconRenderer = Icon("Currency", storeItem);
		storeItem.itemCurrencyIconRenderer = Icon("ItemCurrency", storeItem);
		Engine.Prefab(storeItem.gameObject);
		store.StoreListItemPrefab = storeItem.gameObject;
		store.myShowHide = storePanel;
		store.buttonsShowHide = new PST_ShowHideElement[] { menu };
		store.alertWindowShowHide = alert;
		store.alertText = alertText;
		store.alertConfirmButton = confirm.gameObject;
		store.alertCancelButton = cancel.gameObject;
		store.crystalMaterial = heart;
		store.coinMaterial = coin;
		store.slotTokenMaterial = new Material { name = "SlotToken" };
		store.negativeSound = negativeSound;
		store.coinAndCrystalShowHide = balance;
		GameObject storeKit = Make("StoreKit", null);
		store.storeKitPrefabLogic = storeKit.AddComponent<StoreKitPrefabLogic>();
		store.storeKitPrefabLogic.storeList = store;
		storeKit.AddComponent<StoreKitCustomEvents>().storeList = store;
		Button(Make("Store", menu), store, "Show");
		Button(Make("StoreBack", storePanel), store, "BackButton");

		PST_ShowHideElement slotPanel = host.Panel("SlotPanel", false, null);
		SlotMachineScript slots = host.slotMachine = Add<SlotMachineScript>("SlotMachine", slotPanel);
		slots.scrollingSlots = new ScrollingSlot[3];
		for (int i = 0; i < 3; i++)
		{
			// Reels sit at x 0, 2 and 4; Quad gives each mesh the four UV entries State and the
			// scrolling code read.
			ScrollingSlot reel = slots.scrollingSlots[i] = Quad(Add<ScrollingSlot>("Reel" + i, slotPanel));
			reel.transform.position = new Vector3(i * 2, 0, 0);
			reel.TileCountX = 1;
			reel.TileCountY = 0.125f;
			reel.wavingY = false;
			reel.autoScroll = false;
		}
		// Eight entries stepping by 0.125, the same fraction as each reel's TileCountY.
		slots.resultMagnitude = new float[] { 0f, 0.125f, 0.25f, 0.375f, 0.5f, 0.625f, 0.75f, 0.875f };
		slots.slotTokenQtyLabel = Add<SpriteText>("SlotTokenLabel", slotPanel);
		slots.spinButton = Button(Make("Spin", slotPanel), slots, "Spin");
		slots.backButton = Button(Make("SlotBack", slotPanel), slots, "Hide");
		// Shown by its own flag, but Visible still reports it hidden while the slot panel above it
		// is hidden.
		slots.coinSpendIconShowHide = host.Panel("CoinSpendIcon", true, slotPanel);
		slots.myShowHide = slotPanel;
		slots.coinAndCrystalShowHide = balance;
		slots.mainMenuShowHide = menu;
		RewardPrefabScript reward = Add<RewardPrefabScript>("Reward", null);
		reward.icon = Icon("RewardIcon", reward);
		reward.text = Add<SpriteText>("RewardText", reward);
		Engine.Prefab(reward.gameObject);
		slots.rewardPrefab = reward.gameObject;
		slots.goldIcon = new Texture2D { name = "GoldIcon" };
		slots.heartIcon = new Texture2D { name = "HeartIcon" };
		slots.magnetIcon = new Texture2D { name = "MagnetIcon" };
		slots.boostIcon = new Texture2D { name = "BoostIcon" };
		slots.doubleIcon = new Texture2D { name = "DoubleIcon" };
		Button(Make("Slots", menu), slots, "Show");

		host.funFact = Add<SpriteText>("FunFact", null);
		host.funFact.gameObject.AddComponent<FunFactScript>();

		PerlinTrackGenerator chunk = Add<PerlinTrackGenerator>("TrackChunk", null);
		chunk.roadMaterial = new Material { name = "Road" };
		chunk.sideMaterial = new Material { name = "Wall" };
		CrateScript crate = Add<CrateScript>("Crate", null);
		crate.sides = new GameObject[] { Make("SideLeft", crate), Make("SideRight", crate), Make("SideFront", crate), Make("SideBack", crate) };
		crate.pickupPrefabs = new GameObject[] { Add<SelfDestruct>("PickupCrateCoin", null).gameObject };
		RandomLineOfTracks track = host.track = Add<RandomLineOfTracks>("Track", null);
		track.trackBasis = chunk.gameObject;
		track.pickupPrefabs = new GameObject[] { Make("PickupCoin", null), Make("PickupMagnet", null) };
		track.cratePrefab = crate.gameObject;
		// Chunk, crate and pickup templates leave the scene, so the chunk, crate and pickup counts
		// start from the copies alone.
		foreach (GameObject prefab in new GameObject[] { chunk.gameObject, crate.gameObject, crate.pickupPrefabs[0], track.pickupPrefabs[0], track.pickupPrefabs[1] })
		{
			Engine.Prefab(prefab);
		}
		track.startPoint = Make("StartPoint", null).transform;
		// The car starts at this point; Frame then drops it onto whatever track lies under x =
		// -20.
		track.startPoint.position = new Vector3(-20, 100, 10);
		CarSprite car = host.car = Add<CarSprite>("Car", null);
		car.gameObject.layer = 15;
		// Crate passes this collider in the OnTriggerEnter message it sends.
		car.gameObject.AddComponent<Collider>();
		car.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Car" };
		car.transform.position = track.startPoint.position;
		car.frameCount = 4;
		car.imagePathPrefix = "car";
		car.backWheel = Make("BackWheel", car).transform;
		car.frontWheel = Make("FrontWheel", car).transform;
		track.carToPutAtStartPoint = car.transform;
		host.background = Quad(Add<ScrollingBackground>("Background", null));
		host.background.followTransform = car.transform;
		host.clouds = Quad(Add<ScrollingTexture>("Clouds", null));

		host.loader = Add<LoadingScript>("Loader", null);
		host.loader.driverList = drivers;
		host.loader.carSprite = car;
		return host;
	}

	/// <summary>
	/// A null parent leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, Component parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	static T Add<T>(string name, Component parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The material takes the object's name, which State prints for the currency icons.
	/// </summary>
	static MeshRenderer Icon(string name, Component parent)
	{
		MeshRenderer icon = Add<MeshRenderer>(name, parent);
		icon.sharedMaterial = new Material { name = name };
		return icon;
	}

	static UIButton Button(GameObject go, MonoBehaviour target, string method)
	{
		UIButton button = go.AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	/// <summary>
	/// Four zero UVs, enough for State's read of uv[3] on the background and clouds.
	/// </summary>
	static T Quad<T>(T part) where T : Component
	{
		part.gameObject.AddComponent<MeshFilter>().mesh.uv = new Vector2[4];
		return part;
	}

	/// <summary>
	/// The flag is set directly, with no animation, and the panel joins the list State reports.
	/// </summary>
	PST_ShowHideElement Panel(string name, bool shown, Component parent)
	{
		PST_ShowHideElement panel = Add<PST_ShowHideElement>(name, parent);
		panel.shown = shown;
		panels.Add(panel);
		return panel;
	}

	/// <summary>Runs one command and tells what changed.</summary>
	public string Run(string command)
	{
		// Splitting on single spaces makes doubled spaces into empty words, so tap  A falls
		// through to the usage line.
		string[] words = command.Trim().Split(' ');
		float value = 0;
		bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		string said = "";
		if (words.Length == 2 && words[0] == "tap")
		{
			said = Tap(words[1]);
		}
		else if (number && words[0] == "wait")
		{
			// Frames are value / Step, rounded: wait 1 gives 50; wait 0.01 gives 0.5, which
			// Math.Round takes to the even 0, so no frame runs; a negative wait runs none.
			for (int i = 0; i < Math.Round(value / Engine.Step); i++)
			{
				// Waiting keeps the car's z, but each frame still sets it on the ground there.
				Frame(car.transform.position.z);
			}
		}
		else if (number && words[0] == "drive")
		{
			Drive(value);
		}
		else if (command.Trim() == "crate")
		{
			said = Crate();
		}
		else
		{
			return Usage + "\n";
		}
		return said + Changes();
	}

	string Tap(string name)
	{
		UIButton button = Find(name);
		if (button == null)
		{
			return "no button " + name + "\n";
		}
		if (!Visible(button.gameObject))
		{
			return name + " is hidden: nothing happens\n";
		}
		// Visible already required an active object, so a false Press here means the control is
		// disabled.
		return button.Press() ? "" : name + " is disabled: nothing happens\n";
	}

	/// <summary>driverN, unlockN and itemN name the list items' buttons; other names, the scene's buttons.</summary>
	UIButton Find(string name)
	{
		// unlock1, for example, picks the second driver item's unlock button; a number too large
		// for int makes int.Parse throw rather than return null.
		Match match = Regex.Match(name, "^(driver|unlock|item)([0-9]+)$");
		if (match.Success)
		{
			// Both lists' items are their transforms' children, where UIScrollList.AddItem puts
			// them.
			List<Transform> items = (match.Groups[1].Value == "item" ? storeList.transform : driverList.transform).children;
			int i = int.Parse(match.Groups[2].Value);
			// An index past the last item gives null, which Tap reports as no button.
			if (i >= items.Count)
			{
				return null;
			}
			GameObject item = match.Groups[1].Value == "unlock" ? items[i].GetComponent<DriverListButton>().unlockButton : items[i].gameObject;
			return item.GetComponent<UIButton>();
		}
		// The first scene object in scene order with that name and a button wins; prefab templates
		// are not in the scene.
		foreach (GameObject go in Engine.scene)
		{
			if (go.name == name && go.GetComponent<UIButton>() != null)
			{
				return go.GetComponent<UIButton>();
			}
		}
		return null;
	}

	/// <summary>Active, and on the screen: no element it lies in is hidden.</summary>
	static bool Visible(GameObject go)
	{
		// Walks from the object itself up to the root, so a hidden element on the object or any
		// ancestor hides it.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			PST_ShowHideElement element = t.GetComponent<PST_ShowHideElement>();
			if (element != null && !element.shown)
			{
				return false;
			}
		}
		return go.activeInHierarchy;
	}

	/// <summary>The physics' part: the car and its wheels stand on the track at z.</summary>
	void Frame(float z)
	{
		Vector3 at = car.transform.position;
		// With track below, the car rests one unit above the hit; with none, the fallback is one
		// unit down plus Vector3.up, so the car keeps its height.
		car.transform.position = Ground(at.x, z, at.y - 1) + Vector3.up;
		// The wheels stand on the track two units behind and ahead of the car's z, or one unit
		// below the car's old height where nothing is hit.
		car.backWheel.position = Ground(at.x, z - 2, at.y - 1);
		car.frontWheel.position = Ground(at.x, z + 2, at.y - 1);
		Engine.Frame();
	}

	static Vector3 Ground(float x, float z, float fallback)
	{
		RaycastHit hit;
		// The ray starts at height 5000 and points down, so only track surface below that height
		// is found.
		return Physics.Raycast(new Vector3(x, 5000, z), -Vector3.up, out hit) ? hit.point : new Vector3(x, fallback, z);
	}

	void Drive(float z)
	{
		// Each Frame sets the car's z to its target, since Ground keeps z in both cases; a target
		// at or behind the car runs no frames.
		while (car.transform.position.z < z)
		{
			// Steps of at most five units: from z 10 to 22 the frames go to 15, 20 and 22.
			Frame(Math.Min(z, car.transform.position.z + 5));
		}
	}

	string Crate()
	{
		CrateScript ahead = null;
		foreach (CrateScript crate in All<CrateScript>())
		{
			// Only crates at or ahead of the car count; among equal z the first in scene order
			// stays, as the test is strict.
			if (crate.transform.position.z >= car.transform.position.z && (ahead == null || crate.transform.position.z < ahead.transform.position.z))
			{
				ahead = crate;
			}
		}
		if (ahead == null)
		{
			return "no crate ahead\n";
		}
		Drive(ahead.transform.position.z);
		// Driving only brings the car to the crate's z, so the touch is sent here as the physics
		// would send it.
		ahead.gameObject.SendMessage("OnTriggerEnter", car.collider);
		return "";
	}

	/// <summary>
	/// GetComponent yields one component per object, and templates taken out by Prefab are never
	/// found.
	/// </summary>
	public static List<T> All<T>() where T : Component
	{
		var found = new List<T>();
		foreach (GameObject go in Engine.scene)
		{
			if (go.GetComponent<T>() != null)
			{
				found.Add(go.GetComponent<T>());
			}
		}
		return found;
	}

	public static int Pickups()
	{
		// Every pickup template's name starts with Pickup, so this counts the pickups in the
		// running scene by name.
		return Engine.scene.FindAll(delegate (GameObject go) { return go.name.StartsWith("Pickup"); }).Count;
	}

	string Changes()
	{
		Dictionary<string, string> now = State();
		var text = new StringBuilder();
		foreach (var pair in now)
		{
			// Keys new since the last snapshot, or with a new value, are printed; unchanged ones
			// are left out.
			if (!shown.ContainsKey(pair.Key) || shown[pair.Key] != pair.Value)
			{
				text.AppendLine(pair.Key + ": " + pair.Value);
			}
		}
		foreach (string key in shown.Keys)
		{
			// Keys no longer produced, such as a destroyed list item's, print as gone.
			if (!now.ContainsKey(key))
			{
				text.AppendLine(key + ": gone");
			}
		}
		foreach (string line in UnityEngine.Debug.lines)
		{
			text.AppendLine("log: " + line);
		}
		// Lines are cleared once printed, so each log line shows once.
		UnityEngine.Debug.lines.Clear();
		shown = now;
		return text.ToString();
	}

	Dictionary<string, string> State()
	{
		var state = new Dictionary<string, string>();
		state["coins"] = GlobalGame.PlayerGold.ToString();
		state["heart tokens"] = GlobalGame.PlayerCrystals.ToString();
		state["slot tokens"] = GlobalGame.PlayerSlotMachineTokens.ToString();
		// One entry per PowerupType, read as the enum's name.
		for (int i = 0; i < GlobalGame.PlayerPowerups.Length; i++)
		{
			state["powerup " + (PowerupType)i] = GlobalGame.PlayerPowerups[i].ToString();
		}
		state["images loaded"] = loader.imagesLoaded.ToString();
		state["driver"] = driverList.driverNameLabel.Text + ", image " + Name(driverList.bigDriverIcon.sharedMaterial.mainTexture);
		state["fun fact"] = funFact.Text;
		foreach (PST_ShowHideElement panel in panels)
		{
			state[panel.gameObject.name] = panel.shown ? "shown" : "hidden";
		}
		// Confirm and Cancel are marked only when Visible, so an alert panel hidden by its element
		// hides both marks.
		state["alert"] = driverList.alertText.Text + (Visible(driverList.alertConfirmButton) ? " [Confirm]" : "") + (Visible(storeList.alertCancelButton) ? " [Cancel]" : "");
		List<Transform> items = driverList.transform.children;
		for (int i = 0; i < items.Count; i++)
		{
			// Each child of the driver list is expected to carry a DriverListButton and a
			// UIButton.
			DriverListButton item = items[i].GetComponent<DriverListButton>();
			state["driver" + i] = item.driverNameField.Text + ", " + item.driverBonusField.Text + ", icon " + Name(item.iconRenderer.sharedMaterial.mainTexture)
				+ (item.GetComponent<UIButton>().controlIsEnabled ? ", enabled" : ", disabled")
				+ (item.unlockButton.activeSelf ? ", unlock" + i + ": " + item.unlockText.Text + " " + item.currencyIconRenderer.sharedMaterial.name : "");
		}
		items = storeList.transform.children;
		for (int i = 0; i < items.Count; i++)
		{
			StoreItemListButton item = items[i].GetComponent<StoreItemListButton>();
			UIButton button = item.GetComponent<UIButton>();
			// The currency name appears only while its renderer is enabled.
			state["item" + i] = item.nameField.Text + ", price " + item.priceField.Text + (item.currencyIconRenderer.enabled ? " " + item.currencyIconRenderer.sharedMaterial.name : "")
				+ ", button " + button.spriteText.Text + (button.controlIsEnabled ? ", enabled" : ", disabled");
		}
		state["slot label"] = slotMachine.slotTokenQtyLabel.Text + (slotMachine.spinButton.controlIsEnabled ? ", spin enabled" : ", spin disabled");
		var rewards = new List<string>();
		foreach (RewardPrefabScript reward in All<RewardPrefabScript>())
		{
			// Heights print with one decimal in invariant culture, so output does not depend on
			// the machine's locale.
			rewards.Add(reward.text.Text + " " + Name(reward.icon.sharedMaterial.mainTexture) + " at y " + reward.transform.position.y.ToString("F1", CultureInfo.InvariantCulture));
		}
		state["rewards"] = string.Join(", ", rewards.ToArray());
		state["track chunks"] = All<PerlinTrackGenerator>().Count.ToString();
		state["pickups"] = Pickups().ToString();
		state["crates"] = All<CrateScript>().Count.ToString();
		state["smashed crates"] = GlobalGame.scoreTracker.smashedCrates.ToString();
		state["car"] = car.transform.position + ", frame " + Name(car.renderer.sharedMaterial.mainTexture);
		// Only the fourth UV is shown, enough to see the texture move.
		state["background uv"] = background.GetComponent<MeshFilter>().mesh.uv[3].ToString();
		state["clouds uv"] = clouds.GetComponent<MeshFilter>().mesh.uv[3].ToString();
		return state;
	}

	static string Name(Texture2D texture)
	{
		// A missing texture prints as none.
		return texture == null ? "none" : texture.name;
	}
}
