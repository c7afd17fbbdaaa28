/*
 * Each cal call toggles the attached audio, playing it when off and stopping it when on.
 */
using UnityEngine;

public class siren : MonoBehaviour {
	private bool acik=false;
	
	public void cal () {
		if (acik==false) {
			audio.Play();
		} else {	
			audio.Stop();
		}
		acik=!acik;
	}
}
