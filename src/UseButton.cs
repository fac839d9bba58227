/*
 * Handles a menu button. In game state 1 it enlarges while held. A click, accepted only with no
 * fade running and a transparent fade texture, plays a sound and acts by mode.
 */
using UnityEngine;

public class UseButton : MonoBehaviour {

	[SerializeField]
	private int mode;
	[SerializeField]
	private GameObject obj;
	[SerializeField]
	private AudioClip se_clip;
	[SerializeField]
	private AudioSource se_source;

	private bool m_push_flag;
	private GameObject m_obj;

	// Use this for initialization
	void Start () {
		m_push_flag = false;
		m_obj = gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(PuzzleMain.GameState == 1){
			if(m_push_flag){
				transform.localScale = new Vector3(1.2f, 1.2f, 1);
			} else {
				transform.localScale = new Vector3(1.0f, 1.0f, 1);
			}
		}
	}

	private void OnPress(bool isDown){
		if(isDown){
			m_push_flag = true;
		} else {
			m_push_flag = false;
		}
	}

	void OnClick(){
		if (!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0) {
			se_source.PlayOneShot(se_clip);
			switch(mode){
			case 0:
				m_obj = Instantiate(obj) as GameObject;
				m_obj.transform.parent = GameObject.Find("FrontCamera").transform;
				// The x offset uses the seed count before the decrement below: 30 units per seed.
				m_obj.transform.localPosition = new Vector3(-80.0f + GameData.u_seed_num * 30.0f, 530, 0);
				m_obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				// Mode 0 grants 10 moves, spends a seed, closes the menu and sets game state 2.
				GameData.u_move_num = 10;
				GameData.u_seed_num--;
				PuzzleMain.MenuState = 0;
				PuzzleMain.GameState = 2;
				break;
			case 1:
				FadeSceneChange.SceneCange("House");
				break;
			case 2:
				FadeSceneChange.SceneCange("Menu");
				break;
			}
		}
	}
}
