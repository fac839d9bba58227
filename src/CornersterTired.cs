using UnityEngine;

public class CornersterTired : MonoBehaviour {

	private UISprite m_spr;

	// Use this for initialization
	void Start () {
		m_spr = gameObject.GetComponent<UISprite>();

	}
	
	// Update is called once per frame
	void Update () {
		if(PuzzleMain.GameState == 0 || PuzzleMain.GameState == 1){
			// Shown only once no moves remain.
			if(GameData.u_move_num == 0){
				transform.localPosition = new Vector3(240,445,0);
			}else{
				transform.localPosition = new Vector3(1000,0,0);
			}
		}else{
			transform.localPosition = new Vector3(1000,0,0);
		}
		
	}
}
