/*
 * Drives the camera only from LateUpdate, as a state machine: the public methods just set the
 * state, timers and start points, and LateUpdate moves and turns the camera each frame. Follow
 * positions sit m_Distance behind the hero along his forward direction, at a height eased toward
 * the camera height of the section he stands in, and the camera looks m_LookAhead ahead of him.
 * Shake timers count down inside ShakeOffset, so they drain only while a shake state is being
 * drawn. It needs RoleControl.m_pIns, SceneBuilder.m_pIns and the road info in place before it
 * follows.
 */
using UnityEngine;

/// <summary>
/// The main camera. It waits at the gate (START_STAY), moves in behind the hero when a run starts
/// (START_ANIM), then follows the hero at the height of the section he is on (FOLLOW). A hit
/// shakes it in place and leaves it fixed (SHAKE, FIX); a dash shakes it while it follows
/// (SHAKE_FOLLOW).
/// </summary>
public class CameraFocus : MonoBehaviour {

	public static CameraFocus m_pIns = null;

	public float m_Distance = 8.0f;
	public float m_LookAhead = 10.0f;
	public float m_HeightSpeed = 3.0f;
	public float m_ShakeTime = 0.5f;
	public float m_ShakeRange = 0.3f;
	public float m_StartAnimTime = 1.0f;
	public Vector3 m_InitPos = new Vector3(0, 3.0f, -66.0f);

	/// <summary>
	/// START_STAY is handled by the default branch of LateUpdate, so the camera stays where
	/// ResetToInit put it until StartAnim_Begin.
	/// </summary>
	private CameraState m_State = CameraState.START_STAY;
	private float m_Timer;
	private float m_ShakeTimer;
	/// <summary>
	/// Eased camera height: with m_HeightSpeed 3 and a 0.02 s frame it moves 6% of the gap per
	/// frame, so going from 2 to 5 gives 2.18.
	/// </summary>
	private float m_Height;
	private Vector3 m_AnimFrom;
	private Vector3 m_BasePos;

	void Awake ()
	{
		m_pIns = this;
		ResetToInit();
	}

	public void StartShake()
	{
		m_State = CameraState.SHAKE;
		m_ShakeTimer = m_ShakeTime;
		// SHAKE shakes around the position held at this call, not around the hero.
		m_BasePos = transform.position;
	}

	public void StartShakeFollow(float time)
	{
		m_State = CameraState.SHAKE_FOLLOW;
		m_ShakeTimer = time;
	}

	public void FixCamera()
	{
		m_State = CameraState.FIX;
	}

	public void StartAnim_Begin()
	{
		m_State = CameraState.START_ANIM;
		m_Timer = 0.0f;
		m_AnimFrom = transform.position;
		// The height is seeded with the target, so the move-in does not also ease up from an old
		// height.
		m_Height = SectionHeight();
	}

	//复活后继续跟随
	public void Reset()
	{
		m_State = CameraState.FOLLOW;
		m_Height = SectionHeight();
	}

	public void ResetToInit()
	{
		m_State = CameraState.START_STAY;
		transform.position = m_InitPos;
		transform.rotation = Quaternion.identity;
	}

	void LateUpdate ()
	{
		switch (m_State)
		{
		case CameraState.START_ANIM:
			m_Timer += Time.deltaTime;
			// The end point moves with the hero each frame; Lerp clamps its fraction at 1, so the
			// last frame lands exactly on the follow position (at 1 s, 0.5 s in is halfway).
			transform.position = Vector3.Lerp(m_AnimFrom, FollowPos(), m_Timer / m_StartAnimTime);
			LookAtHero();
			if (m_Timer >= m_StartAnimTime)
			{
				// START_ANIM_END shares the FOLLOW case, which turns it into FOLLOW on the next
				// frame.
				m_State = CameraState.START_ANIM_END;
			}
			break;
		case CameraState.START_ANIM_END:
		case CameraState.FOLLOW:
			m_State = CameraState.FOLLOW;
			transform.position = FollowPos();
			LookAtHero();
			break;
		case CameraState.SHAKE_FOLLOW:
			transform.position = FollowPos() + ShakeOffset();
			LookAtHero();
			if (m_ShakeTimer <= 0)
			{
				m_State = CameraState.FOLLOW;
			}
			break;
		case CameraState.SHAKE:
			// The camera does not turn while shaking, and ends back on m_BasePos before it is
			// fixed.
			transform.position = m_BasePos + ShakeOffset();
			if (m_ShakeTimer <= 0)
			{
				transform.position = m_BasePos;
				m_State = CameraState.FIX;
			}
			break;
		default:
			break;
		}
	}

	Vector3 ShakeOffset()
	{
		m_ShakeTimer -= Time.deltaTime;
		return new Vector3(Random.Range(-m_ShakeRange, m_ShakeRange), Random.Range(-m_ShakeRange, m_ShakeRange), 0);
	}

	Vector3 FollowPos()
	{
		Transform hero = RoleControl.m_pIns.transform;
		float target = SectionHeight();
		m_Height = Mathf.Lerp(m_Height, target, m_HeightSpeed * Time.deltaTime);
		// The y of the hero is replaced, so his jumps do not move the camera height.
		Vector3 pos = hero.position - hero.forward * m_Distance;
		pos.y = m_Height;
		return pos;
	}

	void LookAtHero()
	{
		Transform hero = RoleControl.m_pIns.transform;
		transform.rotation = Quaternion.LookRotation(hero.position + hero.forward * m_LookAhead - transform.position);
	}

	//当前所在Section的相机高度, 起跑路段上为平路的高度
	float SectionHeight()
	{
		CreateRoadInfo road = SceneBuilder.m_pIns.GetCurrentRoad();
		RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(road.m_ID);
		// With no road info or road object, the flat road height is used.
		if (info == null || road.m_Obj == null)
		{
			return Common.GetSectionCameraHeight(SectionType.SECTION_NORMAL_COMPLETE);
		}
		// The hero's position is taken into the road's local space, where CalPosInSectionIndex
		// picks the section he is in.
		Vector3 local = road.m_Obj.transform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
		int index = info.CalPosInSectionIndex(local);
		return Common.GetSectionCameraHeight(info.m_SectionList[index].m_type);
	}
}
