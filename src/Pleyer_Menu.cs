/*
 * Handles touch input for a level scene: dragging menu gadgets onto their targets, tapping
 * gadgets, switches, code panels and scale planes, and the pause, sound, hint and back buttons.
 * Start fills name-to-index dictionaries from GList so a touched object's name can be turned into
 * a gadget or switch index, and sets one level flag from the loaded scene name. OnFingerDown
 * starts a drag and records the finger and start position, OnDrag moves the menu gadget under that
 * finger, and OnFingerUp raycasts to drop it on its event gadget or send it back. Shared flags
 * such as MenuDragging, SetPause, SetTitan, Scaling, Showing and GUIPressed decide which branch
 * each handler takes. ShowHint and tsShowHint pick, by level flag and Gadget_Number, where the
 * hint arrow points and which plane the camera zooms to.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pleyer_Menu : MonoBehaviour {

	
	public Camera_Move Cam;

	public GadgetsList GList;

	public Transform Menu_Plane;

	public GameObject PauseButton;

	public GameObject PauseObject;

	public GameObject PauseActiveButton;

	public Transform ResumeButton;

	public Transform MainMenuButton;

	public Transform RestartButton;

	public Transform SounOffButton;

	public Transform SoundOnButton;

	public GameObject ActiveButton;

	public GameObject HintButton;

	public Transform BackButton;

	public GameObject HintArrow;
	
	public GameObject HA;


	public int Gadget_Number;
	
	public int SwitchNumber;


	/// <summary>
	/// Gadget object name to gadget index, filled in Start; OnTapMain uses it to turn a tapped
	/// gadget into Gadget_Number.
	/// </summary>
	private Dictionary<string ,int> GadgetList = new Dictionary<string ,int> ();

	/// <summary>
	/// Menu gadget name to index; OnFingerDown only starts a drag for names found here.
	/// </summary>
	private Dictionary<string ,int> MenuGadgetList = new Dictionary<string ,int> ();
	
	/// <summary>
	/// Event gadget name to index; a SelfOpen tap looks up its index here.
	/// </summary>
	private Dictionary<string ,int> EventGadgetList = new Dictionary<string ,int> ();
	
	private Dictionary<string ,int> ShowGadgetList = new Dictionary<string ,int> ();
	
	/// <summary>
	/// Switch name to index into GList.Switches.
	/// </summary>
	private Dictionary<string ,int> SwitchesList = new Dictionary<string ,int> ();

	/// <summary>
	/// World position of the dragged menu gadget when the drag began, restored whenever the drop
	/// does not land on its event gadget.
	/// </summary>
	Vector3 Menu_Gadget_Start_Position;

	/// <summary>
	/// Half of GUISettings.MyScreen, set in Start, used to shift screen coordinates so the screen
	/// centre becomes 0.
	/// </summary>
	float Half_Of_Screen_Width;

	float Half_Of_Screen_Height;

	public bool Coding;

	/// <summary>
	/// Finger index that started the current drag; OnDrag and OnFingerUp ignore every other finger.
	/// </summary>
	int dragFingerIndex;

	int dragFinger;

	public bool FirstGadgetTaken;

	public bool MenuDragging;

	public bool SetPause;

	public bool SetTitan;

	public bool Scaling;

	public bool Showing;

	public bool GUIPressed;

	string LevelName;

	/// <summary>
	/// Number of keypad digits tapped since the last clear; it is raised before the check, so only
	/// taps 1 to 4 add a digit.
	/// </summary>
	int CodeCount;

	/// <summary>
	/// Index into GList.TitaniumCode of the code expected next; it moves on after each correct
	/// entry.
	/// </summary>
	int CodeNumber = 0;

	/// <summary>
	/// Level flags, each set in Start only when the scene with the matching name is loaded, so at
	/// most one is true.
	/// </summary>
	public bool lev11;

	bool lev12;

	bool lev02;

	bool lev03;

	bool lev05;

	bool lev06;

	bool lev07;

	bool lev08;

	bool lev09;

	bool levA1;

	bool LevA3;

	bool levA4;

	bool LevA5;

	bool AnimPlaying;

	bool soundState;


	void LoadLevel (){
		
		// Called through Invoke by name after a delay, so LevelName has to be set before the
		// Invoke call.
		Application.LoadLevel (LevelName);
		
	}

	void Update (){

	}


	

	void OnDrag (DragGesture gesture)
	{

		if(HintArrow.activeSelf){
			
			HintArrow.SetActive(false);
			
		}

		// Moves the menu gadget only while a drag is active, the game is not paused and the moving
		// finger is the drag finger.
		if (gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause  && (gesture.Fingers [0].Index == dragFingerIndex)) {

			Vector3 pos = GList.GetMenuGadget (Gadget_Number).localPosition;
	
			// Pixels are scaled to GUISettings.MyScreen units and then centred: with 1024 pixels
			// of width, MyScreen.x 800 and a finger at x 256, pos.x is 200 - 400 = -200.
			pos.x = (gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width);
			pos.y = (gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height);

	
			GList.GetMenuGadget (Gadget_Number).localPosition = pos;
	
		}
		
	}

	void OnFingerDown (FingerDownEvent e){


		if (e.Selection != null) {

			if(HintArrow.activeSelf){
				
				HintArrow.SetActive(false);
				
			}

			// A drag starts only when none is running and the touched object is a known menu
			// gadget other than Menu_Plane.
			if ((e.Selection.name != "Menu_Plane") && (!MenuDragging) && MenuGadgetList.ContainsKey (e.Selection.name)) {
	
				MenuDragging = true;
				Gadget_Number = MenuGadgetList [e.Selection.name];

				GList.ScalePlaneOnOff(Gadget_Number);


		
				dragFingerIndex = e.Finger.Index;
				
				
				// The world position (not the local one) is kept, because OnFingerUp restores it
				// through position.
				Menu_Gadget_Start_Position = GList.GetMenuGadget (Gadget_Number).position;

		
			
			}else if(e.Selection.name == "PauseButton"){

				GUIPressed = true;
				// The pressed-state overlay is put over the touched button, offset 0.5 on z, and
				// stays visible until OnFingerUp hides it.
				Vector3 pos = PauseButton.transform.position;
				pos.z -= 0.5f;
				PauseActiveButton.transform.position = pos;
				
				PauseActiveButton.SetActive(true);


			}else if(e.Selection.name == "BackButton"){
				BackButtonEvent1();

			}else if(e.Selection.name == "HintButton"){
				
				HintButtonEvent1();
				
			}else if(e.Selection.tag =="PauseButtons"){
				Vector3 pos = e.Selection.transform.position;
				pos.z -= 0.5f;
				ActiveButton.transform.position = pos;
				
				ActiveButton.gameObject.SetActive(true);
				
			}else if(e.Selection.tag =="Numbers"){
				
				Vector3 pos = e.Selection.transform.position;
				pos.z += 0.5f;
				GList.TitaniumActive.transform.position = pos;
				
				GList.TitaniumActive.SetActive(true);
				
				
			}
		}else{
			
			// A touch on nothing clears GUIPressed, so a later tap on a Scale plane in OnTapMain
			// can start zooming again.
			GUIPressed = false;
			
		}



	}
	

	void OnFingerUp (FingerUpEvent e) {
		
		// Because of the else, a single finger lift hides only one of the two overlays.
		if(PauseActiveButton.activeSelf){
			
			PauseActiveButton.SetActive(false);

		}else if(ActiveButton.activeSelf){
			
			ActiveButton.SetActive(false);
			
		}

		if(GList.HasTitaniumActive && GList.TitaniumActive.activeSelf){
			
			GList.TitaniumActive.SetActive(false);
			
		}


		// Only the finger that started the drag can end it, and not while paused.
		if (dragFingerIndex == e.Finger.Index && MenuDragging && !SetPause) {

				if (MenuDragging && (e.Finger.Index == dragFingerIndex)) {
		
					MenuDragging = false;
						
						RaycastHit hit;
						//	Get the object the ray(following the finger position) hit
						if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(e.Position.x,e.Position.y,0)), out hit, 1000)) {
							
							// The drop counts only on this gadget's own event gadget; in lev11,
							// gadget 1 is accepted only once switch 6 is on, otherwise it goes
							// back to its start.
							if (hit.transform == GList.GetEventGadget (Gadget_Number)) {
								

								if(!lev11){
									
									GList.MenuGadgetDisappear (Gadget_Number);

									GList.ScalePlaneOnOff(Gadget_Number);
									
								}else if(Gadget_Number!=1){
									
									GList.MenuGadgetDisappear (Gadget_Number);

									GList.ScalePlaneOnOff(Gadget_Number);
									
								}else if(GList.Switches[6].SwitchOnOF){

									GList.MenuGadgetDisappear (Gadget_Number);

									GList.ScalePlaneOnOff(Gadget_Number);
									
								}else {

									GList.GetMenuGadget (Gadget_Number).position = Menu_Gadget_Start_Position;
									
								}
							}else if (hit.transform == GList.GetAlternativeEventGadget (Gadget_Number)) {
								
								GList.AlternativeEventRun(Gadget_Number);

								LevelName = "Level_A3";
								
								Invoke("LoadLevel",1f);
								
							}
							else {
								
								GList.GetMenuGadget (Gadget_Number).position = Menu_Gadget_Start_Position;


							}

				GList.ScalePlaneOnOff(Gadget_Number);


						} else {
			
							// The ray hit nothing within 1000 units, so the gadget goes back to
							// where the drag began.
							GList.GetMenuGadget (Gadget_Number).position = Menu_Gadget_Start_Position;


				GList.ScalePlaneOnOff(Gadget_Number);
			
				}
		
	
				}
				
			}

	}

	void OnTap (TapGesture gesture)
	{

		// Taps on empty space are ignored.
		if (gesture.Selection == null){

			return;

		}

		if(HintArrow.activeSelf){
			
			HintArrow.SetActive(false);
			
		}

		// SetTitan marks the keypad and level menu as open; this block has no return, so the
		// checks below also run.
		if (SetTitan) {
			
			if(gesture.Selection.name == "PauseButton"){
				
				Pause ();
				
			}
			
			if(gesture.Selection.tag == "Numbers"){

				switch(gesture.Selection.name)
				{
				// "C" clears the entry and the digit count.
				case "C":
					
					GList.Titaniumtext.text = string.Empty;
					CodeCount=0;

					break;
				case "Off":

					TitaniumOff();
					
					break;
				default:
					
					GUIPressed = true;

					CodeCount++;
					
					// Worked count: taps 1 to 4 give CodeCount 1 to 4 and add a digit; the fifth
					// gives 5 and is only counted until C or Off resets it.
					if(CodeCount <5){
						
						GList.Titaniumtext.text += gesture.Selection.name;
						
						// On a match the text shows a message, the keypad closes 0.5 seconds
						// later, the expected code moves on and the current gadget is removed from
						// both the scene and the menu.
						if(GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber] ){
							
							GList.Titaniumtext.text = "Right !";
							
							Invoke("TitaniumOff",0.5f);
							
							CodeNumber ++;
							
							GList.GadgetDisappear(Gadget_Number);

							GList.MenuGadgetDisappear (Gadget_Number);

					
						}
						
					}
					

					break;
				}

			}
			
			// Each level button sets the scene name, hides the pause button, shows the loading
			// object, hides the menu and loads after one second; Level4 and Level5 also write
			// their values to PlayerPrefs.
			switch(gesture.Selection.name)
			{
				
			case "Level1":

				LevelName = "Level_A1";
				
				PauseButton.SetActive(false);

				GList.TitaniumLoad.SetActive(true);

				GList.TitaniumMenu.SetActive(false);


				Invoke("LoadLevel",1f);
				
				break;
			case "Level2":
				
				LevelName = "Level_A2";
				
				PauseButton.SetActive(false);
				
				GList.TitaniumLoad.SetActive(true);
				
				GList.TitaniumMenu.SetActive(false);
				
				
				Invoke("LoadLevel",1f);
				
				break;
			case "Level3":
				
				LevelName = "Level_A3";
				
				PauseButton.SetActive(false);
				
				GList.TitaniumLoad.SetActive(true);
				
				GList.TitaniumMenu.SetActive(false);
				
				
				Invoke("LoadLevel",1f);
				
				break;
			case "Level4":
				
				LevelName = "Level_A4";
				
				PauseButton.SetActive(false);
				
				GList.TitaniumLoad.SetActive(true);
				
				GList.TitaniumMenu.SetActive(false);
			
				PlayerPrefs.SetInt("OpenedLevel",15);
				
				Invoke("LoadLevel",1f);

				break;
			case "Level5":

				LevelName = "Level_A5";
				
				PauseButton.SetActive(false);
				
				GList.TitaniumLoad.SetActive(true);
				
				GList.TitaniumMenu.SetActive(false);
				
				PlayerPrefs.SetInt("OpenedLevel",16);
				
				PlayerPrefs.SetInt("BreackLevels",1);
				
				Invoke("LoadLevel",1f);
				
				
				break;
				
			}
			

			
		}
		
		
		
		
		
		
		// Tapping PauseButton while SetTitan is set calls Pause above, which sets SetPause, so
		// control goes to the paused branch, where the name matches no case and Pause is not
		// called twice.
		if (!SetPause) {

			if (gesture.Selection.name == "PauseButton") {	
				
				Pause ();
				
			}
			
			if (gesture.Selection.name == "BackButton") {
				
				BackButtonEvent2();

			}
			
			if (gesture.Selection.name == "HintButton" && !Scaling && !SetPause && !SetTitan) {
				
				HintButtonEvent2();
				
			}
			
			// CodeText1 to CodeText3 map to GList.Coding indexes 0 to 2.
			if (gesture.Selection.tag == "Code") {
	
				switch (gesture.Selection.name) {

				case "CodeText1":
				
					GList.Coding(0);
				
					break;
				case "CodeText2":
				
					GList.Coding(1);
				
					break;
				case "CodeText3":
				
					GList.Coding(2);
					
					break;
					
				}
				


			}
			
			
		}else if (SetPause) {

			// While paused only the pause panel buttons respond.
			switch (gesture.Selection.name) {
				
			case "PauseToMainMenuButton":
				
				PauseToMainMenuButtoEvent();
				
				break;
			case "ResumeButton":
				
				ResumeButtonEvent();
				
				break;
			case "SoundOffButton":
				
				
				SoundButtonEvent();
				
				break;
			case "RestartButton":
				
				RestartButtonEvent();
				
				break;
				
			}
			
			

		}

	}

	void OnTapMain (TapGesture gesture)
	{

		if (gesture.Selection != null) {
			
			if(HintArrow.activeSelf){
				
				HintArrow.SetActive(false);
				
			}


			if (!SetPause) {


				// While a gadget is being shown, any tap puts it back in the menu; unless it is a
				// titanium key, the shown copy and the back button are hidden and the camera zooms
				// out 0.1 seconds later.
				if(Showing){
		
					GList.MenuGadgetAppear(Gadget_Number);

					if(HintArrow.activeSelf){
						
						HintArrow.SetActive(false);
						
					}
					
					if(!FirstGadgetTaken){
						
						FirstGadgetTaken = true;

						
					}

					if(GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1"){

						GList.ShowGadgetDisappear(Gadget_Number);

					BackButton.gameObject.SetActive(false);
					
					Invoke("UscalingCam",0.1f);
					
					}
					
				}

				if (gesture.Selection.tag == "Scale") {
					

					// Zooming starts only when the camera is not already zoomed and the touch did
					// not begin on a GUI button.
					if (!Scaling && !SetPause && !GUIPressed) {
						
						Cam.ScalingCamera = true;

						Cam.ScalePlane = gesture.Selection.transform;
												
					}


				} else if (gesture.Selection.tag == "Code" && !Coding) {
					
					PauseButton.SetActive(false);
					
					Coding = true;
					
					
					
					// Needs a gadget named "Code" in GadgetList; the Dictionary indexer throws
					// KeyNotFoundException otherwise.
					Gadget_Number = GadgetList ["Code"];


						
					Vector3 posi = GList.CodePlane.position;

					// The code plane is moved 1000 down on y when coding mode is entered.
					posi.y -= 1000;

					GList.CodePlane.position = posi;


					BackButton.gameObject.SetActive(false);
					
				}
				
				

				
				// Gadgets, switches and SelfOpen objects react only while the camera is zoomed.
				if (Scaling && !GUIPressed) {
					
					if (gesture.Selection.tag == "SelfOpen") {
						

						// The tapped name has to be an event gadget name, or the indexer throws;
						// the gadget opens only when the camera is on that gadget's own scale
						// plane.
						Gadget_Number = EventGadgetList [gesture.Selection.name];
						if(Cam.ScalePlane.transform.position == GList.Gadget[Gadget_Number].ScaleCameraPlane.transform.position){
							GList.SelfOpenGadget(Gadget_Number);
						}
						
						
					}else if (gesture.Selection.tag == "Switch") {
						
						if(SwitchesList.ContainsKey(gesture.Selection.name)){
							
							
							SwitchNumber = SwitchesList [gesture.Selection.name];
							
							// In lev12, switch 1 is ignored while Gadget_Number is above 0 and
							// switch 2 is on.
							if(lev12 && SwitchNumber ==1 && Gadget_Number >0 && GList.Switches[2].SwitchOnOF){
							}else{
								
								
								GList.SwitchOnOff (SwitchNumber);
								
							}
						}

						}else{
			
					if (GadgetList.ContainsKey (gesture.Selection.name)) {
						
						Gadget_Number = GadgetList [gesture.Selection.name];
						
						AnimPlaying = false;
						// In levels without the lev11 flag, a gadget can't be picked up while the
						// previous gadget's animation still plays; for example, tapping gadget 3
						// while gadget 2 animates does nothing.
						if(Gadget_Number>0 && GList.Gadget[Gadget_Number-1].HasAnimation){
						
							if(GList.Gadget[Gadget_Number-1].GadgetAnimation.isPlaying){
								
								AnimPlaying = true;
								
							}else{
								
								AnimPlaying = false;
								
							}
							
						}
						
						
						if(gesture.Selection.tag != "Code"){


							// In lev11 the animation check is skipped, and gadget 2 is shown only
							// after switch 6 is on, and then it stays in the scene.
							if(!lev11){
								
								if(!AnimPlaying){
										
									if(HintArrow.activeSelf){
										
										HintArrow.SetActive(false);
										
									}
										
									// Titanium keys stay in the scene when shown.
									if(gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1"){
										GList.GadgetDisappear(Gadget_Number);
									}

									GList.ShowGadget(Gadget_Number);
									
								}
								
							}else if(Gadget_Number !=2){

									GList.ShowGadget(Gadget_Number);

								if(gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1"){
									GList.GadgetDisappear(Gadget_Number);
								}
		
							}else if(GList.Switches[6].SwitchOnOF){
									
									GList.ShowGadget(Gadget_Number);
								}
						}

				}

			}

			}
				
				// Moving the camera and changing the level work only when not zoomed, coding or
				// showing a gadget.
				if (!Scaling && !Coding && !Showing) {
					
					if(gesture.Selection.tag == "CameraChangePosition"){
						
						Cam.CameraChangePosition();
						
					}
					
					if(gesture.Selection.tag == "LevelChanging"){
						
						GList.ChangeLevel();
						
						Cam.MovingCamera = false;
						
					}
					
				}
				


			}

		}

	}

	public void Pause(){
		
		
		// Closes the keypad menu if one exists, shows the pause panel and sets each sound button
		// to match AudioListener.volume, where 0 means muted.
		if(GList.HasHitanium){
			
			if(GList.TitaniumMenu.activeSelf){
				
				GList.TitaniumMenu.SetActive(false);


			}
		}
		
		
		PauseButton.SetActive(false);
		
		PauseObject.gameObject.SetActive(true);
		
		HintButton.SetActive(false);
		
		
		SetPause = true;
		
		
		if(SetTitan){
			
			SetTitan = false;
			
		}
		
		
		if(AudioListener.volume == 0){
			
			SoundOnButton.gameObject.SetActive(false);
			
			SounOffButton.gameObject.SetActive(true);

		}else{
			SoundOnButton.gameObject.SetActive(true);
			
			SounOffButton.gameObject.SetActive(false);

		}
	
	}

	public void ShowHint (){

		Vector3 pos;

		// Before any gadget is taken, the arrow points just above gadget 0, or at gadget 1 shifted
		// on y in LevA3 and LevA5.
		if (!FirstGadgetTaken) {

			pos = GList.Gadget[0].Gadget.position;

			pos.y += 0.2f;

			if(LevA5){

				pos = GList.Gadget[1].Gadget.position;

				pos.y -= 99.8f;

			}

			if(LevA3){
				
				pos = GList.Gadget[1].Gadget.position;
				
				pos.y -= 99.8f;
				
			}



			print (pos);
			
			
		} else {
			
			// After that it points at the next gadget; when the current one is the last, it falls
			// back to the world origin.
			if(Gadget_Number<GList.Gadget.Length-1){
				
				pos = GList.Gadget [Gadget_Number +1].Gadget.position;
				
			}else{
				
				pos = new Vector3 (0,0,0);
				
			}
			
			
			// Level and gadget specific cases replace or shift the target; the first branch that
			// matches wins and the rest are skipped.
			if ((lev05 && Gadget_Number == 0) || ( lev05 && Gadget_Number == 1)) {
				
				pos.y -= 99.2f;

			} else if (lev03 && Gadget_Number == 1) {
				

				
				pos.y += 0.2f;
				
			} else if (lev06 && Gadget_Number == 0) {
				
				
				
				if(GList.Gadget[1].Gadget.position.y > 100){
					
					pos = GList.AlternativeScalePlane.position;
					
				}else{
					
					pos = GList.Gadget[1].Gadget.position;
					
					pos.y += 0.21f;
					
				}
				
				
				
				
			} else if (lev06 && Gadget_Number == 1) {
				
				if(GList.Gadget[2].Gadget.position.y < 90){
					
					pos = GList.Gadget[2].Gadget.position;
					
					pos.y += 0.2f;
					
				}else{
					
					
					pos.y -= 99.8f;
					
				}
				
			} else if ((lev06 && Gadget_Number == 3) || (lev08 && Gadget_Number == 0)) {
				
				pos.y += 0.1f;
				
			}  else if (lev07) {
				
				if(Gadget_Number == 1){
					
					pos.y -= 2633.5f;
					
				}else if(Gadget_Number == 2){
					
					if(GList.Gadget[2].Gadget_After_Event.position.y > 100f){
						
						pos = GList.AlternativeScalePlane.position; 
						
					}else{
						
						pos = GList.MoreScalePlane.position; 
						
					}
					
				}else {
					
					pos.y -= 99.8f;
					
				}
				
			} else if (lev11 && (Gadget_Number == 0 || Gadget_Number == 1) && !GList.Switches[6].SwitchOnOF) {
					
					pos = GList.Switches[6].Switch.position; 
					
					pos.y += 0.2f;

					
			}else if(lev11 && Gadget_Number == 0 && GList.Switches[6].SwitchOnOF ){
					
					if(GList.Gadget[0].Gadget_After_Event.position.y > 99f){
					
						pos = GList.TitaniumLoad.transform.position; 
					
					}else{
						
						pos = GList.Gadget[1].Gadget.position; 
						
						pos.y += 0.4f;
					
					}
					
			}else if(lev11 && Gadget_Number == 1 && GList.Switches[6].SwitchOnOF ){
					
					if(GList.Gadget[1].Gadget_After_Event.position.y < 100){
						
						pos = GList.Gadget[2].Gadget.position; 
						
						
						pos.y += 0.2f;

						
					}else{
						
						
						
						
						pos.y -= 99.8f;
						
					}
					
			}else if(lev12 && Gadget_Number == 1){
					
					
					
					if(GList.Gadget[1].Gadget_After_Event.position.y > 100){
						
						pos = GList.Gadget[1].Event_Gadget.position; 
						
						pos.y += 0.4f;
						
					}else if(!GList.Switches[1].SwitchOnOF){
						
						pos = GList.Switches[1].Switch.position; 
						
						pos.y += 0.4f;
						
					}else{
						
						pos = GList.Gadget[2].Gadget.position; 
						
						pos.y += 100.5f;
						
					}
					
			}else if(lev11 && Gadget_Number == 2 && GList.Switches[6].SwitchOnOF && !GList.Switches[4].SwitchOnOF){
					
					if(GList.Gadget[3].Gadget.position.y < 100){
						
						pos = GList.Switches[4].Switch.position; 
						
						
						pos.y += 0.2f;

						
					}else{
						
						
						
						
						pos.y -= 99.8f;
						
					}
				
			}else if(levA1 && Gadget_Number == 1){
				
				pos = GList.Gadget[2].Gadget.position; 
				
				pos.y += 0.1f;
				
				
			}else if(LevA3 && Gadget_Number == 2){
				
				if(GList.Gadget[2].Gadget_After_Event.position.y > 100){
					
					pos = GList.Gadget[2].Event_Gadget.position; 
					
					pos.y += 0.2f;
					
				}else{
					
					
					
					
					pos.y -= 99.8f;
					
				}
				
				
			}else if(levA4 && Gadget_Number == 0){
				
				if(GList.Gadget[1].Gadget.position.y < 100){
					
					pos = GList.Gadget[1].Gadget.position; 
					
					pos.y += 0.2f;
					
				}else{
					
					
					
					
					pos.y -= 99.8f;
					
				}
				
				
			}else if(LevA5){
				
				
				if(GList.Gadget[5].Gadget.position.y < 1.5f){
				
					pos.y += 0.2f;
										
				}else{
					
					
					
					
					pos.y -= 99.8f;
					
				}
				

				
			}else {
				

				
				
				pos.y -= 99.8f;
				
			}
			
			print("Gadget position "+pos);
			
		}
		
		
		// Viewport coordinates from 0 to 1 become centred MyScreen units: viewport (0.5, 0.5)
		// gives (0, 0) and (1, 0) gives (MyScreen.x/2, -MyScreen.y/2); z stays 1.
		Vector3 arrowPosition = Camera.main.WorldToViewportPoint(pos);
		
		
		
		Vector3 localArrowPosition;
		
		localArrowPosition = Vector3.one;
		
		

		localArrowPosition.x = arrowPosition.x * GUISettings.MyScreen.x - GUISettings.MyScreen.x / 2f;
		
		localArrowPosition.y = (arrowPosition.y)  * GUISettings.MyScreen.y - GUISettings.MyScreen.y / 2f;
		
		
		
		
		
		HA.transform.localPosition = localArrowPosition;
		
		// The arrow is put under HA and zeroed, so it appears at HA's computed position.
		HintArrow.transform.parent = HA.transform;
		
		HintArrow.transform.localPosition = Vector3.zero;
		
		HintArrow.SetActive (true);
		
		
		
		
		Cam.hint = false;
		
		Cam.showhint = false;
	
	}

	void Start (){

		// In Level_A2, a stored BL of 1 removes gadget 0 and puts gadget 3 straight into the menu.
		int go = PlayerPrefs.GetInt("BL");

		switch (Application.loadedLevelName) {

				case "Level_A2":
				if(go == 1){
				GList.GadgetDisappear (0);

				Gadget_Number = 3;
				
				GList.MenuGadgetAppear(Gadget_Number);

				}
				
				break;

		case "Level_11":

			lev11 = true;
			
			break;

		case "Level_12":

			lev12 = true;
			
			break;

		case "Level_A3":

			PlayerPrefs.SetInt("FindBL",1);

			LevA3 = true;
			
			break;


		case "Level_02":
			
			lev02 = true;
			
			break;

		case "Level_03":

			lev03 = true;
			
			break;
			
		case "Level_05":

			lev05 = true;
			
			
			break;
		case "Level_06":

			lev06 = true;
			
			
			break;


		case "Level_07":

			lev07 = true;
			
			break;
		
		
		case "Level_08":

			lev08 = true;
			
			
			break;
			
		case "Level_09":

			lev09 = true;
			
			
			break;
		

		case "Level_A1":

			levA1 = true;
			
			
			break;
		
		case "Level_A4":

			levA4 = true;
			
			
			break;
			
		case "Level_A5":

			LevA5 = true;
			
			
			break;
			
		}
		
		Half_Of_Screen_Width = GUISettings.MyScreen.x / 2.0f;
		
		Half_Of_Screen_Height = GUISettings.MyScreen.y / 2.0f;
		
		
		// The dictionaries are filled by assignment, so when two objects share a name the higher
		// index wins, and handlers then only reach that one.
		for (int i=0; i<GList.GadgetsCount(); i++) {
			
			GadgetList [GList.GetGadget (i).name] = i;
			
			MenuGadgetList [GList.GetMenuGadget (i).name] = i;
			
			EventGadgetList [GList.GetEventGadget (i).name] = i;

			ShowGadgetList [GList.GetShowGadget (i).name] = i;

			
		}
		
		for (int i=0; i<GList.Switches.Length; i++) {
			
			SwitchesList [GList.GetSwitch (i).name] = i;
			
		}
		
	}
	
	/// <summary>
	/// Closes the keypad and resets its text, digit count and flags; it runs on "Off" and 0.5
	/// seconds after a correct code.
	/// </summary>
	void TitaniumOff(){
		
		GList.GadgetName.gameObject.SetActive(false);
		
		GList.TitaniumMenu.SetActive(false);
		
		GList.Titaniumtext.text = string.Empty;
		
		CodeCount = 0;
		
		SetTitan = false;
		
		Showing = false;
		
		BackButton.gameObject.SetActive(true);

	}

	void tsShowHint(){

		// Before any gadget is taken the camera zooms to FirstGadgetPlane; after that the
		// level-specific cases pick a plane, and otherwise it uses the current gadget's
		// ScaleCameraPlane.
		if(FirstGadgetTaken){
				

		if(lev02 && Gadget_Number == 4){
			
			Cam.ScalePlane = GList.AlternativeScalePlane;
			
		}else if(lev03 && Gadget_Number ==2 && GList.Gadget[2].Gadget_After_Event.position.y < 100){
				
				Cam.ScalePlane = GList.AlternativeScalePlane;
			
		}else if(lev07 && Gadget_Number == 2){
			if(GList.Gadget[2].Gadget_After_Event.position.y > 100f){
				
				Cam.ScalePlane = GList.Gadget[2].ScaleCameraPlane;
	
			}else{
				
				Cam.ScalePlane = GList.Gadget[3].ScaleCameraPlane;
			}
		}else if(lev09 && Gadget_Number ==0){
			
			Cam.ScalePlane = GList.AlternativeScalePlane;
			
		}else if(lev11 && Gadget_Number ==0 && !GList.Switches[6].SwitchOnOF){
			
		 	Cam.ScalePlane = GList.AlternativeScalePlane;
				
		}else if(lev11 && Gadget_Number ==0 && GList.Switches[6].SwitchOnOF && GList.Gadget[0].Gadget_After_Event.position.y < 99f){
				
				Cam.ScalePlane = GList.MoreScalePlane;

		}else if(lev11 && Gadget_Number ==1 && GList.Switches[6].SwitchOnOF && GList.Gadget[1].Gadget_After_Event.position.y < 100){
				
				Cam.ScalePlane = GList.OneMoreScalePlane;
			
		}else if(lev11 && Gadget_Number ==2 && GList.Switches[6].SwitchOnOF){
			
			if(GList.Gadget[3].Gadget.position.y>100){
				
				Cam.ScalePlane = GList.SecondMoreScalePlane;
				
				
			}else if(GList.Switches[4].SwitchOnOF){
				
				Cam.ScalePlane = GList.Gadget[3].ScaleCameraPlane ;
				
				
			}else{
				

				Cam.ScalePlane = GList.AlternativeScalePlane ;

				
			}
			
		}else if(levA1 && !Cam.FirstPos && Gadget_Number ==1){
			
			Cam.ScalePlane = GList.AlternativeScalePlane;
			
		}else if(LevA3 && Gadget_Number ==2 && GList.Gadget[3].Gadget.position.y < 100){
				
				Cam.ScalePlane = GList.AlternativeScalePlane;
			
		}else if(levA4 && Gadget_Number ==0){
			
			if(GList.Gadget[1].Gadget.position.y >90){
				
				Cam.ScalePlane = GList.AlternativeScalePlane ;
				
				
			}else{
				
				
				
				Cam.ScalePlane = GList.MoreScalePlane ;
				
			}
			
		}else if(LevA5 && Gadget_Number ==4 && GList.Gadget[5].Gadget.position.y > 1.5f){
				
				Cam.ScalePlane = GList.AlternativeScalePlane;
			
		}else {
		
		Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
			
		}
			
	} else {
			Cam.ScalePlane = GList.FirstGadgetPlane;
			
		}

		// Zooming and the hint flag are set only after ScalePlane is chosen, so the camera has its
		// target when it starts.
		Cam.ScalingCamera = true; 
		
		Cam.hint = true;
		
	}

	void UscalingCam(){
		
		
		// Called through Invoke so the zoom-out starts shortly after the shown gadget is put away.
		Cam.UscalingCamera = true;
		
	}


	public void ResumeButtonEvent(){

		

		PauseObject.SetActive(false);
		
		PauseButton.SetActive(true);
		
		SetPause = false;
		
		Cam.MovingCamera = true;
		
		// Resuming brings back the hint button when not zoomed, or the back button when zoomed.
		if(!Scaling){
			
			HintButton.SetActive(true);
			
		}
		
		if(Scaling){
			
			BackButton.gameObject.SetActive(true);
			
		}
		
		
	}

	public void PauseToMainMenuButtoEvent(){

	
		// Goes to "main" in every scene except Level_A15; SetPause is cleared either way.
		if(Application.loadedLevelName != "Level_A15"){
			
			Application.LoadLevel("main");
			
		}
		
		SetPause = false;
	}
	
	public void RestartButtonEvent(){

		
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	public void Panduan ()  
	{  
		
		// The state is read once before any change, so only one of the two blocks runs: volume 0
		// gives true, volume becomes 1 and the second check is skipped.
		soundState = AudioListener.volume == 0;  
		
		
		if (soundState ==true)  
		{  

			AudioListener.volume = 1;  
			SoundOnButton.gameObject.SetActive(true);
			SounOffButton.gameObject.SetActive(false);
		}  
		if (soundState ==false)  
		{  
	
			AudioListener.volume = 0;  
			SounOffButton.gameObject.SetActive(true);
			SoundOnButton.gameObject.SetActive(false);
		}  
	}  

	public void SoundButtonEvent(){
		Panduan ();
		
	}

	
	
	/// <summary>
	/// The finger-down half of the back button only shows the pressed overlay and blocks zooming;
	/// the tap half in BackButtonEvent2 does the work.
	/// </summary>
	public void BackButtonEvent1(){

		GUIPressed = true;
		
		Vector3 pos = BackButton.transform.position;
		pos.z -= 0.5f;
		PauseActiveButton.transform.position = pos;
		
		PauseActiveButton.SetActive(true);
		
	}

	public void BackButtonEvent2(){


		// The tap half of the back button zooms the camera out, hides itself and clears the
		// overlay and arrow.
		Cam.UscalingCamera = true;
		BackButton.gameObject.SetActive(false);

		PauseActiveButton.SetActive(false);
		
		if(HintArrow.activeSelf){
			
			HintArrow.SetActive(false);
			
		}
		
	}
	
	public void HintButtonEvent1(){
		
		GUIPressed = true;
		
		Vector3 pos = HintButton.transform.position;
		pos.z -= 0.5f;
		PauseActiveButton.transform.position = pos;
		
		PauseActiveButton.SetActive(true);
		
	}
	
	
	public void HintButtonEvent2(){
		
		// Needs an object named "Hints" in the scene; GameObject.Find returns null otherwise and
		// SendMessage would then throw.
		GameObject.Find ("Hints").SendMessage ("helperClicked",
		                                       "old");
		
	}
	

	
}
