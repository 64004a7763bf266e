/*
 * Moves the camera each frame toward a blend of target transforms and turns it with the mouse
 * inside angle limits, or eases it back to a rest angle. The scroll wheel zooms it through its
 * orthographic size. Awake sets the attached audio source's volume from a saved sound setting.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {


	public Transform[] fellower;
	private Vector3 fellowerPosition;
	public Vector3 fellowPosition = new Vector3(0, 0, 0);
	private Vector3 velocity = Vector3.zero;
	private Vector3 velocity_R = Vector3.zero;
	public float smoothTime = 0.1F;

	// angle
	public float Max_X;
	public float Max_Y;
	public float Min_X;
	public float Min_Y;
	public Vector3 Normal_Angle;
	public float angleSpeed;
	float mX;
	float mY;

	// distance
	public float max_Distance;
	public float min_Distance;


	void Awake()
	{
		if (gameObject.GetComponent<AudioSource>())		//添加音频控制，开始游戏不自动播放
		{
			gameObject.GetComponent<AudioSource>().playOnAwake = false;
			// A stored 0 gives full volume and any other value mutes; an unset key reads as 0, so
			// sound starts on.
			if (PlayerPrefs.GetInt("sound") == 0)
			{
				gameObject.GetComponent<AudioSource>().volume = 1f;
			}
			else
			{
				gameObject.GetComponent<AudioSource>().volume = 0f;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	private void Update () {

		// The position is smooth culculate
		fellowerPosition = fellower[0].position;

		// Each step averages the running blend with the next target, so later entries weigh more:
		// three targets give a quarter each of the first two plus half the third. The array needs
		// at least one element.
		for (int i=1;i<fellower.Length;i++) {
			fellowerPosition = (fellower[i].position + fellowerPosition)/2;
		}

		transform.position = Vector3.SmoothDamp(transform.position, fellowerPosition, ref velocity, smoothTime);

		// The angle is smooth culculate
		if (Input.GetAxis("Mouse X")!=0 || Input.GetAxis("Mouse Y")!=0) {
			mX = -Input.GetAxis ("Mouse Y") * angleSpeed * Time.deltaTime;
			mY = Input.GetAxis ("Mouse X") * angleSpeed * Time.deltaTime;

			Vector3 t = transform.rotation.eulerAngles + new Vector3(mX, mY, 0) ;
			t.x = Mathf.Clamp(t.x,Min_X,Max_X);
			t.y = Mathf.Clamp(t.y,Min_Y,Max_Y);

			transform.rotation = Quaternion.Euler (t);
		}else {
			transform.rotation = Quaternion.Euler(Vector3.SmoothDamp(transform.rotation.eulerAngles, Normal_Angle, ref velocity_R, smoothTime));
		}


		// The distance is smooth culculate
		float mDis = gameObject.GetComponent<Camera>().orthographicSize;
		// Scrolling up lowers orthographicSize, which zooms in.
		mDis -= Input.GetAxis ("Mouse ScrollWheel");
		mDis = Mathf.Clamp(mDis,min_Distance,max_Distance);
		gameObject.GetComponent<Camera>().orthographicSize = mDis;
	}
}
