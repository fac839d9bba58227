using UnityEngine;

public class Seed : MonoBehaviour {

	[SerializeField]
	private int seed_num;
	private UISprite m_spr;

	// Use this for initialization
	void Start () {
		m_spr = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// The sprite is visible only while the player holds at least seed_num seeds; alpha 0 hides
		// it.
		if(GameData.u_seed_num >= seed_num){
			m_spr.color = new Color(1,1,1,1);
		} else {
			m_spr.color = new Color(1,1,1,0);
		}
	}
}
