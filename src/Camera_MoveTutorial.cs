/*
 * Orbits the main camera by drag and eases it to and from a close-up plane, working with the
 * tutorial menu component. Start creates one pivot object at the camera's pose. Drags rotate that
 * pivot, and Update moves the camera toward the plane, back to the pivot, or onto the pivot's
 * rotation, checked in that order. Unlike the other camera scripts, it ignores pause state and has
 * no viewpoint switching.
 */
using UnityEngine;

public class Camera_MoveTutorial : MonoBehaviour {

    public float MinY;//-45 or 45
    public float MaxY;//60 or 250 by default
    

    public PMenuTutorial P_Menu;

    public GameObject ScalePlane;
    Transform Pivot;

    Transform ScalePivot;

    Transform MainCamera;

    Vector3 Camera_Angel;

    float speed = 0.1f;

    public bool UscalingCamera; //trainning
    public bool MovingCamera; //fixing position
    public bool ScalingCamera; //going for scale

	Quaternion EndRotation;

    /// <summary>
    /// Uses the same clamps as the main scene: pitch is held to 340..30 degrees through zero, and
    /// yaw is kept outside MinY..MaxY. With 45 and 250, a yaw of 100 becomes 45.
    /// </summary>
    void OnDragMain(DragGesture gesture)
    {
		if(!P_Menu.MenuDragging && !P_Menu.SetPause && !P_Menu.Scaling){
	            Camera_Angel     = Pivot.eulerAngles;

            Camera_Angel    += new Vector3(-gesture.DeltaMove.y * speed, gesture.DeltaMove.x * speed, 0);

            if (Camera_Angel.x > 30 && Camera_Angel.x < 200)
                Camera_Angel.x = 30;
            else if (Camera_Angel.x < 340 && Camera_Angel.x > 200)
                Camera_Angel.x = 340;
			
			if (Camera_Angel.y > MinY && Camera_Angel.y < 200)
                Camera_Angel.y = MinY;
			else if (Camera_Angel.y < MaxY && Camera_Angel.y > 200)
                Camera_Angel.y = MaxY;
            

            Pivot.eulerAngles = Camera_Angel;
			 
		  MovingCamera = true;
		}
    }
    
    void Start()
    {
		MainCamera = Camera.main.transform;
        GameObject P1 = new GameObject();
        P1.name = "MyPIVOT";
        Pivot = P1.transform;
        Pivot.position = MainCamera.position;
        Pivot.rotation = MainCamera.rotation;
        // Shares the pivot's transform, so returning from the close-up lands on the current orbit
        // pose.
        ScalePivot = Pivot;
    }

    void Update()
    {

		if (ScalingCamera)
        {
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePlane.transform.rotation, Time.deltaTime * 5.0f);
            MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.transform.position, Time.deltaTime * 5.0f);
            MovingCamera = false;
            UscalingCamera = false;

			// Scaling is set at 0.5 units, before arrival, so drags stop early.
			if(Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.5f)
				P_Menu.Scaling = true;
            if (Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.1f && Quaternion.Angle(MainCamera.rotation, ScalePlane.transform.rotation) < 0.1f)    
            {
                ScalingCamera = false;
				P_Menu.BackButton.gameObject.SetActive(true);
			}
        }
		else if(UscalingCamera)
         {
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePivot.rotation, Time.deltaTime * 5.0f);
            MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePivot.position, Time.deltaTime * 5.0f);
            MovingCamera = false;

            // The rotation snap below finishes the return that Lerp only approaches.
            if (Vector3.Distance(MainCamera.position, ScalePivot.position) < 0.1f && Quaternion.Angle(MainCamera.rotation, ScalePivot.rotation) < 0.1f)
            {
                UscalingCamera = false;
                MovingCamera = true;
				P_Menu.Scaling = false;
				MainCamera.rotation = ScalePivot.rotation;
                Pivot.rotation = ScalePivot.rotation;
            }
        }
        else if (MovingCamera && !P_Menu.Scaling)
        {
            // Drags only move the pivot; the camera follows it here until it is within 0.1
            // degrees.
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, Pivot.rotation, Time.deltaTime * 5.0f);
            if (Quaternion.Angle(MainCamera.rotation, Pivot.rotation) < 0.1f)
            {
                MovingCamera = false;
            }

        }
    }
}
