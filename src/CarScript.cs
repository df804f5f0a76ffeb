/*
 * Places the car at the selected level's spawn point, enables that level's objects, and reports
 * the result through the static levelFail and levelCom flags. Hitting a tagged obstacle fails the
 * level. Entering any trigger sets ParkTrigger and shows the parking UI unless already failed.
 * ParkButton only counts while inside the trigger, and Update then completes the level. Update
 * also turns on RCamera only while the dashboard's gearD flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarScript : MonoBehaviour
{
		public static bool levelFail, levelCom;
		public List<GameObject> carpos;
		public bool ParkTrigger, ParkingButton;
		public GameObject[] levelObj;
		public GameObject YLines;
		public Transform[] startpoint;
		public GameObject effect;
		public GameObject RCamera, parking;

		// Use this for initialization
		void Start ()
		{
				// levelnum starts at 1, so level 3 uses carpos[2] and levelObj[2].
				gameObject.transform.position = carpos [GUIManager.levelnum - 1].transform.position;
				gameObject.transform.rotation = carpos [GUIManager.levelnum - 1].transform.rotation;
				levelObj [GUIManager.levelnum - 1].SetActive (true);
		}
	
		void OnCollisionEnter (Collision col)
		{
		
				if (col.gameObject.tag == "Parked Cars" || col.gameObject.tag == "Boundary Walls" || col.gameObject.tag == "Hardles") {
						Debug.Log ("Level Fail");
						levelFail = true;
						parking.SetActive(false);
				}

		}
		void OnTriggerEnter (Collider other)
		{
				ParkTrigger = true;
			if (!levelFail) {
				parking.SetActive (true);
			}
				Debug.Log ("Level Complete");
		}
		void OnTriggerExit (Collider other)
		{
				ParkTrigger = false;
		}

		// Update is called once per frame
		void Update ()
		{
				if (ParkTrigger && ParkingButton) {

						levelCom = true;
				// Clearing both flags requires a fresh trigger entry and a fresh press before the
				// completion can be raised again.
				ParkTrigger = false;
				ParkingButton = false;
						

				}

		if (RCC_UIDashboardButton.gearD) {
			RCamera.SetActive (true);
		}
		else {
			RCamera.SetActive (false);

		}

		}
		public void ParkButton ()
		{
				if (ParkTrigger) {
						ParkingButton = true;
				}
				GameObject.FindGameObjectWithTag ("Handbrake").GetComponent<RCC_UIController> ().pressing = true;
		}
}
