using UnityEngine;

public class GagePlus : MonoBehaviour {
	
	[SerializeField]
	private AudioClip se_clipA;
	[SerializeField]
	private AudioClip se_clipB;
	[SerializeField]
	private AudioSource se_source;
	
	public int	Hum_num;	// 紐づけ移動対象
	public int	se_num;		// SE番号
	
	private int m_times;
	
	
	// Use this for initialization
	void Start () {
		// SE再生
		if(se_num == 0)
		{
			// se_num 0 plays clip A; any other value plays clip B.
			se_source.PlayOneShot(se_clipA);
		}
		else
		{
			se_source.PlayOneShot(se_clipB);
		}
		m_times = 0;
	}
	
	// Update is called once per frame
	void Update () {
		m_times++;
		// After 40 frames this sets the shake counter to 30 again every frame, so the shake keeps
		// going while this object exists.
		if(m_times > 40)
		{
			PuzzleMain.m_gage_move[Hum_num] = 30;
		}
		
	}
}
