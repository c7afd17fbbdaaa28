/*
 * Builds a level from a text resource under Car Parking/ whose lines each start with a type number
 * followed by space-separated numbers. olusturmap reads the lines in order. It spawns engel and
 * parkingspot copies under a new engeller object and moves the object tagged Player, with all
 * positions relative to this object.
 */
using UnityEngine;

public class MapParser : MonoBehaviour {
	public GameObject engel;
	public GameObject parkingspot;
	
	string map=string.Empty;

	
	//parking map generator
	public void olusturmap(string level){
		//Load the map from the specified filename
			TextAsset file = (TextAsset)Resources.Load("Car Parking/"+level, typeof(TextAsset));
			map = file.text;	
				
			//calculate the cube lengths
			Vector3 engelsize = engel.GetComponent<MeshFilter>().mesh.bounds.size;
			GameObject engele= new GameObject("engeller");
				
			//seperate every object line
			string[] satir = map.Split('\n');

			// Lines under three characters, such as an empty line after the last newline, are
			// skipped. Any other line must parse, or int.Parse and float.Parse throw.
			foreach (string s in satir) {
				//avoid short lines
				if(s.Length<3)
					continue;
				
				//data format bu sekilde:  type x y dw
				string[] data = s.Split(' ');
			
				//type determines the blueprint to be created
				//0=obstacle, 1=player position, 2=parkplace
				switch(int.Parse(data[0])){
				case 0:
				{
					//convert given numbers to world coordinates
					float xScale = float.Parse(data[3])/engelsize.x ;
					// data[3] is a length divided by the obstacle mesh's width, so a length of 6
					// with a 2-unit mesh gives x-scale 3; data[4] is the turn, offset by 90
					// degrees.
					float yRotation = float.Parse(data[4]) + 90;
						
					//create the structure
					GameObject c = Instantiate(engel) as GameObject;
					// The second number becomes world z and the third becomes world x.
					c.transform.position = transform.position + new Vector3(float.Parse(data[2]),0,float.Parse(data[1]));
					c.transform.rotation = Quaternion.Euler(0,yRotation,0);
					c.transform.parent=engele.transform;
					c.transform.localScale = new Vector3(xScale, c.transform.localScale.y, c.transform.localScale.z);
					break;
				}
				case 1:
				{
					//convert given numbers to world coordinates
					GameObject player = GameObject.FindGameObjectWithTag ("Player");
					player.transform.position= transform.position + new Vector3(float.Parse(data[2]),0,float.Parse(data[1]));
					player.transform.rotation = Quaternion.Euler(0,float.Parse(data[3]),0);
					break;
				}
				case 2:
				{
					//convert given numbers to world coordinates
					float yRotation = float.Parse(data[3]) + 90;
						
					//create the structure
					GameObject c = Instantiate(parkingspot) as GameObject;
					c.transform.position = transform.position + new Vector3(float.Parse(data[2]),0,float.Parse(data[1]));
					c.transform.rotation = Quaternion.Euler(0,yRotation,0);
					c.transform.parent=engele.transform;
					break;
				}
				// Unknown type numbers are ignored.
				default:
					break;
				}	
			}
			
		}
}
