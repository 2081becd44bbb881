/*
 * Runs a level's chain of gadgets and switches by shifting scene objects up or down by fixed
 * offsets rather than creating or destroying them. A picked-up gadget is shown close-up through
 * ShowGadget and ShowGadgetDisappear, and its icon is placed by MenuGadgetAppear. Using it,
 * through MenuGadgetDisappear directly or after a correct code in Coding, swaps its event object
 * for the after-event one and lowers the next gadget into view. Using the last gadget saves
 * progress to PlayerPrefs, plays the door and schedules the camera glide, loading text and scene
 * load with Invoke. State is shared with Menu through Gadget_Number, Showing, Coding and
 * SwitchNumber.
 */
using UnityEngine;

public class GadgetsList : MonoBehaviour {
	[SerializeField]
	public GadgetType[] Gadget;
	[SerializeField]
	public SwitchesType[] Switches;
	public Transform FirstGadgetPlane;
	public Transform AlternativeScalePlane;
	public Transform MoreScalePlane;
	public Transform OneMoreScalePlane;
	public Transform SecondMoreScalePlane;
	public AudioSource TakeGadgetAudio;
	public ParticleSystem TakeGadgetParticle;
	public TextMesh[] CodeText;
	public string  CodeNumber;
	public Transform CodePlane;
	public AudioSource CodeClickAudio;
	public Pleyer_Menu Menu;
	public Camera_Move CameraMove;
	public Transform MCamera;
	public TextMesh GadgetName;
	public Transform LoadingText;
	public Transform  PauseButton;
	public Vector3 EndCameraPosition;
	public Vector3 EndAngle;
	/// <summary>
	/// Filled in Start from EndAngle as Euler angles; it is the rotation Update turns the camera
	/// toward while LevelEnding is set.
	/// </summary>
	Quaternion EndCameraRotation;
	public AudioSource DoorAudio;
	public Animation DoorAnimation;
	public bool HasHitanium;
	public GameObject TitaniumMenu;
	public GameObject TitaniumLoad;
	public bool HasTitaniumActive;
	public GameObject TitaniumActive;
	public TextMesh Titaniumtext;
	
	public string[] TitaniumCode;
	/// <summary>
	/// Lifts only the menu icon, by 1000, not the scene gadget. It hides the pause and hint buttons
	/// and shows TitaniumLoad.
	/// </summary>
	public void AlternativeEventRun(int ID){
		Vector3 buf = Gadget[ID].Menu_Gadget.position;
		buf.y += 1000;
		Gadget[ID].Menu_Gadget.position = buf;
		PauseButton.gameObject.SetActive (false);
		Menu.HintButton.SetActive (false);
		TitaniumLoad.SetActive (true);
	}
	/// <summary>
	/// Set by CameraMoveToDoor, which ends-of-level code reaches through Invoke after 2 s. Update
	/// clears it once the camera is within 0.2 units of EndCameraPosition.
	/// </summary>
	bool LevelEnding;
	void CameraMoveToDoor(){
		Menu.BackButton.gameObject.SetActive (false);
		Menu.HintButton.gameObject.SetActive (false);
		LevelEnding = true;
	}
	
	/// <summary>
	/// Acts only in the scene named Level_A3 and does nothing elsewhere. It saves BL, stops camera
	/// control and opens the door, shows loading text at 1 s, and loads Level_A2 through OtherLevel
	/// at 2 s.
	/// </summary>
	public void ChangeLevel(){
		if(Application.loadedLevelName=="Level_A3"){
			PlayerPrefsSets();
			CameraMove.MovingCamera = false;
			CameraMoveToDoor();
			DoorAnimation.Play();
			DoorAudio.Play();
			Invoke("Loading",1.0f);
			Invoke("OtherLevel",2.0f);
		}
	}
	
