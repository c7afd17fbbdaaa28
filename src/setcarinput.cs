/*
 * Drives the car's WheelColliders from the messages that handleinput, the AI and the road cars
 * send: gas, brake, handbrake and setwheel; each pedal keeps its own brake torque, and a rear wheel
 * brakes with the larger. repaircar puts the dented meshes back, and applyvalues applies the saved
 * sound setting to the car's audio, also when the car starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class setcarinput : MonoBehaviour {
	public float motortorque=1500;
	public float braketorque=3000;
	public float handbraketorque=5000;
	public float maxsteer=35;
	List<MeshFilter> meshes=new List<MeshFilter>();
	List<Vector3[]> vertices=new List<Vector3[]>();
	float fren,elfreni;

	void Start () {
		foreach(carDamage d in GetComponentsInChildren<carDamage>(true)){
			foreach(MeshFilter m in d.meshes.Length>0?d.meshes:new[]{d.GetComponent<MeshFilter>()}){
				meshes.Add(m);
				vertices.Add(m.mesh.vertices);
			}
		}
		applyvalues();
	}
	bool front(WheelCollider w){
		return transform.InverseTransformPoint(w.transform.position).z>0;
	}
	public void gas(float v){
		foreach(WheelCollider w in GetComponentsInChildren<WheelCollider>())
			w.motorTorque=v*motortorque;
	}
	public void brake(float v){
		fren=v*braketorque;
		frenle();
	}
	public void handbrake(float v){
		elfreni=v*handbraketorque;
		frenle();
	}
	void frenle(){
		foreach(WheelCollider w in GetComponentsInChildren<WheelCollider>())
			w.brakeTorque=front(w)?fren:Mathf.Max(fren,elfreni);
	}
	public void setwheel(float v){
		foreach(WheelCollider w in GetComponentsInChildren<WheelCollider>())
			if(front(w)) w.steerAngle=v*maxsteer;
	}
	public void repaircar(){
		for(int i=0;i<meshes.Count;i++){
			meshes[i].mesh.vertices=vertices[i];
			meshes[i].mesh.RecalculateBounds();
		}
		foreach(carDamage d in GetComponentsInChildren<carDamage>(true))
			d.can=0;
	}
	public void applyvalues(){
		bool ses=PlayerPrefs.GetInt("sound",1)!=0;
		foreach(AudioSource a in GetComponentsInChildren<AudioSource>(true))
			a.mute=!ses;
	}
}
