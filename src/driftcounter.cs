/*
 * Scores drifting from the sideways slip of the Player car's first wheel. While slip is above 8,
 * slip/100 is added every frame. After one second with no drift, the run is added to totaldrift,
 * and a total above the saved best is written to driftpoint. A collision with layer 8 discards the
 * current run and blocks scoring for 0.6 s.
 */
using UnityEngine;

public class driftcounter : MonoBehaviour,itrigger {
	WheelCollider [] wheels;
	public smoothsayi currentdrift;
	public smoothsayi total;
	public smoothsayi bestscore;
	public float totaldrift;
	float drift;
	int best;
	// Use this for initialization
	void Start () {
		// Adds the collision relay to the player so its hits reach ontrigger. The wheels are read
		// from the player.
		callontrigger trig= GameObject.FindGameObjectWithTag ("Player").AddComponent <callontrigger>();
		trig.trig=this;
		wheels=trig.GetComponentsInChildren<WheelCollider>();
		currentdrift.gameObject.SetActive (false);
		bestscore.target=best=PlayerPrefs.GetInt("driftpoint",0);
	}
	
	// Update is called once per frame
	float lastdrift=-10;
	float ceza;
	void Update () {
		WheelHit wh=new WheelHit();
		if(wheels[0].GetGroundHit(out wh)){
			float hi=Mathf.Abs(wh.sidewaysSlip);
			if(hi>8 && Time.time-ceza>0.6f){
				currentdrift.gameObject.SetActive (true);
				// For example, a slip of 12 adds 0.12 per frame.
				drift+=hi/100f;
				lastdrift=Time.time;
				currentdrift.target=(int)drift;
			}

		}
		if(Time.time-lastdrift>1){

			totaldrift+=drift;
			total.target=(int)totaldrift;
			currentdrift.gameObject.SetActive (false);
			if(totaldrift>best){
				PlayerPrefs.SetInt("driftpoint",(int)totaldrift);
				bestscore.target=best=(int)totaldrift;
			}
			drift=0;
			currentdrift.target=0;




		}
	}

	public void ontrigger(Collision other){

		if(other.gameObject.layer==8){
			ceza=Time.time;
			drift=0;
			currentdrift.target=0;
			Debug.LogError ("collisionnn");
		}
	}
}
