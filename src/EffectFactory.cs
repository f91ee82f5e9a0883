/*
 * Creates effect instances from prefabs assigned in the Inspector, one field per EFFECT_TYPE. The
 * public static m_pInstance is set in Awake so that callers such as DeathLogic can create effects
 * anywhere. Each call instantiates a new copy at the given position and rotation, and the switch
 * maps each type to its matching prefab.
 */
using UnityEngine;

public class EffectFactory : MonoBehaviour {
	
	public GameObject EffectBlood;
	public GameObject EffectPick;
	public GameObject EffectHIT;
	public GameObject EffectRevive;
	public GameObject EffectDeathHurt;
	public GameObject EffectDeathDie;
	public GameObject EffectMagicianFire;
	public GameObject EffectMagicianIce;
	public GameObject EffectMagicianHoly;
	public GameObject EffectDoorBroken;
	
	
	//Object singleton
	public static EffectFactory		m_pInstance = null;
	
	//----------------------------------awake---------------------------------//
	void Awake()
	{
		m_pInstance = this;
		
	}
	
	public GameObject CreateEffect(EFFECT_TYPE EffectType)
	{
		// Without a placement, the effect is created at the world origin with no rotation.
		return CreateEffect(EffectType , Vector3.zero , Quaternion.identity);
	}
	
	public GameObject CreateEffect(EFFECT_TYPE EffectType, Vector3 position, Quaternion rotation)
	{
		switch(EffectType)
		{
		case EFFECT_TYPE.EFFECT_BLOOD:
			return (GameObject)Instantiate(EffectBlood,position,rotation);
		
		case EFFECT_TYPE.EFFECT_PICK:
			return (GameObject)Instantiate(EffectPick,position,rotation);
			
		case EFFECT_TYPE.EFFECT_HIT:
			return (GameObject)Instantiate(EffectHIT, position, rotation);
			
		case EFFECT_TYPE.EFFECT_REVIVE:
			return (GameObject)Instantiate(EffectRevive, position, rotation);
			
		case EFFECT_TYPE.EFFECT_DEATH_HURT:
			return (GameObject)Instantiate(EffectDeathHurt, position, rotation);
			
		case EFFECT_TYPE.EFFECT_DEATH_DIE:
			return (GameObject)Instantiate(EffectDeathDie, position, rotation);
			
		case EFFECT_TYPE.EFFECT_MAGICIAN_FIRE:
			return (GameObject)Instantiate(EffectMagicianFire, position, rotation);
		
		case EFFECT_TYPE.EFFECT_MAGICIAN_ICE:
			return (GameObject)Instantiate(EffectMagicianIce, position, rotation);
			
		case EFFECT_TYPE.EFFECT_MAGICIAN_HOLY:
			return (GameObject)Instantiate(EffectMagicianHoly, position, rotation);
			
		case EFFECT_TYPE.EFFECT_DOOR_BROKEN:
			return (GameObject)Instantiate(EffectDoorBroken, position, rotation);
		}
		// A type with no case here gets null, so callers must handle a missing effect.
		return null;
	}
	
	
}
