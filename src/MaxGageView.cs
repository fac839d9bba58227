/*
 * Shows the full-gauge overlay chosen by PuzzleMain.MantanState. It picks the hamster picture and
 * name from the static ViewHum and blinks the background each frame. States 1, 2 and 3 show the
 * welcome, the congratulations and the house button in turn, each over the filter and background.
 */
using UnityEngine;

public class MaxGageView : MonoBehaviour {
	
	// オブジェクト追加
	[SerializeField]
	private GameObject	obj_filter;		// 暗くする奴
	[SerializeField]
	private GameObject	obj_back;		// 栗の背景
	[SerializeField]
	private GameObject	obj_congratulations;		// おめでとうございます
	[SerializeField]
	private GameObject	obj_omukae;				// ようこそハムスターの城へ
	[SerializeField]
	private GameObject	obj_house_button;				// ハウスに戻るボタン
	[SerializeField]
	private GameObject	obj_hum;				// ハムスターちゃん
	[SerializeField]
	private GameObject	obj_hum_name;				// ハムスターの名前
	
	/// <summary>
	/// Sprite names use ViewHum plus one, so 0 selects gauge_tume_1 and omukae_hamname_1. Start
	/// resets it to 0.
	/// </summary>
	static public int	ViewHum;		// 本日のキャラクター
	private int			m_time;		// 点滅制御
	
	// Use this for initialization
	void Start () {
		ViewHum = 0;
		m_time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		m_time++;
		// Same blink as the letter overlay: mantan_1 for frames 1–9, mantan_2 for frames 10–21,
		// then the counter restarts.
		if(m_time < 10)
		{
			obj_back.GetComponent<UISprite>().spriteName = "mantan_1";
		}
		else
		{
			obj_back.GetComponent<UISprite>().spriteName = "mantan_2";
		}
		if(m_time > 20)
		{
			m_time = 0;
		}

		obj_hum.GetComponent<UISprite>().spriteName = "gauge_tume_" + (ViewHum+1).ToString();
		obj_hum_name.GetComponent<UISprite>().spriteName = "omukae_hamname_" + (ViewHum+1).ToString();
		
		// State 0 hides everything, including the background and filter. Other values change
		// nothing.
		switch (PuzzleMain.MantanState) {
		case 0:
			obj_filter.SetActive(false);
			obj_back.SetActive(false);
			obj_congratulations.SetActive(false);
			obj_omukae.SetActive (false);
			obj_house_button.SetActive(false);
			break;
		case 1:
			obj_filter.SetActive(true);
			obj_back.SetActive(true);
			obj_congratulations.SetActive(false);
			obj_omukae.SetActive (true);
			obj_house_button.SetActive(false);
			break;
		case 2:
			obj_filter.SetActive(true);
			obj_back.SetActive(true);
			obj_congratulations.SetActive(true);
			obj_omukae.SetActive(false);
			obj_house_button.SetActive (false);
			break;
		case 3:
			obj_filter.SetActive(true);
			obj_back.SetActive(true);
			obj_congratulations.SetActive(false);
			obj_omukae.SetActive(false);
			obj_house_button.SetActive(true);
			break;
		}
	}
}
