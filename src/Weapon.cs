using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
//ENUMS

    public enum AmmoType { Raycast, Projectile };
    public AmmoType ammoType; //applicable to all weapons

    public enum WeaponType { Pistol, Rifle, Shotgun, GatlingGun, GrenadeLauncher, MissileLauncher };
    public WeaponType weaponType;

    //PREFABS
    public GameObject BulletPrefab; //will decide bullet prefab type here, applicable to all weapons, fill array for the Shotgun if so desired
    public GameObject BulletSpawnPoint; //the position of the bullet leaving the barrell
    public GameObject MuzzleFlashPrefab; //applicable to all weapons
    public GameObject MovableModel;//applicable to only rifle, shotgun, pistol
    public GameObject Head; //used for (EFFECTORS) - usually the castors direction

    //INACCURACY EFFECT
    public float errorLimit = 0.5f;
    public float disperse; //used in (EFFECTORS) - Only the pistol, shotgun and Rifle/GatlingGun IS AFFECTED

    //Damage, impact, launch force ect...
    public int Damage = 50; //amount of damage taken per hit, applicable to all weapons
    public int Force = 10; //Applicable for all projectile weapons
    public int launchForce = 50;

    //WEAPON ADJUSTMENT - MOST ARE USED IN (EFFECTORS) - could be used as buffs of some sort as well
	public float recoilSpeed = 1f;
	private float initRecoilSpeed = 0.2f; //applicable to pistol, rifle, shotgun recoil ability
	public float recoilVertical = 0.1f;

    public float sliderDis = 0.2f; //for the recoil of the sillhouette - set this to 0 for NO RECOIL SLIDERS
    public float sliderSpeed = 1f;
    private float initSliderSpeed = 0.49f;

	private int bulletsIn1Shot = 1;
    public float FireRate = 0.05f;

    public bool recoil = true; //enable/disable animations above - true by default, applicable to pistol, rifle, shotgun

    private float initFOV = 60f;

    //GUI TEXTURES
    public Texture2D crosshairTexture;
    public Texture2D lockedTexture;

    //LOGCS FOR THE WEAPON ADJUSTMENT ABOVE

    private Vector3 reloadOffset; //Vector3 for the world position of the slider
    private Vector3 reloadOffsetWorld; //the VECTOR3 of the world position
    private Vector3 newPos; //the position of the weapon to move to when fired - SPRINGYBACK
    private Vector3 newDir, newDirCam; //the direction to move the object to during recoil
    private Vector3 newPosMovable; //direction to move the 'movable object'

    public float sliderTorque; //torque to rotate eg. for revolver 
    private float currentTorque;
    private float refVel; //ref to currentTorque for smooth rotation.

    RaycastHit hit; //hit packet container for most weapons... 
    GameObject flash; //muzzle flash for most weapons
    private AudioSource audioSource;
    public AudioClip[] ShootingSounds;

    private float FireTimeStamp; //time to fire in next frame

    //ActivationType (Semi auto/Automatic)
    bool automatic;

    //zoomable Weapons?? basically the bar bar
    public bool zoomable = false;
	bool fieldOf;

    //LOCKING
    public bool lockTarget = false; //used for missile launching and other real time targeting functions - 

    public string[] enemyTags;
    private GameObject target;
    public float lockDistance = 400; 
    private Vector3 lockGuiNoise = Vector3.zero;

    //TRIGGERS ALL ACTIONS
    public bool mousedown; //FALSE BY DEFAULT
    public bool mousemi; //FALSE BY DEFAULT
    public bool mouseup; //FALSE BY DEFAULT
    //NOTE: For the GUIFire, Down, Hold and Up booleans are used 
    //----------------------------------------------

    //SPREAD - WORKS WITH WEAPON SHOTGUN

    RaycastHit[] targets = new RaycastHit[10]; //max array length for explosive fire


    void Start()
    {
        //Inherent Calibrations

		if (weaponType == WeaponType.Shotgun)
		{
			bulletsIn1Shot = 10; //single spread for a shotgun
		}
		else
		{
			bulletsIn1Shot = 1; //normal firing for others
		}

        audioSource = gameObject.AddComponent<AudioSource>(); //to add the audio source to the weapon - Shooting Sound

        initFOV = Camera.main.fieldOfView; //iniitial field of view

        if (weaponType == WeaponType.Rifle || weaponType == WeaponType.GatlingGun) //For spray weapons
        {
            automatic = true;
        }

        StartCoroutine("Noises");
    }
    void Update()
    {

        if (automatic) //For action related to semi or auto
        {
            if (mousemi)
            {
                Fire();
            }

        }
        else
        {
            if (mousedown)
            {
				mousedown = false;
                Fire();
            }
        }

        if (mouseup) //for raising hands on spray weapons
        {
            mouseup = false;
            disperse = 0f; //basically return to normal calm state after spraying
        }
        
        if (zoomable) //BugFix: Added single frame scope ensure
        {
			if (Input.GetMouseButtonUp(1))
			{
                    
				 Camera.main.fieldOfView = initFOV;
			}
			
			else if (Input.GetMouseButton(1))
			{
				Camera.main.fieldOfView = initFOV - 20;
			}
        }

		//LOCKING ENGINES BELOW
        if (lockTarget)
        {
            LocateTarget();
        }

        //WEAPON ADJUSTMENT ENGINES BELOW
        if (recoil) 
        {    
			RecoilRecovery ();

        }
		if (sliderDis > 0 && MovableModel) 
		{
            Vector3 defaultPos = MovableModel.transform.parent.position;

            if (initSliderSpeed < sliderSpeed) //when the firing is initiated make the object recoil upto the recoil value and then revert back
            {
                reloadOffsetWorld = transform.TransformDirection(reloadOffset); //the offset vector3 doesn't rotate with weapon so it would be just a trail off into... somewhere...
                newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
                MovableModel.transform.position = Vector3.Lerp(newPosMovable, defaultPos, initSliderSpeed / sliderSpeed);

                initSliderSpeed = initSliderSpeed + Time.deltaTime;
            }
		}
		if (currentTorque > 0 && MovableModel) 
		{
			MovableModel.transform.Rotate(new Vector3(0, 0, currentTorque));
			currentTorque = Mathf.SmoothDamp (currentTorque, 0, ref refVel, 0.5f);
		}
        //WEAPON CONTROLS ENGINES ABOVE
    }
    public void Fire() //THE SPACE IEP - FIRE INTERFACE
    {

        if (Time.time > FireTimeStamp)
        {
            FireTimeStamp = Time.time + FireRate;

			if (weaponType == WeaponType.Shotgun)
			{
				disperse = errorLimit; 
			}

            Vector3 newBulletSpawnPos;
            Quaternion newBulletSpawnRot;

            if (BulletSpawnPoint) //have a bullet spawn point ONLY for generating bullets at a specific point, more realistic & accurate
            {
                newBulletSpawnRot = BulletSpawnPoint.transform.rotation;
                newBulletSpawnPos = BulletSpawnPoint.transform.position;
            }
            else //Still... need a Point to fire a bullet off ineffective bullet prefabs
            {
                newBulletSpawnPos = transform.position;
                newBulletSpawnRot = transform.rotation;
            }

            //START OF FIRING FUNCTIONALITIES

            if (ammoType == AmmoType.Raycast) //Hitscan - as opposed to projectile ammo type
            {

                int bulletsFiredIn1Burst = 0; //BugFix:In case of Shotgun

                for (int i = 0; i < bulletsIn1Shot; i++)  //initiate burst to null
                {
                   Vector3 randomAdd = new Vector3(Random.Range(-disperse, disperse), Random.Range(-disperse, disperse), Random.Range(-disperse, disperse)) / 100f;
                    
				   Vector3 direction = Head.transform.forward + randomAdd; //which direction to aim the raycast

                    if (Physics.Raycast(Head.transform.position, direction, out hit)) //if the raycast hits something
                    {
                        Debug.Log("Bullet has hit : " + hit.transform.name + " at " + hit.distance + "m"); //For debugging purposes

                        Debug.DrawLine(transform.position, hit.point);

                        if (weaponType == WeaponType.Shotgun) //Push on to the targets array
                        {
                            targets[bulletsFiredIn1Burst] = hit; //to equal the hit
                            bulletsFiredIn1Burst++; //push this on to the STACK
                        }


                        if (hit.transform.GetComponent<Health>())
                        {
                            hit.transform.GetComponent<Health>().ReduceHealth(Damage);
                        }

                        if (hit.rigidbody) //if the hit object moves..
                        {
                            Vector3 forceDirection = new Vector3(Force * transform.forward.x, Force * transform.forward.y, Force * transform.forward.z);
                            hit.rigidbody.AddForceAtPosition(forceDirection, hit.point); //basically add force to that direction
                        }


                        if (BulletPrefab) //if the weapon has a prefab bullet - case for a raycast + projectile weapon
                        {
                            GameObject bul = (GameObject)Instantiate(BulletPrefab, newBulletSpawnPos, newBulletSpawnRot); //Instantiate the bullet from the spawn point
                            bul.GetComponent<GenericBullet>().target = hit; //for impact visual-set the bullet prefab's hit packet (in the script) to this hit packet,
                            bul.transform.parent = transform;

                        }
                    }
                    else
                    {

                        Debug.Log("Bullet has hit : Nothing"); //Bullet didn't hit anything
                        if (BulletPrefab) //if the weapon has a prefab bullet // essentially a raycast method anyway, still similar to the above
                        {
                            GameObject bul = (GameObject)Instantiate(BulletPrefab, newBulletSpawnPos, newBulletSpawnRot); //Instantiate the bullet from the spawn point
                            bul.transform.parent = transform;
                        }
                    }

                }
            }

            if (ammoType == AmmoType.Projectile) //Populate proper explosion mechanisms
            {
                if (BulletPrefab) //A prefab is required for this condition
                {
                    GameObject bul = (GameObject)Instantiate(BulletPrefab, newBulletSpawnPos, newBulletSpawnRot);
					bul.rigidbody.AddForce(bul.transform.forward * launchForce, ForceMode.Impulse);

					//Explosive 
					if (bul.GetComponent<Explosive>())
					{
						Explosive expl = bul.GetComponent<Explosive>();
						expl.damage = Damage;
						expl.force = Force;
					}
                    if (bul.GetComponent<MissileGuidance>())
                    {
                        MissileGuidance guide = bul.GetComponent<MissileGuidance>();
                        guide.target = target;
                        guide.owner = transform;
                        guide.enemyTags = enemyTags;
                        guide.lockTarget = lockTarget;
                        guide.lockDistance = lockDistance;
                    }
                }
            }
            //END OF FIRING FUNCTIONALITIES
            if (MuzzleFlashPrefab) //if the weapon has a muzzle flash prefab
            {
                flash = (GameObject)Instantiate(MuzzleFlashPrefab, newBulletSpawnPos, newBulletSpawnRot); //instantiate the muzzle flash
                flash.transform.parent = transform; //if the weapon movess the flasg moves (rigid parent)
            }

            MovableEffect(); //visual effect above

            if (automatic == true) //build up disperse after firing for sprays
            {
                disperse = disperse + Time.deltaTime * 25f;
                disperse = Mathf.Clamp(disperse, 0, errorLimit);
            }


            if (recoil) //visual recoil affect below
            {
                initRecoilSpeed = 0.2f;
				newDirCam = Head.transform.forward + new Vector3 (0, recoilVertical / 2, 0);			//Recoil effect duration - conv recoil
			}

            if (ShootingSounds.Length > 0) //if there are any shooting sounds
            {
                audioSource.PlayOneShot(ShootingSounds[UnityEngine.Random.Range(0, ShootingSounds.Length)]); //Play a random shooting noise upon firing
            }
        }
    }

	//Targeting stuff just below

    IEnumerator Noises() //To aid with lock on stability
    {
        if (target)
        {
            lockGuiNoise = new Vector3(Random.Range(0, 4), Random.Range(0, 2), Random.Range(0, 2));
        }

        yield return new WaitForSeconds(Random.Range(0, 3) * 0.1f); // wait for a sec

        StartCoroutine("Noises"); //Interval accordingly
    }

    void OnGUI()
    {
        if (crosshairTexture) //if crosshair texture is set on the inspector
        {
            GUI.DrawTexture(new Rect((Screen.width / 2 - crosshairTexture.width / 4), (Screen.height / 2 - crosshairTexture.height / 4), crosshairTexture.width / 2, crosshairTexture.height / 2), crosshairTexture); //Draw the standard crosshair first!
        }

        if (target && lockedTexture) //if there is a target AND the target texture is filled....
        {
            if (Vector3.Dot(transform.forward, target.transform.position - transform.position) > 0) //Current forward of the vector minus th eprevious (target) if
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(target.transform.position); //for the target lock image screen point

                Rect screenRect = new Rect(0f, 0f, Screen.width, Screen.height); //locked onto screen
                if (screenRect.Contains(screenPos))
                {
                    float approach = Vector3.Distance(transform.position, target.transform.position); //calculate the distance
                    if (approach > lockDistance)
                    {
                        approach = lockDistance; //exceeding max lock distance
                    }

                    float c = (lockDistance - approach) / (lockDistance * 2) * 0.9f + 0.1f; //c = Lock on distance zoom times - the closer the more zoomed in

                    screenPos = screenPos + lockGuiNoise; //add to the position the (STABILISER) noise

                    GUI.DrawTexture(new Rect((screenPos.x - lockedTexture.width * c / 2), (Screen.height - screenPos.y - lockedTexture.height * c / 2), lockedTexture.width * c, lockedTexture.height * c), lockedTexture); //display a texture (center aligned)
                }
                else
                {
                    target = null; //in case of out of bounds
                }
            }
            else
            {
                target = null; //in case of out of bounds
            }
        }
    }
    void LocateTarget() //for target Missiles explosive script
    {
        if (!target) //if there IS no target (i.e. Yet to lock) 
        {
            if (Physics.Raycast(Head.transform.position, Head.transform.forward, out hit, lockDistance)) //raycast from the main camera
            {
                foreach (string t in enemyTags) 
                {
                    if (hit.transform.tag == t) //if the hit object is an enemy time, carry on!
                    {
                        target = hit.transform.gameObject; //fill the target (store it)
                        Debug.Log("Target Name: " + target.name);
                        break; //ding ding!
                    }
                }
            }
        }
        if (Input.GetMouseButtonDown(1)) //if the right button is pressed - update target to null
        {
            target = null;
        }
        //Lockon animations are handled in OnGUI
    }
	  //weapon adjust codes
    void MovableEffect() //Movable effect property...recoil effect
    {
        if (MovableModel) //if the weapon has a silhouette bullet model that is slides on recoil
        {
            if (sliderDis > 0) //if slider is there
            {
                initSliderSpeed = 0.2f;
                reloadOffset = new Vector3(0, 0, -sliderDis); //Backwards recoil
                reloadOffsetWorld = transform.TransformDirection(reloadOffset); //move in relation to own vector 3
                newPosMovable = MovableModel.transform.position + reloadOffsetWorld; //Add this offset to the previous position of the silhouette bullet
            }
            if (sliderTorque > 0) //if weapon has a rotatable revolving bullet mechanism
            {
				currentTorque = sliderTorque;
            }
        }
    }
    void RecoilRecovery() //slowly resetting the position during recoil
    {
        Vector3 defaultForward = transform.root.transform.forward; //get a reference of the declared transform position... (from their original)
		if (initRecoilSpeed < recoilSpeed) //0.5 less than.. 2.. loop back (used to initiate
		{
			newDirCam = Head.transform.forward + new Vector3 (0,recoilVertical/2,0); //only for the spring back
    		Head.transform.forward = Vector3.Lerp (newDirCam, defaultForward, initRecoilSpeed / recoilSpeed);
			initRecoilSpeed = initRecoilSpeed + Time.deltaTime;
		}
	}
}
