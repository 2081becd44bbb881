/*
 * Drives a touch tutorial in which the player drags an access-card icon from a gadget menu onto a
 * card reader, and also runs the pause menu and sound toggle. Start builds name-to-index lookups
 * for the gadgets held by GList, and every handler then turns a touched or tapped object's name
 * into the shared Gadget_Number index. A drag starts in OnFingerDown, follows the finger in OnDrag
 * and ends in OnFingerUp, which raycasts to see whether the icon landed on its event gadget.
 * SetPause splits tap handling between the game and the pause menu and blocks dragging while set.
 */
using System;
using UnityEngine;

public class PMenuTutorial : MonoBehaviour
{
	private System.Collections.Generic.Dictionary<string,int> GadgetList = new System.Collections.Generic.Dictionary<string,int>();
	private System.Collections.Generic.Dictionary<string,int> MenuGadgetList = new System.Collections.Generic.Dictionary<string,int>();
	private System.Collections.Generic.Dictionary<string,int> EventGadgetList = new System.Collections.Generic.Dictionary<string,int>();
	private System.Collections.Generic.Dictionary<string,int> ShowGadgetList = new System.Collections.Generic.Dictionary<string,int>();
	public Camera_MoveTutorial Cam;
	public GadgetsListTutorial GList;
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
	public Transform BackButton;
	public TextMesh TutorialText;
	public Transform TutorialArrow;
	public Transform AccessCardObj;
	public Transform CardReaderObj;
	public Transform CardReader;
	/// <summary>
	/// Index into GList's gadget lists, shared by the drag, tap and show handlers; each handler
	/// that picks a gadget overwrites it.
	/// </summary>
	public int Gadget_Number;
	private Vector3 Menu_Gadget_Start_Position;
	private float Half_Of_Screen_Width;
	private float Half_Of_Screen_Height;
	public bool Coding;
	private int dragFingerIndex;
	private int dragFinger;
	public bool MenuDragging;
	public bool SetPause;
	public bool Scaling;
	public bool Showing;
	private bool soundState;
	private void OnDrag(DragGesture gesture)
	{
		// Only the finger that started the drag moves the icon. The screen position is scaled into
		// GUI units and shifted so the screen centre maps to 0: with Screen.width 1080 and
		// MyScreen.x 20, a touch at x 540 gives 540/1080*20 - 10 = 0.
		if ((gesture.Phase == ContinuousGesturePhase.Updated) && MenuDragging && (!SetPause) && (gesture.Fingers[0].Index == dragFingerIndex)) {
			Vector3 localPosition = GList.GetMenuGadget (Gadget_Number).localPosition;
			localPosition.x = gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;
			localPosition.y = gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;
			GList.GetMenuGadget (Gadget_Number).localPosition = localPosition;
		}
	}

	private void OnFingerDown(FingerDownEvent e)
	{
		if (e.Selection != null) {
			// A drag can begin only on a named menu gadget and only while no other drag is
			// running; Gadget_Number and the finger index are saved here for OnDrag and
			// OnFingerUp.
			if ((e.Selection.name != "Menu_Plane") && (!MenuDragging) && MenuGadgetList.ContainsKey (e.Selection.name)) {
				MenuDragging = true;
				Gadget_Number = MenuGadgetList [e.Selection.name];
				GList.ScalePlaneOnOff (Gadget_Number + 1);
				dragFingerIndex = e.Finger.Index;
				// Saved as a world position because the drop handlers restore it through position,
				// not localPosition.
				Menu_Gadget_Start_Position = GList.GetMenuGadget (Gadget_Number).position;
			}
			else if (e.Selection.name == "PauseButton") {
				// The press highlight is placed on the pressed button, offset 0.5 along negative
				// z, and is hidden again on finger up.
				Vector3 position = PauseButton.transform.position;
				position.z -= 0.5f;
				PauseActiveButton.transform.position = position;
				PauseActiveButton.SetActive(true);
			}
			else if (e.Selection.name == "BackButton") {
				Vector3 position = BackButton.transform.position;
				position.z -= 0.5f;
				PauseActiveButton.transform.position = position;
				PauseActiveButton.SetActive(true);
			}
			else if (e.Selection.tag == "PauseButtons") {
				Vector3 position = e.Selection.transform.position;
				position.z -= 0.5f;
				ActiveButton.transform.position = position;
				ActiveButton.gameObject.SetActive(true);
			}
		}
	}

