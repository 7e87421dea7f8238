/*
 * Shows a tappable control only while the train goes faster than 25. When the control is tapped,
 * it switches the scenery to a new random one of six sets. The switch sets the train's fuel to
 * zero, plays a charge sound and logs the tap, so the train then slows and the control hides again
 * once speed falls. canActivate is a static flag shared with activatebackground, which also sets
 * it true. changeBackground sets it true at its end. Start picks a first scenery before the first
 * frame.
 */
using UnityEngine;

public class tothefuture : MonoBehaviour {

	public Animator animator;
	public Animator anim;
    public Renderer rend;
	/// <summary>
	/// True only on frames when speed is above 25. Taps are ignored on other frames.
	/// </summary>
	bool future;

    public int randomBackground;
    public int randomBackgroundOld;

	public GameObject scenery1;
	public GameObject scenery2;
	public GameObject scenery3;
	public GameObject scenery4;
	public GameObject scenery5;
	public GameObject scenery6;

	public AudioSource fullcharge;

	bool toggle;

	public static bool canActivate;
    public GoogleAnalyticsV3 googleAnalytics;

	// Use this for initialization
	void Start () {
	    canActivate = true;
		rend = GetComponent<Renderer>();
        
		// Zero is outside the range of 1 to 6, so the first pick can be any scenery.
		randomBackgroundOld = 0;
		changeBackground ();
	
	}
	
	// Update is called once per frame
	void Update () {

		GameObject go = GameObject.Find("train");
		move moveScript = (move)go.GetComponent(typeof(move));
        // The visibility check runs before the pause check, so the control still appears and hides
        // while the game is paused.
        if (moveScript.speed2 > 25f)
        {
			rend.enabled = true;
            animator.enabled = true;
            future = true;

        }
        else
        {
            animator.enabled = false;
            rend.enabled = false;
            future = false;
        }
        
	    if (moveScript.IsGamePaused())
	    {
	        return;
	    }


        // future comes from this frame's speed check, so a tap counts only while the control is
        // shown.
        if (Input.GetMouseButtonDown(0) && future) {

            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPos = new Vector2(wp.x, wp.y);
			RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

			if (hit.collider && hit.collider.tag == "future" && canActivate) {
                googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Button")
                    .SetEventAction("Change background"));
				canActivate = false;
				fullcharge.Play();
				// With no fuel, move.Update starts slowing the train on its next frame.
				moveScript.Fuel = 0;
				changeBackground();
			}
	    }

	}
    
   	public void changeBackground() {
        
        // Integer Random.Range excludes 7, so this gives 1 to 6. The loop draws again until the
        // value differs from the last scenery.
        randomBackground = Random.Range(1, 7);
        
		while (randomBackground == randomBackgroundOld) {
			randomBackground = Random.Range(1, 7);
		}

        randomBackgroundOld = randomBackground;

		// Only the train's x is used. The ground pieces below are always placed at y -2.
		Vector3 trainPosition = GameObject.Find("train").transform.position;
		trainPosition.y = 0f;

		// The second ground piece is placed this far ahead of the train. For example, a train at x
		// 100 puts ground N-1 at 104 and N-2 at 131.3.
		float secondGroundOffset = 31.30f;

        switch (randomBackground)
        {

            // Each case turns on its set first, because GameObject.Find returns only active
            // objects and must find that set's ground pieces. It then hides the other five sets
            // and logs the scenery as a screen.
            case 1:
				scenery1.SetActive (true);
				GameObject.Find ("ground1-1").transform.position = new Vector3 (trainPosition.x + 4f, -2f, 0);
				GameObject.Find ("ground1-2").transform.position = new Vector3 (trainPosition.x + secondGroundOffset, -2f, 0);
				scenery2.SetActive (false);
				scenery3.SetActive (false);
				scenery4.SetActive (false);
				scenery5.SetActive (false);
				scenery6.SetActive (false);
                googleAnalytics.LogScreen("Scenery 1");
                break;

            case 2:
				scenery2.SetActive (true);
				GameObject.Find ("ground2-1").transform.position = new Vector3 (trainPosition.x + 4f, -2f, 0);
				GameObject.Find ("ground2-2").transform.position = new Vector3 (trainPosition.x + secondGroundOffset, -2f, 0);
				scenery1.SetActive (false);
				scenery3.SetActive (false);
				scenery4.SetActive (false);
				scenery5.SetActive (false);
				scenery6.SetActive (false);
                googleAnalytics.LogScreen("Scenery 2");
                break;

            case 3:
				scenery3.SetActive (true);
				GameObject.Find ("ground3-1").transform.position = new Vector3 (trainPosition.x + 4f, -2f, 0);
				GameObject.Find ("ground3-2").transform.position = new Vector3 (trainPosition.x + secondGroundOffset, -2f, 0);
				scenery1.SetActive (false);
				scenery2.SetActive (false);
				scenery4.SetActive (false);
				scenery5.SetActive (false);
				scenery6.SetActive (false);
                googleAnalytics.LogScreen("Scenery 3");
                break;


            case 4:
				scenery4.SetActive (true);
				GameObject.Find ("ground4-1").transform.position = new Vector3 (trainPosition.x + 4f, -2f, 0);
				GameObject.Find ("ground4-2").transform.position = new Vector3 (trainPosition.x + secondGroundOffset, -2f, 0);
				scenery1.SetActive (false);
				scenery2.SetActive (false);
				scenery3.SetActive (false);
				scenery5.SetActive (false);
				scenery6.SetActive (false);
                googleAnalytics.LogScreen("Scenery 4");
                break;


            case 5:
				scenery5.SetActive (true);
				GameObject.Find ("ground5-1").transform.position = new Vector3 (trainPosition.x + 4f, -2f, 0);
				GameObject.Find ("ground5-2").transform.position = new Vector3 (trainPosition.x + secondGroundOffset, -2f, 0);
				scenery1.SetActive (false);
				scenery2.SetActive (false);
				scenery3.SetActive (false);
				scenery4.SetActive (false);
				scenery6.SetActive (false);
                googleAnalytics.LogScreen("Scenery 5");
                break;


            case 6:
				scenery6.SetActive (true);
				GameObject.Find ("ground6-1").transform.position = new Vector3 (trainPosition.x + 4f, -2f, 0);
				GameObject.Find ("ground6-2").transform.position = new Vector3 (trainPosition.x + secondGroundOffset, -2f, 0);
				scenery1.SetActive (false);
				scenery2.SetActive (false);
				scenery3.SetActive (false);
				scenery4.SetActive (false);
				scenery5.SetActive (false);
                googleAnalytics.LogScreen("Scenery 6");
                break;
        }
		canActivate = true;


    }

	private void loadSprite() {

		
	}
}
