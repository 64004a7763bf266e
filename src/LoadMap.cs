/*
 * Builds a level from a text map held in the scene. Awake records the open scene and raises the
 * saved MaxScene. It then parses a "Height,Width:" header and one digit per cell into a grid.
 * Last, it places a floor tile under every cell and a raised prefab for some codes, all parented
 * to this object.
 */
using UnityEngine;

public class LoadMap : MonoBehaviour {

	private string fileContent;
	public string mapFileContent;
	int[,] map;
	int Width; //宽
	int Height; //高
	[Tooltip("normal_cell, barrier_cell, start_cell, end_cell, hide_cell, zu_cell 对应 0 1 2 3 4 5")]
	public GameObject[] Cell;
	public int max_scene; 

	void Awake() {
		// MaxScene 		玩到哪了
		// 当前开启的场景应写入playerPrefs

		PlayerPrefs.SetString("CurrentSceneString",Application.loadedLevelName);
		// MaxScene only rises, so replaying an earlier scene leaves it unchanged.
		if (max_scene > PlayerPrefs.GetInt("MaxScene")) {
			PlayerPrefs.SetInt ("MaxScene", max_scene);
		}

		// fileContent keeps the full text for getFileContent, because LoadMapFile cuts
		// mapFileContent down to the grid digits; CreateMap needs the parsed grid, so parsing must
		// run first.
		fileContent = mapFileContent;
		LoadMapFile();
		CreateMap();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void LoadMapFile(){
		// For "2,3:012300", Height is 2 and Width is 3; the rows are 0 1 2 and 3 0 0.
		int start = 0, end = 0, index = 0;
		for (int i = 0; i < mapFileContent.Length; i++) {
			if (mapFileContent[i] == ',') {
				start = 0;
				end = i;
				Height = int.Parse(mapFileContent.Substring (start, end-start));
			}
			if (mapFileContent[i] == ':') {
				start = end + 1;
				end = i;
				Width = int.Parse (mapFileContent.Substring (start, end-start));
				// Stopping at the colon keeps the grid digits out of the header scan.
				break;
			}
		}
		start = end + 1;
		end = mapFileContent.Length;
		mapFileContent = mapFileContent.Substring (start, end - start);
		map = new int[Height, Width];
		for (int i=0;i<Height;i++)
			for (int j=0;j<Width;j++) {
				// Each cell is one character, so a code is 0 to 9, and a non-digit throws from
				// int.Parse.
				map[i, j] = int.Parse (mapFileContent.Substring (index, 1));
				index = index + 1;
			}
	}

	void CreateMap() {
		for (int i=0;i<Height;i++) {
			for (int j=0;j<Width;j++) {
				if (map [i, j] == 0) {
					// Column j becomes x and row i becomes negative z; floor tiles sit at y -3.
					GameObject temp = (GameObject)Instantiate (Cell [map [i, j]], new Vector3 (j, -3, -i), transform.rotation);
					temp.transform.parent = transform;
				} 
				else if (map [i, j] == 1) {
					// Raised cells sit at y -0.375 with a floor tile beneath.
					GameObject temp1 = (GameObject)Instantiate (Cell [map [i, j]], new Vector3 (j, -0.375f, -i), transform.rotation);
					GameObject temp2 = (GameObject)Instantiate (Cell [0], new Vector3 (j, -3, -i), transform.rotation);
					temp1.transform.parent = transform;
					temp2.transform.parent = transform;
				} 
				else if (map [i, j] == 2) {
					// Codes 2 and 3 get only a floor tile, and codes above 6 get nothing.
					GameObject temp = (GameObject)Instantiate (Cell [0], new Vector3 (j, -3, -i), transform.rotation);
					temp.transform.parent = transform;
				} 
				else if (map [i, j] == 3) {
					GameObject temp = (GameObject)Instantiate (Cell [0], new Vector3 (j, -3, -i), transform.rotation);
					temp.transform.parent = transform;
				} 
				else if (map [i, j] == 4) {
					GameObject temp1 = (GameObject)Instantiate (Cell [map [i, j]], new Vector3 (j, -0.375f, -i), transform.rotation);
					GameObject temp2 = (GameObject)Instantiate (Cell [0], new Vector3 (j, -3, -i), transform.rotation);
					temp1.transform.parent = transform;
					temp2.transform.parent = transform;
				} 
				else if (map [i, j] == 5) {
					GameObject temp1 = (GameObject)Instantiate (Cell [map [i, j]], new Vector3 (j, -0.375f, -i), transform.rotation);
					temp1.name = "Zu_temp";
					GameObject temp2 = (GameObject)Instantiate (Cell [0], new Vector3 (j, -3, -i), transform.rotation);
					temp1.transform.parent = transform;
					temp2.transform.parent = transform;
					// Every code-5 object carries this same name and is handed over by name, with
					// its row and column, to the MoveManager_zu on the object called Player.
					GameObject.Find ("Player").GetComponent<MoveManager_zu> ().add_Zu ("Zu_temp", i, j);
				} 
				else if (map [i, j] == 6) {
					GameObject temp1 = (GameObject)Instantiate (Cell [map [i, j]], new Vector3 (j, -0.375f, -i), transform.rotation);
					// Named by row then column digits, so row 2, column 5 gives "25".
					temp1.name = i.ToString () + j.ToString ();
					GameObject temp2 = (GameObject)Instantiate (Cell [0], new Vector3 (j, -3, -i), transform.rotation);
					temp1.transform.parent = transform;
					temp2.transform.parent = transform;
				}
			} 
		}	
	}

	public string getFileContent() {
		return fileContent;
	}
}
