/*
 * A two-piece grid sliding puzzle in which this object and Player_Fellow start on the first and
 * second 2 cells. The level is won when both pieces stand on 3 cells, which End1 and End2 mark.
 * Before the pieces are joined, a move slides them independently, or as a touching pair when they
 * are in line with no 1 between them. Once joined, they move in lockstep. After each move that
 * changes a position, the grid is rewritten so the pieces' cells hold 2 and the cells they left
 * get their saved values back, and the joining test reads those 2 marks.
 */
using UnityEngine;
using System.Collections;

public class MoveManager_twoPlayer : MonoBehaviour {
	
	private LoadMap mapManager;
	private string mapFileContent;
	private int[,] map;
	private int Width;
	private int Height;
	private int current_X_P;
	private int current_Y_P;
	private bool is_moving;
	/// <summary>
	/// Any direction key's key-up clears this, so releasing one key re-arms input even while
	/// another is still held.
	/// </summary>
	private bool is_button_down;
	private GameObject Player_Fellow_Object;
	private int current_X_F;
	private int current_Y_F;
	/// <summary>
	/// These are the grid values under each piece before it was stamped with 2; they start at 0, so
	/// a starting 2 cell becomes 0 once it is left.
	/// </summary>
	private int last_state_P;
	private int last_state_F;
	/// <summary>
	/// It is set once the pieces stand next to each other and is never cleared in this class.
	/// </summary>
	private bool if_AddFellower;
	
	[Tooltip("必须是可以被一整÷的小数如 0.1f 0.25f")]
	public float moveSpeed=0.5f;
	[Tooltip("下一关的scene名称")]
	public string nextSceneName = "1-1";
	
