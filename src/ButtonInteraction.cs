using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Opens the popup of hotspot contentId when its button is clicked.
/// </summary>
public class ButtonInteraction : MonoBehaviour {

	public int contentId;

	void Start ()
	{
		EventTrigger trigger = GetComponentInParent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => { FindObjectOfType<HandlingUINavigation>().OpenHotspotPopup(gameObject, contentId); });
		trigger.triggers.Add(entry);
	}
}
