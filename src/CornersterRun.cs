/*
 * Shows a running character at a fixed spot outside game states 0 and 1, and parks it off-screen
 * at x 1000 otherwise.
 */
using UnityEngine;

public class CornersterRun : MonoBehaviour {

	private UISprite m_spr;
	private float timer;
	// Use this for initialization
	void Start () {
		m_spr = gameObject.GetComponent<UISprite>();
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(PuzzleMain.GameState != 0 && PuzzleMain.GameState != 1){
			transform.localPosition = new Vector3(228,466,0);
			// The timer grows 0.1 per frame. Each time it reaches 0.8 it resets and the sprite
			// toggles between the two run frames.
			timer += 0.1f;
			if(timer >= 0.8){
				timer = 0;
				if(m_spr.spriteName == "cornerster_run_1"){
					m_spr.spriteName = "cornerster_run_2";
				}else{
					m_spr.spriteName = "cornerster_run_1";
				}
			}
		}else{
			transform.localPosition = new Vector3(1000,0,0);
		}
	}
}
