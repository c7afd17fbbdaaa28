using UnityEngine;

public class Explosive : MonoBehaviour
{
    public enum Detonation { TimeBased, CollisionBased, DetonatorBased };
    public Detonation detonation; //different initation options, Applicable to all weapons as described above
    public GameObject Effect; //Prefs for visuals - Bigger the effect the more effective the weapon
    [HideInInspector]
    public int force;
    [HideInInspector]
    public int damage;
    public float blastRadius; //The radius of explosion force - Bigger the effect the more effective the weapon

    public bool enableTimer = true;
    public float lifeTime = 3; //Duration after the initial trigger

    public bool shakeCamera = true;
    public float camShakeDistance = 60;
	
	void Start ()
    {
        if (enableTimer) //enable timer shouls be true for when explosiveTimeBased is the detonation type
        {
            Invoke("Detonate", lifeTime);
        }
	}
	
	void Update ()
    {
	
	}

    void OnCollisionEnter(Collision col) //Detects an initial collision
    {
        if (detonation == Detonation.CollisionBased)
        {
            if (col.collider.tag != "Bomb")
            {
                Detonate(col);
            }        
        }
    }

	public void Detonate(Collision cc) //Does the actual explosion function and creates in visual representation
	{
		Collider[] cols = Physics.OverlapSphere (transform.position, blastRadius); //a sphere around the explosion with the set blast radius
		
		//For each in the sphere, collect..
		foreach (Collider col in cols) 
		{
			//Damage objects with health script
			if (col.GetComponent<Health>())
			{
				col.GetComponent<Health>().ReduceHealth(damage);
			}

			if (col.tag != "Bomb")
			{	//Blast non-detonating rigid bodies
				if (col.rigidbody)
				{
					col.rigidbody.AddExplosionForce(force * 1000, transform.position, blastRadius, 1.0F, ForceMode.Acceleration);
				}
			}	//Can't take damage - neither can the pull othe bombs - would be dumb!
			
			//Commit damage
			if (col.GetComponent<TerrainDeformer>() != null)
			{
				col.GetComponent<TerrainDeformer>().DestroyTerrain(transform.position, 10);
			}
				
			if (col.GetComponent<carDamage>() != null)
			{		
				col.GetComponent<carDamage>().OnCollisionEnterxx(cc);
			}            
		}

		VisualDetonation();
	}

    public void Detonate()//Does the actual explosion function and creates in visual representation
    {
        Collider[] cols = Physics.OverlapSphere(transform.position, blastRadius); //a sphere around the explosion with the set blast radius

        //For each in the sphere, collect..
        foreach (Collider col in cols)
        {
            //Damage objects with health script
            if (col.GetComponent<Health>())
            {
                col.GetComponent<Health>().ReduceHealth(damage);
            }

            if (col.tag != "Bomb")
            {   //Blast non-detonating rigid bodies
                if (col.transform.root.rigidbody)
                {
                    col.transform.root.rigidbody.AddExplosionForce(force * 200, transform.position, blastRadius, 1.0F, ForceMode.Acceleration);
                }
            } //Can't take damage - neither can the pull othe bombs - would be dumb!
            //Commit damage
			
			if (col.GetComponent<TerrainDeformer>() != null)
			{
				col.GetComponent<TerrainDeformer>().DestroyTerrain(transform.position, 10);
			}
        }

        VisualDetonation();
    }

    public void VisualDetonation() //Does the visual representation of the explosion ect
    {
        if (Effect) //if effect prefab is filled
        {
            GameObject effect = (GameObject)Instantiate(Effect, transform.position, Quaternion.identity); //instantiate the effect prefab
           
            if (effect.GetComponent<Explode>())
			{	//Velocity and damage
                effect.GetComponent<Explode>().speed = rigidbody.velocity; 
				effect.GetComponent<Explode>().damage = damage;		
            }
        }

        Destroy(gameObject); //destroy destroys the bomb model for an invicible explosion

        if (shakeCamera)
        {
            Camera[] cameras = Camera.allCameras;
            foreach (Camera cam in cameras)
            {
                float distance = Vector3.Distance(cam.transform.position, transform.position);
                if (distance > camShakeDistance)
                    continue;

                Shake shake = cam.GetComponent<Shake>();
                if (shake != null)
                    shake.StartShaking();
            }
        }
    }
}
