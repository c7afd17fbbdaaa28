/*
 * Lives on the loading prefab. Start can mark the Player to be kept across the load and queue a
 * GoOnStart target, and optionally takes the scene from the settings' "scene" key. Update then
 * loads level once more than ten frames have passed.
 */
using UnityEngine;

public class loadlevelnextframe : MonoBehaviour {
	public int level;
	int gecen;
	public bool dontdelete;
	public bool usepref;
	public string gotopos;
	// Use this for initialization
	void Start () {
		GameObject canim=GameObject.FindGameObjectWithTag("Player");
		if (canim){
		if(dontdelete){
			canim.AddComponent<dontdeleteonload>();
		}
		if (gotopos!=string.Empty){
			GoOnStart go=canim.AddComponent<GoOnStart>();
				go.togo=gotopos;
		}
		}
		if(usepref){
			newscenesettings bolumayar=newscenesettings.GetPref();
			if(bolumayar!=null && bolumayar.settings.ContainsKey ("scene")){
				// A "scene" value that is not a number falls back to scene 1.
				if(!int.TryParse((string)bolumayar.settings["scene"],out level)){
					level=1;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		gecen++;
		if (gecen>10)
		Application.LoadLevel(level);
		
	}
}
