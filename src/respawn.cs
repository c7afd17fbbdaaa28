/*
 * Moves this object to a fixed point whenever it falls below y = -50.
 */
using UnityEngine;




public class respawn : MonoBehaviour{
public respawn(){}
// Use this for initialization
void Start () {
}
void Update(){
	if (transform.position.y < -50) {
		transform.position=new Vector3 (177, 30, 352);
		
	}
	}
}
