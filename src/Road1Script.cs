/*
 * Picks one of two sprites from ChonRoad on the camera script, turns taps into tap times and
 * target speeds there, and keeps this tile placed relative to the object named "Road".
 */
using UnityEngine;

public class Road1Script : MonoBehaviour {
	private GameObject Road;
	private GameObject Cam;

	public Sprite Road1;
	public Sprite Road2;

	private MenuRun1Script CamSC;

	float temp;

	// Use this for initialization
	void Start () {
		Road = GameObject.Find("Road");
		Cam = GameObject.Find("Main Camera");
		CamSC = Cam.GetComponent<MenuRun1Script>();

		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		if (CamSC.ChonRoad == 1) {
			sprite.sprite = Road2;		
		} 
		else {
			sprite.sprite = Road1;		
		}
	}

	void OnMouseDown(){
		if ((CamSC.chuanbi == true)&&(CamSC.KetThuc != true)&&(CamSC.DaGiveUp != true)){
			CamSC.SoundStep.Play();
			if(CamSC.batdau == false){
				CamSC.batdau = true;
				CamSC.chamsau = Time.time;
				CamSC.chamtruoc = Time.time;

				
				CamSC.CanvasReady.GetComponent<Canvas> ().enabled = false;

			}
			else {
				CamSC.chamtruoc = CamSC.chamsau;
				CamSC.chamsau = Time.time;
				CamSC.speedtruoc = CamSC.speedsau;
				// Target speed is 2 divided by the seconds between the last two taps: 0.25 s apart
				// gives 8, 0.5 s gives 4.
				CamSC.speedsau = 2 / (CamSC.chamsau - CamSC.chamtruoc);
			}
			// Nang toc
			CamSC.datoi = false;			
		}
	}
	// Update is called once per frame
	void Update () {
		// Within 8 units of Road, this tile sits 6.2 above it; otherwise it snaps to 12.4 below
		// it.
		if (Mathf.Abs(transform.position.y - Road.transform.position.y) < 8){
			
			Vector3 temp = Road.transform.position;
			temp.y += 6.2f;
			transform.position = temp;
		}
		else {
			Vector3 temp = Road.transform.position;
			temp.y -= 12.4f;
			transform.position = temp;
			
		}
	}

	void OnTriggerEnter(Collider collider){
		if (collider.name == "BGLooper") {
			Vector3 temp = transform.position;
			temp.y += 18.6f;
			transform.position = temp;
			if (CamSC.KetThuc != true) {

				// Each pass through "BGLooper" before the finish adds 5 to "Met", which
				// MenuRun1Script compares with QuangDuong to end the race.
				PlayerPrefs.SetInt ("Met", PlayerPrefs.GetInt ("Met") + 5);
			}
		}
	}
}
