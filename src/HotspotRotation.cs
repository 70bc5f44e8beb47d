using UnityEngine;

public class HotspotRotation : MonoBehaviour {

    // Use this for initialization
    void Start () {
        RectTransform rt = GetComponent<RectTransform>();
        // Sets the lower-left offset: left edge at 0, bottom edge raised 512 units.
        rt.offsetMin = new Vector2(0,512);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
