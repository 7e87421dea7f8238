using UnityEngine;

public class runner : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    {
        float moveHorizontal = 1f;
        GetComponent<Rigidbody2D>().velocity = new Vector2(moveHorizontal * 3, GetComponent<Rigidbody2D>().velocity.y);

    }
}
