using UnityEngine;

/// <summary>
/// The house screen's page and close buttons. Mode 0 shows the first page (hamsters 1–5), 1 the
/// second (hamsters 6–10), and 2 closes the encyclopedia so that another hamster can be opened.
/// </summary>
public class PageButton : MonoBehaviour {

	[SerializeField]
	private int mode;

	void OnClick(){
		// Clicks are ignored while a fade is running or while the fade overlay is still visible.
		if (!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0) {
			switch(mode){
			case 0:
			case 1:
				HouseMain.HouseState = mode;
				break;
			case 2:
				HouseMain.DictionaryFlag = false;
				break;
			}
		}
	}
}
