/*
 * Checks that starting a level from a level file lays its map pieces under the "Map" object at y
 * -0.375, places the player and other named pieces, and stores the current scene and the highest
 * reached scene in prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadMapTests {

	[Fact]
	public void LevelPlacesPiecesAndRaisesMaxScene() {
		Play.Start("1-1",
			"1-1", Play.Level("MoveManager_zu", "4,5:11111124511603111111", "max_scene=2"),
			"1-0", Play.Level("MoveManager_zu", "4,5:11111124511603111111", "max_scene=1"));
		Transform map = GameObject.Find("Map").transform;
		// Takes every direct child of Map, in child order.
		Transform[] pieces = Enumerable.Range(0, map.childCount).Select(map.GetChild).ToArray();
		Assert.Equal(14, pieces.Count(t => t.name == "Cell1(Clone)" && t.position.y == -0.375f));
		Assert.Contains(pieces, t => t.name == "Cell4(Clone)" && t.position == new Vector3(2, -0.375f, -1));
		Assert.Equal(new Vector3(3, -0.375f, -1), GameObject.Find("ZU0").transform.position);
		Assert.Equal(new Vector3(1, -0.375f, -2), GameObject.Find("21").transform.position);
		Assert.Equal("1-1", PlayerPrefs.GetString("CurrentSceneString"));
		Assert.Equal(2, PlayerPrefs.GetInt("MaxScene"));
		// The "1-0" file says max_scene=1, so MaxScene staying at 2 shows a lower value never
		// overwrites a higher one.
		Game.Begin("1-0");
		Assert.Equal("1-0", PlayerPrefs.GetString("CurrentSceneString"));
		Assert.Equal(2, PlayerPrefs.GetInt("MaxScene"));
	}
}
