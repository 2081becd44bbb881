using UnityEngine;

//This script is for adjusting Orthographic camera size based on Screen height
public class CameraScale : MonoBehaviour {
	
	// camera
	public Camera UICam;

	void Awake () {
		float orthosize = Screen.height / 2f;
		if (Screen.height > 800) //IPad
			orthosize = orthosize / 2;
		if (Screen.height < 640) //android
			orthosize = 300;
        UICam.orthographicSize = orthosize;
		
		GUISettings.OrfoSize = orthosize;
		
		
		// MyScreen height always comes out as twice orthosize; a 1536-pixel-high screen gives size
		// 384 and a 768-unit virtual height.
		float scrwidth = Screen.height / orthosize;
		scrwidth = scrwidth / 2;
		GUISettings.MyScreen = new Vector2(Screen.width / scrwidth, Screen.height / scrwidth);
			
	}
}
