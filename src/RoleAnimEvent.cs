using UnityEngine;

/// <summary>
/// On the root of each hero model: what RoleLogic takes from the model, and the receivers of the
/// hero's animation events. m_bKilling is true between the attack start and end events,
/// m_bKillingWithWave between the wave start and end events; the hit frame strikes the nearest
/// monster and the reaper, and the clip end is passed on to RoleControl.
/// </summary>
public class RoleAnimEvent : MonoBehaviour {

	public Renderer[] m_HeroRenderers;
	public RoleAnimEvent m_RoleAnimEvent;
	public GameObject m_LaserEffect;
	public Transform m_RolePosObj;

	public bool m_bKilling;
	public bool m_bKillingWithWave;

	public void _event_Attack_Start()
	{
		m_bKilling = true;
	}

	public void _event_Attack_End()
	{
		m_bKilling = false;
	}

	public void _event_Wave_Start()
	{
		m_bKillingWithWave = true;
	}

	public void _event_Wave_End()
	{
		m_bKillingWithWave = false;
	}

	//攻击判定帧: attack1 至 attack3 的攻击力为 Common.HeroAttackPower
	public void _event_Attack_Hit()
	{
		MonsterManager.m_pIns.AttackMonster();

		for (int i = 0; i < Common.HeroAttackPower.Length; ++i)
		{
			if (RoleControl.m_pIns.m_animation.IsPlaying("attack" + (i + 1)))
			{
				DeathLogic.m_pIns.ProcessBeAttackMsg(Common.HeroAttackPower[i]);
				return;
			}
		}
	}

	public void _event_Animation_End()
	{
		RoleControl.m_pIns._event_Animation_End();
	}
}
