/*
 * Turns a press and release on the puzzle panel into a grid cell and a swipe direction, published
 * in static fields. A press stores the touched cell in Lock. A release at least 50 panel units
 * away sets Row or Column to the neighbouring cell, VectNum to the direction and ChangeFlag to
 * true. While neither is pending, Update resets Lock to 100,100.
 */
using UnityEngine;

public class Tap : MonoBehaviour {

	// パズルパネルを指定。
	public GameObject ObjPanel;
	public Camera CamNGUI;							// NGUI３Ｄ空間を表示しているカメラを指定。
	public static int[] Lock;						// タッチ座標
	public static bool ChangeFlag;					// スライド動作終了フラグ
	public static short VectNum;					// 移動結果
	Vector3 StartPos;
	Vector3 EndPos;
	bool TapFlag = false;
	Vector3 Worldpos;
	public static int Row;	// x軸
	public static int Column;	// y軸
	int ChangeBlock;

	// Use this for initialization
	void Start () {
		Lock = new int[]{ 100, 100 };
		TapFlag = false;
		StartPos = new Vector3(0.0f, 0.0f, 0.0f);
		EndPos = new Vector3(0.0f, 0.0f, 0.0f);
		Worldpos = new Vector3(0.0f, 0.0f, 0.0f);
		Row = 0;
		Column = 0;
		ChangeFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!ChangeFlag && !TapFlag){
			Lock = new int[]{ 100, 100 };
		}
	}

	/// スワイプ判定
	void OnPress (bool isDown) {
		if(PuzzleMain.GameState == 2 && !ChangeFlag){
			// タッチした位置の取得
			if(Input.touchCount > 0){
				Worldpos = CamNGUI.ScreenToWorldPoint(Input.GetTouch(0).position);
			} else {
				Worldpos = CamNGUI.ScreenToWorldPoint(Input.mousePosition);
			}

			// パネルをタッチして押されたときとき
			if(TapFlag == false && isDown == true){
				TapFlag = true;
				StartPos = ObjPanel.transform.InverseTransformPoint(Worldpos);
				// Cells are 100 wide from x=-300 and 80 tall, counting down from y=410. For
				// example, x=-150, y=300 gives Row 1, Column 1.
				Row = (int)Mathf.Floor((StartPos.x - (-300.0f)) / 100.0f);
				Column = (int)Mathf.Floor(((StartPos.y - 410.0f) / 80.0f) * -1.0f);
				if(Row < 6 && Column < 8){
					Lock = new int[]{ Row, Column };
				} else {
					TapFlag = false;
				}
			// スワイプしたとき
			} else if(TapFlag == true && isDown == false){
				TapFlag = false;
				EndPos = ObjPanel.transform.InverseTransformPoint(Worldpos);
				float distance = Vector3.Distance(StartPos,EndPos);
				// 小さな移動の場合、何もしない
				if(distance >= 50.0f && PuzzleMain.GameState == 2){
					// Atan2 takes x before y, so the angle runs clockwise from up: 90 is right,
					// 180 down, 270 left.
					float rad = Mathf.Atan2 (EndPos.x - StartPos.x, EndPos.y - StartPos.y);
					float angle = rad * 180.0f / Mathf.PI;
					if (angle < 0){
						angle += 360.0f;
					}

					// Each branch covers a 45-degree sector and fires only if the neighbour stays
					// inside the 6-by-8 grid. Diagonal swipes change nothing.
					if(angle <= 22.5f + 90.0f && angle>90.0f-22.5f && Lock[0] < 5){
						Row = Lock[0] + 1;
						VectNum = 1;
						ChangeFlag = true;
					} else if(angle <= 22.5f+90.0f*3.0f && angle>90.0f*3.0f-22.5f && Lock[0] > 0){
						Row = Lock[0] - 1;
						VectNum = 2;
						ChangeFlag = true;
					} else if(angle <= 22.5f + 90.0f * 2.0f && angle > 90.0f * 2.0f - 22.5f && Lock[1] < 7){
						Column = Lock[1] + 1;
						VectNum = 3;
						ChangeFlag = true;
					}else if(angle <= 22.5f || angle > 90.0f * 4.0f - 22.5f){
						if(Lock[1] > 0){
							Column = Lock[1] - 1;
							VectNum = 4;
							ChangeFlag = true;
						}
					}
				}
			}
		}
	}
}
