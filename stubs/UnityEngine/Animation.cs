// Stand-in for UnityEngine's legacy Animation, Animator and ParticleSystem (Unity 4.6 API): state and timing only, in scaled time; nothing moves or is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationClip : Object
	{
		public float length = 1f;

		public AnimationClip()
		{
		}

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists)
		{
			return !ReferenceEquals(exists, null);
		}
	}

	// Time runs lazily from Time.time: a state that is enabled advances by speed per second of scaled time.
	public class AnimationState : TrackedReference
	{
		internal AnimationClip m_Clip;
		string m_Name;
		bool m_Enabled;
		float m_Speed = 1f;
		float m_Time;
		float m_Since;
		public float weight;
		public int layer;

		internal AnimationState(AnimationClip clip, string name)
		{
			m_Clip = clip;
			m_Name = name;
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}

		public string name
		{
			get { return m_Name; }
		}

		public float length
		{
			get { return m_Clip.length; }
		}

		float Raw
		{
			get { return m_Enabled ? m_Time + (Time.time - m_Since) * m_Speed : m_Time; }
		}

		// The moment (in Time.time) a state reaches its end (each plays once); infinity for one with no speed.
		internal float EndsAt
		{
			get
			{
				if (!m_Enabled)
					return Time.time;
				if (m_Speed == 0f)
					return float.PositiveInfinity;
				float left = m_Speed > 0f ? length - m_Time : -m_Time;
				return m_Since + left / m_Speed;
			}
		}

		// A state stops and rewinds at its end, as one that plays once does in Unity.
		internal void Settle()
		{
			if (m_Enabled && Time.time >= m_Since && Time.time >= EndsAt)
			{
				m_Enabled = false;
				m_Time = 0f;
			}
		}

		internal void Start(float at)
		{
			m_Enabled = true;
			m_Time = 0f;
			m_Since = at;
		}

		internal bool Playing
		{
			get
			{
				Settle();
				return m_Enabled;
			}
		}

		public bool enabled
		{
			get { return Playing; }
			set
			{
				Settle();
				float t = time;
				m_Enabled = value;
				m_Time = t;
				m_Since = Time.time;
			}
		}

		public float speed
		{
			get { return m_Speed; }
			set
			{
				float t = time;
				m_Speed = value;
				m_Time = t;
				m_Since = Math.Max(m_Since, Time.time);
			}
		}

		public float time
		{
			get
			{
				Settle();
				return Math.Max(0f, Raw);
			}
			set
			{
				m_Time = value;
				m_Since = Time.time;
			}
		}
	}

	// The scene has no clips: a name never added gets a state of its own with a clip of 1 s.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		// Instantiate copies the reference to this holder; the copy then takes states of its own on first use.
		sealed class StateList
		{
			internal Animation owner;
			internal List<AnimationState> list = new List<AnimationState>();
		}

		StateList m_States;

		List<AnimationState> States
		{
			get
			{
				if (m_States == null || !ReferenceEquals(m_States.owner, this))
				{
					StateList own = new StateList { owner = this };
					if (m_States != null)
						own.list = m_States.list.ConvertAll(s => s.Copy());
					m_States = own;
				}
				return m_States.list;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.name == name)
						return s;
				AnimationState created = new AnimationState(new AnimationClip(name, 1f), name);
				States.Add(created);
				return created;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			States.RemoveAll(s => s.name == newName);
			States.Add(new AnimationState(clip, newName));
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in States)
				if (s.name == name)
					return s.Playing;
			return false;
		}

		void StopOthers(AnimationState keep, PlayMode mode)
		{
			foreach (AnimationState s in States)
				if (!ReferenceEquals(s, keep) && (mode == PlayMode.StopAll || s.layer == keep.layer) && s.Playing)
					s.enabled = false;
		}

		// Already playing: others stop, but it is not rewound (Unity's rule).
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			StopOthers(state, mode);
			if (!state.Playing)
				state.Start(Time.time);
			state.weight = 1f;
			return true;
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(PlayMode mode)
		{
			if (clip == null)
				return false;
			if (!States.Exists(s => s.name == clip.name))
				AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}

		public bool Play()
		{
			return Play(PlayMode.StopSameLayer);
		}

		// Fades take no time here: a cross-fade is a Play.
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		// PlayNow starts it from the beginning at once; CompleteOthers starts it when the others have finished.
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
		{
			AnimationState state = this[animation];
			float at = Time.time;
			if (queue == QueueMode.CompleteOthers)
				foreach (AnimationState s in States)
					if (!ReferenceEquals(s, state) && s.Playing)
						at = Math.Max(at, s.EndsAt);
			if (at == Time.time)
				StopOthers(state, mode);
			state.Start(at);
			state.weight = 1f;
			return state;
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			return CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer);
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState state = this[animation];
			if (!state.Playing)
				state.Start(Time.time);
			state.weight = targetWeight;
		}

		public void Blend(string animation, float targetWeight)
		{
			Blend(animation, targetWeight, 0.3f);
		}

		public void Sample()
		{
		}
	}

	// Parameters are only stored.
	public class Animator : Behaviour
	{
		sealed class ParamTable
		{
			internal Animator owner;
			internal Dictionary<string, object> values = new Dictionary<string, object>();
		}

		ParamTable m_Params;

		Dictionary<string, object> Params
		{
			get
			{
				if (m_Params == null || !ReferenceEquals(m_Params.owner, this))
				{
					ParamTable own = new ParamTable { owner = this };
					if (m_Params != null)
						own.values = new Dictionary<string, object>(m_Params.values);
					m_Params = own;
				}
				return m_Params.values;
			}
		}

		public void SetTrigger(string name)
		{
			Params[name] = true;
		}
	}

	// Emits nothing visible: Play/Stop and the start values are kept, Emit counts particles until their lifetime ends.
	public class ParticleSystem : Component
	{
		public struct Particle
		{
		}

		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startLifetime = 5f;
		public float emissionRate = 10f;
		public bool loop = true;
		public float duration = 5f;
		bool m_Playing;
		float m_PlayedAt;
		List<float> m_DieAt = new List<float>();

		public bool isPlaying
		{
			get { return m_Playing && (loop || Time.time < m_PlayedAt + duration || particleCount > 0); }
		}

		public int particleCount
		{
			get
			{
				m_DieAt.RemoveAll(t => t <= Time.time);
				return m_DieAt.Count;
			}
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				if (!ps.m_Playing)
				{
					ps.m_Playing = true;
					ps.m_PlayedAt = Time.time;
				}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.m_Playing = false;
		}

		public void Clear(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.m_DieAt.Clear();
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				m_DieAt.Add(Time.time + startLifetime);
		}

		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color)
		{
			m_DieAt.Add(Time.time + lifetime);
		}
	}
}
