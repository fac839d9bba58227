/*
 * Rocks the object about its z axis between about -8 and 8 degrees. This runs while the game state
 * is neither 0 nor 1, with a random starting direction and speed.
 */
using UnityEngine;

public class SunFlowerMove : MonoBehaviour {

	private bool m_vec_flag;
	private float m_lot;
	private float m_speed;

	// Use this for initialization
	void Start () {
		if(Random.Range(0,2) == 0){
			m_vec_flag = false;
		} else {
			m_vec_flag = true;
		}
		m_lot = 0;
		// Random.Range(3,9) yields 3 to 8, so each frame step is 0.06 to 0.16 degrees.
		m_speed = Random.Range(3,9) * 0.02f;
	}
	
	// Update is called once per frame
	void Update () {
		if(PuzzleMain.GameState != 0 && PuzzleMain.GameState != 1){
			if(!m_vec_flag){
				m_lot += m_speed;
				transform.rotation = Quaternion.Euler(0, 0, m_lot);
				if(m_lot >= 8){
					m_vec_flag = true;
				}
			} else {
				m_lot -= m_speed;
				transform.rotation = Quaternion.Euler(0, 0, m_lot);
				if(m_lot <= -8){
					m_vec_flag = false;
				}
			}
		}
	}
}
