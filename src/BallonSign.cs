using UnityEngine;

public class BallonSign : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every state puts the sign at x=1000.
		if(PuzzleMain.GameState == 0){
			transform.localPosition = new Vector3(1000,0,0);
		}else{
			transform.localPosition = new Vector3(1000,0,0);
		}

	}


}
