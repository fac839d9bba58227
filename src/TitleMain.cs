using UnityEngine;

public class TitleMain : MonoBehaviour {

	private bool m_flag;

	// Use this for initialization
	void Start () {
		m_flag = false;
		// The interstitial ad is requested as soon as the title scene starts.
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY","YOUR_NEND_SPOT_ID");	// インタースティシャル広告
	}
	
	// Update is called once per frame
	void Update () {
		// m_flag stays set once a fade has fully cleared.
		if (FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0 && !m_flag) {
			m_flag = true;
		}
	}
}
