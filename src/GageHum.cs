using UnityEngine;

public class GageHum : MonoBehaviour {

	[SerializeField]
	private int hum_num;		// 紐づけ移動対象
	
	private	UISprite		m_spr;
	private int				m_number;

	// Use this for initialization
	void Start () {
		// スプライトコンポーネントを取得
		m_spr = this.gameObject.GetComponent<UISprite>();
		m_number = hum_num;
	}
	
	// Update is called once per frame
	void Update () {
		// The m_game_block index is offset by one from hum_num.
		m_spr.spriteName = "block_normal_" + PuzzleMain.m_game_block[hum_num+1].ToString();
	}
}
