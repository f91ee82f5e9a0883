// Stand-ins for Unity's rendering and audio components: plain holders (Camera, Renderer,
// Material, Shader, Texture) and an AudioSource that plays clips for their length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.s_Objects)
					if (!g.m_Destroyed && g.tag == "MainCamera" && g.activeInHierarchy && g.camera != null && g.camera.enabled) return g.camera;
				return null;
			}
		}
	}

	public class Texture : Object { }

	public sealed class Shader : Object
	{
		static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// Any name gives a Shader here, created and cached on first use, unlike Unity, where
			// Find returns null for a shader it cannot find.
			if (!s_Shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; s_Shaders[name] = s; }
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color;
			mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		bool m_Instanced;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; m_Instanced = false; } }
		/// <summary>As in Unity, the first access gives this renderer its own copies of its materials.</summary>
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					Material[] own = new Material[m_Materials.Length];
					for (int i = 0; i < own.Length; i++) own[i] = m_Materials[i] == null ? null : new Material(m_Materials[i]);
					m_Materials = own;
					m_Instanced = true;
				}
				return m_Materials;
			}
		}
	}

	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1;
		float m_Time;
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public float time { get { return m_Time; } }
		public void Play() { m_Playing = clip != null; m_Time = 0; }
		public void Stop() { m_Playing = false; m_Time = 0; }

		internal void Advance(float dt)
		{
			// Time moves only when the host calls Advance, and AudioListener.pause is not read,
			// unlike Unity, where it pauses playing sources.
			if (!m_Playing || m_Destroyed || !enabled || !gameObject.activeInHierarchy) return;
			m_Time += dt;
			if (m_Time < clip.length) return;
			if (loop && clip.length > 0) m_Time %= clip.length;
			else { m_Playing = false; m_Time = 0; }
		}
	}
}
