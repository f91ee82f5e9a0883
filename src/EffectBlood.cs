/*
 * Sets its blood type and name, then destroys its own GameObject once more than 3 seconds of
 * effect time have passed.
 */
using UnityEngine;

public class EffectBlood : EffectBase {
	
	private float 		m_EffectLastingTime = 3.0f;
	
	public override void StartEffect()
	{
		m_EffectType = EFFECT_TYPE.EFFECT_BLOOD;
		m_EffectName = "EffectBlood";
	}
	
	public override void UpdateEffect()
	{
		if(m_EffectLastingTime < m_CurrentEffectTime)
		{
			Remove();
		}
	}
	
	public override void EndEffect()
	{
		Destroy(this.gameObject);
	}
	
	public override void ProcessAnimEvent()
	{
		
	}
}
