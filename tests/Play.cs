// Drives the example's scene for the tests: a fresh start, the objects the player meets, and what the log says.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static StringWriter log;

	// As after a fresh install (or a restart, keeping the saved settings): the splash, then the menu.
	public static void Start(bool restart = false)
	{
		if (!restart) File.Delete(PlayerPrefs.file);
		GameConstants.score = 0;
		GameConstants.ammo = 50;
		GameConstants.currentLives = 3;
		GameConstants.currentVel = 80;
		GameConstants.gameCount = 0;
		GameConstants.currentState = GameConstants.lastState = GameConstants.lastState2 = GameState.Splash;
		Publish.init = Publish.login = false;
		Random.seed = 7;
		log = new StringWriter();
		System.Console.SetOut(log);
		Scene.Build();
		Scene.Run(60);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
	}

	public static void StartGame()
	{
		Start();
		Scene.Touch("Background1", 1);
		Assert.Equal(GameState.Game, GameConstants.currentState);
	}

	// The player falls off the bottom of the screen.
	public static void Lose()
	{
		player.position = new Vector2(0, -700);
		Scene.Run(2);
		Assert.Equal(GameState.Lost, GameConstants.currentState);
	}

	public static OTSprite player { get { return OT.Sprite("Shaman"); } }
	public static MainController main { get { return GameObject.Find("Main").GetComponent<MainController>(); } }

	// A copy of a prototype, scaled to the screen as the game scales it, where the player meets it.
	public static OTSprite Put(string prototype, float x, float y)
	{
		OTSprite s = OT.CreateSprite(prototype);
		s.GetComponent<Scale>().Start();
		s.position = new Vector2(x, y);
		Block block = s.GetComponent<Block>();
		if (block != null) block.blockType = GameConstants.currentState;
		return s;
	}

	public static OTSprite PutOnPlayer(string prototype)
	{
		return Put(prototype, player.position.x, player.position.y);
	}

	public static int Count(string name)
	{
		return Host.objects.Count(o => o.name == name && o.activeSelf);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
