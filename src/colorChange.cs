/*
 * Cycles a SpriteRenderer's color between from and to: Update lerps across changetime seconds,
 * then swaps the two colors and resets the timer, so the fade runs back and forth.
 */
using UnityEngine;

public class colorChange : MonoBehaviour {

	public Color from;
	public Color to;
	public float changetime; 
	private float currentTime;

	// Use this for initialization
	void Start () {
		currentTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (currentTime < changetime) {
			GetComponent<SpriteRenderer> ().color = Color.Lerp (from, to, currentTime / changetime);
			currentTime += Time.deltaTime;
		} else {
			// The swap frame sets no color; the next frame starts from the previous end color.
			Color temp = to;
			to = from;
			from = temp;
			currentTime = 0f;
			Debug.Log ("get it");
		}
	}
}
