using UnityEngine;

public class DebugButton : MonoBehaviour {
	
	private bool mode; //スピード調整用のボタン
	/// <summary>
	/// Extra wait chosen by the toggle: 0 in normal mode, 120 in slow mode. It is reset to 0 on
	/// Start.
	/// </summary>
	static public int wait_plus; 
	
	// Use this for initialization
	void Start () {
		mode = false;
		wait_plus = 0;
	}
	
	void OnGUI () {
		// Only one toggle is drawn per frame, labelled with the current mode; pressing it flips
		// mode and wait_plus together.
		if(mode == true)
		{
			if (GUI.Button (new Rect (10, Screen.height - 60, 100, 60), "Slow")) {
				mode = false;
				wait_plus = 0;
			}
		}else if (GUI.Button (new Rect (10, Screen.height - 60, 100, 60), "Nomal")) {
				mode = true;
				wait_plus = 120;
		}
		
		if (GUI.Button (new Rect (150, Screen.height - 60, 100, 60), "Move1")) {
			GameData.u_move_num = 1;
			GameData.u_seed_num = 1;
		}
		
		if (GUI.Button (new Rect (290, Screen.height - 60, 100, 60), "ReSet")) {
			GameData.u_move_num = 10;
			GameData.u_seed_num = 5;
			GameData.u_hamster_num = new int[10];
			GameData.u_goodnum_flag = new int[10];
			GameData.u_ribbon_flag = new int[10];
		}
		
		if (GUI.Button (new Rect (430, Screen.height - 60, 100, 60), "Gage99")) {
			// Puts each house one below its clear threshold (a threshold of 100 gives 99), clears
			// the flags, then saves.
			GameData.u_hamster_num = new int[10]{	
				GameData.HOUSE_CLEAR[0]-1, GameData.HOUSE_CLEAR[1]-1, GameData.HOUSE_CLEAR[2]-1, GameData.HOUSE_CLEAR[3]-1, GameData.HOUSE_CLEAR[4]-1,
				GameData.HOUSE_CLEAR[5]-1, GameData.HOUSE_CLEAR[6]-1, GameData.HOUSE_CLEAR[7]-1, GameData.HOUSE_CLEAR[8]-1, GameData.HOUSE_CLEAR[9]-1
			};
			GameData.u_comp_flag = new int[10];
			GameData.u_goodnum_flag = new int[10];
			GameData.u_ribbon_flag = new int[10];
			GameData.u_all_comp = 0;
			GameData.GameDataSave();
		}
		
		if (GUI.Button (new Rect (570, Screen.height - 60, 100, 60), "shafle")) {
			PuzzleMain.GameState = 0;
			// Each row shifts the 1–5 cycle by one, so no two neighbouring cells in a row or
			// column match.
			PuzzleMain.BlockDisplay = new int[6,8]{
				{1,2,3,4,5,1,2,3},
				{2,3,4,5,1,2,3,4},
				{3,4,5,1,2,3,4,5},
				{4,5,1,2,3,4,5,1},
				{5,1,2,3,4,5,1,2},
				{1,2,3,4,5,1,2,3}
			};
		}
	}
}
