using UnityEngine;

/// <summary>
/// A coin. Running through it adds m_Value to the run's coins; with the magnet on it flies to the
/// hero once within Common.COIN_SORB_DIS, and a coin set to Coin_Sorb (the reaper's drops) always
/// does. A picked coin goes back to its pool.
/// </summary>
public class CoinControl : MonoBehaviour {

	public int m_Value = 1;
	public float m_RotateSpeed = 180.0f;

	private float m_Angle;
	private CoinState m_State = CoinState.Coin_Wait;

	void SetAngle(float angle)
	{
		m_Angle = angle;
		transform.localRotation = Quaternion.AngleAxis(m_Angle, Vector3.up);
	}

	void SetState(CoinState state)
	{
		m_State = state;
	}

	void OnDisable()
	{
		m_State = CoinState.Coin_Wait;
	}

	void Update ()
	{
		if (GameUIController.m_pIns.m_PauseGame || RoleControl.m_pIns.m_bDead)
		{
			return;
		}
		m_Angle += m_RotateSpeed * Time.deltaTime;
		transform.localRotation = Quaternion.AngleAxis(m_Angle, Vector3.up);

		Vector3 target = RoleControl.m_pIns.transform.position + Vector3.up;
		float dis = Vector3.Distance(transform.position, target);
		if (m_State == CoinState.Coin_Wait && RoleLogic.m_pIns.BeSorbCoin() && dis < Common.COIN_SORB_DIS)
		{
			m_State = CoinState.Coin_Sorb;
		}
		if (m_State != CoinState.Coin_Sorb)
		{
			return;
		}
		float step = Common.COIN_SORB_SPEED * Time.deltaTime;
		if (dis <= step)
		{
			PickUp();
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, target, step);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == RoleControl.m_pIns.gameObject)
		{
			PickUp();
		}
	}

	void PickUp()
	{
		GameUIController.m_pIns.m_CoinNum += m_Value;
		GameUIController.m_pIns.UpdateGameNumberDisplay();
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PICK, transform.position, Quaternion.identity);
		SoundController.m_pIns.PlaySoundByName("Coin");
		SceneManager.m_pIns.RecycleGameObject(gameObject);
	}
}
