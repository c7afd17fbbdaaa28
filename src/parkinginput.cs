/*
 * Runs a car-selection screen: it keeps one preview car at the "arabapos" marker, steps through
 * the secilcekarabalar prefabs, and shows the play button or a locked label from a per-car
 * PlayerPrefs flag. UI events pass dash-separated strings that pick panels by activable type, and
 * setaccelactive stores a choice in a shared newscenesettings object.
 */
using UnityEngine;
using UnityEngine.UI;

public class parkinginput : MonoBehaviour
{

    // Use this for initialization
    public GameObject[] secilcekarabalar;
    public Text locked;
    public Button play;
    int sirasi = 0;
    GameObject araba;
    Color defambient;
    public int acılımseysi = 150;
    void Start()
    {

        // Marks key "b1" unlocked on every start, so index 0, which maps to "b1", is always
        // playable.
        PlayerPrefs.SetInt("b1", 1);

        defambient = RenderSettings.ambientLight;
        // Clears any object already tagged Player before spawning the preview, so only the new car
        // carries the tag.
        foreach (GameObject bul in GameObject.FindGameObjectsWithTag("Player"))
        {
            Destroy(bul);

        }
        araba = Instantiate(secilcekarabalar[sirasi]) as GameObject;
        araba.transform.position = GameObject.Find("arabapos").transform.position;
        araba.tag = "Player";
    }



    // Update is called once per frame
    void Update()
    {


    }
    public void setit(string val)
    {
        Camera.main.GetComponent<carmgec>().target = GameObject.Find("arabacampos").transform;
        // val has the form "hide-show", for example "3-4" deactivates activable type 3 and
        // activates type 4.
        getactivable(byte.Parse(val.Split('-')[0])).SetActive(false);
        getactivable(byte.Parse(val.Split('-')[1])).SetActive(true);

    }
    public void arabadegis(string val)
    {
        sirasi += int.Parse(val);
        // Wrapping goes only to the ends: from index 0 a step of -1, or any larger negative step,
        // lands on the last car.
        if (sirasi < 0)
        {
            sirasi = secilcekarabalar.Length - 1;
        }
        else if (sirasi >= secilcekarabalar.Length)
        {
            sirasi = 0;
        }




        Destroy(araba);

        // Integer division maps a car index to a level key: with 150 and 5 cars, index 2 gives
        // 150/5*2+1 = 61, so key "b61".
        if (PlayerPrefs.GetInt("b" + (acılımseysi / secilcekarabalar.Length * sirasi + 1), 0) == 0)
        {
            locked.gameObject.SetActive(true);
            play.gameObject.SetActive(false);
        }
        else
        {
            play.gameObject.SetActive(true);
            locked.gameObject.SetActive(false);
        }

        locked.text = "Locked Level: " + (acılımseysi / secilcekarabalar.Length * sirasi + 1);


        araba = Instantiate(secilcekarabalar[sirasi]) as GameObject;
        araba.transform.position = GameObject.Find("arabapos").transform.position;
        araba.tag = "Player";


    }
    public static GameObject bolumayarlari()
    {
        GameObject bolumayarlari = GameObject.Find("bolumayarlari");
        if (bolumayarlari == null)
        {

            bolumayarlari = new GameObject("bolumayarlari");
            // Creates the settings holder on first use, so later calls find that same object by
            // name.
            bolumayarlari.AddComponent<newscenesettings>();

        }
        return bolumayarlari;
    }

    public void setaccelactive(string val)
    {

        GameObject bul = bolumayarlari();
        newscenesettings no = bul.GetComponent<newscenesettings>();
        no.set("accel", val.Split('-')[0]);
        // val is "value-id"; the byte cast makes id 255 roll over to 0 for the panel that is shown
        // next.
        byte id = byte.Parse(val.Split('-')[1]);
        getactivable(id).SetActive(false);
        getactivable((byte)(id + 1)).SetActive(true);
    }
    public GameObject getactivable(byte type)
    {
        // Passing true includes inactive children, so hidden panels are found; the first match is
        // returned, or null when no type matches.
        foreach (activable aact in transform.root.GetComponentsInChildren<activable>(true))
        {

            if (aact.type == type)
            {
                return aact.gameObject;
            }
        }
        return null;
    }

}
