using UnityEngine;

public class mainSceneCamera : MonoBehaviour {

	public Transform fellower;
	private Vector3 fellowerPosition;
	public Vector3 fellowPosition;
	private Vector3 velocity = Vector3.zero;
	public float smoothTime = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		fellowerPosition = fellower.transform.position;
		// SmoothDamp keeps velocity between frames, so velocity must stay a field rather than a
		// local.
		this.transform.position = Vector3.SmoothDamp (this.transform.position, fellowerPosition, ref velocity, smoothTime);
	}
}
