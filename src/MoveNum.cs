using UnityEngine;

public class MoveNum : MonoBehaviour {
	
	[SerializeField]
	private int		digit;				// 桁数
	
	private	UISprite		m_spr;
	
	// Use this for initialization
	void Start () {
		// スプライトコンポーネントを取得
		m_spr = this.gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(digit == 1)
		{
			// Tens digit of the remaining moves.
			m_spr.spriteName = (GameData.u_move_num / 10).ToString();		//十の位
			
			// Hides the tens digit when it is zero, so 7 moves shows as a single digit.
			if(GameData.u_move_num/10 == 0)
			{
				m_spr.color = new Color(1, 1, 1, 0); 					//	非表示にする
			}
			else
			{
				m_spr.color = new Color(1, 1, 1, 1); 						//	表示する
			}
		}
		else
		{
			// Ones digit of the remaining moves.
			m_spr.spriteName = (GameData.u_move_num % 10).ToString();		//一の位
		}
	}
}
