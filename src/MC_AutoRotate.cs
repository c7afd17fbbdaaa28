/*
 * Spins the object about world axes by rotation degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class MC_AutoRotate : MonoBehaviour {
		public Vector3 rotation;
		
		
		//works like it's name.:D
		void Update () {
				transform.Rotate(rotation * Time.deltaTime, Space.World);
		}
}
