/*
 * Marks itself as the revive effect on start and destroys its own GameObject once more than 3
 * seconds have passed.
 */
using UnityEngine;

public class EffectRevive : EffectBase {

	private float 		m_EffectLastingTime = 3.0f;
	
	public override void StartEffect()
	{
		m_EffectType = EFFECT_TYPE.EFFECT_REVIVE;
		m_EffectName = "EffectRevive";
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
