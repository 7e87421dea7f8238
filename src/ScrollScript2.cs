/*
 * Scrolls a set of background objects left at scrollSpeed units per second and moves forward any
 * background that has passed the camera's left edge. Each physics step reads the main camera's
 * left world edge again, so the wrap point follows a moving camera.
 */
using UnityEngine;

public class ScrollScript2 : MonoBehaviour {

    public GameObject[] backgrounds;
    public float scrollSpeed = 3f;
    public float backgroundWidth = 30f;
    public float cameraLeftBounds;
    public Camera cam;

    void Start()
    {
        cam = Camera.main;
        cameraLeftBounds = cam.ViewportToWorldPoint(Vector3.zero).x;

    }

    void FixedUpdate()
    {
        cameraLeftBounds = cam.ViewportToWorldPoint(Vector3.zero).x;

        foreach (var background in backgrounds)
        {
            // Center plus half the width is the right edge. With width 30 and a left bound of 0, a
            // background centered at -16 has its right edge at -1, so it jumps 60 to x 44.
            if (background.transform.position.x + (backgroundWidth / 2) < cameraLeftBounds)
            {
                // Background is off screen, move to right of next background
                background.transform.position = new Vector3(background.transform.position.x + (backgroundWidth * 2), background.transform.position.y, background.transform.position.z);
            }
            // Scroll backgrounds
            background.transform.position = new Vector3(background.transform.position.x - scrollSpeed * Time.deltaTime, background.transform.position.y, background.transform.position.z);
        }
    }
    void Update()
    {

    }
}
