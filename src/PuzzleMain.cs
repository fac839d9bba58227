/*
 * Runs a 6-by-8 tile-matching board as a frame-by-frame state machine in Update, keyed by the
 * static GameState. The board state is held in parallel [row, col] arrays: BlockDisplay holds each
 * cell's kind, BlockRibbonDisplay its ribbon, BlockJudgment the match-scan marks and BlockFalls
 * the cells about to fall, while Blocks holds the view objects that mirror them. A turn runs:
 * build the board, make sure a match-making move exists, let the player swap two cells, then loop
 * through flood-fill match detection, clearing, falling and refilling until nothing clears. A
 * final presentation stage shows combo, milestone and completion balloons, then returns to the
 * move check. WaitCount is a shared frame counter that every state resets or repurposes, so state
 * changes also set it.
 */
using System;
using UnityEngine;

public class PuzzleMain : MonoBehaviour
{
	public GameObject ObjBlock;

	public GameObject ObjDelete;

	public GameObject ObjSign;

	public AudioClip kyukyu_se;

	public AudioClip fanfale_se;

	public AudioClip kirakira_se;

	public AudioClip no_move_se;

	public AudioClip CangeSE;

	public AudioClip se_obstacle;

	public AudioClip se_no_move;

	public AudioSource SE;

	/// <summary>
	/// Turn phase: -1 builds the board, 0 ensures a move exists, 1 out of moves, 2 player swap, 3
	/// match scan, 4 clear, 5 mark falls, 6 animate falls and refill, 7 end-of-chain presentation.
	/// </summary>
	public static int GameState;

	/// <summary>
	/// Set in state 1: 0 normal, 1 no moves and no seeds, 2 no moves but seeds left; the no-move
	/// sound plays only on a change away from 0.
	/// </summary>
	public static int MenuState;

	public static int MantanState;

	public static int KiribanState;

	/// <summary>
	/// Cell kinds indexed [row, col]: row picks the horizontal position 0..5 and col the vertical
	/// one 0..7, with col 0 the top spawn row; 0 means empty.
	/// </summary>
	public static int[,] BlockDisplay;

	public static int[,] BlockRibbonDisplay;

	/// <summary>
	/// Scan marks per cell: 1 seeds the next match scan, 2 visited in a group under three, 3 queued
	/// for clearing. DeleteCheck only enters cells marked below its own level.
	/// </summary>
	public static int[,] BlockJudgment;

	/// <summary>
	/// 1 marks a cell whose block slides down one cell during the current fall pass.
	/// </summary>
	public static int[,] BlockFalls;

	/// <summary>
	/// Total collected count split into decimal digits, least significant first: 1234 gives 4, 3,
	/// 2, 1, then zeros.
	/// </summary>
	public static int[] DeleteHumNum;

	public static int[] m_gage_move;

	/// <summary>
	/// Index 0 is the obstacle kind, which can't be swapped; indices 1..5 are the five kinds dealt
	/// onto the board. Set by CreateBlocks.
	/// </summary>
	public static int[] m_game_block;

	public static int Score;

	/// <summary>
	/// Number of clearing passes in the current chain; it raises the score per pass and picks the
	/// balloon in state 7.
	/// </summary>
	public static int Combo;

	private GameObject ObjCreate;

	private GameObject[,] Blocks;

	private int CheckBlockNo;

	/// <summary>
	/// Frame counter shared by all states; state 2 also runs it from -50 up to 0 for the
	/// refused-swap shake.
	/// </summary>
	private int WaitCount;

	private int ChangeBlock;

	private int SumScore;

	private int RandOld;

	private int RandNew;

	/// <summary>
	/// Becomes 1 after the first pass through state 0 so saved ribbons are placed on the board only
	/// once.
	/// </summary>
	private int m_ribbon_count;

	/// <summary>
	/// Refill passes since the last obstacle spawn; state 6 allows a new obstacle only once it
	/// exceeds 50.
	/// </summary>
	private int m_create_count;

	private bool DeleteFlag;

	private bool MoveFlag;

	private bool DeleteChackFlag;

	/// <summary>
	/// Set after a swap that makes no match, so the same pair is swapped once more to put them
	/// back; cleared after that second swap.
	/// </summary>
	private bool BackFlag;

	private bool m_good_num_flag;

	private Vector3 old_posA;

	private Vector3 old_posB;

	private Vector3 old_scalA;

	private Vector3 old_scalB;

	/// <summary>
	/// Per-frame deltas for the swap animation: index 0 is the main slide, 1 a sideways arc, 2 the
	/// scale change. The A arrays drive the tapped cell, the B arrays its partner.
	/// </summary>
	private float[] Amove_x;

	private float[] Amove_y;

	private float[] Bmove_x;

	private float[] Bmove_y;

	public static int seed_count = 5;

