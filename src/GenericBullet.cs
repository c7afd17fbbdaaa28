using UnityEngine;

public class GenericBullet : MonoBehaviour
{
    public RaycastHit target;
    public GameObject bulletHoleDecal; //Applicable to Raycast ammo type
    private float t;

    public float decalDistance = 0.1f;
    public int dieTime = 2; //in seconds
    void Awake ()
    {
        t = Time.time; //ACCURATE START TIME
    }
    void Start()
    {
        if (target.transform && bulletHoleDecal) //if the fired raycast bullet hits something
        {
            GameObject bulletHole = (GameObject)Instantiate(bulletHoleDecal, target.point + (target.normal * decalDistance), Quaternion.LookRotation(target.normal)); //Creates the visual representation of the impact in coordination the hit point

            if (bulletHole) //if it has generated the decals
            {
                bulletHole.transform.parent = target.transform; //delete the bullet holes when the object is destroyed! nice
            }
        }
    }
	void Update ()
    {
        if (Time.time - t >= dieTime)
        {
            Destroy(gameObject);
        }
	}
}
