/*
 * Builds a grid of level buttons from a template and pages through them. Start always unlocks
 * level 1, then creates up to 24 buttons. Each button is enabled only when key b<n> is 1, and star
 * images beyond the count stored in s<n> are greyed. set shifts every button's number by one page
 * (24 levels, or all of them when there are fewer) and refreshes its lock and stars from the same keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class bolumolustur : MonoBehaviour {
	public GameObject parca;
	public int bolumsayi;
	/// <summary>
	/// Page index, wrapped inside set. Button labels are shifted on their own and are not computed
	/// from it.
	/// </summary>
	private int sirasi;
	/// <summary>
	/// Buttons per page. Start creates min(bolumsayi, 24) buttons, and set moves the labels by as
	/// many levels per step.
	/// </summary>
	private int maxbolum=24;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("b1", 1);
		for (int i=1; i<=(bolumsayi>maxbolum?maxbolum:bolumsayi); i++) {
			GameObject g= (GameObject)Instantiate(parca);
            g.GetComponent<Button>().interactable = PlayerPrefs.GetInt("b" + i.ToString(), 0)==1;
			int yildiz=PlayerPrefs.GetInt("s" + i.ToString(), 0);
            int sk = 0;
            foreach (Image img in g.GetComponentsInChildren<Image>())
            {
                // The first Image found (index 0) is never greyed. With 2 stars, the images at
                // index 3 and later turn gray.
                if(sk>yildiz)
                { img.color = Color.gray; }
                sk++;
            }
			// Assigning parent keeps the world scale, so localScale is reset to one afterward.
			g.transform.parent=transform;
            g.transform.localScale = Vector3.one;
			g.GetComponentInChildren<Text>().text=i.ToString();
		}


	}

	public void set(string val){
        // val is a signed step such as "1" or "-1". A non-numeric string makes int.Parse throw.
        sirasi+=int.Parse(val);
        if (sirasi < 0)
        {
            // Going below zero jumps to the last full page. For example, 48 levels gives 48/24-1 =
            // 1.
            sirasi = bolumsayi / maxbolum - 1;
        }
        else if (sirasi * maxbolum >= bolumsayi)
        {
            sirasi = 0;
        }
         
		foreach(Transform d in transform){
			// Each label moves by val*min(24, bolumsayi) and wraps into 1..bolumsayi. With 30 levels,
			// label 20 stepped by +1 becomes 44, and then 44-30 = 14.
			d.GetComponentInChildren<Text>().text=(int.Parse(d.GetComponentInChildren<Text>().text)+int.Parse(val)*Mathf.Min(maxbolum,bolumsayi)).ToString();
			if(int.Parse(d.GetComponentInChildren<Text>().text)<1) d.GetComponentInChildren<Text>().text=(bolumsayi+int.Parse(d.GetComponentInChildren<Text>().text)).ToString();
			else if(int.Parse(d.GetComponentInChildren<Text>().text)>bolumsayi)
            d.GetComponentInChildren<Text>().text = (int.Parse(d.GetComponentInChildren<Text>().text) - bolumsayi).ToString();
            int bolumno = int.Parse(d.GetComponentInChildren<Text>().text);
            d.GetComponent<Button>().interactable = PlayerPrefs.GetInt("b" + bolumno.ToString(), 0) == 1;
            int yildiz = PlayerPrefs.GetInt("s" + bolumno.ToString(), 0);
            int sk = 0;
            foreach (Image img in d.GetComponentsInChildren<Image>())
            {
                if (sk > yildiz)
                { img.color = Color.gray; }
                else { img.color = Color.white; }
                sk++;
            }
		}	

	}
	// Update is called once per frame
	void Update () {
	
	}
}
