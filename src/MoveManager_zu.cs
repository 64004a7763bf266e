/*
 * Plays one sliding-puzzle level. LoadMapFile parses the "height,width:digits" text from LoadMap
 * into a grid and places the player and end marker, then each key press starts a move coroutine.
 * The player slides until the next cell is a wall (1) or a ZU block (5). On landing, code 4 loads
 * the hidden scene when one is set, 3 saves medals and loads the next scene, and 6 collects a
 * medal object. After an ordinary landing, every registered ZU is pushed left until settled, and
 * any ZU reaching column 1 restarts the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveManager_zu : MonoBehaviour {

	private LoadMap mapManager;
	private string mapFileContent;
	private int[,] map;
	private int Width;
	private int Height;
	/// <summary>
	/// current_X is the row and current_Y the column, so the world position is (current_Y, 0,
	/// -current_X).
	/// </summary>
	private int current_X;
	private int current_Y;
	private bool is_moving;
	private bool is_button_down;
	private GameObject End_Object;


	/// <summary>
	/// Movement loops stop only on exact position equality, so each step must land on whole cells:
	/// at 0.5 a one-cell slide takes two steps.
	/// </summary>
	[Tooltip("必须是可以被一整÷的小数如 0.1f 0.25f")]
	public float moveSpeed = 0.5f;

	//地图上的组。
	List <ZU> ZU_Objects = new List <ZU>();

	[Tooltip("下一关的scene名称")]
	public string nextSceneName = "1-1";

	//隐藏关的场景。
	public string hide_scene_name = "null";

	void Awake() {
		is_button_down = false;
		is_moving = false;
		mapManager = GameObject.Find ("Map").GetComponent <LoadMap> ();
		End_Object = GameObject.Find ("End");
	}

	void Start () {
		// Runs in Start, after this object's Awake, so mapManager and End_Object are already
		// found.
		LoadMapFile ();
		if (GameObject.Find ("Manager").GetComponent<MedalCollection> ()) {
			GameObject.Find ("Manager").GetComponent<MedalCollection> ().InitMedal (0);
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.D) || Input.GetKeyDown (KeyCode.RightArrow)) {
			// A move starts only after the previous key was released and no slide is running.
			if (!is_button_down && !is_moving) {
				is_button_down = true;
				StartCoroutine (move (1, 0));
			}
		}
		if (Input.GetKeyUp (KeyCode.D) || Input.GetKeyUp (KeyCode.RightArrow)) {
			is_button_down = false;
		}

		if (Input.GetKeyDown (KeyCode.A) || Input.GetKeyDown (KeyCode.LeftArrow)) {
			if (!is_button_down && !is_moving) {
				is_button_down = true;
				StartCoroutine (move (-1, 0));
			}
		}
		if (Input.GetKeyUp (KeyCode.A) || Input.GetKeyUp (KeyCode.LeftArrow)) {
			is_button_down = false;
		}

		if (Input.GetKeyDown (KeyCode.S) || Input.GetKeyDown (KeyCode.DownArrow)) {
			if (!is_button_down && !is_moving) {
				is_button_down = true;
				StartCoroutine (move (0, 1));
			}
		}
		if (Input.GetKeyUp (KeyCode.S) || Input.GetKeyUp (KeyCode.DownArrow)) {
			is_button_down = false;
		}

		if (Input.GetKeyDown (KeyCode.W) || Input.GetKeyDown (KeyCode.UpArrow)) {
			if (!is_button_down && !is_moving) {
				is_button_down = true;
				StartCoroutine (move (0, -1));
			}
		}
		if (Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.UpArrow)) {
			is_button_down = false;
		}

		//退出
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown ("Back")) {
			Back ();
		}

		//按start或者按r重新开始。
		if (Input.GetButtonDown ("Start") || Input.GetKeyDown (KeyCode.R)) {
			Restart ();
		}
	}

	/// <summary>
	/// i is the column step and j the row step, the reverse of the map's [row, column] order.
	/// </summary>
	IEnumerator move(int i,int j) { 
		is_moving = true;
		int temp_x = current_X;
		int temp_y = current_Y;

		//换位置。
		while (true) {
			// There is no bounds check; the slide ends only at a 1 or 5 cell, so the level's edges
			// must be blocking cells.
			if (map [current_X+j, current_Y+i] == 1 || map [current_X+j, current_Y+i] == 5) {
				break;
			} else {
				current_X += j;
				current_Y += i;
			}
		}

		if (current_X != temp_x || current_Y != temp_y) {

			// A three-cell slide at moveSpeed 0.5 takes six steps of half a unit each.
			while (this.transform.position != new Vector3 (current_Y, 0, -current_X)) {
				this.transform.position += new Vector3 (i, 0, -j) * moveSpeed;
				yield return new WaitForSeconds (Time.deltaTime / 100f);
			}

			PlayOnceAudio ();

			// When hide_scene_name is "null", a 4 cell is handled like an ordinary landing.
			if (map [current_X, current_Y] == 4 && hide_scene_name != "null") {
				if (GameObject.Find ("Manager").GetComponent<ChangeScene> ()) {
					GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction (hide_scene_name);
				}
				// Disabling the component stops Update from taking input while the scene changes.
				this.enabled = false;
			} else if (map [current_X, current_Y] == 3) {
				if (GameObject.Find ("Manager").GetComponent<MedalCollection> ()) {
					GameObject.Find ("Manager").GetComponent<MedalCollection> ().saveMedal ();
				}
				GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction (nextSceneName);
				this.enabled = false;
			} else {

				if(map[current_X,current_Y] == 6){
					Debug.Log (current_X.ToString () + current_Y.ToString ());
					// The medal object is looked up by row and column digits joined, so row 2,
					// column 5 finds "25".
					GameObject temp_object = GameObject.Find (current_X.ToString () + current_Y.ToString ());
					if (GameObject.Find ("Manager").GetComponent<MedalCollection> ()) {
						GameObject.Find ("Manager").GetComponent<MedalCollection> ().addMedals ();
					}
					Destroy (temp_object);
				}
				// Overwrites the landing cell's code with 2, so a collected 6 cannot be collected
				// again.
				map [temp_x, temp_y] = 0;
				map [current_X, current_Y] = 2;

				//把它们踢了
				if (ZU_Objects.Count != 0) {
					// Each pass moves a ZU half a step toward column y-1 if that cell is not a
					// wall or the player. On arrival, it restores the code it covered, saves the
					// new cell's code in last_state and marks 5. It then counts as finished, so in
					// lockstep each ZU advances at most one column per player move.
					while (true) {
						int move_finish = 0;

						for (int k = 0; k < ZU_Objects.Count; k++) {
							if (map [ZU_Objects [k].x, ZU_Objects [k].y - 1] != 1 && map [ZU_Objects [k].x, ZU_Objects [k].y - 1] != 2) {
								if (ZU_Objects [k].m_object.transform.position != new Vector3 (ZU_Objects [k].y - 1, -0.375f, -ZU_Objects [k].x)) {
									ZU_Objects [k].m_object.transform.position += new Vector3 (-1, 0, 0) * moveSpeed;
								} else {
									map [ZU_Objects [k].x, ZU_Objects [k].y] = ZU_Objects [k].last_state;
									ZU_Objects [k].y -= 1;
									ZU_Objects [k].last_state = map [ZU_Objects [k].x, ZU_Objects [k].y];
									map [ZU_Objects [k].x, ZU_Objects [k].y] = 5;
								}
							}
							if (ZU_Objects [k].m_object.transform.position == new Vector3 (ZU_Objects [k].y, -0.375f, -ZU_Objects [k].x)) {
								move_finish++;
							}
						}
						yield return new WaitForSeconds (Time.deltaTime / 100f);

						if (move_finish == ZU_Objects.Count) {
							break;
						}
					}
					for (int k = 0; k < ZU_Objects.Count; k++) {
						// Column 1 is just inside the left border, so a ZU reaching it restarts
						// the level.
						if (ZU_Objects [k].y == 1) {
							Restart ();
						}
					}
				}
			}
		}
		is_moving = false;
	}

	//以游戏规定的格式取出文件地图的长宽已经矩阵状态。
	private void LoadMapFile () {
		// For "3,4:" followed by 12 digits, Height is 3, Width is 4, and the digits fill the grid
		// row by row.
		mapFileContent = mapManager.getFileContent ();

		//i变量先存储Height,j变量在调用create前存储Width,i,j用于截取后转换int变量
		int i = 0;
		int j = 0;
		int k = 0;
		for (int temp = 0; temp < mapFileContent.Length; temp++) {
			if (mapFileContent [temp] == ',') {
				i = 0;
				j = temp;
				Height = int.Parse (mapFileContent.Substring (i, j - i));
			}
			if (mapFileContent [temp] == ':') {
				i = j + 1;
				j = temp;
				Width = int.Parse (mapFileContent.Substring (i, j - i));
				break;
			}
		}

		//截取后参数充重置。
		i = j + 1;
		j = mapFileContent.Length;
		mapFileContent = mapFileContent.Substring (i, j - i);
		map = new int[Height, Width];
		for (i = 0; i < Height; i++) {
			for (j = 0; j < Width; j++) {
				// One character per cell, so every code must be a single digit.
				map [i, j] = int.Parse (mapFileContent.Substring (k, 1));
				if (map [i, j] == 2) {
					// If several cells hold 2, the last one in row-major order becomes the start.
					SetInitPosition (i, j);
				}
				if (map [i, j] == 3) {
					End_Object.transform.position = new Vector3 (j, -0.375f, -i);
				}
				k++;
			}
		}
	}

	//置初始位置。
	public void SetInitPosition(int i,int j) {
		current_X = i;
		current_Y = j;
		transform.position = new Vector3 (j, 0, -i);
	}

	public void add_Zu(string zu_name,int x,int y) {
		ZU temp = new ZU();
		temp.m_object = GameObject.Find (zu_name);
		// After renaming, a later Find with the same zu_name no longer returns this object.
		temp.m_object.name = "ZU" + ZU_Objects.Count.ToString ();
		temp.x = x;
		temp.y = y;
		temp.last_state = 0;
		ZU_Objects.Add (temp);
	}

	//Restart时加载正常关卡，还原组个数。
	public void Restart() {
		GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction (Application.loadedLevelName);
	}

	//Back时回到主界面。
	public void Back() {
		GameObject.Find ("Manager").GetComponent<ChangeScene> ().ChangeSceneFunction ("mainscene");
	}

	//从组中取出gameObject，x,y和上一状态;
	class ZU{
		public GameObject m_object;
		public int x;
		public int y;
		public int last_state;
	}

	private void PlayOnceAudio(){
		// Plays the Main Camera's AudioSource once for each completed slide.
		GameObject.Find ("Main Camera").GetComponent<AudioSource> ().Play ();
	}
}
