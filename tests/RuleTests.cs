// The rules and branches that the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void SpeedAndSpawnWaitFollowTheScoreAndMiniGamesSpawnThreeTimesAsOften()
	{
		Play.StartGame();
		Game game = Play.Find<Game>("Main");
		GameConstants.score = 12000;
		Scene.Run(1);
		// At a score of 12000 the speed is 140 and the spawn wait is 160 / 140 ≈ 1.1429.
		Assert.Equal(140, GameConstants.currentVel);
		Assert.Equal(160f / 140, game.wait, 4);
		MainController.changeState(GameState.MiniGame1);
		Scene.Run(2);
		// In a mini-game the wait is a third of that, ≈ 0.381.
		Assert.Equal(160f / 140 / 3, game.wait, 4);
		GameConstants.score = 25000;
		Scene.Run(1);
		Assert.Equal(200, GameConstants.currentVel);
	}

	[Theory]
	[InlineData(GameState.Game, "Portal", "Ammo")]
	[InlineData(GameState.MiniGame1, "Ammo", "Portal")]
	[InlineData(GameState.MiniGame2, "GoldCoin", "Heart")]
	public void BlocksCarryItemsByStateAndBlueCoinsByWidth(GameState state, string carried, string never)
	{
		Play.StartGame();
		if (state != GameState.Game) {
			MainController.changeState(state);
			Scene.Run(2);
		}
		Block block = Play.Put("Block", 0, 0).GetComponent<Block>();
		HashSet<string> items = new HashSet<string>();
		int most = 0;
		// 200 calls are made to see the random outcomes. Each call that adds children is measured
		// by how many it added, and the last OTSprite found under the block is taken as the item
		// it added.
		for (int i = 0; i < 200; i++) {
			int before = block.transform.childCount;
			block.CreateCoins();
			int added = block.transform.childCount - before;
			if (added == 0) continue;
			string name = block.GetComponentsInChildren<OTSprite>().Last().name;
			items.Add(name);
			if (name == "BlueCoin") most = System.Math.Max(most, added);
		}
		Assert.Contains(carried, items);
		Assert.DoesNotContain(never, items);
		// The largest row of blue coins seen on the 120-wide block is 5.
		Assert.Equal(5, most);
	}

	[Fact]
	public void BlocksStayThroughAPauseAndGoWhenThePlayStateLeavesThem()
	{
		Play.StartGame();
		OTSprite block = Play.Put("Block", 0, -500);
		Scene.Hold(KeyCode.Escape, 1);
		Scene.Run(35);
		// The block does not move during the pause.
		Assert.Equal(-500, block.position.y, 3);
		Scene.Touch("BackBtn", 1);
		Scene.Run(1);
		Assert.Contains(block.gameObject, Host.objects);
		MainController.changeState(GameState.MiniGame1);
		Scene.Run(2);
		// The block survives the pause and the resume, and goes only when the state changes to
		// MiniGame1.
		Assert.DoesNotContain(block.gameObject, Host.objects);
	}

	[Fact]
	public void LivesStopAtFiveAndASpikeBlockHitsOnlyOnce()
	{
		Play.StartGame();
		for (int i = 0; i < 3; i++) {
			Play.PutOnPlayer("Heart");
			Scene.Run(1);
		}
		// Three more hearts bring the player from 3 lives to 5, not 6.
		Assert.Equal(5, GameConstants.currentLives);
		Assert.Equal(5, Play.Count("Heart"));
		OTSprite spikes = Play.PutOnPlayer("PicosSmall");
		Scene.Run(1);
		// Putting the player back on the same spikes, now tagged Block, takes no second life.
		Play.player.position = spikes.position;
		Scene.Run(2);
		Assert.Equal(4, GameConstants.currentLives);
	}

	[Fact]
	public void BeingCrushedUnderTheTopSpikesOrLosingTheLastLifeEndsTheGame()
	{
		Play.StartGame();
		Play.player.position = new Vector2(0, 560);
		// The block's top is exactly the player's bottom, so the block pushes the player; the
		// player's top, at 560 + 51.2 = 611.2, then reaches past the top spikes' lower edge at
		// 600.
		Play.Put("Block", 0, 560 - 51.2f - 19.2f);
		Scene.Run(2);
		Assert.Equal(GameState.Lost, GameConstants.currentState);
		Play.StartGame();
		for (int i = 0; i < 3; i++) {
			Play.PutOnPlayer("PicosSmall");
			Scene.Run(1);
		}
		Scene.Run(1);
		Assert.Equal(GameState.Lost, GameConstants.currentState);
	}

	[Fact]
	public void ABlockPushingThePlayerOntoTheLowSpikesEndsMiniGameOne()
	{
		Play.StartGame();
		MainController.changeState(GameState.MiniGame1);
		Scene.Run(40);
		Assert.Equal(GameState.MiniGame1, GameConstants.currentState);
		// -480 is the player's height in MiniGame1; the offsets are the two half heights, and the
		// 2 puts the block 2 units into the player.
		Play.Put("Block", 0, -480 + 51.2f + 19.2f - 2);
		Scene.Run(20);
		Assert.Equal(GameState.Game, GameConstants.currentState);
	}

	[Fact]
	public void TheBestScoreIsOnlyRaised()
	{
		Play.StartGame();
		GameConstants.score = 1000;
		Play.Lose();
		Scene.Run(35);
		Scene.Touch("LostMenuBtn", 1);
		Scene.Run(35);
		Scene.Touch("Background1", 1);
		GameConstants.score = 500;
		Play.Lose();
		// The lower second score leaves the saved best at 1000.
		Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void TheMenuStartsNoGameUntilReadyAndAboutOpensOnlyFromTheMenuOnce()
	{
		Play.StartGame();
		// About called during a game does not change the state.
		Play.Find<Buttons>("Main").About();
		Scene.Run(1);
		Assert.Equal(GameState.Game, GameConstants.currentState);
		Scene.Hold(KeyCode.Escape, 1);
		Scene.Run(35);
		Scene.Touch("PauseMenuBtn", 1);
		// A touch on the background right after returning to the menu does not start a game.
		Scene.Touch("Background1", 1);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
		Scene.Run(35);
		Scene.Touch("AboutBtn", 1);
		Scene.Run(35);
		Scene.Touch("AboutMenuBtn", 1);
		Scene.Run(35);
		// A second touch on AboutBtn leaves the state at MainMenu.
		Scene.Touch("AboutBtn", 1);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
	}

	[Fact]
	public void PauseInAMiniGameResumesItAndTheMenuThenUndoesThatMiniGameAsAfterALostOne()
	{
		Play.StartGame();
		MainController.changeState(GameState.MiniGame1);
		Scene.Run(35);
		Scene.Touch("PauseBtn", 1);
		Scene.Run(35);
		Scene.Touch("BackBtn", 1);
		Assert.Equal(GameState.MiniGame1, GameConstants.currentState);
		Scene.Hold(KeyCode.Escape, 1);
		Scene.Run(35);
		Scene.Touch("PauseMenuBtn", 1);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
		Assert.Equal(GameState.MiniGame1, GameConstants.lastState2);
		Assert.Contains("ads: banner MediumRect at MiddleBottom", Play.log.ToString());
		Scene.Run(35);
		// After the menu, Picos2 is back at its built height of -700, and Grass is back there
		// after a lost MiniGame2.
		Assert.Equal(-700, GameObject.Find("Picos2").transform.position.y, 3);
		Play.StartGame();
		MainController.changeState(GameState.MiniGame2);
		Scene.Run(35);
		MainController.changeState(GameState.Lost);
		Scene.Run(35);
		Scene.Touch("LostMenuBtn", 1);
		Scene.Run(35);
		Assert.Equal(-700, GameObject.Find("Grass").transform.position.y, 3);
		Assert.Contains("ads: banner MediumRect at MiddleBottom", Play.log.ToString());
	}

	[Fact]
	public void ScaleUsesTheWidthRatioForBothSidesWhenProportionalAndOnlyMovesPlainObjects()
	{
		Play.Start();
		Assert.Equal("(1.5, 1.6)", Scale.aspectRatio.ToString());
		OTSprite heart = OT.CreateSprite("Heart");
		heart.position = new Vector2(10, 10);
		heart.GetComponent<Scale>().isProportional = true;
		heart.GetComponent<Scale>().Start();
		// A proportional 30×30 heart uses the width ratio 1.5 for both sides, giving 45×45, while
		// its position is scaled by both ratios: (10, 10) becomes (15, 16).
		Assert.Equal("(45, 45)", heart.size.ToString());
		Assert.Equal("(15, 16)", heart.position.ToString());
		GameObject plain = new GameObject("Plain");
		plain.transform.position = new Vector3(10, 10, 5);
		plain.AddComponent<Scale>().Start();
		// An object without a sprite only has its position scaled; z stays 5.
		Assert.Equal("(15, 16, 5)", plain.transform.position.ToString());
	}
}
