using UnityEngine;

using UnityEngine.UI;

public class MetScript : MonoBehaviour {
	private Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// GetInt returns 0 for a missing key, so the label reads "0 M" before any run.
		text.text = PlayerPrefs.GetInt("Met").ToString()+" M";
	}
}
