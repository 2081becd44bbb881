using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {

	ParticleSystem[] systems;

	/// <summary>
	/// Emission stays off through the first frame; WaitFrame then turns it on and restarts every
	/// child system.
	/// </summary>
	void Awake () {

		//Get systems
		systems = GetComponentsInChildren<ParticleSystem>();

		//Disable emission
		foreach (ParticleSystem ps in systems)
			ps.enableEmission = false;

		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame () {

		//Wait for a frame
		yield return null;

		//Enable emission and restart systems
		foreach (ParticleSystem ps in systems){
			ps.enableEmission = true;
			ps.Play (true);
		}
	}	
}
