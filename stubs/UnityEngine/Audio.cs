// Stand-in for the Unity 4 engine (UnityEngine.dll): AudioSource and AudioClip, written from this project's callers.
// Nothing is heard: a playing source's time advances with the frame time and stops at the clip's end (unless loop).
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Linear = 1 }

	public sealed class AudioClip : Object
	{
		internal int m_samples, m_channels = 1, m_frequency = 44100;
		public float length { get { return m_frequency > 0 ? (float)m_samples / m_frequency : 0f; } }
		public int frequency { get { return m_frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, m_samples = lengthSamples, m_channels = channels, m_frequency = frequency };
		}

		// Reads channels, rate and sample count from a RIFF/WAVE header; other data gives an empty clip.
		internal static AudioClip FromWav(string name, byte[] d)
		{
			AudioClip c = new AudioClip { name = name };
			if (d == null || d.Length < 12 || d[0] != 'R' || d[1] != 'I' || d[2] != 'F' || d[3] != 'F' || d[8] != 'W' || d[9] != 'A') return c;
			int bits = 16, pos = 12;
			while (pos + 8 <= d.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(d, pos, 4);
				int size = BitConverter.ToInt32(d, pos + 4);
				if (id == "fmt " && pos + 24 <= d.Length)
				{
					c.m_channels = Math.Max(1, (int)BitConverter.ToInt16(d, pos + 10));
					c.m_frequency = BitConverter.ToInt32(d, pos + 12);
					bits = Math.Max(8, (int)BitConverter.ToInt16(d, pos + 22));
				}
				else if (id == "data")
				{
					int avail = Math.Min(size < 0 ? int.MaxValue : size, d.Length - pos - 8);
					c.m_samples = avail / (c.m_channels * (bits / 8));
					break;
				}
				if (size < 0) break;
				pos += 8 + size + (size & 1);
			}
			return c;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		AudioClip m_clip;
		[NonSerialized] bool m_playing;
		[NonSerialized] float m_time;
		[NonSerialized] double m_delay;

		public bool loop { get; set; }
		public float volume { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public float maxDistance { get; set; }

		public AudioSource() { volume = 1; maxDistance = 500; }

		public AudioClip clip
		{
			get { return m_clip; }
			set { if (!ReferenceEquals(value, m_clip)) { m_playing = false; m_time = 0; m_delay = 0; } m_clip = value; }
		}
		public bool isPlaying { get { return m_playing; } }
		public float time
		{
			get { return m_time; }
			set { m_time = Math.Max(0f, m_clip == null ? value : Math.Min(value, m_clip.length)); }
		}

		public void Play() { Play(0); }
		// The delay is in samples at a 44.1 kHz reference, whatever the clip's own rate.
		public void Play(ulong delay)
		{
			if (m_playing) m_time = 0;
			m_playing = true;
			m_delay = (double)delay / 44100;
		}
		public void Pause() { m_playing = false; }
		public void Stop() { m_playing = false; m_time = 0; m_delay = 0; }

		internal void Advance(float dt)
		{
			if (!m_playing) return;
			if (m_clip == null) { m_playing = false; return; }
			if (m_delay > 0)
			{
				m_delay -= dt;
				if (m_delay > 0) return;
				dt = (float)-m_delay;
				m_delay = 0;
			}
			m_time += dt;
			float len = m_clip.length;
			if (m_time >= len)
			{
				if (loop && len > 0) m_time %= len;
				else { m_playing = false; m_time = 0; }
			}
		}
	}
}
