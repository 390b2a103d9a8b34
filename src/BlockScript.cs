using UnityEngine;

public class BlockScript : MonoBehaviour {

	private float speed;

	private GameObject Cam;
	private MenuRun1Script CamSC;
	
	// Use this for initialization
	void Start () {
		Cam = GameObject.Find("Main Camera");
		CamSC = Cam.GetComponent<MenuRun1Script>();
	}
	
	// Update is called once per frame
	void Update () {
		speed = CamSC.Speed;
		transform.Translate(Vector3.down * speed * Time.deltaTime);

	}

	void OnMouseDown(){
		if ((CamSC.KetThuc != true) && (CamSC.DaGiveUp != true)){
			#if UNITY_ANDROID
			Handheld.Vibrate();
			#endif
			CamSC.SoundBup.Play();
			CamSC.Speed = 0;		
		}

	
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.name == "BGLooper2") {
			Vector3 temp = transform.position;
			temp.y += 45;
			transform.position = temp;

			Vector3 temp1 = transform.position;
			int random = Random.Range(0,2);
			if (random == 1){
				temp1.x = .83f;
			}
			else{
				temp1.x = -.83f;	
			}
			transform.position = temp1;
		}
	}
}
