using UnityEngine;

/// <summary>
/// The start gate and the run-up road the hero runs out of (from Common.START_POS to the first
/// road). The door breaks when a run starts.
/// </summary>
public class SceneStartObj : MonoBehaviour {

	public static SceneStartObj m_pIns = null;

	public GameObject m_FirstRoad;
	public GameObject m_Door;

	void Awake ()
	{
		m_pIns = this;
	}

	public void SetActive(bool able)
	{
		gameObject.SetActiveRecursively(able);
	}

	public void SetFirstRoadActive(bool able)
	{
		m_FirstRoad.SetActiveRecursively(able);
	}

	public void PlayAnimDoorBreak()
	{
		m_Door.animation.Play("DoorBreak");
	}

	public void ResetAnimDoorBreak()
	{
		m_Door.animation.Stop();
	}
}
