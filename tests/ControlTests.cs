/*
 * Drives the popup controls of two tours through Scene and the stub engine, then checks play
 * state, button icons, volumes and the closing of a popup. Every test opens its tour first, and
 * time moves only inside Engine.Run in fixed 0.02 s frames, so gaze delays are counted in frames.
 */
using MarzipanoVRDataFormat;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControlTests {

	/// <summary>
	/// Resources.Load names each sprite after its resource path, so the expected names are paths
	/// whose Black or White folder follows the tour.
	/// </summary>
	static string Sprite(Transform button) => button.GetComponent<Image>().sprite.name;

	[Fact]
	public void AudioPlayButtonPlaysAndStopsTheClip()
	{
		Scene.Open("photo.json");
		Transform control = Scene.Popup(5).Find("AudioControl");
		Transform button = control.Find("AudioPlayButton");
		Scene.Press(button);
		Assert.True(control.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Icon/Black/VideoPause", Sprite(button));
		Scene.Press(button);
		Assert.False(control.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Icon/Black/VideoPlay", Sprite(button));
		// This test sets no VR preference and expects a pointer enter to start the clip within 0.2
		// s, which is ten frames.
		button.GetComponent<EventTrigger>().OnPointerEnter(null);
		Engine.Run(0.2f);
		Assert.True(control.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void VideoPlayButtonPlaysAndPausesThePopupVideo()
	{
		Scene.Open("video.json");
		Transform control = Scene.Popup(0).Find("VideoControl");
		Transform button = control.Find("VideoPlayButton");
		MediaPlayer player = control.Find("AVPro Video MediaPlayer").GetComponent<MediaPlayer>();
		Scene.Press(button);
		Assert.True(player.m_Control.IsPlaying());
		Assert.Equal("Icon/White/VideoPause", Sprite(button));
		Scene.Press(button);
		Assert.False(player.m_Control.IsPlaying());
		Assert.Equal("Icon/White/VideoPlay", Sprite(button));
	}

	[Theory]
	[InlineData("photo.json", "black")]
	[InlineData("video.json", "white")]
	public void CloseButtonClosesThePopupAndRestoresIconAndAudio(string tour, string colour)
	{
		HandlingUINavigation navigation = Scene.Open(tour);
		Transform panel = Scene.Popup(1);
		// Pausing the background first makes the last assertion show that closing resumes it, not
		// that it kept playing.
		navigation.GetComponent<AudioSource>().Pause();
		Scene.Press(panel.Find("CloseButton"));
		// Object's == treats a destroyed object as null, so this checks that the popup was
		// destroyed.
		Assert.True(panel == null);
		Assert.Equal(colour, Scene.Hotspot(1).transform.GetChild(0).GetComponent<Image>().color.ToString());
		Assert.True(navigation.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void AudioPlayMutesTheSphereAndBackgroundWhileItsClipPlays()
	{
		HandlingUINavigation navigation = Scene.Open("video.json");
		GameObject control = Scene.Popup(1).Find("AudioControl").gameObject;
		navigation.gameObject.SendMessage("AudioPlay", control);
		Assert.True(control.GetComponent<AudioSource>().isPlaying);
		Assert.Equal((0f, 0f), (navigation.mediaPlayerObj.m_Volume, navigation.GetComponent<AudioSource>().volume));
		navigation.gameObject.SendMessage("AudioPlay", control);
		Assert.False(control.GetComponent<AudioSource>().isPlaying);
		Assert.Equal((1f, 1f), (navigation.mediaPlayerObj.m_Volume, navigation.GetComponent<AudioSource>().volume));
		control = Scene.Popup(2).Find("AudioControl").gameObject;
		navigation.gameObject.SendMessage("AudioPlay", control);
		Assert.Equal(1f, navigation.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void GazeFillsForASecondInVrModeStopsOnExitAndWaitsBeforeTheNextImage()
	{
		Scene.Open("photo.json");
		PlayerPrefs.SetString("PREFS_VRMODEENABLED", "True");
		Transform control = Scene.Popup(5).Find("AudioControl");
		EventTrigger trigger = control.Find("AudioPlayButton").GetComponent<EventTrigger>();
		trigger.OnPointerEnter(null);
		// 0.9 s is 45 frames and the next 0.2 s another 10, so the one-second fill must finish
		// between frame 45 and frame 55 for both assertions to hold.
		Engine.Run(0.9f);
		Assert.False(control.GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.2f);
		Assert.True(control.GetComponent<AudioSource>().isPlaying);
		Engine.Run(1f);
		Assert.False(control.GetComponent<AudioSource>().isPlaying);
		trigger.OnPointerExit(null);
		Engine.Run(2f);
		Assert.False(control.GetComponent<AudioSource>().isPlaying);
		GameManager.waitbeforeNextImage = true;
		trigger.OnPointerEnter(null);
		Engine.Run(2f);
		// The static flag is cleared before the assertion so that a failure here cannot leave it
		// set for the tests that run after this one.
		GameManager.waitbeforeNextImage = false;
		Assert.False(control.GetComponent<AudioSource>().isPlaying);
	}
}
