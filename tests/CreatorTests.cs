/*
 * Plays the map creator from lines of arrow and keypad keys through Game.Play and checks the
 * MapContent string it holds. The first test also writes that string into a level file and plays
 * it as a level.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CreatorTests {

	static string Content() {
		return Object.FindObjectsOfType<MapCreatorManager>()[0].MapContent;
	}

	[Fact]
	public void PaintedMapPlaysAsLevel() {
		Play.Start("creator", "creator", "Heigth=5\nWeight=7");
		Game.Play("DownArrow RightArrow Keypad2 DownArrow DownArrow Keypad3 UpArrow RightArrow RightArrow Keypad1 Return");
		// The text holds the Heigth and Weight values, then one digit for each cell, row by row: a
		// 5 by 7 creator gives 35 digits.
		Assert.Equal("5,7:11111111200001100100113000011111111", Content());
		File.WriteAllText(Path.Combine(Scenes.levels, "made.txt"), Play.Level("MoveManager_normal", Content(), "nextSceneName=credits"));
		Game.Begin("made");
		Game.Play("DownArrow");
		Assert.Equal("credits", Play.Scene());
	}

	[Fact]
	public void CreatorRules() {
		Play.Start("creator", "creator", "Heigth=4\nWeight=4");
		Game.Play("UpArrow LeftArrow");
		Assert.Equal("0,0", Play.Cell("Creator"));
		Game.Play("Keypad2 DownArrow RightArrow Keypad2 Keypad3 Return");
		Assert.Equal("4,4:1111120110011111", Content());
		Game.Play("Escape");
		Assert.Equal("4,4:", Content());
		Assert.Equal("0,0", Play.Cell("Creator"));
		Game.Play("Return");
		Assert.Equal("4,4:1111100110011111", Content());
	}
}
