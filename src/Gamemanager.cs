/*
 * Runs one gameplay scene. On start it applies the saved sound setting, enables a shared level
 * object plus the one matching GUIManager.levelnum, and hides the banner. Each frame it polls the
 * static result flags on CarScript. Once one is set, it clears both, swaps panels and schedules
 * the fail or complete screen by name. GamePAnel is used by index: 1 is shown on pause, 2 on fail,
 * 3 on complete and 4 while a result is pending, while 0 and 5 are hidden. Pause, fail and
 * complete nearly freeze time and start a coroutine that requests an advert; Restart, Home and
 * nextlevel set time scale back to 1 before loading a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Gamemanager: MonoBehaviour
{
	public Text texname;
	public GameObject[] levels, GamePAnel;
	/// <summary>
	/// Static, so the value set here survives the scene load into MainMenu.
	/// </summary>
	public static bool nextl;
	void Start ()
	{
	
		texname.text = PlayerPrefs.GetString ("name1");
		// Sound setting: 0 (also the default when unset) and 3 unpause audio, and 2 pauses it; any
		// other value leaves AudioListener.pause as it was.
		if (PlayerPrefs.GetInt ("sound", 0) == 0) {
			AudioListener.pause = false;
		}
		if (PlayerPrefs.GetInt ("sound", 0) == 2) {
			AudioListener.pause = true;
		}

		if (PlayerPrefs.GetInt ("sound", 0) == 3) {
			AudioListener.pause = false;
		}

		// Index 30 is enabled for every level, so levels needs at least 31 entries. Level numbers
		// 1 to 30 map to index levelnum - 1, so level 7 enables levels[6]; any other number
		// enables no level-specific object.
		levels [30].SetActive (true);
		if (GUIManager.levelnum == 1) {
			levels [0].SetActive (true);
		
		} else if (GUIManager.levelnum == 2) {
			levels [1].SetActive (true);
		} else if (GUIManager.levelnum == 3) {
			levels [2].SetActive (true);
		
		} else if (GUIManager.levelnum == 4) {
			levels [3].SetActive (true);
		
		} else if (GUIManager.levelnum == 5) {
			levels [4].SetActive (true);
		
		} else if (GUIManager.levelnum == 6) {
			levels [5].SetActive (true);
	
		} else if (GUIManager.levelnum == 7) {
			levels [6].SetActive (true);
		
		} else if (GUIManager.levelnum == 8) {
			levels [7].SetActive (true);
		} else if (GUIManager.levelnum == 9) {
			levels [8].SetActive (true);
		
		} else if (GUIManager.levelnum == 10) {
			levels [9].SetActive (true);
		} else if (GUIManager.levelnum == 11) {
			levels [10].SetActive (true);		
		} else if (GUIManager.levelnum == 12) {
			levels [11].SetActive (true);		
		} else if (GUIManager.levelnum == 13) {
			levels [12].SetActive (true);
		} else if (GUIManager.levelnum == 14) {
			levels [13].SetActive (true);
		} else if (GUIManager.levelnum == 15) {
			levels [14].SetActive (true);
		} else if (GUIManager.levelnum == 16) {
			levels [15].SetActive (true);
		} else if (GUIManager.levelnum == 17) {
			levels [16].SetActive (true);
		} else if (GUIManager.levelnum == 18) {
			levels [17].SetActive (true);
		} else if (GUIManager.levelnum == 19) {
			levels [18].SetActive (true);
		} else if (GUIManager.levelnum == 20) {
			levels [19].SetActive (true);
		} else if (GUIManager.levelnum == 21) {
			levels [20].SetActive (true);		
		} else if (GUIManager.levelnum == 22) {
			levels [21].SetActive (true);		
		} else if (GUIManager.levelnum == 23) {
			levels [22].SetActive (true);
		} else if (GUIManager.levelnum == 24) {
			levels [23].SetActive (true);
		} else if (GUIManager.levelnum == 25) {
			levels [24].SetActive (true);
		} else if (GUIManager.levelnum == 26) {
			levels [25].SetActive (true);
		} else if (GUIManager.levelnum == 27) {
			levels [26].SetActive (true);
		} else if (GUIManager.levelnum == 28) {
			levels [27].SetActive (true);
		} else if (GUIManager.levelnum == 29) {
			levels [28].SetActive (true);
		} else if (GUIManager.levelnum == 30) {
			levels [29].SetActive (true);
		}

		AdsManager.Instance.HideBanner ();
	}

	void Update ()
	{

		// The fail check comes first, so if both flags are set in the same frame the level counts
		// as failed. Clearing both flags makes the branch run once per result instead of
		// scheduling another Invoke every frame.
		if (CarScript.levelFail) {
			CarScript.levelFail = false;

			CarScript.levelCom = false;

			GamePAnel [0].SetActive (false);
			GamePAnel [5].SetActive (false);

			GamePAnel [4].SetActive (true); 
			// Invoke finds the method by its name string, so renaming Levelfail or LevelComplete
			// breaks this call without a compile error.
			Invoke ("Levelfail", 2);
		} else if (CarScript.levelCom) {
			CarScript.levelCom = false;
			CarScript.levelFail = false;
			GamePAnel [0].SetActive (false);
			GamePAnel [5].SetActive (false);
			GamePAnel [4].SetActive (true);
			Invoke ("LevelComplete", 1.5f);
		}
	}

	public void Pause ()
	{

		StartCoroutine ("PauseAd");
		// A near-zero time scale rather than zero; Resume sets it back to 1.
		Time.timeScale = 0.0001f;
		GamePAnel [0].SetActive (false);
		GamePAnel [1].SetActive (true);
	}

	public void Resume ()
	{
		Time.timeScale = 1;
		GamePAnel [0].SetActive (true);
		GamePAnel [1].SetActive (false);
	}

	public void Restart ()
	{
		Time.timeScale = 1;
		// Reloads the current scene by index. The gear flag is static, so it keeps its value
		// across scene loads unless it is reset here.
		Application.LoadLevel (Application.loadedLevel);
		RCC_UIDashboardButton.gearD = false;
	}

	public void Home ()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
		RCC_UIDashboardButton.gearD = false;
	}

	public void LevelComplete ()
	{
		StartCoroutine ("CompleteAd");
		GamePAnel [3].SetActive (true);
		CarScript.levelFail = false;

		CarScript.levelCom = false;
		nextl = true;
		// GetInt returns 0 when the key is missing, so the first completion stores 1.
		PlayerPrefs.SetInt ("Completedscore", PlayerPrefs.GetInt ("Completedscore") + 1);        
		Time.timeScale = 0.0001f;
		RCC_UIDashboardButton.gearD = false;
	}

	public void Levelfail ()
	{
		StartCoroutine ("FailAd");
		GamePAnel [2].SetActive (true);
		CarScript.levelFail = false;
		CarScript.levelCom = false;
		Time.timeScale = 0.0001f;
		RCC_UIDashboardButton.gearD = false;
	}

	public void nextlevel ()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
		RCC_UIDashboardButton.gearD = false;
		nextl = true;
	}

	/// <summary>
	/// The three advert coroutines differ only in which AdsManager method they call after the wait.
	/// </summary>
	IEnumerator CompleteAd() 
	{
		int frames = 0;
		// frames runs 0 to 15, about 16 frame waits before the advert call.
		while (frames <= 15) {
			yield return new WaitForSeconds (0);
			frames++;
		}
		AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial ();
	}
	IEnumerator FailAd() 
	{
		int frames = 0;
		while (frames <= 15) {
			yield return new WaitForSeconds (0);
			frames++;
		}
		AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
	}
	IEnumerator PauseAd() 
	{
		int frames = 0;
		while (frames <= 15) {
			yield return new WaitForSeconds (0);
			frames++;
		}
		AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp ();
	}
}
