/*
 * Breaks an object apart: at Start it spawns amount BlastPiece copies near itself with random
 * sizes and hands them damage and half of speed. It then pushes them outward with an explosion
 * impulse and removes itself after lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explode : MonoBehaviour {
	public GameObject BlastPiece;
	public int amount;
	public float scale;
	public float force;
	public float lifetime = 3f;
	public bool autoDestroyPieces = true;
	
	[HideInInspector]
	public int damage;
	[HideInInspector]
	public Vector3 speed = Vector3.zero;
	
	List<GameObject> pieces = new List<GameObject>();
	
	void Start () {
		if(BlastPiece){
			for (int i = 0;i<amount;i++ ){
				float sca = Random.Range (scale/3,scale);
				// With int arguments Random.Range leaves out the maximum, so offsets are whole
				// units from -2 to 1.
				var go = (GameObject)Instantiate (BlastPiece,transform.position+(new Vector3(Random.Range(-2,2),Random.Range(-2,2),Random.Range(-2,2))),Quaternion.identity);
				go.transform.localScale = new Vector3(sca,sca,sca);
				if(go.rigidbody)go.rigidbody.velocity = speed/2;
				if(go.GetComponent<Explosive>())go.GetComponent<Explosive>().damage = damage;
				pieces.Add (go);
				// Pieces go after 5 seconds, whatever lifetime is.
				if(autoDestroyPieces)Destroy (go,5);
			}
		}
		for(int i = 0;i<pieces.Count;i++){
			if(pieces[i].rigidbody){
				// Radius 10, with no upward lift.
				pieces[i].rigidbody.AddExplosionForce(force,transform.position,10,0,ForceMode.Impulse);
			}
		}
		Destroy (gameObject,lifetime);

	}
}
