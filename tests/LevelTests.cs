/*
 * Builds small levels from map strings, plays them with Game.Play and checks where pieces end up
 * (as row,column), the medals shown, the best count saved under the level's name and which scene
 * comes next. In the maps, the expectations show 1 as wall, 2 as the player's start, 3 as the
 * exit, 4 as the hidden exit, 5 as an enemy and 6 as a cell that adds a medal.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	const string normal = "MoveManager_normal";
	const string zu = "MoveManager_zu";
	const string medals = "medal_setp_count_1=9\nmedal_setp_count_2=5\nmedal_setp_count_3=0\n";

	[Fact]
	public void OnePieceSlidesToWallAndWinsOnExit() {
		// Row 1 is 1200001, so the player slides right from 1,1 to 1,5, stopping at the wall, then
		// down onto the exit at 3,5. Two moves against thresholds 6, 4 and 2 keep three medals.
		Play.Start("n", "n", Play.Level(normal, "5,7:11111111200001101010110000311111111", "nextSceneName=credits\nmedal_setp_count_1=6\nmedal_setp_count_2=4\nmedal_setp_count_3=2"));
		Game.Play("RightArrow");
		Assert.Equal("1,5", Play.Cell("Player"));
		Game.Play("DownArrow");
		Assert.Equal(3, PlayerPrefs.GetInt("n"));
		Assert.Equal("credits", Play.Scene());
	}

	[Fact]
	public void OnePieceHiddenCellBlockedMoveRestartAndBack() {
		string map = "5,7:11111111200041100000110000311111111";
		Play.Start("h", "h", Play.Level(normal, map, medals + "hide_scene_name=null"), "g", Play.Level(normal, map, "hide_scene_name=credits"));
		// A blocked move plays no sound and costs no medal.
		Assert.DoesNotContain("sound", Play.Output("LeftArrow"));
		Assert.Equal(3, Play.Medals());
		Game.Play("RightArrow");
		Assert.Equal("1,5", Play.Cell("Player"));
		Assert.Equal(2, Play.Medals());
		Assert.Equal("h", Play.Scene());
		Game.Play("R");
		Assert.Equal("1,1", Play.Cell("Player"));
		Game.Play("Escape");
		Assert.Equal("mainscene", Play.Scene());
		Game.Begin("g");
		Game.Play("RightArrow");
		Assert.Equal("credits", Play.Scene());
	}

	[Fact]
	public void SlidingExitMovesWithPlayer() {
		Play.Start("s", "s", Play.Level("MoveManager_2_10", "5,7:11111111200001100000110003011111111", "nextSceneName=credits"));
		Game.Play("RightArrow");
		Assert.Equal("1,5", Play.Cell("Player"));
		Assert.Equal("3,5", Play.Cell("End"));
		Game.Play("DownArrow");
		Assert.Equal("credits", Play.Scene());
	}

	[Fact]
	public void EnemiesStepLeftAndMedalIsPickedUp() {
		// The rows are nine cells wide. Enemies start at 1,7 and 2,7, and the test expects them
		// one column further left after each move.
		Play.Start("z", "z", Play.Level(zu, "5,9:111111111120000051100000051160000031111111111"));
		Assert.Equal(0, Play.Medals());
		Game.Play("DownArrow");
		Assert.Equal("3,1", Play.Cell("Player"));
		Assert.Equal(1, Play.Medals());
		Assert.Null(GameObject.Find("31"));
		Assert.Equal("1,6", Play.Cell("ZU0"));
		Assert.Equal("2,6", Play.Cell("ZU1"));
		Game.Play("UpArrow");
		Game.Play("RightArrow");
		Assert.Equal("1,4", Play.Cell("Player"));
		Assert.Equal("2,4", Play.Cell("ZU1"));
	}

	// An enemy reaching column 1 reloads; enemies stop before a wall or the player; the exit saves;
	// the hidden exit leads on with no MedalCollection on the Manager.
	[Fact]
	public void EnemyRules() {
		Play.Start("x",
			"h", Play.Level(zu, "3,5:111111204111111", "hide_scene_name=credits"),
			"x", Play.Level(zu, "4,5:11111120011050111111"),
			"y", Play.Level(zu, "4,5:11111120011603111111", "nextSceneName=credits"),
			"z", Play.Level(zu, "5,7:11111111000001120053110150011111111"));
		// The enemy starts at 2,2 and steps into column 1, so the level reloads and both pieces
		// are back at their start.
		Game.Play("RightArrow");
		Assert.Equal("1,1", Play.Cell("Player"));
		Assert.Equal("2,2", Play.Cell("ZU0"));
		Game.Begin("z");
		Game.Play("RightArrow");
		// The player stops at 2,3, before the enemy at 2,4, which does not step into the player.
		// The enemy at 3,3 stays because 3,2 is a wall.
		Assert.Equal("2,3", Play.Cell("Player"));
		Assert.Equal("2,4", Play.Cell("ZU0"));
		Assert.Equal("3,3", Play.Cell("ZU1"));
		Game.Begin("y");
		Game.Play("DownArrow RightArrow");
		Assert.Equal(1, PlayerPrefs.GetInt("y"));
		Assert.Equal("credits", Play.Scene());
		Game.Begin("h");
		// The first Manager is switched off, so Find returns the new one, which has ChangeScene
		// but no MedalCollection.
		GameObject.Find("Manager").SetActive(false);
		new GameObject("Manager").AddComponent<ChangeScene>().camera_layout = GameObject.Find("Fade").GetComponent<SpriteRenderer>();
		Game.Play("RightArrow");
		Assert.Equal("credits", Play.Scene());
	}

	[Fact]
	public void MedalsFallWithSteps() {
		Play.Start("m", "m", Play.Level(normal, "4,5:11111120011103111111", "medal_setp_count_1=3\nmedal_setp_count_2=2\nmedal_setp_count_3=1"));
		int[] shown = new int[4];
		for (int k = 0; k < 4; k++) {
			Game.Play(k % 2 == 0 ? "RightArrow" : "LeftArrow");
			shown[k] = Play.Medals();
		}
		// With thresholds 3, 2 and 1, each move takes one medal away.
		Assert.Equal(new[] { 3, 2, 1, 0 }, shown);
	}

	[Fact]
	public void BestMedalCountIsNeverLowered() {
		Play.Start("m", "m", Play.Level(normal, "4,5:11111120011103111111", medals + "nextSceneName=credits"));
		PlayerPrefs.SetInt("m", 3);
		Game.Play("RightArrow DownArrow");
		Assert.Equal("credits", Play.Scene());
		Assert.Equal(3, PlayerPrefs.GetInt("m"));
	}
}
