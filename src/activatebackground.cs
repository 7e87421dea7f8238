/*
 * Keeps one of six background objects active at a time. Each call to generateBackground picks one
 * at random that differs from the previous pick. background1 flips a toggle and calls
 * generateBackground in both branches, so every call changes the background. After each switch it
 * sets tothefuture.canActivate to true, the static flag that tothefuture checks before it allows
 * its own scenery change.
 */
using UnityEngine;

public class activatebackground : MonoBehaviour {

	/// <summary>
	/// Only the printed ON or OFF message depends on this. Both branches regenerate the background.
	/// </summary>
	bool toggle;

	public GameObject background001;
	public GameObject background002;
	public GameObject background003;
	public GameObject background004;
	public GameObject background005;
	public GameObject background006;

    public int randomBackground;
    /// <summary>
    /// Holds the last chosen index, from 1 to 6. Because Start sets it to 1, the first pick is
    /// never background001.
    /// </summary>
    public int randomBackgroundOld;

	// Use this for initialization
	void Start () {
        randomBackgroundOld = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void background1()
    {
        toggle = !toggle;
        if (toggle)
        {
            print("Toggled ON");
            generateBackground();
        }
        else
        {
            print("Toggled OFF");
            generateBackground();
        }
    }



    public void generateBackground()
    {


        // Random.Range with integer arguments excludes the upper bound, so this gives 1 to 6.
        randomBackground = Random.Range(1, 7);

        // Draws again until the value differs from the last pick. Each draw has a 5 in 6 chance of
        // ending the loop.
        while (randomBackground == randomBackgroundOld)
        {
            randomBackground = Random.Range(1, 7);
        }

        randomBackgroundOld = randomBackground;

        // Each case turns off the other five objects before it turns on the chosen one.
        switch (randomBackground)
        {
            case 1:

                background002.SetActive(false);
                background003.SetActive(false);
                background004.SetActive(false);
                background005.SetActive(false);
                background006.SetActive(false);
                background001.SetActive(true);
                break;
            
            case 2:

                background001.SetActive(false);
                background003.SetActive(false);
                background004.SetActive(false);
                background005.SetActive(false);
                background006.SetActive(false);
                background002.SetActive(true);
                break;

            case 3:

                background001.SetActive(false);
                background002.SetActive(false);
                background004.SetActive(false);
                background005.SetActive(false);
                background006.SetActive(false);
                background003.SetActive(true);
                break;


            case 4:

                background001.SetActive(false);
                background002.SetActive(false);
                background003.SetActive(false);
                background005.SetActive(false);
                background006.SetActive(false);
                background004.SetActive(true);
                break;


            case 5:

                background001.SetActive(false);
                background002.SetActive(false);
                background003.SetActive(false);
                background004.SetActive(false);
                background006.SetActive(false);
                background005.SetActive(true);
                break;


            case 6:

                background001.SetActive(false);
                background002.SetActive(false);
                background003.SetActive(false);
                background004.SetActive(false);
                background005.SetActive(false);
                background006.SetActive(true);
                break;
        }
        tothefuture.canActivate = true;
    }
}
