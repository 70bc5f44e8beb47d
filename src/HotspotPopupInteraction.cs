/*
 * Makes popup controls work as dwell buttons. When the pointer enters, a fill image grows; once
 * the fill reaches 0.99, the button acts by its GameObject name: it toggles the parent's
 * AudioSource, toggles the sibling AVPro player, or closes the popup. Start registers the enter
 * and exit listeners on the parent's EventTrigger. Outside VR mode the fill jumps to 0.99 on
 * entry, so the action fires at once. Icons are picked from HandlingUINavigation.themeInfo.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RenderHeads.Media.AVProVideo;


public class HotspotPopupInteraction : MonoBehaviour
{
	private bool shouldAnimate;
	public GameObject fillImageObj;

	public static string themeTemplate;
    void Start()
    {
		shouldAnimate = false;
		try
		{
			if (transform.Find ("FillImage") != null) {
				fillAmount = 0.0f;
				fillImageObj.GetComponent<Image> ().fillAmount = fillAmount;
			}
		}
		catch(Exception)
		{

		}

		AddEventTrigger ();
    }

	/// <summary>
	/// Fill added per second; at 1 the button fires after about 0.99 s of dwell.
	/// </summary>
	private float timeTofillRectile = 1f;
	private float fillAmount;
    void Update()
    {
		// Filling stops while GameManager.waitbeforeNextImage is set.
		if(shouldAnimate == true && GameManager.waitbeforeNextImage == false)
		{
			// At 60 fps each frame adds about 0.0167, so about 60 frames reach the threshold.
			fillAmount += Time.deltaTime * timeTofillRectile;
            if(fillImageObj != null)
			    fillImageObj.GetComponent<Image>().fillAmount = fillAmount;

            // A missing key returns an empty string, which does not equal "False", so filling
            // proceeds as in VR mode.
            if(PlayerPrefs.GetString("PREFS_VRMODEENABLED").Equals("False"))
            {
                fillAmount = 0.99f;
                shouldAnimate = false;
            }
		}

		// Reset before the action runs; in VR mode staying on the button fills it again and fires again.
		if(fillAmount >= 0.99f)
		{
            // A fill that was pushed to 0.99 lands here on the same frame, so a pointer entry
            // outside VR mode acts immediately.
            fillAmount = 0f;
			ButtonClicked ();
		}
    }


    void ButtonClicked()
    {
        print(" Button Clicked ------------- hotspot");
		string mediaPath = string.Empty;
		// Copied into the static field that enableHotSpot later reads to choose the icon colour.
		themeTemplate = HandlingUINavigation.themeInfo;
		print ("themeTemplate------------------------------" + themeTemplate);
		if(themeTemplate.Equals("0"))
        {
			mediaPath = "Icon/Black/";
	    }
        else
        {
            mediaPath = "Icon/White/";
        }

		switch (this.gameObject.name)	
		{
		case "AudioPlayButton":

			// The AudioSource sits on this button's parent, next to the play button.
			bool isAudioSourcePlaying = this.transform.parent.GetComponent<AudioSource> ().isPlaying;
				if (!isAudioSourcePlaying)
				{
					this.transform.parent.GetComponent<AudioSource>().Play();
					this.transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> (mediaPath + "VideoPause");
						
				}
				else
				{
					this.transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> (mediaPath  + "VideoPlay");
					this.transform.parent.GetComponent<AudioSource> ().Stop ();
				}
			
				break;

		case "VideoPlayButton":
            
                // The player is found by its child name under the same parent.
                MediaPlayer mediaPlayerObj = this.gameObject.transform.parent.FindChild("AVPro Video MediaPlayer").GetComponent<MediaPlayer>();
                if (mediaPlayerObj.m_Control.IsPlaying())
				{
				
			   transform.parent.FindChild("VideoPlayButton").GetComponent<Image>().sprite = Resources.Load<Sprite>(mediaPath + "VideoPlay");
                mediaPlayerObj.Pause();

                }
                else
                {

			   transform.parent.FindChild("VideoPlayButton").GetComponent<Image>().sprite = Resources.Load<Sprite>(mediaPath + "VideoPause");
                mediaPlayerObj.Play();
					
                }
				break;
			case "CloseButton":
			// StartCoroutine runs enableHotSpot up to its first yield right away, so the icon
			// colour and background audio are restored before the popup is destroyed.
			StartCoroutine (enableHotSpot (HandlingUINavigation.tempHotSpot));
				Destroy (this.transform.root.gameObject);
			 
			    break;
			default:

                break;
        }
    }

    void AddEventTrigger()
    {
		// Requires an EventTrigger on this object or a parent; otherwise this throws.
		EventTrigger trigger = GetComponentInParent<EventTrigger>();
    EventTrigger.Entry entry = new EventTrigger.Entry();
    entry.eventID = EventTriggerType.PointerEnter;
    entry.callback.AddListener((eventData) => { PointerEnter(); });
    trigger.triggers.Add(entry);

		EventTrigger.Entry entryPointerExit = new EventTrigger.Entry();
		entryPointerExit.eventID = EventTriggerType.PointerExit;
		entryPointerExit.callback.AddListener((eventData) => { PointerExit(); });
		trigger.triggers.Add(entryPointerExit);
    }

    void PointerEnter()
    {
        shouldAnimate = true;
    }

    /// <summary>
    /// Resets the fill so that a re-entry starts the dwell over.
    /// </summary>
    void PointerExit()
    {
        shouldAnimate = false;
		fillAmount = 0f;
		if (transform.Find ("FillImage") != null) {
			fillImageObj.GetComponent<Image> ().fillAmount = 0f;
		}
		this.GetComponent<Image> ().fillAmount = 0f;
    }


	/// <summary>
	/// Gives the hotspot icon back the theme colour that OpenHotspotPopup cleared, and resumes
	/// background audio if there is any.
	/// </summary>
	public IEnumerator enableHotSpot(GameObject hotspot)
	{
		if (themeTemplate.Equals("1")) {
			hotspot.GetComponent<Image> ().color = Color.white;

		} else {
			hotspot.GetComponent<Image> ().color = Color.black;
		}
	
		if (HandlingUINavigation.audioSourceForVideo != null) {

			HandlingUINavigation.audioSourceForVideo.Play ();
		}
		yield return new WaitForSeconds (1f);
	}
}
