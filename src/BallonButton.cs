/*
 * Shows a button only in GameState 1 with MenuState 0. Clicking it plays a sound and sets
 * GameState to 2.
 */
using UnityEngine;

public class BallonButton : MonoBehaviour {

	[SerializeField]
	private AudioClip se_clip;//SEの再生を行う

	[SerializeField]
	private AudioSource se_source;	//SEの再生を行うソース

	private bool m_push_flag;

	// Use this for initialization
	void Start () {
		m_push_flag = false;
	}
	
	// Update is called once per frame
	void Update () {
		// In any other game state the button is parked off-screen at x 1000.
		if(PuzzleMain.GameState != 1){
			transform.localPosition = new Vector3(1000,0,0);
		}

		if(PuzzleMain.GameState == 1 && PuzzleMain.MenuState == 0){
			transform.localPosition = new Vector3(0,230,0);
			if(m_push_flag){
				// Held down, the button is drawn at 1.2 scale as press feedback.
				this.transform.localScale = new Vector3(1.2f, 1.2f, 1);
			}else{
				this.transform.localScale = new Vector3(1,1,1);
			}
		}
	}


	void OnPress(bool isDown)
	{
		if (isDown){
			m_push_flag = true;
		}else{
			m_push_flag = false;
		}
	}

	void OnClick(){
		if(PuzzleMain.GameState == 1 && PuzzleMain.MenuState == 0){
			se_source.PlayOneShot(se_clip);
			PuzzleMain.GameState = 2;
		}
	}


}
