using UnityEngine;

namespace MarzipanoVRDataFormat {

	/// <summary>
	/// One hotspot of a slide: its type (screen, image, video, text or audio), title, description,
	/// the file or text that its type shows, an optional audio file and its place in the scene.
	/// </summary>
	public class SlideHotspotData {
		public string type;
		public string pName;
		public string pDescription;
		public string typeValue;
		public string pAudio;
		public Vector3 position;
	}

	/// <summary>
	/// The current slide's background audio file and how its audio and video play.
	/// </summary>
	public class SlideHotspotSettings {
		public static string audio;
		public static bool loopbgaudio;
		public static bool loopbgvideo;
		public static bool audiooverlap;
	}

	/// <summary>
	/// Settings of the whole tour; infotemplatestyle "0" is the black theme, any other the white.
	/// </summary>
	public class GlobalSettingData {
		public string infotemplatestyle;
	}
}
