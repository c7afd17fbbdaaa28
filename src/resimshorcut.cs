using UnityEngine;
using System.IO;

public class resimshorcut : MonoBehaviour {
	public string packagename;int s;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(
			Input.GetKeyDown(KeyCode.E)){
			while(File.Exists(Application.dataPath.Replace("Assets","oyunlar")+"/"+packagename+"/caps"+s+".png")){
			s++;}
			Application.CaptureScreenshot(Application.dataPath.Replace("Assets","oyunlar")+"/"+packagename+"/caps"+s+".png",1);
		}
	}
}
