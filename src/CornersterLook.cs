using UnityEngine;

public class CornersterLook : MonoBehaviour {

	private UISprite m_spr;

	// Use this for initialization
	void Start () {
		m_spr = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// In states 0 and 1, exactly one of Look and Tired shows, chosen by whether moves remain.
		if(PuzzleMain.GameState == 0 || PuzzleMain.GameState == 1){
			if(GameData.u_move_num > 0){
				transform.localPosition = new Vector3(250,445,0);
			}else{
				transform.localPosition = new Vector3(1000,0,0);
			}
		}else{
			transform.localPosition = new Vector3(1000,0,0);
		}

		
	}
}
