/*
 * Plays a ring burst over 25 frames and then destroys itself. The ring grows 0.02 per frame for
 * frames 1 to 5 and switches to a second sprite on frame 6.
 */
using UnityEngine;

public class Burst : MonoBehaviour {

	private UISprite m_Spr;
	private int Count;

	// Use this for initialization
	void Start () {
		m_Spr = GetComponent<UISprite>();
		Count = 0;
	}

	// Update is called once per frame
	void Update () {
		Count++;

		if(Count <= 5){
			transform.localScale = new Vector3(transform.localScale.x+0.02f, transform.localScale.y+0.02f, transform.localScale.z);
		}
		if(Count == 6){
			m_Spr.spriteName = "burst_ring_2";
		}
		if(Count > 6 && Count <= 21){
			// During frames 7 to 21 alpha drops 0.2 per frame, so starting from full opacity it
			// reaches zero by frame 11 while the ring keeps growing.
			m_Spr.color = new Color(m_Spr.color.r, m_Spr.color.g, m_Spr.color.b, m_Spr.color.a-0.2f);
			transform.localScale = new Vector3(transform.localScale.x+0.02f, transform.localScale.y+0.02f, transform.localScale.z);
		}
		if(Count >= 25){
			Destroy(this.gameObject);
		}
	

		
	}
}
