/*
 * Hovers a rigidbody on thrusters. Each physics step, a thruster whose downward ray hits within
 * thrusterDistance pushes along its own up axis, harder as the ground gets closer. Drag is off
 * from Start and comes back once the body drops below parachuteHeight.
 */
using UnityEngine;

//this is the dronedrive script
public class Bot : MonoBehaviour
{
//the general strength of the thrusters
    public float thrusterStrength = 0;
    public float thrusterDistance = 0;
//change this to adapt to a certain weight of the drone
    public float additionalMass = 0;
    public Transform[] thrusters;
    private float tempDrag;
	public float parachuteHeight = 50.0f;

    void Start()
    {
        tempDrag = rigidbody.drag;
        rigidbody.drag = 0;
    }

    void FixedUpdate()
    {
        foreach (Transform i in thrusters)
        {

            RaycastHit hit;
            if (Physics.Raycast(i.position, i.up * -1, out hit, thrusterDistance))
            {
                Vector3 dir;
                // A hit at 2 with thrusterDistance 10 gives 0.8, or 80% strength, and a hit at the
                // limit gives 0.
                float calc = 1 - (hit.distance / thrusterDistance);
                dir = i.up * thrusterStrength * (calc);
                // Force grows with mass plus additionalMass, so heavier bodies still hover.
                dir = dir*Time.deltaTime*(rigidbody.mass+additionalMass);
                rigidbody.AddForceAtPosition(dir, i.position);
            }

        }

		if(transform.position.y < parachuteHeight){
			rigidbody.drag = tempDrag;
		}
    }
}
