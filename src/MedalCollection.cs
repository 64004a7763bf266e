/*
 * Shows zero to three medal objects, lowering the count as a level's step total passes set
 * thresholds, and keeps the best count per scene in PlayerPrefs. The move managers call
 * addSetpCount after each move that changes a position and call saveMedal when the goal is
 * reached.
 */
using UnityEngine;

public class MedalCollection : MonoBehaviour {
	[Tooltip("分别对应1/2/3个奖牌的步数")]
	public int medal_setp_count_1;
	[Tooltip("分别对应1/2/3个奖牌的步数")]
	public int medal_setp_count_2;
	[Tooltip("分别对应1/2/3个奖牌的步数")]
	public int medal_setp_count_3;
	private int current_setp_count;
	private int current_medal;
	GameObject[] medal_object = new GameObject[3];
	void Awake ()
	{
		medal_object[0] = GameObject.Find("Medal1");
		medal_object[1] = GameObject.Find("Medal2");
		medal_object[2] = GameObject.Find("Medal3");
	}
	void Start () {
	}
	void Update () {
	
	}
	/// <summary>
	/// Activates the first medal_count of Medal1..Medal3 and hides the rest; a count above 3 shows
	/// all three but is still stored.
	/// </summary>
	void SetMedal(int medal_count){
		for(int i=0;i<3;i++){
			if(i<medal_count){
				medal_object[i].SetActive(true);
			}else{
				medal_object[i].SetActive(false);
			}
		}
		current_medal = medal_count;
	}
	public void InitMedal(int medal_count){
		medal_object[0] = GameObject.Find("Medal1");
		medal_object[1] = GameObject.Find("Medal2");
		medal_object[2] = GameObject.Find("Medal3");
		for(int i=0;i<3;i++){
			if(i<medal_count){
				medal_object[i].SetActive(true);
			}else{
				medal_object[i].SetActive(false);
			}
		}
		current_medal = medal_count;
	}
	public void addSetpCount(){
		current_setp_count ++;
		// The bands assume medal_setp_count_3 <= _2 <= _1; with 5, 8 and 12, steps 1–5 show three
		// medals, 6–8 two, 9–12 one, then none.
		if (current_setp_count <= medal_setp_count_3) {
			SetMedal(3);
		}
		if (current_setp_count>medal_setp_count_3 && current_setp_count <= medal_setp_count_2) {
			SetMedal(2);
		}
		if (current_setp_count>medal_setp_count_2 && current_setp_count <= medal_setp_count_1) {
			SetMedal(1);
		}
		if (current_setp_count > medal_setp_count_1) {
			SetMedal(0);
		}
	}
	public void addMedals(){
		current_medal++;
		SetMedal (current_medal);
	}
	public void saveMedal(){
		// GetInt returns 0 for a scene with no saved value, so the first positive count is
		// written.
		if (current_medal > PlayerPrefs.GetInt (Application.loadedLevelName)) {
			PlayerPrefs.SetInt (Application.loadedLevelName, current_medal);
		}
	}
}
