using UnityEngine;

public class SimpleRotator : MonoBehaviour {

	public float speed = 10f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime makes speed a rate in degrees per second about Y.
		transform.Rotate (new Vector3 (0, Time.deltaTime * speed, 0));
	}
}