	private void OnFingerUp(FingerUpEvent e)
	{
		// Whichever press highlight is showing is hidden on any finger release, with
		// PauseActiveButton checked first.
		if (PauseActiveButton.activeSelf) {
			PauseActiveButton.SetActive (false);
		} else if (ActiveButton.activeSelf) {
			ActiveButton.SetActive (false);		
		}
		if ((dragFingerIndex == e.Finger.Index) && MenuDragging && (!SetPause) && MenuDragging && (e.Finger.Index == dragFingerIndex)) {
			MenuDragging = false;
			RaycastHit hit;
			// Rays reach 1000 units. Only a hit on the event gadget with the same index counts as
			// a correct drop; any other hit, or no hit, puts the icon back where the drag started.
			if (Physics.Raycast (Camera.main.ScreenPointToRay (new Vector3 (e.Position.x, e.Position.y, 0)), out hit, 1000)) {
				if (hit.transform == GList.GetEventGadget (Gadget_Number)) {
					// A correct drop ends this tutorial step: the icon leaves the menu, the arrow
					// and hint text are hidden and the card reader animation stops.
					GList.MenuGadgetDisappear (Gadget_Number);
					TutorialArrow.gameObject.SetActive (false);
					TutorialText.gameObject.SetActive (false);
					CardReader.animation.Stop ();
					GList.ScalePlaneOnOff (Gadget_Number + 1);
				} else {
					GList.GetMenuGadget (Gadget_Number).position = Menu_Gadget_Start_Position;
				}
				GList.ScalePlaneOnOff (Gadget_Number + 1);
			} else {
				GList.GetMenuGadget (Gadget_Number).position = Menu_Gadget_Start_Position;
				GList.ScalePlaneOnOff (Gadget_Number + 1);
			}
		}
	}
	
	private void OnTap(TapGesture gesture)
	{
		if (gesture.Selection != null) {
			// While paused, taps reach only the pause-menu buttons; otherwise only pause, back and
			// code buttons respond.
			if (!SetPause) {
				if (gesture.Selection.name == "PauseButton") {
					Pause (); 		
				}
				if (gesture.Selection.name == "BackButton") {
					Cam.UscalingCamera = true; 
					BackButton.gameObject.SetActive (false);
				}
				
				if (gesture.Selection.tag == "Code") {
					switch (gesture.Selection.name) {
					case "CodeText1":
						GList.Coding (0);
						break;
					case "CodeText2":
						GList.Coding (1);
						break;
					case "CodeText3":
						GList.Coding (2);
						break;
					}
				}
			} else if (SetPause) {
				switch (gesture.Selection.name) {
				case "PauseToMainMenuButton":
					PauseToMainMenuButtonEvent ();
					break;					
				case "ResumeButton":
					ResumeButtonEvent ();
					break;
				case "SoundOffButton":
					soundButtonEvent ();
					break;
				}
			}
		}
	} 

