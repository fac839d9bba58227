/*
 * Tests drive the House, Pinup, Title, Menu and Inventory scenes through Play's helpers and check
 * what the scenes record: interstitials shown, analytics events, opened links and saved
 * preferences. Taps are ignored while FadeSceneChange runs, and a button or Back starts the fade
 * that changes Scenes.current. One test saves progress and starts the built program again as a
 * separate dotnet process, feeding it commands on standard input and reading its output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;
using static Play;

public class ScreenTests
{
	[Fact]
	public void HouseShowsCompletedHamstersOpensTheirEntryAndTurnsPages()
	{
		// The interstitial is loaded before the scene so its show count can be compared.
		NendAdInterstitial.Instance.Load("key", "spot");
		int shown = NendAdInterstitial.Instance.shown;
		Scene("House", () => { GameData.u_hamster_num[0] = 100; GameData.u_hamster_num[5] = 200; }, clear: false);
		// The ad waits for the fade: none during the first ten frames, exactly one once it clears
		// and none after.
		Frames(10);
		Assert.Equal(shown, NendAdInterstitial.Instance.shown);
		Until(() => !FadeSceneChange.m_fade_flag);
		Assert.Equal(shown + 1, NendAdInterstitial.Instance.shown);
		// Hamster1 shows for entry 0 at 100; Hamster2 stays hidden, and Hamster6 belongs to page
		// 2.
		Assert.Equal(new[] { 1f, 0f, 0f }, Alphas("Hamster1", "Hamster2", "Hamster6"));
		Tap("Hamster1");
		// A tap this early is ignored; after 61 more frames the same tap opens the entry.
		Assert.False(HouseMain.DictionaryFlag);

		Frames(61);
		Tap("Hamster1");
		Assert.True(HouseMain.DictionaryFlag);
		Frames(1);
		Assert.Equal("hamster_anime_2_1", Sprite("Hamster1").spriteName);
		Tap("Page2");
		Frames(1);
		Assert.Equal(new[] { 0f, 1f, 1f, 0f }, Alphas("Hamster1", "Hamster6", "LibraryBlock1", "LibraryBlock2"));
		Assert.Equal(new[] { "papertxt_2", "block_normal_6" }, Sprites("LibraryText", "LibraryBlock1"));
		// While an entry is open another hamster tap keeps DictionaryNumber; after Close it opens
		// 6.
		Tap("Hamster6");
		Assert.Equal(1, HouseMain.DictionaryNumber);
		Tap("Close");
		Tap("Hamster6");
		Assert.Equal(6, HouseMain.DictionaryNumber);
		Tap("Page1");
		Frames(1);
		Assert.Equal(new[] { 1f, 0f }, Alphas("Hamster1", "Hamster6"));
		Assert.Equal(shown + 1, NendAdInterstitial.Instance.shown);
	}

	[Fact]
	public void AllTenCompleteRunTheCelebrationOnceLogItAndSave()
	{
		int events = GoogleAnalyticsV3.instance.events.Count;
		Scene("House", () => GameData.u_comp_flag = Enumerable.Repeat(1, 10).ToArray());
		// Celebration starts as soon as all ten flags are complete; u_all_comp becomes 1, one
		// analytics event is logged and the flag is saved.
		Assert.Equal(1, HouseMain.Celebration);
		Until(() => GameData.u_all_comp == 1);
		Assert.Equal("Comp/AllHum/Hamketsu/4", GoogleAnalyticsV3.instance.events.Last());
		Assert.Equal(1, PlayerPrefs.GetInt("u_all_comp", 0));
		// 150 more frames log nothing more, so the event is sent once.
		Frames(150);
		Assert.Equal(events + 1, GoogleAnalyticsV3.instance.events.Count);
	}

	[Fact]
	public void PinupsOpenOnlyOnceUnlockedAndBackLeavesAfterClearingSsFrag()
	{
		Scene("Pinup", () => GameData.u_goodnum_flag[1] = 1);
		// Only pinup entry 1 is unlocked: Pinup2 shows, Pinup1 and the viewer are hidden, and
		// tapping the locked Pinup1 opens nothing.
		Assert.Equal(new[] { 0f, 1f, 0f }, Alphas("Pinup1", "Pinup2", "PinView"));
		Tap("Pinup1");
		Assert.Equal(0, PinupMain.pinnup_num);
		// Pinup2 opens the viewer with pinup_2 and hides its own button; tapping the viewer closes
		// it.
		Tap("Pinup2");
		Frames(1);
		Assert.Equal(new[] { 0f, 1f }, Alphas("Pinup2", "PinView"));
		Assert.Equal("pinup_2", Sprite("PinView").spriteName);
		Tap("PinView");
		Assert.Equal(0, PinupMain.pinnup_num);

		SnsCamera.ss_frag = true;
		// With ss_frag set, Back only clears it and starts no fade; the next Back leaves.
		Tap("Back");
		Assert.Equal((false, false), (SnsCamera.ss_frag, FadeSceneChange.m_fade_flag));
		Tap("Back");
		Until(() => Scenes.current == "Menu");
	}

	[Fact]
	public void TitleLoadsTheAdAndAppJumpOpensTheStoreOnlyWhenNoFadeRuns()
	{
		Scene("Title", clear: false);
		// AppJump opens a link only when the fade flag is off and the fade texture's alpha is 0,
		// and then opens exactly one store link.
		FadeSceneChange.m_fade_flag = true;
		Tap("AppJump");
		Assert.Empty(Application.opened);
		FadeSceneChange.m_fade_flag = false;
		FadeSceneChange.m_fade_tex.alpha = 0;
		Tap("AppJump");
		Assert.Contains("itunes.apple.com", Assert.Single(Application.opened));

		// After a frame the scene has loaded the interstitial with its key pair and removed
		// AppJump.
		Frames(1);
		Assert.Contains("YOUR_NEND_API_KEY YOUR_NEND_SPOT_ID", NendAdInterstitial.Instance.loaded);
		Assert.DoesNotContain(Engine.Scene, g => g.name == "AppJump");
		Until(() => !FadeSceneChange.m_fade_flag);
		Tap("Start");
		Until(() => Scenes.current == "Menu");
	}

	[Fact]
	public void ButtonsFadeToTheirSceneIgnoringClicksMeanwhileAndItClears()
	{
		Scene("Menu");
		Tap("PuzzleButton");
		Frames(5);
		Tap("HouseButton"); // it doesn't wait for the fade, but the fade ignores it
		Until(() => Scenes.current != "Menu");
		Assert.Equal("Puzzle", Scenes.current);
		Until(() => !FadeSceneChange.m_fade_flag);
		// The first tap wins and the fade texture ends fully clear.
		Assert.Equal(0f, FadeSceneChange.m_fade_tex.alpha);

		SetBoard(OneMove());
		Swipe(2, 4, 3, 4);
		Frames(5);
		Tap("Back"); // while the swap runs
		Until(() => Scenes.current == "Menu");
		Until(() => !FadeSceneChange.m_fade_flag);
		Tap("PuzzleButton");
		Until(() => Scenes.current == "Puzzle");
		Until(() => !FadeSceneChange.m_fade_flag);
		// Leaving mid-swap leaves nothing pending in the new Puzzle scene: ChangeFlag is false
		// until a fresh swipe sets it.
		Assert.False(Tap.ChangeFlag);
		Swipe(2, 4, 3, 4);
		Assert.True(Tap.ChangeFlag);

		Tap("Back");
		Until(() => Scenes.current == "Menu");
		Until(() => !FadeSceneChange.m_fade_flag);
		Tap("HouseButton");
		Until(() => Scenes.current == "House");
	}

	[Fact]
	public void SavedProgressComesBackInANewRun()
	{
		Scene("Menu");
		GameData.u_move_num = 7;
		GameData.u_seed_num = 2;
		// Seed time is set to now so no seed grows before the new run checks it.
		GameData.u_seed_time = (long)(DateTime.UtcNow - PuzzleMain.UnixEpoch).TotalSeconds;
		GameData.u_hamster_num[4] = 50;
		GameData.GameDataSave();

		// Starts the program's own assembly with Puzzle as the scene to open.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", $"\"{typeof(Scenes).Assembly.Location}\" Puzzle")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = Directory.GetCurrentDirectory(),
		};
		using Process run = Process.Start(start);
		// Commands go in as lines: 40 frames, then the board and look dumps, whose text must show
		// the saved moves, seeds and gauge 4.
		run.StandardInput.Write("frames 40\nboard\nlook\n");
		run.StandardInput.Close();
		string output = run.StandardOutput.ReadToEnd();
		run.WaitForExit();
		Assert.Contains("moves 7, seeds 2", output);
		Assert.Contains("Persentage4_1 at (0, 0, 0): 5, alpha 1", output);
	}

	[Fact]
	public void InventoryEquipsOnStartAndItsSlotsSwapItems()
	{
		Scene("Inventory");
		InvEquipment hero = Obj("Hero").GetComponent<InvEquipment>();
		Func<string, string> model = point => Engine.Scene.SingleOrDefault(g => g.transform.parent == Obj(point).transform)?.name;
		Func<string, string> label = slot => Obj(slot).GetComponent<UILabel>().text;
		// On start the hero wears Sword and Shield, EquipItems is gone, and each item's model is
		// cloned under its point.
		Assert.Equal(("Sword", "Shield"), (hero.GetItem(InvBaseItem.Slot.Weapon).baseItem.name, hero.GetItem(InvBaseItem.Slot.Shield).baseItem.name));
		Assert.Null(Obj("Hero").GetComponent<EquipItems>());
		Assert.Equal(("SwordModel(Clone)", "ShieldModel(Clone)"), (model("WeaponPoint"), model("ShieldPoint")));
		Assert.Equal(("Sword", "Axe"), (label("WeaponSlot"), label("StorageSlot")));

		// Tapping the weapon slot picks up the Sword, emptying the slot and removing its model;
		// tapping storage then weapon swaps Axe and Sword.
		Tap("WeaponSlot");
		Frames(1);
		Assert.Equal(("", null), (label("WeaponSlot"), model("WeaponPoint")));
		Tap("StorageSlot");
		Tap("WeaponSlot");
		Frames(1);
		Assert.Equal(("Axe", "Sword"), (label("WeaponSlot"), label("StorageSlot")));
		Assert.Equal("AxeModel(Clone)", model("WeaponPoint"));

		InvGameItem[] before = { hero.GetItem(InvBaseItem.Slot.Weapon), hero.GetItem(InvBaseItem.Slot.Shield) };
		// RandomItem equips one new item of level 1 to 10, with its model under the point named
		// for its slot.
		Tap("RandomItem");
		Frames(1);
		InvGameItem item = new[] { hero.GetItem(InvBaseItem.Slot.Weapon), hero.GetItem(InvBaseItem.Slot.Shield) }.Except(before).Single();
		Assert.InRange(item.itemLevel, 1, 10);
		Assert.Equal(item.baseItem.name + "Model(Clone)", model(item.baseItem.slot + "Point"));
	}
}
