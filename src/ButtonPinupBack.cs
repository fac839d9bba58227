/*
 * Handles a back button that is shown at 1.2 scale while pressed. On click it either clears
 * SnsCamera.ss_frag or, if that flag is not set, plays a sound and changes to scene_name.
 */
using UnityEngine;

public class ButtonPinupBack : MonoBehaviour {

	[SerializeField]
	private string scene_name;

	[SerializeField]
	private AudioClip se_clip;//SEの再生を行う

	[SerializeField]
	private AudioSource se_source;	//SEの再生を行うソース

	private bool m_push_flag;//押されているかどうか

	// Use this for initialization
	void Start () {
		m_push_flag = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_push_flag){
			this.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		}else{
			this.transform.localScale = new Vector3(1,1,1);
		}
		
	}
	
	void OnPress(bool isDown)
	{
		// Press state is only updated while no fade is active and the fade texture is fully
		// transparent.
		if(!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0){
			if (isDown){
				m_push_flag = true;
			}else{
				m_push_flag = false;
			}
		}
	}

	void OnClick(){
		if(!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0){
			// If ss_frag is set, the click only clears it, so a second click is needed to leave
			// the scene.
			if(SnsCamera.ss_frag){
				SnsCamera.ss_frag = false;	
			}else{
				FadeSceneChange.SceneCange(scene_name);
				se_source.PlayOneShot(se_clip);
			}
		}
	}
}
