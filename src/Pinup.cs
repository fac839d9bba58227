/*
 * Shows one pin-up thumbnail and selects it on click. pin_num is 1-based, so it reads
 * GameData.u_goodnum_flag[pin_num-1].
 */
using UnityEngine;

public class Pinup : MonoBehaviour {

	[SerializeField]
	private int pin_num;

	[SerializeField]
	private AudioClip se_clip;//SEの再生を行う

	[SerializeField]
	private AudioSource se_source;	//SEの再生を行うソース

	private UISprite m_spr;
	private bool m_view_flag;

	// Use this for initialization
	void Start () {
		m_spr = GetComponent<UISprite>();
		m_view_flag = false;

	}
	
	// Update is called once per frame
	void Update () {
		// The thumbnail is hidden when it is the current selection or when its flag is 0.
		if(pin_num == PinupMain.pinnup_num || GameData.u_goodnum_flag[pin_num-1] == 0){
			m_spr.color = new Color(1,1,1,0);
		}else{
			m_spr.color = new Color(1,1,1,1);
		}
	}
	void OnClick(){
		// A click only selects when nothing else is selected and the entry's flag is set. Then it
		// plays a sound and stores pin_num in PinupMain.pinnup_num.
		if(PinupMain.pinnup_num == 0 && GameData.u_goodnum_flag[pin_num-1] != 0){
			se_source.PlayOneShot(se_clip);
			PinupMain.pinnup_num = pin_num;
		}
	}
}
