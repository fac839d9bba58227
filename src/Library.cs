/*
 * Draws one library entry, picking its sprite from library_type and from whether
 * HouseMain.HouseState is 0. Type 2 shows a block that stays hidden until the player's count meets
 * its clear target.
 */
using UnityEngine;

public class Library : MonoBehaviour {

	[SerializeField]
	private int library_type;//0:description, 1:silhouette, 2:block

	[SerializeField]
	private int library_no;//1~5


	private UISprite m_spr;

	// Use this for initialization
	void Start () {
		m_spr = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {

		// Alpha is reset to opaque every frame before the hidden check, so a block shows as soon
		// as its count reaches the target.
		m_spr.color = new Color(1,1,1,1);

		if(HouseMain.HouseState == 0){

			switch(library_type){
			case 0:
				m_spr.spriteName = "pasertxt_1";
				break;
			case 1:
				m_spr.spriteName = "paper_hipsilhouette_1";
				break;
			case 2:
				// In HouseState 0, library_no 1 to 5 reads indices 0 to 4 and shows blocks 1 to 5.
				if(GameData.u_hamster_num[library_no-1] < GameData.HOUSE_CLEAR[library_no-1]){
				m_spr.color = new Color(1,1,1,0);
				}
				m_spr.spriteName = "block_normal_" + library_no.ToString();
				break;
			}

		}else{

			switch(library_type){
			case 0:
				m_spr.spriteName = "papertxt_2";
				break;
			case 1:
				m_spr.spriteName = "paper_hipsilhouette_2";
				break;
			case 2:
				// In any other state, indices 5 to 9 and blocks 6 to 10 are used. For example,
				// library_no 3 reads index 7 and shows block_normal_8.
				if(GameData.u_hamster_num[library_no+4] < GameData.HOUSE_CLEAR[library_no+4]){
					m_spr.color = new Color(1,1,1,0);
				}
				m_spr.spriteName = "block_normal_" + (library_no+5).ToString();
				break;
			}
		}
	}
}
