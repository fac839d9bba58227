using UnityEngine;

public class Frame : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// x = -250 + row*100 and y = 360 - col*80; e.g. Lock {2,3} gives (-50, 120).
		this.transform.localPosition = new Vector3((-250 + Tap.Lock[0]*100), (360 - Tap.Lock[1]*100 + Tap.Lock[1]*20), -50);
	}
}
