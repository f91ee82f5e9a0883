/*
 * Runs the tutorial as a small state machine. ResetAllTutorial sets PREPARE and hides the tips,
 * and StartTutorial sets DOING when m_Enable is on. ProcessMessage shows a tip, or marks a hero
 * death as FAILD and a reaper death as FINISH. Update counts down each tip; when the time runs out
 * it hides every tip and returns a FAILD run to DOING. While DOING, Update asks DeathLogic to
 * start the hunt once SceneBuilder's current road is the one at m_HuntingRoadIndex, and keeps
 * asking until m_bEnableDeathAppear is set.
 */
using UnityEngine;

/// <summary>
/// The tutorial run: the RoadID_Tutorial_* roads in order (turns, a block to jump, gaps, monsters),
/// tips before turns and blocks, and at last the reaper to fight. When the reaper has been driven
/// off the tutorial switches itself off.
/// </summary>
public class TutorialManager : MonoBehaviour {

	public static TutorialManager m_pIns = null;

	public bool m_Enable = true;

	public GameObject m_TipUp;
	public GameObject m_TipLeft;
	public GameObject m_TipRight;
	public GameObject m_TipRevive;
	public float m_TipTime = 2.0f;
	//死神出现的路段序号
	public int m_HuntingRoadIndex = 7;

	private TUTORIAL_STATE m_State = TUTORIAL_STATE.DISACTIVE;
	private bool m_bEnableDeathAppear = false;
	private float m_TipTimer = 0.0f;

	/// <summary>
	/// Nine roads, indices 0 to 8; with the default m_HuntingRoadIndex of 7 the hunt starts on
	/// RoadID_Tutorial_22.
	/// </summary>
	private RoadID[] m_RoadList = {
		RoadID.RoadID_Tutorial_01,
		RoadID.RoadID_Tutorial_04,
		RoadID.RoadID_Tutorial_07,
		RoadID.RoadID_Tutorial_10,
		RoadID.RoadID_Tutorial_13,
		RoadID.RoadID_Tutorial_16,
		RoadID.RoadID_Tutorial_19,
		RoadID.RoadID_Tutorial_22,
		RoadID.RoadID_Tutorial_25,
	};

	void Awake ()
	{
		m_pIns = this;
	}

	public void StartTutorial()
	{
		if (!m_Enable)
		{
			return;
		}
		m_State = TUTORIAL_STATE.DOING;
	}

	public void ResetAllTutorial()
	{
		m_State = TUTORIAL_STATE.PREPARE;
		m_bEnableDeathAppear = false;
		ShowTip(null);
	}

	public RoadID GetRoadIDByIndex(int index)
	{
		// Out-of-range indices clamp to the ends: -1 gives RoadID_Tutorial_01, and 9 or more gives
		// RoadID_Tutorial_25.
		return m_RoadList[Mathf.Clamp(index, 0, m_RoadList.Length - 1)];
	}

	//最后一段教程路之后仍然接最后一段
	public RoadID GetNextRoadID(RoadID id)
	{
		// An id that is not in the list gives -1 here, so the result is index 0, the first road.
		int index = System.Array.IndexOf(m_RoadList, id);
		return GetRoadIDByIndex(index + 1);
	}

	public void SetEnableDeathAppear(bool able)
	{
		m_bEnableDeathAppear = able;
	}

	public bool GetEnableDeathAppear()
	{
		return m_bEnableDeathAppear;
	}

	public void ProcessMessage(TUTORIAL_MESSAGE msg)
	{
		if (!m_Enable)
		{
			return;
		}
		switch (msg)
		{
		case TUTORIAL_MESSAGE.SHOW_TIP_UP:
			ShowTip(m_TipUp);
			break;
		case TUTORIAL_MESSAGE.SHOW_TIP_LEFT:
			ShowTip(m_TipLeft);
			break;
		case TUTORIAL_MESSAGE.SHOW_TIP_RIGHT:
			ShowTip(m_TipRight);
			break;
		case TUTORIAL_MESSAGE.HERO_DIE:
			m_State = TUTORIAL_STATE.FAILD;
			ShowTip(m_TipRevive);
			break;
		case TUTORIAL_MESSAGE.DEATH_DIE:
			m_State = TUTORIAL_STATE.FINISH;
			ShowTip(null);
			DeathLogic.m_pIns.FnishTutorialHunting();
			GameUIController.m_pIns._invoke_DisableTutorialNotManually();
			break;
		}
	}

	void ShowTip(GameObject tip)
	{
		// With null every tip hides, but the timer still restarts, so it runs out again m_TipTime
		// seconds later.
		m_TipUp.active = (tip == m_TipUp);
		m_TipLeft.active = (tip == m_TipLeft);
		m_TipRight.active = (tip == m_TipRight);
		m_TipRevive.active = (tip == m_TipRevive);
		m_TipTimer = m_TipTime;
	}

	void Update ()
	{
		if (m_TipTimer > 0)
		{
			m_TipTimer -= Time.deltaTime;
			if (m_TipTimer <= 0)
			{
				ShowTip(null);
				if (m_State == TUTORIAL_STATE.FAILD)
				{
					m_State = TUTORIAL_STATE.DOING;
				}
			}
		}

		if (!m_Enable || m_State != TUTORIAL_STATE.DOING || m_bEnableDeathAppear)
		{
			return;
		}
		if (SceneBuilder.m_pIns.m_CurrentRoad.m_ID == m_RoadList[m_HuntingRoadIndex])
		{
			DeathLogic.m_pIns.StartTutorialHunting();
		}
	}
}