		void Awake ()
	{
		Player_Fellow_Object = GameObject.Find("Player_Fellow");
		mapManager = GameObject.Find("Map").GetComponent<LoadMap>();
	}
	
	
	// Use this for initialization
	void Start ()
	{
		is_moving = false;
		is_button_down=false;
		LoadMapFile();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// is_button_down allows only one move per key press; holding a key does not repeat it.
		if (Input.GetKeyDown (KeyCode.D)||Input.GetKeyDown (KeyCode.RightArrow)) {
			if(!is_button_down && !is_moving){
			is_button_down = true;
			StartCoroutine (move (1, 0));	
			}
		}
		if(Input.GetKeyUp (KeyCode.D)||Input.GetKeyUp (KeyCode.RightArrow)){
			is_button_down = false;
		}
		if (Input.GetKeyDown (KeyCode.A)||Input.GetKeyDown (KeyCode.LeftArrow)) {
			if(!is_button_down && !is_moving){
				is_button_down = true;
				StartCoroutine (move (-1, 0));	
			}
		}
		if(Input.GetKeyUp (KeyCode.A)||Input.GetKeyUp (KeyCode.LeftArrow)){
			is_button_down = false;
		}
		if (Input.GetKeyDown (KeyCode.S)||Input.GetKeyDown (KeyCode.DownArrow)) {
			if(!is_button_down && !is_moving){
				is_button_down = true;
				StartCoroutine (move (0, 1));	
			}
		}
		if(Input.GetKeyUp (KeyCode.S)||Input.GetKeyUp (KeyCode.DownArrow)){
			is_button_down = false;
		}
		if (Input.GetKeyDown (KeyCode.W)||Input.GetKeyDown (KeyCode.UpArrow)) {
			if(!is_button_down && !is_moving){
				is_button_down = true;
				StartCoroutine (move (0, -1));	
			}
		}
		if(Input.GetKeyUp (KeyCode.W)||Input.GetKeyUp (KeyCode.UpArrow)){
			is_button_down = false;
		}
		// Return only logs the join flag.
		if (Input.GetKeyDown (KeyCode.Return)) {
			Debug.Log(if_AddFellower);
		}
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown ("Back")) {
			Back ();
		}
		if (Input.GetButtonDown ("Start") || Input.GetKeyDown (KeyCode.R)) {
			Restart ();
		}
	}
	
	/// <summary>
	/// i is the column step and j the row step, with (row, col) drawn at world (col, 0, -row); each
	/// piece's start is saved to detect whether anything moved and which cells to restore.
	/// </summary>
	IEnumerator move(int i,int j){
		is_moving = true;
		int temp_x_p = current_X_P;
		int temp_y_p = current_Y_P;
		int temp_x_f = current_X_F;
		int temp_y_f = current_Y_F;
		//判断是否共线

		if (!if_AddFellower) {
			bool is_same = false;
			// is_same is true only when the pieces share the row of a left/right move or the column
			// of an up/down move with no wall cell between them.
			if ((i != 0 && current_X_F == current_X_P) || (j != 0 && current_Y_F == current_Y_P)) {
				if (current_X_F < current_X_P) {
					is_same = true;
					for (int k = current_X_F +1; k < current_X_P; k++) {
						if (map [k, current_Y_F] == 1) {
							is_same = false;	
						}
					}
				}
				if (current_X_F > current_X_P) {
					is_same = true;
					for (int k =current_X_P+1; k < current_X_F; k++) {
						if (map [k, current_Y_F] == 1) {
							is_same = false;	
						}
					}
				}
				
				if (current_Y_F < current_Y_P) {
					is_same = true;
					for (int k = current_Y_F+1; k < current_Y_P; k++) {
						if (map [current_X_F, k] == 1) {
							is_same = false;	
						}
					}
				}
				if (current_Y_F > current_Y_P) {
					is_same = true;
					for (int k = current_Y_P+1; k < current_Y_F; k++) {
						if (map [current_X_F, k] == 1) {
							is_same = false;	
						}
					}
				}	
			Debug.Log(is_same);
			}
			
			// Pieces that are not in line slide independently: each advances while its next cell
			// is not 1, and the loop ends when both are blocked.
			if (!is_same) {
				while (true) {
					if (map [current_X_P + j, current_Y_P + i] == 1 && map [current_X_F + j, current_Y_F + i] == 1) {
						break;
					} else {
						if (map [current_X_P + j, current_Y_P + i] != 1) {
							current_X_P += j;
							current_Y_P += i;
						}
						if (map [current_X_F + j, current_Y_F + i] != 1) {
							current_X_F += j;
							current_Y_F += i;
						}		
					}
				}
			} else {
				// Moving down in line, the piece with the larger row leads and slides until
				// blocked, and the other is placed one row above it. For example, with P at row 2,
				// F at row 4 and a 1 at row 7, F stops at 6 and P lands on 5.
				if (j == 1) {
					if (current_X_F > current_X_P) {
						while (true) {
							if (map [current_X_F + j, current_Y_F + i] == 1) {
								break;
							} else {	
								if (map [current_X_F + j, current_Y_F + i] != 1) {
									current_X_F += j;
									current_Y_F += i;
								}		
							}
						}
						current_X_P = current_X_F - 1;
						current_Y_P = current_Y_F;
					} else {
						while (true) {
							if (map [current_X_P + j, current_Y_P + i] == 1) {
								break;
							} else {
								if (map [current_X_P + j, current_Y_P + i] != 1) {
									current_X_P += j;
									current_Y_P += i;
								}		
							}
						}
						current_X_F = current_X_P - 1;
						current_Y_F = current_Y_P;
					}
				}
				// Moving up, the piece with the smaller row leads and the trailing one is placed
				// one row below it.
				if (j == -1) {
					if (current_X_F > current_X_P) {
						while (true) {
							if (map [current_X_P + j, current_Y_P + i] == 1) {
								break;
							} else {
								if (map [current_X_P + j, current_Y_P + i] != 1) {
									current_X_P += j;
									current_Y_P += i;
								}		
							}
						}
						current_X_F = current_X_P + 1;
						current_Y_F = current_Y_P;
					} else {
						while (true) {
							if (map [current_X_F + j, current_Y_F + i] == 1) {
								break;
							} else {	
								if (map [current_X_F + j, current_Y_F + i] != 1) {
									current_X_F += j;
									current_Y_F += i;
								}		
							}
						}
						current_X_P = current_X_F + 1;
						current_Y_P = current_Y_F;
					}
				}
				// Column moves set only the trailing piece's column, since both already share the
				// row.
				if (i == 1) {
					if (current_Y_F > current_Y_P) {
						while (true) {
							if (map [current_X_F + j, current_Y_F + i] == 1) {
								break;
							} else {	
								if (map [current_X_F + j, current_Y_F + i] != 1) {
									current_X_F += j;
									current_Y_F += i;
								}		
							}
						}
						current_Y_P = current_Y_F - 1;
					} else {
						while (true) {
							if (map [current_X_P + j, current_Y_P + i] == 1) {
								break;
							} else {
								if (map [current_X_P + j, current_Y_P + i] != 1) {
									current_X_P += j;
									current_Y_P += i;
								}		
							}
						}
						current_Y_F = current_Y_P - 1;
					}
				}
				if (i == -1) {
					if (current_Y_F > current_Y_P) {
						while (true) {
							if (map [current_X_P + j, current_Y_P + i] == 1) {
								break;
							} else {
								if (map [current_X_P + j, current_Y_P + i] != 1) {
									current_X_P += j;
									current_Y_P += i;
								}		
							}
						}
						current_Y_F = current_Y_P + 1;
					} else {
						while (true) {
							if (map [current_X_F + j, current_Y_F + i] == 1) {
								break;
							} else {	
								if (map [current_X_F + j, current_Y_F + i] != 1) {
									current_X_F += j;
									current_Y_F += i;
								}		
							}
						}
						
						current_Y_P = current_Y_F + 1;
					}
				}
			}
		} else {
				// Joined pieces stop as soon as either is blocked, which keeps their spacing
				// fixed; the inner checks then always pass.
				while(true){
					if (map [current_X_P + j, current_Y_P + i] == 1 || map [current_X_F + j, current_Y_F + i] == 1) {
						break;
					}else{
						if (map [current_X_P + j, current_Y_P + i] != 1) {
							current_X_P += j;
							current_Y_P += i;
						}
						if (map [current_X_F + j, current_Y_F + i] != 1) {
							current_X_F += j;
							current_Y_F += i;
						}}
				}
		}
		if (current_X_P != temp_x_p || current_Y_P != temp_y_p ||current_X_F != temp_x_f || current_Y_F != temp_y_f) {
			// Both pieces step in the same pass and share one wait, and each stops stepping once
			// it reaches its target.
			while (this.transform.position != new Vector3 (current_Y_P, 0, -current_X_P) || Player_Fellow_Object.transform.position != new Vector3 (current_Y_F, 0, -current_X_F)) {
				if(this.transform.position != new Vector3 (current_Y_P, 0, -current_X_P)){
					this.transform.position = this.transform.position + new Vector3(i,0,-j) * moveSpeed;
				}
				if(Player_Fellow_Object.transform.position != new Vector3 (current_Y_F, 0, -current_X_F)){
					Player_Fellow_Object.transform.position = Player_Fellow_Object.transform.position + new Vector3(i,0,-j) * moveSpeed;
				}
				yield return new WaitForSeconds(Time.deltaTime/100);
			}
			PlayOnceAudio();
			// Restoring both old cells before reading the new ones means a piece that moved into
			// the other's old cell reads its saved value rather than the 2 stamp.
			map[temp_x_f,temp_y_f]=last_state_F;
			map[temp_x_p,temp_y_p]=last_state_P;
			// The win needs both pieces on 3 cells at once; a single piece on a 3 is an ordinary
			// stop.
			if(map[current_X_P,current_Y_P]==3 && map[current_X_F,current_Y_F]==3){
				if(GameObject.Find ("Manager").GetComponent<MedalCollection>()){
					GameObject.Find("Manager").GetComponent<MedalCollection>().saveMedal();
				}
				GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction(nextSceneName);
			}else{
				// This saves what lies under each piece, then stamps both cells with 2 so the next
				// restore and the neighbor test work.
				last_state_F=map[current_X_F,current_Y_F];
				last_state_P=map[current_X_P,current_Y_P];
				map[current_X_P,current_Y_P]=2;
				map[current_X_F,current_Y_F]=2;
				if(GameObject.Find ("Manager").GetComponent<MedalCollection>()){
					GameObject.Find("Manager").GetComponent<MedalCollection>().addSetpCount();
				}
			}
		}
		//判断加不加伙伴
		if(map[current_X_P+1,current_Y_P]==2 || map[current_X_P,current_Y_P+1]==2 || map[current_X_P-1,current_Y_P]==2 || map[current_X_P,current_Y_P-1]==2||map[current_X_F+1,current_Y_F]==2 || map[current_X_F,current_Y_F+1]==2 || map[current_X_F-1,current_Y_F]==2 || map[current_X_F,current_Y_F-1]==2){
			if_AddFellower=true;
		}
		is_moving = false;
	}
	
	/// <summary>
	/// It uses the same "Height,Width:" format; the first 2 in row order is this piece and the
	/// second is Player_Fellow, while the first and second 3 place End1 and End2.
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
		bool isMarked = false;
		bool isEndMarked = false;
		for(int m=0;m<Height;m++){
			for(int n=0;n<Width;n++){
				map[m,n]=int.Parse(mapFileContent.Substring(k,1));
				if(map[m,n]==2){
					if(!isMarked){
				SetInitPosition(m,n);
						isMarked=true;
					}else{
						current_X_F=m;
						current_Y_F=n;
						Player_Fellow_Object.transform.position=new Vector3(n,0,-m);
					}
				}
				if(map[m,n]==3){
					if(!isEndMarked){
				GameObject.Find("End1").transform.position=new Vector3(n,-0.375f,-m);
						isEndMarked=true;
					}else{GameObject.Find("End2").transform.position=new Vector3(n,-0.375f,-m);}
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
