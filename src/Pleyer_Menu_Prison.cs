/*
 * Handles the player's input in the prison room. Gesture callbacks route each touched object by
 * its name or tag to one action: dragging a gadget from the menu, inspecting a gadget, toggling
 * switches and code bars, typing on the titanium keypad or the password monitor, moving between
 * camera positions, and using the pause menu or the map. Start must run before any gesture is
 * handled, because it fills the name-to-index dictionaries that every handler looks up.
 * Gadget_Number holds the player's progress and is stored in PlayerPrefs. The flags SetPause,
 * SetTitan, Scaling, Showing, MenuDragging and GUIPressed decide which branch of a handler runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds scene references assigned in the Inspector plus private lookup tables. All behaviour is
/// driven by gesture callbacks and Invoke timers, and Update does nothing.
/// </summary>
public class Pleyer_Menu_Prison : MonoBehaviour
{
    // global variables

    public Camera_Move_Prison Cam;
    /// <summary>
    /// Central access point for gadgets, switches, code bars and the main camera transform
    /// (MCamera). Most actions in this class delegate to it.
    /// </summary>
    public GadgetsList_Prison GList;             // a list of gadgets and panels which are nessesary to use

    public Transform Menu_Plane;            // main menu
    public GameObject PauseButton;          // pause button
    public GameObject PauseObject;          // all objects showing at the pause regim
    public GameObject PauseActiveButton;    // active button type
    public Transform ResumeButton;          // resume button to continue game
    public Transform MainMenuButton;        // main meny buton to turn to main menu
    public Transform RestartButton;         // restart button to start new game
    public Transform SounOffButton;         // sound of button ( or on :)
    public GameObject ActiveButton;         // titanium and map active buttons
    public GameObject HintButton;           // hint button
    public Transform BackButton;            // back button
    // end pause plane component block

    //  information about text of the Onoff sound plane element block
    public TextMesh SoundText;              // sound is on/off
    // end sound text component block

    public int Gadget_Number;               // number of gadget which is use
    /// <summary>
    /// Set from SwitchesList when a switch or pillow is tapped, then passed to GList.SwitchOnOff.
    /// </summary>
    public int SwitchNumber;                // number of switch which we want to change
    // Camera positions
    public GameObject[] ArrOfArrows;        // change the camera position
    /// <summary>
    /// Indexed in step with ArrOfArrows: CamChangePosition and arrow taps use one index to pick
    /// both the arrow to hide and the point to move to.
    /// </summary>
    public Vector3[] ArrPointofChangaPosition; // a list of new positons
    /// <summary>
    /// Index of the position the camera currently stands at, whose arrow is hidden. Start sets it
    /// to 12, and ShowMap uses it to place the map marker.
    /// </summary>
    public int arownumber;                  // arrow number
    /// <summary>
    /// Holds the previous position only during an arrow tap, so that its arrow can be shown again.
    /// </summary>
    private int currentarownumber;          // current arrow number

    //password keys
    public string stringToEdit;             // number what we are enter at the monitor

    /// <summary>
    /// World position of the dragged menu gadget at finger down. It is restored whenever the drop
    /// does not use the gadget.
    /// </summary>
    private Vector3 Menu_Gadget_Start_Position;     // gadget start position at the menu
    /// <summary>
    /// Half of GUISettings.MyScreen. OnDrag subtracts it to turn a 0..MyScreen coordinate into one
    /// centred on zero.
    /// </summary>
    private float Half_Of_Screen_Width;             // half of the gaadgets width for puting it onthe center of the finger
    private float Half_Of_Screen_Height;            // half of the gaadgets height for puting it onthe center of the finger
    public bool Coding;                             // if player working with codebars
    /// <summary>
    /// Index of the finger that started the menu drag. OnDrag and OnFingerUp ignore every other
    /// finger.
    /// </summary>
    private int dragFingerIndex;                    // drag finger index
    private int dragFinger;                         // drag finger

    /// <summary>
    /// Stored as the "FirstTaken" pref. Until it is set, CamChangePosition aims at the gadget
    /// itself and ShowMap points to the first gadget.
    /// </summary>
    public bool FirstGadgetTaken;                   // is first gadget taken
    /// <summary>
    /// True from finger down on a registered menu gadget until that same finger is lifted while
    /// unpaused. While it is set, no second drag can start.
    /// </summary>
    public bool MenuDragging;
    /// <summary>
    /// True while the pause menu or the map is open. OnTap then handles only pause-menu buttons,
    /// OnTapMain ignores the tap, and dragging stops.
    /// </summary>
    public bool SetPause;
    /// <summary>
    /// Keypad mode: taps on objects tagged Numbers are read only while this is true. Pause and
    /// TitaniumOff clear it.
    /// </summary>
    public bool SetTitan;
    /// <summary>
    /// Read as "camera is zoomed onto a scale plane". Gadget pickup works only while it is set, and
    /// on resume it chooses between showing the back button or the hint button.
    /// </summary>
    public bool Scaling;
    /// <summary>
    /// Read as "a gadget is held up close". The next world tap returns that gadget to the menu.
    /// </summary>
    public bool Showing;
    /// <summary>
    /// Set when finger down lands on a HUD button or keypad key, and cleared when finger down hits
    /// nothing. While it is set, OnTapMain skips world actions and keeps the password field closed.
    /// </summary>
    public bool GUIPressed;
    /// <summary>
    /// When true, OnGUI draws the password text field.
    /// </summary>
    public bool GUIStringOn;

    // password component
    private string Password;                        // a variable of the password 

    /// <summary>
    /// One slot per typed character. At least eight are needed, because the field allows eight
    /// characters and OnGUI clears slots up to index 7.
    /// </summary>
    public TextMesh[] PasswordTexts;                // textes which using at monitor

    /// <summary>
    /// Index 0 marks a character absent from the password, 1 a character present elsewhere in it,
    /// and 2 a character in the right position.
    /// </summary>
    public Material[] ArrMaterial;                  // array of materilas


    public GUISkin MyScin;
    public Font MyFont;

    // map
    public GameObject Map;

    /// <summary>
    /// MapGadgets and MapEvents are indexed by gadget number. HideMap indexes both with the same
    /// counter over MapEvents.Length, so MapGadgets must be at least as long as MapEvents.
    /// </summary>
    public GameObject[] MapGadgets;

    public GameObject[] MapEvents;

    public GameObject MapCodeBar;

    /// <summary>
    /// Indexed by arownumber, so it needs one marker per camera position.
    /// </summary>
    public GameObject[] MapPlayerPositions;

    public GameObject MapArrow;

    public GameObject MapPassword;

    public TextMesh MapNeedToFind;

    /// <summary>
    /// Filled in Start. ShowMap reads it by Gadget_Number as the hint for a gadget that has not
    /// been used yet.
    /// </summary>
    private string[] MapEventsNames;

    /// <summary>
    /// Chooses the camera point for gadget 13 and, together with it, whether the map asks for the
    /// numbers.
    /// </summary>
    public bool CodeBarsOpen;

    /// <summary>
    /// For gadget 14, decides between asking to crack the password and pointing at gadget 15.
    /// </summary>
    public bool PassworBrocken;


    private int GothereNum;        // string to go there

    private bool android;
    private string LevelName;

    // průbežné proměnné pro ustupovaní znaků z kódu
    private int CodeCount;
    // číslo kódu do kterého lze vepisovat
    private int CodeNumber;

    /// <summary>
    /// Recomputed on each gadget tap. When the previous gadget's animation is still playing, the
    /// tapped gadget is not picked up.
    /// </summary>
    private bool AnimPlaying;

    /// <summary>
    /// Each table maps a GameObject name to its index and is filled in Start. If two objects share
    /// a name, the later index overwrites the earlier one.
    /// </summary>
    private Dictionary<string, int> GadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> MenuGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> EventGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> ShowGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> SwitchesList = new Dictionary<string, int>();
    /// <summary>
    /// ArowList and BarList are read with the indexer and no ContainsKey check, so tapping a tagged
    /// object whose name is not registered throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, int> ArowList = new Dictionary<string, int>();
    private Dictionary<string, int> BarList = new Dictionary<string, int>();


    // change player camera position
    // first use room 
    void CamChangePosition()
    {
        Vector3 a; // pomocná proměnná

        int b;     // pomocná proměnná

        // Chooses a destination point b from Gadget_Number and from whether that gadget is used.
        // For example, gadget 4 gives b = 14 when used and b = 18 when not. Unlisted gadgets fall
        // back to 12, the start position.
        if (GList.Gadget[Gadget_Number].GadgetUsed)
        {
            switch (Gadget_Number)
            {
                case 3: b = 16; break;      // kitchen cupboard
                case 4: b = 14; break;         // switch under the bed
                case 5: b = 6; break;        // coldboard
                case 6: b = 22; break;       // cupboard
                case 7: b = 1; break;        // prisoner bed
                case 8: b = 7; break;   // drawer
                case 9: b = 7; break;        // undrawer
                case 10: b = 14; break;      // bed
                case 11: b = 22; break;       // left wall
                case 12: b = 7; break;   // pillow
                case 13: if (this.CodeBarsOpen)
                    {
                        b = 5;
                    }
                    else
                    {
                        b = 3;
                    }

                    break;
                // The password needle has its own point (5) until the password is broken, then
                // moves to 2, next to the pipe.
                case 14: b = 5; if (this.PassworBrocken == true) { b = 2; } break;           // password needle
                case 15: b = 2; break;                                      // pipe
                default: b = 12; break;

            }
        }
        else
        {
            switch (Gadget_Number)
            {
                case 4: b = 18; break;       // switch under the bed
                case 5: b = 1; break;        // coldboard
                case 6: b = 22; break;       // cupboard
                case 7: b = 1; break;        // prisoner bed
                case 8: b = 4; break;   // drawer
                case 9: b = 7; break;        // undrawer
                case 10: b = 14; break;      // bed
                case 11: b = 22; break;       // left wall
                case 12: b = 7; break;   // pillow
                case 13: b = 3; break;       // kitchen cupboard
                case 14:b = 5; break;       // password needle
                // Gadget 16 has an entry only in the unused table.
                case 16: b = 7; break;       // ands up switch   - the last gadget - escape
                default: b = 12; break;
            }
        }


        // The largest b is 22, so both ArrPointofChangaPosition and ArrOfArrows need at least 23
        // entries.
        a = ArrPointofChangaPosition[b];
        this.GList.MCamera.position = a;         // move camera

        // The scale pivot is moved with the camera so that later zooming is centred on the new
        // position.
        this.Cam.ScalePivot.position = a;        // change position of the pivot - need for the camera is scaling

        // An unused gadget is looked at where it is meant to be used (Event_Gadget) once the first
        // gadget has been taken, and at the gadget itself before that.
        if (!GList.Gadget[Gadget_Number].GadgetUsed)     // if gadget is not used - look at gadget
        {

            if (FirstGadgetTaken)
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number].Event_Gadget);
            }
            else
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number].Gadget);
            }
        }
        else                                            // if it used go to the next gadget
        {

            // After use, gadgets 11 and 13 are viewed in their changed state. Every other used
            // gadget directs the view to the next gadget.
            if ((Gadget_Number == 11) || (Gadget_Number == 13))
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number].Gadget_After_Event);    //cabinet
            }
                
            else
                if (Gadget_Number == 14)
                {
                    // For gadget 14, the view goes to switch 43, either in its off state or in its
                    // after-event state.
                    if (this.GList.Switches[43].SwitchOnOF == false)
                    {
                        this.GList.MCamera.LookAt(this.GList.Switches[43].Switch);                 //switch
                    }
                    else
                        GList.MCamera.LookAt(GList.Switches[43].SwitchAfterEvent);

                }
                else
                    GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number + 1].Gadget);        // next gadget
            // Runs after the branch above, so a broken password overrides the switch view and aims
            // at gadget 15.
            if (Gadget_Number == 14 && this.PassworBrocken == true) { GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number+1].Gadget); } // password after brocken
        }
        // Copies the new rotation into Cam.Tmp so the camera controller's helper matches the
        // camera.
        this.Cam.Tmp.transform.rotation = this.GList.MCamera.rotation;


        // change arrow pisition
        if (b != arownumber)
        {

            // The old position's arrow is shown again and the new one hidden. For example,
            // arownumber 12 and b 14 show arrow 12, hide arrow 14 and set arownumber to 14.
            ArrOfArrows[arownumber].SetActive(true);          // activated arrow
            ArrOfArrows[b].SetActive(false);                 // disactivated arrow
            arownumber = b;                                 // number of the new arrow position
        }
    }

    // camera on/off
    void CameraOnOff()
    {
        // Toggles the main camera object. GoThere calls it twice, so the jump happens while the
        // camera is disabled.
        if (this.GList.MCamera.gameObject.activeSelf)
        {
            this.GList.MCamera.gameObject.SetActive(false);
        }
        else
            this.GList.MCamera.gameObject.SetActive(true);
    }

    // get arows from ArrOfArrows
    public GameObject GetArow(int ID)
    {
        // Used by Start to register each arrow's name in ArowList.
        return ArrOfArrows[ID];
    }

    // transit to the next level
    void GoThere()
    {
        // The three timers order the jump: camera off at 0.2 s, move at 0.22 s, camera on at 0.4
        // s. The GoThere button also schedules HideMap at 0.2 s.
        Invoke("CameraOnOff", 0.2f);                 // camera off
        Invoke("CamChangePosition", 0.22f);           // if change position
        Invoke("CameraOnOff", 0.4f);                 // camera on
    }

    // hide map - объект, который показывается на карте
    void HideMap()                                       
    {
            // Turns off every map marker and the map itself, then resumes play by clearing
            // SetPause, re-enabling camera movement and showing the hint button.
            if (MapNeedToFind.gameObject.activeSelf)
            {
                MapNeedToFind.gameObject.SetActive(false);
            }
            for (int i = 0; i < this.MapEvents.Length; i++)
            {
                if (this.MapEvents[i].activeSelf)
                {
                    this.MapEvents[i].SetActive(false);
                }
                if (this.MapGadgets[i].activeSelf)
                {
                    this.MapGadgets[i].SetActive(false);
                }
            }
            if (this.MapCodeBar.activeSelf)
            {
                this.MapCodeBar.SetActive(false);
            }
            if (this.MapPassword.activeSelf)
            {
                this.MapPassword.gameObject.SetActive(false);
            }
            this.Map.SetActive(false);

            SetPause = false;
            Cam.MovingCamera = true;
            HintButton.SetActive(true);
    }

    void LoadLevel()
    {
        Application.LoadLevel(LevelName);
    }

    // Otevření gadetu ale až po výběru že se nám líbí a vytáhnutí z panelu    --- escape 3d ---  
    void OnDrag(DragGesture gesture)
    {
        // Acts only on the Updated phase, while a menu gadget is being dragged and the game is not
        // paused.
        if (gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause)
        {
            if (gesture.Fingers[0].Index == dragFingerIndex)                //dragFinger
            {
                Vector3 temp = GList.GetMenuGadget(Gadget_Number).localPosition;
                // Maps the finger's screen position into GUISettings.MyScreen units, centred. For
                // example, with Screen.width 1280 and MyScreen.x 20, a finger at x 640 gives
                // 640/1280*20 - 10 = 0.
                temp.x = gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;  
                temp.y = gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;
                GList.GetMenuGadget(Gadget_Number).localPosition = temp;                             
            }
        }
    }
    void OnFingerDown(FingerDownEvent e)
    {
        // A finger down on nothing clears GUIPressed. Hits on objects never clear it here.
        if (e.Selection != null)
        {
            // Start dragging a gadget from menu
            if (e.Selection.name != "Menu_Plane" && !MenuDragging && MenuGadgetList.ContainsKey(e.Selection.name))
            {
                MenuDragging = true;                              // menu reqim
                // Dragging replaces Gadget_Number with the dragged gadget's index, and the drop
                // logic in OnFingerUp uses that index.
                Gadget_Number = MenuGadgetList[e.Selection.name];
                // Gadget 10 hides the pillow scale planes instead of toggling its own scale plane.
                // The drop restores them.
                if (Gadget_Number != 10)
                {
                    GList.ScalePlaneOnOff(Gadget_Number);           // on/off tag plane if scaling
                }
                else
                    GList.ScalePlanesPilows.SetActive(false);
                dragFingerIndex = e.Finger.Index;               // getting finger index
                // Stores the world position, and the drop restores the world position. OnDrag
                // changes only localPosition.
                Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).position;
            }
            else
            {
                // HUD buttons get the PauseActiveButton highlight, placed 0.5 units nearer in z.
                // The return skips the tag checks below.
                switch (e.Selection.name)
                {
                    case "PauseButton":
                    case "BackButton":
                    case "HintButton":
                        GUIPressed = true;
                        Vector3 temp = e.Selection.transform.position;
                        temp.z -= 0.5f;
                        PauseActiveButton.transform.position = temp;
                        PauseActiveButton.SetActive(true);
                        return;
                }
                // Buttons tagged PauseButtons use the ActiveButton highlight, and keypad keys
                // tagged Numbers use TitaniumActive.
                if (e.Selection.tag == "PauseButtons")
                {
                    Vector3 temp = e.Selection.transform.position;
                    temp.z -= 0.5f;
                    ActiveButton.transform.position = temp;
                    ActiveButton.gameObject.SetActive(true);
                }
                else
                    if (e.Selection.tag == "Numbers")
                    {
                        Vector3 temp = e.Selection.transform.position;
                        temp.z -= 0.5f;
                        GList.TitaniumActive.transform.position = temp;
                        GList.TitaniumActive.SetActive(true);
                    }
            }
        }
        else
        {
            GUIPressed = false;
        }
    }

    void OnFingerUp(FingerUpEvent e)
    {
        // Clears the highlights. Because of the else, a single release clears only one of
        // PauseActiveButton and ActiveButton.
        if (PauseActiveButton.activeSelf)
        {
            PauseActiveButton.SetActive(false);
        }
        else
            if (ActiveButton.activeSelf)
            {
                ActiveButton.SetActive(false);
            }

        // TitaniumActive is touched only when GList reports that it has one.
        if (GList.HasTitaniumActive)
        {
            if (GList.TitaniumActive.activeSelf)
            {
                GList.TitaniumActive.SetActive(false);
            }
        }

        // The drop is handled only for the finger that started the drag, and only when the game is
        // not paused.
        if (dragFingerIndex == e.Finger.Index && MenuDragging && !SetPause)
        {
            if (MenuDragging)      // if we are dragging gadget
            {
                if (e.Finger.Index == dragFingerIndex)  //dragFinger setarrow
                {
                    MenuDragging = false;               //not dragging anymore

                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(new Vector3(e.Position.x, e.Position.y, 0.0f)); // Every Vector2 is automatically converted to Vector3 with z set to 0

                    // Casts from the main camera up to 1000 units under the lifted finger. A miss
                    // sends the gadget back home.
                    if (Physics.Raycast(ray, out hit, 1000.0f))
                    {

                        print(hit.transform.name);
                        // A drop on the gadget's own event target uses it: the gadget is marked
                        // used, the "Used" pref is set to 1, and the gadget is removed from the
                        // menu.
                        if (hit.transform == GList.GetEventGadget(Gadget_Number))
                        {
                            PlayerPrefs.SetInt("Used", 1);
                            GList.Gadget[Gadget_Number].GadgetUsed = true;      // it's doing anymore
                            GList.MenuGadgetDisappear(Gadget_Number);           // delete gadget from plane
                            GList.ScalePlaneOnOff(Gadget_Number);

                            // Gadgets 3 and 4 open switches 4 and 9 by adding the switch's on
                            // animation under the name "open", playing it, and marking the switch
                            // on.
                            if (Gadget_Number == 3)
                            {
                                Animation animation1 = this.GList.Switches[4].Switch.GetComponent<Animation>();
                                animation1.AddClip(this.GList.Switches[4].SwitchOnAnim, "open");
                                animation1.Play("open");
                                this.GList.Switches[4].SwitchOnOF = true;
                            }
                            else
                                if (Gadget_Number == 4)
                                {
                                    Animation animation2 = this.GList.Switches[9].Switch.GetComponent<Animation>();
                                    animation2.AddClip(this.GList.Switches[9].SwitchOnAnim, "open");
                                    animation2.Play("open");
                                    this.GList.Switches[9].SwitchOnOF = true;
                                }
                        }
                        else
                            // cut the pillow
                            if (Gadget_Number == 10)
                            {
                                if (hit.transform.tag == "Pillow")
                                {
                                    GList.CutPillow(hit.transform);
                                }
                                else
                                    if (hit.transform.tag == "Duvet")
                                    {
                                        GList.CutDuvet(hit.transform);
                                    }
                                GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;     // planing gadget to it's
                                GList.ScalePlaneOnOff(Gadget_Number);                                          // without tag (not active)
                                GList.ScalePlanesPilows.SetActive(true);
                            }
                            else
                            {
                                GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;   // planing gadget to it's start position
                            }

                        GList.ScalePlaneOnOff(Gadget_Number);
                        if (Gadget_Number == 10) { GList.ScalePlanesPilows.SetActive(true); }
                    }

                    else
                    {

                        // Missed drop: restore position and scale plane state, and for gadget 10
                        // the pillow planes.
                        GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;       // planing gadget to it's start position
                        GList.ScalePlaneOnOff(Gadget_Number);
                        if (Gadget_Number == 10) { GList.ScalePlanesPilows.SetActive(true); } 
                    }
                }
            }
        }
    }

    void OnGUI()
    {
        // Runs on every GUI event, but draws only while the monitor field is open.
        if (GUIStringOn)
        {
            GUI.skin = MyScin;

            // A centred 200x50 field, 100 pixels below the screen centre, limited to eight
            // characters.
            stringToEdit = GUI.TextField(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), stringToEdit, 8);

            // Colours each typed character. It first chooses 0 or 1 by whether the password
            // contains the character anywhere, then overrides it with 2 when the character matches
            // the password at the same index.
            if (stringToEdit.Length > 0)
            {
                int count = stringToEdit.Length;
                for (int i = 0; i < count; i++)
                {
                    string char1 = stringToEdit[i].ToString();
                    PasswordTexts[i].text = char1;

                    if (Password.Contains(char1))
                    {
                        PasswordTexts[i].renderer.material = ArrMaterial[1];
                    }
                    else
                        PasswordTexts[i].renderer.material = ArrMaterial[0];

                    char char2 = Password[i];

                    if (char2.ToString() == char1)
                    {
                        PasswordTexts[i].renderer.material = ArrMaterial[2];
                    }
                }
                // Blanks the slots after the typed text. For example, with three characters typed,
                // slots 3 to 7 are cleared.
                if (count < 8)
                {
                    for (int i = count; i < 8; i++)
                    {
                        PasswordTexts[i].text = string.Empty;
                    }
                }


            }
            // With nothing typed the loops above do not run. Deleting one character at a time
            // already cleared slots 1 to 7, so only slot 0 is left to clear.
            if (stringToEdit == string.Empty)
            {
                PasswordTexts[0].text = string.Empty;
            }
            // An exact match closes the field, so the check cannot fire twice, and then calls
            // GList.PasswordEnter.
            if (stringToEdit == Password)
            {
                GUIStringOn = false;
                GList.PasswordEnter();
            }
        }
    }

    // takin gadget - when we take menu gadget it's put to player

    // escape 3d
    void OnTap(TapGesture gesture)
    {
        // Taps on nothing are ignored.
        if (gesture.Selection == null)
            return;

        var selectionName = gesture.Selection.name;

        if (SetTitan)
        {
            // Pause clears SetTitan and sets SetPause, so the pause-menu branch below also sees
            // this tap, but it has no case for PauseButton.
            if (selectionName == "PauseButton")
            {
                Pause();                // show pause menu
            }
            //checking pressed numbers
            if (gesture.Selection.tag == "Numbers")
            {
                // "C" clears the entry and "Off" closes the keypad. Any other key's object name is
                // appended as the typed symbol.
                switch (gesture.Selection.name)     // clearing the code
                {
                    case "C":
                        GList.Titaniumtext.text = string.Empty;
                        CodeCount = 0;
                        break;
                    case "Off":                     // turn the titaniumkey off
                        TitaniumOff();                
                        break;
                    default:
                        CodeCount++;        // přidám ke kódu hodnotu
                        // pokud je kód menší než 5
                        if (CodeCount < 5)
                        {
                            GList.Titaniumtext.text = GList.Titaniumtext.text + gesture.Selection.name; // vložím vstup
                            // pokud je vstup roven tomuto
                            if (GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber])
                            {
                                // On a match, the gadget is marked used and removed from the world
                                // and the menu, the keypad closes after 0.5 s, and CodeNumber
                                // advances so the next keypad session checks the next code.
                                GList.Titaniumtext.text = "Right !";
                                GList.Gadget[Gadget_Number].GadgetUsed = true;
                                Invoke("TitaniumOff", 0.5f);              // wait and turn off titaniumkey
                                CodeNumber++;
                                GList.GadgetDisappear(Gadget_Number);
                                GList.MenuGadgetDisappear(Gadget_Number);
                            }
                        }


                        break;
                }
                // Marks the tap as a HUD press, which OnTapMain reads before doing world actions.
                GUIPressed = true;
            }
        }



        
        // Pause button
        if (!SetPause)
        {
            // Outside the pause menu: the pause button opens it, and the back button asks the
            // camera to zoom out and hides itself.
            switch (selectionName)
            {
                case "PauseButton":
                    Pause();                                            // show pause menu
                    break;
                case "BackButton":
                    Cam.UscalingCamera = true;
                    BackButton.gameObject.SetActive(false);
                    break;
            }
            if (gesture.Selection.name == "HintButton")
            {

                // Builds the hint key from Gadget_Number followed by 1 if used or 0 if not. For
                // example, gadget 7 used gives "71". The key is sent to the Hints object's
                // helperClicked.
                string Text = string.Empty;

                Text += Gadget_Number;

                Debug.Log("Gadget_Number" + Gadget_Number);

                if (GList.Gadget[Gadget_Number].GadgetUsed)
                {
                    Text += "1";

                }
                else
                {
                    Text += "0";
                }
                GameObject.Find("Hints").SendMessage("helperClicked", Text);
            }
        }
        // pause button - end
        else 
            if (SetPause)
            {
                // Pause-menu and map buttons.
                switch (gesture.Selection.name)
                {
                    case "PauseToMainMenuButton":
                        // Up to gadget 10 the main menu loads scene "main". Later gadgets show the
                        // game-over panel instead.
                        if (Gadget_Number <= 10)
                            Application.LoadLevel("main");
                        else
                            GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
                        break;
                    case "ResumeButton":
                        // Resuming shows the back button if the camera is zoomed, otherwise the
                        // hint button.
                        PauseObject.SetActive(false);
                        PauseButton.SetActive(true);
                        SetPause = false;
                        Cam.MovingCamera = true;
                        if (!Scaling)
                        {
                            HintButton.SetActive(true);
                        }
                        if (Scaling)
                        {
                            BackButton.gameObject.SetActive(true);
                        }
                        break;
                    case "MapResumeButton":
                        HideMap();
                        break;
                    case "GoThereButton":
                        // The map is hidden at the same moment the camera is switched off, before
                        // the jump.
                        Invoke("HideMap", 0.2f);     // wait until prison is going offline
                        GoThere();
                        break;
                    case "SoundOffButton":
                        // The current state is read from the label text, and any text other than
                        // "sound:off" counts as on. Volume goes through the global AudioListener.
                        if (SoundText.text == "sound:off")
                        {
                            SoundText.text = "sound:on";
                            AudioListener.volume = 1;
                        }
                        else
                        {
                            SoundText.text = "sound:off";
                            AudioListener.volume = 0;
                        }
                        break;
                    case "RestartButton":
                        // Clears saved progress through GList and reloads the current scene.
                        GList.DeletePlayerPrefs();                                 // delete game progress
                        Application.LoadLevel(Application.loadedLevel);
                        break;


                }
            }

    }



    void OnTapMain(TapGesture gesture)
    {

        // Taps on nothing are ignored, and nothing happens while paused.
        if (gesture.Selection != null)
        {
            var tag = gesture.Selection.tag;

            if (!SetPause)
            {
                // tapping the monitor opens the password input
                if (!GUIPressed && gesture.Selection.name == "MonitorInsertCode")
                {
                    // Any other tap, or a tap made while GUIPressed is set, closes the password
                    // field.
                    GUIStringOn = true;
                }
                else
                    GUIStringOn = false;

                //Codeee bars=cubber                                   // включение полосок с кодами
                if (tag == "CodeBars")
                {
                    // Code bar taps pass the bar index registered in Start to
                    // GList.CodeBarsCoding.
                    GList.CodeBarsCoding(BarList[gesture.Selection.name]);
                }
                else
                    //switche
                    if (tag == "Switch" || tag == "Pillow")          // если секретная секретка это выключать    или выкручивать
                    {
                        // Objects tagged Switch or Pillow act only if their name was registered
                        // from GList's switch list.
                        if (SwitchesList.ContainsKey(gesture.Selection.name))
                        {
                            SwitchNumber = SwitchesList[gesture.Selection.name];
                            GList.SwitchOnOff(SwitchNumber);

                        }
                    }
                // While a gadget is held up close, any world tap puts it back in the menu and
                // resets "Used" to 0. Titanium keys stay on display, and the keypad closes them
                // instead.
                if (Showing)
                {
                    GList.MenuGadgetAppear(Gadget_Number);
                    PlayerPrefs.SetInt("Used", 0);
                    if (GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1")
                    {
                        GList.ShowGadgetDisappear(Gadget_Number);           // hide the shown gadget
                        BackButton.gameObject.SetActive(false);
                        // The zoom-out is delayed 0.1 s, through UscalingCam.
                        Invoke("UscalingCam", 0.1f);
                    }
                }
                
                // World actions run only when the tap was not a HUD press.
                if (!GUIPressed)
                {
                    //Scale Plane
                    if (tag == "Scale" && !Scaling && !SetPause && !GUIPressed)
                    {
                        Cam.ScalingCamera = true;
                        Cam.ScalePlane = gesture.Selection.transform;
                    }
                    
                    // Scaling gadget - ready to open
                    if (Scaling && GadgetList.ContainsKey(gesture.Selection.name))
                    {
                        Gadget_Number = GadgetList[gesture.Selection.name];
                        PlayerPrefs.SetInt("Gadget_number", Gadget_Number);
                        if (!FirstGadgetTaken)
                        {
                            FirstGadgetTaken = true;
                            PlayerPrefs.SetInt("FirstTaken", 1);
                        }
                        
                        AnimPlaying = false;
                        // Looks at the previous gadget's animation. Gadget 0 has no predecessor,
                        // so it never waits.
                        if (Gadget_Number > 0)
                        {
                            if (GList.Gadget[Gadget_Number - 1].HasAnimation)
                            {
                                if (GList.Gadget[Gadget_Number - 1].GadgetAnimation.isPlaying)
                                {
                                    AnimPlaying = true;
                                }
                                else
                                    AnimPlaying = false;
                            }
                        }

                        // Objects tagged Code, and taps made while the previous animation plays,
                        // are not shown. Titanium keys stay in the world but are still shown up
                        // close.
                        if (tag != "Code" && !AnimPlaying)
                        {
                            if (gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
                            {
                                GList.GadgetDisappear(Gadget_Number);           // delete gadget from player controller
                            }

                            GList.ShowGadget(Gadget_Number);              // show gadget near up so you can see him close
                        }
                    }

                    
                    //Change Position
                    if (!Scaling && !Coding && !Showing && tag == "CameraChangePosition")
                    {

                        currentarownumber = arownumber;

                        // Shows the arrow of the spot being left and hides the arrow of the spot
                        // being entered, then hands the target point to Cam through ElsePivot.
                        arownumber = ArowList[gesture.Selection.name];

                        ArrOfArrows[arownumber].SetActive(false);       // activated current arrow
                        ArrOfArrows[currentarownumber].SetActive(true);                  // disactivated arrow for exit from position

                        Vector3 temp = ArrPointofChangaPosition[arownumber];
                        this.Cam.ElsePivot.position = temp;

                        this.Cam.CameraChangePosition();
                    }
                }
            }
        }

    }
    // pause game
    void Pause()
    {
        // Closes the titanium menu if GList has one, swaps the pause button for the pause objects,
        // shows an interstitial, hides the hint button and leaves keypad mode.
        if (GList.HasHitanium)
        {
            if (GList.TitaniumMenu.activeSelf)
            {
                GList.TitaniumMenu.SetActive(false);
            }
        }
        PauseButton.SetActive(false);                           // unak and pauload pause menu
        PauseObject.gameObject.SetActive(true);

        CytarenSdk.Instance.ShowInterstitial ();

        HintButton.SetActive(false);
        SetPause = true;
        if (SetTitan)
        {
            SetTitan = false;
        }
    }
    // Показываю карту

    void ShowMap()
    {
        // Opens the map with a marker for the current position and one hint about what to do next.
        if (BackButton.gameObject.activeSelf)
        {
            BackButton.gameObject.SetActive(false);
        }
        HintButton.SetActive(false);                                     // set off hintbutton
        Map.SetActive(true);                                            // activated map window
        Vector3 MapPosition = new Vector3(0, 0, 0);                     // arow position
        // The marker for the current camera position is chosen by arownumber.
        Vector3 arow = MapPlayerPositions[arownumber].transform.position; //- Arow possition                
        Quaternion QuaternionCamRotation = this.GList.MCamera.rotation;     // - camera quaternion
        MapArrow.transform.position = arow;                                 // - move where we are now
        // Keeps only the camera's yaw: the euler angles become (0, y, 0), so the map arrow points
        // along the camera's horizontal heading.
        MapPosition.y = QuaternionCamRotation.eulerAngles.y;                // - little arow scaling
        QuaternionCamRotation.eulerAngles = MapPosition;
        MapArrow.transform.localRotation = QuaternionCamRotation;           // - rotating little arow

        // The hint is chosen in order: first the initial gadget if none was taken yet, then the
        // current gadget's use hint if it is unused, then the gadget-14 and gadget-13 special
        // cases, otherwise the next gadget.
        if (!FirstGadgetTaken)
        {
            MapGadgets[0].SetActive(true);              // - show first gadget
            MapNeedToFind.gameObject.SetActive(true);
            MapNeedToFind.text = "Need to find : magnet";
        }
        else
            if (!GList.Gadget[Gadget_Number].GadgetUsed)
            {
                MapEvents[Gadget_Number].SetActive(true);
                MapNeedToFind.gameObject.SetActive(true);
                MapNeedToFind.text = MapEventsNames[Gadget_Number];
            }
            else
                if (Gadget_Number != 13)
                {
                    // Gadget 14 first asks for switch 43 to be turned on and then for the password
                    // to be cracked. Only after that does the map point to the next gadget.
                    if (Gadget_Number == 14 && GList.Switches[43].SwitchOnOF == false)
                    {
                        MapEvents[14].SetActive(true);
                        MapNeedToFind.gameObject.SetActive(true);
                        MapNeedToFind.text = "turn on the switch";
                    }
                    else
                        if (Gadget_Number == 14 && GList.Switches[43].SwitchOnOF == true && PassworBrocken == false)
                        {
                            MapPassword.SetActive(true);
                            MapNeedToFind.gameObject.SetActive(true);
                            MapNeedToFind.text = "crack the password";
                        }
                        else
                        {

                            // Needs Gadget_Number + 1 to be a valid index in MapGadgets and in
                            // GList.Gadget. The display name falls back to the object name when
                            // Gadget_Name is empty.
                            MapGadgets[Gadget_Number + 1].SetActive(true);
                            MapNeedToFind.gameObject.SetActive(true);
                            string gadgetname;
                            if (GList.Gadget[Gadget_Number + 1].Gadget_Name != String.Empty)
                            {
                                gadgetname = GList.Gadget[Gadget_Number + 1].Gadget_Name;
                            }
                            else
                                gadgetname = GList.Gadget[Gadget_Number + 1].Gadget.name;
                            MapNeedToFind.text = "Need to find : " + gadgetname;
                        }
                }
                else

                    if (Gadget_Number == 13 && !CodeBarsOpen)
                    {
                        // Gadget 13 asks for the numbers until the code bars are open.
                        MapCodeBar.SetActive(true);
                        MapNeedToFind.gameObject.SetActive(true);
                        MapNeedToFind.text = "Need to find :  numbers";

                    }
                    else
                    {

                        MapGadgets[Gadget_Number + 1].SetActive(true);
                        MapNeedToFind.gameObject.SetActive(true);
                        string gadgetname;
                        if (GList.Gadget[Gadget_Number + 1].Gadget_Name != String.Empty)
                        {
                            gadgetname = GList.Gadget[Gadget_Number + 1].Gadget_Name;
                        }
                        else
                            gadgetname = GList.Gadget[Gadget_Number + 1].Gadget.name;
                        MapNeedToFind.text = "Need to find : " + gadgetname;

                    }

    }

    void Start()
    {
        // When the "FirstTaken" pref is present, the flag is restored. Otherwise the Hints object
        // receives prisonIntro.
        if (PlayerPrefs.HasKey("FirstTaken"))                       // if you have already begun to play first tip you don't see
        {
            FirstGadgetTaken = true;
        }
        else
            GameObject.Find("Hints").SendMessage("prisonIntro");   // or kokpit after turing on the game again

        // GetInt returns 0 when the key is missing, so a new game starts at gadget 0.
        Gadget_Number = PlayerPrefs.GetInt("Gadget_number");

        if (PlayerPrefs.HasKey("FirstTaken"))
        {
            FirstGadgetTaken = true;
        }
        // Gives "Used" a default of 0 on the first run.
        if (!PlayerPrefs.HasKey("Used"))
        {
            PlayerPrefs.SetInt("Used", 0);
        }

        GList.ReadPlayerPrefs();                                    // get a list of preferents (what is close and what - open)
        // The password is hard-coded here. OnGUI compares the typed text against it and indexes it
        // by position, so its length matches the eight-character field.
        Password = "escape3d";

        // The start position is index 12, the same default that CamChangePosition uses, and its
        // arrow is hidden.
        arownumber = 12;
        ArrOfArrows[12].SetActive(false);

        PlayerPrefs.SetInt("PrisonIsNotNew", 1);

        // 1 using strings for pleyer didn't see instructions for a few of secund    escape 3d 
        MapEventsNames = new string[]{"Use the magnet to find a key","use the key to open some door",
            "use the cheese to find a mouse","use the nail to open some door","use the key to open some door","use the lockpick to open some door",
            "wet the paper", "use the wet paper to clean something", "use the card to open some doors","Sharp the weight plate, using the stone",
            "Need to cut something","use screwdriwer to unscrew something", " dig something ", "Connect contacts with wires", "Connect contacts with wires",string.Empty, "use the rope to climb up"};

        // Maps each arrow's name to its index for arrow taps.
        for (int i = 0; i < ArrOfArrows.Length; i++)
        {
           ArowList[GetArow(i).name] = i;
        }

        Half_Of_Screen_Width = GUISettings.MyScreen.x / 2;
        Half_Of_Screen_Height = GUISettings.MyScreen.y / 2;
        // The four gadget tables share index i, so a gadget, its menu copy, its event target and
        // its shown copy all resolve to the same Gadget_Number.
        for (int i = 0; i < GList.GadgetsCount(); i++)
        {
            GadgetList[GList.GetGadget(i).name] = i;                 // escape 3d
            MenuGadgetList[GList.GetMenuGadget(i).name] = i;
            EventGadgetList[GList.GetEventGadget(i).name] = i;
            ShowGadgetList[GList.GetShowGadget(i).name] = i;
        }
        for (int i = 0; i < this.GList.Switches.Length; i++)
        {
            this.SwitchesList[this.GList.GetSwitch(i).name] = i;
        }
        for (int a = 0; a < this.GList.CodeBars.Length; a++)
        {
            this.BarList[this.GList.GetCodeBars(a).name] = a;
        }

    }

    void TitaniumOff()
    {

        // Closes the keypad, clears its text and count, leaves Showing mode, and brings back the
        // back button so the zoomed view can be left.
        GList.GadgetName.gameObject.SetActive(false);
        GList.TitaniumMenu.SetActive(false);
        GList.Titaniumtext.text = string.Empty;
        CodeCount = 0;
        SetTitan = false;
        Showing = false;
        BackButton.gameObject.SetActive(true);
    }

    void tsShowHint()
    {
        // Pauses the game and stops camera movement, then opens the map after 0.15 s. HideMap
        // reverses these settings.
        SetPause = true;
        Cam.MovingCamera = false;
        Invoke("ShowMap", 0.15f);
    }

    void Update()
    {

    }


    void UscalingCam()
    {
        // Called by Invoke from OnTapMain after a shown gadget is put away, to start the zoom-out.
        Cam.UscalingCamera = true;
    }
}
