/*
 * Drives the main menu scene: it reads saved progress from PlayerPrefs in Start, shows the theme
 * and level-select panels, and turns taps into scene loads. OnFingerDown and OnFingerUp show and
 * hide a highlight over a pressed button. OnTap dispatches by tag or object name. The level-select
 * builders fill LevList, which maps button names to indexes, and OnTap looks names up there, so a
 * level tap works only after one of the builders has run. The scene index to load is the button
 * index plus an offset, and that offset depends on whether the horror theme was chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartGame : MonoBehaviour
{
    public GameObject LevelSelectFon;
    public GameObject LevelSelectHorr;
    public Transform LevelButtonPrefab;
    public Transform LockLevelButtonPrefab;
    public Transform ActiveButton;
    public Transform ActiveMenuButton;
    public GameObject MainMenu;
    public GameObject ThemeSelectMenu;
    public GameObject HorrorActiveButton;
    public GameObject HorrorUnActiveButton;
    public Transform Loadingplane;
    public GameObject NewCornerPrison;
    public GameObject NewCornerPrison1;
    public GameObject ExitButton;

    /// <summary>
    /// Set by the theme buttons. It picks the +14 scene offset instead of +2 in OnTap, and it
    /// decides whether the bonus button is shown unlocked.
    /// </summary>
    private bool Horror;
    /// <summary>
    /// True whenever the BreackLevels key exists in PlayerPrefs, whatever value it holds; while
    /// true, the third button of an unlocked range stays locked.
    /// </summary>
    private bool BreackLevels;

    /// <summary>
    /// Buttons needs at least 12 entries and ButtonsHorr at least 6, because the builders index
    /// them up to those fixed counts.
    /// </summary>
    public Transform[] Buttons;
    public Transform[] ButtonsHorr;
    /// <summary>
    /// The saved Level, clamped to 2..20 in Start. It is the Play target, and ThemeSelect compares
    /// it with 14 to offer the horror theme.
    /// </summary>
    private int LastLevel;
    /// <summary>
    /// A copy of LastLevel taken when a theme is picked; the builders compare button indexes
    /// against it to decide which buttons unlock.
    /// </summary>
    private int LastOpenedLevel;
    private int Level;
    /// <summary>
    /// The saved OpenedLevel, or 0 when that key is missing. A nonzero value can unlock the single
    /// button at index BonusLevel - 13.
    /// </summary>
    private int BonusLevel;

    /// <summary>
    /// Maps a button name to its index in Buttons or ButtonsHorr. Both builders write keys Level1
    /// onward, and for a shared name both store the same index, so whichever builder ran last
    /// leaves consistent entries.
    /// </summary>
    private Dictionary<string, int> LevList = new Dictionary<string, int>();

    public void LevelSelect()
    {
        ThemeSelectMenu.SetActive(false);
        LevelSelectFon.SetActive(true);
        for (int i = 0; i < 12; i++)
        {
            // The first LastOpenedLevel - 1 buttons are unlocked; for example, LastOpenedLevel 5
            // unlocks indexes 0 to 3, which show numbers 1 to 4.
            if (i < (LastOpenedLevel - 1))
            {
                if (!BreackLevels)
                {
                    Buttons[i].FindChild("Num").GetComponent<UISprite>().spriteName = (i + 1).ToString();
                    Buttons[i].FindChild("Locklevel").gameObject.SetActive(false);
                }
                else if (BreackLevels && (i == 2))
                {
                    // With BreackLevels set, index 2 stays locked with its UIButton disabled, even
                    // when progress has passed it.
                    Buttons[i].FindChild("Num").gameObject.SetActive(false);
                    Buttons[i].FindChild("Locklevel").gameObject.SetActive(true);
                    Buttons[i].GetComponent<UIButton>().enabled = false;
                }
                else
                {
                    Buttons[i].FindChild("Num").GetComponent<UISprite>().spriteName = (i + 1).ToString();
                    Buttons[i].FindChild("Num").gameObject.SetActive(true);
                    Buttons[i].FindChild("Locklevel").gameObject.SetActive(false);
                }
            }
            else if (BonusLevel == 0)
            {
                // Beyond the unlocked range with no bonus level saved, the button shows the lock
                // and its UIButton is disabled, which makes OnTap ignore it.
                Buttons[i].FindChild("Num").gameObject.SetActive(false);
                Buttons[i].FindChild("Locklevel").gameObject.SetActive(true);
                Buttons[i].GetComponent<UIButton>().enabled = false;
            }
            else if ((BonusLevel - 13) == i)
            {
                // Only index BonusLevel - 13 can be opened by the bonus; for example, OpenedLevel
                // 15 targets index 2. When this method is reached through MensionButtonEvent,
                // Horror is false, so this slot shows locked.
                if (Horror)
                {
                    Buttons[i].FindChild("Num").GetComponent<UISprite>().spriteName = (i + 1).ToString();
                    Buttons[i].FindChild("Num").gameObject.SetActive(true);
                    Buttons[i].FindChild("Locklevel").gameObject.SetActive(false);
                }
                else
                {
                    Buttons[i].FindChild("Locklevel").gameObject.SetActive(true);
                    Buttons[i].FindChild("Num").gameObject.SetActive(false);
                    Buttons[i].GetComponent<UIButton>().enabled = false;
                }
            }
            else
            {
                Buttons[i].FindChild("Locklevel").gameObject.SetActive(true);
                Buttons[i].FindChild("Num").gameObject.SetActive(false);
                Buttons[i].GetComponent<UIButton>().enabled = false;
            }
            // Renaming the buttons Level1..Level12 ties each one to LevList. OnTap indexes the
            // dictionary by the tapped object's name, so a Button-tagged object whose name is not
            // registered throws KeyNotFoundException.
            Buttons[i].name = "Level" + (i + 1);
            this.LevList[Buttons[i].name] = i;
        }
        MainMenu.SetActive(false);
    }
    public void LevelSelect1()
    {
        ThemeSelectMenu.SetActive(false);
        LevelSelectHorr.SetActive(true);
        for (int i = 0; i < 6; i++)
        {
            // Horror scenes start at 14, so the unlock bound subtracts 13; for example,
            // LastOpenedLevel 16 unlocks indexes 0 to 2.
            if (i < (LastOpenedLevel - 13))
            {
                if (!BreackLevels)
                {
                    ButtonsHorr[i].FindChild("Num").GetComponent<UISprite>().spriteName = (i + 1).ToString();
                    ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(false);
                }
                else if (BreackLevels && (i == 2))
                {
                    ButtonsHorr[i].FindChild("Num").gameObject.SetActive(false);
                    ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(true);
                    ButtonsHorr[i].GetComponent<UIButton>().enabled = false;
                }
                else
                {
                    ButtonsHorr[i].FindChild("Num").GetComponent<UISprite>().spriteName = (i + 1).ToString();
                    ButtonsHorr[i].FindChild("Num").gameObject.SetActive(true);
                    ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(false);
                }
            }
            else if (BonusLevel == 0)
            {
                ButtonsHorr[i].FindChild("Num").gameObject.SetActive(false);
                ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(true);
                ButtonsHorr[i].GetComponent<UIButton>().enabled = false;
            }
            else if ((BonusLevel - 13) == i)
            {
                if (Horror)
                {
                    // When this method is reached through HorrorButtonEvent, Horror is true, so
                    // the bonus index is shown with its number and without the lock.
                    ButtonsHorr[i].FindChild("Num").GetComponent<UISprite>().spriteName = (i + 1).ToString();
                    ButtonsHorr[i].FindChild("Num").gameObject.SetActive(true);
                    ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(false);
                }
                else
                {
                    ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(true);
                    ButtonsHorr[i].FindChild("Num").gameObject.SetActive(false);
                    ButtonsHorr[i].GetComponent<UIButton>().enabled = false;
                }
            }
            else
            {
                ButtonsHorr[i].FindChild("Locklevel").gameObject.SetActive(true);
                ButtonsHorr[i].FindChild("Num").gameObject.SetActive(false);
                ButtonsHorr[i].GetComponent<UIButton>().enabled = false;
            }
            // Reuses the names Level1..Level6, which overwrites the same LevList keys with the
            // same indexes the standard grid stored.
            ButtonsHorr[i].name = "Level" + (i + 1);
            this.LevList[ButtonsHorr[i].name] = i;
        }
        MainMenu.SetActive(false);
    }
    private void MMenu()
    {
        MainMenu.SetActive(true);
        LevelSelectFon.SetActive(false);
    }
    /// <summary>
    /// Moves a highlight to the pressed object's position, offsets it 2 units along -z, and shows
    /// it. Objects tagged Button and MainButton each get their own highlight.
    /// </summary>
    private void OnFingerDown(FingerDownEvent e)
    {
        if (e.Selection != null)
        {
            if (e.Selection.transform.tag == "Button")
            {
                ActiveButton.position = e.Selection.transform.position;
                ActiveButton.position -= new Vector3(0f, 0f, 2f);
                ActiveButton.renderer.enabled = true;
            }
            else if (e.Selection.transform.tag == "MainButton")
            {
                ActiveMenuButton.position = e.Selection.transform.position;
                ActiveMenuButton.position -= new Vector3(0f, 0f, 2f);
                ActiveMenuButton.renderer.enabled = true;
            }
        }
    }
    private void OnFingerUp(FingerUpEvent e)
    {
        // Any finger release hides both highlights, whichever one was shown.
        ActiveButton.renderer.enabled = false;
        ActiveMenuButton.renderer.enabled = false;
    }
    private void OnTap(TapGesture gesture)
    {
        if (gesture.Selection != null)
        {
            print(gesture.Selection.name);
            if (gesture.Selection.tag == "Button")
            {
                if (!Horror)
                {
                    // Scene index is the button index plus 2 for the standard theme; for example,
                    // Level3 (index 2) loads scene 4. The horror theme adds 14, so horror Level1
                    // loads scene 14.
                    Level = this.LevList[gesture.Selection.name] + 2;
                }
                else
                {
                    Level = this.LevList[gesture.Selection.name] + 14;
                }
                // The builders disable UIButton on locked buttons, so tapping a locked button
                // computes Level but loads nothing.
                if (gesture.Selection.GetComponent<UIButton>().enabled)
                {
                    this.loadGameLevel(Level);
                }
            }
            else
            {
                // Objects that are not level buttons are dispatched by exact GameObject name, and
                // a name not listed below does nothing.
                string name = gesture.Selection.name;
                if (name != null)
                {
                    switch (name)
                    {
                        case "SelectLevelButton":
                            this.ThemeSelect();
                            break;

                        case "PlayButton":
                            this.PlayButtonEvent();
                            break;

                        case "Back":
                            this.loadGameLevelBack();
                            break;

                        case "Tutorial":
                            this.loadGameLevelTutorial();
                            break;

                        case "MensionButton":
                            this.MensionButtonEvent();
                            break;

                        case "HorrorButton":
                            this.HorrorButtonEvent();
                            break;

                        case "ExitButton":
                            Application.Quit();
                            break;
                    }
                }
            }
        }
    }
    private void Start()
    {
        ExitButton.SetActive(false);
        // Only the presence of the key matters; its stored value is never read.
        if (PlayerPrefs.HasKey("BreackLevels"))
        {
            BreackLevels = true;
        }
        // GetInt returns 0 when Level has never been saved, and the clamp below raises that to 2.
        LastLevel = PlayerPrefs.GetInt("Level");
        print("LastLevel " + LastLevel);
        // BonusLevel is always 0 at this print because it is loaded only afterwards.
        print("BonusLevel " + BonusLevel);
        PlayerPrefs.DeleteKey("BL");
        if (PlayerPrefs.HasKey("OpenedLevel"))
        {
            BonusLevel = PlayerPrefs.GetInt("OpenedLevel");
        }
        else
        {
            BonusLevel = 0;
        }
        // Clamped to 2..20; for example, a saved 25 becomes 20 and a missing key, read as 0,
        // becomes 2.
        if (LastLevel < 2)
        {
            LastLevel = 2;
        }
        else if (LastLevel > 20)
        {
            LastLevel = 20;
        }
    }

    /// <summary>
    /// Hides the menu and shows the loading plane, then picks a target. The Prison scene is loaded
    /// if either Prison key exists, scene 1 if no Level was ever saved, and otherwise the clamped
    /// LastLevel.
    /// </summary>
    public void PlayButtonEvent()
    {
        MainMenu.SetActive(false);
        Loadingplane.gameObject.SetActive(true);
        if (PlayerPrefs.HasKey("PrisonIsNotNew") || PlayerPrefs.HasKey("Prison"))
        {
            Application.LoadLevel("Prison");
        }
        else if (!PlayerPrefs.HasKey("Level"))
        {
            this.loadGameLevel(1);
        }
        else
        {
            this.loadGameLevel(LastLevel);
        }
    }
    public void ThemeSelect()
    {
        ThemeSelectMenu.SetActive(true);
        // The horror theme is offered only once LastLevel reaches 14, the same value OnTap uses as
        // the first horror scene.
        if (LastLevel < 14)
        {
            HorrorActiveButton.SetActive(false);
            HorrorUnActiveButton.SetActive(true);
        }
        else
        {
            HorrorActiveButton.SetActive(true);
            HorrorUnActiveButton.SetActive(false);
        }
        MainMenu.SetActive(false);
    }
    /// <summary>
    /// Requests the scene load, calls ShowInterstitial on the SDK instance, then sends
    /// showHideHelper to the object named Hints. This needs an active object named Hints, because
    /// GameObject.Find returns null when there is none and the SendMessage call then throws.
    /// </summary>
    public void loadGameLevel(int lvl)
    {
        Application.LoadLevel(lvl);
        CytarenSdk.Instance.ShowInterstitial();
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Fixed-scene variants: each loadGameLevelN loads scene N+1 and sends the same Hints message,
    /// without the interstitial; for example, loadGameLevel18 loads scene 19.
    /// </summary>
    public void loadGameLevel1()
    {
        Application.LoadLevel(2);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel2()
    {
        Application.LoadLevel(3);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel3()
    {
        Application.LoadLevel(4);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel4()
    {
        Application.LoadLevel(5);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel5()
    {
        Application.LoadLevel(6);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel6()
    {
        Application.LoadLevel(7);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel7()
    {
        Application.LoadLevel(8);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel8()
    {
        Application.LoadLevel(9);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel9()
    {
        Application.LoadLevel(10);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel10()
    {
        Application.LoadLevel(11);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel11()
    {
        Application.LoadLevel(12);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel12()
    {
        Application.LoadLevel(13);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel13()
    {
        Application.LoadLevel(14);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel14()
    {
        Application.LoadLevel(15);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel15()
    {
        Application.LoadLevel(16);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel16()
    {
        Application.LoadLevel(17);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel17()
    {
        Application.LoadLevel(18);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevel18()
    {
        Application.LoadLevel(19);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevelBack()
    {
        // Scene 0, the target of the Back button in OnTap.
        Application.LoadLevel(0);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void loadGameLevelTutorial()
    {
        // Scene 1, which is also the scene PlayButtonEvent loads when no Level has been saved.
        Application.LoadLevel(1);
        GameObject.Find("Hints").SendMessage("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
    }
    public void MensionButtonEvent()
    {
        // Clearing Horror before building gives OnTap the +2 offset and keeps the bonus slot
        // locked. LastOpenedLevel must be set before LevelSelect, because the grid reads it.
        Horror = false;
        LastOpenedLevel = LastLevel;
        LevelSelect();
    }
    public void HorrorButtonEvent()
    {
        // Setting Horror before building gives OnTap the +14 offset and lets LevelSelect1 show the
        // bonus slot unlocked.
        Horror = true;
        LastOpenedLevel = LastLevel;
        LevelSelect1();
    }
    private void Update()
    {
        // Escape quits only while the main menu is active. GetKey is true on every frame the key
        // is held, not just on the first press.
        if (MainMenu.activeSelf && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
