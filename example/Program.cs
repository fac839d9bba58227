// The start: builds the named scene, then reads commands, one a line, from standard input until its
// end, runs the engine stand-in's frames and hands it taps, swipes and clicks. No game logic.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 1) UnityEngine.Random.InitState(int.Parse(args[1]));
		Scenes.Build(args.Length > 0 ? args[0] : "Title");
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
		case null:
			break;
		case "frames":
			for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
			break;
		case "tap":
			// What NGUI does for a tap on the object.
			GameObject target = Engine.Scene.FirstOrDefault(g => g.name == words[1] && g.activeInHierarchy);
			if (target == null)
			{
				Console.WriteLine("no active object " + words[1]);
				break;
			}
			Engine.Send(target, "OnPress", true);
			Engine.Send(target, "OnPress", false);
			Engine.Send(target, "OnClick");
			break;
		case "swipe":
			GameObject board = Engine.Scene.FirstOrDefault(g => g.GetComponent<Tap>() != null);
			if (board == null)
			{
				Console.WriteLine("no board in this scene");
				break;
			}
			// NGUI hands the press to the board only where it lands on the collider over its cells.
			float x = float.Parse(words[1]), y = float.Parse(words[2]);
			if (x < 20 || x > 620 || y < 240 || y > 880)
			{
				Console.WriteLine("the press missed the board");
				break;
			}
			Touch(words[1], words[2]);
			Engine.Send(board, "OnPress", true);
			Touch(words[3], words[4]);
			Engine.Send(board, "OnPress", false);
			Input.touches = new Touch[0];
			break;
		case "gui":
			// The click lands in the next frame's OnGUI.
			GUI.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			Engine.Frame();
			break;
		case "look":
			Look();
			break;
		case "board":
			Board();
			break;
		default:
			Console.WriteLine("commands: frames N, tap NAME, swipe X1 Y1 X2 Y2, gui X Y, look, board");
			break;
		}
	}

	private static void Touch(string x, string y) => Input.touches = new[] { new Touch { position = new Vector2(float.Parse(x), float.Parse(y)) } };

	private static void Look()
	{
		foreach (GameObject g in Engine.Scene.Where(g => g.activeInHierarchy))
		{
			UIWidget widget = g.GetComponent<UIWidget>();
			if (widget != null)
			{
				Console.WriteLine($"{g.name} at {g.transform.position}: {(widget as UISprite)?.spriteName ?? (widget as UILabel)?.text}, alpha {widget.alpha:0.##}");
			}
		}
		foreach ((Rect rect, string text) in GUI.buttons)
		{
			Console.WriteLine($"gui button {text}: x {rect.x}-{rect.x + rect.width}, y {Screen.height - rect.y - rect.height}-{Screen.height - rect.y}");
		}
	}

	/// <summary>The board as its blocks show it: the kind of each sprite, . where hidden, * after a ribbon.</summary>
	private static void Board()
	{
		BlockView[] blocks = Engine.Scene.Select(g => g.GetComponent<BlockView>()).Where(b => b != null).ToArray();
		if (blocks.Length == 0)
		{
			Console.WriteLine("no board in this scene");
			return;
		}
		for (int col = 0; col < 8; col++)
		{
			string text = "";
			for (int row = 0; row < 6; row++)
			{
				UISprite[] sprites = blocks.First(b => b.ROW == row && b.COLUMN == col).GetComponentsInChildren<UISprite>().ToArray();
				string name = sprites[0].spriteName;
				text += (sprites[0].alpha == 0 || name == null ? "." : name.Substring(name.LastIndexOf('_') + 1)).PadLeft(3);
				text += sprites[1].gameObject.activeSelf ? "*" : " ";
			}
			Console.WriteLine(text);
		}
		Console.WriteLine($"GameState {PuzzleMain.GameState}, MenuState {PuzzleMain.MenuState}, MantanState {PuzzleMain.MantanState}, KiribanState {PuzzleMain.KiribanState}, "
			+ $"moves {GameData.u_move_num}, seeds {GameData.u_seed_num}, Combo {PuzzleMain.Combo}, Score {PuzzleMain.Score}");
	}
}
