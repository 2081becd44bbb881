/*
 * Drives the prison level's puzzle chain: gadgets handed out one at a time, wall switches, a
 * five-digit code lock, a password monitor and the closing camera move to the door. Each scene
 * object is shown or hidden by moving it up or down along y, usually by 100, so an object's place
 * depends on how many paired moves it has had. Progress is kept in PlayerPrefs: a "Switches"
 * string with one '0' or '1' per switch, "Gadget_number" and "Used", plus flags for the code bars
 * and password. ReadPlayerPrefs replays that saved state into the scene. MenuGadgetDisappear moves
 * play on to the next gadget, and after the last one it starts the ending timers.
 */
using UnityEngine;

public class GadgetsList_Prison : MonoBehaviour {

    [SerializeField]      
    public GadgetType1[] Gadget;
    
    [SerializeField]
    public SwitchesType1[] Switches;
    
    public Transform FirstGadgetPlane;
    public AudioSource TakeGadgetAudio;
    public ParticleSystem TakeGadgetParticle;
    
    public TextMesh[] CodeText;
	public string CodeNumber;
	public Transform CodePlane;
	public AudioSource CodeClickAudio;
	
	public Pleyer_Menu_Prison Menu;
	public Camera_Move_Prison CameraMove;
	
	public Transform MCamera;
	
	public TextMesh GadgetName;
	public Transform LoadingText;
	
	public Transform PauseButton;
	public Vector3 EndCameraPosition;
	public Vector3 EndAngle;
	/// <summary>
	/// Set by CameraMoveToDoor; while true, Update turns the camera toward EndCameraRotation.
	/// </summary>
	private bool LevelEnding=false;
	/// <summary>
	/// Built in Start from the EndAngle Euler angles; it is the target rotation of the ending turn.
	/// </summary>
	private Quaternion EndCameraRotation;
	
	/// <summary>
	/// Set once the ending turn is within 1 degree; the next Update plays the door animation and
	/// clears it, so the door plays once.
	/// </summary>
	private bool CameraMoving=false;
	public AudioSource DoorAudio;
	public Animation DoorAnimation;

	//-------------------------Titanium----------------	
	
	public bool HasHitanium=false;
	public GameObject TitaniumMenu;
	public GameObject TitaniumLoad;
	public bool HasTitaniumActive=false;
	public GameObject TitaniumActive;
	public TextMesh Titaniumtext;
	public string[] TitaniumCode;
	
	
	//-----------------Exit prison---------------------------
	
	public GameObject ScalePlanesPilows;
	public Transform PilowPrefab;
	public Transform DuvetPrefab;
	public TextMesh[] CodeBarText;
	public Transform[] CodeBars;
	public Animation CodeDoorAnimation;
	public AudioSource CodeDoorAudio;
	public GameObject MonitorPasswording;
	public GameObject MonitorWithExitCode;
	public Transform CodingExitPlane;
	public AudioSource PillowCutAudio;

	
	public GameObject GadgetsFolder;

	/// <summary>
	/// One slot per switch, sized in Start; ReadPlayerPrefs fills it from the saved "Switches"
	/// string.
	/// </summary>
	public int[] PlayerPrefsSwitches;
	
	public GameObject CongratulationScreen;
	
	/// <summary>
	/// Runs 1 s after the ending starts; hiding the buttons keeps the player from pausing or going
	/// back during the camera turn.
	/// </summary>
	private void CameraMoveToDoor(){
		
		PauseButton.gameObject.SetActive(false);
		Menu.BackButton.gameObject.SetActive(false);
		Menu.BackButton.gameObject.SetActive(false);
		Menu.HintButton.gameObject.SetActive(false);
		
		LevelEnding=true;
		
	}
	
