/*
 * Orbits the camera for the prison scene: drags rotate a pivot object, and Update eases the camera
 * to a close-up plane, back to the pivot, along the pivot's rotation, or to another position. It
 * uses the same flag priorities and menu handshakes as the main camera. The viewpoint switch only
 * raises a flag, and its target comes from ElsePivot. Start replaces ElsePivot with a new object
 * at the world origin, and ElsePivot, like ScalePivot, is public so other code can move it. Pitch
 * may reach 45 degrees instead of 30.
 */
using UnityEngine;

public class Camera_Move_Prison : MonoBehaviour {

    public float MinY;//-45 or 45
	public float MaxY;//60 or 250 by default
	//Totuorial camera Min Max values
	public float MinY1;//-45 or 45
	public float MaxY1;//60 or 250 by default
	
	//Second position camera Min Max values
	public float MinY2;//-45 or 45
	public float MaxY2;//60 or 250 by default
	
	public Pleyer_Menu_Prison P_Menu;

    public Transform ScalePlane;
    Transform Pivot;
	Transform FirstPosPivot;
	Transform SecondPosPivot;
	public Transform ElsePivot;

    public Transform ScalePivot;
	
	Transform MainCamera;
	
	public bool hint;
	public bool showhint;

    Vector3 Camera_Angel;

    float speed = 0.1f;
public GameObject Tmp;
	public bool FirstPos = true;

    public bool UscalingCamera; //trainning
    public bool MovingCamera; //fixing position
    public bool ScalingCamera; //going for scale
	public bool CameraChangingPosition;
	Quaternion SecondRotation;
	public Vector3 SecondPosition;
	public Vector3 SecondPosAngle;
	

	/// <summary>
	/// Only starts the move; the yaw limits and the target are not switched here.
	/// </summary>
	public void CameraChangePosition(){
		CameraChangingPosition = true;
	}

    void OnDragMain(DragGesture gesture)
    {
		if(!P_Menu.MenuDragging && !P_Menu.SetPause && !P_Menu.Scaling){
	            Camera_Angel     = Pivot.eulerAngles;

            Camera_Angel    += new Vector3(-gesture.DeltaMove.y * speed, gesture.DeltaMove.x * speed, 0);

            // Pitch values between 45 and 200 become 45, and values between 200 and 340 become
            // 340; for example, 50 becomes 45.
            if (Camera_Angel.x > 45 && Camera_Angel.x < 200)
                Camera_Angel.x = 45;
            else if (Camera_Angel.x < 340 && Camera_Angel.x > 200)
                Camera_Angel.x = 340;
			
			// Yaw must stay at or below MinY, or at or above MaxY. With MinY 45 and MaxY 250, a
			// yaw of 120 becomes 45.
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
		// The tutorial limits override only when both are nonzero.
		if(MinY1 != 0 && MaxY1 != 0){
			MinY = MinY1;
			MaxY = MaxY1;
		}
		MainCamera = Camera.main.transform;
		Tmp = new GameObject();
		GameObject P4 = new GameObject();
        Tmp.name = "MyPIVOT";
        Pivot = Tmp.transform;
		ElsePivot = P4.transform;
        Pivot.position = MainCamera.position;
		Pivot.rotation = MainCamera.rotation;
			
        ScalePivot = Pivot;
    }

    void Update()
    {
		// Scaling waits while the game is paused, in the titan state, or during a position change.
		if (ScalingCamera && !CameraChangingPosition && !P_Menu.SetPause && !P_Menu.SetTitan)
        {
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePlane.transform.rotation, Time.deltaTime * 5.0f);
            MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.transform.position, Time.deltaTime * 5.0f);
            MovingCamera = false;
            UscalingCamera = false;

			if(Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.5f)
				{P_Menu.Scaling = true;
				P_Menu.HintButton.SetActive(false);}
            if (Vector3.Distance(MainCamera.position, ScalePlane.transform.position) < 0.1f && Quaternion.Angle(MainCamera.rotation, ScalePlane.transform.rotation) < 0.1f)    
            {
                ScalingCamera = false;
				if(P_Menu.HintButton.activeSelf){
					P_Menu.HintButton.SetActive(false);}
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

            // This 0.2 tolerance is looser than the 0.1 used elsewhere, and the rotation snap
            // below covers the gap.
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
            // Only position moves, and arrival checks distance alone, so the camera keeps its
            // current rotation through the switch.
            MainCamera.position = Vector3.Lerp(MainCamera.position, ElsePivot.position, Time.deltaTime * 5.0f);
           	 if (Vector3.Distance(MainCamera.position,ElsePivot.position) < 0.1f)
            {
				
				// The pivot takes the new pose so that drags resume from it.
				Pivot.position = MainCamera.position;
                Pivot.rotation = MainCamera.rotation;
                CameraChangingPosition = false;
                MovingCamera = true;
			}
		}
    }
}
