/*
 * Lets a player draw a grid level: Awake builds a Heigth by Weight grid of floor tiles with walls
 * around the border, Update steps the Creator one cell per axis press and stamps wall, start or
 * end prefabs with keypad keys, and Enter appends the grid digits to MapContent. The map array,
 * the cursor indices and the spawned child objects are shared state, and Restart tears down the
 * children and rebuilds the same state Awake does. Row i sits at world z = -i and column j at x =
 * j.
 */
using UnityEngine;

public class MapCreatorManager : MonoBehaviour {

	[Tooltip("高和宽")]
	public int Heigth;
	[Tooltip("高和宽")]
	public int Weight;
	/// <summary>
	/// Indexed [row, column]; each value is also the index into Cell of the prefab drawn for it.
	/// </summary>
	private int[,] map;

	[Tooltip("normal_cell, barrier_cell, start_cell, end_cell 对应 0 1 2 3")]
	public GameObject[] Cell;

	//记录进度，一步一步的类似格子走动。
	private int current_I;
	private int current_J;

	//创造物 ，就是如原作中的那个小东西。
	public GameObject Creator;

	private bool is_moving;

	//地图转换为字符串，方便之后存储文件之用。
	public string MapContent;

	// Use this for initialization
	void Awake () {
		map = new int[Heigth,Weight];
		for (int i = 0; i < Heigth; i++) {
			for (int j = 0; j < Weight; j++) {
				map [i, j] = 0;
				// Every cell, border included, gets a floor tile at y = -1, and walls are stacked
				// on top at y = 0.
				GameObject temp = Instantiate (Cell [0], new Vector3 (j, -1, -i), this.transform.rotation) as GameObject;
				temp.transform.parent = this.transform;
				// With a 5 by 5 grid, rows 0 and 4 and columns 0 and 4 become walls, leaving a 3
				// by 3 open interior.
				if (i == 0 || j == 0 || i == Heigth - 1 || j == Weight - 1) {
					map [i, j] = 1;
					GameObject temp2 = Instantiate (Cell [1], new Vector3 (j, 0, -i), this.transform.rotation) as GameObject;
					temp2.transform.parent = this.transform;
				}
			}
		}
		is_moving = false;
		current_I = 0;
		current_J = 0;
		// The cursor starts on cell (0,0), which is a border wall, so nothing can be placed until
		// it moves onto a 0 cell.
		Creator.transform.position = new Vector3 (current_J, 0, -current_I);
		// Header is "height,width:", for example "5,5:"; saveFile then adds 25 digits after it.
		MapContent = Heigth.ToString () + ',' + Weight.ToString () + ':';
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// is_moving makes a held axis move the creator only once. It clears only when both axes
		// return near zero.
		if (Input.GetAxis ("Horizontal") != 0 && !is_moving) {
			if (Input.GetAxis ("Horizontal") > 0) {
				// Positive vertical input lowers the row index, which is +z because rows are
				// placed at z = -i.
				Move (0, 1);
			} else {
				Move (0, -1);
			}
		} else if (Input.GetAxis ("Vertical") != 0 && !is_moving) {
			if (Input.GetAxis ("Vertical") > 0) {
				Move (-1, 0);
			} else {
				Move (1, 0);
			}
		} else if (is_moving && Mathf.Abs (Input.GetAxis ("Horizontal")) <= 0.01f && Mathf.Abs (Input.GetAxis ("Vertical")) <= 0.01f) {
			is_moving = false;
		}

		if (Input.GetKeyDown (KeyCode.Return)) {
			saveFile ();
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Restart ();
		}

		// Only a cell still holding 0 can be painted, so once a cell is set it keeps its code
		// until Restart.
		if (map [current_I, current_J] == 0) {
			if (Input.GetKeyDown (KeyCode.Keypad1)) {
				map [current_I, current_J] = 1;
				GameObject temp = Instantiate (Cell [1], new Vector3 (current_J, 0, -current_I), this.transform.rotation) as GameObject;
				temp.transform.parent = this.transform;
			}
			if (Input.GetKeyDown (KeyCode.Keypad2)) {
				map [current_I, current_J] = 2;
				GameObject temp = Instantiate (Cell [2], new Vector3 (current_J, 0, -current_I), this.transform.rotation) as GameObject;
				temp.transform.parent = this.transform;
			}
			if (Input.GetKeyDown (KeyCode.Keypad3)) {
				map [current_I, current_J] = 3;
				GameObject temp = Instantiate (Cell [3], new Vector3 (current_J, 0, -current_I), this.transform.rotation) as GameObject;
				temp.transform.parent = this.transform;
			}
		}


	}

	//地事添加完成后，游戏者便可以自己手动控制。
	void Move(int i,int j){
		// Set even when the step is refused at the edge, so the held axis must still return to
		// rest before the next step.
		is_moving = true;
		// Only the grid bounds are checked, not the cell code, so the cursor can sit on wall
		// cells.
		if (current_I + i >= 0 && current_I + i < Heigth && current_J + j >= 0 && current_J + j < Weight) {
			current_I += i;
			current_J += j;
			Creator.transform.position = new Vector3 (current_J, 0, -current_I);
		}
	}

	public void saveFile(){
		// Row-major order, one digit per cell; each call appends the whole grid again, since
		// MapContent is reset only in Awake and Restart.
		for (int i = 0; i < Heigth; i++) {
			for (int j = 0; j < Weight; j++) {
				MapContent += map [i, j].ToString ();
			}
		}
	}

	public void Restart(){
		// Destroy takes effect after the current frame, so childCount stays fixed during this loop
		// and index i reaches every child.
		for(int i = 0;i < this.transform.childCount;i++){
			Destroy (this.transform.GetChild (i).gameObject);
		}

		map = new int[Heigth, Weight];
		for (int i = 0; i < Heigth; i++) {
			for (int j = 0; j < Weight; j++) {
				map [i, j] = 0;
				GameObject temp = Instantiate (Cell [0], new Vector3 (j, -1, -i), this.transform.rotation) as GameObject;
				temp.transform.parent = this.transform;
				if (i == 0 || j == 0 || i == Heigth - 1 || j == Weight - 1) {
					map [i, j] = 1;
					GameObject temp2 = Instantiate (Cell [1], new Vector3 (j, 0, -i), this.transform.rotation) as GameObject;
					temp2.transform.parent = this.transform;
				}
			}
		}
		is_moving = false;
		current_I = 0;
		current_J = 0;
		Creator.transform.position = new Vector3 (current_J, 0, -current_I);
		MapContent = Heigth.ToString () + ',' + Weight.ToString () + ':';
	}
}
