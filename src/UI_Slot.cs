/*
 * Animates one slot reel by moving its local y. FAST scrolls down at a constant speed. SLOW
 * travels in m_fSlowTime seconds to land on a chosen item and then becomes STAY. When the reel
 * reaches MIN_HEIGHT it jumps up one column height, so scrolling loops. The reel flagged
 * m_bNotifyEnd calls UI_SlotMachine.EndSpin when it lands.
 */
using UnityEngine;

public enum SLOT_STATE
{
	STAY,
	FAST,
	SLOW,
	STOP
}

public class SlotData
{
	//方向朝下由大至小
	public static float HEIGHT_ONE = 84f;
	public static float HEIGHT_COLUME = 504f;
	public static float MAX_HEIGHT = -38f;
	public static float MIN_HEIGHT = -458f;
	public static float TURN_HEIGHT = 46f;
	public static float MAX_SPEED = -1500f;
	public static float MIN_SPEED = 100f;
	
	/// <summary>
	/// Index i for 0 to 4 sits at -38 - 84*(i+1). Item 0 is at -122 and item 4 at -458, which is
	/// MIN_HEIGHT. Item 5 is at MAX_HEIGHT, -38.
	/// </summary>
	public static float[] ITEM_POS = { 
		(MAX_HEIGHT - HEIGHT_ONE * 1f),
		(MAX_HEIGHT - HEIGHT_ONE * 2f),
		(MAX_HEIGHT - HEIGHT_ONE * 3f),
		(MAX_HEIGHT - HEIGHT_ONE * 4f),
		(MAX_HEIGHT - HEIGHT_ONE * 5f),
		(MAX_HEIGHT - HEIGHT_ONE * 0f)
	};
}
public class UI_Slot : MonoBehaviour {
	public SLOT_STATE m_State = SLOT_STATE.STAY;
	public float m_fSlowTime = 0.5f;	
	public bool m_bNotifyEnd = false;
	
	private float m_fSlowSpeed = 0;
	private float m_fSlowTarget = 0;
	private float m_fTimer = 0;
	
	// Use this for initialization
	void Start () {
		
	}

	void LateUpdate ()
	{
		if (m_State == SLOT_STATE.STAY)
			return;
		
		// This wrap runs before the move. For example, a reel at -460 jumps to 44. From exactly
		// -458 it lands on 46, which is TURN_HEIGHT.
		if (transform.localPosition.y <= SlotData.MIN_HEIGHT)
			MoveY (SlotData.HEIGHT_COLUME);
		
		if (m_State == SLOT_STATE.FAST) {
			float moveY = SlotData.MAX_SPEED * Time.deltaTime;
			MoveY(moveY);
		}
		else if (m_State == SLOT_STATE.SLOW)
		{
			float dt = Time.deltaTime;
			// In the last frame the step is shortened to the time left, so the reel does not
			// overshoot before the snap below.
			if(m_fTimer < Time.deltaTime)
			{
				dt = m_fTimer;
			}
			
			MoveY (m_fSlowSpeed * dt);
			
			m_fTimer -= Time.deltaTime;
			if (m_fTimer < 0) {
				m_fTimer = m_fSlowTime;
				SetY (m_fSlowTarget);
				m_State = SLOT_STATE.STAY;
				if (m_bNotifyEnd == true)
					UI_SlotMachine.m_pIns.EndSpin ();
			}
		}
	}
	
	private void MoveY(float yDelta)
	{
		Vector3 slotPos = transform.localPosition;
		slotPos.y += yDelta;
		transform.localPosition = slotPos;
	}
	
	private void SetY(float yValue)
	{
		Vector3 slotPos = transform.localPosition;
		slotPos.y = yValue;
		transform.localPosition = slotPos;
	}

	public void SpinFast()
	{
		m_State = SLOT_STATE.FAST;
	}

	public SLOT_ITEM GetSlotItem()
	{
		// The wrap moves the reel as a side effect, so a reel past MIN_HEIGHT is read in range.
		if (transform.localPosition.y <= SlotData.MIN_HEIGHT)
			MoveY (SlotData.HEIGHT_COLUME);
		
		float ypos = transform.localPosition.y - SlotData.MAX_HEIGHT;
		// Turns the offset below MAX_HEIGHT into a cell index. At y = -206, (-206+38)/-84 = 2.
		// Anything above MAX_HEIGHT gives a negative value, which the clamp raises to 0. Cell c
		// holds item c-1 (ITEM_POS), and cell 0 item 5.
		float ItemNum = ypos / -SlotData.HEIGHT_ONE;
		int Item = (Mathf.Clamp ((int) ItemNum, 0, 5) + 5) % 6;
		return (SLOT_ITEM)Item;
	}

	public void StopAtItem(SLOT_ITEM item)
	{
		int itemValue = (int)item;
		m_fSlowTarget = SlotData.ITEM_POS[itemValue];
	    // This is the distance travelled: down to MIN_HEIGHT, then a wrap to TURN_HEIGHT, then
	    // down to the target. For example, from y = -200 to item 1 (-206) the distance is -258 +
	    // (-252) = -510, so with 0.5 s the speed is -1020 per second.
	    float slotHeight = SlotData.MIN_HEIGHT - transform.localPosition.y + (m_fSlowTarget -SlotData.TURN_HEIGHT);
		m_fSlowSpeed = slotHeight / m_fSlowTime;
		m_State = SLOT_STATE.SLOW;
		m_fTimer = m_fSlowTime;
	}

	public void SetItemPos(SLOT_ITEM item)
	{
		int itemValue = (int)item;
		m_fSlowTarget = SlotData.ITEM_POS [itemValue];
		SetY (m_fSlowTarget);
	}

	public void SetState(SLOT_STATE state)
	{
		m_State = state;
	}
}
