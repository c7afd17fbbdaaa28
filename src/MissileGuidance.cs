/*
 * Steers a launched missile. Once activateTime has passed, it drives the rigidbody forward at a
 * rising speed and turns toward target. FixedUpdate detonates its Explosive within safeDistance of
 * that target. A launcher fills the hidden fields after instantiating it. With MIRV on,
 * MIRVActivate runs once, spawns sub-missiles carrying the same settings and destroys this
 * missile. OnGUI draws a lock marker sized by the target's distance from owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileGuidance : MonoBehaviour
{
    [HideInInspector]
    public GameObject target;
    [HideInInspector]
    public Transform owner;
    [HideInInspector]
    public string[] enemyTags;

    public bool MIRV; //selective dispersion
    public GameObject subMissile; //missile prefab which will be targeted
    public Transform[] missilePositions; //spawn positions for those submissiles
    public GameObject detachEffect; //visual effect

    public int amount; //amount of submissiles
    public float launchForce; //force

    public Texture2D lockedTexture;
	[HideInInspector]
    public bool lockTarget;
    [HideInInspector]
    public float lockDistance;

    private float startTime;
    public float activateTime = 0.1f;
    public float maxAngle = 10;
    public float speed = 2500;
    public float maxSpeed = 5500;
    public float speedFactor = 750;
    public float safeDistance = 5;
    public float retargetTime = 0.5f;

    List<GameObject> targets = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        if (MIRV && subMissile)
        {
            // Invoke looks the method up by its name string, so renaming MIRVActivate silently
            // stops the split.
            Invoke("MIRVActivate", retargetTime);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > startTime + activateTime)
        {
            Guide();
        }
    }
    void FixedUpdate() //self destruct mechanism for... SELF destruction
    {
        if (target)
        {
            // Detonate() destroys this object through VisualDetonation, so this fires once;
            // without an Explosive the missile flies on.
            if (Vector3.Distance(transform.position, target.transform.position) < safeDistance)
            {
                if (GetComponent<Explosive>())
                {
                    GetComponent<Explosive>().Detonate();
                }
            }
        }
    }
    void Guide()
    {
        // Speed is scaled by fixedDeltaTime even here in Update, so 2500 with a 0.02 s fixed step
        // gives 50 units per second; the increase may overshoot maxSpeed by one frame's step.
        rigidbody.velocity = transform.forward * speed * Time.fixedDeltaTime;
        if (speed < maxSpeed)
        {
            speed = speed + (speedFactor * Time.deltaTime);
        }
        if (target)
        {
            Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);
            // The Slerp fraction is maxAngle times deltaTime, not degrees: 10 at 60 fps closes
            // about 17% of the remaining angle each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, maxAngle * Time.deltaTime);
        }
    }

    void MIRVActivate()
    {
        for (int i = 0; i < enemyTags.Length; i++)
        {
            if (GameObject.FindGameObjectsWithTag(enemyTags[i]).Length > 0)
            {
                GameObject[] allmissiles = GameObject.FindGameObjectsWithTag(enemyTags[i]);
                //get all gameobjects with enemytags
                for (int c = 0; c < allmissiles.Length; c++)
                {
                    // Checked before adding, so at most amount targets are kept across all tags;
                    // once full, each later inner loop breaks immediately.
                    if (targets.Count == amount) 
					{
						break;
					}
                    targets.Add(allmissiles[c]);
                }
            }
        }

        //MIRV LAUNCH

        for (int j = 0; j < missilePositions.Length; j++)
        {
            // One sub-missile per missilePositions entry, whatever amount is; amount only caps the
            // target list.
            GameObject missile = (GameObject)Instantiate(subMissile, missilePositions[j].position, missilePositions[j].rotation);

            missile.rigidbody.AddForce(missile.transform.forward * launchForce, ForceMode.Impulse);
 
           Vector3 sep = missile.transform.position - transform.position;
            missile.rigidbody.AddForce(sep * 10, ForceMode.Impulse);
			//Offset the subs from each other right above the rear end of the missile

            if (missile.GetComponent<Explosive>() && GetComponent<Explosive>())
            {
                Explosive x = missile.GetComponent<Explosive>();
                Explosive l = GetComponent<Explosive>();
                x.damage = l.damage;
                x.force = l.force;
            }

            if (missile.GetComponent<MissileGuidance>())
            {
                MissileGuidance g = missile.GetComponent<MissileGuidance>();
                if (targets.Count > 0)
                {
                    // Targets are dealt round-robin: 4 positions and 2 targets give 0, 1, 0, 1;
                    // with no targets a sub-missile flies straight.
                    g.target = targets[j % targets.Count];
                }
                g.owner = owner;
                g.enemyTags = enemyTags;
                g.lockTarget = lockTarget;
                g.lockDistance = lockDistance;
            }
        }

        if (detachEffect)
        {
            Instantiate(detachEffect, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
    void OnGUI()
    {
        if (target && lockedTexture && Vector3.Dot(owner.forward, target.transform.position - owner.position) > 0)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(target.transform.position);

            Rect screenRect = new Rect(0f, 0f, Screen.width, Screen.height);
            if (screenRect.Contains(screenPos))
            {
                float approach = Vector3.Distance(owner.position, target.transform.position);
                if (approach > lockDistance)
                {
					//max distance
                    approach = lockDistance;
                }
                // approach is clamped, so c runs from 0.1 at lockDistance to 0.55 at zero range;
                // lockDistance 400 and approach 200 give 0.25 * 0.9 + 0.1 = 0.325.
                float c = (lockDistance - approach) / (lockDistance * 2) * 0.9f + 0.1f;

                // Screen y is flipped because GUI coordinates start at the top.
                GUI.DrawTexture(new Rect((screenPos.x - lockedTexture.width * c / 2), (Screen.height - screenPos.y - lockedTexture.height * c / 2), lockedTexture.width * c, lockedTexture.height * c), lockedTexture);
            }
        }
    }
}
