using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class savetoggle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Toggle>().isOn=PlayerPrefs.GetInt(gameObject.name.ToLower(),1)==1;
		GetComponent<Toggle>().onValueChanged.AddListener(new UnityAction<bool>( changed));
	}
	void changed(bool val){
		PlayerPrefs.SetInt(gameObject.name.ToLower(),val?1:0);
		GameObject.FindGameObjectWithTag("Player").SendMessage("applyvalues");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
