/*
 * Tests how the Player shows a tour slide. Each test opens photo.json or video.json through
 * Scene.Open, then checks which sphere got the media, the background AudioSource and the hotspots
 * built from GameManager.slideHotspotDictionary. Because Scene.Open loads the tour again on every
 * call, a test can reopen it with a change callback that runs after loading and before showing,
 * such as clearing SlideHotspotSettings.audio to reach the no-audio case. The tests share static
 * state and one scene, which is why Scene.cs turns off parallel runs.
 */
using System.Collections.Generic;
using MarzipanoVRDataFormat;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlideTests {

	/// <summary>
	/// Takes the main texture of the first material on the PhotoSphere child; the tests compare its
	/// ToString, such as 64x32, to tell which image was applied.
	/// </summary>
	static Texture SphereTexture(HandlingUINavigation navigation) => navigation.photoSphere.transform.Find("PhotoSphere").GetComponent<MeshRenderer>().materials[0].mainTexture;

	[Fact]
	public void PhotoSlideShowsTheImageAndLoopsTheBackgroundAudio()
	{
		HandlingUINavigation navigation = Scene.Open("photo.json");
		Assert.Equal("64x32", SphereTexture(navigation).ToString());
		Assert.True(navigation.photoSphere.activeSelf);
		Assert.False(navigation.videoSphere.activeSelf);
		AudioSource background = navigation.GetComponent<AudioSource>();
		Assert.Equal("bg.wav", background.clip.name);
		Assert.True(background.isPlaying && background.loop);
		// Clearing the audio between Load and Show leaves a slide with no background sound, while
		// the hotspot count must still match the dictionary.
		navigation = Scene.Open("photo.json", () => SlideHotspotSettings.audio = null);
		Assert.False(navigation.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(GameManager.slideHotspotDictionary.Count, GameObject.FindGameObjectsWithTag("Hotspot").Length);
	}

	[Fact]
	public void VideoSlidePlaysAndIsMutedOnlyUnderBackgroundAudio()
	{
		HandlingUINavigation navigation = Scene.Open("video.json");
		Assert.True(navigation.videoSphere.activeSelf);
		Assert.False(navigation.photoSphere.activeSelf);
		Assert.Equal("file:///sdcard/VRC/Media/clip.mp4", navigation.mediaPlayerObj.filePath);
		// The video stays muted only because bg.wav is playing; the reopen below without audio
		// expects it unmuted.
		Assert.True(navigation.mediaPlayerObj.m_Control.IsPlaying() && navigation.mediaPlayerObj.m_Loop && navigation.mediaPlayerObj.m_Muted);
		Assert.True(navigation.GetComponent<AudioSource>().isPlaying);
		navigation = Scene.Open("video.json", () => SlideHotspotSettings.audio = null);
		Assert.False(navigation.mediaPlayerObj.m_Muted);
		Assert.False(navigation.GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// Maps each hotspot type to the suffix of its icon sprite; a type missing here makes the
	/// lookup in the test throw KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<string, string> Icons = new Dictionary<string, string> { ["screen"] = "arrow", ["image"] = "image", ["video"] = "video", ["text"] = "info", ["audio"] = "audio" };

	[Theory]
	[InlineData("photo.json", "Icon/Black/")]
	[InlineData("video.json", "Icon/White/")]
	public void HotspotsStandAtTheirEntriesWithTheThemeIcons(string tour, string icons)
	{
		Scene.Open(tour);
		Assert.Equal(GameManager.slideHotspotDictionary.Count, GameObject.FindGameObjectsWithTag("Hotspot").Length);
		foreach (KeyValuePair<int, SlideHotspotData> entry in GameManager.slideHotspotDictionary) {
			Transform hotspot = Scene.Hotspot(entry.Key).transform;
			Assert.Equal(entry.Value.position, hotspot.position);
			// Comparing the formatted strings checks that the hotspot faces outward along its
			// position only to the precision of Vector3.ToString.
			Assert.Equal(entry.Value.position.normalized.ToString(), hotspot.forward.ToString());
			Assert.Equal(icons + Icons[entry.Value.type], hotspot.GetChild(0).GetComponent<Image>().sprite.name);
			Assert.Equal(entry.Key, hotspot.GetChild(0).GetComponent<ButtonInteraction>().contentId);
			if (entry.Value.type == "screen") {
				Assert.Equal(entry.Value.pName, hotspot.GetChild(1).GetComponent<Text>().text);
				// Screen labels follow the theme, so the black icons of photo.json come with black
				// text and the white icons of video.json with white text.
				Assert.Equal(icons == "Icon/Black/" ? Color.black : Color.white, hotspot.GetChild(1).GetComponent<Text>().color);
			}
		}
	}

	[Fact]
	public void PauseAndEscapeStopTheSphereVideoUntilResumed()
	{
		HandlingUINavigation navigation = Scene.Open("video.json");
		Engine.Pause(true);
		Engine.Frame();
		Assert.False(navigation.mediaPlayerObj.m_Control.IsPlaying());
		Engine.Pause(false);
		Engine.Frame();
		Assert.True(navigation.mediaPlayerObj.m_Control.IsPlaying());
		// After resuming, releasing Escape must stop the video again; the last Pause(false) leaves
		// the shared engine unpaused.
		Input.ReleaseKey(KeyCode.Escape);
		Engine.Frame();
		Assert.False(navigation.mediaPlayerObj.m_Control.IsPlaying());
		Engine.Pause(false);
	}

	[Fact]
	public void LeavingASlideRemovesHotspotsAndAudioBeforeTheNextShows()
	{
		HandlingUINavigation navigation = Scene.Open("photo.json");
		// SendMessage calls each method by name on the navigation object's components, in the
		// order a slide change uses: hotspots first, then audio, then the new image.
		navigation.gameObject.SendMessage("HotspotRemove");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Hotspot"));
		navigation.gameObject.SendMessage("removeAudioInstances");
		Assert.False(navigation.GetComponent<AudioSource>().isPlaying);
		navigation.gameObject.SendMessage("ImageDisplayOnSphere", "any/folder/picture.png");
		// The 32x16 picture differs from the 64x32 start image, so the size check proves the
		// sphere texture was replaced after 0.1 seconds.
		Engine.Run(0.1f);
		Assert.Equal("32x16", SphereTexture(navigation).ToString());
		Assert.Equal(GameManager.slideHotspotDictionary.Count, GameObject.FindGameObjectsWithTag("Hotspot").Length);
	}

	[Fact]
	public void HotspotCanvasesAreRaisedOnStart()
	{
		Scene.Open("photo.json");
		Assert.All(GameObject.FindGameObjectsWithTag("Hotspot"), hotspot => Assert.Equal(new Vector2(0, 512), hotspot.GetComponent<RectTransform>().offsetMin));
	}
}
