/*
 * Draws one digit, or the fill bar, of a house's percentage: GameData.u_hamster_num over
 * GameData.HOUSE_CLEAR. Once house hum_num is cleared, it shows house hum_num+5 instead.
 */
using UnityEngine;

public class Persentage : MonoBehaviour {

	
	[SerializeField]
	private int hum_num;		// 紐づけ移動対象
	[SerializeField]
	private int digit;				// 桁数


	private	UISprite		m_spr;
	private	int[]			m_num;
	private int				m_number;

	// Use this for initialization
	void Start () {
		// スプライトコンポーネントを取得
		m_spr = this.gameObject.GetComponent<UISprite>();
		m_num = new int[3];
		m_number = hum_num;
	}

	// Update is called once per frame
	void Update () {
		if(GameData.u_hamster_num[hum_num] >= GameData.HOUSE_CLEAR[hum_num])
		{
			m_number = hum_num + 5;
		}

		if(GameData.u_hamster_num[m_number] >= GameData.HOUSE_CLEAR[m_number])
		{
			m_num = new int[3]{0, 0, 1};
			m_spr.color = new Color(1, 1, 1, 1);
		}
		else
		{
			// Ones digit, then tens digit: 3 of 8 is 37.5%, giving ones 7 and tens 3. A nonzero
			// count under 1% shows 1.
			m_num[0] = (int)((float)GameData.u_hamster_num[m_number] / GameData.HOUSE_CLEAR[m_number] * 100 % 10);
			m_num[1] = (int)((float)GameData.u_hamster_num[m_number] / GameData.HOUSE_CLEAR[m_number] * 10);

			if(m_num[0] == 0 && m_num[1] == 0 && GameData.u_hamster_num[m_number] > 0)
			{
				m_num[0] = 1;
			}
			// The ones digit always shows, the tens digit hides while it is zero, and digit 2
			// always hides here.
			if(m_num[1] == 0 && digit == 1 || digit == 2)
			{
				m_spr.color = new Color(1, 1, 1, 0); 				//	非表示にする
			}
			else
			{
				m_spr.color = new Color(1, 1, 1, 1); 						//	表示する
			}
		}

		// At digit 3 the fill is set instead: 37 gives 0.15 + 37/2 × 0.01 = 0.335, and a cleared
		// house gives 0.65.
		if(digit < 3)
			m_spr.spriteName = m_num[digit].ToString();
		else
			m_spr.fillAmount = 0.15f + (m_num[0]+m_num[1]*10+m_num[2]*100) / 2.0f * 0.01f;
	}
}
