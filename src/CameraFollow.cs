/*
 * Each frame, sets this object's x to the target's x plus xOffset, leaving y and z unchanged.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	public float xOffset;
	
	void Update ()
	{
		transform.position = new Vector3 (target.position.x + xOffset, transform.position.y, transform.position.z);
	}

}
