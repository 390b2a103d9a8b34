using UnityEngine;

public class RoadScript : MonoBehaviour {

	private GameObject Cam;
	private MenuRun1Script CamSC;

	// Use this for initialization
	void Start () {
		Cam = GameObject.Find("Main Camera");
		CamSC = Cam.GetComponent<MenuRun1Script>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.down * CamSC.Speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider collider){
		if (collider.name == "BGLooper") {
			// Jumps three tiles (3 × 6.2 = 18.6) ahead; only the tiles count metres.
			Vector3 temp = transform.position;
			temp.y += 18.6f;
			transform.position = temp;
		}
	}
}