	private void OnTapMain(TapGesture gesture)
	{
		if (gesture.Selection != null) {
			if (!SetPause) {
				// Showing is not set here; when true, any tap hides the shown gadget, returns its
				// menu icon and restores the camera 0.1 seconds later through UscalingCam.
				if (Showing) {
					GList.MenuGadgetAppear (Gadget_Number);
					GList.ShowGadgetDisappear (Gadget_Number);
					BackButton.gameObject.SetActive (false);
					TutorialText.gameObject.SetActive (true);
					Invoke ("UscalingCam", 0.1f);
				}
				if (gesture.Selection.tag == "Scale") {
					Cam.ScalingCamera = true;
					Cam.ScalePlane = gesture.Selection;
				} else if ((gesture.Selection.tag == "Code") && !Coding) {
					Coding = true;
					// This lookup needs a gadget named "Code" in the list, otherwise the
					// dictionary indexer throws.
					Gadget_Number = GadgetList ["Code"];
					Vector3 position = GList.CodePlane.position;
					// The code plane is lowered by 1000 units in y, once per session, because
					// Coding stays true afterwards.
					position.y -= 1000;
					GList.CodePlane.position = position;
					GList.MenuGadgetAppear (Gadget_Number);
				}

				// Tapping a listed gadget while Scaling moves the tutorial to its next step: the
				// arrow moves under the card reader object, the hint text is changed but hidden,
				// and the gadget is swapped for its show version unless it is tagged Code.
				if (Scaling && GadgetList.ContainsKey (gesture.Selection.name)) {
					Gadget_Number = GadgetList [gesture.Selection.name];
					TutorialArrow.parent = CardReaderObj;
					CardReader.animation.Play ();
					TutorialText.text = "Drag Access card icon on cardreader";
					TutorialText.gameObject.SetActive (false);
					GList.GadgetDisappear (Gadget_Number);
					BackButton.gameObject.SetActive (false);
					if (gesture.Selection.tag != "Code") {
						GList.ShowGadget (Gadget_Number);
					}
				}
			}
		}
	}

	public void Pause()//Функция подключена к кнопке паузы("PauseButton")
	{
		PauseButton.SetActive (false); //Выключить кнопку паузы
		PauseObject.gameObject.SetActive (true); //Включить обьект паузы
		SetPause = true; //Установить значение паузы в true
		// The sound buttons below mirror the current volume, so only the button matching the real
		// state is shown when the pause menu opens.
		CytarenSdk.Instance.ShowInterstitial();
		if (AudioListener.volume == 0) {
			SoundOnButton.gameObject.SetActive (false);
			SounOffButton.gameObject.SetActive (true);
		} else {
			SoundOnButton.gameObject.SetActive (true);
			SounOffButton.gameObject.SetActive (false);
		}
	}

	private void Start()
	{
		Half_Of_Screen_Width = GUISettings.MyScreen.x / 2f;
		Half_Of_Screen_Height = GUISettings.MyScreen.y / 2f;
		TutorialArrow.parent = AccessCardObj;
		TutorialArrow.animation.Play ();
		// Each dictionary maps an object name to its index; if two gadgets share a name, the later
		// index overwrites the earlier.
		for (int i = 0; i < GList.GadgetsCount(); i++) {
			GadgetList[GList.GetGadget(i).name] = i;
			MenuGadgetList[GList.GetMenuGadget(i).name] = i;
			EventGadgetList[GList.GetEventGadget(i).name] = i;
			ShowGadgetList[GList.GetShowGadget(i).name] = i;
		}
	}

	private void UscalingCam()
	{
		Cam.UscalingCamera = true;
	}

	public void soundButtonEvent()
	{
		// The mute state is read once before either branch, so setting the volume in the first
		// block cannot make the second block run as well.
		soundState = AudioListener.volume == 0;
		if (soundState) {
			AudioListener.volume = 1.0f;
			SoundOnButton.gameObject.SetActive (true);
			SounOffButton.gameObject.SetActive (false);
		}
		if (!soundState) {
			AudioListener.volume = 0.0f;
			SounOffButton.gameObject.SetActive (true);
			SoundOnButton.gameObject.SetActive (false);
		}
	}

	public void PauseToMainMenuButtonEvent()//Функция подключена к кнопке ("PauseToMainMenuButton")
	{
		Application.LoadLevel ("main"); //Переключится на сцену "main"
		SetPause = false; //Установить пауза в false
	}
	
	public void ResumeButtonEvent()//Функция подключена к кнопке ("ResumeButton")
	{
		PauseObject.gameObject.SetActive (false); //Выключить обьект паузного меню
		PauseButton.gameObject.SetActive (true);
		SetPause = false; //Установить пауза в false
		// Resuming clears SetPause, which re-enables dragging, and sets the camera's MovingCamera
		// flag.
		Cam.MovingCamera = true;
	}

	public void BackButtonEvent()
	{
	}
}
