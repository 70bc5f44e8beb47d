/*
 * Shows a 360 scene on one of two spheres. A still image is downloaded with WWW onto photoSphere,
 * or a video is opened in the AVPro MediaPlayer on videoSphere. After that, one hotspot canvas is
 * spawned for each entry in GameManager.slideHotspotDictionary. Every media path goes through
 * SetSDCardPath, which keeps only the file name under the sdcard media folder. OpenHotspotPopup
 * takes a hotspot's dictionary key and builds a details popup laid out by content type, with
 * coroutines loading its image, video or audio. The static fields isPaused, audioSourceForVideo,
 * themeInfo and tempHotSpot are shared with other classes such as HotspotPopupInteraction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MarzipanoVRDataFormat;
using RenderHeads.Media.AVProVideo;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class HandlingUINavigation : MonoBehaviour {

	/// <summary>
	/// Icon folder for the theme, chosen in AddButton and reused by OpenHotspotPopup, so popups
	/// take the theme of the last AddButton run.
	/// </summary>
	public string mediaPath=string.Empty;
	public GameObject photoSphere;
	public GameObject videoSphere;
	private Texture sphereTexture;
	public MediaPlayer mediaPlayerObj;
	/// <summary>
	/// Set by OnApplicationPause and the Escape key, cleared by VideoPlay; Update pauses or resumes
	/// mediaPlayerObj from it.
	/// </summary>
	public static bool isPaused;
	/// <summary>
	/// Records that Update paused the main video, so it is resumed once and only when this script
	/// paused it.
	/// </summary>
	public bool videoPaused;
	private GameObject hotspotDetailObj;
	public GameObject bgAudioObject;
	public Camera camObject;
	/// <summary>
	/// Static handle to this object's AudioSource, which plays the scene's background audio.
	/// HotspotPopupInteraction replays it when a popup closes, and removeAudioInstances nulls it.
	/// </summary>
	public static AudioSource audioSourceForVideo;
	public AudioClip audioClipForVideo;
	/// <summary>
	/// "0" selects the black icon set and "1" the white one; HotspotPopupInteraction reads this
	/// when a button fires.
	/// </summary>
	public static string themeInfo;
    /// <summary>
    /// Hotspot button whose icon was hidden by OpenHotspotPopup; HotspotPopupInteraction restores
    /// its colour on close.
    /// </summary>
    public static GameObject tempHotSpot;

    /// <summary>
    /// "__Internal" binds to native code linked statically into the player build rather than to a
    /// separate library.
    /// </summary>
    [DllImport("__Internal")]
    public static extern string ConvertURL(string url, string pin);

    // Use this for initialization
    void Start () 
    {
  
    }
    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
    }

    // Update is called once per frame
    void Update () 
	{
		if (hotspotDetailObj == null) 
		{
		}
		// Escape is treated like an OS pause, so the main video stops until isPaused is cleared
		// again.
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			OnApplicationPause (true);
		}
        
        // Runs on every frame while paused, so Pause is called repeatedly, not once.
        if (isPaused) 
		{
			videoPaused = true;
			mediaPlayerObj.Pause();
		}
        
        if (!isPaused & videoPaused) 
        {
            videoPaused = false;
            mediaPlayerObj.Play();
        }

	}

	public string SetSDCardPath(string path)
	{
        print("------------- path ----------------1111 22" + path);
        int slashIndex = path.LastIndexOf ("/");
		string fileName = path.Substring(slashIndex+1);

        return "file:///sdcard/VRC/Media/" + fileName;

	}

	/// <summary>
	/// Used to Display The Photo On 360Sphere and Display The 2D Button Onto Screen
	/// </summary>
	public void ImageDisplayOnSphere(string filePath)
	{
		string url  =	SetSDCardPath(filePath);
		// Hides the video sphere so that only one sphere is visible.
		if (videoSphere.active) 
		{
			videoSphere.SetActive (false);
		}

		StartCoroutine(LoadImageOnSphere(url));
	}

	/// <summary>
	/// Waits for the download, puts the texture on the first material of the child "PhotoSphere",
	/// then shows the sphere. Hotspots are added only after the image has loaded.
	/// </summary>
	IEnumerator LoadImageOnSphere(string imageUrl)
	{
		WWW w = new WWW(imageUrl);
		yield return w;
        photoSphere.transform.Find("PhotoSphere").gameObject.GetComponent<MeshRenderer>().materials[0].mainTexture = w.texture;

        photoSphere.SetActive (true);

    	audioSourceForVideo = GetComponent<AudioSource> ();
        if (SlideHotspotSettings.loopbgaudio == true) {
            audioSourceForVideo.loop = true;
        }
        // The background audio path is rewritten to the sdcard folder like every other media path.
        if (SlideHotspotSettings.audio != null)
            StartCoroutine (LoadExternalAudioFileForVideo (audioSourceForVideo, SetSDCardPath(SlideHotspotSettings.audio)));
        AddButton ();
	}

	/// <summary>
	/// Used To Play video On 360sphere and Display the 2D Button
	/// </summary>
	public void VideoPlayOnSphere(string videoPath)
	{
		string url  =	SetSDCardPath(videoPath);

		if (photoSphere.active) {
			photoSphere.SetActive (false);
		}
		StartCoroutine(VideoPlay(url));
	}

		
	/// <summary>
	/// Used to fetch the Slide Hotspot Data and Display the 2D Buttons like( Image, Video, Taxt, Audio)
	/// </summary>
	public IEnumerator  VideoPlay(string filePath) 
	{
	
		// Shows the video sphere and clears isPaused so Update does not pause the new video
		// straight away.
		videoSphere.SetActive (true);
		isPaused = false;
		audioSourceForVideo = GetComponent<AudioSource> ();
	
		mediaPlayerObj.m_AutoStart = true;

		if (SlideHotspotSettings.audio != null) 
			{
			// The separate audio file replaces the video's own sound, so the player is muted.
			mediaPlayerObj.m_Muted = true;
				// Keeps the clip the AudioSource held before LoadExternalAudioFileForVideo
				// replaces it.
				audioClipForVideo = audioSourceForVideo.clip;

				if (SlideHotspotSettings.loopbgaudio == true) {
					audioSourceForVideo.loop = true;
				}

				StartCoroutine (LoadExternalAudioFileForVideo (audioSourceForVideo, SetSDCardPath(SlideHotspotSettings.audio)));

			}
	
		    if(SlideHotspotSettings.loopbgvideo)
		    {
				mediaPlayerObj.m_Loop = true;
		    }
		    else
		    {
				mediaPlayerObj.m_Loop = false;
		    }
	
			// The player is initialised and given 0.1 s before the file is opened; the final true
			// argument makes it start playing on its own.
			mediaPlayerObj.Initialise();
			print("--------- MEDIA PLAYER ---------------------" + mediaPlayerObj);
		    yield return new WaitForSeconds (0.1f);
		    mediaPlayerObj.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, filePath,true);
		// Yielding a non-wait value delays one frame before the hotspots are spawned.
		yield return string.Empty;
	
		    AddButton ();
        

	}

	/// <summary>
	/// Reads the dictionary by index 0 to Count-1, so its keys must be exactly those numbers. A
	/// missing key throws KeyNotFoundException.
	/// </summary>
	public void AddButton()
	{
		Dictionary<int, SlideHotspotData> hotspotDataDictionary = GameManager.slideHotspotDictionary;


		for (int i = 0; i < hotspotDataDictionary.Count; i++) 
		{
			GameObject hsObj = Resources.Load ("Prefabs/HotspotCanvas")as GameObject;

			GameObject  hotSpotObj =(GameObject) Instantiate (hsObj, new Vector3(hotspotDataDictionary [i].position.x, hotspotDataDictionary [i].position.y, hotspotDataDictionary [i].position.z), Quaternion.identity);
			hotSpotObj.SetActive (true);
			// The theme check gives the same result on each pass; it also sets the static
			// themeInfo read by HotspotPopupInteraction.
			if (GameManager.globalSettingData.infotemplatestyle.Equals ("0")) {
				mediaPath = "Icon/Black/";
				themeInfo = "0";
			} else {
				mediaPath = "Icon/White/";
				themeInfo = "1";
			}


			switch (hotspotDataDictionary[i].type) 
			{
			// Navigation hotspots show an arrow with their name as a label, in black or white to
			// match the theme.
			case "screen":
					hotSpotObj.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite> (mediaPath + "arrow");
					if (GameManager.globalSettingData.infotemplatestyle.Equals ("0")) {
						hotSpotObj.transform.GetChild (1).GetComponent<Text> ().color = Color.black;
					} else {
						hotSpotObj.transform.GetChild (1).GetComponent<Text> ().color = Color.white;
					}
					hotSpotObj.transform.GetChild (1).GetComponent<Text> ().text = hotspotDataDictionary [i].pName;
				break;

			case "image":
					hotSpotObj.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite>(mediaPath + "image");
					break;


			case "video":
					hotSpotObj.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite> (mediaPath + "video");
				break;

			case "text":
					hotSpotObj.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite> (mediaPath + "info");
					break;

			case "audio":
					hotSpotObj.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite>(mediaPath + "audio");
					break;

			default:
					break;
			}

			// Looking at 2p − camera points the canvas straight away from the camera, so its front
			// faces the viewer. With the camera at the origin and the hotspot at (0,0,5), the
			// target is (0,0,10).
			hotSpotObj.transform.LookAt (2f * hotSpotObj.transform.position - camObject.transform.position);
            // The tag lets HotspotRemove find every spawned hotspot.
            hotSpotObj.tag = "Hotspot";
			// The loop index is the dictionary key that OpenHotspotPopup later receives as
			// contentId.
			handleHotSpotClick (hotSpotObj.transform.FindChild ("HotSpotButton").gameObject, i);
		}
	}

	/// <summary>
	/// Used to destory hostopt Gameobject
	/// </summary>
	public void HotspotRemove()
	{
		// Destroys every object tagged by AddButton; an empty result does nothing.
		GameObject[] objArrayToDestroy = GameObject.FindGameObjectsWithTag ("Hotspot");

		if (objArrayToDestroy.Length > 0) 
		{ 
			foreach (GameObject obj in objArrayToDestroy) 
			{
				Destroy (obj);
			}
		}
	}

	/// <summary>
	/// Used to Open  2D popup
	/// </summary>
	public void OpenHotspotPopup(GameObject hotspotObj, int contentId)
	{
        tempHotSpot = hotspotObj;
        // Hides the hotspot icon while its popup is open.
        hotspotObj.GetComponent<Image>().color = Color.clear;
		// Stop Audio other wise it will overlap.
	
		try {
			// Only drops the reference; no audio is stopped here.
			if (audioClipForVideo != null) {
				audioClipForVideo = null;
			}
		} catch (Exception) {
		}

		try {
			// Removes any earlier popup, so one is open at a time. This also restarts background
			// audio, which LoadAudioFile may pause again later.
			CloseHotspotPopup ();
		} catch (Exception) {
		}

		// Holds the prefab asset itself; the instance is tempHotspotDetailObj.
		hotspotDetailObj = ((GameObject)Resources.Load ("Prefabs/HotspotDetails"));


		GameObject tempHotspotDetailObj = Instantiate<GameObject> (hotspotDetailObj);
			
			// The tag is what CloseHotspotPopup searches for.
			tempHotspotDetailObj.transform.tag = "HotspotDetails";
			GameObject tempCanvasObj = tempHotspotDetailObj.transform.GetChild (0).gameObject;
			tempCanvasObj.transform.position = new Vector3 (hotspotObj.transform.position.x, hotspotObj.transform.position.y, hotspotObj.transform.position.z);
			tempCanvasObj.transform.LookAt (2f * tempCanvasObj.transform.position - camObject.transform.position);

			Dictionary<int, SlideHotspotData> hotspotDataDictionary = GameManager.slideHotspotDictionary;
			// Panel whose named children (Image, Description, VideoControl, AudioControl, buttons)
			// are laid out below.
			GameObject tempObj = tempHotspotDetailObj.transform.GetChild (0).GetChild (0).gameObject;
		try
		{
            // If any of these buttons is missing, the exception is swallowed and the remaining
            // icons are left unset.
            tempObj.transform.FindChild ("CloseButton").GetComponent<Image> ().sprite = Resources.Load<Sprite>(mediaPath + "close");
			tempObj.transform.FindChild ("VideoPlayButton").GetComponent<Image> ().sprite = Resources.Load<Sprite>(mediaPath + "VideoPause");
			tempObj.transform.FindChild ("AudioPlayButton").GetComponent<Image> ().sprite = Resources.Load<Sprite>(mediaPath  + "VideoPlay");
		} catch (Exception) {
		}

			// An empty name keeps whatever text the prefab already shows.
			if (hotspotDataDictionary [contentId].pName != string.Empty) {
				tempObj.transform.FindChild ("pNameText").GetComponent<Text> ().text = hotspotDataDictionary [contentId].pName;
			}

			switch (hotspotDataDictionary [contentId].type) {
			case "image":
				// Without a description the image is centred at 1024×512. With one, the image
				// moves up to y 111 and the description sits at y −289 in a 2048×300 box.
				if (hotspotDataDictionary [contentId].pDescription == string.Empty) {
					GameObject tempGameObj = tempObj.transform.FindChild ("Image").gameObject;
					RectTransform tempRectTransform = tempGameObj.GetComponent<RectTransform> ();
					tempRectTransform.localPosition = Vector3.zero;
					tempRectTransform.sizeDelta = new Vector2 (1024, 512);
                    

                    string tPath = SetSDCardPath(hotspotDataDictionary[contentId].typeValue);
                    StartCoroutine(loadImages(tempGameObj, tPath));
				} else {
					GameObject tempGameObj = tempObj.transform.FindChild ("Image").gameObject;
					RectTransform tempRectTransform = tempGameObj.GetComponent<RectTransform> ();
					tempRectTransform.localPosition = new Vector3 (0, 111, 0);

                    string imgFileName = SetSDCardPath(hotspotDataDictionary[contentId].typeValue);
                    StartCoroutine(loadImages(tempGameObj, imgFileName));

					GameObject tempDescriptionGameObj = tempObj.transform.FindChild ("Description").gameObject;
					RectTransform tempDescriptionRectTransform = tempDescriptionGameObj.GetComponent<RectTransform> ();
					tempDescriptionRectTransform.localPosition = new Vector3 (0, -289, 0);
					tempDescriptionRectTransform.sizeDelta = new Vector2 (2048, 300);
					tempDescriptionGameObj.GetComponent<Text> ().text = hotspotDataDictionary [contentId].pDescription;
				}

				// Narration is optional for image hotspots; without it the audio control is
				// hidden.
				if (hotspotDataDictionary [contentId].pAudio != string.Empty) {
					GameObject audioPlayButtonObject = tempObj.transform.FindChild ("AudioControl").gameObject;
                    string sdCardPath = SetSDCardPath(hotspotDataDictionary [contentId].pAudio);
                    StartCoroutine(LoadAudioFile(audioPlayButtonObject, sdCardPath));
				} else {
					tempObj.transform.FindChild ("AudioControl").gameObject.SetActive (false);
				}

				// Image popups never show the video control.
				DisableHotspotObject (tempObj, new string[]{ "VideoControl"});
				break;

			case "video":

				// Without a description the video area is 2048×720. With one it shrinks to
				// 2048×512 at y 548, above the description box.
				if (hotspotDataDictionary [contentId].pDescription == string.Empty) {
                        GameObject videoPlayObj = tempObj.transform.Find("VideoControl").gameObject;	
						RectTransform videoPlayObjRectTransform = videoPlayObj.GetComponent<RectTransform> ();
						videoPlayObjRectTransform.sizeDelta = new Vector2 (2048, 720);
						MediaPlayer popupMediaPlayerObj = videoPlayObj.GetComponentInChildren<MediaPlayer> ();
                    
					    string mFilePath = SetSDCardPath(hotspotDataDictionary [contentId].typeValue);
                        StartCoroutine(PlayVideoInPopup(popupMediaPlayerObj, mFilePath));
				} else {

					GameObject videoPlayObj = tempObj.transform.Find("VideoControl").gameObject;	
						RectTransform videoPlayObjRectTransform = videoPlayObj.GetComponent<RectTransform> ();
						videoPlayObjRectTransform.localPosition = new Vector3 (0, 548, 0);
						videoPlayObjRectTransform.sizeDelta = new Vector2 (2048, 512);


						MediaPlayer popupMediaPlayerObj = videoPlayObj.GetComponentInChildren<MediaPlayer> ();
						string tempVideoPath = SetSDCardPath(hotspotDataDictionary [contentId].typeValue);
                        StartCoroutine(PlayVideoInPopup(popupMediaPlayerObj, tempVideoPath));

						GameObject tempDescriptionGameObj = tempObj.transform.FindChild ("Description").gameObject;
						RectTransform tempDescriptionRectTransform = tempDescriptionGameObj.GetComponent<RectTransform> ();
						tempDescriptionRectTransform.localPosition = new Vector3 (0, -289, 0);
						tempDescriptionRectTransform.sizeDelta = new Vector2 (2048, 300);
						tempDescriptionGameObj.GetComponent<Text> ().text = hotspotDataDictionary [contentId].pDescription;
				}
				DisableHotspotObject (tempObj, new string[]{ "Image", "AudioControl"});
				break;

			// For text hotspots typeValue holds the text itself, not a file path.
			case "text":
					GameObject tempDescriptionGameObject = tempObj.transform.FindChild ("Description").gameObject;
					RectTransform tempDescriptionGameObjectRectTransform = tempDescriptionGameObject.GetComponent<RectTransform> ();
					tempDescriptionGameObjectRectTransform.localPosition = new Vector3 (0, -200, 0);
					tempDescriptionGameObjectRectTransform.sizeDelta = new Vector2 (2048,512);
					tempDescriptionGameObject.GetComponent<Text> ().text = hotspotDataDictionary [contentId].typeValue;
					if (hotspotDataDictionary [contentId].pAudio != string.Empty) {
						GameObject audioClipObj = tempObj.transform.FindChild ("AudioControl").gameObject;
						tempObj.transform.FindChild ("AudioControl").gameObject.SetActive (true);
						string tempAudioPath = SetSDCardPath(hotspotDataDictionary [contentId].pAudio);
                        StartCoroutine(LoadAudioFile(audioClipObj,tempAudioPath));
					} else {
						tempObj.transform.FindChild ("AudioControl").gameObject.SetActive (false);
					}

					DisableHotspotObject (tempObj, new string[]{ "Image", "VideoControl" });
				break;

			// For audio hotspots typeValue is the audio file path. The description only adds a
			// text box, and the audio control is centred in both branches.
			case "audio":
					if (hotspotDataDictionary [contentId].pDescription != string.Empty) {
						
						GameObject tempAudioDescriptionGameObject = tempObj.transform.FindChild ("Description").gameObject;
						RectTransform tempAudioDescriptionGameObjectRectTransform = tempAudioDescriptionGameObject.GetComponent<RectTransform> ();
						tempAudioDescriptionGameObjectRectTransform.localPosition = Vector3.zero;
						tempAudioDescriptionGameObjectRectTransform.sizeDelta = new Vector2 (2048, 512);
						tempAudioDescriptionGameObject.GetComponent<Text> ().text = hotspotDataDictionary [contentId].pDescription;
						GameObject audioClipObj = tempObj.transform.FindChild ("AudioControl").gameObject;
						RectTransform audioClipObjRectTransform = audioClipObj.GetComponent<RectTransform> ();
						audioClipObjRectTransform.localPosition = Vector3.zero;

						StartCoroutine (LoadAudioFile (audioClipObj, SetSDCardPath(hotspotDataDictionary [contentId].typeValue)));
					

					} else {
						GameObject audioClipObj = tempObj.transform.FindChild ("AudioControl").gameObject;
						RectTransform audioClipObjRectTransform = audioClipObj.GetComponent<RectTransform> ();
						audioClipObjRectTransform.localPosition = Vector3.zero;
						StartCoroutine (LoadAudioFile (audioClipObj, SetSDCardPath(hotspotDataDictionary [contentId].typeValue)));

					}


					DisableHotspotObject (tempObj, new string[]{ "Image", "VideoControl"});
					break;

			default:
					break;
			}
	}

	/// <summary>
	/// Used to Disable the Child GameObject
	/// </summary>
	public void DisableHotspotObject(GameObject bgPanelObject, string[] objectArray)
	{
		// FindChild returns null for a name that is not a child, so an unknown name throws here.
		for (int i = 0; i < objectArray.Length; i++) 
		{
			bgPanelObject.transform.FindChild (objectArray [i]).gameObject.SetActive (false);

		}
	}

	/// <summary>
	///  Used to Close the hotspot 2D pop up 
	/// </summary>
	void CloseHotspotPopup()
	{
		// Destroys every open popup. It restores full volume on the main video only if that video
		// is playing, then restarts background audio.
		GameObject[] hs = GameObject.FindGameObjectsWithTag ("HotspotDetails");

		if (hs.Length > 0) 
		{ 
			foreach (GameObject h in hs) 
			{
				Destroy (h);
			}
		}

		if (mediaPlayerObj != null && mediaPlayerObj.m_Control.IsPlaying()) {
			mediaPlayerObj.m_Volume = 1f;

		}
        print("-------------- CLOSE HOT SPOT ----------------");
        print("-------------- CLOSE HOT SPOT ----------------" + audioSourceForVideo);
        print("-------------- CLOSE HOT SPOT ---------------- hotspot-------------" + (audioSourceForVideo != null && audioSourceForVideo.isPlaying));
        if (audioSourceForVideo != null )
        {
            audioSourceForVideo.Play();
        }
	}


	/// <summary>
	/// Used to Play Video On 2D Popup Screen 
	/// </summary>
	public IEnumerator PlayVideoInPopup(MediaPlayer popupMediaPlayerObj, string videoPath)
	{
        // Silences the main video while the popup video exists. The popup opens without autoplay
        // and is paused, so it waits for the play button.
        mediaPlayerObj.m_Volume = 0f;
		popupMediaPlayerObj.Initialise();

		yield return new WaitForSeconds (0.1f);
		popupMediaPlayerObj.OpenVideoFromFile (MediaPlayer.FileLocation.AbsolutePathOrURL, videoPath, false);

		popupMediaPlayerObj.Pause ();
	}


	/// <summary>
	/// Used to Stop  and Play the Audio Clip on 2D Popup Screen
	/// </summary>
	public void AudioPlay(GameObject audioClipObj)
	{
		// Toggles the popup clip and does nothing while no clip has loaded. While the clip plays,
		// the main video and bgAudioObject are silenced; stopping it restores both to full volume.
		if (audioClipObj.GetComponent<AudioSource> ().clip != null) 
		{
			if (!audioClipObj.GetComponent<AudioSource> ().isPlaying) 
			{
					mediaPlayerObj.m_Volume = 0f;
					bgAudioObject.GetComponent<AudioSource> ().volume = 0f;
					audioClipObj.GetComponent<AudioSource> ().Play ();
			} else {
					mediaPlayerObj.m_Volume = 1f;
					bgAudioObject.GetComponent<AudioSource> ().volume = 1f;

					audioClipObj.GetComponent<AudioSource> ().Stop ();
			}
		}
	}

	/// <summary>
	/// Used to Load Audio file from the url
	/// </summary>
	public IEnumerator LoadAudioFile(GameObject audioClipObj, string audioPath)
	{
		// The popup may be destroyed before the download ends, so the clip is assigned only if the
		// object still exists. The main video is muted either way, and background audio pauses
		// unless SlideHotspotSettings.audiooverlap allows overlap.
		WWW w = new WWW(audioPath);
		yield return w;
		if(audioClipObj!=null){
			audioClipObj.GetComponent<AudioSource> ().clip = w.audioClip;
		}
			mediaPlayerObj.m_Volume = 0f;

			if (!SlideHotspotSettings.audiooverlap) {
				if (audioSourceForVideo != null && audioSourceForVideo.isPlaying) {
					audioSourceForVideo.Pause ();
				}
			}
	}


	/// <summary>
	/// Loads the scene's background audio, mutes the main video's own volume and starts the clip.
	/// </summary>
	public IEnumerator LoadExternalAudioFileForVideo(AudioSource audioSource, string audioPath)
	{
		WWW w = new WWW(audioPath);
		yield return w;

		if(audioSource!=null){
			audioSource.clip = w.audioClip;
		}

		mediaPlayerObj.m_Volume = 0f;
		audioSource.Play ();
	}

    private IEnumerator loadImages(GameObject imageObj, string imagePath)
    {
        // A 1×1 placeholder; LoadImage resizes it to the decoded image.
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(imagePath);
        yield return www;
        byte[] imageByte = www.bytes;
        texture.LoadImage(imageByte);
        Rect rec = new Rect(0, 0, texture.width, texture.height);
        // Centre pivot with 0.1 pixels per unit, so a 1024-pixel-wide image measures 10240 units.
        Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f,0.5f), 0.1f);
        imageObj.GetComponent<Image>().sprite = spriteToUse;
    }


	public void handleHotSpotEvent(string id) {

	}

	public void handleHotSpotClick(GameObject btn, int id)
	{
		// The added ButtonInteraction carries the hotspot's dictionary key.
		ButtonInteraction bScript= btn.AddComponent<ButtonInteraction> ();
		bScript.contentId = id;
	}

    /// <summary>
    /// Stops background audio, clears its loop flag and nulls both statics, so later popup closes
    /// no longer restart it.
    /// </summary>
    public void removeAudioInstances()
    {
		if (audioSourceForVideo != null) {

			audioSourceForVideo.Pause ();
			audioSourceForVideo.Stop ();
			audioSourceForVideo.loop = false;
			audioSourceForVideo = null;
			audioClipForVideo = null;
		}

    }
}
