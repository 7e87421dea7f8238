using UnityEngine;
using UnityEngine.UI;

public class showspeed : MonoBehaviour {
 
    public Text highScoreText;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
 
        GameObject go = GameObject.Find("train");

        move moveScript = (move)go.GetComponent(typeof(move));

        // Shows speed rounded to a whole number, as text.
        highScoreText.text = string.Empty + Mathf.Round(moveScript.speed2);

	}
}
