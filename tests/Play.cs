// Drives the game as example/ does: its scene builders, its commands, the engine stand-in's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>Builds the scene with nothing saved but what setup sets, and runs it until its fade has cleared.</summary>
	public static void Scene(string name, Action setup = null, bool clear = true)
	{
		GameData.u_move_num = 10;
		GameData.u_seed_num = 5;
		GameData.u_seed_time = 0;
		GameData.u_hamster_num = new int[10];
		GameData.u_comp_flag = new int[10];
		GameData.u_goodnum_flag = new int[10];
		GameData.u_ribbon_flag = new int[10];
		GameData.u_all_comp = 0;
		SnsCamera.ss_frag = false;
		AudioSource.played.Clear();
		Application.opened.Clear();
		UnityEngine.Random.InitState(7);
		setup?.Invoke();
		Scenes.Build(name);
		if (clear)
		{
			Frames(1);
			Until(() => !FadeSceneChange.m_fade_flag);
		}
	}

	public static void Frames(int n) => Program.Command("frames " + n);

	public static void Tap(string name) => Program.Command("tap " + name);

	public static void Gui(int x, int y) => Program.Command($"gui {x} {y}");

	/// <summary>A swipe from one board cell to another.</summary>
	public static void Swipe(int row, int col, int toRow, int toCol) => Program.Command($"swipe {X(row)} {Y(col)} {X(toRow)} {Y(toCol)}");

	/// <summary>The screen pixel of a board cell's centre.</summary>
	public static int X(int row) => 70 + 100 * row;

	public static int Y(int col) => 840 - 80 * col;

	public static void Until(Func<bool> done)
	{
		for (int frames = 3000; !done(); frames--)
		{
			Assert.True(frames > 0, "the game never got there");
			Engine.Frame();
		}
	}

	public static GameObject Obj(string name) => Engine.Scene.First(g => g.name == name);

	public static UISprite Sprite(string name) => Obj(name).GetComponent<UISprite>();

	public static string[] Sprites(params string[] names) => names.Select(n => Sprite(n).spriteName).ToArray();

	public static float[] Alphas(params string[] names) => names.Select(n => Obj(n).GetComponent<UIWidget>().alpha).ToArray();

	/// <summary>The sprites the object shows over the next frames.</summary>
	public static HashSet<string> Seen(string name, int frames)
	{
		HashSet<string> seen = new HashSet<string>();
		for (; frames > 0; frames--)
		{
			Engine.Frame();
			seen.Add(Sprite(name).spriteName);
		}
		return seen;
	}

	public static BlockView Block(int row, int col) => Engine.Scene.Select(g => g.GetComponent<BlockView>()).First(b => b != null && b.ROW == row && b.COLUMN == col);

	/// <summary>DebugButton's shafle board: no two neighbours alike, and each swap makes pairs only.</summary>
	public static int[,] Diagonal()
	{
		int[,] board = new int[6, 8];
		for (int row = 0; row < 6; row++)
		{
			for (int col = 0; col < 8; col++) board[row, col] = (row + col) % 5 + 1;
		}
		return board;
	}

	/// <summary>The diagonal board with one move: (1,7) up to (1,6) lines up three 3s down column 7.</summary>
	public static int[,] OneMove()
	{
		int[,] board = Diagonal();
		board[2, 7] = 3;
		return board;
	}

	/// <summary>Sets the board, as shafle does, and hands it to the blocks.</summary>
	public static void SetBoard(int[,] kinds)
	{
		PuzzleMain.BlockDisplay = (int[,])kinds.Clone();
		for (int row = 0; row < 6; row++)
		{
			for (int col = 0; col < 8; col++) Block(row, col).num = kinds[row, col];
		}
	}
}
