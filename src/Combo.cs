/*
 * Shows one part of the combo counter, chosen by digit: 0 shows the label, 1 the ones digit and 2
 * the tens digit. It is visible only while GameState is above 2 and not 7. After leaving those
 * states the sprite stays for two frames and is then hidden.
 */
using UnityEngine;

public class Combo : MonoBehaviour {

	[SerializeField]
	private int digit;//桁

	private UISprite m_spr;

	private int timecount;
	private int num;//出現させる数値

	// Use this for initialization
	void Start () {

		m_spr = gameObject.GetComponent<UISprite>();
		timecount = 0;

	}

	/// <summary>
	/// 一定時間ごとに呼ばれる
	/// </summary>
	void Update () {
		if(PuzzleMain.GameState > 2 && PuzzleMain.GameState != 7){//ゲーム中

			// Staying in play resets the hide delay, so every exit gets a fresh two-frame grace
			// period.
			timecount = 0;

			transform.localScale = new Vector3(1, 1);

			if(digit == 1){
				// For example Combo 27 gives 7 for digit 1 and 2 for digit 2.
				num = PuzzleMain.Combo%10;
			}else if(digit == 2){
				num = PuzzleMain.Combo/10;
			}

			//色を変更
			m_spr.color = new Color(1, 1, 1, 1);
			m_spr.spriteName = "combo_no_" + num.ToString();

			//桁が0の場合は、「combo」の文字を表示する
			if(digit == 0){
				m_spr.spriteName = "combo_1";
				m_spr.color = new Color(1, 1, 1, 1);
			}

			//数値が0以下の場合は、表示させない
			if(PuzzleMain.Combo <= 0){
				// A combo of 0 or less hides all three parts, including the label.
				m_spr.color = new Color(1, 1, 1, 0);
			}

			//コンボ数に応じて拡大する
			if(PuzzleMain.Combo >= 3){
				transform.localScale = new Vector3(1, 1);
			}
			// The thresholds are checked in rising order, so the highest one reached wins. Combo
			// 12 ends at 1.1, and below 5 the scale stays at 1.
			if(PuzzleMain.Combo >= 5){
				transform.localScale = new Vector3(1.05f, 1.05f);
			}
			if(PuzzleMain.Combo >= 10){
				transform.localScale = new Vector3(1.1f, 1.1f);
			}
			if(PuzzleMain.Combo >= 15){
				transform.localScale = new Vector3(1.15f, 1.15f);
			}
			if(PuzzleMain.Combo >= 20){
				transform.localScale = new Vector3(1.2f, 1.2f);
			}

			//数値が一桁の場合、十の位を消す
			if(digit == 2 && num == 0){
				m_spr.color = new Color(1, 1, 1, 0);
			}
		}else{
			// On the first two frames out of play timecount climbs to 2, and the sprite is hidden
			// from the third frame.
			if(timecount >= 2){
				m_spr.color = new Color(1, 1, 1, 0);
			}else{
				timecount ++;
			}
		}
	}
}
