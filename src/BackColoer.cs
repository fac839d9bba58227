/*
 * Tints the background by combo level, using m_time as a 21-frame cycle: one shade for frames 0 to
 * 10 and a second shade after that. At Combo 20 or more the second block overwrites the Combo 10
 * colours. Between Combo 2 and 9 no colour is assigned, so the last colour stays.
 */
using UnityEngine;

public class BackColoer : MonoBehaviour {

	private UISprite m_spr;
	private int m_time;

	// Use this for initialization
	void Start () {
		m_spr = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		m_time++;
		if(PuzzleMain.Combo < 2){
			m_spr.color = new Color(1,1,1,1);
		}
		if(PuzzleMain.Combo >= 10){
			if(m_time <= 10){
				m_spr.color = new Color(0.85f, 1, 0.005f, 1);
			}else{
				m_spr.color = new Color(0.65f, 1, 0.005f, 1);
			}
		}
		if(PuzzleMain.Combo >= 20){
			if(m_time <= 10){
				m_spr.color = new Color(0.094f, 1, 0.921f, 1);
			}else{
				m_spr.color = new Color(0.094f, 1, 0.721f, 1);
			}
		}
		if(m_time > 20){
			m_time = 0;
		}
	}
}
