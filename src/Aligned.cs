/*
 * Plays a short animation when a matched block is cleared, driven by a frame counter that only
 * counts up. Over frames 3 to 12 it shakes the block sideways while holding it at 0.8 scale, then
 * grows it for three frames. On frame 16 it hides its own sprite and spawns the matched piece, a
 * burst ring, a seed effect and, for non-special blocks, a star. The spawned piece and star get
 * TweenPosition targets, and the piece gets a GagePlus with a slot index and sound number. The
 * object destroys itself on frame 50.
 */
using UnityEngine;

public class Aligned : MonoBehaviour {

	[SerializeField]
	public int num;

	[SerializeField]
	private GameObject aligned;

	[SerializeField]
	private GameObject aligned2;

	[SerializeField]
	private GameObject burst;

	[SerializeField]
	private GameObject seed;

	[SerializeField]
	private GameObject star;

	[SerializeField]
	private GameObject star2;

	/// <summary>
	/// Sound number handed to the spawned piece's GagePlus on frame 16.
	/// </summary>
	public int se_num;

	/// <summary>
	/// Frames elapsed since Start; every stage of the animation is keyed to an exact value or range
	/// of it.
	/// </summary>
	private int Count;

	private UISprite m_spr;
	private UISprite m_ham;
	private GameObject ObjCreate_aligned;
	private GameObject ObjCreate;

	// Use this for initialization
	void Start () {
		Count = 0;
		m_spr = GetComponent<UISprite>();
		// This points at the block's own sprite only until frame 16, when it is replaced by the
		// spawned piece's sprite.
		m_ham = GetComponent<UISprite>();
		ObjCreate_aligned = this.gameObject;
		// ObjCreate still refers to this object on frame 16 when its widget depth is read, so that
		// depth change lands on the block itself.
		ObjCreate = this.gameObject;

		m_spr.spriteName = "block_normal_" + num;
	}
	