	/// <summary>
	/// Steps one bar's digit up with wraparound: "9" parses to 9, becomes 10 and wraps to 0. Text
	/// that won't parse gives 0, so it shows 1. After every step the five bars are checked against
	/// the fixed combination.
	/// </summary>
	public void CodeBarsCoding(int ID){
		
		print ("NUM"+ID);
		
		int Num;
		
		int.TryParse(CodeBarText[ID].text, out Num);
		
		Num++;
		if (Num>9){
			Num=0;
		}
		
		string NumText;
		
		NumText=Num.ToString();
		
		CodeBarText[ID].text=NumText;
		
		if (CodeBarText[0].text=="5"&&
			CodeBarText[1].text=="7"&&
			CodeBarText[2].text=="2"&&
			CodeBarText[3].text=="9"&&
			CodeBarText[4].text=="1"){
					
				// Stored so ReadPlayerPrefs can reopen the door and reset the digits on a later
				// load.
				PlayerPrefs.SetInt("CodeBarsOk",1);
				
				Menu.CodeBarsOpen=true;
				
				CodeDoorAudio.Play();
				CodeDoorAnimation.Play();
				
		}
		
	}
	
	private void CongratulationScreenOn(){
		
		CongratulationScreen.SetActive(true);
		
	}
	
	/// <summary>
	/// The cut duvet replaces the original, which is destroyed.
	/// </summary>
	public void CutDuvet(Transform TR){
		
		Transform Tran=Instantiate(DuvetPrefab,Vector3.zero,Quaternion.identity) as Transform;
		
		PillowCutAudio.Play();
		
		Tran.position=TR.position;
		Tran.rotation=TR.rotation;
		
		Destroy(TR.gameObject);
		
	}
	
	/// <summary>
	/// The cut pillow is parented under the original and takes its parent's rotation; the original
	/// is only hidden, not destroyed.
	/// </summary>
	public void CutPillow(Transform TR){
		
		Transform Tran=Instantiate(PilowPrefab,Vector3.zero,Quaternion.identity) as Transform;
		
		PillowCutAudio.Play();
		
		Tran.parent=TR;
		
		Tran.position=TR.position;
		Tran.localRotation=TR.parent.rotation;
		
		TR.renderer.enabled=false;
		
	}
	
	/// <summary>
	/// Clears the level progress keys but leaves "WasInPrison", which ReadPlayerPrefs uses to
	/// choose between the congratulation screen and the next level.
	/// </summary>
	public void DeletePlayerPrefs(){
		
		PlayerPrefs.DeleteKey("Switches");
		PlayerPrefs.DeleteKey("Gadget_number");
		PlayerPrefs.DeleteKey("Used");
		PlayerPrefs.DeleteKey("CodeBarsOk");
		PlayerPrefs.DeleteKey("PasswordBrocken");
					
	}
	
	/// <summary>
	/// Lowers the gadget by 100. GadgetDisappear raises it by the same amount, so the two calls
	/// must pair up or the offset builds up.
	/// </summary>
	public void GadgetAppear(int ID){
		
		Vector3 V;
		
		V=Gadget[ID].Gadget.position;
		
		V.y-=100;
		
		Gadget[ID].Gadget.position=V;
		
	}
	
	public void GadgetDisappear(int ID){
		
		Vector3 V;
		
		V=Gadget[ID].Gadget.position;
		
		V.y+=100;
		
		Gadget[ID].Gadget.position=V;
		
	}

	public int GadgetsCount(){	   
		
		return Gadget.Length;
		
	}

    public Transform GetAlternativeEventGadget(int ID){
	   
	   return Gadget[ID].Altenative_Event_Gadget;
	   
   }
   public Transform GetCodeBars(int ID){
	   
	   return CodeBars[ID];
	   
   }
	public Transform GetEventGadget(int ID){
	   
	   return Gadget[ID].Event_Gadget;
	   
   }
   public Transform GetGadget(int ID){
	   
	   return Gadget[ID].Gadget;
	   
   }
   public Transform GetMenuGadget(int ID){
	   
	   return Gadget[ID].Menu_Gadget;
	   
   }
   public Transform GetShowGadget(int ID){
	   
	   return Gadget[ID].ShowGadet;
	   
   }
   public Transform GetSwitch(int ID){
	   
	   return Switches[ID].Switch;
	   
   }
   
