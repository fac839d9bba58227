using UnityEngine;

/// <summary>
/// Sits on each scene's full-screen overlay. Every scene starts dark and fades to clear; SceneCange
/// fades to dark, then loads the named scene.
/// </summary>
public class FadeSceneChange : MonoBehaviour {

	public static bool m_fade_flag;			// フェード中
	public static UIWidget m_fade_tex;		// 今のシーンの暗幕。alpha 0 で透明

	private static string m_next_scene;		// フェード後に読むシーン
	private const float FADE_TIME = 0.5f;	// フェードにかかる秒数

	void Awake () {
		m_fade_tex = GetComponent<UITexture>();
	}

	void Start () {
		m_next_scene = null;
		m_fade_flag = true;
		m_fade_tex.alpha = 1;
	}

	void Update () {
		if(m_next_scene == null){
			// Fading in. It ends at exactly 0, which the buttons compare with.
			m_fade_tex.alpha -= Time.deltaTime / FADE_TIME;
			if(m_fade_tex.alpha <= 0){
				m_fade_tex.alpha = 0;
				m_fade_flag = false;
			}
		}else{
			m_fade_tex.alpha += Time.deltaTime / FADE_TIME;
			if(m_fade_tex.alpha >= 1){
				m_fade_tex.alpha = 1;
				Application.LoadLevel(m_next_scene);
			}
		}
	}

	/// <summary>
	/// Starts a fade to the named scene. A call while a fade runs is ignored.
	/// </summary>
	public static void SceneCange(string name){
		if(m_fade_flag){
			return;
		}
		m_fade_flag = true;
		m_next_scene = name;
	}
}
