/*
 * Draws one hamster on the house screen and opens its dictionary entry when tapped. Each frame,
 * Update hides the sprite unless the shared HouseMain.HouseState matches library_type and this
 * hamster's saved count has reached its GameData.HOUSE_CLEAR threshold. When shown, the hamster
 * loops between two images. OnClick writes this hamster into the static HouseMain.DictionaryNumber
 * and DictionaryFlag, and Update reads those to swap in a third image.
 */
using UnityEngine;

public class HouseHamster : MonoBehaviour {

    /**************************
    	ここから外部から編集可能
    **************************/
    [SerializeField]
    private int library_type;       //図鑑タイプ
    /// <summary>
    /// Used both as a 1-based index into the GameData arrays (hams_no-1) and as the sprite name
    /// suffix, so it must be at least 1.
    /// </summary>
    [SerializeField]
    private int hams_no;            //ハムスター番号
    /// <summary>
    /// Number of frames each image stays on screen; one full loop lasts change_time*2 frames plus
    /// one reset frame.
    /// </summary>
    [SerializeField]
    private int change_time;        //画像が切り替わる時間
    [SerializeField]
    private AudioClip se_clip;      //音
    [SerializeField]
    private AudioSource se_source;  

    /**************************
    	変数宣言
    **************************/
	private UISprite m_spr;		  //表示したい画像を確保するために必要
	/// <summary>
	/// Start seeds this with 0 to 29 so hamsters on screen don't switch images in step.
	/// </summary>
	private int m_anim_time;	  //時間管理用変数
	private bool m_push_flag;     //タップフラグ


    /**************************
    	Start関数
    **************************/

    /// <summary>
	/// 最初に一度だけ呼ばれる関数
    /// ハムスターの画像初期化などを行います
	/// </summary>
	void Start () {
		//表示したい画像を取得
		m_spr = this.GetComponent<UISprite>();

		//時間をランダムで初期化（動いたときに動きが揃わないため）
		m_anim_time = Random.Range ( 0,30 );

		//ボタンやポインターを押してるかを判定する変数の初期化
		m_push_flag = false;
	}



    /**************************
    	Update関数
    **************************/

	/// <summary>
	/// 毎フレーム呼び出される更新処理
    /// ハムスターが動いているかの判定をします
	/// </summary>
	void Update () {
        //ハムスター見たことないか、画面遷移中だったらリセットしてハムスターを出さない
        if (HouseMain.HouseState != library_type ||
            GameData.u_hamster_num[hams_no-1]< GameData.HOUSE_CLEAR[hams_no-1] )
        {
            // A hidden hamster keeps its counter at 0, so its loop starts again from the normal
            // image once shown; alpha 0 hides it while this script keeps running.
            m_anim_time = 0;
            m_spr.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            //ハムスターが動いてる
            m_anim_time++;
            //change_timeまでは通常画像
            if (m_anim_time < change_time)
            {
                // With change_time 30, counter values 1 to 29 show the normal image, 30 to 59 show
                // anime_1, and at 60 the counter resets while anime_1 stays for that frame.
                m_spr.spriteName = "hamster_normal_" + hams_no.ToString();
                // Resizes the widget to the new sprite's native size, since the images may differ
                // in size.
                m_spr.MakePixelPerfect();
            }
            else if (m_anim_time >= change_time && m_anim_time < change_time * 2)
            {
                m_spr.spriteName = "hamster_anime_1_" + hams_no.ToString();
                m_spr.MakePixelPerfect();
            }
            else
            {
                m_anim_time = 0;
            }
            m_spr.color = new Color(1f, 1f, 1f, 1f);
       }

		// Runs after the loop so it replaces that image while the dictionary is open on this
		// hamster; alpha is left alone, so a hidden hamster stays invisible.
		if( HouseMain.DictionaryNumber == hams_no && 
		    HouseMain.DictionaryFlag == true ){
			m_spr.spriteName = "hamster_anime_2_" + hams_no.ToString();
			m_spr.MakePixelPerfect();
		}
	}



    /**************************
    	NGUI連動
    **************************/
    /// <summary>
	/// ボタンやポインターを押したら呼ばれる
	/// </summary>
	/// <param name="isDown">ボタンやポインターを押してる時か</param>
	void OnPress(bool isDown)
	{
		//図鑑が開かれてない、画面切替中じゃない、演出中じゃない、クリック可能な時だけ
		if (HouseMain.DictionaryFlag       == false && 
		    FadeSceneChange.m_fade_flag    == false && 
		    FadeSceneChange.m_fade_tex.alpha == 0 && 
            HouseMain.Celebration == 0             &&
            HouseMain.m_click_flag == true )
		{
			if( isDown )
                m_push_flag = true;
			else
                m_push_flag = false;
		}
	}

	/// <summary>
	/// ボタンやポインターでクリックしたら呼ばれる
	/// </summary>
	void OnClick()
	{
		//図鑑が開かれてない、画面切替中じゃない、演出中じゃない、クリック可能な時だけ
		if (HouseMain.DictionaryFlag    == false && 
		    FadeSceneChange.m_fade_flag == false && 
		    FadeSceneChange.m_fade_tex.alpha == 0 && 
            HouseMain.Celebration == 0              &&
            HouseMain.m_click_flag == true )
		{
            // The two statics set below are what every hamster's Update reads to pick out the
            // chosen one.
            se_source.PlayOneShot(se_clip);
			//選択しているハムスターをセットして
			//図鑑オープンフラグをオンにする
			HouseMain.DictionaryNumber = hams_no;
			HouseMain.DictionaryFlag = true;

		}
	}
}
