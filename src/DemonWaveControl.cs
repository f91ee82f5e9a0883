/*
 * During FixedUpdate, unless the game is paused, reads which attack clip the parent is playing and
 * deals damage to the pursuer while the hero's current animation event allows killing with the
 * wave.
 */
using UnityEngine;

public class DemonWaveControl : MonoBehaviour {
	
	int lastAttackType;
	int currentAttackType;
	
	void FixedUpdate () 
	{
		if(GameUIController.m_pIns.m_PauseGame)
			return;
		Animation allStats = transform.parent.animation;
		if( allStats.IsPlaying("attack1") )
		{
			currentAttackType = 1;
		}
			
		else if( allStats.IsPlaying("attack2") )
		{
			currentAttackType = 2;
		}
			
		else if( allStats.IsPlaying("attack3") )
		{
			currentAttackType = 3;
		}
			
		else 
		{
			currentAttackType = 0;
		}
		
		// attack.
		if(currentAttackType > 0)
		{
			float dis = Vector3.Distance(transform.position, DeathControl.m_pIns.gameObject.transform.position);
			
			
			if(dis < 2.0 && lastAttackType != currentAttackType && RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave)
			{
				// Attack 1 deals 0 damage, attack 2 deals 1 and attack 3 deals 2; lastAttackType
				// lets each clip hit only once.
				DeathLogic.m_pIns.BeAttack(currentAttackType -1 );
				
				lastAttackType = currentAttackType;
			}
		}
		
		// init animation state
		if(!RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave && lastAttackType != 0)
		{
			lastAttackType = 0;
		}
	}
}
