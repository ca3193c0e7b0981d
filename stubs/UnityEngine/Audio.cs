// Stand-in for UnityEngine's audio types (Unity 4.6 API): clips and sources keep their state and play nothing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip()
		{
		}

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// isPlaying is true from Play until Stop, or for a clip that does not loop until its length (at this pitch) has passed in scaled time;
	// also while a one-shot's clip lasts.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool m_Playing;
		float m_StartedAt;
		float m_OneShotUntil = -1f;

		public bool isPlaying
		{
			get
			{
				if (Time.time < m_OneShotUntil)
					return true;
				if (!m_Playing || clip == null)
					return false;
				if (loop || pitch == 0f)
					return true;
				return Time.time < m_StartedAt + clip.length / Mathf.Abs(pitch);
			}
		}

		public void Play()
		{
			m_Playing = clip != null;
			m_StartedAt = Time.time;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				m_OneShotUntil = Mathf.Max(m_OneShotUntil, Time.time + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f));
		}
	}
}
