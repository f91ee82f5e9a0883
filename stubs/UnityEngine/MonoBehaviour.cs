// Stand-in for Unity's MonoBehaviour: Invoke, coroutines and print; the frame loop (Engine) calls
// the messages (Awake, Start, Update ...) by name, private methods included.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal WWW m_WaitWww;
		internal Coroutine m_WaitCoroutine;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			object r = Engine.CallByName(this, methodName, null, out bool found);
			if (!found) Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return r is IEnumerator ? StartCoroutine((IEnumerator)r) : null;
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
