// The engine's part: builds each scene's objects as its scene file would, with src/'s components,
// their serialized fields set by name as the engine's loader does, and the prefabs. No game logic.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build clears the engine and registers itself as Engine.loader, so a scene load from
/// Application.LoadLevel comes back here. It then adds the fade overlay and the sound source that
/// every scene shares, and calls the named scene's builder; se must be set before any builder calls
/// Sound.
/// </summary>
public static class Scenes
{
	/// <summary>The scene's sound source; each button plays its clip through it.</summary>
	private static AudioSource se;
	/// <summary>
	/// Holds the name last passed to Build, set even when no such scene exists.
	/// </summary>
	public static string current;

	public static void Build(string name)
	{
		// Marks every existing object dead, so the old scene drops out of Engine.Scene before the
		// new objects are made.
		Engine.Clear();
		Engine.loader = Build;
		Console.WriteLine("scene: " + (current = name));
		// The UITexture must come first: AddComponent runs FadeSceneChange's Awake at once, and
		// Awake looks up the UITexture on the object.
		Add<FadeSceneChange>(Add<UITexture>(Obj("Fade")).gameObject);
		// Assigned before the switch, because Sound reads se at the moment each builder calls it.
		se = Obj("Audio").AddComponent<AudioSource>();
		switch (name)
		{
		case "Title": Title(); break;
		case "Menu": Menu(); break;
		case "Puzzle": Puzzle(); break;
		case "House": House(); break;
		case "Pinup": Pinup(); break;
		case "Inventory": Inventory(); break;
		// An unknown name still leaves the Fade and Audio objects in the scene.
		default: Console.WriteLine("no scene " + name + "; the scenes: Title, Menu, Puzzle, House, Pinup, Inventory"); break;
		}
	}

	private static void Title()
	{
		Obj("TitleMain").AddComponent<TitleMain>();
		View<AppJump>("AppJump");
		// Sound appends its pairs to the given ones, so Start gets scene_name "Menu", se_clip
		// "se_button" and se_source se.
		View<ButtonPinupBack>("Start", Sound("scene_name", "Menu"));
	}

	private static void Menu()
	{
		View<ButtonPinupBack>("PuzzleButton", Sound("scene_name", "Puzzle"));
		View<ButtonPinupBack>("PinupButton", Sound("scene_name", "Pinup"));
		View<ButtonHouse>("HouseButton");
	}

