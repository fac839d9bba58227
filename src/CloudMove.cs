/*
 * Drifts a cloud to the right, but only in game states other than 0 and 1. It wraps to x -450
 * after passing 450.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {


	private float move_speed;

	// Use this for initialization
	void Start () {
		// The integer Random.Range gives 10 to 49, and scaling by 0.01 gives 0.10 to 0.49 units
		// per frame.
		move_speed = Random.Range(10, 50);
		move_speed = move_speed*0.01f;
	}
	
	// Update is called once per frame
	void Update () {
		if(PuzzleMain.GameState != 0 && PuzzleMain.GameState != 1){
			transform.localPosition = new Vector3(this.transform.localPosition.x + move_speed, this.transform.localPosition.y, this.transform.localPosition.z);
			if(this.transform.localPosition.x > 450){
				// After a wrap, 10 to 29 scaled by 0.1 gives 1.0 to 2.9 units per frame, so
				// wrapped clouds move faster than at the start.
				move_speed = Random.Range(10, 30);
				move_speed = move_speed*0.1f;
				transform.localPosition = new Vector3(-450, transform.localPosition.y, transform.localPosition.z);
			}
		}
	}
}