   private void Loading(){
	   
	   LoadingText.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Puts the menu copy 5 units along negative z from the menu plane.
	/// </summary>
	public void MenuGadgetAppear(int ID){
		
		Vector3 V;
		
		V=Menu.Menu_Plane.position;
		
		V.z-=5;
		
		Gadget[ID].Menu_Gadget.position=V;
		
	}
	
	/// <summary>
	/// Finishes using gadget ID. It hides its menu copy by raising it 1000, then applies the
	/// gadget's effect. With no animation, the after-event object drops 100 and the event object
	/// rises 100. A "Code" tagged event object rises another 100, 200 in all. With an animation, it
	/// plays unless the event object is tagged "Code". The next gadget is then lowered into view.
	/// The last gadget starts the timed ending instead.
	/// </summary>
	public void MenuGadgetDisappear(int ID){
		
		Vector3 V;
		
		
		if(ID<Gadget.Length){
			Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		}
		
		V=Gadget[ID].Menu_Gadget.position;
		
		V.y+=1000;
		
		Gadget[ID].Menu_Gadget.position=V;

		if(!Gadget[ID].HasAnimation){
			
			V=Gadget[ID].Gadget_After_Event.position;
		
			V.y-=100;
		
			Gadget[ID].Gadget_After_Event.position=V;
			
			V=Gadget[ID].Event_Gadget.position;
		
			V.y+=100;
		
			Gadget[ID].Event_Gadget.position=V;
			
			if(Gadget[ID].Event_Gadget.tag=="Code"){
					Vector3 V1;
		
					V1=Gadget[ID].Event_Gadget.position;
		
					V1.y+=100;
		
					Gadget[ID].Event_Gadget.position=V1;
			}
			
		}else{
			
			if(Gadget[ID].Event_Gadget.tag!="Code"){
				Gadget[ID].GadgetAnimation.Play();
			}
		
		}
		
		if(Gadget[ID].HasSound){
			
			Gadget[ID].GadgetSound.Play();
			
		}
		
		
		
		if(ID<Gadget.Length-1){
			
			ID++;
			
			V=Gadget[ID].Gadget.position;
			
			V.y-=100;
			
			Gadget[ID].Gadget.position=V;
			
		}else{
			
			
			// The timers run in sequence: camera turn at 1 s, progress erased at 3 s,
			// congratulation screen at 6 s.
			Menu.SetPause=true;
			CameraMove.MovingCamera=false;
			
			Invoke("CameraMoveToDoor",1f);
			
			Invoke("DeletePlayerPrefs",3);
			
			Invoke("CongratulationScreenOn",6);
			
			PlayerPrefs.SetInt("WasInPrison",1);
			
		}
	}
	
	/// <summary>
	/// Loads the next scene by build index, so scene 5 leads to 6. Scenes 20, 13 and 21 go to
	/// "Main" instead.
	/// </summary>
	private void NewLevel(){
		
		int Level;
		
		Level=Application.loadedLevel;
		
		if(Level!=20&&Level!=13&&Level!=21){
			
			Application.LoadLevel(Level+1);
			
		}else{
			
			Application.LoadLevel("Main");
			
		}
		
	}
	
	/// <summary>
	/// Swaps the monitors and lowers the exit code plane by 100. The saved flag makes
	/// ReadPlayerPrefs call this again on load.
	/// </summary>
	public void PasswordEnter(){
		
		Menu.PassworBrocken=true;
		
		MonitorPasswording.SetActive(false);
		
		MonitorWithExitCode.SetActive(true);
		
		Vector3 V;
		
		V=CodingExitPlane.position;
		
		V.y-=100;
		
		CodingExitPlane.position=V;
		
		
		PlayerPrefs.SetInt("PasswordBrocken",1);
		
	}
	
	/// <summary>
	/// Rebuilds the scene from saved progress. Switches are restored first, then gadgets. The
	/// code-bar and password flags are only checked inside the "Gadget_number" block.
	/// </summary>
	public void ReadPlayerPrefs(){
		
		if(PlayerPrefs.HasKey("Switches")){
					
			// Zeroed first so that slots beyond the saved string's length don't keep old values.
			for (int i=0;i<PlayerPrefsSwitches.Length;i++){
				
				PlayerPrefsSwitches[i]=0;
				
			}
			
			char[] CH1;
				
			CH1=PlayerPrefs.GetString("Switches").ToCharArray();
		
			// Each character fills one slot: "0110" gives switches 1 and 2 the value 1.
			for (int i=0;i<CH1.Length;i++){
				
				int.TryParse(CH1[i].ToString(),out PlayerPrefsSwitches[i]);
				
			}

			for (int ID=0;ID<PlayerPrefsSwitches.Length;ID++){
				
				if(PlayerPrefsSwitches[ID]==1){
					Animation A;
					
					A=Switches[ID].Switch.GetComponent<Animation>();
					
					// At speed 2000 the open clip jumps almost at once to its end pose, so
					// restored switches don't visibly animate.
					A.AddClip(Switches[ID].SwitchOnAnim,"open");
					
					if(!A.isPlaying){
						
						// SwitchEventPos reads the switch from Menu.SwitchNumber, so it is set
						// first. The flag is still false here, so the "turning on" move is
						// applied. The listed IDs are skipped.
						if(Switches[ID].HasEvent&&ID!=39&&ID!=40&&ID!=43){

							Menu.SwitchNumber=ID;
							SwitchEventPos();		
						}
						A["open"].speed=2000;
						A.Play("open");
						
						Switches[ID].SwitchOnOF=true;
						
					}

					
				}
				
			}
			
		}
		
		if(PlayerPrefs.HasKey("Gadget_number")){	
						
			int Num;
			int Used;
			
			Gadget[0].ShowGadet.gameObject.SetActive(false);
			Gadget[0].Gadget.gameObject.SetActive(false);
			
			Num=PlayerPrefs.GetInt("Gadget_number");
			
			Used=PlayerPrefs.GetInt("Used");
			
			// Gadget 0 is special. If unused, its menu copy shows. If used, its event object is
			// disabled and gadget 1 is lowered into view.
			if (Num==0){
				
				if(Used==0){
					
					MenuGadgetAppear(0);
										
				}else{
					
					Gadget[0].Event_Gadget.gameObject.SetActive(false);
					
					Vector3 V=Gadget[1].Gadget.position;
					
					V.y-=100;
					
					Gadget[1].Gadget.position=V;
				}
				
			}else{
				
					// Replays the finished effect of every gadget before Num. Gadget 2's animation
					// is not replayed.
					for (int i=1;i<Num;i++){
						
						Gadget[i].ShowGadet.gameObject.SetActive(false);
						
						if(!Gadget[i].HasAnimation){
					
							Vector3 V=Gadget[i].Gadget_After_Event.position;
		
							V.y-=100;
		
							Gadget[i].Gadget_After_Event.position=V;
			
							V=Gadget[i].Event_Gadget.position;
		
							V.y+=100;
		
							Gadget[i].Event_Gadget.position=V;
			
						}else{
							if(i!=2){
									Gadget[i].GadgetAnimation.Play();
							}
						}	
					
					}
					
				if(Used==0){
					
					MenuGadgetAppear(Num);
					
				}else{
					
					// Lowers the next gadget, unless Num is the last index. For Num 11 with switch
					// 39 on, it drops 200 instead of 100.
					if(Num<Gadget.Length-1){
						
						Vector3 V=Gadget[Num+1].Gadget.position;
						V.y-=100;
						
						if(Num==11&&Switches[39].SwitchOnOF){
							
							V.y-=100;
						}
					
						Gadget[Num+1].Gadget.position=V;
					}
				
					
						if(!Gadget[Num].HasAnimation){
							
							Vector3 V;
					
							V=Gadget[Num].Gadget_After_Event.position;
		
							V.y-=100;
		
							Gadget[Num].Gadget_After_Event.position=V;
			
							V=Gadget[Num].Event_Gadget.position;
		
							V.y+=100;
		
							Gadget[Num].Event_Gadget.position=V;
			
						}else{
							if(Num!=2){
									Gadget[Num].GadgetAnimation.Play();
							}
						}
					
					Gadget[Num].GadgetUsed=true;
					
					
					
					
					
					// Restores the ending state. The camera snaps to its end pose, then the same
					// timers as MenuGadgetDisappear run. A first visit shows the congratulation
					// screen; later visits load the next level after 6 s.
					if(Num==16&&Used==1){
						
						Menu.SetPause=true;
						CameraMove.MovingCamera=false;
						
						MCamera.position=Menu.ArrPointofChangaPosition[7];
						MCamera.rotation=EndCameraRotation;
						
						Invoke("CameraMoveToDoor",1f);
						
						Invoke("DeletePlayerPrefs",3);
						
						if(!PlayerPrefs.HasKey("WasInPrison")){
			
						Invoke("CongratulationScreenOn",6);
						
						PlayerPrefs.SetInt("WasInPrison",1);
						
						}else{
							
							Invoke("NewLevel",6);
							
						}
						
						
					}
					
					if(Num==2&&Used==1){
						
						// Places gadget 3 at a fixed local position 100 below its usual height.
						Vector3 V=new Vector3(0.02358f,-100f,0.84823f);
						
						Gadget[3].Gadget.localPosition=V;
						
					}
					
				}
			
				// The password monitor is lowered only if switch 43 is on and the password isn't
				// already broken.
				if(Switches[43].SwitchOnOF&&!Menu.PassworBrocken){
					
					Vector3 V=MonitorPasswording.transform.position;
					
					V.y-=100;
					
					MonitorPasswording.transform.position=V;
					
				}
				
				Gadget[0].Event_Gadget.gameObject.SetActive(false);
				
			}
			
			if(PlayerPrefs.HasKey("CodeBarsOk")){
				
						Menu.CodeBarsOpen=true;
								
						CodeDoorAnimation.Play();
						
						CodeBarText[0].text="5";
						CodeBarText[1].text="7";
						CodeBarText[2].text="2";
						CodeBarText[3].text="9";
						CodeBarText[4].text="1";
				
			}
			
			if(PlayerPrefs.HasKey("PasswordBrocken")){
				
				PasswordEnter();
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Flips the scale plane's active state; IDs past the gadget array are ignored.
	/// </summary>
	public void ScalePlaneOnOff(int ID){
		
		if (ID<Gadget.Length){
			if(Gadget[ID].ScaleCameraPlane.gameObject.activeSelf){
			
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(false);
			
			}else{
			
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
			
			}
		
		}
		
	}
	
	/// <summary>
	/// If nothing is saved yet, it starts with one '0' per switch. With four switches, setting ID 2
	/// on turns "0000" into "0010".
	/// </summary>
	private void SetSwitchPrefs(int ID, bool B){
		
		if (!PlayerPrefs.HasKey("Switches")){
			
			string S1;
			
			S1=string.Empty;
			
		for(int i=0;i<Switches.Length;i++){
			
			S1+="0";
			
			}
			
			PlayerPrefs.SetString("Switches",S1);
			
		}

		char[] CH;
		
		CH=PlayerPrefs.GetString("Switches").ToCharArray();
		
		if(B){
			
			CH[ID]='1';
			
		}else{
			
			CH[ID]='0';
			
		}
		
		string S;
			
			S=string.Empty;
		
		for(int i=0;i<CH.Length;i++){
			
			S+=CH[i].ToString();
			
		}
		
		
		PlayerPrefs.SetString("Switches",S);
		
	}

	/// <summary>
	/// The two titanium key objects open the titanium menu after 0.2 s instead of the normal view.
	/// Other gadgets play their show animation and label. The label falls back to the object's name
	/// when Gadget_Name is empty.
	/// </summary>
	public void ShowGadget(int ID){
		
		Menu.BackButton.gameObject.SetActive(false);

		if(Gadget[ID].Gadget.name!="TitaniumKey" && Gadget[ID].Gadget.name!="TitaniumKey1"){
		Menu.Showing=true;
		
		Gadget[ID].ShowGadet.animation.Play();
		
		if(Gadget[ID].Gadget_Name==string.Empty){
			
			GadgetName.text=Gadget[ID].Gadget.name;
			
		}else{
			
			GadgetName.text=Gadget[ID].Gadget_Name;
			
		}
			GadgetName.gameObject.SetActive(true);
		}else{
			
			Invoke("ShowTitaniumMenu",0.2f);
			
		}
	}

	
	/// <summary>
	/// Raises the view copy by 100, plays the pickup sound and particles, then stops and disables
	/// the copy and hides the label.
	/// </summary>
	public void ShowGadgetDisappear(int ID){
		
		Menu.BackButton.gameObject.SetActive(false);
    	
		Vector3 V;
		
		V=Gadget[ID].ShowGadet.position;
		
		V.y+=100;
		TakeGadgetAudio.Play();
		
		TakeGadgetParticle.Play();
		
		Gadget[ID].ShowGadet.position=V;

		Gadget[ID].ShowGadet.animation.Stop();

		Gadget[ID].ShowGadet.gameObject.SetActive(false);
		
		if (Gadget[ID].Event_Gadget.tag!="Code"){
			
			Gadget[ID].ShowGadet.animation.Stop();
		}
		GadgetName.gameObject.SetActive(false);
		
		Menu.Showing=false;
		
	}
	
	private void ShowTitaniumMenu(){
		
		GadgetName.gameObject.SetActive(false);
		Menu.BackButton.gameObject.SetActive(false);
		
		Menu.SetTitan=true;
		
		TitaniumMenu.SetActive(true);
	}
	
	/// <summary>
	/// Each view copy is parented to the main camera so it stays in front of the view.
	/// </summary>
	void Start () {
		
		PlayerPrefsSwitches=new int[Switches.Length];
		
		EndCameraRotation.eulerAngles=EndAngle;

		MCamera=Camera.main.transform;
		
		for (int i=0;i<Gadget.Length;i++){
			
			Gadget[i].ShowGadet.parent=MCamera;
			
					}
		
	}
	
	/// <summary>
	/// Acts on Menu.SwitchNumber, not a parameter. When the flag is still false (turning on), the
	/// after-event object drops 100 and the event object rises 100. Otherwise the moves are
	/// reversed.
	/// </summary>
	public void SwitchEventPos(){
		
		int ID;
		
		ID=Menu.SwitchNumber;
		
		if(!Switches[ID].SwitchOnOF){
			
			Vector3 V;
			V=Switches[ID].SwitchAfterEvent.position;
		
			V.y-=100;
	
			Switches[ID].SwitchAfterEvent.position=V;
			
			V=Switches[ID].SwitchEvent.position;
			
			V.y+=100;
			
			Switches[ID].SwitchEvent.position=V;

		}else{
			
			Vector3 V;
			V=Switches[ID].SwitchAfterEvent.position;
		
			V.y+=100;
	
			Switches[ID].SwitchAfterEvent.position=V;
			
			V=Switches[ID].SwitchEvent.position;
			
			V.y-=100;
			
			Switches[ID].SwitchEvent.position=V;
						
		}	
	}
	
	/// <summary>
	/// Ignored while Menu.GUIPressed is set or the switch animation is still playing. The
	/// preference and SwitchEventPos run before the flag flips, so SwitchEventPos sees the old
	/// state. Menu.SwitchNumber must already hold ID for the event objects to move.
	/// </summary>
	public void SwitchOnOff(int ID){
		
		if(!Menu.GUIPressed){
		
		if(Switches[ID].SwitchOnOF){
			
			
			Animation A;
			A=Switches[ID].Switch.GetComponent<Animation>();
			
			A.AddClip(Switches[ID].SwitchOffAnim,"close");
			
			if(!A.isPlaying){
				
				SetSwitchPrefs(ID,false);
				
				if(Switches[ID].HasEvent){

					SwitchEventPos();		
			}
				if(Switches[ID].HasAudio){
					Switches[ID].SwitchSound.Play();
				}
				
			
			A.Play("close");
			
			Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;
				
		}
			
			
			
		}else{
			
			Animation A;
			A=Switches[ID].Switch.GetComponent<Animation>();
			
			A.AddClip(Switches[ID].SwitchOnAnim,"open");
			
			if(!A.isPlaying){
				SetSwitchPrefs(ID,true);
				if(Switches[ID].HasEvent){
					
					SwitchEventPos();	
			
			}
			
			A.Play("open");
			
			Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;
				
				if(Switches[ID].HasAudio){
					Switches[ID].SwitchSound.Play();
				}
			}
			
		}
			
		}
		
	}
	
	void Update () {
		
		if(LevelEnding){
		
			// Each frame covers about Time.deltaTime*3 of the remaining turn; at 60 fps that is
			// about 5%. It ends once the turn is within 1 degree.
			MCamera.rotation=Quaternion.Lerp(MCamera.rotation,EndCameraRotation,Time.deltaTime*3f);
			
			if(Quaternion.Angle(MCamera.rotation,EndCameraRotation)<1f){
				
				LevelEnding=false;
				CameraMoving=true;
				
			}
			
		}else{
			
			if(CameraMoving){
				
				DoorAnimation.Play();
				CameraMoving=false;
				
			}
		}
		
		
	}
}
