/*
 * Opens each kind of hotspot popup (image, video, text and audio) through Scene and checks its
 * layout, its contents and its effects on the rest of the scene. Children are reached by name with
 * Transform.Find, layouts are compared as exact localPosition and sizeDelta values, and hidden
 * parts are checked by their own active flag.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests {

	/// <summary>
	/// Every GameObject's first component is a RectTransform, so this lookup finds one for any
	/// child that Find returns.
	/// </summary>
	static RectTransform Rect(Transform panel, string child) => panel.Find(child).GetComponent<RectTransform>();

	static void AssertDescription(Transform panel, string text, Vector3 position, Vector2 size)
	{
		Assert.Equal(text, panel.Find("Description").GetComponent<Text>().text);
		// Position and size are compared as one tuple so that a failure shows both.
		Assert.Equal((position, size), (Rect(panel, "Description").localPosition, Rect(panel, "Description").sizeDelta));
	}

	static void AssertHidden(Transform panel, params string[] children)
	{
		// activeSelf reads the child's own flag, so the check holds whether or not the popup
		// around it is active.
		foreach (string child in children) Assert.False(panel.Find(child).gameObject.activeSelf);
	}

	[Fact]
	public void OpeningPlacesThePopupAtTheHotspotAndReplacesAnEarlierOne()
	{
		Scene.Open("photo.json");
		Transform first = Scene.Popup(0);
		Assert.Equal("Lobby", first.Find("pNameText").GetComponent<Text>().text);
		Transform panel = Scene.Popup(2);
		// The test expects opening the second popup to destroy the first, and Object's == makes a
		// destroyed object equal null.
		Assert.True(first == null);
		GameObject[] popups = GameObject.FindGameObjectsWithTag("HotspotDetails");
		// FindGameObjectsWithTag returns only active objects in the scene, so Single proves that
		// one popup is left; its canvas is its first child.
		Transform canvas = Assert.Single(popups).transform.GetChild(0);
		Transform hotspot = Scene.Hotspot(2).transform;
		Assert.Equal(hotspot.position, canvas.position);
		// Directions are compared as two-decimal strings so that float rounding in normalizing
		// does not fail the test.
		Assert.Equal(hotspot.position.normalized.ToString(), canvas.forward.ToString());
		Assert.Equal(Color.clear, hotspot.GetChild(0).GetComponent<Image>().color);
		Assert.Equal("Icon/Black/close", panel.Find("CloseButton").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ImagePopupShowsThePictureWithItsDescriptionAndAudio()
	{
		HandlingUINavigation navigation = Scene.Open("photo.json");
		Transform panel = Scene.Popup(2);
		Assert.Equal((Vector3.zero, new Vector2(1024, 512)), (Rect(panel, "Image").localPosition, Rect(panel, "Image").sizeDelta));
		Rect picture = panel.Find("Image").GetComponent<Image>().sprite.rect;
		// The sprite's rect is whatever rect Sprite.Create was given, so 32 by 16 is independent
		// of the Image's 1024 by 512 layout size.
		Assert.Equal((32f, 16f), (picture.width, picture.height));
		AssertHidden(panel, "AudioControl", "VideoControl");
		panel = Scene.Popup(1);
		Assert.Equal(new Vector3(0, 111, 0), Rect(panel, "Image").localPosition);
		AssertDescription(panel, "A fountain in the yard.", new Vector3(0, -289, 0), new Vector2(2048, 300));
		Assert.Equal("voice.wav", panel.Find("AudioControl").GetComponent<AudioSource>().clip.name);
		Assert.False(navigation.GetComponent<AudioSource>().isPlaying);
		AssertHidden(panel, "VideoControl");
		navigation = Scene.Open("video.json");
		Scene.Popup(4);
		Assert.True(navigation.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void VideoPopupOpensItsFilePausedAndSilencesTheSphere()
	{
		HandlingUINavigation navigation = Scene.Open("photo.json");
		Transform panel = Scene.Popup(3);
		Assert.Equal(new Vector2(2048, 720), Rect(panel, "VideoControl").sizeDelta);
		MediaPlayer player = panel.Find("VideoControl").Find("AVPro Video MediaPlayer").GetComponent<MediaPlayer>();
		Assert.Equal("file:///sdcard/VRC/Media/clip.mp4", player.filePath);
		Assert.False(player.m_Control.IsPlaying());
		Assert.Equal(0f, navigation.mediaPlayerObj.m_Volume);
		AssertHidden(panel, "Image", "AudioControl");
		Scene.Open("video.json");
		panel = Scene.Popup(0);
		Assert.Equal((new Vector3(0, 548, 0), new Vector2(2048, 512)), (Rect(panel, "VideoControl").localPosition, Rect(panel, "VideoControl").sizeDelta));
		AssertDescription(panel, "A short trailer.", new Vector3(0, -289, 0), new Vector2(2048, 300));
	}

	[Fact]
	public void TextPopupShowsItsTextWithAudioOnlyWhenSet()
	{
		Scene.Open("photo.json");
		Transform panel = Scene.Popup(4);
		AssertDescription(panel, "Open from 9 to 5.", new Vector3(0, -200, 0), new Vector2(2048, 512));
		Assert.True(panel.Find("AudioControl").gameObject.activeSelf);
		Assert.Equal("voice.wav", panel.Find("AudioControl").GetComponent<AudioSource>().clip.name);
		AssertHidden(panel, "Image", "VideoControl");
		AssertHidden(Scene.Popup(6), "AudioControl");
	}

	[Fact]
	public void AudioPopupLoadsItsClipWithItsDescription()
	{
		Scene.Open("photo.json");
		Transform panel = Scene.Popup(5);
		Assert.Equal(Vector3.zero, Rect(panel, "AudioControl").localPosition);
		Assert.Equal("voice.wav", panel.Find("AudioControl").GetComponent<AudioSource>().clip.name);
		AssertDescription(panel, "The guide speaks.", Vector3.zero, new Vector2(2048, 512));
		AssertHidden(panel, "Image", "VideoControl");
	}
}
