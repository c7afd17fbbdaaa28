/*
 * Tags a menu panel with a type id and an optional camera.
 */
using UnityEngine;

public class activable : MonoBehaviour {
	public byte type;
	public Camera cam;
}
