/*
 * Turns this object into a mouse button. Each frame it raycasts from the cursor. While the ray
 * hits an object with this object's name, the button rises by target_get_position and sinks
 * halfway while held. On the first held frame it either asks ChangeScene to load sceneName or, for
 * "sound", toggles the PlayerPrefs "sound" flag and swaps the soundOn and soundOff objects.
 * pressed keeps one action per hold.
 */
using UnityEngine;

public class pressButton : MonoBehaviour {

	public string sceneName;
	public Vector3 target_get_position;
	private Vector3 normalPosition;
	private Vector3 choosePosition;
	private RaycastHit hit;
	public GameObject soundOn;
	public GameObject soundOff;
	private bool pressed;
	// Use this for initialization
	void Awake () {
		normalPosition = this.transform.localPosition;
		choosePosition = normalPosition + target_get_position;
		// An unset key reads as 0, which shows soundOn.
		if(PlayerPrefs.GetInt("sound")==1){
			soundOn.SetActive (false);
			soundOff.SetActive (true);
		}else{
			soundOn.SetActive (true);
			soundOff.SetActive (false);
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit) && hit.collider.gameObject.name == this.transform.name) {
				this.transform.localPosition = choosePosition;
				if (Input.GetMouseButton (0)) {
					// Halfway between the rest and raised positions.
					this.transform.localPosition = (normalPosition + choosePosition) / 2;
					if (!pressed) {
						ChooseButton ();
					}
				}
			if(Input.GetMouseButtonUp(0)){
				this.transform.localPosition = choosePosition;
				pressed = false;
			}
		} else {
			this.transform.localPosition = normalPosition;
			// Leaving the button also clears pressed, so re-entering with the mouse held fires
			// again.
			pressed = false;
		}
	}

	void ChooseButton(){
		pressed = true;
		// Any sceneName other than "sound" changes scene only when ChangeScene is present.
		if (GameObject.Find ("Manager").GetComponent<ChangeScene> () && sceneName != "sound") {
			GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction(sceneName);
		} else if(sceneName == "sound"){
			if (PlayerPrefs.GetInt ("sound") == 0) {
				PlayerPrefs.SetInt ("sound", 1);
				soundOn.SetActive (false);
				soundOff.SetActive (true);
			} else {
				PlayerPrefs.SetInt ("sound", 0);
				soundOn.SetActive (true);
				soundOff.SetActive (false);
			}
		}
	}
}
