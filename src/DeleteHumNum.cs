using UnityEngine;

public class DeleteHumNum : MonoBehaviour {

	[SerializeField]
	private int		digit;
	private UISprite m_spr;

	// Use this for initialization
	void Start () {
		// スプライトコンポーネントを取得
		m_spr = this.gameObject.GetComponent<UISprite>();
	}

	// Update is called once per frame
	void Update () {
		// Picks the sprite "score_N" for the digit at position digit.
		m_spr.spriteName = "score_" + PuzzleMain.DeleteHumNum[digit].ToString();
	}
}
