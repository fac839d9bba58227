using UnityEngine;

public class SnsCamera : MonoBehaviour {

	/// <summary>
	/// Read and cleared by ButtonPinupBack: while set, a click on it only clears the flag.
	/// </summary>
	public static bool ss_frag;
}
