/*
 * Runs scene transitions by lerping a sprite's color in timed steps. At start it moves from
 * HideScene toward ShowScene. On request it moves toward HideScene, then loads the named scene or
 * quits on "Exit".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {
	 
	public SpriteRenderer camera_layout;
	public Color ShowScene;
	public Color HideScene;
	private string next_scene_name;
	private float delay_scene_speed = 0.001f;

	void Start () {
		StartCoroutine(delayScene(-1));
	}

	void Update () {
		
	}

	public void ChangeSceneFunction(string scene_name) {
		StartCoroutine(delayScene(1));
		// The coroutine yields before reading next_scene_name, so setting it after the start still
		// works.
		next_scene_name = scene_name;
	}
	// after [delay] seconds, load the next level.
	IEnumerator delayScene(int direction){
		int steps = 50;
		if (direction == 1)
		{
			for(int i=0;i<steps;i++) {
				camera_layout.color = Color.Lerp(ShowScene,HideScene, (1.0f*i)/steps);
				yield return new WaitForSeconds(delay_scene_speed);  
			} 
			if (next_scene_name == "Exit")
			{
				Application.Quit();
				yield break;
			}
			SceneManager.LoadScene(next_scene_name);
		}
		else
		{
			// The loop runs 100 steps with the fraction taken over 50; Color.Lerp clamps, so the
			// second half holds ShowScene.
			for(int i=0;i<100;i++) {
				camera_layout.color = Color.Lerp(HideScene,ShowScene, (1.0f*i)/steps);
				yield return new WaitForSeconds(delay_scene_speed);  
			} 
		}
	}
}
