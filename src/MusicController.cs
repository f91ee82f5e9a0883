using UnityEngine;

/// <summary>
/// Plays the background music by index (Common.MUSIC_TYPE; 3 is the reaper's music), looping.
/// Its object is tagged "MusicController".
/// </summary>
public class MusicController : MonoBehaviour {

	public static MusicController m_pIns = null;

	public AudioClip[] m_Musics;
	public AudioSource m_Source;

	void Awake ()
	{
		m_pIns = this;
	}

	public void PlayMusicByIndex(int index)
	{
		if (index < 0 || index >= m_Musics.Length)
		{
			Debug.LogWarning("PlayMusicByIndex: no music " + index);
			return;
		}
		if (m_Source.clip == m_Musics[index] && m_Source.isPlaying)
		{
			return;
		}
		m_Source.clip = m_Musics[index];
		m_Source.loop = true;
		m_Source.Play();
	}
}
