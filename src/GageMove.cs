/*
 * Wobbles the object while PuzzleMain.m_gage_move[hum_num] counts down one per frame. It tilts +6°
 * for frames 1–4 and −6° for frames 5–9, then repeats, and returns upright when the count reaches
 * zero.
 */
using UnityEngine;

public class GageMove : MonoBehaviour {

	[SerializeField]
	private int hum_num;		// 紐づけ移動対象

	private int				m_move_time;

	// Use this for initialization
	void Start () {
		m_move_time = 0;
	}

	// Update is called once per frame
	void Update () {
		if(PuzzleMain.m_gage_move[hum_num] > 0)
		{
			PuzzleMain.m_gage_move[hum_num]--;
			m_move_time++;
			if(m_move_time < 5)
			{
				this.transform.rotation = Quaternion.Euler(0 , 0, 6);
			}
			else if(m_move_time < 10)
			{
				this.transform.rotation = Quaternion.Euler(0 , 0, -6);
			}
			else
			{
				m_move_time = 0;
			}
		}
		else
		{
			m_move_time = 0;
			this.transform.rotation = Quaternion.Euler(0 , 0, 0);
		}
	}
}
