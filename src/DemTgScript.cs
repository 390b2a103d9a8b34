using UnityEngine;
using UnityEngine.UI;

public class DemTgScript : MonoBehaviour {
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
		// "##.000" drops the leading zero, so 9.5 shows as "9.500" and 0.25 as ".250".
		text.text = CamSC.DemTg.ToString("##.000");
	}
}
