/*
 * Sets this object's UI Image sprite every frame from the "Sound" preference, SpriteS when it is 0
 * and SpriteNoS otherwise. It does this only while the camera script's chuanbi flag is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour {
	public Sprite SpriteNoS;
	public Sprite SpriteS;

	private GameObject Cam;
	private MenuRun1Script CamSC;

	// Use this for initialization
	void Start () {
		Cam = GameObject.Find("Main Camera");
		CamSC = Cam.GetComponent<MenuRun1Script>();
	}
	
	// Update is called once per frame
	void Update () {
		if (CamSC.chuanbi != true){
			if (PlayerPrefs.GetInt ("Sound") == 0) {
				Image gtemp = GetComponent<Image> ();
				gtemp.sprite = SpriteS;
			} 
			else {
				Image gtemp = GetComponent<Image> ();
				gtemp.sprite = SpriteNoS;
			}
		}
	}
}
