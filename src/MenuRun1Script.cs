/*
 * Runs the race from the main camera, which other scripts find by name and read or write through
 * its public fields. Awake and Start seed saved preferences and default best times, pick a road,
 * and set up audio and canvases; a distance button then sets QuangDuong and chuanbi. Road taps in
 * Road1Script set batdau and write tap times and target speeds here, while Update times the run
 * and ramps or brakes the shared Speed. The race ends when the stored "Met" counter reaches
 * QuangDuong or the player gives up; Update then checks for a record and, after retry, fades music
 * before reloading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

using GooglePlayGames;


public class MenuRun1Script : MonoBehaviour {
	/// <summary>
	/// Filled in Start from this object's AudioSource components; fixed indices 0 to 6 assign the
	/// sound fields, so component order on the object decides which clip each field plays.
	/// </summary>
	AudioSource[] Au;
	
	// Khai bao am thanh
	public AudioSource SoundEdm;
	public AudioSource SoundStep;
	public AudioSource SoundHS;
	public AudioSource SoundNoHS;
	public AudioSource SoundBup;
	public AudioSource SoundClick;
	public AudioSource SoundOh;


	private Canvas CanvasStart;
	private Canvas CanvasGO;
	private Canvas CanvasExit;
	private Canvas CanvasGuide;
	public Canvas CanvasReady;
	public Canvas CanvasGiveUp;

	public int TrangThai;

	/// <summary>
	/// Race distance chosen by the distance buttons; it also forms the best-time key, e.g. 200
	/// gives "HS200".
	/// </summary>
	public int QuangDuong;
	/// <summary>
	/// Elapsed race seconds, recomputed each frame from TgBatdau until KetThuc turns true; lower is
	/// better.
	/// </summary>
	public float DemTg;
	public float TgBatdau;
	/// <summary>
	/// Makes TgBatdau get captured only once, on the first frame where batdau and chuanbi are both
	/// true.
	/// </summary>
	private bool KTBatDau = false;

	/// <summary>
	/// Scroll speed that other scripts read each frame; at 0 they stop moving.
	/// </summary>
	public float Speed;
	/// <summary>
	/// chamtruoc and chamsau hold the previous and latest tap times; speedtruoc and speedsau hold
	/// the target speeds Road1Script derives from tap intervals.
	/// </summary>
	public float chamtruoc;
	public float chamsau;
	public float speedsau;
	public float speedtruoc;

	public bool batdau = false;

	public float Dem;
	/// <summary>
	/// Set once Speed crosses speedsau; while true, Update brakes Speed instead of ramping it,
	/// until the next tap clears it.
	/// </summary>
	public bool datoi;

	public bool HienThiInS = false;

	/// <summary>
	/// Set by a distance button; road taps count only after it is true.
	/// </summary>
	public bool chuanbi = false;

	public bool behon;
	public bool lonhon;

	public bool KetThuc = false;
	/// <summary>
	/// Makes the game-over block in Update run once.
	/// </summary>
	public bool KTKetThuc;

	public bool DaHighScore = false;


	public float KTGiveUp;
	public bool DaGiveUp;

	public int ChonRoad;

	public bool DaClickRePlay = false;

	//////////////////////////////ShareScript
	private string subject ="Running Machine";
	
	
	private string body ="yeah. I've beat Usain Bolt 100m Word Record. Can U beat me? https://play.google.com/store/apps/details?id=APP_PACKAGE_ID  https://itunes.apple.com/app/idAPP_STORE_ID";

	/// <summary>
	/// Awake runs before Start on other objects, so "Sound" and "SoLanPlay" exist before they are
	/// read. SoLanPlay counts scene loads, starting at 1. ChonRoad is 0 or 1 because the int
	/// Random.Range upper bound is exclusive.
	/// </summary>
	void Awake() {
		if(!PlayerPrefs.HasKey("Sound")){
			PlayerPrefs.SetInt("Sound",1);
		}
		if (!PlayerPrefs.HasKey("SoLanPlay")) {
			PlayerPrefs.SetInt ("SoLanPlay", 1);
		}
		else {
			PlayerPrefs.SetInt ("SoLanPlay", (PlayerPrefs.GetInt ("SoLanPlay") + 1));
		}
		ChonRoad = Random.Range(0,2);
		
	}
	
	// Use this for initialization
	void Start () {

		// Every fourth scene load (SoLanPlay 4, 8, 12) shows an interstitial; all others show a
		// banner.
		if ((PlayerPrefs.GetInt ("SoLanPlay")) % 4 == 0) {		
			AdmobMIRETRA_Interstitial._showInterstitial();
		}
		else {
			AdmobMIRETRA._showBanner();
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Au = GetComponents<AudioSource> ();
		SoundEdm = Au [0];
		SoundStep = Au [1];
		SoundNoHS = Au [2];
		SoundHS = Au [3];
		SoundBup = Au [4];
		SoundClick = Au [5];
		SoundOh = Au [6];
		// Sound 1 means on: music starts at 0.02 volume, otherwise muted.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			SoundEdm.volume = 0.02f;			
		} 
		else {
			SoundEdm.volume = 0;			
		}

		// Unset best times default to 999999 seconds, so any finished run beats them.
		if(!PlayerPrefs.HasKey("HS100")){
			PlayerPrefs.SetFloat("HS100",999999);
		}
		if(!PlayerPrefs.HasKey("HS200")){
			PlayerPrefs.SetFloat("HS200",999999);
		}
		if(!PlayerPrefs.HasKey("HS1500")){
			PlayerPrefs.SetFloat("HS1500",999999);
		}
		if(!PlayerPrefs.HasKey("HS30000")){
			PlayerPrefs.SetFloat("HS30000",999999);
		}


		// "Met" lives in PlayerPrefs, so it is reset to 0 on each load to keep distance from
		// carrying over between runs.
		QuangDuong = 100;
		PlayerPrefs.SetInt("Met",0);
		chamsau = 0;
		chamtruoc = 0;
		Speed = 0;

		CanvasStart = GameObject.Find ("CanvasStart").GetComponent<Canvas>();
		CanvasStart.GetComponent<Canvas> ().enabled = true;

		CanvasGO = GameObject.Find ("CanvasGO").GetComponent<Canvas>();
		CanvasGO.GetComponent<Canvas> ().enabled = false;

		CanvasExit = GameObject.Find ("CanvasExit").GetComponent<Canvas>();
		CanvasExit.GetComponent<Canvas> ().enabled = false;

		CanvasReady = GameObject.Find ("CanvasReady").GetComponent<Canvas>();
		CanvasReady.GetComponent<Canvas> ().enabled = false;

		CanvasGuide = GameObject.Find ("CanvasGuide").GetComponent<Canvas>();
		CanvasGuide.GetComponent<Canvas> ().enabled = false;

		CanvasGiveUp = GameObject.Find ("CanvasGiveUp").GetComponent<Canvas>();
		CanvasGiveUp.GetComponent<Canvas> ().enabled = false;

		PlayGamesPlatform.Activate();
		// The sign-in result is only logged; nothing here waits on it.
		Social.localUser.Authenticate((bool success) =>{
			if (success) {
				Debug.Log ("You've successfully logged in");
			}
			else {
				Debug.Log ("Login failed for some reason");	
			}
		});

	}

	// Check ChamSau
	// Update is called once per frame
	void Update () {
		



		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (CanvasExit.GetComponent<Canvas> ().enabled != true){
				CanvasExit.GetComponent<Canvas> ().enabled = true;
				
			}
			else{
				CanvasExit.GetComponent<Canvas> ().enabled = false;
				
			}
			
		}





		// During a race, more than 3 seconds since the last tap shows the give-up dialog.
		if (batdau == true && KetThuc != true && (Time.time - chamsau) > 3){
			CanvasGiveUp.GetComponent<Canvas> ().enabled = true;
		} 

		// After the finish and before retry, music rises 0.001 per frame up to 0.2; from 0.02 that
		// is 180 frames, about 3 seconds at 60 fps.
		if ((KetThuc == true)&&(DaClickRePlay == false)&&(PlayerPrefs.GetInt("Sound") == 1)){
			if (SoundEdm.volume < 0.2f){
				SoundEdm.volume += 0.001f;
			}
		}

		if ((DaGiveUp == true)&&(DaClickRePlay == false)&&(PlayerPrefs.GetInt("Sound") == 1)){
			if (SoundEdm.volume < 0.2f){
				SoundEdm.volume += 0.001f;
			}
		}

		// After retry, music falls 0.002 per frame, and the scene reloads once it is at or below
		// 0.002; from 0.2 this takes about 100 frames.
		if (DaClickRePlay == true){
			if (SoundEdm.volume > 0){
				SoundEdm.volume -= 0.002f;
			}
			if (SoundEdm.volume <= 0.002f){
				
				SceneManager.LoadScene("run1");
			}
		}

		// Game over shows only after the braking below has brought Speed to exactly 0.
		if ((KetThuc == true)&&(KTKetThuc != true)&&(Speed == 0)){
			CanvasGO.GetComponent<Canvas> ().enabled = true;
			KTKetThuc = true;

			// A time lower than the stored best is a record; e.g. stored 999999 and DemTg 14.2
			// sets HS100 to 14.2.
			if (PlayerPrefs.GetFloat("HS"+QuangDuong.ToString()) > DemTg){
				DaHighScore = true;
				SoundHS.Play ();
				PlayerPrefs.SetFloat("HS"+QuangDuong.ToString(),DemTg);

				// Scores are sent as milliseconds in longs: 14.2 s becomes 14200. All four
				// distances are sent, including unset ones at 999999000.
				long n100,n200,n1500,n30000;
				n100 = (long)(1000 * PlayerPrefs.GetFloat("HS100"));
				n200 = (long)(1000 * PlayerPrefs.GetFloat("HS200"));
				n1500 = (long)(1000 * PlayerPrefs.GetFloat("HS1500"));
				n30000 = (long)(1000 * PlayerPrefs.GetFloat("HS30000"));

				Social.ReportScore (n100, "LEADERBOARD_ID_100", (bool success) => {
					// handle success or failure
				});
				Social.ReportScore (n200, "LEADERBOARD_ID_200", (bool success) => {
					// handle success or failure
				});
				Social.ReportScore (n1500, "LEADERBOARD_ID_1500", (bool success) => {
					// handle success or failure
				});
				Social.ReportScore (n30000, "LEADERBOARD_ID_30000", (bool success) => {
					// handle success or failure
				});


				// Opens only the leaderboard for the distance just run.
				if (QuangDuong == 100){
					PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_100");
				}
				else if (QuangDuong == 200){
					PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_200");
				}
				else if (QuangDuong == 1500){
					PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_1500");
				}
				else if (QuangDuong == 30000){
					PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_30000");
				}


			}
			else {
				SoundNoHS.Play ();
			}

		}
		
		// Equality can be reached because Met grows in steps of 5 and every distance is a multiple
		// of 5. Vibrate repeats every frame from here until the game-over block sets KTKetThuc.
		if (PlayerPrefs.GetInt("Met") == QuangDuong){
			if (KTKetThuc != true) {

				KetThuc = true;
				Handheld.Vibrate();
				
			}
			
		}




		// The start time is taken on the first frame after the first road tap.
		if (batdau == true && KTBatDau != true && chuanbi == true){
			KTBatDau = true;
			TgBatdau = Time.time;
		}

		if (chuanbi == true && batdau == true && KetThuc != true){
			DemTg = Time.time - TgBatdau;
		}

		// After the finish, speeds above 1.5 become Speed^0.99 each frame (10 gives about 9.77).
		// Lower speeds lose 0.02 per frame, and anything under 0.1 snaps to 0 so the game-over
		// check can fire.
		if (KetThuc == true){
			if (Speed > 1.5f){
				Speed = Mathf.Pow(Speed,0.99f);
			}
			else if(Speed >= 0.02f){
				Speed -= 0.02f;
			}
			if (Speed < 0.1f){
				Speed = 0;
			}
		}

		// Braking uses Speed^0.96 above 1.5 (10 gives about 9.12), then steps of 0.2, then 0.
		if (batdau == true && KetThuc != true){

				// Tang toc medthod	
				if (datoi == true){
					if (Speed > 1.5f){
						Speed = Mathf.Pow(Speed,0.96f);
					}
					else if(Speed >= .2f){
						Speed -= .2f;
					}
					else if (Speed < .2f){
						Speed = 0;
					}
				}
				else {
					// Otherwise Speed moves 0.3 per frame toward speedsau and sets datoi when it
					// passes it. For example, 7.0 toward 8 goes 7.3, 7.6, 7.9, then 8.2, which
					// sets datoi.
					if (speedsau > speedtruoc) {
						if (Speed <= speedsau){
							Speed += 0.3f;
							if (Speed > speedsau){
								datoi = true;
							}
						}
						else {
							Speed -= 0.3f;
							if (Speed < speedsau){
								datoi = true;
							}
						}
					}
					else if (Speed > speedsau) {
						Speed -= 0.3f;
						if (Speed < speedsau){
							datoi = true;
						}
					}
					else {
						Speed += 0.3f;
						if (Speed > speedsau){
							datoi = true;
						}
					}
				}

		}
		
	}


	/// <summary>
	/// Only sets the flag; Update fades the music and reloads the scene.
	/// </summary>
	public void onRetry(){
		SoundClick.Play();
		DaClickRePlay = true;
		

	}

	/// <summary>
	/// Opening the guide sets HienThiInS, which slides InstructionScript's panel into view; closing
	/// the guide leaves the flag true.
	/// </summary>
	public void onInstruction(){


		if (CanvasGuide.GetComponent<Canvas> ().enabled != true){
			CanvasGuide.GetComponent<Canvas> ().enabled = true;
			HienThiInS = true;
			
		}
		else{
			CanvasGuide.GetComponent<Canvas> ().enabled = false;
			
		}



	}

	/// <summary>
	/// Toggles the stored "Sound" flag and the music volume together; ButtonSound reads the same
	/// key to pick its icon.
	/// </summary>
	public void onSound(){
		SoundClick.Play();
		if (PlayerPrefs.GetInt("Sound") == 1){
			PlayerPrefs.SetInt("Sound",0);
			SoundEdm.volume = 0;
			
		}
		else{
			SoundEdm.volume = 0.02f;	
			PlayerPrefs.SetInt("Sound",1);
		}
		
	}

	/// <summary>
	/// Shows the game-over canvas directly and sets DaGiveUp, which blocks road and block taps and
	/// starts the music rise in Update. It does not set KetThuc, so the record block does not run
	/// from here.
	/// </summary>
	public void onGiveUp(){
		
		SoundClick.Play();
		SoundOh.Play();

		CanvasGO.GetComponent<Canvas> ().enabled = true;
		DaGiveUp = true;




	}

	/// <summary>
	/// Each distance button hides the start and guide canvases, sets QuangDuong and chuanbi, and
	/// shows the ready canvas; timing waits for the first road tap.
	/// </summary>
	public void on100(){
		SoundClick.Play();
		CanvasStart.GetComponent<Canvas>().enabled = false;
		CanvasGuide.GetComponent<Canvas> ().enabled = false;

		QuangDuong = 100;
		chuanbi = true;
		CanvasReady.GetComponent<Canvas> ().enabled = true;

			
			
		
	}

	public void on200(){
		SoundClick.Play();
		CanvasGuide.GetComponent<Canvas> ().enabled = false;

		CanvasStart.GetComponent<Canvas>().enabled = false;
		QuangDuong = 200;
		chuanbi = true;
		CanvasReady.GetComponent<Canvas> ().enabled = true;

		
	}

	public void on1500(){
		SoundClick.Play();
		CanvasGuide.GetComponent<Canvas> ().enabled = false;

		CanvasStart.GetComponent<Canvas>().enabled = false;
		QuangDuong = 1500;
		chuanbi = true;
		CanvasReady.GetComponent<Canvas> ().enabled = true;

		
	}

	public void on30000(){
		SoundClick.Play();
		CanvasGuide.GetComponent<Canvas> ().enabled = false;

		CanvasStart.GetComponent<Canvas>().enabled = false;
		QuangDuong = 30000;
		chuanbi = true;
		CanvasReady.GetComponent<Canvas> ().enabled = true;

		
	}

	public void onHomeClick(){
		SoundClick.Play();
		CanvasExit.GetComponent<Canvas> ().enabled = true;

	}

	public void onYESClick(){
		SoundClick.Play();
		Application.Quit ();
	}

	public void onNOClick(){
		SoundClick.Play();
		CanvasExit.GetComponent<Canvas> ().enabled = false;

	}

	public void onShare(){
		StartCoroutine( ShareAndroidText() );
	}
	
	public void onRate(){
		Application.OpenURL("market://details?id=APP_PACKAGE_ID");
		
	}

	/// <summary>
	/// Resends all four stored best times in milliseconds, then opens the general leaderboard view.
	/// </summary>
	public void onTop(){
		long n100,n200,n1500,n30000;
		n100 = (long)(1000 * PlayerPrefs.GetFloat("HS100"));
		n200 = (long)(1000 * PlayerPrefs.GetFloat("HS200"));
		n1500 = (long)(1000 * PlayerPrefs.GetFloat("HS1500"));
		n30000 = (long)(1000 * PlayerPrefs.GetFloat("HS30000"));

		Social.ReportScore (n100, "LEADERBOARD_ID_100", (bool success) => {
			// handle success or failure
		});
		Social.ReportScore (n200, "LEADERBOARD_ID_200", (bool success) => {
			// handle success or failure
		});
		Social.ReportScore (n1500, "LEADERBOARD_ID_1500", (bool success) => {
			// handle success or failure
		});
		Social.ReportScore (n30000, "LEADERBOARD_ID_30000", (bool success) => {
			// handle success or failure
		});

		Social.ShowLeaderboardUI();

        
        }

    /// <summary>
    /// Reports each achievement whose stored best time, in seconds, is at or under its limit; the
    /// 999999 defaults meet none.
    /// </summary>
    public void onArchive(){
		if (PlayerPrefs.GetFloat ("HS100") <= 12) {
			Social.ReportProgress ("ACHIEVEMENT_ID_100_12", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS100") <= 9) {
			Social.ReportProgress ("ACHIEVEMENT_ID_100_9", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS200") <= 26) {
			Social.ReportProgress ("ACHIEVEMENT_ID_200_26", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS200") <= 20) {
			Social.ReportProgress ("ACHIEVEMENT_ID_200_20", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS1500") <= 200) {
			Social.ReportProgress ("ACHIEVEMENT_ID_1500_200", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS1500") <= 160) {
			Social.ReportProgress ("ACHIEVEMENT_ID_1500_160", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS30000") <= 6000) {
			Social.ReportProgress ("ACHIEVEMENT_ID_30000_6000", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		if (PlayerPrefs.GetFloat ("HS30000") <= 5000) {
			Social.ReportProgress ("ACHIEVEMENT_ID_30000_5000", 100.0, (bool success) => {
				// handle success or failure
			});
		}

		Social.ShowAchievementsUI();
		
	}



	/// <summary>
	/// Waits for the end of the frame, builds an Android ACTION_SEND plain-text intent carrying
	/// subject and body, and starts it through a chooser on Unity's current activity.
	/// </summary>
	private IEnumerator ShareAndroidText()
	{
		yield return new WaitForEndOfFrame();
		
		//Create intent for action send
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		//put text and subject extra
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
		
		//call createChooser method of activity class
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", jChooser);
	}

}
