using System.Collections.Generic;
using MarzipanoVRDataFormat;

/// <summary>
/// The tour's state shared by the scripts: the current slide's hotspots by key, the global settings,
/// and whether the gaze buttons wait before the next image.
/// </summary>
public class GameManager {

	public static Dictionary<int, SlideHotspotData> slideHotspotDictionary;
	public static GlobalSettingData globalSettingData;
	public static bool waitbeforeNextImage;
}
