using UnityEngine;

/// <summary>
/// A pick-up item on the road (magnet, dash, treasure, spin): the hero running into it gets it
/// through RoleLogic.AddItem, and it goes back to its pool.
/// </summary>
public class ItemControl : MonoBehaviour {

	public Item_Type m_ItemType;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != RoleControl.m_pIns.gameObject)
		{
			return;
		}
		RoleLogic.m_pIns.AddItem(m_ItemType);
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PICK, transform.position, Quaternion.identity);
		SceneManager.m_pIns.RecycleGameObject(gameObject);
	}
}
