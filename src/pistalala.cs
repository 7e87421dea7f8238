/*
 * Plays a one-shot sound when the player taps an object tagged pistalka, and logs the tap to
 * analytics. Each frame it finds the train's move component and does nothing while the game is
 * paused.
 */
using UnityEngine;

public class pistalala : MonoBehaviour {
	public AudioSource pistalka;
    public AudioClip pistala;
    public GoogleAnalyticsV3 googleAnalytics;

	// Use this for initialization
	void Start () {
		pistalka.loop = false;
        pistalka.clip = pistala;

	}
	
	// Update is called once per frame
	void Update () {

        GameObject go = GameObject.Find("train");

        move moveScript = (move)go.GetComponent(typeof(move));

        if (moveScript.IsGamePaused())
        {
            return;
        }
        

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
            
            if (hit.collider && hit.collider.tag == "pistalka")
            {
                googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Button")
                    .SetEventAction("pistalka"));
                // A tap while the sound is still playing is logged but does not restart the sound.
                if (!pistalka.isPlaying)
                {
                    pistalka.Play();
                }
            }
            
        }

	}

}
