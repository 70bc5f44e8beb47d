using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example tours through the Player and works their hotspots and buttons.
/// </summary>
static class Scene {

	static readonly string Examples = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../examples"));

	public static HandlingUINavigation Open(string tour, Action change = null)
	{
		Environment.SetEnvironmentVariable("SDCARD", Path.Combine(Examples, "sdcard"));
		string[] slide = Player.Load(Path.Combine(Examples, tour));
		change?.Invoke();
		return Player.Show(slide);
	}

	public static GameObject Hotspot(int key) => GameObject.FindGameObjectsWithTag("Hotspot")[key];

	/// <summary>
	/// Clicks the hotspot's button and returns the panel of its popup.
	/// </summary>
	public static Transform Popup(int key)
	{
		Hotspot(key).transform.Find("HotSpotButton").GetComponent<EventTrigger>().OnPointerClick(null);
		Engine.Run(0.2f);
		return GameObject.FindGameObjectsWithTag("HotspotDetails")[0].transform.GetChild(0).GetChild(0);
	}

	/// <summary>
	/// Gazes at a button for one frame outside VR mode.
	/// </summary>
	public static void Press(Transform button)
	{
		PlayerPrefs.SetString("PREFS_VRMODEENABLED", "False");
		button.GetComponent<EventTrigger>().OnPointerEnter(null);
		Engine.Frame();
		button.GetComponent<EventTrigger>().OnPointerExit(null);
	}
}
