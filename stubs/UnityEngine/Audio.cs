// Unity engine stand-in: the sound device. AudioSource keeps its state (clip, volume, mute, loop) and plays for the clip's length; nothing is
// heard: what starts and stops is printed ("[sound] play bgm_title", "[sound] stop bgm_title", "[sound] se_decide", "(muted)").
namespace UnityEngine
{
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop, playOnAwake = true;
		float m_StartedAt = -1f;

		public bool isPlaying
		{
			get { return m_StartedAt >= 0f && clip != null && (loop || Time.realtimeSinceStartup - m_StartedAt < clip.length); }
		}
		public void Play() { m_StartedAt = Time.realtimeSinceStartup; Print("play " + ClipName(clip)); }
		public void Stop() { if (isPlaying) Print("stop " + ClipName(clip)); m_StartedAt = -1f; }
		public void PlayOneShot(AudioClip oneShot) { Print(ClipName(oneShot)); }

		void Print(string what) { Debug.Log("[sound] " + what + (mute ? " (muted)" : "")); }
		static string ClipName(AudioClip c) { return c != null ? c.name : "(no clip)"; }
	}
}
