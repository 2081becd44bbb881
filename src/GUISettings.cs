using UnityEngine;

/// <summary>
/// Filled by CameraScale.Awake; read before it runs, both hold zero.
/// </summary>
public static class GUISettings {
	
	//I use this class to create a virtual screen size for any device
	public static Vector2 MyScreen{get; set; }
	
	//I use this for storing orthographic camreasize
	public static float OrfoSize{ get; set; }
}
