/*
 * Drives the menu panels, the level-select buttons and the sound toggle, all persisted through
 * PlayerPrefs. The "Unlock" key stores the highest unlocked child index under the object tagged
 * "Levels". Each frame, Gamemanager.nextl moves the menu to level select and may raise that key.
 * Choosing a level stores levelnum for CarScript, shows the loading panel and loads the "Levels"
 * scene 3.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
		public GameObject[] Panels;
		public static int levelnum;
		public GameObject[] SoundBtn;
		public GameObject userinputzz, levelzz, loadingscene;

		// Use this for initialization
		void Start ()
		{
				// A stored 0 (the default) or 3 leaves audio playing, and 2 pauses it. SoundBtn[0]
				// is shown while audio plays and SoundBtn[1] while it is paused.
				if (PlayerPrefs.GetInt ("sound", 0) == 0) {
						AudioListener.pause = false;

						SoundBtn [1].SetActive (false);
						SoundBtn [0].SetActive (true);
	
				}
				if (PlayerPrefs.GetInt ("sound", 0) == 2) {
						AudioListener.pause = true;
						SoundBtn [0].SetActive (false);
						SoundBtn [1].SetActive (true);
				}
				if (PlayerPrefs.GetInt ("sound", 0) == 3) {
						AudioListener.pause = false;
						SoundBtn [1].SetActive (false);
						SoundBtn [0].SetActive (true);
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				Debug.Log (PlayerPrefs.GetInt ("Unlock", 0));
				if (Gamemanager.nextl) {
						Gamemanager.nextl = false;
						Panels [0].SetActive (false);
						Panels [1].SetActive (true);
						// Because levelnum starts at 1, child index levelnum is the button for the
						// following level. Finishing level 2 therefore enables child 2 and stores
						// 2.
						if (PlayerPrefs.GetInt ("Unlock", 0) < levelnum) {
								Debug.Log ("MeCheck");
								GameObject.FindGameObjectWithTag ("Levels").transform.GetChild (levelnum).GetComponent<Button> ().interactable = true;
								PlayerPrefs.SetInt ("Unlock", levelnum);
						}
				}
				int Unlock = PlayerPrefs.GetInt ("Unlock", 0);
				if (PlayerPrefs.GetInt ("Unlock") >= Unlock && Panels [1].activeSelf) {
			
						// The loop is inclusive, so a stored Unlock of 2 enables the first three
						// level buttons.
						for (int i = 0; i <= Unlock; i++) {
								GameObject.FindGameObjectWithTag ("Levels").transform.GetChild (i).GetComponent<Button> ().interactable = true;
						}
				}
		}

	
		public void Buttons (string btn)
		{
				if (btn == "Play") {
						Panels [0].SetActive (false);
						Panels [1].SetActive (true);
				} else if (btn == "Back Button") {
						Panels [1].SetActive (false);
						Panels [0].SetActive (true);
				} else if (btn == "Quit") {
						Panels [0].SetActive (false);
						Panels [2].SetActive (true);
				} else if (btn == "no") {
						Panels [0].SetActive (true);
						Panels [2].SetActive (false);
				} else if (btn == "yes") {
						Application.Quit ();
				} 

		}
	

	public void levelload(){
		Application.LoadLevelAsync ("Levels");
		levelzz.SetActive (false);
	}
	/// <summary>
	/// lvlnum should start at 1 to match CarScript's carpos[levelnum - 1] lookup.
	/// </summary>
	public void Onlvlselect(int lvlnum){
				levelnum = lvlnum;
						Panels [3].SetActive (true);
						Panels [1].SetActive (false);

		loadingscene.SetActive (true);
		Invoke ("levelload", 3.5f);


		AdsManager.Instance.ShowInterstitial();
	}

	public void  RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkinggame");
	}

	public void  ShareUs()
	{
		SocialNetworks.ShareURL ("Amazing Car Parking Adventure : ", "https://play.google.com/store/apps/details?id=com.example.parkinggame");
	}

		public void sound (string btn)
		{
				// "Soundon" pauses audio and stores 2, and "Soundoff" resumes it and stores 3,
				// matching what Start reads back.
				if (btn == "Soundon") {
						AudioListener.pause = true;
						SoundBtn [0].SetActive (false);
						SoundBtn [1].SetActive (true);
						PlayerPrefs.SetInt ("sound", 2);
				} else if (btn == "Soundoff") {
					AudioListener.pause = false;
						SoundBtn [1].SetActive (false);
						SoundBtn [0].SetActive (true);
						PlayerPrefs.SetInt ("sound", 3);
				}

		}		

	public void back()
	{
		Panels [0].SetActive (true);
		Panels [1].SetActive (false);
	}
}
