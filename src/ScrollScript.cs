/*
 * When a trigger collider tagged Scenery enters this one, moves that object right by amount world
 * units.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour {

    public float amount = 5.6f;
    
	void OnTriggerEnter2D(Collider2D other) {
	
		if (other.tag == "Scenery") {
			Vector3 position = other.transform.position;
			position.x += this.amount;
			other.transform.position = position;
		}
	}
}