	// Update is called once per frame
	void Update () {
		Count++;


		if(Count == 3){
			// The offsets -7, +14, -14 and +7 on frames 3, 6, 9 and 12 add up to zero, so the
			// shake ends where it began.
			this.transform.localPosition = new Vector3(this.transform.localPosition.x-7, this.transform.localPosition.y, this.transform.localPosition.z);
		}
		if(Count == 6){
			this.transform.localPosition = new Vector3(this.transform.localPosition.x+14, this.transform.localPosition.y, this.transform.localPosition.z);
		}
		if(Count == 9){
			this.transform.localPosition = new Vector3(this.transform.localPosition.x-14, this.transform.localPosition.y, this.transform.localPosition.z);
		}
		if(Count == 12){
			this.transform.localPosition = new Vector3(this.transform.localPosition.x+7, this.transform.localPosition.y, this.transform.localPosition.z);
		}

		if(Count <= 12){
			this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}

		// Three steps of 0.06 on frames 13 to 15 take the scale from 0.8 to 0.98.
		if(Count >12&&Count<=15){
			this.transform.localScale = new Vector3(this.transform.localScale.x+0.06f, this.transform.localScale.y+0.06f, this.transform.localScale.z);
		}

		if(Count == 16){

			m_spr.color = new Color(1, 1, 1, 0);

			// Folds num into a slot index 0 to 4: 1 to 5 give num-1, and above 5 gives num-6. For
			// example num 7 gives 1, and the tween target x is -240 + 1*120 = -120.
			int plus_num = num-1;
			if(num > 5){
				plus_num = num-6;
			}


			// A block equal to PuzzleMain.m_game_block[0] spawns aligned2 and scatters up to 100
			// units in x and y. Any other block spawns aligned and flies to its slot at y -320.
			if(num == PuzzleMain.m_game_block[0] ){

				ObjCreate_aligned = Instantiate(aligned2) as GameObject;
			}else{
				ObjCreate_aligned = Instantiate(aligned) as GameObject;
			}

			// GameObject.Find looks the parent up by name on every spawn, so a Panel object must
			// exist in the scene.
			ObjCreate_aligned.transform.parent = GameObject.Find("Panel").transform;
			ObjCreate_aligned.transform.localPosition = this.transform.localPosition;
			ObjCreate_aligned.transform.localScale = new Vector3(1, 1, 1);
				
				TweenPosition tp = ObjCreate_aligned.GetComponent<TweenPosition>();
				tp.from = this.transform.localPosition;

			if(num == PuzzleMain.m_game_block[0] ){
				tp.to = new Vector3(this.transform.localPosition.x + Random.Range(-100, 100), this.transform.localPosition.y + Random.Range(-100, 100), this.transform.localPosition.z);
			}else{
				tp.to = new Vector3(-240+ plus_num*120, -320, 0);
			}
			
			GagePlus gp = ObjCreate_aligned.GetComponent<GagePlus>();
			gp.Hum_num = plus_num;
			gp.se_num = se_num;
			
			// Puts the block itself at depth 50, below the burst ring at 60.
			UIWidget uiw2 = ObjCreate.GetComponent<UIWidget>();
			uiw2.depth = 50;

			ObjCreate = Instantiate(burst) as GameObject;
			ObjCreate.transform.parent = GameObject.Find("Panel").transform;
			ObjCreate.transform.localPosition = this.transform.localPosition;
			ObjCreate.transform.localScale = new Vector3(1,1,1);
			UIWidget uiw = ObjCreate.GetComponent<UIWidget>();
			uiw.depth = 60;


			m_ham = ObjCreate_aligned.GetComponent<UISprite>();


			ObjCreate = Instantiate(seed) as GameObject;
			ObjCreate.transform.parent = GameObject.Find("FrontCamera").transform;
			ObjCreate.transform.localPosition = this.transform.localPosition;
			ObjCreate.transform.localScale = new Vector3(1,1,1);



			// Stars are only spawned for blocks that are not the special block, and star2 replaces
			// star once Combo reaches 4. Either one flies to the same slot as the piece.
			if(num != PuzzleMain.m_game_block[0]){
				if(PuzzleMain.Combo >= 4){
					ObjCreate = Instantiate(star2) as GameObject;
					ObjCreate.transform.parent = GameObject.Find("FrontCamera").transform;
					ObjCreate.transform.localPosition = this.transform.localPosition;
					ObjCreate.transform.localScale = new Vector3(1,1,1);

					tp = ObjCreate.GetComponent<TweenPosition>();
					tp.from = this.transform.localPosition;
					tp.to = new Vector3(-240+ plus_num*120, -320, 0);
				}else{
					ObjCreate = Instantiate(star) as GameObject;
					ObjCreate.transform.parent = GameObject.Find("FrontCamera").transform;
					ObjCreate.transform.localPosition = this.transform.localPosition;
					ObjCreate.transform.localScale = new Vector3(1,1,1);
					
					tp = ObjCreate.GetComponent<TweenPosition>();
					tp.from = this.transform.localPosition;
					tp.to = new Vector3(-240+ plus_num*120, -320, 0);
				}
			}

			// The integer Random.Range excludes its upper bound, so it returns 0 to 3 and one of
			// the four sprite variants is always chosen.
			switch(Random.Range(0, 4)){
			case 0:
				m_ham.spriteName = "aligned_a_" + num.ToString();
				break;
			case 1:
				m_ham.spriteName = "aligned_b_" + num.ToString();
				break;
			case 2:
				m_ham.spriteName = "aligned_c_" + num.ToString();
				break;
			case 3:
				m_ham.spriteName = "aligned_d_" + num.ToString();
				break;
			}
			m_ham.depth = 50;


		}
		// The spawned effects are separate objects, so destroying the block here does not remove
		// them.
		if(Count >= 50){
			Destroy(this.gameObject);
		}
	}


}
