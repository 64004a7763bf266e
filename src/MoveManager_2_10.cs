/*
 * A grid sliding puzzle in which the player and the End object slide in the same direction at
 * once. The map text from LoadMap becomes a grid of digits. Each input starts a move coroutine
 * that slides both pieces until they are blocked and animates them. It then either ends the level,
 * when the player stands on a 3 cell, or counts a step for MedalCollection. Escape/Back loads
 * "mainscene", and Start/R reloads the current scene.
 */
using UnityEngine;
using System.Collections;

public class MoveManager_2_10 : MonoBehaviour {
	
	private LoadMap mapManager;
	private string mapFileContent;
	private int[,] map;
	private int Width;
	private int Height;
	private int current_X_P;
	private int current_Y_P;
	private bool is_moving;
	private GameObject End_Object;
	private int current_X_E;
	private int current_Y_E;

	[Tooltip("必须是可以被一整÷的小数如 0.1f 0.25f")]
	public float moveSpeed=0.5f;
	[Tooltip("下一关的scene名称")]
	public string nextSceneName = "1-1";

		void Awake ()
	{	End_Object =GameObject.Find("End");
		mapManager = GameObject.Find("Map").GetComponent<LoadMap>();
	}


	// Use this for initialization
	void Start ()
	{
		is_moving = false;
		LoadMapFile();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetAxis("Horizontal")!=0 && !is_moving) {
			if (Input.GetAxis ("Horizontal") > 0) {
				StartCoroutine (move (1, 0));
			} else {
				StartCoroutine (move (-1, 0));
			}
		}else if(Input.GetAxis ("Vertical")!=0 && !is_moving) {
			if (Input.GetAxis("Vertical") > 0) {
				StartCoroutine (move (0, -1));
			} else {
				StartCoroutine (move (0, 1));
			}		
		}
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown ("Back")) {
			Back ();
		}
		if (Input.GetButtonDown ("Start") || Input.GetKeyDown (KeyCode.R)) {
			Restart ();
		}
	}
	
	/// <summary>
	/// i is the column step and j the row step; cell (row, col) is drawn at world (col, 0, -row),
	/// so positive vertical input moves to a lower row.
	/// </summary>
	IEnumerator move(int i,int j){
		is_moving = true;
		int temp_x_p = current_X_P;
		int temp_y_p = current_Y_P;
		int temp_x_e = current_X_E;
		int temp_y_e = current_Y_E;
		// Each pass advances every piece whose next cell is not 1 and stops once both are blocked,
		// so the pieces can stop at different times; the grid's outer cells must be 1 to keep the
		// indices inside it.
		while (true) {
			if(map[current_X_P+j,current_Y_P+i]==1 && map[current_X_E+j,current_Y_E+i]==1){
				break;
			}else{
				if(map[current_X_P+j,current_Y_P+i]!=1){
				current_X_P+=j;
				current_Y_P+=i;
				}
				if(map[current_X_E+j,current_Y_E+i]!=1){
					// The End carries its 3 marker along, and the cell it leaves becomes 0.
					map[current_X_E,current_Y_E]=0;
					current_X_E+=j;
					current_Y_E+=i;
					map[current_X_E,current_Y_E]=3;
					}		
			}
		}
		if (current_X_P != temp_x_p || current_Y_P != temp_y_p ||current_X_E != temp_x_e || current_Y_E != temp_y_e) {
			// Positions are compared exactly, so moveSpeed steps must land exactly on whole cells;
			// at 0.5 a three-cell slide takes six steps for that piece, each followed by its own
			// short wait.
			while (this.transform.position != new Vector3 (current_Y_P, 0, -current_X_P) || End_Object.transform.position != new Vector3 (current_Y_E, -0.375f, -current_X_E)) {
				if(this.transform.position != new Vector3 (current_Y_P, 0, -current_X_P)){
				this.transform.position = this.transform.position + new Vector3(i,0,-j) * moveSpeed;
				yield return new WaitForSeconds(Time.deltaTime/100);
				}
				if(End_Object.transform.position != new Vector3 (current_Y_E, -0.375f, -current_X_E)){
					End_Object.transform.position = End_Object.transform.position + new Vector3(i,0,-j) * moveSpeed;
					yield return new WaitForSeconds(Time.deltaTime/100);
				}
			}
			PlayOnceAudio();
			// A 3 under the player marks the End's cell; reaching it saves medals and loads
			// nextSceneName.
			if(map[current_X_P,current_Y_P]==3){
				if(GameObject.Find ("Manager").GetComponent<MedalCollection>()){
				GameObject.Find("Manager").GetComponent<MedalCollection>().saveMedal();
				}
				GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction(nextSceneName);
			}else if(GameObject.Find ("Manager").GetComponent<MedalCollection>()){
			GameObject.Find("Manager").GetComponent<MedalCollection>().addSetpCount();}
		}
		is_moving = false;
	}
	
	/// <summary>
	/// The text starts with "Height,Width:", followed by one digit per cell in row order; 2 places
	/// the player and 3 places the End. For "2,3:101213", row 1 has the player at column 0 and the
	/// End at column 2.
	/// </summary>
	void LoadMapFile(){
		mapFileContent = mapManager.getFileContent ();
		int i = 0;
		int j = 0;
		int k = 0;
		for(int m=0;m<mapFileContent.Length;m++){
			if(mapFileContent[m]==','){
				i=0;
				j=m;
				Height = int.Parse(mapFileContent.Substring(i,j-i));
			}
			if(mapFileContent[m]==':'){
				i=j+1;
				j=m;
				Width=int.Parse(mapFileContent.Substring(i,j-i));
				break;
			}
		}
		i = j + 1;
		j = mapFileContent.Length;
		mapFileContent = mapFileContent.Substring(i,j-i);
		map = new int[Height,Width];
		for(int m=0;m<Height;m++){
			for(int n=0;n<Width;n++){
				map[m,n]=int.Parse(mapFileContent.Substring(k,1));
				if(map[m,n]==2){
					SetInitPosition(m,n);
				}
				if(map[m,n]==3){
					current_X_E=m;
					current_Y_E=n;
					End_Object.transform.position=new Vector3(n,-0.375f,-m);
				}
				k++;
			}
		}
	}
	public void SetInitPosition(int i,int j){
		current_X_P = i;
		current_Y_P = j;
		transform.position = new Vector3 (j, 0, -i);
	}

	public void Restart(){
		GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction(Application.loadedLevelName);
	}
	public void Back(){
				GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction("mainscene");
	}
	void PlayOnceAudio(){
		GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
	}
}
