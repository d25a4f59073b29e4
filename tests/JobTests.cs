// One test for each of the game's jobs, played through the example's scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	static int Times(string text)
	{
		// Counts the log lines that equal text once trimmed, so a line that only contains text
		// does not count.
		return Play.log.ToString().Split('\n').Count(l => l.Trim() == text);
	}

	[Fact]
	public void TheSplashGivesWayToTheMenu()
	{
		Play.Start();
		Assert.Equal(0, Play.Find<UIWidget>("Splash").alpha);
		Assert.True(Play.main.menuMusic.isPlaying);
		Assert.Equal("Best Score:\n0", Play.main.scores.text);
		// The banner must have been asked for exactly once by the time the menu shows.
		Assert.Equal(1, Times("ads: banner smartBanner at bottomCenter"));
		Assert.True(Publish.init);
		Assert.Equal(1, Times("screen: MainMenu"));
	}

	[Fact]
	public void ATouchOnTheBackgroundStartsAGame()
	{
		Play.StartGame();
		Scene.Run(35);
		Assert.True(Play.main.gameMusic.isPlaying);
		Assert.False(Play.main.menuMusic.isPlaying);
		Assert.Equal(3, Play.Count("Heart"));
		// After the 35 frames, Buildings has moved from its built height of -500 down to -900.
		Assert.Equal(-900, GameObject.Find("Buildings").transform.position.y, 3);
		Assert.Equal(1, Play.Find<UIWidget>("PauseBtn").alpha);
		Assert.True(Play.Find<UIButton>("PauseBtn").enabled);
		Assert.Equal("Score:\n0", Play.main.scores.text);
	}

	[Fact]
	public void BlocksRiseAndThePlayerFallsLandsSteersAndWraps()
	{
		Play.StartGame();
		Scene.Run(75);
		Transform block = Host.objects.First(o => o.activeSelf && (o.name == "Block" || o.name == "PicosSmall")).transform;
		float y = block.position.y, fall = Play.player.position.y;
		Scene.Run(1);
		// The block rises by 80 × 1.6 / 30 ≈ 4.267 in one frame and the player falls by 120 × 1.6
		// / 30 = 6.4, where 1.6 is the height ratio and 1/30 is the frame.
		Assert.Equal(y + 80 * 1.6f / 30, block.position.y, 3);
		Assert.Equal(fall - 120 * 1.6f / 30, Play.player.position.y, 3);

		Play.player.position = new Vector2(0, 300);
		// 51.2 is half the scaled player height (64 × 1.6 / 2) and 19.2 is half the scaled block
		// height (24 × 1.6 / 2); the 2 less sinks the block 2 units into the player so that they
		// touch.
		Play.Put("Block", 0, 300 - 51.2f - 19.2f - 2);
		Scene.Run(3);
		Assert.Equal("Idle", Play.player.GetComponent<OTAnimatingSprite>().animationFrameset);
		y = Play.player.position.y;
		Scene.Run(3);
		// Once the player has landed, it rises with the block.
		Assert.True(Play.player.position.y > y);

		float x = Play.player.position.x;
		Scene.Hold(KeyCode.RightArrow, 3);
		// Three frames of the right arrow move the player 24.
		Assert.Equal(x + 24, Play.player.position.x, 3);
		// The joystick is built at (-260, -540) with a size of 160, so its screen centre is (100,
		// 100); a touch at x 180 hits its right edge.
		Scene.TouchAt(new Vector2(100 + 80, 100), 4);
		Assert.Equal(x + 48, Play.player.position.x, 3);
		Scene.Tilt(-0.5f, 4);
		// A tilt of -0.5 over four frames brings the player from x + 48 back to x + 16.
		Assert.Equal(x + 16, Play.player.position.x, 3);
		Play.player.position = new Vector2(390, Play.player.position.y);
		Scene.Hold(KeyCode.RightArrow, 1);
		// Moving right from 390 carries the player past the edge, and it comes out on the left at
		// -396.
		Assert.Equal(-396, Play.player.position.x, 3);
	}

	[Fact]
	public void CoinsAmmoAndHeartsArePickedUpAndASpikeBlockTakesALife()
	{
		Play.StartGame();
		string[] items = { "BlueCoin", "GoldCoin", "Ammo", "Heart" };
		// These are running totals: a blue coin adds 250, a gold coin 500, ammo 150 and a heart
		// nothing.
		int[] scores = { 250, 750, 900, 900 };
		for (int i = 0; i < items.Length; i++) {
			Play.PutOnPlayer(items[i]);
			Scene.Run(1);
			Assert.Equal(scores[i], GameConstants.score);
			// After a heart is picked up, 4 hearts still count, one per life; every other item
			// must be gone.
			Assert.Equal(0, Play.Count(items[i]) - (items[i] == "Heart" ? 4 : 0));
		}
		// Ammo goes from 50 to 75, and lives go from 3 to 4.
		Assert.Equal(75, GameConstants.ammo);
		Assert.Equal(4, GameConstants.currentLives);
		OTSprite spikes = Play.PutOnPlayer("PicosSmall");
		Scene.Run(1);
		Assert.Equal(3, GameConstants.currentLives);
		Assert.Equal(3, Play.Count("Heart"));
		// The spike block is retagged Block once it has hit, which keeps it from taking a second
		// life.
		Assert.Equal("Block", spikes.tag);
	}

	[Fact]
	public void FallingOffShowsTheLostPanelWhoseMenuButtonGoesBack()
	{
		Play.StartGame();
		GameConstants.score = 1200;
		Play.Lose();
		Assert.Equal(1, Play.Count("Explosion"));
		Assert.Equal(0, Play.Count("Heart"));
		Assert.Equal("Score:\n1200", GameObject.Find("Lost").transform.FindChild("Sprite").FindChild("Score").GetComponent<UILabel>().text);
		Assert.Equal(1200, PlayerPrefs.GetInt("Score"));
		// Between steps the tests run 35 frames, about 1.17 s, before touching the next button.
		Scene.Run(35);
		Scene.Touch("LostMenuBtn", 1);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
		Scene.Run(35);
		Assert.Equal("Best Score:\n1200", Play.main.scores.text);
		Assert.Equal(0, GameConstants.score);
		Scene.Touch("Background1", 1);
		Assert.Equal(GameState.Game, GameConstants.currentState);
	}

	[Fact]
	public void APortalLeadsToAMiniGameAndLosingItsLivesLeadsBack()
	{
		Play.StartGame();
		Play.PutOnPlayer("Portal");
		Scene.Run(2);
		GameState mini = GameConstants.currentState;
		Assert.Contains(mini, new[] { GameState.MiniGame1, GameState.MiniGame2, GameState.MiniGame3 });
		Assert.Equal(1, Times("ads: banner IABBanner at TopRight"));
		// The mini-game places the player at -560 in MiniGame2 and at -480 in the other two.
		Assert.Equal(mini == GameState.MiniGame2 ? -560 : -480, Play.player.position.y, 3);
		Scene.Run(15);
		Assert.Equal(0.5f, OT.Sprite("TeleportBg").alpha, 3);
		// Basket is shown only in MiniGame2, and Gun in the other two.
		Assert.Equal(mini == GameState.MiniGame2, GameObject.Find("Basket").GetComponent<Renderer>().enabled);
		Assert.Equal(mini != GameState.MiniGame2, GameObject.Find("Gun").GetComponent<Renderer>().enabled);
		// Three spike hits use up the mini-game's lives; the extra frame lets the state return to
		// Game with 3 lives.
		for (int i = 0; i < 3; i++) {
			Play.PutOnPlayer("PicosSmall");
			Scene.Run(1);
		}
		Scene.Run(1);
		Assert.Equal(GameState.Game, GameConstants.currentState);
		Assert.Equal(3, GameConstants.currentLives);
		Assert.Equal(3, Play.Count("Heart"));
		Assert.Equal(1, Times("ads: banner MediumRect at MiddleBottom"));
	}

	[Fact]
	public void MiniGameOneShootsBlocksAndCoinsButNotSpikes()
	{
		Play.StartGame();
		MainController.changeState(GameState.MiniGame1);
		Scene.Run(2);
		string[] targets = { "Block", "GoldCoin", "PicosSmall" };
		// A block scores 200 and a gold coin 500; the spikes score nothing and stay, as the
		// Contains check shows when i is 2.
		int[] scores = { 200, 700, 700 };
		for (int i = 0; i < targets.Length; i++) {
			// A released Space fires one bullet, and each target is put 100 units above it.
			Input.released.Add(KeyCode.Space);
			Scene.Run(2);
			OTSprite bullet = OT.Sprite("Bullet");
			OTSprite target = Play.Put(targets[i], bullet.position.x, bullet.position.y + 100);
			Scene.Run(10);
			Assert.Equal(scores[i], GameConstants.score);
			Assert.Equal(0, Play.Count("Bullet"));
			Assert.Equal(i == 2, Host.objects.Contains(target.gameObject));
		}
		Scene.Touch("Background1", 1);
		// Ammo is 50 less three shots, then one more for the touch on the background, which leaves
		// 46.
		Assert.Equal(46, GameConstants.ammo);
		Assert.Equal("Score:\n700\nAmmo:\n46", Play.main.scores.text);
	}

	[Fact]
	public void PauseAndBackResumeTheGameAndThePauseMenuEndsTheRun()
	{
		Play.StartGame();
		Scene.Touch("PauseBtn", 1);
		Assert.Equal(GameState.Pause, GameConstants.currentState);
		Vector2 p = Play.player.position;
		Scene.Run(35);
		// While paused, the player's height does not change over 35 frames.
		Assert.Equal(p.y, Play.player.position.y);
		Scene.Touch("BackBtn", 1);
		Assert.Equal(GameState.Game, GameConstants.currentState);
		Scene.Run(35);
		Assert.False(Play.Find<UIButton>("BackBtn").enabled);
		Scene.Hold(KeyCode.Escape, 1);
		Assert.Equal(GameState.Pause, GameConstants.currentState);
		Scene.Run(35);
		GameConstants.score = 900;
		GameConstants.ammo = 20;
		// The menu resets score to 0, ammo to 50 and lives to 3, whatever they were before; the
		// hearts are gone one frame later.
		Scene.Touch("PauseMenuBtn", 1);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
		Assert.Equal(0, GameConstants.score);
		Assert.Equal(50, GameConstants.ammo);
		Assert.Equal(3, GameConstants.currentLives);
		Scene.Run(1);
		Assert.Equal(0, Play.Count("Heart"));
	}

	[Fact]
	public void AboutSlidesInAndItsMenuButtonSlidesItOut()
	{
		Play.Start();
		Scene.Touch("AboutBtn", 1);
		Assert.Equal(GameState.About, GameConstants.currentState);
		Scene.Run(35);
		// The About panel rests at x 0 when in and at x 360 when out.
		Assert.Equal(0, GameObject.Find("About").transform.localPosition.x);
		Scene.Touch("AboutMenuBtn", 1);
		Assert.Equal(GameState.MainMenu, GameConstants.currentState);
		Scene.Run(35);
		Assert.Equal(360, GameObject.Find("About").transform.localPosition.x);
	}

	[Fact]
	public void SoundTurnsOffStaysOffAfterARestartAndTurnsBackOn()
	{
		Play.Start();
		Scene.Touch("SoundBtn", 1);
		Assert.False(Play.main.menuMusic.isPlaying);
		// A restart keeps the saved sound setting, so music stays off and the button shows
		// ButtonBg.
		Play.Start(restart: true);
		Assert.False(GameConstants.sound);
		Assert.False(Play.main.menuMusic.isPlaying);
		Assert.Equal("ButtonBg", Play.Find<UISprite>("SoundBtn").spriteName);
		Scene.Touch("AboutBtn", 1);
		Scene.Run(35);
		// The About panel's sound button toggles the same setting, turns the main button back to
		// ButtonBg2 and saves 1.
		Scene.Touch("SoundAboutBtn", 1);
		Assert.True(Play.main.menuMusic.isPlaying);
		Assert.Equal("ButtonBg2", Play.Find<UISprite>("SoundBtn").spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void TheLostPanelPublishesTheScoreAfterLoggingIn()
	{
		Play.StartGame();
		GameConstants.score = 1750;
		Play.Lose();
		Scene.Run(35);
		Scene.Touch("PublishBtn", 1);
		Assert.Equal(1, Times("social: login email,publish_actions"));
		Assert.Contains("social: post \"I just got 1750 in ", Play.log.ToString());
	}

	[Fact]
	public void AnInterstitialIsAskedEveryFourthReturnToTheMenuAndOnQuitting()
	{
		Play.Start();
		// Each pass starts a game, pauses it and goes back to the menu; no interstitial is asked
		// before any of the three passes, and the third return asks one.
		for (int i = 0; i < 3; i++) {
			Assert.Equal(0, Times("ads: interstitial asked"));
			Scene.Touch("Background1", 1);
			Scene.Hold(KeyCode.Escape, 1);
			Scene.Run(35);
			Scene.Touch("PauseMenuBtn", 1);
			Scene.Run(35);
		}
		Assert.Equal(1, Times("ads: interstitial asked"));
		Assert.Equal(1, Times("ads: interstitial shown"));
		// Escape on the menu quits, which asks once more; after the quit, Run plays no further
		// frames.
		Scene.Hold(KeyCode.Escape, 1);
		Assert.True(Application.hasQuit);
		Assert.Equal(2, Times("ads: interstitial asked"));
	}

	[Fact]
	public void BackgroundsCrossFadeCloudsDriftWrapAndThinAndSpritesScale()
	{
		Play.StartGame();
		Assert.Equal(new Vector3(72, 102.4f, 1).ToString(), Play.player.transform.localScale.ToString());
		GameConstants.score = 10000;
		Scene.Run(35);
		// At a score of 10000 the first background has faded out and the second has faded in.
		Assert.Equal(0, OT.Sprite("Background1").alpha);
		Assert.Equal(1, OT.Sprite("Background2").alpha);
		GameConstants.score = 20000;
		Scene.Run(35);
		OTSprite cloud = OT.Sprite("Cloud1");
		Assert.Equal(0, cloud.alpha);
		// The cloud is set half a unit inside the left edge, -360 less half its width; one frame
		// later it wraps to the right edge, +360 plus half its width.
		cloud.position = new Vector2(-360 - cloud.size.x / 2 + 0.5f, cloud.position.y);
		Scene.Run(1);
		Assert.Equal(360 + cloud.size.x / 2, cloud.position.x, 3);
		OTSprite large = Play.Put("PicosLarge", -200, 0);
		Scene.Run(3);
		Assert.Equal(-150, large.rotation, 3);
		Play.Lose();
		ParticleEmitter sparks = GameObject.Find("Explosion").GetComponentsInChildren<ParticleEmitter>()[0];
		// The sparks were built at size 4 and energy 1, and they are scaled ×1.5 to 6 and 1.5.
		Assert.Equal(6, sparks.maxSize);
		Assert.Equal(1.5f, sparks.maxEnergy);
		Scene.Run(50);
		Assert.Equal(0, Play.Count("Explosion"));
	}
}
