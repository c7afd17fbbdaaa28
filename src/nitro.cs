/*
 * Pushes the root rigidbody forward every frame with a force of 0.7 times its mass, applied at
 * this object.
 */
using UnityEngine;

public class nitro : MonoBehaviour
{
private float force=500;
void Start(){
	force=transform.root.rigidbody.mass*0.7f;
}
void Update ()
{
	transform.root.rigidbody.AddForceAtPosition (transform.root.forward * force, transform.position);	
}
}
