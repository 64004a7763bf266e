using UnityEngine;
using Xunit;

public class TwoPlayerTests {

	const string mover = "MoveManager_twoPlayer";

	// Side by side in a row, a move down is not lined up: each slides to its own exit.
	[Fact]
	public void BothSlideAndBothOnExitsWins() {
		Play.Start("t", "t", Play.Level(mover, "7,7:1111111120002110000011000001100000113000311111111", "nextSceneName=credits"));
		Game.Play("DownArrow");
		Assert.Equal("credits", Play.Scene());
	}

	// In one column, a move down sends the front piece to the wall and the other right behind it;
	// then joined, the pair stops as soon as either piece is blocked. In one row, the partner in
	// front leads a move right.
	[Fact]
	public void LinedUpThenJoined() {
		Play.Start("t", "t", Play.Level(mover, "7,7:1111111100000110200011000001102000110000111111111"), "r", Play.Level(mover, "5,7:11111111200201100000110000011111111"));
		Game.Play("DownArrow");
		Assert.Equal("4,2", Play.Cell("Player"));
		Assert.Equal("5,2", Play.Cell("Player_Fellow"));
		Game.Play("RightArrow");
		Assert.Equal("4,4", Play.Cell("Player"));
		Assert.Equal("5,4", Play.Cell("Player_Fellow"));
		Game.Begin("r");
		Game.Play("RightArrow");
		Assert.Equal("1,4", Play.Cell("Player"));
		Assert.Equal("1,5", Play.Cell("Player_Fellow"));
	}

	// The partner rests on its exit while the player slides onto the other one.
	[Fact]
	public void WinsWithRestingPiece() {
		Play.Start("t", "t", Play.Level(mover, "7,7:1111111120003111000011000201100000110003111111111", "nextSceneName=credits"));
		Game.Play("DownArrow");
		Assert.Equal("5,4", Play.Cell("Player_Fellow"));
		Assert.Equal("t", Play.Scene());
		Game.Play("RightArrow");
		Assert.Equal("credits", Play.Scene());
	}
}
