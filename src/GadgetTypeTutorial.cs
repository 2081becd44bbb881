using UnityEngine;

/// <summary>
/// Serializable device record without the alternative-event fields the other records carry.
/// </summary>
[System.Serializable]
public class GadgetTypeTutorial {

public string Gadget_Name; //Gadget name

public Transform ScaleCameraPlane; //Pivot Plane under ground
public Transform Gadget; //Gadget itself


public Transform ShowGadet; //Position of showing in Training events
public Transform Menu_Gadget; //Position of showing in Menu
public Transform Event_Gadget; //Position when we use it 
public Transform Gadget_After_Event; //ondenings pozition

public bool HasAnimation;
public Animation GadgetAnimation; 

public bool HasSound;
public AudioSource GadgetSound;

}
