using UnityEngine;

/// <summary>
/// The player's saved progress. The saved values are read back from PlayerPrefs the first time
/// GameData is used in a run; GameDataSave writes them.
/// </summary>
public class GameData {

	/// <summary>
	/// The count at which each kind's gauge is full, per kind 1–10 at index kind-1.
	/// </summary>
	public static readonly int[] HOUSE_CLEAR = new int[10]{ 100, 100, 100, 100, 100, 200, 200, 200, 200, 200 };

	/// <summary>
	/// Milestones of the total cleared, ascending. Passing GOOD_NUMS[i] places the ribbon of pin-up i+1.
	/// </summary>
	public static readonly int[] GOOD_NUMS = new int[9]{ 50, 100, 200, 300, 500, 1000, 2000, 3000, 5000 };

	public static int u_move_num;		// 残りの手数
	public static int u_seed_num;		// 種の数
	public static long u_seed_time;		// 最後に種が増えた時刻（PuzzleMain.UnixEpoch からの秒）
	public static int[] u_hamster_num;	// 種類ごとの消した数
	public static int[] u_comp_flag;	// ゲージ満タンを見せたか
	public static int[] u_goodnum_flag;	// ピンナップの解放
	public static int[] u_ribbon_flag;	// 0:なし 1:リボン配置 2:リボン消去 3:ごほうび済み
	public static int u_all_comp;		// 全種類コンプ演出済み

	static GameData(){
		// Nothing saved yet: 10 moves, 5 seeds, all counts and flags 0.
		u_move_num = PlayerPrefs.GetInt("u_move_num", 10);
		u_seed_num = PlayerPrefs.GetInt("u_seed_num", 5);
		u_seed_time = long.Parse(PlayerPrefs.GetString("u_seed_time", "0"));
		u_hamster_num = Load("u_hamster_num");
		u_comp_flag = Load("u_comp_flag");
		u_goodnum_flag = Load("u_goodnum_flag");
		u_ribbon_flag = Load("u_ribbon_flag");
		u_all_comp = PlayerPrefs.GetInt("u_all_comp", 0);
	}

	public static void GameDataSave(){
		PlayerPrefs.SetInt("u_move_num", u_move_num);
		PlayerPrefs.SetInt("u_seed_num", u_seed_num);
		PlayerPrefs.SetString("u_seed_time", u_seed_time.ToString());
		Save("u_hamster_num", u_hamster_num);
		Save("u_comp_flag", u_comp_flag);
		Save("u_goodnum_flag", u_goodnum_flag);
		Save("u_ribbon_flag", u_ribbon_flag);
		PlayerPrefs.SetInt("u_all_comp", u_all_comp);
		PlayerPrefs.Save();
	}

	private static int[] Load(string key){
		int[] values = new int[10];
		for(int i = 0; i < 10; i++){
			values[i] = PlayerPrefs.GetInt(key + i, 0);
		}
		return values;
	}

	private static void Save(string key, int[] values){
		for(int i = 0; i < 10; i++){
			PlayerPrefs.SetInt(key + i, values[i]);
		}
	}
}
