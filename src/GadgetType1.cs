using UnityEngine;

/// <summary>
/// Serializable device record that also stores a GadgetUsed flag for each device.
/// </summary>
[System.Serializable]
public class GadgetType1 {

public Transform ScaleCameraPlane; //Pivot Plane under ground

public string Gadget_Name; //Gadget name
public Transform Gadget; //Gadget itself


public Transform ShowGadet; //Position of showing in Training events
public Transform Menu_Gadget; //Position of showing in Menu
public Transform Event_Gadget; //Position when we use it 
public Transform Gadget_After_Event; //ondenings pozition

public bool HasAltenativeEvent;
public Transform Altenative_Event_Gadget; //ondenings pozition

public bool HasAnimation;
public Animation GadgetAnimation; 

public bool HasSound;
public AudioSource GadgetSound;
public bool GadgetUsed;

}