	private static void Puzzle()
	{
		Camera camera = Obj("Camera").AddComponent<Camera>();
		GameObject panel = Obj("Panel");
		// The Tap component's panel is the object it sits on; the swipe command finds the board by
		// looking for this component.
		Add<Tap>(panel, "ObjPanel", panel, "CamNGUI", camera);
		Obj("FrontCamera");

		// Prefab keeps the block and its Ribbon child out of the scene. When Copy makes a clone,
		// obj_ribbon is pointed at the clone's own ribbon.
		GameObject block = Engine.Prefab(Sprite("Block"));
		Add<BlockView>(block, "obj_ribbon", Sprite("Ribbon", block));
		GameObject seed = Engine.Prefab(Sprite("SeedEffect"));
		GameObject burst = Engine.Prefab(Sprite("BurstEffect"));
		burst.AddComponent<Burst>();
		GameObject delete = Engine.Prefab(Sprite("Delete"));
		Add<Aligned>(delete, "aligned", Flying("AlignedEffect", true), "aligned2", Flying("AlignedEffect2", true), "burst", burst, "seed", seed,
			"star", Flying("StarEffect", false), "star2", Flying("StarEffect2", false));
		PuzzleMain main = Add<PuzzleMain>(Obj("PuzzleMain"), "ObjBlock", block, "ObjDelete", delete, "ObjSign", Sprite("Sign"), "SE", se);
		// Each clip name is also the name of the PuzzleMain field that receives it, e.g. field
		// kyukyu_se gets clip "kyukyu_se".
		foreach (string clip in new[] { "kyukyu_se", "fanfale_se", "kirakira_se", "no_move_se", "CangeSE", "se_obstacle", "se_no_move" })
		{
			Set(main, clip, new AudioClip(clip));
		}

		View<Frame>("Frame");
		for (int digit = 0; digit < 3; digit++) View<Combo>("Combo" + digit, "digit", digit);
		View<BackColoer>("Background");
		Add<ChangeCountView>(Add<UILabel>(Obj("MoveCount")).gameObject);
		for (int digit = 1; digit <= 2; digit++) View<MoveNum>("MoveNum" + digit, "digit", digit);
		for (int digit = 0; digit < 10; digit++) View<DeleteHumNum>("DeleteHumNum" + digit, "digit", digit);
		for (int n = 1; n <= 5; n++) View<Seed>("Seed" + n, "seed_num", n);
		for (int gauge = 0; gauge < 5; gauge++)
		{
			for (int digit = 0; digit < 4; digit++) View<Persentage>("Persentage" + gauge + "_" + digit, "hum_num", gauge, "digit", digit);
			View<GageHum>("GageHum" + gauge, "hum_num", gauge);
			View<GageMove>("GageMove" + gauge, "hum_num", gauge);
		}
		View<BallonButton>("BallonButton", Sound());
		View<BallonSign>("BallonSign");
		// View returns the component, so .gameObject is taken to pass the object itself; UseSeed's
		// obj is the seed prefab built above.
		View<UseSelect>("UseSelect", "obj_use", View<UseButton>("UseSeed", Sound("mode", 0, "obj", seed)).gameObject,
			"obj_house", View<UseButton>("UseHouse", Sound("mode", 1)).gameObject, "obj_end", View<UseButton>("UseEnd", Sound("mode", 2)).gameObject,
			"obj_window", Sprite("UseWindow"), "obj_filter", Sprite("UseFilter"));
		View<GoodNumView>("GoodNumView", "obj_filter", Sprite("LetterFilter"), "obj_back", Sprite("LetterBack"), "obj_congratulations", Sprite("LetterCongratulations"),
			"obj_otegami", Sprite("Otegami"), "obj_pinup_button", View<ButtonPinupBack>("LetterPinupButton", Sound("scene_name", "Pinup")).gameObject);
		// Made first so that MantanHum and MantanHumName can be created as its children.
		GameObject mantan = Sprite("MantanBack");
		View<MaxGageView>("MaxGageView", "obj_filter", Sprite("MantanFilter"), "obj_back", mantan, "obj_congratulations", Sprite("MantanCongratulations"),
			"obj_omukae", Sprite("Omukae"), "obj_house_button", View<ButtonHouse>("MantanHouseButton").gameObject, "obj_hum", Sprite("MantanHum", mantan), "obj_hum_name", Sprite("MantanHumName", mantan));
		View<ButtonBack>("Back", Sound("scene_name", "Menu", "move_speed", 0.01f, "max_size", 0.2f));
		Obj("DebugButton").AddComponent<DebugButton>();
		View<CornersterLook>("CornersterLook");
		View<CornersterRun>("CornersterRun");
		View<CornersterTired>("CornersterTired");
		View<CloudMove>("Cloud");
		View<SunFlowerMove>("SunFlower");
		View<WheelRotation>("Wheel");
	}

	private static void House()
	{
		Obj("HouseMain").AddComponent<HouseMain>();
		// Hamsters 1–5 get library_type 0 and 6–10 get 1; for example, n = 7 gives 1.
		for (int n = 1; n <= 10; n++) View<HouseHamster>("Hamster" + n, Sound("library_type", n <= 5 ? 0 : 1, "hams_no", n, "change_time", 30));
		View<Library>("LibraryText", "library_type", 0);
		View<Library>("LibrarySilhouette", "library_type", 1);
		for (int n = 1; n <= 5; n++) View<Library>("LibraryBlock" + n, "library_type", 2, "library_no", n);
		View<ButtonPinupBack>("Back", Sound("scene_name", "Menu"));
		View<PageButton>("Page1", "mode", 0);
		View<PageButton>("Page2", "mode", 1);
		View<PageButton>("Close", "mode", 2);
	}

	private static void Pinup()
	{
		Obj("PinupMain").AddComponent<PinupMain>();
		for (int n = 1; n <= 9; n++) View<Pinup>("Pinup" + n, Sound("pin_num", n));
		View<PinView>("PinView");
		View<ButtonPinupBack>("Back", Sound("scene_name", "Menu"));
	}

