// The start: it does the host's part, the engine's and the native app's. It loads a tour file,
// builds the scene that Unity would load, shows the slide, runs frames and passes typed pointer,
// key and pause events.
using System;
using System.Collections.Generic;
using System.IO;
using MarzipanoVRDataFormat;
using Newtonsoft.Json.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Console host of the panorama scripts.
/// </summary>
public static class Player {

	static void Main(string[] args)
	{
		HandlingUINavigation navigation = Show(Load(args[0]));
		Console.Write(Engine.Print());
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(navigation, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// Reads a tour file into the slide settings and hotspots; returns the message that shows the slide and its file.
	/// </summary>
	public static string[] Load(string file)
	{
		JObject tour = JObject.Parse(File.ReadAllText(file));
		GameManager.globalSettingData = tour["global"].ToObject<GlobalSettingData>();
		GameManager.slideHotspotDictionary = tour["hotspots"].ToObject<Dictionary<int, SlideHotspotData>>();
		SlideHotspotSettings.audio = (string)tour["audio"];
		SlideHotspotSettings.loopbgaudio = (bool?)tour["loopbgaudio"] == true;
		SlideHotspotSettings.loopbgvideo = (bool?)tour["loopbgvideo"] == true;
		SlideHotspotSettings.audiooverlap = (bool?)tour["audiooverlap"] == true;
		return tour["photo"] != null ? new[] { "ImageDisplayOnSphere", (string)tour["photo"] } : new[] { "VideoPlayOnSphere", (string)tour["video"] };
	}

	/// <summary>
	/// Builds the scene that Unity would load, sends the slide's message as the native app does and runs one second of frames.
	/// </summary>
	public static HandlingUINavigation Show(string[] slide)
	{
		Engine.Reset();
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		GameObject photoSphere = new GameObject("Photo Sphere");
		GameObject photoMesh = new GameObject("PhotoSphere");
		photoMesh.transform.parent = photoSphere.transform;
		photoMesh.AddComponent<MeshRenderer>().materials = new[] { new Material() };
		GameObject videoSphere = new GameObject("Video Sphere");
		GameObject host = new GameObject("UI Navigation");
		host.AddComponent<AudioSource>();
		HandlingUINavigation navigation = host.AddComponent<HandlingUINavigation>();
		navigation.photoSphere = photoSphere;
		navigation.videoSphere = videoSphere;
		navigation.mediaPlayerObj = videoSphere.AddComponent<MediaPlayer>();
		navigation.camObject = camera;
		navigation.bgAudioObject = host;
		host.SendMessage(slide[0], slide[1]);
		Engine.Run(1);
		return navigation;
	}

	/// <summary>
	/// Runs a typed command: show, wait S, enter N, exit N, click N, key K, pause, resume, pref KEY VALUE, send Method [arg].
	/// </summary>
	static void Command(HandlingUINavigation navigation, string[] words)
	{
		try {
			switch (words.Length == 0 ? "" : words[0]) {
			case "show":
				Console.Write(Engine.Print());
				break;
			case "wait":
				Engine.Run(float.Parse(words[1]));
				break;
			case "enter":
				Trigger(words[1]).OnPointerEnter(new BaseEventData());
				break;
			case "exit":
				Trigger(words[1]).OnPointerExit(new BaseEventData());
				break;
			case "click":
				Trigger(words[1]).OnPointerClick(new BaseEventData());
				break;
			case "key":
				Input.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "pause":
			case "resume":
				Engine.Pause(words[0] == "pause");
				break;
			case "pref":
				PlayerPrefs.SetString(words[1], words[2]);
				break;
			case "send":
				navigation.gameObject.SendMessage(words[1], words.Length < 3 ? null : int.TryParse(words[2], out int id) ? Engine.Find(id) : words[2]);
				break;
			default:
				Console.WriteLine("unknown command: " + string.Join(" ", words));
				break;
			}
		} catch (Exception e) {
			Console.WriteLine("cannot " + string.Join(" ", words) + ": " + e.Message);
		}
	}

	static EventTrigger Trigger(string id) => Engine.Find(int.Parse(id))?.GetComponent<EventTrigger>() ?? throw new ArgumentException("object " + id + " has no EventTrigger");
}
