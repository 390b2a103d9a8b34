using UnityEngine;

using UnityEngine.UI;

public class NewRC : MonoBehaviour {
	private GameObject Cam;
	private MenuRun1Script CamSC;

	private Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		Cam = GameObject.Find("Main Camera");
		CamSC = Cam.GetComponent<MenuRun1Script>();
	}
	
	// Update is called once per frame
	void Update () {
		if (CamSC.DaHighScore == true){
			text.text = "NEW RECORD";
			// Sin makes alpha swing between -1 and 1, blinking roughly every 0.16 s.
			text.color = new Color (text.color.r, text.color.g, text.color.b, Mathf.Sin (Time.time * 40) );
		} 
	}
}