	/// <summary>
	/// num picks one of three digit labels and adds one to it, wrapping 9 to 0 (for example "9" →
	/// 10 → "0"). Convert.ToInt32 throws if the label text is not an integer.
	/// </summary>
	public void Coding(int num){
		Menu.BackButton.gameObject.SetActive (false);
		PauseButton.gameObject.SetActive(false);

		int a = System.Convert.ToInt32(CodeText[num].text);
		a++;
		if(a == 10)
			a = 0;
		string b = System.Convert.ToString(a);
		CodeText[num].text = b;
		CodeClickAudio.Play();
		// The three digits are joined as text, so digits 4, 0, 7 match a CodeNumber of "407". On a
		// match the code plane is lifted away, gadget Menu.Gadget_Number is used up and its scene
		// object lifted, and the buttons return.
		if(CodeNumber==CodeText[0].text+CodeText[1].text+CodeText[2].text){
			//код правильный, надо выполнить Scale нужного гаджета
			//и переместить Event_Gadget
			Vector3 b2=CodePlane.position;
			b2.y+=1000;
			CodePlane.position=b2;
			MenuGadgetDisappear(Menu.Gadget_Number);
			GadgetDisappear(Menu.Gadget_Number);
			Menu.Coding=false;
			Menu.BackButton.gameObject.SetActive (true);
			PauseButton.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Each call shifts the position relative to where it is now, so Appear and Disappear undo each
	/// other only when called in pairs.
	/// </summary>
	public void GadgetAppear(int ID){
		Vector3 b=Gadget[ID].Gadget.position;
		b.y-=100;
		Gadget[ID].Gadget.position=b;
	}
	public void GadgetDisappear(int ID){
		Vector3 b=Gadget[ID].Gadget.position;
		b.y+=100;
		Gadget[ID].Gadget.position=b;
	}
	
	public int GadgetsCount(){
		return Gadget.Length;
	}
	public Transform GetAlternativeEventGadget(int ID){
		return Gadget[ID].Altenative_Event_Gadget;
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
	void Loading(){
		LoadingText.gameObject.SetActive(true);
	}
	/// <summary>
	/// Puts the icon at the menu plane's position moved 5 units toward negative z, whatever
	/// position the icon had before.
	/// </summary>
	public void MenuGadgetAppear(int ID){
		Vector3 b=Menu.Menu_Plane.position;
		b.z-=5;
		Gadget[ID].Menu_Gadget.position=b;
	}
	/// <summary>
	/// Uses up gadget ID. It shows its scale plane and lifts its icon by 1000. Without an animation
	/// it lowers Gadget_After_Event by 100 and raises Event_Gadget by 100, or by 200 in total when
	/// that object is tagged Code. With an animation it plays it, unless the event object is tagged
	/// Code.
	/// </summary>
	public void MenuGadgetDisappear(int ID){
		if(ID < Gadget.Length){									//scale
			Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		}
		//удаление с меню пейн "Menu_plane"
		Vector3 c=Gadget[ID].Menu_Gadget.position;
		c.y+=1000;
		Gadget[ID].Menu_Gadget.position=c;
		if(!Gadget[ID].HasAnimation){
			//переносим невидимый в позицию того, что будет заменяем
			c=Gadget[ID].Gadget_After_Event.position;
			c.y-=100;
			Gadget[ID].Gadget_After_Event.position=c;

			c=Gadget[ID].Event_Gadget.position;
			c.y+=100;
			Gadget[ID].Event_Gadget.position=c;

			if(Gadget[ID].Event_Gadget.tag == "Code"){
				Vector3 buf = Gadget[ID].Event_Gadget.position;
				buf.y += 100;
				Gadget[ID].Event_Gadget.position = buf;
			}
		}else{
			//анимация гаджета
				if(Gadget[ID].Event_Gadget.tag != "Code")
					Gadget[ID].GadgetAnimation.Play();
		}
		if(Gadget[ID].HasSound){
			Gadget[ID].GadgetSound.Play();
		}

		// Reveals the following gadget by lowering it 100. For example, using ID 2 of 5 lowers
		// Gadget[3]. Using the last gadget ends the level.
		if(ID < Gadget.Length-1){
			ID++;
			c=Gadget[ID].Gadget.position;
			c.y-=100;
			Gadget[ID].Gadget.position=c;
		}else{
			//Level Ending
			//------------------------------------------------------------
			if(Application.loadedLevelName=="Level_A8"){
				PlayerPrefs.SetInt("Prison",1);
			}
			// The saved level only rises: with a save of 5 and a current index of 7 it becomes 8,
			// and a save of 9 stays 9. FirsPL is set at index 19 with a save below 20.
			// BreackLevels is removed at index 15 with a save above 16.
			int savedLevel=PlayerPrefs.GetInt("Level");
			int currentLevel=Application.loadedLevel;
			if(savedLevel < currentLevel+1){
				PlayerPrefs.SetInt("Level",currentLevel+1);
			}
			if(currentLevel==19 && savedLevel < 20)
				PlayerPrefs.SetInt("FirsPL",1);
			if(currentLevel==15 && savedLevel>16 )
				PlayerPrefs.DeleteKey("BreackLevels");
			Menu.SetPause=true;
			PauseButton.gameObject.SetActive(false);
			Menu.BackButton.gameObject.SetActive (false);
			DoorAudio.Play();
			DoorAnimation.Play();
			// Timeline: camera glide at 2 s, loading text at 3.2 s, NewLevel at 4 s. Index 13 also
			// opens the titanium menu at 3 s. Index 20 gets its loading and NewLevel only from the
			// later else-if.
			Invoke("CameraMoveToDoor",2.0f);
			if(currentLevel!=20 && currentLevel!=13){
				Invoke("Loading",3.2f);
				Invoke("NewLevel",4.0f);
			}else if(currentLevel==13){
				Invoke("ShowTitaniumMenu",3.0f);

				Invoke("Loading",3.2f);
				Invoke("NewLevel",4.0f);
			}
			
			if(Application.loadedLevelName=="Level_A8"){
				PlayerPrefs.DeleteKey("FirsPL");
				Invoke ("ShowTitaniumMenu", 3);
			}else if(currentLevel == 20){
				Invoke("Loading",3.2f);
				Invoke("NewLevel",4.0f);
			}
		}
	}
	/// <summary>
	/// Loads the next build index, except that index 20 or the scene Level_A8 returns to the scene
	/// "Main".
	/// </summary>
	void NewLevel(){
		Debug.Log ("NEW-LERVL");
		int temp=Application.loadedLevel;
		if(temp!=20 && Application.loadedLevelName!="Level_A8")
			Application.LoadLevel(temp+1);
		else
			Application.LoadLevel("Main");
	}

	void OtherLevel(){
		if(Application.loadedLevelName=="Level_A3")
			Application.LoadLevel("Level_A2");
	}

	public void PlayerPrefsSets(){
		if(Application.loadedLevelName=="Level_A3"){
			PlayerPrefs.SetInt("BL",1);
		}
	}

	/// <summary>
	/// IDs at or beyond the gadget count are ignored. Otherwise the scale plane's active state is
	/// flipped.
	/// </summary>
	public void ScalePlaneOnOff(int ID){
		if(ID < Gadget.Length){
			if(Gadget[ID].ScaleCameraPlane.gameObject.activeSelf){
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(false);
			}else{
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Performs the same swap as MenuGadgetDisappear but without the icon, scale plane or level
	/// ending. It turns off UscalingCamera only on the non-animated path. Untagging the event
	/// object stops the Code checks elsewhere from applying to it.
	/// </summary>
	public void SelfOpenGadget(int ID){
		if(!Gadget[ID].HasAnimation){
			Vector3 b=Gadget[ID].Gadget_After_Event.position;
			CameraMove.UscalingCamera = false;
			b.y-=100;
			Gadget[ID].Gadget_After_Event.position=b;

			b=Gadget[ID].Event_Gadget.position;
			b.y+=100;
			Gadget[ID].Event_Gadget.position=b;
		}else{
			Gadget[ID].GadgetAnimation.Play();
		}
		Gadget[ID].Event_Gadget.tag = "Untagged";
		if(ID < Gadget.Length-1){
			Vector3 b=Gadget[ID+1].Gadget.position;
			b.y-=100;
			Gadget[ID+1].Gadget.position=b;
		}
		if(Gadget[ID].HasSound){
			Gadget[ID].GadgetSound.Play();
		}
	}
	
	/// <summary>
	/// The objects named TitaniumKey and TitaniumKey1 open the titanium menu after 0.2 s instead of
	/// the close-up. Otherwise the label uses Gadget_Name, falling back to the object's name when
	/// that is empty.
	/// </summary>
	public void ShowGadget(int ID){
		Menu.BackButton.gameObject.SetActive (false);
		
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
			Invoke ("ShowTitaniumMenu", 0.2f);
		}
	}

	/// <summary>
	/// Lifts the close-up by 100, plays the pickup sound and particles, and hides the label. It
	/// stops the close-up animation only when the event object is not tagged Code.
	/// </summary>
	public void ShowGadgetDisappear(int ID){
		Menu.BackButton.gameObject.SetActive (false);
		Vector3 b=Gadget[ID].ShowGadet.position;
		b.y+=100;
		TakeGadgetAudio.Play();
		TakeGadgetParticle.Play();
		Gadget[ID].ShowGadet.position=b;
		if(Gadget[ID].Event_Gadget.tag != "Code")
			Gadget[ID].ShowGadet.animation.Stop();
		GadgetName.gameObject.SetActive(false);
		Menu.Showing=false;
	}

	
	/// <summary>
	/// Hides the label and buttons and sets Menu.SetTitan. In Level_A3 it removes BL and either
	/// clears Titaniumtext (when Menu.lev11 is set) or hides pause. In Level_A8 it shows
	/// Titaniumtext only while the FindBL key is absent.
	/// </summary>
	void ShowTitaniumMenu()
	{
		GadgetName.gameObject.SetActive (false);
		Menu.BackButton.gameObject.SetActive (false);
		Menu.HintButton.SetActive (false);
		Menu.SetTitan = true;
		TitaniumMenu.SetActive (true);
		#region SetTextLevelA3
		if (Application.loadedLevelName == "Level_A3") {
			GadgetName.text = "Open any level";
			if(Menu.lev11)
			{
				GadgetName.gameObject.SetActive(false);
				Titaniumtext.text = string.Empty;
			}
			else
				Menu.PauseButton.SetActive(false);
			PlayerPrefs.DeleteKey("BL");
		}
		
		if(Application.loadedLevelName == "Level_A8")
		{
			if(!PlayerPrefs.HasKey("FindBL"))
			{
				Titaniumtext.gameObject.SetActive(true);
			}
			else
				Titaniumtext.gameObject.SetActive(false);
		}
		#endregion
	}
	
	/// <summary>
	/// Parents every close-up model to the main camera so it moves with the view. Each Gadget entry
	/// needs ShowGadet assigned, or the loop throws.
	/// </summary>
	void Start () {
		EndCameraRotation.eulerAngles = EndAngle;
		MCamera = Camera.main.transform;
		for(int i=0;i<Gadget.Length;i++){
			Gadget[i].ShowGadet.parent = MCamera;
		}
		
	}

	/// <summary>
	/// Reads the switch from Menu.SwitchNumber, not from a parameter. With the switch off it lowers
	/// SwitchAfterEvent and raises SwitchEvent by 100, and with it on it does the reverse, so two
	/// toggles restore both objects.
	/// </summary>
	public void SwitchEventPos(){
		int ID= Menu.SwitchNumber;
		if(!Switches[ID].SwitchOnOF){
			Vector3 b=Switches[ID].SwitchAfterEvent.position;
			b.y-=100;
			Switches[ID].SwitchAfterEvent.position=b;
			b=Switches[ID].SwitchEvent.position;
			b.y+=100;
			Switches[ID].SwitchEvent.position=b;
		}else{
			Vector3 b=Switches[ID].SwitchAfterEvent.position;
			b.y+=100;
			Switches[ID].SwitchAfterEvent.position=b;
			b=Switches[ID].SwitchEvent.position;
			b.y-=100;
			Switches[ID].SwitchEvent.position=b;
		}
	}

	/// <summary>
	/// Ignored while Menu.GUIPressed is set. A toggle happens only when no clip is playing, so
	/// clicks during an animation are dropped. SwitchEventPos runs before the flag flips and relies
	/// on Menu.SwitchNumber naming this same ID.
	/// </summary>
	public void SwitchOnOff(int ID){
			if(!Menu.GUIPressed){
				if(Switches[ID].SwitchOnOF){
					Animation anim = Switches[ID].Switch.GetComponent<Animation>();
					anim.AddClip(Switches[ID].SwitchOffAnim,"close");
					if(!anim.isPlaying){
						if(Switches[ID].HasEvent)
							SwitchEventPos();
						if(Switches[ID].HasAudio)
							Switches[ID].SwitchSound.Play();
						anim.Play("close");
						Switches[ID].SwitchOnOF = !Switches[ID].SwitchOnOF;
					}
				}else{
					Animation anim = Switches[ID].Switch.GetComponent<Animation>();
					anim.AddClip(Switches[ID].SwitchOnAnim,"open");
					if(!anim.isPlaying){
						if(Switches[ID].HasEvent)
							SwitchEventPos();
						anim.Play("open");
						Switches[ID].SwitchOnOF = !Switches[ID].SwitchOnOF;
						if(Switches[ID].HasAudio)
							Switches[ID].SwitchSound.Play();
					}
				}
			}
	}
	
	// Update is called once per frame
	void Update () {
		// A Lerp factor of deltaTime*2 closes a fixed share of the gap each frame, about 3.3% at
		// 60 fps, so the approach slows as it nears. Only position decides when it stops.
		// MovingCamera is forced false every frame meanwhile.
		if(LevelEnding){
			MCamera.rotation=Quaternion.Lerp(MCamera.rotation,EndCameraRotation,Time.deltaTime*2);
			MCamera.position=Vector3.Lerp(MCamera.position,EndCameraPosition,Time.deltaTime*2);
			CameraMove.MovingCamera = false;
			if(Vector3.Distance(MCamera.position,EndCameraPosition)<0.2f)
				LevelEnding=false;
		}
	}
	
}
