using UnityEngine;

public class failrotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Halves game speed for the scene. It stays in force until something else sets timeScale.
		Time.timeScale = 0.5f;
	}

	// Update is called once per frame
	void Update () {
		// 5 degrees per scaled second, about 2.5 per real second at 0.5 speed.
		gameObject.transform.Rotate (Vector3.up * Time.deltaTime * 5);
	}
}
