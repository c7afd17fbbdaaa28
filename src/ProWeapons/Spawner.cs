using UnityEngine;

namespace ProWeapons
{
	public class Spawner : MonoBehaviour  //used to spawn anything - example
	{
		public GameObject prefab; //a thing to spawn...

		public int maxAmount; //maximum amount of the above thing you want to spawn, stop when reached
		public float maxInterval; //set the interval
		public float maxRadius; //random position along this radius from the spawner

		float lastSpawnTime; //take a record of the time... used in maxAmount comparison
		float tempInterval; //the previous record of time... used in maxAmount comparison

		public int count;
		public int maxScale = 1;
		void FixedUpdate () 
		{
			if (prefab)
			{
				count = GameObject.FindGameObjectsWithTag (prefab.tag).Length;
				//multiple objects are GENERALISED to prefa.tag as opposed to increamenting spawn position

				if (count < maxAmount)
				{
					if (Time.time > lastSpawnTime + tempInterval)
					{
						RandomSpawn();
					}
				}
			}
		}

		void RandomSpawn ()
		{
			lastSpawnTime = Time.time; //for maxAmount
			tempInterval = Random.Range (1.0f, maxInterval); //take an attemt at randomizing the spawn time

			Vector3 newPos = transform.position + new Vector3(Random.Range (-maxRadius, maxRadius), 0, Random.Range (-maxRadius, maxRadius)); // THIS IS WHY U NEED A PLAIN (NO TILT)
            //get a random location for the spawner attached to this script

            GameObject spawnInstance = (GameObject)Instantiate(prefab, newPos, prefab.transform.localRotation); //spawn with the prefab's own rotation

			if (maxScale > 1)
			{
				float newScale = Random.Range(1f, maxScale);
				spawnInstance.transform.localScale = new Vector3(newScale, newScale , newScale);
			}

			spawnInstance.transform.parent = transform; //make it reside inside itself, not polute the hierachy, i like clean code
		}
	}
}
