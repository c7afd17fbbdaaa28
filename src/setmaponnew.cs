/*
 * On start, if a "createmap" object exists, asks its MapParser to build the map named by level,
 * then removes the Player's dontdeleteonload component and this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class setmaponnew : MonoBehaviour
{
    public string level;

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("createmap") != null)
        {
            GameObject.Find("createmap").GetComponent<MapParser>().olusturmap(level);
            Destroy(GameObject.FindGameObjectWithTag("Player").GetComponent<dontdeleteonload>());
            Destroy(gameObject);
            return;
        }

    }
}
