/*
 * Opens or closes a panel by playing one clip at five times speed, in either direction.
 */
using UnityEngine;
using UnityEngine.UI;
public class animackapa : MonoBehaviour {
	bool acikmi;
	public Animation anim;
	public string animname="oyungir";
	bool beklencek;

	// Use this for initialization
	void Start () {
	
	}

	public void basilinca(){
		anim.gameObject.SetActive (true);
		// When closed, the clip runs backward from its end at -5 to open. When open, it runs
		// forward at 5 to close.
		anim[animname].speed=acikmi?5:-5 ;
		if(!acikmi)anim[animname].time=anim[animname].length ;
		anim.Play (animname);
		acikmi=!acikmi;
		beklencek=true;
	}
	// Update is called once per frame
	void Update () {
		if(beklencek){
			if(!anim.isPlaying){
				beklencek=false;
				// The panel is deactivated only after a closing run has finished.
				if(!acikmi)anim.gameObject.SetActive (false);
			}
		}
	}
}
