/*
 * Spins the object 120 degrees per second about z, except in game states 0 and 1.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour {

	void Update () {
		if(PuzzleMain.GameState != 0 && PuzzleMain.GameState != 1){
			transform.Rotate(new Vector3(0,0,120)*Time.deltaTime);
		}
	}
}
