/*
 * Spins the object each frame at rotateSpeed degrees per second on each axis, in the chosen space.
 */
using UnityEngine;

public class Cyvotor_RotateObject : MonoBehaviour {
	public Vector3 rotateSpeed;
	public Space space=Space.Self;
	
	void Start () {
		
	}
	
	void Update () {
		transform.Rotate(rotateSpeed*Time.deltaTime,space);
	}
}
