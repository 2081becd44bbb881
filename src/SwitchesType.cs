/*
 * Serializable data record grouping a switch transform, the SwitchOnOF flag, on and off clips,
 * optional audio and event transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class SwitchesType
{
	public Transform Switch;
	public bool SwitchOnOF;
	public AnimationClip SwitchOnAnim;
	public AnimationClip SwitchOffAnim;
	public bool HasAudio;
	public AudioSource SwitchSound;
	public bool HasEvent;
	public Transform SwitchEvent;
	public Transform SwitchAfterEvent;
}
