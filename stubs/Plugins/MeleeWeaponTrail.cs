// Stand-in for the MeleeWeaponTrail plug-in: while emitting it keeps the points of the trail it
// would draw (the base's position each frame), relative to its root.
using System.Collections.Generic;
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public Material m_Material;
	Transform m_Root;
	Transform m_Base;
	bool m_Emit;
	public readonly List<Vector3> m_Points = new List<Vector3>();

	public bool Emit { get { return m_Emit; } set { m_Emit = value; } }
	public void SetRoot(Transform root) { m_Root = root; }
	public void SetBase(Transform trailBase) { m_Base = trailBase; }
	public void Init() { ClearAllPoint(); }
	public void ClearAllPoint() { m_Points.Clear(); }
	public void ChangeTrailMaterial(Material material) { m_Material = material; }

	void Update()
	{
		if (!m_Emit) return;
		Vector3 p = (m_Base != null ? m_Base : transform).position;
		m_Points.Add(m_Root != null ? m_Root.InverseTransformPoint(p) : p);
	}
}
