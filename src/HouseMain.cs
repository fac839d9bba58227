/*
 * Holds the house screen's shared state: static fields read by every HouseHamster, a one-time
 * interstitial ad that holds taps back for about a second, and a celebration sequence once all ten
 * completion flags are set. Start resets the statics, because C# statics outlive the scene. Update
 * then advances the ad gate and the celebration counter frame by frame, and finally marks
 * completion, logs an analytics event and saves.
 */
using UnityEngine;

public class HouseMain : MonoBehaviour {
	/**************************
		変数宣言
	**************************/
	public static int HouseState;		    //ハウスの画面の種類（0：図鑑 1：パズル）
    /// <summary>
    /// 0 means idle, 1 and 2 are the two timed stages; any non-zero value blocks hamster taps.
    /// </summary>
    public static int Celebration;          //ハムが全部見つかった時の演出用
    public static int DictionaryNumber;     //図鑑の選んでいるハム番号
    public static bool DictionaryFlag;      //図鑑の開閉フラグ
    public static bool m_click_flag;        //画面の準備ができてクリックできるようになるか

    /// <summary>
    /// Frame counter shared by both celebration stages and reset between them.
    /// </summary>
    private int m_time;                     //一定時間を過ぎてから図鑑に送るため
	/// <summary>
	/// Set once the interstitial has been requested, so it is shown only once per Start.
	/// </summary>
	private bool m_nend_flag;
	private bool m_next_flag;
	private float m_next_time;



	/**************************
		Start関数
	**************************/

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start () {

		m_nend_flag = false;
		m_next_flag = false;
		m_click_flag = false;
		m_next_time = 0;
        m_time = 0;

		//場所とフラグ初期化し
        HouseState = 0;
        Celebration = 0;
        DictionaryFlag = false;
	}



	/**************************
		Update関数
	**************************/

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
		// Checked before the ad block, so taps open at least one frame and about one second after
		// Show is called.
		if( m_click_flag == false && m_nend_flag == true && m_next_time < Time.time){
			m_click_flag = true;
		}

		if (FadeSceneChange.m_fade_tex.alpha == 0 && m_nend_flag == false ){
			NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();
			m_nend_flag = true;
			m_next_time = Time.time + 1.0f;
		}


        /**************************
            全部クリアで演出
        **************************/
        if (GameData.u_all_comp == 0 && Celebration == 0)
        {
            Celebration = 0;
            int s = 0;
            // s becomes 1 if any of the ten flags is still 0; only when all ten are non-zero does
            // the celebration begin, with HouseState forced to 0.
            for (int i = 0; i < 10; i++)
            {
                if (GameData.u_comp_flag[i] == 0)
                    s = 1;
            }
            if (s == 0)
            {
                HouseState = 0;
                Celebration = 1;
            }
        }
        if (Celebration == 1 && GameData.u_all_comp == 0)
        {
            m_time++;
            // Since the test is m_time > 120, stage 1 lasts 121 frames, and stage 2 then waits 11
            // more.
            if (m_time > 120)
            {
                m_time = 0;
                Celebration = 2;
            }
        }

        if (Celebration == 2 && GameData.u_all_comp == 0)
        {
            m_time++;
            if (m_time > 10)
            {
                // Setting u_all_comp to 1 stops all three celebration blocks, so the event is
                // logged and data saved only once.
                GameData.u_all_comp = 1;

		GoogleAnalyticsV3.instance.DispatchHits ();
		GoogleAnalyticsV3.instance.StartSession ();
		GoogleAnalyticsV3.instance.LogEvent (new EventHitBuilder ()
		                                     .SetEventCategory ( "Comp" )
		                                     .SetEventAction ( "AllHum" )
		                                     .SetEventLabel ( "Hamketsu" )
		                                     .SetEventValue ( 4 )
		                                     );

                GameData.GameDataSave();
            }
        }

    }
}
