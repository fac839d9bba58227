/*
 * Shows the letter overlay chosen by PuzzleMain.KiribanState and blinks its background each frame.
 * State 1 shows the letter, 2 the congratulations and 3 the return button, each over the dimming
 * filter and background. State 0 hides them all.
 */
using UnityEngine;

public class GoodNumView : MonoBehaviour {

	// オブジェクト追加
	[SerializeField]
	private GameObject		obj_filter;			//暗くする奴
	[SerializeField]
	private GameObject		obj_back;			//時の背景
	[SerializeField]
	private GameObject		obj_congratulations;		//おめでとう合格！
	[SerializeField]
	private GameObject		obj_otegami;				//手紙
	[SerializeField]
	private GameObject		obj_pinup_button;				//箱に戻るボタン

	private int				m_time;

	// Use this for initialization
	void Start () {
		m_time = 0;
	}

	// Update is called once per frame
	void Update () {
		m_time++;
		// m_time rises before the check, so frames 1–9 show letter_1 and 10–21 show letter_2. At
		// 21 the counter restarts at 0, giving a blink cycle of about 21 frames.
		if(m_time < 10)
		{
			obj_back.GetComponent<UISprite>().spriteName = "letter_1";
		}
		else
		{
			obj_back.GetComponent<UISprite>().spriteName = "letter_2";
		}
		if(m_time > 20)
		{
			m_time = 0;
		}

		// Any value other than 0–3 leaves every object in its last active state.
		switch (PuzzleMain.KiribanState) {
		case 0:
			obj_filter.SetActive(false);
			obj_back.SetActive(false);
			obj_congratulations.SetActive(false);
			obj_otegami.SetActive (false);
			obj_pinup_button.SetActive(false);
			break;
		case 1:
			obj_filter.SetActive(true);
			obj_back.SetActive(true);
			obj_congratulations.SetActive(false);
			obj_otegami.SetActive (true);
			obj_pinup_button.SetActive(false);
			break;
		case 2:
			obj_filter.SetActive(true);
			obj_back.SetActive(true);
			obj_congratulations.SetActive(true);
			obj_otegami.SetActive(false);
			obj_pinup_button.SetActive (false);
			break;
		case 3:
			obj_filter.SetActive(true);
			obj_back.SetActive(true);
			obj_congratulations.SetActive(false);
			obj_otegami.SetActive(false);
			obj_pinup_button.SetActive(true);
			break;
		}
	}
}
