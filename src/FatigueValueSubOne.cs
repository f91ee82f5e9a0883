/*
 * Plays a one-shot animation on its object, then hides the object again after 0.5 seconds and
 * resets its timer. While the object is active and the timer is in the last 0.1 seconds before
 * hiding, Update calls FatigueValueControl.m_pIns.GameLifeShow on each frame. Awake publishes the
 * instance through m_pIns.
 */
using UnityEngine;

public class FatigueValueSubOne : MonoBehaviour {

    public static FatigueValueSubOne m_pIns = null;
 
	void Awake () {
        m_pIns = this;
	}
 
    float m_WaitTime;
    float m_AnimTimeSpan = 0.5f;
	void Update () {
        if (gameObject.active)
        {
            m_WaitTime += Time.deltaTime;

            if (m_WaitTime >= m_AnimTimeSpan)
            {
                gameObject.SetActive(false);

                m_WaitTime = 0.0f;
            }

            if (m_WaitTime >= m_AnimTimeSpan - 0.1f)
            {
                FatigueValueControl.m_pIns.GameLifeShow();
            }
        }
	}

    public void PlayAnimation()
    {
        gameObject.animation.wrapMode = WrapMode.Once;
        gameObject.animation.Play("FatigueSubOnePlay");
    }

}
