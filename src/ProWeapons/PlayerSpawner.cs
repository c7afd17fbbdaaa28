/*
 * Spawns the player prefab once if one is set, and locks the cursor at start and on each left
 * click.
 */
using UnityEngine;
namespace ProWeapons{
	public class PlayerSpawner : MonoBehaviour {
		public GameObject prefab;

		void Start () {
			if(prefab)Object.Instantiate (prefab);
			Screen.lockCursor = true;
		}

		void Update () {
			if(Input.GetMouseButtonDown(0)){
				Screen.lockCursor = true;
			}
		}
	}
}
