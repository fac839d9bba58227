using UnityEngine;

public class ButtonHouse : MonoBehaviour {

	private bool m_push_flag;

	// Use this for initialization
	void Start () {
		m_push_flag = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_push_flag){
			// Shown at 1.2 scale while held, 1 after release.
			this.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		}else{
			this.transform.localScale = new Vector3(1,1,1);
		}
		
	}
	
	void OnPress(bool isDown)
	{
		if (isDown){
			m_push_flag = true;
		}else{
			m_push_flag = false;
		}
	}
	
	/// <summary>
	/// Unlike the other back buttons, this one does not wait for a fade to end.
	/// </summary>
	void OnClick(){
		FadeSceneChange.SceneCange("House");
	}
}
