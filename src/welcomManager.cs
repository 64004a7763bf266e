/*
 * Lets the player leave the welcome screen: Enter or Start loads next_scene_name and Escape or
 * Back passes "Exit" to ChangeScene on the object named Manager, and neither does anything if that
 * component is absent.
 */
using UnityEngine;

public class welcomManager : MonoBehaviour {

	public string next_scene_name;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetButtonDown ("Start")) {
			if (GameObject.Find ("Manager").GetComponent<ChangeScene> ()) {
				GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction (next_scene_name);
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown ("Back")) {
			if (GameObject.Find ("Manager").GetComponent<ChangeScene> ()) {
				GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction ("Exit");
			}
		}
	}
}
