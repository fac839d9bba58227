/*
 * Each test builds the Puzzle scene through Play.Scene, which resets the saved values first, may
 * overwrite the board with SetBoard, then drives it with swipes, taps and debug-panel clicks while
 * stepping frames until a PuzzleMain state (GameState, MenuState, KiribanState or MantanState) is
 * reached, and checks BlockDisplay, the GameData counters, sprite names and alphas. All of this is
 * static state shared between tests, so every test starts with Scene and tests cannot run in
 * parallel. GameState 2 is where input is taken again after a move check, a swap or a chain; the
 * tests wait on 5 and 7 to look inside a chain.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PuzzleTests
{
	[Fact]
	public void BoardStartsWithTheKindsInPlayAndIsRefilledWhenNoMoveIsLeft()
	{
		// With entries 0 and 2 complete, the expected kinds after slot 0 are 6, 2, 8, 4, 5: kinds
		// 1 and 3 are replaced by 6 and 8.
		Scene("Puzzle", () => { GameData.u_comp_flag[0] = 1; GameData.u_comp_flag[2] = 1; });
		Assert.Equal(new[] { 6, 2, 8, 4, 5 }, PuzzleMain.m_game_block.Skip(1));
		// Slot 0 is one of the kinds not in play: 1 to 10 minus 6, 2, 8, 4, 5 leaves 1, 3, 7, 9
		// and 10.
		Assert.Contains(PuzzleMain.m_game_block[0], new[] { 1, 7, 3, 9, 10 });
		// No cell of the dealt board holds the slot-0 kind.
		Assert.All(PuzzleMain.BlockDisplay.Cast<int>(), kind => Assert.Contains(kind, PuzzleMain.m_game_block.Skip(1)));
		// A block's sprite name ends in "_" and its kind, so the view matches BlockDisplay.
		Assert.EndsWith("_" + PuzzleMain.BlockDisplay[3, 4], Block(3, 4).GetComponent<UISprite>().spriteName);

		// DebugButton's shafle leaves no move.
		Gui(620, 30);
		// Diagonal has no move, so one frame of the move check shows sign 6 and re-deals the
		// board, again with playable kinds only.
		Frames(1);
		Assert.Equal("cornerster_ballon_6", Sprite("Sign").spriteName);
		Assert.True(Obj("Sign").activeSelf);
		Assert.NotEqual(Diagonal(), PuzzleMain.BlockDisplay);
		Assert.All(PuzzleMain.BlockDisplay.Cast<int>(), kind => Assert.Contains(kind, PuzzleMain.m_game_block.Skip(1)));
		// The sign stays up until input resumes in state 2.
		Until(() => PuzzleMain.GameState == 2);
		Assert.False(Obj("Sign").activeSelf);
	}

	[Fact]
	public void MoveCheckKeepsABoardWithOneMoveButNotOneWhoseMoveNeedsTheObstacle()
	{
		Scene("Puzzle");
		SetBoard(OneMove());
		// Setting GameState back to 0 reruns the move check on the board just set; a board with a
		// move passes to state 2 unchanged within three frames.
		PuzzleMain.GameState = 0;
		Frames(3);
		Assert.Equal(2, PuzzleMain.GameState);
		Assert.Equal(OneMove(), PuzzleMain.BlockDisplay);

		int[,] board = OneMove();
		board[1, 7] = board[2, 6] = PuzzleMain.m_game_block[0]; // the cells where a 3 would join two
		SetBoard(board);
		// With the slot-0 kind in those cells the only move needs the obstacle, so the check
		// treats the board as dead and re-deals it in one frame.
		PuzzleMain.GameState = 0;
		Frames(1);
		Assert.True(Obj("Sign").activeSelf);
		Assert.NotEqual(board, PuzzleMain.BlockDisplay);
	}

	[Fact]
	public void SwipeSwapsTheRightCellsBackWhenNothingMatchesAndRefusesTheObstacle()
	{
		Scene("Puzzle");
		int[,] board = OneMove();
		// (4,2) holds the slot-0 kind so the last swipe can show that it cannot be moved.
		board[4, 2] = PuzzleMain.m_game_block[0];
		SetBoard(board);
		Vector3 start = Block(2, 4).transform.localPosition;

		// A 40-pixel drag from the centre of (2,4) stays inside its cell and starts no swap.
		Program.Command($"swipe {X(2)} {Y(4)} {X(2)} {Y(4) - 40}");
		Assert.False(Tap.ChangeFlag);
		Program.Command("swipe 30 900 30 700"); // above the board: NGUI's collider never hands it on
		Assert.False(Tap.ChangeFlag);
		// Tap.Row and Tap.Column report the target cell; the direction code is 1 for row + 1, 2
		// for row − 1, 3 for column + 1 and 4 for column − 1.
		foreach ((int row, int col, int vect) in new[] { (3, 4, 1), (1, 4, 2), (2, 5, 3), (2, 3, 4) })
		{
			Swipe(2, 4, row, col);
			Assert.Equal((row, col, vect), (Tap.Row, Tap.Column, (int)Tap.VectNum));
			// Twenty frames in, the two kinds have been exchanged in BlockDisplay; since no swap
			// from (2,4) makes three, the exchange is undone before Tap.ChangeFlag drops.
			Frames(20);
			Assert.Equal((board[row, col], board[2, 4]), (PuzzleMain.BlockDisplay[2, 4], PuzzleMain.BlockDisplay[row, col]));
			Until(() => !Tap.ChangeFlag);
			Assert.Equal(board, PuzzleMain.BlockDisplay);
		}
		Swipe(2, 1, 2, 0); // column 1 moves up as far as column 0, as column 0 moves down to it
		Assert.Equal((2, 0, 4), (Tap.Row, Tap.Column, (int)Tap.VectNum));
		Until(() => !Tap.ChangeFlag);
		// After the undone swaps the block is back where it started and no move was spent.
		Assert.Equal(start, Block(2, 4).transform.localPosition);
		Assert.Equal(10, GameData.u_move_num);

		Vector3 obstacle = Block(4, 2).transform.localPosition, other = Block(4, 3).transform.localPosition;
		// (4,2) holds the obstacle: the swipe plays "se_no_move" and neither block moves at all.
		Swipe(4, 2, 4, 3);
		Until(() => !Tap.ChangeFlag);
		Assert.Contains("se_no_move", AudioSource.played);
		Assert.Equal(board, PuzzleMain.BlockDisplay);
		Assert.Equal((obstacle, other), (Block(4, 2).transform.localPosition, Block(4, 3).transform.localPosition));
	}

	[Fact]
	public void AMatchClearsCountsDropsRefillsSpendsAMoveAndChains()
	{
		Scene("Puzzle");
		int[,] board = OneMove();
		board[3, 7] = 4; // the first fall lines up three 4s down column 7
		SetBoard(board);
		int score = PuzzleMain.Score;
		Swipe(1, 7, 1, 6);
		// The swap puts a 3 at (1,7) beside the 3s at (0,7) and (2,7); by state 5 those three
		// cells are emptied to 0 and one move is spent.
		Until(() => PuzzleMain.GameState == 5);
		Assert.Equal(9, GameData.u_move_num);
		Assert.Equal(new[] { 0, 0, 0, 4 }, new[] { 0, 1, 2, 3 }.Select(row => PuzzleMain.BlockDisplay[row, 7]));
		// u_hamster_num is indexed by kind minus one, so three kind-3 blocks go to entry 2.
		Assert.Equal(3, GameData.u_hamster_num[2]);
		// DeleteHumNum holds the cleared count shown on screen: 3 and 0 after the first clear.
		Assert.Equal(new[] { 3, 0 }, PuzzleMain.DeleteHumNum.Take(2));

		Until(() => PuzzleMain.GameState == 7);
		// By state 7 the fall has cleared the three 4s as well, so the chain has two clears, Combo
		// is 2 and the score has risen by 12.
		Assert.Equal((2, score + 12), (PuzzleMain.Combo, PuzzleMain.Score));
		Assert.Equal(3, GameData.u_hamster_num[3]);
		Assert.Equal(new[] { 2, 2, 3, 5, 2, 3 }, Enumerable.Range(0, 6).Select(row => PuzzleMain.BlockDisplay[row, 7]));
		// Kinds fall toward column 7, so rows 0 and 1 end with the same six kinds in columns 2 to
		// 7.
		Assert.All(new[] { 0, 1 }, row => Assert.Equal(new[] { 2, 3, 4, 5, 1, 2 }, Enumerable.Range(2, 6).Select(col => PuzzleMain.BlockDisplay[row, col])));
		// Column 0 is refilled with random playable kinds 1 to 5.
		Assert.All(Enumerable.Range(0, 6), row => Assert.InRange(PuzzleMain.BlockDisplay[row, 0], 1, 5));
		// After both clears of three the count sprites read 6 and 0.
		Assert.Equal(new[] { "score_6", "score_0" }, Sprites("DeleteHumNum0", "DeleteHumNum1"));
		Until(() => PuzzleMain.GameState == 2);
		// Combo goes back to 0 once input resumes.
		Assert.Equal(0, PuzzleMain.Combo);
	}

	[Fact]
	public void FloodFillCountsBentGroupsButNeverTheTopRow()
	{
		Scene("Puzzle");
		int[,] board = Diagonal();
		board[0, 0] = 2; // with (0,1) and (1,0) a 2 at (1,1) would make four, were column 0 counted
		board[2, 1] = 2;
		SetBoard(board);
		// The 2 moved to (1,1) touches (0,1) and (1,0), and (0,0) behind them, but column 0 is
		// never counted, leaving (0,1) and (1,1), only two, so the swap is undone.
		Swipe(2, 1, 1, 1);
		Until(() => !Tap.ChangeFlag);
		Assert.Equal(board, PuzzleMain.BlockDisplay);

		board = Diagonal();
		board[1, 0] = board[3, 0] = board[2, 1] = 2; // three 2s in column 0 after the swap up
		SetBoard(board);
		// The three 2s land at (1,0), (2,0) and (3,0), all in column 0, so nothing clears and no
		// move is spent.
		Swipe(2, 1, 2, 0);
		Until(() => !Tap.ChangeFlag);
		Assert.Equal(board, PuzzleMain.BlockDisplay);
		Assert.Equal(10, GameData.u_move_num);

		board = Diagonal();
		board[0, 7] = 2; // a 2 at (1,7) joins (0,7) and (0,6)
		board[2, 7] = 2;
		SetBoard(board);
		Swipe(2, 7, 1, 7);
		// The bent group (0,6), (0,7), (1,7) clears as three, counted to entry 1 for kind 2; the 4
		// moved to (2,7) and the 4 at (2,6) make only a pair and stay.
		Until(() => PuzzleMain.GameState == 5);
		Assert.Equal(3, GameData.u_hamster_num[1]);
		Assert.Equal(new[] { 0, 0, 0, 4, 4 }, new[] { (0, 6), (0, 7), (1, 7), (2, 7), (2, 6) }.Select(c => PuzzleMain.BlockDisplay[c.Item1, c.Item2]));
	}

	[Fact]
	public void ComboViewFollowsComboAndItsSignShowsAtFiveFifteenAndTwentyFive()
	{
		Scene("Puzzle");
		// Combo 27 in state 5 shows "combo_1" and the digits 7 then 2, ones first, scales Combo1
		// to 1.2 and tints the background.
		PuzzleMain.Combo = 27;
		PuzzleMain.GameState = 5; // a chain round with nothing to drop or clear
		Frames(2);
		Assert.Equal(new[] { "combo_1", "combo_no_7", "combo_no_2" }, Sprites("Combo0", "Combo1", "Combo2"));
		Assert.Equal(1.2f, Obj("Combo1").transform.localScale.x);
		Assert.Equal(0.094f, Sprite("Background").color.r);
		Until(() => PuzzleMain.GameState == 7);
		Frames(1);
		// At state 7 a combo of 27 shows sign 5.
		Assert.Equal("cornerster_ballon_5", Sprite("Sign").spriteName);

		// Each round waits for state 2, where the combo views are hidden and the background's red
		// is back to 1, then forces state 7: 4 shows no sign, 5 shows sign 3, 15 shows sign 4.
		foreach ((int combo, string sign) in new[] { (4, null), (5, "cornerster_ballon_3"), (15, "cornerster_ballon_4") })
		{
			Until(() => PuzzleMain.GameState == 2);
			Assert.Equal(new[] { 0f, 0f }, Alphas("Combo0", "Combo1"));
			Assert.Equal(1f, Sprite("Background").color.r);
			PuzzleMain.Combo = combo;
			PuzzleMain.GameState = 7;
			Frames(1);
			Assert.Equal(sign != null, Obj("Sign").activeSelf);
			if (sign != null) Assert.Equal(sign, Sprite("Sign").spriteName);
		}
	}

	[Fact]
	public void AtNoMovesASeedBuysTenMovesAndWithoutSeedsTheEndButtonLeaves()
	{
		// With no moves left the scene stops in GameState 1 with MenuState 2, plays "no_move_se"
		// once and offers UseSeed and UseEnd.
		Scene("Puzzle", () => GameData.u_move_num = 0);
		Assert.Equal((1, 2), (PuzzleMain.GameState, PuzzleMain.MenuState));
		Assert.Single(AudioSource.played, "no_move_se");
		Assert.Equal((true, false, true), (Obj("UseSeed").activeSelf, Obj("UseHouse").activeSelf, Obj("UseEnd").activeSelf));
		Tap("UseSeed");
		// A seed costs one of the five, restores 10 moves and resumes play.
		Assert.Equal((10, 4, 2, 0), (GameData.u_move_num, GameData.u_seed_num, PuzzleMain.GameState, PuzzleMain.MenuState));

		GameData.u_move_num = 0;
		GameData.u_seed_num = 0;
		// Rerunning from state 0 with no moves and no seeds reaches MenuState 1, where UseHouse
		// takes UseSeed's place.
		PuzzleMain.GameState = 0;
		Until(() => PuzzleMain.MenuState == 1);
		Frames(1);
		Assert.Equal((false, true, true), (Obj("UseSeed").activeSelf, Obj("UseHouse").activeSelf, Obj("UseEnd").activeSelf));
		Tap("UseEnd");
		Until(() => Scenes.current == "Menu");
	}

	[Fact]
	public void BelowFiveSeedsOneGrowsForEachTenMinutesAndAtFiveTheTimeFollowsNow()
	{
		Scene("Puzzle");
		// Seed time is in Unix seconds; with five seeds the first frames set it to now.
		long now = (long)(DateTime.UtcNow - PuzzleMain.UnixEpoch).TotalSeconds;
		Assert.InRange(GameData.u_seed_time, now - 1, now + 5);

		GameData.u_seed_num = 3;
		// 1250 seconds behind with three seeds: each frame adds one seed and moves the time on by
		// 600, so now − 1250 becomes now − 650 with four seeds, then now − 50 with five.
		GameData.u_seed_time = now - 1250;
		Frames(1);
		Assert.Equal((4, now - 650), (GameData.u_seed_num, GameData.u_seed_time));
		Frames(1);
		Assert.Equal((5, now - 50), (GameData.u_seed_num, GameData.u_seed_time));
		// At five seeds the time follows now instead of advancing by 600.
		Frames(1);
		Assert.InRange(GameData.u_seed_time, now, now + 5);

		GameData.u_seed_num = 2;
		GameData.u_seed_time = now - 500;
		// 500 seconds is under 600, so two frames add nothing; with two seeds Seed2 shows and
		// Seed3 is hidden.
		Frames(2);
		Assert.Equal(2, GameData.u_seed_num);
		Assert.Equal(new[] { 1f, 0f }, Alphas("Seed2", "Seed3"));
	}

	[Fact]
	public void PassingAMilestonePlacesARibbonAndClearingItUnlocksAPinup()
	{
		// Entry 0 starts at 48; by the time play resumes it must have passed a milestone, setting
		// u_ribbon_flag[0] to 1 and placing one ribbon in BlockRibbonDisplay outside column 0.
		Scene("Puzzle", () => GameData.u_hamster_num[0] = 48);
		SetBoard(OneMove());
		Swipe(1, 7, 1, 6);
		Until(() => PuzzleMain.GameState == 7);
		Until(() => PuzzleMain.GameState == 2);
		Assert.Equal(1, GameData.u_ribbon_flag[0]);
		Assert.Equal(0, PuzzleMain.KiribanState);
		Assert.Single(Enumerable.Range(0, 48).Where(i => PuzzleMain.BlockRibbonDisplay[i / 8, i % 8] == 1), i => i % 8 > 0);

		// The first pending ribbon is advanced; the next one waits.
		GameData.u_ribbon_flag = new[] { 3, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
		PuzzleMain.BlockRibbonDisplay = new int[6, 8];
		PuzzleMain.BlockRibbonDisplay[0, 7] = 1;
		SetBoard(OneMove());
		Frames(1);
		// A ribbon cell shows the block's second child sprite.
		Assert.True(Block(0, 7).GetComponentsInChildren<UISprite>()[1].gameObject.activeSelf);
		Swipe(1, 7, 1, 6);
		// Clearing the ribbon at (0,7) advances the first pending flag, entry 1, from 1 to 3,
		// leaves entry 2 at 1, unlocks pinup entry 1 and opens the letter overlay.
		Until(() => PuzzleMain.KiribanState == 1);
		Assert.Equal(new[] { 3, 3, 1 }, GameData.u_ribbon_flag.Take(3));
		Assert.Equal(1, GameData.u_goodnum_flag[1]);
		Assert.True(Obj("Otegami").activeSelf);
		Assert.Equal(new[] { "letter_1", "letter_2" }, Seen("LetterBack", 21).OrderBy(s => s));
		// States 2 and 3 follow without input: congratulations replace the letter, then the pinup
		// button appears.
		Until(() => PuzzleMain.KiribanState == 2);
		Frames(1);
		Assert.Equal((true, false), (Obj("LetterCongratulations").activeSelf, Obj("Otegami").activeSelf));
		Until(() => PuzzleMain.KiribanState == 3);
		Frames(1);
		Assert.True(Obj("LetterPinupButton").activeSelf);
	}

	[Fact]
	public void PassingHouseClearRunsTheFullGaugeOverlayAndTheGaugeShowsPercentages()
	{
		Scene("Puzzle", () =>
		{
			// Entry 2 at 99 is the one the OneMove match pushes over; every ribbon flag is already
			// 3.
			GameData.u_hamster_num = new[] { 100, 37, 99, 0, 0, 1, 0, 200, 0, 0 };
			GameData.u_ribbon_flag = Enumerable.Repeat(3, 10).ToArray();
		});
		// Gauge 0 has moved on to kind 6, below 1%; gauge 1 is at 37%; gauge 2 at 99%.
		Assert.Equal(new[] { "1", "0", "7", "3", "9", "9" }, Sprites("Persentage0_0", "Persentage0_1", "Persentage1_0", "Persentage1_1", "Persentage2_0", "Persentage2_1"));
		Assert.Equal(new[] { 1f, 0f, 1f, 0f }, Alphas("Persentage0_0", "Persentage0_1", "Persentage1_1", "Persentage2_2"));
		Assert.Equal(0.645f, Sprite("Persentage2_3").fillAmount, 3);

		SetBoard(OneMove());
		Swipe(1, 7, 1, 6);
		// Completing kind 3 starts the full-gauge overlay: Omukae with that kind's gauge picture
		// and MantanBack alternating two frames.
		Until(() => PuzzleMain.MantanState == 1);
		Frames(1);
		Assert.True(Obj("Omukae").activeSelf);
		Assert.Equal("gauge_tume_3", Sprite("MantanHum").spriteName);
		Assert.Equal(new[] { "mantan_1", "mantan_2" }, Seen("MantanBack", 21).OrderBy(s => s));
		Until(() => PuzzleMain.MantanState == 2);
		Frames(1);
		// State 2 marks entry 2 complete and shows congratulations; state 3 shows the button to
		// the house.
		Assert.Equal(1, GameData.u_comp_flag[2]);
		Assert.True(Obj("MantanCongratulations").activeSelf);
		Until(() => PuzzleMain.MantanState == 3);
		Frames(1);
		Assert.True(Obj("MantanHouseButton").activeSelf);
		// Kind 3 is full, so gauge 2 shows kind 8, which is full too.
		Assert.Equal(new[] { "0", "0", "1" }, Sprites("Persentage2_0", "Persentage2_1", "Persentage2_2"));
		Assert.Equal(new[] { 1f, 1f, 1f }, Alphas("Persentage2_0", "Persentage2_1", "Persentage2_2"));
	}

	[Fact]
	public void DebugPanelSetsTheSpeedMovesAndGauges()
	{
		Scene("Puzzle");
		Assert.Contains(GUI.buttons, b => b.text == "Nomal");
		// The first debug button toggles slow play: wait_plus becomes 120 and its label changes
		// from Nomal to Slow on the next frame.
		Gui(60, 30);
		Assert.Equal(120, DebugButton.wait_plus);
		Frames(1);
		Assert.Contains(GUI.buttons, b => b.text == "Slow");
		SetBoard(OneMove());
		Swipe(1, 7, 1, 6);
		Until(() => PuzzleMain.GameState == 3);
		// With wait_plus at 120, GameState 3 lasts 121 frames: still 3 after 120, 4 on the next.
		Frames(120);
		Assert.Equal(3, PuzzleMain.GameState);
		Frames(1);
		Assert.Equal(4, PuzzleMain.GameState);
		Gui(60, 30);
		Assert.Equal(0, DebugButton.wait_plus);

		// Button at 200 sets moves and seeds to 1; at 340 it restores 10 moves, 5 seeds and zero
		// counts; at 480 it puts each count one below HOUSE_CLEAR and saves it to PlayerPrefs.
		Gui(200, 30);
		Assert.Equal((1, 1), (GameData.u_move_num, GameData.u_seed_num));
		Gui(340, 30);
		Assert.Equal((10, 5, 0), (GameData.u_move_num, GameData.u_seed_num, GameData.u_hamster_num.Sum()));
		Gui(480, 30);
		Assert.Equal(GameData.HOUSE_CLEAR.Select(n => n - 1), GameData.u_hamster_num);
		Assert.Equal(GameData.HOUSE_CLEAR[9] - 1, PlayerPrefs.GetInt("u_hamster_num9", 0));
	}

	[Fact]
	public void SceneryMovesOnlyInPlayAndTheViewsFollowTheBoard()
	{
		// In GameState 1 the scenery stays still and only CornersterTired is on screen, the other
		// two parked at x 1000.
		Scene("Puzzle", () => GameData.u_move_num = 0);
		Func<(float, float, float)> scenery = () => (Obj("Cloud").transform.localPosition.x, Obj("SunFlower").transform.rotation.eulerAngles.z, Obj("Wheel").transform.rotation.eulerAngles.z);
		(float, float, float) still = scenery();
		Frames(5);
		Assert.Equal(still, scenery());
		Assert.Equal(new[] { 240f, 1000f, 1000f }, new[] { "CornersterTired", "CornersterLook", "CornersterRun" }.Select(n => Obj(n).transform.localPosition.x));

		Tap("UseSeed");
		// Once play resumes after a seed, cloud, sunflower and wheel move each frame and
		// CornersterRun comes on.
		Frames(5);
		(float cloud, float sun, float wheel) = scenery();
		Assert.True(cloud > still.Item1 && sun != still.Item2 && wheel != still.Item3);
		Assert.Equal(new[] { 1000f, 1000f, 228f }, new[] { "CornersterTired", "CornersterLook", "CornersterRun" }.Select(n => Obj(n).transform.localPosition.x));

		Input.touches = new[] { new Touch { position = new Vector2(X(3), Y(5)) } };
		// Pressing the Panel with a touch over cell (3,5) puts the Frame at (50, −40, −50);
		// releasing parks it at x 9750.
		Engine.Send(Obj("Panel"), "OnPress", true);
		Frames(1);
		Assert.Equal(new Vector3(50, -40, -50), Obj("Frame").transform.localPosition);
		Engine.Send(Obj("Panel"), "OnPress", false);
		Input.touches = new Touch[0];
		Frames(1);
		Assert.Equal(9750f, Obj("Frame").transform.localPosition.x);

		// The block views read BlockDisplay and BlockRibbonDisplay each frame: kind 0 hides the
		// block, a ribbon flag shows its child sprite.
		PuzzleMain.BlockDisplay[0, 7] = 0;
		PuzzleMain.BlockRibbonDisplay[1, 7] = 1;
		Frames(1);
		Assert.Equal(0f, Block(0, 7).GetComponent<UISprite>().alpha);
		Assert.True(Block(1, 7).GetComponentsInChildren<UISprite>()[1].gameObject.activeSelf);
	}
}