	public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);

	private DateTime dt;

	private long SecondTime;

	private void Start()
	{
		GameState = -1;
		MenuState = 0;
		MantanState = 0;
		KiribanState = 0;
		SumScore = 0;
		RandOld = 0;
		RandNew = UnityEngine.Random.Range(1, 6);
		DeleteHumNum = new int[10];
		m_gage_move = new int[5];
		m_game_block = new int[6];
		m_ribbon_count = 0;
		m_good_num_flag = false;
		BlockDisplay = new int[6, 8];
		BlockRibbonDisplay = new int[6, 8];
		BlockJudgment = new int[6, 8];
		BlockFalls = new int[6, 8];
		Blocks = new GameObject[6, 8];
		Amove_x = new float[3];
		Amove_y = new float[3];
		Bmove_x = new float[3];
		Bmove_y = new float[3];
		ObjCreate = gameObject;
		ChangeBlock = 0;
		CheckBlockNo = 0;
		ObjSign.SetActive(false);
		DeleteFlag = false;
		MoveFlag = false;
		Combo = 0;
		m_create_count = 0;
		for (int col = 0; col < 8; col++)
		{
			for (int row = 0; row < 6; row++)
			{
				BlockRibbonDisplay[row, col] = 0;
				BlockJudgment[row, col] = 0;
				BlockFalls[row, col] = 0;
				Blocks[row, col] = Instantiate(ObjBlock) as GameObject;
				Blocks[row, col].transform.parent = GameObject.Find("Panel").transform;
				Blocks[row, col].transform.localPosition = new Vector3(row * 100f - 250f, col * -100f + 360f + col * 20f, -5f);
				Blocks[row, col].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				Blocks[row, col].GetComponent<BlockView>().ROW = row;
				Blocks[row, col].GetComponent<BlockView>().COLUMN = col;
				// Random.Range with ints excludes the maximum, so depths fall in 15..29, always
				// below the 40 given to clear effects.
				Blocks[row, col].GetComponent<UIWidget>().depth = UnityEngine.Random.Range(15, 30);
			}
		}
		SecondTime = 0L;
	}

	private void Update()
	{
		if (GameState == -1)
		{
			CreateBlocks();
			GameState = 0;
		}
		// Elapsed whole seconds since UnixEpoch, compared against the saved seed timestamp.
		dt = DateTime.Now.ToUniversalTime();
		SecondTime = (long)(dt - UnixEpoch).TotalSeconds;
		// Below five seeds, each 600 seconds past u_seed_time grant one seed, and the timestamp
		// advances by exactly 600 so leftover time carries over; a long absence is caught up one
		// seed per frame. At five, the timestamp tracks now so the next countdown starts when a
		// seed is spent.
		if (GameData.u_seed_num < 5)
		{
			if (SecondTime > GameData.u_seed_time + 600)
			{
				GameData.u_seed_time += 600L;
				GameData.u_seed_num++;
			}
		}
		else
		{
			GameData.u_seed_time = SecondTime;
		}
		GameData.GameDataSave();
		switch (GameState)
		{
		case 0:
			// While WaitCount is under 20 the board is searched for any swap that would create a
			// group of three. Column 0 is never treated as a source, and a swap is only considered
			// when the two cells differ and neither is the obstacle.
			if (WaitCount < 20)
			{
				bool movable = false;
				for (int col = 1; col < 8; col++)
				{
					for (int row = 0; row < 6; row++)
					{
						// Swapping upward into (row, col-1): a match follows if the same kind lies
						// at the far side of the target and that cell already has a same-kind
						// neighbour (ErasableCheck), or if the target would gain two same-kind
						// neighbours. The three following blocks test down, left and right the
						// same way.
						if (col > 1 && BlockDisplay[row, col] != BlockDisplay[row, col - 1] && m_game_block[0] != BlockDisplay[row, col - 1] && BlockDisplay[row, col] != m_game_block[0])
						{
							if (col > 2 && !movable && BlockDisplay[row, col] == BlockDisplay[row, col - 2])
							{
								movable = ErasableCheck(col - 2, row);
							}
							if (row > 0 && !movable && BlockDisplay[row, col] == BlockDisplay[row - 1, col - 1])
							{
								movable = ErasableCheck(col - 1, row - 1);
							}
							if (row < 5 && !movable && BlockDisplay[row, col] == BlockDisplay[row + 1, col - 1])
							{
								movable = ErasableCheck(col - 1, row + 1);
							}
							if (row < 5 && row > 0)
							{
								if (col > 2 && BlockDisplay[row, col] == BlockDisplay[row, col - 2] && (BlockDisplay[row, col] == BlockDisplay[row - 1, col - 1] || BlockDisplay[row, col] == BlockDisplay[row + 1, col - 1]) && !movable)
								{
									movable = true;
								}
								if (BlockDisplay[row, col] == BlockDisplay[row - 1, col - 1] && BlockDisplay[row, col] == BlockDisplay[row + 1, col - 1] && !movable)
								{
									movable = true;
								}
							}
						}
						if (col < 7 && !movable && BlockDisplay[row, col] != BlockDisplay[row, col + 1] && m_game_block[0] != BlockDisplay[row, col + 1] && BlockDisplay[row, col] != m_game_block[0])
						{
							if (col < 6 && !movable && BlockDisplay[row, col] == BlockDisplay[row, col + 2])
							{
								movable = ErasableCheck(col + 2, row);
							}
							if (row > 0 && !movable && BlockDisplay[row, col] == BlockDisplay[row - 1, col + 1])
							{
								movable = ErasableCheck(col + 1, row - 1);
							}
							if (row < 5 && !movable && BlockDisplay[row, col] == BlockDisplay[row + 1, col + 1])
							{
								movable = ErasableCheck(col + 1, row + 1);
							}
							if (row < 5 && row > 0)
							{
								if (col < 6 && BlockDisplay[row, col] == BlockDisplay[row, col + 2] && (BlockDisplay[row, col] == BlockDisplay[row - 1, col + 1] || BlockDisplay[row, col] == BlockDisplay[row + 1, col + 1]) && !movable)
								{
									movable = true;
								}
								if (BlockDisplay[row, col] == BlockDisplay[row - 1, col + 1] && BlockDisplay[row, col] == BlockDisplay[row + 1, col + 1] && !movable)
								{
									movable = true;
								}
							}
						}
						if (row > 0 && !movable && BlockDisplay[row, col] != BlockDisplay[row - 1, col] && m_game_block[0] != BlockDisplay[row - 1, col] && BlockDisplay[row, col] != m_game_block[0])
						{
							if (row > 1 && !movable && BlockDisplay[row, col] == BlockDisplay[row - 2, col])
							{
								movable = ErasableCheck(col, row - 2);
							}
							if (col > 1 && !movable && BlockDisplay[row, col] == BlockDisplay[row - 1, col - 1])
							{
								movable = ErasableCheck(col - 1, row - 1);
							}
							if (col < 7 && !movable && BlockDisplay[row, col] == BlockDisplay[row - 1, col + 1])
							{
								movable = ErasableCheck(col + 1, row - 1);
							}
							if (col < 7 && col > 0)
							{
								if (row > 1 && BlockDisplay[row, col] == BlockDisplay[row - 2, col] && (col > 1 && BlockDisplay[row, col] == BlockDisplay[row - 1, col - 1] || BlockDisplay[row, col] == BlockDisplay[row - 1, col + 1]) && !movable)
								{
									movable = true;
								}
								if (col > 1 && BlockDisplay[row, col] == BlockDisplay[row - 1, col - 1] && BlockDisplay[row, col] == BlockDisplay[row - 1, col + 1] && !movable)
								{
									movable = true;
								}
							}
						}
						if (row < 5 && !movable && BlockDisplay[row, col] != BlockDisplay[row + 1, col] && m_game_block[0] != BlockDisplay[row + 1, col] && BlockDisplay[row, col] != m_game_block[0])
						{
							if (row < 4 && !movable && BlockDisplay[row, col] == BlockDisplay[row + 2, col])
							{
								movable = ErasableCheck(col, row + 2);
							}
							if (col > 1 && !movable && BlockDisplay[row, col] == BlockDisplay[row + 1, col - 1])
							{
								movable = ErasableCheck(col - 1, row + 1);
							}
							if (col < 7 && !movable && BlockDisplay[row, col] == BlockDisplay[row + 1, col + 1])
							{
								movable = ErasableCheck(col + 1, row + 1);
							}
							if (col < 7 && col > 0)
							{
								if (row < 4 && BlockDisplay[row, col] == BlockDisplay[row + 2, col] && (col > 1 && BlockDisplay[row, col] == BlockDisplay[row + 1, col - 1] || BlockDisplay[row, col] == BlockDisplay[row + 1, col + 1]) && !movable)
								{
									movable = true;
								}
								if (col > 1 && BlockDisplay[row, col] == BlockDisplay[row + 1, col - 1] && BlockDisplay[row, col] == BlockDisplay[row + 1, col + 1] && !movable)
								{
									movable = true;
								}
							}
						}
						if (movable)
						{
							break;
						}
					}
					if (movable)
					{
						break;
					}
				}
				// A move found with no balloon showing ends the search at once. A move found after
				// a reshuffle counts WaitCount up so the balloon stays visible until 20. With no
				// move, the whole board including column 0 is redealt and the search runs again
				// next frame.
				if (movable && !ObjSign.activeSelf)
				{
					WaitCount = 20;
				}
				else if (movable && ObjSign.activeSelf)
				{
					WaitCount++;
				}
				else
				{
					WaitCount = 0;
					ObjSign.GetComponent<UISprite>().spriteName = "cornerster_ballon_6";
					ObjSign.SetActive(true);
					for (int col = 0; col < 8; col++)
					{
						for (int row = 0; row < 6; row++)
						{
							RandOld = RandNew;
							RandNew = UnityEngine.Random.Range(1, 6);
							// One reroll makes repeats of the previous kind less likely but
							// doesn't rule them out.
							if (RandOld == RandNew)
							{
								RandNew = UnityEngine.Random.Range(1, 6);
							}
							BlockDisplay[row, col] = m_game_block[RandNew];
							Blocks[row, col].GetComponent<BlockView>().num = BlockDisplay[row, col];
						}
					}
				}
			}
			else
			{
				ObjSign.SetActive(false);
				SumScore = 0;
				// Ribbon flag 1 means a ribbon is earned but not yet collected, so it is redrawn
				// on a random cell outside column 0. Two ribbons can land on the same cell.
				for (int i = 0; i < 10; i++)
				{
					if (GameData.u_ribbon_flag[i] == 1 && m_ribbon_count == 0)
					{
						BlockRibbonDisplay[UnityEngine.Random.Range(0, 6), UnityEngine.Random.Range(1, 8)] = 1;
					}
					SumScore += GameData.u_hamster_num[i];
				}
				m_ribbon_count = 1;
				for (int digit = 0; digit < 10; digit++)
				{
					DeleteHumNum[digit] = SumScore % 10;
					SumScore /= 10;
				}
				MenuState = 0;
				GameData.GameDataSave();
				// With no moves left the turn stops in state 1; otherwise play goes to the swap
				// state.
				if (GameData.u_move_num == 0)
				{
					WaitCount = 0;
					GameState = 1;
				}
				else
				{
					GameState = 2;
				}
			}
			break;
		case 1:
			// Only MenuState changes here; Update itself never moves GameState out of 1.
			if (GameData.u_move_num == 0 && GameData.u_seed_num == 0)
			{
				if (MenuState == 0)
				{
					SE.PlayOneShot(no_move_se);
				}
				MenuState = 1;
			}
			else if (GameData.u_move_num == 0 && GameData.u_seed_num > 0)
			{
				if (MenuState == 0)
				{
					SE.PlayOneShot(no_move_se);
				}
				MenuState = 2;
			}
			else
			{
				MenuState = 0;
			}
			break;
		case 2:
			// Tap supplies the swap: ChangeFlag asks for it, Row/Column is the tapped cell and
			// Lock the partner cell as [row, col].
			if (!Tap.ChangeFlag)
			{
				WaitCount = 0;
			}
			// Touching the obstacle refuses the swap: the sound plays once and WaitCount starts
			// the 50-frame shake.
			if (Tap.ChangeFlag && WaitCount == 0 && (BlockDisplay[Tap.Row, Tap.Column] == m_game_block[0] || BlockDisplay[Tap.Lock[0], Tap.Lock[1]] == m_game_block[0]))
			{
				SE.PlayOneShot(se_no_move);
				WaitCount = -50;
			}
			if (Tap.ChangeFlag)
			{
				if (BlockDisplay[Tap.Row, Tap.Column] == m_game_block[0] || BlockDisplay[Tap.Lock[0], Tap.Lock[1]] == m_game_block[0])
				{
					if (WaitCount < 0)
					{
						WaitCount++;
					}
					// Shake offsets at -49, -40, -30, -20, -10 and 0 are +5, -10, +10, -10, +10
					// and -5, summing to zero so both blocks end where they started. The final
					// step also clears ChangeFlag.
					if (WaitCount == -49)
					{
						Blocks[Tap.Row, Tap.Column].transform.localPosition = new Vector3(Blocks[Tap.Row, Tap.Column].transform.localPosition.x + 5f, Blocks[Tap.Row, Tap.Column].transform.localPosition.y, Blocks[Tap.Row, Tap.Column].transform.localPosition.z);
						Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition = new Vector3(Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.x + 5f, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.y, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.z);
					}
					else if (WaitCount == -40 || WaitCount == -20)
					{
						Blocks[Tap.Row, Tap.Column].transform.localPosition = new Vector3(Blocks[Tap.Row, Tap.Column].transform.localPosition.x - 10f, Blocks[Tap.Row, Tap.Column].transform.localPosition.y, Blocks[Tap.Row, Tap.Column].transform.localPosition.z);
						Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition = new Vector3(Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.x - 10f, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.y, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.z);
					}
					else if (WaitCount == -30 || WaitCount == -10)
					{
						Blocks[Tap.Row, Tap.Column].transform.localPosition = new Vector3(Blocks[Tap.Row, Tap.Column].transform.localPosition.x + 10f, Blocks[Tap.Row, Tap.Column].transform.localPosition.y, Blocks[Tap.Row, Tap.Column].transform.localPosition.z);
						Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition = new Vector3(Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.x + 10f, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.y, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.z);
					}
					else if (WaitCount == 0)
					{
						Blocks[Tap.Row, Tap.Column].transform.localPosition = new Vector3(Blocks[Tap.Row, Tap.Column].transform.localPosition.x - 5f, Blocks[Tap.Row, Tap.Column].transform.localPosition.y, Blocks[Tap.Row, Tap.Column].transform.localPosition.z);
						Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition = new Vector3(Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.x - 5f, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.y, Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.z);
						Tap.ChangeFlag = false;
					}
				}
			}
			// First frame of a valid swap: older scan marks are cleared so only this swap seeds
			// state 3, and the transforms are saved so the animation's drift can be undone.
			if (Tap.ChangeFlag && WaitCount == 0 && BlockDisplay[Tap.Row, Tap.Column] != m_game_block[0] && BlockDisplay[Tap.Lock[0], Tap.Lock[1]] != m_game_block[0])
			{
				SE.PlayOneShot(CangeSE);
				for (int col = 0; col < 8; col++)
				{
					for (int row = 0; row < 6; row++)
					{
						BlockJudgment[row, col] = 0;
					}
				}
				old_posA = Blocks[Tap.Row, Tap.Column].transform.localPosition;
				old_posB = Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition;
				old_scalA = Blocks[Tap.Row, Tap.Column].transform.localScale;
				old_scalB = Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localScale;
			}
			// Twenty frames of animation. WaitCount is incremented first, so frames 1..9 use the
			// first arc and scale direction and frames 10..20 use the reversed one.
			if (Tap.ChangeFlag && WaitCount < 20 && BlockDisplay[Tap.Row, Tap.Column] != m_game_block[0] && BlockDisplay[Tap.Lock[0], Tap.Lock[1]] != m_game_block[0])
			{
				WaitCount++;
				for (int i = 0; i < 3; i++)
				{
					Amove_x[i] = 0f;
					Amove_y[i] = 0f;
					Bmove_x[i] = 0f;
					Bmove_y[i] = 0f;
				}
				// VectNum picks the direction: 1 and 2 slide along x, 3 and 4 along y, with the
				// partner always moving opposite to the tapped cell.
				switch (Tap.VectNum)
				{
				case 1:
					Amove_x[0] = -5f;
					Bmove_x[0] = 5f;
					Amove_y[1] = 1.2f;
					Bmove_y[1] = -1.2f;
					break;
				case 2:
					Amove_x[0] = 5f;
					Bmove_x[0] = -5f;
					Amove_y[1] = -2.5f;
					Bmove_y[1] = 2.5f;
					break;
				case 3:
					Amove_y[0] = 5f;
					Bmove_y[0] = -5f;
					Amove_x[1] = 2.5f;
					Bmove_x[1] = -2.5f;
					break;
				case 4:
					Amove_y[0] = -5f;
					Bmove_y[0] = 5f;
					Amove_x[1] = -2.5f;
					Bmove_x[1] = 2.5f;
					break;
				}
				if (WaitCount / 10 == 0)
				{
					if (Tap.VectNum <= 2)
					{
						Amove_x[2] = 0.025f;
						Amove_y[2] = -0.03f;
						Bmove_x[2] = 0.025f;
						Bmove_y[2] = -0.03f;
					}
					else
					{
						Amove_x[2] = -0.03f;
						Amove_y[2] = 0.025f;
						Bmove_x[2] = -0.03f;
						Bmove_y[2] = 0.025f;
					}
				}
				else
				{
					Amove_x[1] *= -1f;
					Amove_y[1] *= -1f;
					Bmove_x[1] *= -1f;
					Bmove_y[1] *= -1f;
					if (Tap.VectNum <= 2)
					{
						Amove_x[2] = -0.025f;
						Amove_y[2] = 0.03f;
						Bmove_x[2] = -0.025f;
						Bmove_y[2] = 0.03f;
					}
					else
					{
						Amove_x[2] = 0.03f;
						Amove_y[2] = -0.025f;
						Bmove_x[2] = 0.03f;
						Bmove_y[2] = -0.025f;
					}
				}
				Blocks[Tap.Row, Tap.Column].transform.localPosition = new Vector3(Blocks[Tap.Row, Tap.Column].transform.localPosition.x + Amove_x[0] + Amove_x[1], Blocks[Tap.Row, Tap.Column].transform.localPosition.y + Amove_y[0] + Amove_y[1], Blocks[Tap.Row, Tap.Column].transform.localPosition.z);
				Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition = new Vector3(Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.x + Bmove_x[0] + Bmove_x[1], Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.y + Bmove_y[0] + Bmove_y[1], Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition.z);
				Blocks[Tap.Row, Tap.Column].transform.localScale = new Vector3(Blocks[Tap.Row, Tap.Column].transform.localScale.x + Amove_x[2], Blocks[Tap.Row, Tap.Column].transform.localScale.y + Amove_y[2], Blocks[Tap.Row, Tap.Column].transform.localScale.z);
				Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localScale = new Vector3(Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localScale.x + Bmove_x[2], Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localScale.y + Bmove_y[2], Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localScale.z);
			}
			// The swap is committed in the data and the transforms are restored; each view now
			// shows the other kind in its own place.
			if (WaitCount >= 20)
			{
				ChangeBlock = BlockDisplay[Tap.Row, Tap.Column];
				BlockDisplay[Tap.Row, Tap.Column] = BlockDisplay[Tap.Lock[0], Tap.Lock[1]];
				BlockDisplay[Tap.Lock[0], Tap.Lock[1]] = ChangeBlock;
				ChangeBlock = BlockRibbonDisplay[Tap.Row, Tap.Column];
				BlockRibbonDisplay[Tap.Row, Tap.Column] = BlockRibbonDisplay[Tap.Lock[0], Tap.Lock[1]];
				BlockRibbonDisplay[Tap.Lock[0], Tap.Lock[1]] = ChangeBlock;
				Blocks[Tap.Row, Tap.Column].GetComponent<BlockView>().num = BlockDisplay[Tap.Row, Tap.Column];
				Blocks[Tap.Lock[0], Tap.Lock[1]].GetComponent<BlockView>().num = BlockDisplay[Tap.Lock[0], Tap.Lock[1]];
				Blocks[Tap.Row, Tap.Column].transform.localPosition = old_posA;
				Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localPosition = old_posB;
				Blocks[Tap.Row, Tap.Column].transform.localScale = old_scalA;
				Blocks[Tap.Lock[0], Tap.Lock[1]].transform.localScale = old_scalB;
				DeleteChackFlag = false;
				// DeleteCheck adds to CheckBlockNo across its recursion, so the count must be
				// reset between the two calls. A count from column 0 makes no match, as state 3
				// never clears that column.
				DeleteCheck(Tap.Row, Tap.Column, BlockDisplay[Tap.Row, Tap.Column], 1);
				if (CheckBlockNo >= 3 && Tap.Column > 0)
				{
					DeleteChackFlag = true;
				}
				CheckBlockNo = 0;
				// When both cells hold the same kind they are adjacent and in one group, so the
				// second scan would only repeat the first.
				if (BlockDisplay[Tap.Row, Tap.Column] != BlockDisplay[Tap.Lock[0], Tap.Lock[1]])
				{
					DeleteCheck(Tap.Lock[0], Tap.Lock[1], BlockDisplay[Tap.Lock[0], Tap.Lock[1]], 1);
					if (CheckBlockNo >= 3 && Tap.Lock[1] > 0)
					{
						DeleteChackFlag = true;
					}
					CheckBlockNo = 0;
				}
				// A match consumes a move, resets Tap and starts the scan. On the first failure
				// ChangeFlag stays set, so next frame the same pair animates and swaps again,
				// undoing the move; after that second swap the request ends.
				if (DeleteChackFlag)
				{
					Tap.VectNum = 0;
					Tap.ChangeFlag = false;
					Tap.Lock = new int[]{ 100, 100 };
					WaitCount = 0;
					GameState = 3;
					GameData.u_move_num--;
				}
				else if (!BackFlag)
				{
					BackFlag = true;
					WaitCount = 0;
				}
				else
				{
					Tap.ChangeFlag = false;
					BackFlag = false;
					WaitCount = 0;
				}
			}
			break;
		case 3:
			// On the first frame each cell marked 1 seeds a scan at level 2 to count its group; a
			// group of three or more is walked again at level 3 to queue it. Cells already at 2 or
			// 3 are skipped as seeds, so each group is counted once.
			if (WaitCount == 0)
			{
				for (int row = 0; row < 6; row++)
				{
					for (int col = 1; col < 8; col++)
					{
						if (BlockJudgment[row, col] == 1)
						{
							DeleteCheck(row, col, BlockDisplay[row, col], 2);
							if (CheckBlockNo >= 3)
							{
								DeleteCheck(row, col, BlockDisplay[row, col], 3);
							}
							CheckBlockNo = 0;
						}
					}
				}
			}
			WaitCount++;
			// The scan result is held for DebugButton.wait_plus frames before clearing.
			if (WaitCount > DebugButton.wait_plus)
			{
				WaitCount = 0;
				GameState = 4;
			}
			break;
		case 4:
			// Queued cells become empty and are remarked 1 so the fall and the rescan start from
			// them; all other marks go to 0. One random sound index is shared by every effect of
			// this pass.
			if (WaitCount == 0)
			{
				DeleteFlag = false;
				int seNum = UnityEngine.Random.Range(0, 2);
				for (int row = 0; row < 6; row++)
				{
					for (int col = 0; col < 8; col++)
					{
						if (BlockJudgment[row, col] == 3)
						{
							BlockJudgment[row, col] = 1;
							ObjCreate = Instantiate(ObjDelete) as GameObject;
							ObjCreate.transform.parent = GameObject.Find("Panel").transform;
							// Same position formula as the block, but at z = -20 so the effect
							// draws in front of it.
							ObjCreate.transform.localPosition = new Vector3(row * 100f - 250f, col * -100f + 360f + col * 20f, -20f);
							ObjCreate.transform.localScale = new Vector3(1f, 1f, 1f);
							ObjCreate.GetComponent<Aligned>().num = BlockDisplay[row, col];
							ObjCreate.GetComponent<Aligned>().se_num = seNum;
							ObjCreate.GetComponent<UIWidget>().depth = 40;
							// Kinds 1..10 map to counters 0..9; a counter stops rising at
							// 100000000, and the digits are rebuilt only when it rises.
							if (GameData.u_hamster_num[BlockDisplay[row, col] - 1] < 100000000)
							{
								GameData.u_hamster_num[BlockDisplay[row, col] - 1]++;
								SumScore = 0;
								for (int i = 0; i < 10; i++)
								{
									SumScore += GameData.u_hamster_num[i];
								}
								for (int digit = 0; digit < 10; digit++)
								{
									DeleteHumNum[digit] = SumScore % 10;
									SumScore /= 10;
								}
							}
							BlockDisplay[row, col] = 0;
							// Clearing a ribbon cell collects the first earned ribbon among the
							// first nine flags, moving it from 1 to 2.
							if (BlockRibbonDisplay[row, col] == 1)
							{
								BlockRibbonDisplay[row, col] = 0;
								for (int i = 0; i < 9; i++)
								{
									if (GameData.u_ribbon_flag[i] == 1)
									{
										GameData.u_ribbon_flag[i] = 2;
										break;
									}
								}
							}
							Blocks[row, col].GetComponent<BlockView>().num = BlockDisplay[row, col];
							DeleteFlag = true;
						}
						else
						{
							BlockJudgment[row, col] = 0;
						}
					}
				}
				if (DeleteFlag)
				{
					SE.PlayOneShot(kyukyu_se);
				}
			}
			WaitCount++;
			if (DeleteFlag && WaitCount >= 20)
			{
				// Points per pass grow with the chain: Combo 0, 1, 2 give 1, 11, 21.
				Score += 10 * Combo + 1;
				Combo++;
				GameState = 5;
				WaitCount = 0;
				DeleteFlag = false;
			}
			else if (WaitCount >= 20)
			{
				WaitCount = 0;
				GameState = 7;
			}
			break;
		case 5:
			MoveFlag = false;
			// Walking each row from the bottom, an empty or falling cell marks the cell above it
			// as falling, so everything above a gap falls. With a gap at col 5 only, cols 4..0 are
			// marked.
			for (int row = 0; row < 6; row++)
			{
				for (int col = 7; col > 0; col--)
				{
					if (BlockDisplay[row, col] == 0 || BlockFalls[row, col] == 1)
					{
						BlockFalls[row, col - 1] = 1;
						MoveFlag = true;
					}
				}
			}
			// No gaps left, so the rescan runs over the cells marked 1 by the falls.
			if (!MoveFlag)
			{
				GameState = 3;
			}
			else
			{
				GameState = 6;
				WaitCount = 0;
			}
			break;
		case 6:
			if (MoveFlag)
			{
				WaitCount++;
				for (int row = 0; row < 6; row++)
				{
					for (int col = 7; col > 0; col--)
					{
						if (BlockFalls[row, col] == 1)
						{
							// The fall moves the block 16 px per frame for 5 frames, which is one
							// 80 px cell. The transform is then moved back by 80 and the block's
							// kind moves one cell down in the data.
							Blocks[row, col].transform.localPosition = new Vector3(Blocks[row, col].transform.localPosition.x, Blocks[row, col].transform.localPosition.y - 16f, Blocks[row, col].transform.localPosition.z);
						}
					}
				}
				// After the slide each gap takes the kind and ribbon from the cell above. Walking
				// upward in one pass shifts a whole stack one cell, and both cells are marked 1
				// for the next scan.
				if (WaitCount >= 5)
				{
					for (int row = 0; row < 6; row++)
					{
						for (int col = 7; col > 0; col--)
						{
							if (BlockFalls[row, col] == 1)
							{
								BlockFalls[row, col] = 0;
								Blocks[row, col].transform.localPosition = new Vector3(Blocks[row, col].transform.localPosition.x, Blocks[row, col].transform.localPosition.y + 80f, Blocks[row, col].transform.localPosition.z);
							}
							if (BlockDisplay[row, col] == 0)
							{
								// The obstacle entering the board from the spawn row plays its own
								// sound.
								if (BlockDisplay[row, col - 1] == m_game_block[0] && col == 1)
								{
									SE.PlayOneShot(se_obstacle);
								}
								BlockDisplay[row, col] = BlockDisplay[row, col - 1];
								Blocks[row, col].GetComponent<BlockView>().num = BlockDisplay[row, col];
								BlockDisplay[row, col - 1] = 0;
								Blocks[row, col - 1].GetComponent<BlockView>().num = BlockDisplay[row, col - 1];
								BlockRibbonDisplay[row, col] = BlockRibbonDisplay[row, col - 1];
								BlockRibbonDisplay[row, col - 1] = 0;
								BlockJudgment[row, col] = 1;
								BlockJudgment[row, col - 1] = 1;
								// Any shift sends the next frame to the refill branch.
								MoveFlag = false;
							}
						}
					}
				}
			}
			else
			{
				// Empty spawn-row cells get new kinds. After more than 50 refill passes, a roll of
				// Random.Range(0, 100) that is a multiple of 10 (10 values of 100) spawns the
				// obstacle instead and restarts the count. Control then returns to state 5 until
				// no gaps remain.
				m_create_count++;
				for (int row = 0; row < 6; row++)
				{
					if (BlockDisplay[row, 0] == 0)
					{
						RandOld = RandNew;
						RandNew = UnityEngine.Random.Range(1, 6);
						if (RandOld == RandNew)
						{
							RandNew = UnityEngine.Random.Range(1, 6);
						}
						if (m_create_count > 50 && UnityEngine.Random.Range(0, 100) % 10 == 0)
						{
							RandNew = 0;
							m_create_count = 0;
						}
						BlockDisplay[row, 0] = m_game_block[RandNew];
						Blocks[row, 0].GetComponent<BlockView>().num = BlockDisplay[row, 0];
					}
				}
				WaitCount = 0;
				GameState = 5;
			}
			break;
		case 7:
			WaitCount++;
			// Frames 1..59 show the combo balloon, chosen by Combo thresholds of 5, 15 and 25 with
			// its sound at frame 10; below 5 this stage is skipped.
			if (WaitCount < 60)
			{
				if (Combo < 5)
				{
					WaitCount = 60;
				}
				if (Combo >= 25)
				{
					if (WaitCount == 10)
					{
						SE.PlayOneShot(fanfale_se);
					}
					ObjSign.GetComponent<UISprite>().spriteName = "cornerster_ballon_5";
					ObjSign.SetActive(true);
				}
				else if (Combo >= 15)
				{
					if (WaitCount == 10)
					{
						SE.PlayOneShot(kirakira_se);
					}
					ObjSign.GetComponent<UISprite>().spriteName = "cornerster_ballon_4";
					ObjSign.SetActive(true);
				}
				else if (Combo >= 5)
				{
					if (WaitCount == 10)
					{
						SE.PlayOneShot(kyukyu_se);
					}
					ObjSign.GetComponent<UISprite>().spriteName = "cornerster_ballon_3";
					ObjSign.SetActive(true);
				}
			}
			else if (WaitCount < 120)
			{
				// Frames 60..119 handle milestones. Ribbon flags go 0 (not reached), 1 (a ribbon
				// placed once the total passes GOOD_NUMS[i]), 2 (ribbon cleared) and 3 (reward
				// granted, with u_goodnum_flag set).
				int total = 0;
				for (int i = 0; i < 10; i++)
				{
					total += GameData.u_hamster_num[i];
				}
				for (int i = 0; i < 9; i++)
				{
					if (GameData.u_ribbon_flag[i] == 0 && GameData.GOOD_NUMS[i] < total)
					{
						ObjSign.GetComponent<UISprite>().spriteName = "cornerster_ballon_2";
						ObjSign.SetActive(true);
						BlockRibbonDisplay[UnityEngine.Random.Range(0, 6), UnityEngine.Random.Range(1, 8)] = 1;
						GameData.u_ribbon_flag[i] = 1;
						GameData.GameDataSave();
						m_good_num_flag = true;
					}
					if (GameData.u_ribbon_flag[i] == 2)
					{
						GameData.u_ribbon_flag[i] = 3;
						GameData.u_goodnum_flag[i] = 1;
						KiribanState = 1;
					}
				}
				// At frame 110 a granted reward sends the counter back to 60 once more with
				// KiribanState 2, repeating the window.
				if (WaitCount == 70 && (m_good_num_flag || KiribanState == 1))
				{
					SE.PlayOneShot(fanfale_se);
				}
				if (WaitCount == 110 && KiribanState == 1)
				{
					WaitCount = 60;
					KiribanState = 2;
				}
				// With nothing earned or granted the window is skipped straight to 120.
				if (!m_good_num_flag && KiribanState == 0)
				{
					ObjSign.SetActive(false);
					WaitCount = 120;
				}
			}
			else if (WaitCount < 180)
			{
				ObjSign.SetActive(false);
				m_good_num_flag = false;
				// Frames 120..179: a kind whose count is above HOUSE_CLEAR[i] and isn't yet marked
				// complete is shown; when several qualify, the last index wins. 100 means none was
				// found this frame.
				int compIndex = 100;
				for (int i = 0; i < 10; i++)
				{
					if (GameData.u_hamster_num[i] > GameData.HOUSE_CLEAR[i] && GameData.u_comp_flag[i] == 0)
					{
						MaxGageView.ViewHum = i;
						compIndex = i;
						MantanState = 1;
					}
				}
				if (MantanState != 0)
				{
					switch (MantanState)
					{
					// State 1 plays a fanfare at 125 and marks the kind complete at 170, then
					// jumps back to 90, so the milestone window runs again before the next kind is
					// checked.
					case 1:
						if (WaitCount == 125)
						{
							SE.PlayOneShot(fanfale_se);
						}
						if (WaitCount == 170)
						{
							GameData.u_comp_flag[compIndex] = 1;
							GameData.GameDataSave();
							WaitCount = 90;
						}
						// Once no kind qualifies, state 2 finishes at 170 and goes back to 120 as
						// state 3.
						if (compIndex == 100)
						{
							MantanState = 2;
						}
						break;
					case 2:
						if (WaitCount == 170)
						{
							WaitCount = 120;
							MantanState = 3;
						}
						break;
					case 3:
						// WaitCount is held at 120 each frame for as long as MantanState stays 3.
						WaitCount = 120;
						break;
					}
				}
				else
				{
					WaitCount = 180;
				}
			}
			else if (KiribanState == 2)
			{
				KiribanState = 3;
				WaitCount = 120;
			}
			else
			{
				ObjSign.SetActive(false);
				Combo = 0;
				WaitCount = 0;
				GameState = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Picks which five kinds are in play and deals a random board. For each pair i+1 and i+6, the
	/// kind not yet complete is used (the lower one while both remain), or a coin flip once both
	/// are complete. The unused kind of each pair becomes an obstacle candidate, and one candidate
	/// is chosen at random.
	/// </summary>
	public void CreateBlocks()
	{
		int[] obstacleCandidates = new int[5];
		for (int i = 0; i < 5; i++)
		{
			if (GameData.u_comp_flag[i] == 0)
			{
				m_game_block[i + 1] = i + 1;
				obstacleCandidates[i] = i + 6;
			}
			else if (GameData.u_comp_flag[i + 5] == 0)
			{
				m_game_block[i + 1] = i + 6;
				obstacleCandidates[i] = i + 1;
			}
			else if (UnityEngine.Random.Range(0, 10) % 2 == 0)
			{
				m_game_block[i + 1] = i + 1;
				obstacleCandidates[i] = i + 6;
			}
			else
			{
				m_game_block[i + 1] = i + 6;
				obstacleCandidates[i] = i + 1;
			}
		}
		// Range(0, 5) picks one of the five candidates.
		m_game_block[0] = obstacleCandidates[UnityEngine.Random.Range(0, 5)];
		for (int col = 0; col < 8; col++)
		{
			for (int row = 0; row < 6; row++)
			{
				RandOld = RandNew;
				RandNew = UnityEngine.Random.Range(1, 6);
				if (RandOld == RandNew)
				{
					RandNew = UnityEngine.Random.Range(1, 6);
				}
				BlockDisplay[row, col] = m_game_block[RandNew];
				Blocks[row, col].GetComponent<BlockView>().num = BlockDisplay[row, col];
			}
		}
	}

	/// <summary>
	/// Recursive flood fill over orthogonal neighbours holding kind NO. It marks each visited cell
	/// with STATUS and adds one to CheckBlockNo per cell, and never steps into column 0. Cells
	/// already marked STATUS or higher are skipped, so each cell is counted once per level. For
	/// three same kinds in an L shape the count reaches 3. Callers reset CheckBlockNo themselves.
	/// </summary>
	public void DeleteCheck(int ROW, int COLUMN, int NO, int STATUS)
	{
		CheckBlockNo++;
		BlockJudgment[ROW, COLUMN] = STATUS;
		if (COLUMN > 1 && BlockDisplay[ROW, COLUMN - 1] == NO && BlockJudgment[ROW, COLUMN - 1] < STATUS)
		{
			DeleteCheck(ROW, COLUMN - 1, NO, STATUS);
		}
		if (ROW > 0 && BlockDisplay[ROW - 1, COLUMN] == NO && BlockJudgment[ROW - 1, COLUMN] < STATUS)
		{
			DeleteCheck(ROW - 1, COLUMN, NO, STATUS);
		}
		if (ROW < 5 && BlockDisplay[ROW + 1, COLUMN] == NO && BlockJudgment[ROW + 1, COLUMN] < STATUS)
		{
			DeleteCheck(ROW + 1, COLUMN, NO, STATUS);
		}
		if (COLUMN < 7 && BlockDisplay[ROW, COLUMN + 1] == NO && BlockJudgment[ROW, COLUMN + 1] < STATUS)
		{
			DeleteCheck(ROW, COLUMN + 1, NO, STATUS);
		}
	}

	/// <summary>
	/// True when cell (r, c) has an orthogonal neighbour of the same kind, with column 0 ignored as
	/// a neighbour. The move search calls it on a same-kind cell next to a swap target: a pair
	/// there plus the moved block makes three.
	/// </summary>
	public bool ErasableCheck(int c, int r)
	{
		bool result = false;
		if (c > 1 && BlockDisplay[r, c] == BlockDisplay[r, c - 1])
		{
			result = true;
		}
		if (c < 7 && BlockDisplay[r, c] == BlockDisplay[r, c + 1])
		{
			result = true;
		}
		if (r > 0 && BlockDisplay[r, c] == BlockDisplay[r - 1, c])
		{
			result = true;
		}
		if (r < 5 && BlockDisplay[r, c] == BlockDisplay[r + 1, c])
		{
			result = true;
		}
		return result;
	}
}
