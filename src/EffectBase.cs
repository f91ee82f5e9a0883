/*
 * Base for timed effects: Update adds frame time to m_CurrentEffectTime, Start calls StartEffect,
 * and Remove calls EndEffect, with subclasses supplying the hooks.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour {
	
	public EFFECT_TYPE 	m_EffectType;
	protected float		m_CurrentEffectTime;
	protected string	m_EffectName = "EffectBase";
	
	// Use this for initialization
	void Start () 
	{
		StartEffect();
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_CurrentEffectTime += Time.deltaTime;
		
		UpdateEffect();
	}
	
	public void Remove()
	{
		EndEffect();		
	}
	
	public virtual void StartEffect()
	{
		
	}
	
	public virtual void UpdateEffect()
	{
		
	}
	
	public virtual void EndEffect()
	{
		
	}
	
	public virtual void ProcessAnimEvent()
	{
		
	}
}
