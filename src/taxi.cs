/*
 * Runs the taxi job loop. It picks a random child point, spawns a marker there and sets the
 * timemode time from the distance. Entering a marker calls yenile, which toggles varmı, pays after
 * a drop-off and picks the next point. While varmı is false, fast driving raises reputation and
 * collisions lower it.
 */
using UnityEngine;

public class taxi : MonoBehaviour,itrigger {
	public UnityEngine.UI.Text reputext;
	private Transform target;
	public GameObject koltukadam;
	public GameObject kisiprefab;
	public GameObject arrow;
	public GameObject[] kisiler;
	private Transform player;
	private bool varmı=true;
	private float reputation=1;
	public AudioClip[] guzel;
	public AudioClip[] kufur;
	private timemode time;
	void Start () {
		time = FindObjectOfType<timemode> ();
		if (target == null) {
			target=getrandom();
			Instantiate(kisiler[0],target.position,target.rotation).transform.parent=Instantiate(kisiprefab,target.position,target.rotation).transform;
		}
		player=GameObject.FindGameObjectWithTag("Player").transform;
		// The added callontrigger holds this object as trig; collisions come back through
		// ontrigger.
		player.gameObject.AddComponent<callontrigger>().trig=this;
		// The timer is the distance divided by 4, with a floor of 20: a point 120 away gives 30,
		// and one 40 away gives 20.
		time.time = Mathf.Max (20, Vector3.Distance (player.position, target.position) / 4f);
		koltukadam= player.GetComponent<CarObject> ().ark;
		if(koltukadam)
		{
			koltukadam.SetActive(false);
		}
	}
	void Update () {
		arrow.transform.position = player.transform.position;
		arrow.transform.Translate(0, 2, 0);
		arrow.transform.LookAt(target);
		// Gain is paced by the clip length. Only a frame with no clip playing, speed above 30 and
		// varmı false adds 0.1 and starts a clip.
		if(player.rigidbody.velocity.magnitude>30&&!varmı&&!Camera.main.audio.isPlaying)
		{
			Camera.main.audio.clip=guzel[Random.Range(0,guzel.Length)];
			Camera.main.audio.Play();
			reputation+=0.1f;
		}
	}
	public void yenile()
	{
		varmı=!varmı;
		target=getrandom();

		if (varmı) {
			Instantiate(kisiler[Random.Range(0,kisiler.Length)],target.position,target.rotation).transform.parent=Instantiate(kisiprefab,target.position,target.rotation).transform;
			// Pays with the time still left, before the reset below. For example, 12.5 left at
			// reputation 1.4 gives (int)17.5, which is 17.
			Money.AddMoney((int)(time.time*reputation));
			reputation+=0.2f;
		} else
			Instantiate (kisiprefab, target.position, target.rotation);
		time.time = Mathf.Max (20, Vector3.Distance (player.position, target.position) / 4f);
		if (reputext)
			reputext.text = "Reputation:" + reputation.ToString ("0.00");
		if (koltukadam) {
			// The seat figure shows only while varmı is false.
			koltukadam.SetActive(!varmı);
		}
	}
	/// <summary>
	/// This object's children serve as the pickup and drop-off points.
	/// </summary>
	private Transform getrandom() {
		return transform.GetChild (Random.Range (0, transform.childCount));
	}
	public void ontrigger(Collision col){
		if(!varmı&&!Camera.main.audio.isPlaying)
		{
			Camera.main.audio.clip=kufur[0];
			Camera.main.audio.Play();
			// Each hit while varmı is false costs 0.2, with a floor of 0.5. A clip that is already
			// playing blocks both the sound and the penalty.
			reputation=Mathf.Max(0.5f,reputation-0.2f);
		}
	}
}
