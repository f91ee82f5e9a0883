/*
 * Finds the clip by a linear name search, then the first source not playing; when all are busy,
 * the first source is reused and its clip is cut off. An unknown name only logs a warning.
 */
using UnityEngine;

/// <summary>
/// Plays the named sound clips, each on the first free source.
/// </summary>
public class SoundController : MonoBehaviour {

	public static SoundController m_pIns = null;

	public AudioClip[] m_Sounds;
	public AudioSource[] m_Sources;

	void Awake ()
	{
		m_pIns = this;
	}

	public void PlaySoundByName(string name)
	{
		AudioClip clip = null;
		for (int i = 0; i < m_Sounds.Length; ++i)
		{
			if (m_Sounds[i].name == name)
			{
				clip = m_Sounds[i];
				break;
			}
		}
		if (clip == null)
		{
			Debug.LogWarning("PlaySoundByName: no sound " + name);
			return;
		}

		AudioSource source = m_Sources[0];
		for (int i = 0; i < m_Sources.Length; ++i)
		{
			if (!m_Sources[i].isPlaying)
			{
				source = m_Sources[i];
				break;
			}
		}
		source.clip = clip;
		source.Play();
	}
}
