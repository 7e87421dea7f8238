/*
 * Handles the UI for the fuel button, the quit dialog and a web link, and watches the Escape key
 * to pause play. Each handler that needs the train finds the object named train and its move
 * component at the moment it is called. Escape freezes time, tells move the game is paused and
 * shows closeWindow. ClosePressedNo undoes those three steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class button : MonoBehaviour {
    public AudioClip prilozeni_do_kontle;
    public GameObject closeWindow;
    public GoogleAnalyticsV3 googleAnalytics;

	// Use this for initialization
	void Start () {
	
	}
	
	public void PressBla() {

        GameObject go = GameObject.Find("train");

        move moveScript = (move)go.GetComponent(typeof(move));

        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Button")
            .SetEventAction("Fuel"));

		// lolfuel ignores the press while the game is paused or while fuel is 25 or more.
		moveScript.lolfuel();
    }

    public void ClosePressedNo()
    {
        Time.timeScale = 1f;
        GameObject go = GameObject.Find("train");
        move moveScript = (move)go.GetComponent(typeof(move));
        moveScript.SetGamePaused(false);
        closeWindow.SetActive(false);
    }

    public void ClosePressedYes()
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Button")
            .SetEventAction("Quit Yes"));
        Application.Quit();
    }

    public void PressedNorsaVan()
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Button")
            .SetEventAction("studio.example"));
        Application.OpenURL("https://studio.example/");
    }

	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held, so these steps repeat for as long as
        // Escape is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.runInBackground = false;
            Time.timeScale = 0;

            GameObject go = GameObject.Find("train");
            move moveScript = (move)go.GetComponent(typeof(move));
            moveScript.SetGamePaused(true);

            closeWindow.SetActive(true);
        }
	}

    public void playsound()
    {
        // Plays this object's own AudioSource. move.lolfuel finds the object named coal and calls
        // this after a refill.
        audio.Play();
    }
	
	
}
