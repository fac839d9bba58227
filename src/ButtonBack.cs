/*
 * Makes a button pulse in size and, on click, load scene_name through FadeSceneChange and play a
 * sound effect. Presses and clicks only count when no fade is running and GameState is 1 or 2.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour {

	[SerializeField]
	private string scene_name;

	[SerializeField]
	private float move_speed;

	[SerializeField]
	private float max_size;

	[SerializeField]
	private AudioClip se_clip;//SEの再生を行う

	[SerializeField]
	private AudioSource se_source;	//SEの再生を行うソース

	/// <summary>
	/// Offset added to the starting scale's x axis; m_width_scale goes to y. Both always change
	/// together.
	/// </summary>
	private float m_height_scale;
	private float m_width_scale;
	/// <summary>
	/// False while the pulse grows and true while it shrinks.
	/// </summary>
	private bool m_move_flag;
	private bool m_push_flag;
	/// <summary>
	/// The starting scale is captured in Start, and the pulse offsets are added to it rather than
	/// stacked on the current scale.
	/// </summary>
	private Vector3 m_scale;

	///<summary>
	///開始時に呼ばれる
	///</summary>
	void Start () {
		m_height_scale = 0;
		m_width_scale = 0;
		m_move_flag = false;
		m_push_flag = false;
		m_scale = this.gameObject.transform.localScale;
	}
	
	///<summary>
	///一定時間ごとに呼ばれる
	///</summary>
	void Update () {
		if(!m_move_flag){
			// The offset rises by move_speed each frame until it reaches max_size/2, then falls
			// back to 0 or below. For example, move_speed 0.01 and max_size 0.2 give a 10-frame
			// rise and a 10-frame fall.
			m_height_scale += move_speed;
			m_width_scale += move_speed;

			if(m_height_scale >= max_size/2){
				m_move_flag = true;
			}
		}else{
			m_height_scale -= move_speed;
			m_width_scale -= move_speed;

			if(m_height_scale <= 0){
				m_move_flag = false;
			}
		}

		// While held, the offset is pinned to the full max_size, twice the pulse peak. After
		// release, the pulse carries on from that value.
		if(m_push_flag){
			m_height_scale = max_size;
			m_width_scale = max_size;
		}

		this.transform.localScale = new Vector3(m_scale.x + m_height_scale, m_scale.y + m_width_scale, m_scale.z);
	}
	
	/// <summary>
	/// タッチされた瞬間に起こるイベントを設定
	/// </summary>
	/// <param name="isDown"></param>
	void OnPress(bool isDown)
	{
		if(!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0){
			if(PuzzleMain.GameState == 2 || PuzzleMain.GameState == 1){
				if (isDown){
					m_push_flag = true;
				}else{
					m_push_flag = false;
				}
			}
		}
	}

	/// <summary>
	/// タッチされた時
	/// </summary>
	void OnClick(){

		if(!FadeSceneChange.m_fade_flag && FadeSceneChange.m_fade_tex.alpha == 0){
			if(PuzzleMain.GameState == 2 || PuzzleMain.GameState == 1){
				// The scene change is requested before the sound effect is played.
				FadeSceneChange.SceneCange(scene_name);
				se_source.PlayOneShot(se_clip);
			}
		}
	}
}
