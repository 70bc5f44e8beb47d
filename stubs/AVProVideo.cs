// Stand-in for the AVPro Video plug-in's MediaPlayer: it opens a file and keeps its play state,
// and decodes nothing.
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo {

	/// <summary>
	/// A video player: opens a file by path or file:// URL (the device's /sdcard as for WWW) and plays or pauses it.
	/// </summary>
	public class MediaPlayer : MonoBehaviour {
		public enum FileLocation { AbsolutePathOrURL }

		public bool m_AutoStart;
		public bool m_Muted;
		public bool m_Loop;
		public float m_Volume = 1f;
		public MediaControl m_Control;
		public string filePath;

		public void Initialise() => m_Control = new MediaControl();

		public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
		{
			filePath = File.Exists(WWW.LocalPath(path)) ? path : null;
			if (autoPlay) Play();
			return filePath != null;
		}

		public void Play()
		{
			if (m_Control != null) m_Control.playing = filePath != null;
		}

		public void Pause()
		{
			if (m_Control != null) m_Control.playing = false;
		}

		internal override string Describe() => $"MediaPlayer video={filePath} {(m_Control != null && m_Control.IsPlaying() ? "playing" : "stopped")}{(m_Loop ? " loop" : "")}{(m_Muted ? " muted" : "")} volume={m_Volume}";
	}

	/// <summary>
	/// The play state of an initialised MediaPlayer.
	/// </summary>
	public class MediaControl {
		internal bool playing;

		public bool IsPlaying() => playing;
	}
}
