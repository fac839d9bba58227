/*
 * Opens a store page on click, but only when no scene fade is active and the fade texture is fully
 * transparent. Update destroys the object on the first frame it runs.
 */
using UnityEngine;

public class AppJump : MonoBehaviour {

	void Update () {
		Destroy(this.gameObject);
	}

	void OnClick(){
		if(!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0){
			//itunesストアへ
			Application.OpenURL("https://itunes.apple.com/us/app/ji-sheng-maoojisan/id943701394");
		}
	}
}
