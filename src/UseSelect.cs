/*
 * Each frame, sets the menu objects' visibility from PuzzleMain.MenuState. State 0 hides all of
 * them. State 1 shows house and end with the seed_end window. State 2 shows use and end with the
 * seed_use window. Other values leave everything as it was.
 */
using UnityEngine;

public class UseSelect : MonoBehaviour {

	[SerializeField]
	private GameObject obj_use;
	[SerializeField]
	private GameObject obj_house;
	[SerializeField]
	private GameObject obj_end;
	[SerializeField]
	private GameObject obj_window;
	[SerializeField]
	private GameObject obj_filter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch(PuzzleMain.MenuState){
		case 0:
			obj_use.SetActive(false);
			obj_house.SetActive(false);
			obj_end.SetActive(false);
			obj_window.SetActive(false);
			obj_filter.SetActive(false);
			break;
		case 1:
			obj_use.SetActive(false);
			obj_house.SetActive(true);
			obj_end.SetActive(true);
			obj_window.SetActive(true);
			obj_window.GetComponent<UISprite>().spriteName = "seed_end";
			obj_filter.SetActive(true);
			// The end button sits left when paired with house and right when paired with use.
			obj_end.transform.localPosition = new Vector3(-100.0f,-200.0f,0);
			break;
		case 2:
			obj_use.SetActive(true);
			obj_house.SetActive(false);
			obj_end.SetActive(true);
			obj_window.SetActive(true);
			obj_window.GetComponent<UISprite>().spriteName = "seed_use";
			obj_filter.SetActive(true);
			obj_end.transform.localPosition = new Vector3(100.0f,-200.0f,0);
			break;
		}
	}
}
