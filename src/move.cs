/*
 * Drives the train. It burns fuel over time, speeds up while fuel remains and slows five times
 * faster when the tank is empty, then moves the object right by speed2 each frame. The animator
 * speed rises and falls in the same way, so the animation matches the motion. A start or stop
 * sound plays when the train changes between stopped and moving. The looping drive sound starts
 * only after that clip has finished. SetGamePaused makes Update pause every playing audio source
 * and skip all movement. Unpausing plays again the sources it had paused. lolfuel lets other
 * objects refill the tank.
 */
using UnityEngine;
using UnityEngine.UI;

public class move : MonoBehaviour {
    Animator anim;
    public float speed2 = 0f;
    public float Fuel = 0F;
    private Vector2 movement;
    public float showanimspeed;
    private float addSpeed = 1f;
    private float decreaseFuel = 1f;
    public AudioClip parni_houkacka;
	public Image fuelImage;
	private float maxFuel = 30F;
    public AudioClip startSound;
    public AudioClip stopSound;
    public AudioClip driveSound;
    public AudioSource startStopSoundSource;
    /// <summary>
    /// This is set only when Update paused this source, so unpausing plays again only the sources
    /// that were playing.
    /// </summary>
    private bool startStopSoundSourcePaused;
    public AudioSource driveSoundSource;
    private bool driveSoundSourcePaused;
    public AudioSource hornSoundSource;
    private bool hornSoundSourcePaused;
    /// <summary>
    /// Starts true, so the first frame with speed above zero plays the start sound.
    /// </summary>
    public bool trainStopped = true;
    private bool gamePaused = false;
    public GoogleAnalyticsV3 googleAnalytics;


	// Use this for initialization
	void Start () {
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        anim = gameObject.GetComponent<Animator> ();
        anim.speed = 0F;
        speed2 = 0f;
        startStopSoundSource.loop = false;
        hornSoundSource.loop = false;
        hornSoundSource.clip = parni_houkacka;
        driveSoundSource.clip = driveSound;
        driveSoundSource.loop = true;

    }
	
	// Update is called once per frame

	void Update () {

        // While paused, Update returns before fuel, speed or input are touched.
        if (gamePaused)
        {
            if (startStopSoundSource.isPlaying)
            {
                startStopSoundSource.Pause();
                startStopSoundSourcePaused = true;
            }
            if (driveSoundSource.isPlaying)
            {
                driveSoundSource.Pause();
                driveSoundSourcePaused = true;
            }
            if (hornSoundSource.isPlaying)
            {
                hornSoundSource.Pause();
                hornSoundSourcePaused = true;
            }
            return;
        }
        else
        {
            if (startStopSoundSourcePaused)
            {
                startStopSoundSource.Play();
                startStopSoundSourcePaused = false;
            }
            if (driveSoundSourcePaused)
            {
                driveSoundSource.Play();
                driveSoundSourcePaused = false;
            }
            if (hornSoundSourcePaused)
            {
                hornSoundSource.Play();
                hornSoundSourcePaused = false;
            }
        }

        showanimspeed = anim.speed;

		// Fuel falls by one unit per second, so a full tank of 30 lasts 30 seconds before the
		// train starts slowing.
		Fuel -= decreaseFuel * Time.deltaTime;

		if (anim.speed < 0.0F) {
			anim.speed = 0.0F;
		}
		
		// The train gains 1 unit/s of speed per second while fuel lasts, so reaching the cap of 30
		// from rest takes 30 seconds. With no fuel, it loses 5 units/s per second.
		if (Fuel > 0.0f) {
			speed2 = speed2 + (addSpeed * Time.deltaTime);
			anim.speed = anim.speed + 0.1F * Time.deltaTime;
		} else {
			speed2 = speed2 - (addSpeed * Time.deltaTime * 5);
			anim.speed -= 0.1F * Time.deltaTime * 5;
		}

        // This clamp runs after the check above, so an empty tank stays at 0 instead of going
        // negative, and the fill image never goes below zero.
        if (Fuel < 0f)
        {
            Fuel = 0F;
        }

        //hlavní rychlost
        if (speed2 <= 0)
        {
            // The stop sound plays once, on the first frame that speed reaches zero.
            if (!trainStopped)
            {
                trainStopped = true;
                if (driveSoundSource.isPlaying)
                {
                    driveSoundSource.Stop();
                }
                startStopSoundSource.clip = stopSound;
                startStopSoundSource.Play();
            }
            speed2 = 0f;
        }
        else
        {
            if (trainStopped)
            {
                trainStopped = false;
                startStopSoundSource.clip = startSound;
                startStopSoundSource.Play();
            }
            
            // The drive loop waits until the start or stop clip has finished, because both clips
            // use startStopSoundSource.
            if (!driveSoundSource.isPlaying && !startStopSoundSource.isPlaying)
            {
                driveSoundSource.Play();
            }
        }

		// Caps speed at 30 and sets the animator to a fixed speed at the cap.
		if (speed2 >= 30F) {
			speed2 = 30F;
			anim.speed = 3.035338F;
		}

		if (fuelImage != null) {
			// Shows the fraction of a full tank, from 0 to 1. For example, 15 fuel shows half
			// full.
			fuelImage.fillAmount = Fuel / maxFuel;
		}


        // speed2 is in world units per second along the object's local x axis.
        transform.Translate(Vector3.right * speed2 * Time.deltaTime);
        
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            // A ray with zero direction returns the collider under the tapped point.
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
            
            if (hit.collider && hit.collider.tag == "Horn")
            {
                googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Button")
                    .SetEventAction("Horn"));
                if (!hornSoundSource.isPlaying)
                {
                    hornSoundSource.Play();
                }
            }
            
        }

    }

    public void SetGamePaused(bool isPaused)
    {
        gamePaused = isPaused;
    }

    public bool IsGamePaused()
    {
        return gamePaused;
    }

	//Přičte palivo
	public void lolfuel(){
	    // Refuelling is ignored while the game is paused.
	    if (gamePaused)
	    {
	        return;
	    }

		// The tank refills only when fuel is under 25. A refill sets fuel to 30, raises the
		// animator speed by 0.1 and plays the coal button's sound.
		if (Fuel < 25f) {
			
			anim.speed = anim.speed + 0.1F;
			Fuel = maxFuel;

			GameObject go = GameObject.Find("coal");
			button coalButton = (button)go.GetComponent (typeof(button));
			coalButton.playsound ();


		}

	}

    void FixedUpdate () {
	}
}
