// Stand-in for Unity's legacy Animation: named clip states with length, speed and wrap mode. The
// frame loop advances them and sends each clip's events by name to the Animation's GameObject.
// Clip lengths and events are art: the host gives them when it builds a placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationClip(string name, float length, params AnimationEvent[] events)
		{
			this.name = name;
			this.length = length;
			this.events.AddRange(events);
		}
	}

	public sealed class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		public string name;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode = WrapMode.Default;
		public float length { get { return m_Clip.length; } }
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
	}

	public class Animation : Behaviour
	{
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		Dictionary<string, AnimationState> m_States;
		public WrapMode wrapMode = WrapMode.Default;
		public AnimationClip clip;

		/// <summary>
		/// newName is ignored: the state is keyed by the clip's own name, while Unity registers the
		/// clip under newName.
		/// </summary>
		public void AddClip(AnimationClip c, string newName)
		{
			m_Clips.Add(c);
			if (clip == null) clip = c;
			// Clearing the table rebuilds every state on the next lookup, so playing clips stop
			// and their time, speed and wrap mode go back to defaults; Unity keeps the existing
			// states when a clip is added.
			m_States = null;
		}

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new Dictionary<string, AnimationState>();
					foreach (AnimationClip c in m_Clips)
					{
						AnimationState s = new AnimationState();
						s.m_Clip = c;
						s.name = c.name;
						m_States[c.name] = s;
					}
				}
				return m_States;
			}
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; }
		}

		public bool isPlaying { get { foreach (AnimationState s in States.Values) if (s.m_Playing) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.m_Playing; }

		/// <summary>Stops the other clips; a clip that is already playing is not rewound.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in States.Values)
				if (o != s && o.m_Playing) { o.m_Playing = false; o.time = 0; }
			if (!s.m_Playing) { s.m_Playing = true; s.time = 0; }
			return true;
		}
		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// No fade here: the clip switches at once, as with Play, while Unity blends over a default
		/// of 0.3 seconds.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { foreach (AnimationState s in States.Values) { s.m_Playing = false; s.time = 0; } }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(States.Values))
			{
				if (!s.m_Playing) continue;
				float from = s.time;
				float to = from + dt * s.speed;
				float len = s.m_Clip.length;
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (mode == WrapMode.Default) mode = WrapMode.Once;
				Fire(s, from, to);
				if (to < len || len <= 0 && mode == WrapMode.Loop) { s.time = to; continue; }
				// PingPong wraps forward like Loop instead of playing back in reverse as in Unity;
				// each wrap fires the events from the clip start up to the new time.
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
				{
					while (to >= len && len > 0)
					{
						to -= len;
						Fire(s, -1, to);
					}
					s.time = to;
				}
				else if (mode == WrapMode.ClampForever) s.time = len;
				else if (s.m_Playing && s.time == from) { s.m_Playing = false; s.time = 0; }
			}
		}

		void Fire(AnimationState s, float from, float to)
		{
			if (from >= 0 && to <= from) return;
			foreach (AnimationEvent e in s.m_Clip.events.ToArray())
			{
				bool due = from < 0 ? e.time <= to : (e.time > from || (from == 0 && e.time == 0)) && e.time <= to;
				if (!due || !s.m_Playing) continue;
				gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
