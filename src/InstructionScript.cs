/*
 * Moves this object 4000 units below its start. Once the camera script sets HienThiInS, it slides
 * back at 8000 units per second, arriving in about half a second.
 */
using UnityEngine;

public class InstructionScript : MonoBehaviour {

	private GameObject Cam;
	private MenuRun1Script CamSC;

	private Vector3 PosGoc;
	
	// Use this for initialization
	void Start () {
		PosGoc = transform.position;
		Vector3 temp = PosGoc;
		temp.y -= 4000;
		transform.position = temp;

		Cam = GameObject.Find("Main Camera");
		CamSC = Cam.GetComponent<MenuRun1Script>();
	}
	
	// Update is called once per frame
	void Update () {
		if(CamSC.HienThiInS == true){
			float step = 8000*Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position,PosGoc,step);
		}
	}
}
