using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Has only empty Start and Update, so attaching it adds no behaviour.
/// </summary>
public class ScriptOnRccCanvus : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
