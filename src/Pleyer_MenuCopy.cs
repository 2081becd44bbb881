/*
 * Turns touch input in a level scene into game actions: dragging inventory gadgets onto scene
 * targets, tapping to zoom the camera, picking up gadgets, flipping switches or typing a keypad
 * code, plus the pause menu, the sound toggle, the hint arrow and delayed scene loads. Start has
 * to run first, because it fills the name-to-index dictionaries that every input handler uses to
 * turn a touched object's name into an index into GList. The handlers work together through shared
 * fields. Gadget_Number is the gadget being acted on, and MenuDragging with dragFingerIndex track
 * a drag from finger down to finger up. SetPause, SetTitan, Scaling, Showing, Coding and
 * GUIPressed decide which branch a tap takes. Per-level booleans set in Start select
 * level-specific exceptions in drop handling, gadget pickup and hint placement.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pleyer_MenuCopy : MonoBehaviour {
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

    /// <summary>
    /// World position of the dragged menu gadget when the drag began; each failed drop in
    /// OnFingerUp snaps the gadget back here.
    /// </summary>
    private Vector3 Menu_Gadget_Start_Position;
    /// <summary>
    /// Half of the GUI reference size (GUISettings.MyScreen), set in Start; subtracting it in
    /// OnDrag moves the origin of the mapped touch position to the centre of the GUI space.
    /// </summary>
    private float Half_Of_Screen_Width;
    private float Half_Of_Screen_Height;
    public bool Coding;
    /// <summary>
    /// Index of the finger that started the current menu drag; OnDrag and OnFingerUp ignore other
    /// fingers, so a second touch cannot move or drop the gadget.
    /// </summary>
    private int dragFingerIndex = 0;
    /// <summary>
    /// These five dictionaries map object names to indices in GList: scene gadgets, their menu
    /// copies, event targets, shown copies and switches. They are filled in Start, and if two
    /// objects in one dictionary share a name, the later index overwrites the earlier one.
    /// </summary>
    private Dictionary<string, int> GadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> MenuGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> EventGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> ShowGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> SwitchesList = new Dictionary<string, int>();
    private int dragFinger = 0;
    /// <summary>
    /// Index of the gadget currently being dragged, picked up, shown or hinted; each handler
    /// overwrites it, and ShowHint and tsShowHint read whatever value the last interaction left.
    /// </summary>
    public int Gadget_Number = 0;
    public int SwitchNumber = 0;
    public bool FirstGadgetTaken;
    public bool MenuDragging;
    public bool SetPause;
    public bool SetTitan;
    public bool Scaling;
    public bool Showing;
    public bool GUIPressed;
    private string LevelName;
    /// <summary>
    /// CodeCount counts keypad presses since the last clear; CodeNumber indexes GList.TitaniumCode
    /// for the code expected next and advances after each correct entry.
    /// </summary>
    private int CodeCount;
    private int CodeNumber;
    /// <summary>
    /// Level flags, chosen in Start from the loaded scene name, select level-specific exceptions;
    /// Start sets at most one of them, and for scenes not listed there they stay false.
    /// </summary>
    public bool lev11;
    private bool lev12;
    private bool lev02;
    private bool lev03;
    private bool lev05;
    private bool lev06;
    private bool lev07;
    private bool lev08;
    private bool lev09;
    private bool levA1;
    private bool LevA3;
    private bool levA4;
    private bool LevA5;
    private bool AnimPlaying;
    private bool soundState;

    /// <summary>
    /// Called by name through Invoke with a delay, so LevelName must be assigned before the Invoke
    /// is scheduled; a later assignment before the delay ends would change which scene loads.
    /// </summary>
    private void LoadLevel()
    {
        Application.LoadLevel(LevelName);
    }

    /// <summary>
    /// Moves the dragged menu gadget under the finger. Any drag hides the hint arrow, even when no
    /// gadget is being dragged.
    /// </summary>
    private void OnDrag(DragGesture gesture) {
        if(HintArrow.activeSelf) {
            HintArrow.SetActive(false);
        }
	    if (gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause) {
            if (gesture.Fingers[0].Index == dragFingerIndex) {
                Vector3 newPosition = GList.GetMenuGadget(Gadget_Number).localPosition;
                // Maps the pixel position into the GUI's centred coordinate space: with
                // Screen.width 1024, MyScreen.x 960 and a touch at x 512, this gives 512 / 1024 *
                // 960 - 480 = 0, the centre. y is mapped the same way using heights.
                newPosition.x = gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;
                newPosition.y = gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;
                GList.GetMenuGadget(Gadget_Number).localPosition = newPosition;
            }
        }
    }
	
	/// <summary>
	/// Handles touch-down by starting a menu gadget drag or by showing a pressed-state overlay over
	/// the touched button. The branches are exclusive and checked in order, so a menu gadget takes
	/// priority over any button name or tag.
	/// </summary>
	void OnFingerDown(FingerDownEvent e) {
        if (e.Selection != null) {
            if(HintArrow.activeSelf) {
                HintArrow.SetActive(false);
            }
            // A drag starts only when none is already running and the touched name is a menu
            // gadget; Menu_Plane itself is excluded. The start position is saved so that
            // OnFingerUp can return the gadget there.
            if (e.Selection.name != "Menu_Plane" && !MenuDragging && MenuGadgetList.ContainsKey(e.Selection.name)) { 
                MenuDragging = true;
                Gadget_Number = MenuGadgetList[e.Selection.name];
                GList.ScalePlaneOnOff(Gadget_Number);
                dragFingerIndex = e.Finger.Index;
                Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).position;
            }

            else if(e.Selection.name == "PauseButton") {
                GUIPressed = true;
                // Pressed feedback: the shared PauseActiveButton overlay is moved onto the button,
                // shifted 0.5 on z, and shown; OnFingerUp hides it again. While GUIPressed is set,
                // OnTapMain blocks camera zoom and pickups.
                Vector3 newPosition = PauseButton.transform.position;
                newPosition.z -= 0.5f;
                PauseActiveButton.transform.position = newPosition;
                PauseActiveButton.SetActive(true);
            }

            else if(e.Selection.name == "BackButton") {
                BackButtonEvent1();
            }

            else if(e.Selection.name == "HintButton") {
                HintButtonEvent1();
            }

            else if(e.Selection.tag == "PauseButtons") {
                Vector3 newPosition = e.Selection.transform.position;
                newPosition.z -= 0.5f;
                ActiveButton.transform.position = newPosition;
                ActiveButton.gameObject.SetActive(true);
            }

            else if(e.Selection.tag == "Numbers") {
                // Keypad keys use their own overlay, GList.TitaniumActive, shifted +0.5 on z, the
                // opposite direction from the buttons above.
                Vector3 newPosition = e.Selection.transform.position;
                newPosition.z += 0.5f;
                GList.TitaniumActive.transform.position = newPosition;
                GList.TitaniumActive.SetActive(true);
            }


        } else {
            // Touching empty space clears GUIPressed. In this code it is cleared only here, so
            // this is what re-enables zoom and pickups after a GUI press.
            GUIPressed = false;
        }
	}

	/// <summary>
	/// Ends a press or a drag. Each release hides only one of the two button overlays: if
	/// PauseActiveButton is shown, ActiveButton is left as it is.
	/// </summary>
	void OnFingerUp(FingerUpEvent e) {
        if (PauseActiveButton.activeSelf) {
            PauseActiveButton.SetActive(false);
        } else if (ActiveButton.activeSelf) {
            ActiveButton.SetActive(false);
        }
        if(GList.HasTitaniumActive) {
            if (GList.TitaniumActive.activeSelf) {
                GList.TitaniumActive.SetActive(false);
            }
        }
        // A drop is handled only for the finger that started the drag and only while the game is
        // not paused. MenuDragging is cleared before the raycast, so every outcome below ends the
        // drag.
        if(dragFingerIndex == e.Finger.Index && MenuDragging && SetPause == false) {
            if (MenuDragging && e.Finger.Index == dragFingerIndex) {
                MenuDragging = false;
                RaycastHit hit;
            	// Casts a ray from the main camera through the release point, up to 1000 units.
            	// Hitting this gadget's event target uses up the menu gadget. Hitting its
            	// alternative target runs the alternative event and loads Level_A3 after 1 second.
            	// Anything else, or no hit, returns the gadget to its start position.
            	Ray ray = Camera.main.ScreenPointToRay(new Vector3(e.Position.x, e.Position.y, 0));
            	if (Physics.Raycast(ray, out hit, 1000)) {
                    if (hit.transform == GList.GetEventGadget(Gadget_Number)) {
                        if (lev11 == false) {
                            GList.MenuGadgetDisappear(Gadget_Number);
                            GList.ScalePlaneOnOff(Gadget_Number);
                        } else {
                            // In Level_11, gadget 1 is accepted only while switch 6 is on;
                            // otherwise it snaps back as if it had been dropped elsewhere.
                            if (Gadget_Number == 1) {

                                if (GList.Switches[6].SwitchOnOF == true) {
                                    GList.MenuGadgetDisappear(Gadget_Number);
                                    GList.ScalePlaneOnOff(Gadget_Number);
                                } else {
                                    GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                                }
                            } else {
                                GList.MenuGadgetDisappear(Gadget_Number);
                                GList.ScalePlaneOnOff(Gadget_Number);
                            }
                        }
                    } else if (hit.transform == GList.GetAlternativeEventGadget(Gadget_Number)) {
                        GList.AlternativeEventRun(Gadget_Number);
                        LevelName = "Level_A3";
                        Invoke("LoadLevel", 1f);
                    } else {
                        GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                    }
                    // Runs for every hit, after the branch above. A drop accepted on the event
                    // target therefore calls ScalePlaneOnOff twice at release, while a snap-back
                    // or the alternative event calls it once.
                    GList.ScalePlaneOnOff(Gadget_Number);
                } else {
                    GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                    GList.ScalePlaneOnOff(Gadget_Number);
                }
            }
        }
	}

    /// <summary>
    /// Handles taps on GUI elements. While SetTitan is set, the keypad block runs first; then the
    /// paused or unpaused block runs on the same tap, so both can handle one tap.
    /// </summary>
    public void OnTap(TapGesture gesture) {
        if (gesture.Selection == null) {
            return;
        }

        if(HintArrow.activeSelf) {
            HintArrow.SetActive(false);
        }


        // TitaniumOff and Pause clear SetTitan when they hide GList.TitaniumMenu, so this block
        // handles taps while that menu is in use.
        if(SetTitan == true) {

            if(gesture.Selection.name == "PauseButton") {
                // Pause sets SetPause, so the unpaused block below does not call Pause a second
                // time for the same tap.
                Pause();
            }

            if(gesture.Selection.tag == "Numbers") {
                switch(gesture.Selection.name) {
                    case "C":
                        // "C" clears the entry and the count, "Off" closes the keypad, and any
                        // other key name is appended as a character.
                        GList.Titaniumtext.text = string.Empty;
                        CodeCount = 0;
                        break;
                    case "Off":
                        TitaniumOff();
                        break;
                    default:
                        GUIPressed = true;
                        // CodeCount is incremented before the check, so only presses 1 to 4 are
                        // appended. From the fifth press on, keys are ignored until "C" clears the
                        // count, so a four-key entry that does not match stays on screen until it
                        // is cleared.
                        CodeCount++;
                        if(CodeCount < 5) {
                            GList.Titaniumtext.text = GList.Titaniumtext.text + gesture.Selection.name;
                            // The entry is compared after each key, so a code shorter than four
                            // keys is accepted as soon as it is complete. On success the text
                            // shows a confirmation, the keypad closes after 0.5 seconds, the next
                            // code becomes the expected one, and the current gadget is removed
                            // from both scene and menu.
                            if(GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber]) {
                                GList.Titaniumtext.text = "Right !";
                                Invoke("TitaniumOff", 0.5f);
                                CodeNumber++;
                                GList.GadgetDisappear(Gadget_Number);
                                GList.MenuGadgetDisappear(Gadget_Number);
                            }
                        }
                        break;
                }
            }
            // Level1 to Level5 load scenes Level_A1 to Level_A5 after 1 second; meanwhile the
            // loading object is shown and the pause button and keypad menu are hidden. Level4 and
            // Level5 also store fixed values in PlayerPrefs before loading.
            switch(gesture.Selection.name) {
                case "Level1":
                    LevelName = "Level_A1";
                    PauseButton.SetActive(false);
                    GList.TitaniumLoad.SetActive(true);
                    GList.TitaniumMenu.SetActive(false);

                    Invoke("LoadLevel", 1f);
                    break;
                case "Level2":
                    LevelName = "Level_A2";
                    PauseButton.SetActive(false);
                    GList.TitaniumLoad.SetActive(true);
                    GList.TitaniumMenu.SetActive(false);

                    Invoke("LoadLevel", 1f);
                    break; 
                case "Level3":
                    LevelName = "Level_A3";
                    PauseButton.SetActive(false);
                    GList.TitaniumLoad.SetActive(true);
                    GList.TitaniumMenu.SetActive(false);

                    Invoke("LoadLevel", 1f);
                    break;
                case "Level4":
                    LevelName="Level_A4";
					PauseButton.SetActive(false);
                    GList.TitaniumLoad.SetActive(true);
                    GList.TitaniumMenu.SetActive(false);
                    PlayerPrefs.SetInt("OpenedLevel", 15);

                    Invoke("LoadLevel", 1f);
                    break;
                case "Level5":
                    LevelName="Level_A5";
                    PauseButton.SetActive(false);
                    GList.TitaniumLoad.SetActive(true);
                    GList.TitaniumMenu.SetActive(false);
                    PlayerPrefs.SetInt("OpenedLevel", 16);
                    PlayerPrefs.SetInt("BreackLevels", 1);

                    Invoke("LoadLevel", 1f);
                    break;
            }
        }


        if (SetPause == false) {
            if (gesture.Selection.name == "PauseButton") {
                Pause();
            }

            if (gesture.Selection.name == "BackButton") {
                BackButtonEvent2();
            }

            // The hint button responds only while the camera is not zoomed and the keypad is not
            // in use.
            if (gesture.Selection.name == "HintButton" && !Scaling && !SetPause && !SetTitan) {
                HintButtonEvent2();
            }

            // Code-tagged objects named CodeText1 to CodeText3 pass 0 to 2 to GList.Coding; other
            // names with that tag do nothing here.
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
        } else if (SetPause == true) {
            // While paused, only the four pause-menu buttons respond and every other tap is
            // ignored.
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

    /// <summary>
    /// Handles taps on scene objects. A tap on nothing does nothing, and so does any tap while
    /// paused. The blocks below are not exclusive: one tap can put a shown gadget away and also
    /// match a tag check that follows.
    /// </summary>
    private void OnTapMain(TapGesture gesture) {
        if(gesture.Selection != null) {
            if(HintArrow.activeSelf) {
                HintArrow.SetActive(false);
            }

        if(!SetPause) {

            // While a picked-up gadget is shown, any tap moves it into the menu. The TitaniumKey
            // objects stay shown and keep the back button visible; for other gadgets the shown
            // copy is hidden and the camera zooms out after 0.1 seconds.
            if(Showing) {
                GList.MenuGadgetAppear(Gadget_Number);
                if(HintArrow.activeSelf) {
                    HintArrow.SetActive(false);
                }


                if(!FirstGadgetTaken) {
                    FirstGadgetTaken = true;
                }
                if(GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1") {
                    GList.ShowGadgetDisappear(Gadget_Number);
                    BackButton.gameObject.SetActive(false);
                    Invoke("UscalingCam", 0.1f);
                }
            }

            // A Scale-tagged tap starts zooming the camera toward the tapped object, unless the
            // camera is already zoomed or a GUI button is pressed.
            if (gesture.Selection.tag == "Scale") {
                if (Scaling == false && !SetPause && !GUIPressed) {
                    Cam.ScalingCamera = true;
                    Cam.ScalePlane = gesture.Selection.transform;
                }
            } else if (gesture.Selection.tag == "Code") {
                // Entering code mode requires a gadget named "Code" in GList, otherwise the
                // dictionary lookup throws KeyNotFoundException. The code plane moves 1000 units
                // down on y and the pause and back buttons are hidden.
                if (Coding == false) {
                    PauseButton.SetActive(false);
                    Coding = true;
                    Gadget_Number = GadgetList["Code"];
                    Vector3 newPosition = GList.CodePlane.position;
                    newPosition.y -= 1000;
                    GList.CodePlane.position = newPosition;
                    BackButton.gameObject.SetActive(false);
                }
            }
            // While zoomed in, taps open, switch or pick up. A SelfOpen object opens only when the
            // camera's zoom plane sits at that gadget's own ScaleCameraPlane position, that is,
            // when the camera is zoomed to that gadget. Its name must be in EventGadgetList or the
            // lookup throws.
            if (Scaling && !GUIPressed) {
                if (gesture.Selection.tag == "SelfOpen") {
                    Gadget_Number = EventGadgetList[gesture.Selection.name];
                    if (Cam.ScalePlane.transform.position == GList.Gadget[Gadget_Number].ScaleCameraPlane.transform.position) {
                        GList.SelfOpenGadget(Gadget_Number);
                    }
                } else if (gesture.Selection.tag == "Switch") {
                    if (SwitchesList.ContainsKey(gesture.Selection.name)) {
                        SwitchNumber = SwitchesList[gesture.Selection.name];
                        // In Level_12, switch 1 cannot be toggled while the current gadget index
                        // is above 0 and switch 2 is on; the empty branch leaves the switch
                        // unchanged.
                        if (lev12 && SwitchNumber == 1 && Gadget_Number > 0 && GList.Switches[2].SwitchOnOF == true) {
                            
                        } else {
                            GList.SwitchOnOff(SwitchNumber);
                        }
                    }
                } else {
                    if (GadgetList.ContainsKey(gesture.Selection.name)) {
                        Gadget_Number = GadgetList[gesture.Selection.name];
                        // AnimPlaying is true only while the previous gadget's animation plays.
                        AnimPlaying = false;
                        // Gadget 0 has no predecessor to wait for. For example, tapping gadget 3
                        // while gadget 2's animation is still playing does nothing outside
                        // Level_11.
                        if (Gadget_Number > 0 && GList.Gadget[Gadget_Number - 1].HasAnimation) {
                            if (GList.Gadget[Gadget_Number - 1].GadgetAnimation.isPlaying) {
                                AnimPlaying = true;
                            } else {
                                AnimPlaying = false;
                            }
                        }
                        // Code-tagged objects can reach this branch while zoomed; this check keeps
                        // them from being picked up as gadgets.
                        if (gesture.Selection.tag != "Code") {
                            if (lev11 == false) {
                                if (AnimPlaying == false) {
                                    if(HintArrow.activeSelf) {
                                        HintArrow.SetActive(false);
                                    }
                                    // The TitaniumKey objects are shown but stay in the scene;
                                    // other gadgets are removed from the scene as they are shown.
                                    if(gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1") {
                                        GList.GadgetDisappear(Gadget_Number);
                                    }
                                    GList.ShowGadget(Gadget_Number);
                                }
                            } else {
                                // In Level_11 the animation check is skipped. Gadget 2 can be
                                // shown only while switch 6 is on, and it is not removed from the
                                // scene.
                                if (Gadget_Number != 2) {
                                    GList.ShowGadget(Gadget_Number);
                                    if(gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1") {
                                        GList.GadgetDisappear(Gadget_Number);
                                    }
                                } else {
                                    if (GList.Switches[6].SwitchOnOF == true) {
                                        GList.ShowGadget(Gadget_Number);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Camera moves and level changes happen only when no zoom, code entry or gadget
            // display is active.
            if (Scaling == false && Coding == false && Showing == false) {
                if (gesture.Selection.tag == "CameraChangePosition") {
                    Cam.CameraChangePosition();
                }
                if (gesture.Selection.tag == "LevelChanging") {
                    GList.ChangeLevel();
                    Cam.MovingCamera = false;
                }
            }
        }
        }
    }

    /// <summary>
    /// Opens the pause menu. Clearing SetTitan ends keypad handling in OnTap, but the typed
    /// characters, CodeCount and Showing are kept.
    /// </summary>
    public void Pause() {
        if(GList.HasHitanium && GList.TitaniumMenu.activeSelf) {
            GList.TitaniumMenu.SetActive(false);
        }
        PauseButton.SetActive(false);
        PauseObject.gameObject.SetActive(true);
        HintButton.SetActive(false);
        SetPause = true;
        if(SetTitan) {
            SetTitan = false;
        }
    }

    /// <summary>
    /// Places the on-screen hint arrow over a world point chosen from the current gadget and level.
    /// Before the first pickup it points at gadget 0, or at gadget 1 in Level_A3 and Level_A5.
    /// After that it starts from the next gadget's position, and the first matching level case
    /// adjusts it.
    /// </summary>
    public void ShowHint() {
        Vector3 newHA;

        if(FirstGadgetTaken == false) {
            newHA = GList.Gadget[0].Gadget.position;
            newHA.y += 0.2f;
            if(LevA5) {
                newHA = GList.Gadget[1].Gadget.position;
                newHA.y -= 99.8f;
            }
            if(LevA3) {
                newHA = GList.Gadget[1].Gadget.position;
                newHA.y -= 99.8f;
            }
            print(newHA);
        } else {
            // The last gadget has no next one, so the world origin is the starting point for the
            // adjustments below.
            if(Gadget_Number < GList.Gadget.Length - 1) {
                newHA = GList.Gadget[Gadget_Number + 1].Gadget.position;
            } else {
                newHA = new Vector3(0f, 0f, 0f);
            }
            // The else-if chain is checked in order and only the first matching case applies; the
            // final else shifts y by -99.8. Cases index fixed entries, up to Gadget[5] and
            // Switches[6], so the levels that reach them need GList arrays at least that long.
            if(lev05 && (Gadget_Number == 0 || Gadget_Number == 1)) {
                newHA.y -= 99.2f;
            } else if(lev03 && Gadget_Number == 1) {
                newHA.y += 0.2f;
            } else if(lev06 && Gadget_Number == 0) {
                if(GList.Gadget[1].Gadget.position.y > 100) {
                    newHA = GList.AlternativeScalePlane.position;
                } else {
                    newHA = GList.Gadget[1].Gadget.position;
                    newHA.y += 0.21f;
                }
            } else if(lev06 && Gadget_Number == 1 && GList.Gadget[2].Gadget.position.y < 90f) {
                newHA = GList.Gadget[2].Gadget.position;
                newHA.y += 0.2f;
            } else if(lev06 && Gadget_Number == 3 || lev08 && Gadget_Number == 0) {
                newHA.y += 0.1f;
            } else if(lev07) {
                if(Gadget_Number == 1) {
                    newHA.y -= 2633.5f;
                } else {
                    if(Gadget_Number == 2) {
                        if(GList.Gadget[2].Gadget_After_Event.position.y > 100) {
                            newHA = GList.AlternativeScalePlane.position;
                        } else {
                            newHA = GList.MoreScalePlane.position;
                        }
                    } else {
                        newHA.y -= 99.8f;
                    }
                }
            } else if(lev11 && (Gadget_Number == 0 || Gadget_Number == 1) && !GList.Switches[6].SwitchOnOF) {
                newHA = GList.Switches[6].Switch.position;
                newHA.y += 0.2f;
            } else if(lev11 && Gadget_Number == 0 && GList.Switches[6].SwitchOnOF) {
                if(GList.Gadget[0].Gadget_After_Event.transform.position.y > 99) {
                    newHA = GList.TitaniumLoad.transform.position;
                } else {
                    newHA = GList.Gadget[1].Gadget.position;
                    newHA.y += 0.4f;
                }
            } else if(lev11 && Gadget_Number == 1 && GList.Switches[6].SwitchOnOF && GList.Gadget[1].Gadget_After_Event.position.y < 100) {
                newHA = GList.Gadget[2].Gadget.position;
                newHA.y += 0.2f;
            } else if(lev12 && Gadget_Number == 1) {
                if(GList.Gadget[1].Gadget_After_Event.position.y > 100) {
                    newHA = GList.Gadget[1].Event_Gadget.position;
                    newHA.y += 0.4f;
                } else {
                    if(!GList.Switches[1].SwitchOnOF) {
                        newHA = GList.Switches[1].Switch.position;
                        newHA.y += 0.4f;
                    } else {
                        newHA = GList.Gadget[2].Gadget.position;
                        newHA.y += 100.5f;
                    }
                }
            } else if(lev11 && Gadget_Number == 2 && GList.Switches[6].SwitchOnOF && !GList.Switches[4].SwitchOnOF && GList.Gadget[3].Gadget.position.y < 100) {
                newHA = GList.Switches[4].Switch.position;
                newHA.y += 0.2f;
            } else if(levA1 && Gadget_Number == 1) {
                newHA = GList.Gadget[2].Gadget.position;
                newHA.y += 0.1f;
            } else if(LevA3 && Gadget_Number == 2 && GList.Gadget[2].Gadget_After_Event.position.y > 100) {
                newHA = GList.Gadget[2].Event_Gadget.position;
                newHA.y += 0.2f;
            } else if(levA4 && Gadget_Number == 0 && GList.Gadget[1].Gadget.position.y < 100) {
                newHA = GList.Gadget[1].Gadget.position;
                newHA.y += 0.2f;
            } else if(LevA5 && GList.Gadget[5].Gadget.position.y < 1.5f) {
                newHA.y += 0.2f;
            } else {
                newHA.y -= 99.8f;
            }
            print("Gadget position " + newHA);
        }
        // Converts the world point to viewport coordinates, 0 to 1 across the main camera's view,
        // and then to the centred GUI space. For example, a viewport x of 0.75 with MyScreen.x 960
        // gives 720 - 480 = 240. The holder's z stays 1 from Vector3.one.
        Vector3 viewPoint = Camera.main.WorldToViewportPoint(newHA);
        Vector3 localArrowPosition = Vector3.one;

        localArrowPosition.x = viewPoint.x * GUISettings.MyScreen.x - GUISettings.MyScreen.x / 2;
        localArrowPosition.y = viewPoint.y * GUISettings.MyScreen.y - GUISettings.MyScreen.y / 2;
        HA.transform.localPosition = localArrowPosition;
        // The arrow is reparented to the holder and zeroed so that it sits exactly at the computed
        // point.
        HintArrow.transform.parent = HA.transform;
        HintArrow.transform.localPosition = Vector3.zero;
        HintArrow.SetActive(true);
        Cam.hint = false;
        Cam.showhint = false;

        
    }

    /// <summary>
    /// Sets the per-level flags from the loaded scene name, then builds the name lookups; the input
    /// handlers depend on both.
    /// </summary>
    void Start() {
        int BL = PlayerPrefs.GetInt("BL");
        switch (Application.loadedLevelName) {
            case "Level_A2": { 
                // In Level_A2, a stored BL value of 1 removes gadget 0 from the scene and puts
                // gadget 3 straight into the menu as the current gadget.
                if (BL == 1) {
                    GList.GadgetDisappear(0);
                    Gadget_Number = 3;
                    GList.MenuGadgetAppear(Gadget_Number);
                }
            } break;

            case "Level_11": {
                lev11 = true;
            } break;

            case "Level_12":
                lev12 = true;
            break;

            case "Level_A3": {
                PlayerPrefs.SetInt("FindBL", 1);
                LevA3 = true;
            } break;

            case "Level_02": {
                lev02 = true;
            } break;

            case "Level_03": {
                lev03 = true;
            } break;

            case "Level_05": {
                lev05 = true;
            } break;

            case "Level_06": {
                lev06 = true;
            } break;

            case "Level_07": {
                lev07 = true;
            } break;

            case "Level_08": {
                lev08 = true;
            } break;

            case "Level_09": {
                lev09 = true;
            } break;

            case "Level_A1": {
                levA1 = true;
            } break;

            case "Level_A4": {
                levA4 = true;
            } break;

            case "Level_A5": {
                LevA5 = true;
            } break;





            default: break;
        }
        Half_Of_Screen_Width = GUISettings.MyScreen.x / 2;
        Half_Of_Screen_Height = GUISettings.MyScreen.y / 2;
        // Each gadget index is registered under four names: scene object, menu copy, event target
        // and shown copy. Touching any of them resolves to the same index. A name repeated within
        // one dictionary keeps only the last index.
        for (int i = 0; i < GList.GadgetsCount(); i++) {
            GadgetList[GList.GetGadget(i).name] = i;
            MenuGadgetList[GList.GetMenuGadget(i).name] = i;
            EventGadgetList[GList.GetEventGadget(i).name] = i;
            ShowGadgetList[GList.GetShowGadget(i).name] = i;
        }

        for (int i = 0; i < GList.Switches.Length; i++) {
            SwitchesList[GList.GetSwitch(i).name] = i;
        }
    }

    /// <summary>
    /// Closes the keypad and resets its entry. The Off key calls it directly, and Invoke calls it
    /// 0.5 seconds after a correct code; it also clears Showing and restores the back button.
    /// </summary>
    private void TitaniumOff() {
        GList.GadgetName.gameObject.SetActive(false);
        GList.TitaniumMenu.SetActive(false);
        GList.Titaniumtext.text = string.Empty;
        CodeCount = 0;
        SetTitan = false;
        Showing = false;
        BackButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Chooses the plane the camera zooms to for a hint, then starts the zoom with Cam.hint set.
    /// Unlike ShowHint, it starts from the current gadget rather than the next one: the default is
    /// the current gadget's ScaleCameraPlane, and before the first pickup it is
    /// GList.FirstGadgetPlane.
    /// </summary>
    void tsShowHint() {
        if (FirstGadgetTaken) {
            // The nested else branches form one chain checked top to bottom, and the first
            // level-and-gadget match wins. The y checks inside choose between planes by whether a
            // gadget or its after-event object lies above or below a fixed height.
            if (lev02 && Gadget_Number == 4) {
                Cam.ScalePlane = GList.AlternativeScalePlane;
            } else {
                if (lev03 && Gadget_Number == 2) {
                    if (GList.Gadget[2].Gadget_After_Event.position.y < 100) {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    } else {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                } else {
                    if(lev07 && Gadget_Number == 2) {
                        if (GList.Gadget[2].Gadget_After_Event.position.y > 100) {
                            Cam.ScalePlane = GList.Gadget[2].ScaleCameraPlane;
                        } else {
                            Cam.ScalePlane = GList.Gadget[3].ScaleCameraPlane;
                        }
                    } else {
                        if (lev09 && Gadget_Number == 0) {
                            Cam.ScalePlane = GList.AlternativeScalePlane;
                        } else {
                            if (lev11 && Gadget_Number == 0 && GList.Switches[6].SwitchOnOF == false) {
                                Cam.ScalePlane = GList.AlternativeScalePlane;
                            } else {
                                if (lev11 && Gadget_Number == 0 && GList.Switches[6].SwitchOnOF == true) {
                                    if (GList.Gadget[0].Gadget_After_Event.position.y < 99) {
                                        Cam.ScalePlane = GList.MoreScalePlane;
                                    } else {
                                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                                    }
                                } else {
                                    if(lev11 && Gadget_Number == 1 && GList.Switches[6].SwitchOnOF == true) {
                                        if((GList.Gadget[1].Gadget_After_Event.position.y < 100)) {
                                            Cam.ScalePlane = GList.OneMoreScalePlane;
                                        } else {
                                            Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                                        }
                                    } else {
                                        if (lev11 && Gadget_Number == 2 && GList.Switches[6].SwitchOnOF == true) {
                                            if (GList.Gadget[3].Gadget.position.y > 100) {
                                                Cam.ScalePlane = GList.SecondMoreScalePlane;
                                            } else {
                                                if (GList.Switches[4].SwitchOnOF == true) {
                                                    // With switch 4 on, Level_11 gadget 2 zooms to
                                                    // gadget 3's plane, so GList needs at least four
                                                    // gadgets in that level.
                                                    Cam.ScalePlane = GList.Gadget[Gadget_Number + 1].ScaleCameraPlane;
                                                } else {
                                                    Cam.ScalePlane = GList.AlternativeScalePlane;
                                                }
                                            }
                                        } else {
                                            if(levA1 && Cam.FirstPos == false && Gadget_Number == 1) {
                                                Cam.ScalePlane = GList.AlternativeScalePlane;
                                            } else {
                                                if(LevA3 && Gadget_Number == 2) {
                                                    if(GList.Gadget[3].Gadget.position.y < 100) {
                                                        Cam.ScalePlane = GList.AlternativeScalePlane;
                                                    } else {
                                                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                                                    }
                                                } else {
                                                    if(levA4 && Gadget_Number == 0) {
                                                        if(GList.Gadget[1].Gadget.position.y > 90) {
                                                            Cam.ScalePlane = GList.AlternativeScalePlane;
                                                        } else {
                                                            Cam.ScalePlane = GList.MoreScalePlane;
                                                        }
                                                    } else {
                                                        if(LevA5 && Gadget_Number == 4) {
                                                            if(GList.Gadget[5].Gadget.position.y > 1.5f) {
                                                                Cam.ScalePlane = GList.AlternativeScalePlane;
                                                            } else {
                                                                Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                                                            }
                                                        } else {
                                                            Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } else {
            Cam.ScalePlane = GList.FirstGadgetPlane;
        }
        
        Cam.ScalingCamera = true;
        Cam.hint = true;
    }

    /// <summary>
    /// Invoked by name with a 0.1 second delay after a shown gadget is put away.
    /// </summary>
    private void UscalingCam() {
        Cam.UscalingCamera = true;
    }

	/// <summary>
	/// Leaves the pause menu and restores the pause button and camera movement. The hint button
	/// comes back if the camera is not zoomed; otherwise the back button does.
	/// </summary>
	public void ResumeButtonEvent() {
        PauseObject.SetActive(false);
        PauseButton.SetActive(true);
        SetPause = false;
        Cam.MovingCamera = true;
        if(Scaling == false) {
            HintButton.SetActive(true);
        } else {
            BackButton.gameObject.SetActive(true);
        }
	}
	
	/// <summary>
	/// In Level_A8 the scene is not left here; instead showHideFan is sent to a scene object found
	/// by name. SetPause is cleared in both cases.
	/// </summary>
	public void PauseToMainMenuButtoEvent() {
        if(Application.loadedLevelName != "Level_A8") {
            Application.LoadLevel("main");
        } else {
            GameObject.Find("tsFacebook").SendMessage("showHideFan", true);
        }
        SetPause = false;
    }

    /// <summary>
    /// Reloads the current scene by build index, so this component starts fresh; values stored in
    /// PlayerPrefs persist.
    /// </summary>
    public void RestartButtonEvent() {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Turns the sound off when it is on and on when it is off.
    /// </summary>
    public void Panduan() {
        // Only a volume of exactly 0 counts as off, so any other volume, such as 0.5, is treated
        // as on and set to 0. soundState does not change between the two checks, so exactly one of
        // them runs per call.
        soundState = AudioListener.volume == 0;
        if(soundState) {
            AudioListener.volume = 1;
            SoundOnButton.gameObject.SetActive(true);
            SounOffButton.gameObject.SetActive(false);
        }

        if(!soundState) {
            AudioListener.volume = 0;
            SounOffButton.gameObject.SetActive(true);
            SoundOnButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Entry point for the sound toggle from the pause menu.
    /// </summary>
    public void SoundButtonEvent() {
        Panduan();
    }

    /// <summary>
    /// Finger-down half of the back button: it shows the shared pressed overlay and sets
    /// GUIPressed. OnFingerUp hides the overlay when the finger lifts, and BackButtonEvent2 handles
    /// the tap.
    /// </summary>
    public void BackButtonEvent1() {
        GUIPressed = true;
        Vector3 newPosition = BackButton.transform.position;
        newPosition.z -= 0.5f;
        PauseActiveButton.transform.position = newPosition;
        PauseActiveButton.SetActive(true);
    }

    /// <summary>
    /// Tap half of the back button: it starts the camera zoom-out and hides the back button, the
    /// pressed overlay and any hint arrow.
    /// </summary>
    public void BackButtonEvent2() {
        Cam.UscalingCamera = true;
        BackButton.gameObject.SetActive(false);
        PauseActiveButton.SetActive(false);
        if(HintArrow.activeSelf) {
            HintArrow.SetActive(false);
        }
    }

    /// <summary>
    /// Finger-down half of the hint button, using the same overlay as the back button;
    /// HintButtonEvent2 handles the tap.
    /// </summary>
    public void HintButtonEvent1() {
        GUIPressed = true;
        Vector3 newPosition = HintButton.transform.position;
        newPosition.z -= 0.5f;
        PauseActiveButton.transform.position = newPosition;
        PauseActiveButton.SetActive(true);
    }

    /// <summary>
    /// Tap half of the hint button: it sends helperClicked with the argument "old" to the scene
    /// object named Hints.
    /// </summary>
    public void HintButtonEvent2() {
        GameObject.Find("Hints").SendMessage("helperClicked", "old");
    }
}
