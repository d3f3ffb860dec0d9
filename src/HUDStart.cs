using UnityEngine;

//게임 시작 버튼을 눌렀을때 발생되는 이펙트
public class HUDStart : UIBase {
	AudioSource m_AudioSource;

	
	//오브젝트가 생성될때 Awake()
	void Awake()
	{
		m_AudioSource = this.GetComponent<AudioSource>();
	}

	
	//오브젝트가 파괴될때 호출되는 OnDestroy()
	void OnDestroy()
	{
		m_AudioSource = null;
	}



	public void PlayeSound()
	{
		if(OptionData.Instance.GetPlayFXSound() == true && m_AudioSource != null)
		{
			// Stopping first makes each press restart the clip from its start.
			m_AudioSource.Stop();
			m_AudioSource.Play();
		}
	}
}
