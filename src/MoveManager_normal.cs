/*
 * A single-piece grid sliding puzzle. The map text from LoadMap becomes a grid of digits, and each
 * input slides the player until the next cell is 1, animates the slide, and then handles the
 * landing cell. Landing on 4 with hide_scene_name set loads that scene, and landing on 3 saves
 * medals and loads nextSceneName. Any other landing counts a step for MedalCollection.
 */
using UnityEngine;
using System.Collections;

public class MoveManager_normal : MonoBehaviour {
	
	private LoadMap mapManager;
	private string mapFileContent;
	private int[,] map;
	private int Width;
	private int Height;
	private int current_X;
	private int current_Y;
	private bool is_moving;
	private GameObject End_Object;

	[Tooltip("必须是可以被一整÷的小数如 0.1f 0.25f")]
	public float moveSpeed=0.5f;
	[Tooltip("下一关的scene名称")]
	public string nextSceneName = "1-1";
	/// <summary>
	/// The text "null" turns off the 4-cell exit; it is compared as a string, not as a null
	/// reference.
	/// </summary>
	public string hide_scene_name = "null";
	void Awake ()
	{
		mapManager = GameObject.Find("Map").GetComponent<LoadMap>();
		End_Object =GameObject.Find("End");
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
		// Horizontal input wins over vertical in the same frame, and while an axis is held, a new
		// move starts as soon as the previous one clears is_moving.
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
	/// i moves across columns and j across rows; a move that changes no cell skips the animation,
	/// the sound and the step count.
	/// </summary>
	IEnumerator move(int i,int j){
		is_moving = true;
		int temp_x = current_X;
		int temp_y = current_Y;
		// Cells 0, 2, 3 and 4 are all passable and only 1 stops the slide, so the player can pass
		// over a 3 or 4 without ending the level.
		while (true) {
			if(map[current_X+j,current_Y+i]==1 ){
				break;
			}else{
				current_X+=j;
				current_Y+=i;
			}
		}
		if (temp_x != current_X || temp_y != current_Y) {
			while (transform.position != new Vector3 (current_Y, 0, -current_X)) {
				transform.position = transform.position + new Vector3(i,0,-j) * moveSpeed;
				yield return new WaitForSeconds(Time.deltaTime/100);
			}
			PlayOnceAudio();
			// 4 is checked before 3, and when hide_scene_name is "null", a 4 cell acts as ordinary
			// floor that still counts a step.
			if(map[current_X,current_Y]==4 && hide_scene_name!="null"){
				GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction(hide_scene_name);
			}else if(map[current_X,current_Y]==3){
				if(GameObject.Find ("Manager").GetComponent<MedalCollection>()){
				GameObject.Find("Manager").GetComponent<MedalCollection>().saveMedal();
				}
				GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction(nextSceneName);
			}else if(GameObject.Find ("Manager").GetComponent<MedalCollection>()){
			GameObject.Find("Manager").GetComponent<MedalCollection>().addSetpCount();
			}
		}
		is_moving = false;
	}
	
	/// <summary>
	/// The End's cell stays in the grid as 3 and never moves.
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
					End_Object.transform.position=new Vector3(n,-0.375f,-m);
				}
				k++;
			}
		}
	}
	public void SetInitPosition(int i,int j){
		current_X = i;
		current_Y = j;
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
