using UnityEngine;

public class creditsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	  
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0) ||
			Input.GetKey(KeyCode.Return)||
			Input.GetKey(KeyCode.Escape))
		{
			// Any click, Return or Escape goes back to welcome; needs ChangeScene here.
			GetComponent<ChangeScene>().ChangeSceneFunction("welcome");
			// Disabled, so a held key or button starts one fade only.
			this.enabled = false;
		}
	}
}
