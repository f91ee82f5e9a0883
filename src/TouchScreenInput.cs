using UnityEngine;

/// <summary>
/// The touch layer: a swipe up jumps, a swipe left or right turns, a tap attacks. While a run is on
/// (m_bStart) it hands the commands to the hero and the reaper and updates both every frame.
/// </summary>
public class TouchScreenInput : MonoBehaviour {

	public static TouchScreenInput m_pIns = null;

	public static int attNum = 0;
	public static string debugText = string.Empty;

	public bool m_bStart = false;
	//滑动判定距离(像素)
	public float m_SwipeDistance = 50.0f;

	private Vector2 m_TouchStart;
	private bool m_bTouching = false;
	private ROLE_ACTION m_LastCommand = ROLE_ACTION.ACTION_NONE;

	void Awake ()
	{
		m_pIns = this;
	}

	public void Reset()
	{
		m_bStart = false;
		m_bTouching = false;
		m_LastCommand = ROLE_ACTION.ACTION_NONE;
	}

	//跳跃期间缓存的指令, 下一帧重放
	public void SetLastCommand(ROLE_ACTION act)
	{
		m_LastCommand = act;
	}

	void Update ()
	{
		if (!m_bStart || GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}

		if (m_LastCommand != ROLE_ACTION.ACTION_NONE)
		{
			ROLE_ACTION last = m_LastCommand;
			m_LastCommand = ROLE_ACTION.ACTION_NONE;
			DispatchCommand(last);
		}

		DispatchCommand(ReadTouch());

		RoleControl.m_pIns.CallUpdate();
		DeathControl.m_pIns.CallUpdate();
	}

	ROLE_ACTION ReadTouch()
	{
		if (Input.touchCount <= 0)
		{
			return ROLE_ACTION.ACTION_NONE;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			m_TouchStart = touch.position;
			m_bTouching = true;
			return ROLE_ACTION.ACTION_NONE;
		}
		if (!m_bTouching || (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled))
		{
			return ROLE_ACTION.ACTION_NONE;
		}
		m_bTouching = false;

		Vector2 delta = touch.position - m_TouchStart;
		if (delta.magnitude < m_SwipeDistance)
		{
			return ROLE_ACTION.ACTION_ATTACK;
		}
		if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
		{
			return delta.y > 0 ? ROLE_ACTION.ACTION_JUMP : ROLE_ACTION.ACTION_NONE;
		}
		return delta.x < 0 ? ROLE_ACTION.ACTION_TURN_LEFT : ROLE_ACTION.ACTION_TURN_RIGHT;
	}

	void DispatchCommand(ROLE_ACTION act)
	{
		if (act == ROLE_ACTION.ACTION_NONE)
		{
			return;
		}
		RoleControl.m_pIns.DispatchCommand(act);
		DeathControl.m_pIns.DispatchCommand(act);
	}
}
