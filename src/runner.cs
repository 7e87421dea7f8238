/*
 * Each frame, sets the Rigidbody2D's horizontal velocity to 3 and keeps its vertical velocity.
 */
using UnityEngine;

public class runner : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(3, GetComponent<Rigidbody2D>().velocity.y);

    }
}
