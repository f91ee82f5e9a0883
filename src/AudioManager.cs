using UnityEngine;

/// <summary>
/// Music and sound switches from the options, and the pause of all audio (losing focus pauses it).
/// </summary>
public class AudioManager : MonoBehaviour {

	public static AudioManager m_pIns = null;

	public AudioSource m_MusicSource;
	public AudioSource[] m_SoundSources;

	void Awake ()
	{
		m_pIns = this;
	}

	public void SetPause(bool bPause)
	{
		AudioListener.pause = bPause;
	}

	public void UpdateMusicVolume(int enable)
	{
		m_MusicSource.mute = (enable == Common.ProfileFalse);
	}

	public void UpdateSoundVolume(int enable)
	{
		for (int i = 0; i < m_SoundSources.Length; ++i)
		{
			m_SoundSources[i].mute = (enable == Common.ProfileFalse);
		}
	}

	void OnApplicationFocus(bool focus)
	{
		SetPause(!focus);
	}
}
