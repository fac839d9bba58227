using UnityEngine;

public class ChangeCountView : MonoBehaviour {


	private UILabel Lab;


	// Use this for initialization
	void Start () {
		Lab = gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {

		// Moves left, refreshed every frame.
		Lab.text = GameData.u_move_num.ToString();

	}
}
