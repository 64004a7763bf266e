using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests {

	[Fact]
	public void ChangeSceneFadesThenLoads() {
		Play.Start("credits");
		SpriteRenderer fade = GameObject.Find("Fade").GetComponent<SpriteRenderer>();
		Assert.Equal(0f, fade.color.a);
		GameObject.Find("Manager").GetComponent<ChangeScene>().ChangeSceneFunction("welcome");
		// After 25 frames the fade is only half done and the scene is still credits, so the load
		// waits for the fade to end.
		for (int n = 0; n < 25; n++) Engine.Frame();
		Assert.Equal(0.5f, fade.color.a, 2);
		Assert.Equal("credits", Play.Scene());
		Game.Play("wait 30");
		Assert.Equal("welcome", Play.Scene());
	}

	[Fact]
	public void WelcomeReturnGoesOnAndEscapeQuits() {
		Play.Start("welcome");
		Game.Play("Return");
		Assert.Equal("mainscene", Play.Scene());
		Game.Begin("welcome");
		Game.Play("Escape");
		// Escape only sets the quit flag; the scene does not change.
		Assert.True(Engine.quit);
		Assert.Equal("welcome", Play.Scene());
	}

	// Held for several frames, Return starts one fade, which goes on.
	[Fact]
	public void CreditsReturnGoesToWelcome() {
		Play.Start("credits");
		Game.Play("Return");
		Assert.Equal("welcome", Play.Scene());
		Game.Begin("credits");
		Input.held.Add("Return");
		for (int n = 0; n < 25; n++) Engine.Frame();
		Input.held.Clear();
		// Half faded after 25 held frames, the same as one fade started on the first frame.
		Assert.Equal(0.5f, GameObject.Find("Fade").GetComponent<SpriteRenderer>().color.a, 1);
	}

	[Fact]
	public void MenuButtonsRaiseLoadAndSwitchSound() {
		Play.Start("mainscene", "1-1", Play.Level("MoveManager_normal", "3,4:111112011111"));
		// The first click sets sound to 1 and shows SoundOff. The clicked button sits at local z
		// -0.5 while the untouched credits button stays at 0.
		Game.Play("click sound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Null(GameObject.Find("SoundOn"));
		Assert.NotNull(GameObject.Find("SoundOff"));
		Assert.Equal(-0.5f, GameObject.Find("sound").transform.localPosition.z);
		Assert.Equal(0f, GameObject.Find("credits").transform.localPosition.z);
		Game.Play("click sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.NotNull(GameObject.Find("SoundOn"));
		Assert.Null(GameObject.Find("SoundOff"));
		Game.Play("click 1-1");
		Assert.Equal("1-1", Play.Scene());
	}

	[Fact]
	public void LevelCameraFollowsTurnsZoomsAndMutes() {
		Play.Start("c", "c", Play.Level("MoveManager_normal", "3,6:111111120001111111"));
		// The pref is set after Start, so Begin runs again to load the level with it.
		PlayerPrefs.SetInt("sound", 1);
		Game.Begin("c");
		// With sound at 1, a move plays its sound at volume 0, so 1 means muted.
		Assert.Contains("sound played at volume 0", Play.Output("RightArrow"));
		Game.Play("wait 100");
		Assert.Equal(GameObject.Find("Player").transform.position.x, Camera.main.transform.position.x, 1);
		// These large drags end at pitch 30 or 80 and yaw 60 or 0, the values the camera holds at
		// for them.
		Game.Play("mouse 100 100");
		Assert.Equal(new Vector3(30, 60, 0), Camera.main.transform.rotation.eulerAngles);
		Game.Play("mouse -100 -100");
		Assert.Equal(new Vector3(80, 0, 0), Camera.main.transform.rotation.eulerAngles);
		// Scrolling 10 either way stops the zoom at 3 or 8.
		Game.Play("scroll 10");
		Assert.Equal(3f, Camera.main.orthographicSize);
		Game.Play("scroll -10");
		Assert.Equal(8f, Camera.main.orthographicSize);
	}

	[Fact]
	public void MenuCameraEasesToTarget() {
		Play.Start("mainscene");
		Assert.Equal(GameObject.Find("Target").transform.position, Camera.main.transform.position);
		Camera.main.transform.position = Vector3.zero;
		// One frame from the origin leaves the camera strictly between the origin and the target,
		// so it eases rather than jumps.
		Engine.Frame();
		float x = Camera.main.transform.position.x;
		Assert.InRange(x, 0.01f, GameObject.Find("Target").transform.position.x - 0.01f);
	}

	[Fact]
	public void RotatorTurnsAndColourBlinks() {
		Play.Start("welcome");
		Transform rotator = GameObject.Find("Rotator").transform;
		SpriteRenderer title = GameObject.Find("Title").GetComponent<SpriteRenderer>();
		float before = rotator.rotation.eulerAngles.y;
		List<float> green = new List<float>();
		for (int n = 0; n < 110; n++) {
			Engine.Frame();
			green.Add(title.color.g);
		}
		Assert.Equal((before + 22f) % 360f, rotator.rotation.eulerAngles.y, 2);
		Assert.Contains(green, g => g < 0.05f);
		Assert.Contains(green, g => g > 0.3f && g < 0.7f);
		// The first near-zero green comes before the last near-full one, so the title dims and
		// then brightens again.
		Assert.True(green.IndexOf(green.Find(g => g < 0.05f)) < green.FindLastIndex(g => g > 0.95f));
	}
}
