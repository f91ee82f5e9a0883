/*
 * Marks itself as the hit effect on start and destroys its own GameObject once more than 3 seconds
 * have passed.
 */
using UnityEngine;

public class EffectHit : EffectBase {

	private float 		m_EffectLastingTime = 3.0f;
	
	public override void StartEffect()
	{
		m_EffectType = EFFECT_TYPE.EFFECT_HIT;
		m_EffectName = "EffectHit";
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