	private static void Inventory()
	{
		// Each call makes a new model object and marks it a prefab, so the attachment stays out of
		// the scene until something copies it.
		InvBaseItem Item(string name, InvBaseItem.Slot slot) =>
			new InvBaseItem { name = name, slot = slot, minItemLevel = 1, maxItemLevel = 10, attachment = Engine.Prefab(Obj(name + "Model")) };
		InvBaseItem axe = Item("Axe", InvBaseItem.Slot.Weapon);
		// An item's id is its index in the list: Sword 0, Shield 1, Axe 2. So EquipItems' itemIDs
		// {0, 1} mean Sword and Shield.
		Obj("Database").AddComponent<InvDatabase>().items.AddRange(new[] { Item("Sword", InvBaseItem.Slot.Weapon), Item("Shield", InvBaseItem.Slot.Shield), axe });
		GameObject hero = Obj("Hero");
		InvEquipment equipment = hero.AddComponent<InvEquipment>();
		Add<EquipItems>(hero, "itemIDs", new[] { 0, 1 });
		Add<InvAttachmentPoint>(Obj("WeaponPoint", hero), "slot", InvBaseItem.Slot.Weapon);
		Add<InvAttachmentPoint>(Obj("ShieldPoint", hero), "slot", InvBaseItem.Slot.Shield);
		View<EquipRandomItem>("RandomItem", "equipment", equipment);
		GameObject weaponSlot = Obj("WeaponSlot");
		Add<UIEquipmentSlot>(weaponSlot, "equipment", equipment, "slot", InvBaseItem.Slot.Weapon, "label", Add<UILabel>(weaponSlot));
		UIItemStorage storage = Obj("Storage").AddComponent<UIItemStorage>();
		// Storage slot 0 starts holding an Axe with id 2, matching its database index.
		storage.items.Add(new InvGameItem(2, axe));
		GameObject storageSlot = Obj("StorageSlot");
		Add<UIStorageSlot>(storageSlot, "storage", storage, "slot", 0, "label", Add<UILabel>(storageSlot));
	}

	/// <summary>
	/// The GameObject constructor registers the object with Engine, so every object made here joins
	/// the scene being built.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	private static GameObject Sprite(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>();
		return go;
	}

	/// <summary>A sprite with the component T on it.</summary>
	private static T View<T>(string name, params object[] fields) where T : Component, new() => Add<T>(Sprite(name), fields);

	/// <summary>A prefab of the effects that fly to a gauge; the hamster's ones carry GagePlus.</summary>
	private static GameObject Flying(string name, bool hamster)
	{
		GameObject go = Engine.Prefab(Sprite(name));
		Add<TweenPosition>(go, "duration", 0.5f);
		if (hamster)
		{
			// The hamster effects get their own AudioSource on the prefab; a copy's se_source is
			// remapped to the copy's own source.
			Add<GagePlus>(go, "se_clipA", new AudioClip("se_gage_a"), "se_clipB", new AudioClip("se_gage_b"), "se_source", go.AddComponent<AudioSource>());
		}
		return go;
	}

	/// <summary>The fields followed by a button's clip and the scene's sound source.</summary>
	private static object[] Sound(params object[] fields) => fields.Concat(new object[] { "se_clip", new AudioClip("se_button"), "se_source", se }).ToArray();

	/// <summary>Adds the component and sets its serialized fields, given as name, value pairs.</summary>
	private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
	{
		// AddComponent runs Awake before the loop below, so Awake sees the defaults and only later
		// messages see the values set here.
		T c = go.AddComponent<T>();
		// Fields alternate name, value; for example ("digit", 2) sets digit to 2.
		for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	private static void Set(object target, string field, object value)
	{
		Type type = target.GetType();
		FieldInfo info = null;
		// The loop climbs the base types because GetField does not return private fields declared
		// on a base class. A name that no type declares ends with type null and an exception.
		for (; info == null; type = type.BaseType) info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// The value's runtime type must be assignable to the field, which is why the float fields
		// are given as 0.01f and 0.2f.
		info.SetValue(target, value);
	}
}
