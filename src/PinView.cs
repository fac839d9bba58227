using UnityEngine;

public class PinView : MonoBehaviour {

	private UISprite m_spr;
	// Use this for initialization
	void Start () {
		m_spr = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// A pinnup_num of 0 means no picture is open.
		if(PinupMain.pinnup_num > 0){
			m_spr.color = new Color(1,1,1,1);
			m_spr.spriteName = "pinup_" + PinupMain.pinnup_num.ToString(); 
		}else{
			m_spr.color = new Color(1,1,1,0);
		}
	}

	/// <summary>
	/// Any click on the open picture closes it.
	/// </summary>
	void OnClick(){
		if(PinupMain.pinnup_num > 0){
			PinupMain.pinnup_num = 0;	
		}
	}
}
