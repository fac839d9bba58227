/*
 * Draws one grid cell. Every frame it reads PuzzleMain.BlockDisplay and BlockRibbonDisplay at its
 * ROW and COLUMN to decide whether the sprite and ribbon are visible. Now and then it plays a
 * short two-frame idle animation.
 */
using UnityEngine;

public class BlockView : MonoBehaviour {

	[SerializeField]
	private GameObject obj_ribbon;

	public int ROW;
	public int COLUMN;
	public int num;

	private UISprite Spr;

	private float Fall;
	private int Actiontime;
	private int Acrionflag;
	private short SwingFlag;

	private float MoveSpeed;
	private int MoveRange;

	private int RoalInterval;


	// Use this for initialization
	void Start () {
		Spr = gameObject.GetComponent<UISprite>();
		// The sprite starts invisible, and the first Update sets its real alpha from BlockDisplay.
		Spr.color = new Color(1, 1, 1, 0);
		SwingFlag = 0;
		Acrionflag = 0;
		// A random start of 0 to 2 staggers neighbouring blocks so their 40-frame cycles do not
		// line up.
		Actiontime = Random.Range(0, 3);

		MoveSpeed = 2.0f;
		MoveRange = 3;

		RoalInterval = 5;
	}

	// Update is called once per frame
	void Update () {
		Actiontime++;

		if(PuzzleMain.BlockRibbonDisplay[ROW,COLUMN] == 1){
			obj_ribbon.SetActive(true);
		}else{
			obj_ribbon.SetActive(false);
		}

		if(PuzzleMain.BlockDisplay[ROW,COLUMN] == 0){//非表示
			Spr.color = new Color(1, 1, 1, 0);
		}else{//表示
			Spr.color = new Color(1, 1, 1, 1);
		}

		// Every RoalInterval*8 frames, 40 at the default of 5, a new Acrionflag is drawn from 0 to
		// 9. Only 1 starts the animation, a one-in-ten chance per cycle.
		if(Actiontime >= RoalInterval*8){
			Acrionflag = Random.Range(0, 10);
			Actiontime = 0;
			SwingFlag = 0;
		}

		if(Acrionflag == 1){
			// With an interval of 5, frame 1 is shown at ticks 5, 15 and 25 and frame 2 at ticks
			// 10, 20 and 30. The block returns to normal at tick 35.
			if(Actiontime == RoalInterval*1 || Actiontime == RoalInterval*3 || Actiontime == RoalInterval*5	){
				Spr.spriteName = "block_anime_1_"+num.ToString();
			}
			if(Actiontime == RoalInterval*2 || Actiontime == RoalInterval*4 || Actiontime == RoalInterval*6	){
				Spr.spriteName = "block_anime_2_"+num.ToString();
			}
			if(Actiontime >= RoalInterval*7){
				Acrionflag = 0;	
			}
		}else{
			// When not animating, the normal sprite is set every frame, which also clears any
			// leftover animation frame.
			Spr.spriteName = "block_normal_"+num.ToString();
		}
	}

}
