using UnityEngine;

public class PinupMain : MonoBehaviour {

	/// <summary>
	/// Shared by all pin-up views; 0 means nothing open.
	/// </summary>
	public static int pinnup_num;//サムネ番号

	// Use this for initialization
	void Start () {
		// Statics outlive scene loads, so this is cleared on each entry.
		pinnup_num = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}

}
