/*
 * Orbits the main camera by drag and eases it between an orbit pivot, a close-up plane and two
 * viewpoints, keeping the menu component's flags in step. Start builds pivot objects from the
 * camera's starting pose and the inspector's second pose. Drags rotate only the pivot, and Update
 * moves the camera toward whichever target the flags select. ScalingCamera outranks
 * UscalingCamera, which outranks MovingCamera, while CameraChangingPosition runs alongside them
 * and blocks the scaling and orbit branches.
 */
using UnityEngine;

public class Camera_Move : MonoBehaviour {

    public float MinY;//-45 or 45
	public float MaxY;//60 or 250 by default
	//Totuorial camera Min Max values
	public float MinY1;//-45 or 45
	public float MaxY1;//60 or 250 by default
	
	//Second position camera Min Max values
	public float MinY2;//-45 or 45
	public float MaxY2;//60 or 250 by default
	
	public Pleyer_Menu P_Menu;

    public Transform ScalePlane;
    Transform Pivot;
	Transform FirstPosPivot;
	Transform SecondPosPivot;
	Transform ElsePivot;

    Transform ScalePivot;
	
	Transform MainCamera;
	
	public bool hint;
	public bool showhint;

    Vector3 Camera_Angel;

    float speed = 0.1f;
	
	public bool FirstPos = true;

    public bool UscalingCamera; //trainning
    public bool MovingCamera; //fixing position
    public bool ScalingCamera; //going for scale
	public bool CameraChangingPosition;
	
	Quaternion SecondRotation;
	public Vector3 SecondPosition;
	public Vector3 SecondPosAngle;
	
	/// <summary>
	/// Flips between the viewpoints. With FirstPos true, the yaw limits become MinY2/MaxY2 and
	/// ElsePivot copies the second pose; otherwise it gets the first limits and the starting pose.
	/// Update does the move, so Start must have run first.
	/// </summary>
	public void CameraChangePosition(){
		CameraChangingPosition = true;
		if(FirstPos){
		MinY = MinY2;
		MaxY = MaxY2;
		ElsePivot.position = SecondPosPivot.position;
		ElsePivot.rotation = SecondPosPivot.rotation;
		}else{
		MinY = MinY1;
		MaxY = MaxY1;
		ElsePivot.position = FirstPosPivot.position;
		ElsePivot.rotation = FirstPosPivot.rotation;
		}
		FirstPos = !FirstPos;
	}

    /// <summary>
    /// Turns drag deltas into pivot angles at 0.1 degree per unit. Euler angles read back as
    /// 0..360, so pitch is held within 340..30 through zero: 35 becomes 30 and 300 becomes 340. Yaw
    /// is pushed outside MinY..MaxY: with 45 and 250, a yaw of 60 becomes 45 and 230 becomes 250.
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
		if(MinY1 != 0 && MaxY1 != 0){
			MinY = MinY1;
			MaxY = MaxY1;
		}
		MainCamera = Camera.main.transform;
		GameObject P1 = new GameObject();
		GameObject P2 = new GameObject();
		GameObject P3 = new GameObject();
		GameObject P4 = new GameObject();
        P1.name = "MyPIVOT";
        Pivot = P1.transform;
		FirstPosPivot = P2.transform;
		SecondPosPivot = P3.transform;
		ElsePivot = P4.transform;
        Pivot.position = MainCamera.position;
		Pivot.rotation = MainCamera.rotation;
		
		FirstPosPivot.position = Pivot.position;
		FirstPosPivot.rotation = Pivot.rotation;
		
        // This is the same transform as Pivot, so leaving the close-up returns to wherever the
        // orbit currently points.
        ScalePivot = Pivot;
			
		SecondRotation.eulerAngles = SecondPosAngle;
		
		
		SecondPosPivot.position =   SecondPosition;
        SecondPosPivot.rotation = SecondRotation;
		
		// Starts at the second pose so that the first CameraChangePosition call, made with
		// FirstPos true, already matches it.
		ElsePivot.position = SecondPosPivot.position;
        ElsePivot.rotation = SecondPosPivot.rotation;
		
    }

    void Update()
    {
		if(hint)
   		 {	if(Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.1f && Quaternion.Angle(MainCamera.rotation, ScalePlane.transform.rotation) < 2.5f)
	   		 {
				showhint = true;
			}
		}
		if (ScalingCamera && !CameraChangingPosition && !P_Menu.SetPause && !P_Menu.SetTitan)
        {
            // A Lerp by deltaTime*5 closes a share of the remaining gap each frame, about 8% at 60
            // fps. The camera only nears the target, so the thresholds below end the move.
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePlane.transform.rotation, Time.deltaTime * 5.0f);
            MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.transform.position, Time.deltaTime * 5.0f);
            MovingCamera = false;
            UscalingCamera = false;

			// Within 0.5 units the menu is marked as scaled, which blocks drags before the camera
			// settles.
			if(Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.5f)
				{P_Menu.Scaling = true;
				P_Menu.HintButton.SetActive(false);}
            if (Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.1f && Quaternion.Angle(MainCamera.rotation, ScalePlane.transform.rotation) < 0.1f)    
            {
                ScalingCamera = false;
				if(P_Menu.HintButton.activeSelf){
					P_Menu.HintButton.SetActive(false);
				}
				if(!P_Menu.Showing){
				P_Menu.BackButton.gameObject.SetActive(true);
				}
			}
        }
		else if(UscalingCamera)
         {
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePivot.rotation, Time.deltaTime * 5.0f);
            MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePivot.position, Time.deltaTime * 5.0f);
            MovingCamera = false;
			if(P_Menu.BackButton.gameObject.activeSelf){
				P_Menu.BackButton.gameObject.SetActive(false);
			}
			
            // A looser 0.2 position tolerance ends the return. The rotation is then snapped
            // exactly, and the orbit branch takes over.
            if (Vector3.Distance(MainCamera.position, ScalePivot.position) < 0.2f && Quaternion.Angle(MainCamera.rotation, ScalePivot.rotation) < 0.1f)
            {
                UscalingCamera = false;
                MovingCamera = true;
				P_Menu.Scaling = false;
				MainCamera.rotation = ScalePivot.rotation;
                Pivot.rotation = ScalePivot.rotation;
				if(!P_Menu.HintButton.activeSelf){
					P_Menu.HintButton.SetActive(true);
				}
            }
        }
        else if (MovingCamera && !P_Menu.Scaling && !CameraChangingPosition)
        {
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, Pivot.rotation, Time.deltaTime * 5.0f);
            if (Quaternion.Angle(MainCamera.rotation, Pivot.rotation) < 0.1f)
            {
                MovingCamera = false;
            }

        }
		if(CameraChangingPosition)
		{
		            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ElsePivot.rotation, Time.deltaTime * 5.0f);
            MainCamera.position = Vector3.Lerp(MainCamera.position, ElsePivot.position, Time.deltaTime * 5.0f);
           	 if (Vector3.Distance(MainCamera.position,ElsePivot.position) < 0.1f && Quaternion.Angle(MainCamera.rotation, ElsePivot.rotation) < 0.1f)    
            {
				
				// The pivot adopts the arrival pose so that later drags orbit from the new
				// viewpoint.
				Pivot.position = MainCamera.position;
                Pivot.rotation = MainCamera.rotation;
                CameraChangingPosition = false;
                MovingCamera = true;
			}
		}
		
		// Nothing here clears showhint, so once it is set, ShowHint is called every frame.
		if(showhint){
			P_Menu.ShowHint();}
    }
}
