// The host's part, which the engine plays on a device: it builds the scene objects that the game's scripts
// look up (blank placeholders stand for the art: sizes only), runs frames and turns input into the engine's.
using System;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Seconds handed to Host.Frame for each frame, so Run(35) plays about 1.17 seconds.
	/// </summary>
	public const float frame = 1f / 30;
	/// <summary>
	/// Kept for Touch, which takes this root's world position off anything under it so that UI
	/// points come out relative to the screen centre.
	/// </summary>
	static GameObject uiRoot;

	/// <summary>
	/// The parent is set first and the local values after, because setting a parent keeps world
	/// position and scale; in the other order x, y, w and h would land as world values. Size is
	/// held in the scale, so a child's scale multiplies its parent's.
	/// </summary>
	static GameObject make(string name, float x, float y, float w, float h, GameObject parent)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(w, h, 1);
		return g;
	}

	static Collider collider(GameObject g, bool trigger)
	{
		Collider c = g.AddComponent<Collider>();
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Every tween starts disabled, so it does not play until a game script enables it; the
	/// onFinished actions are added in the order given.
	/// </summary>
	static T tween<T>(GameObject g, params Action[] onFinished) where T : UITweener, new()
	{
		T t = g.AddComponent<T>();
		t.enabled = false;
		t.onFinished.AddRange(onFinished);
		return t;
	}

	static TweenAlpha fade(GameObject g, float from, float to, params Action[] onFinished)
	{
		TweenAlpha t = tween<TweenAlpha>(g, onFinished);
		t.from = from;
		t.to = to;
		return t;
	}

	/// <summary>
	/// With on false, both the UIButton and its trigger collider start disabled, so the button
	/// takes no touch until a script enables them.
	/// </summary>
	static GameObject button(string name, float x, float y, float w, float h, GameObject parent, Action onClick, bool on)
	{
		GameObject g = make(name, x, y, w, h, parent);
		UIButton b = g.AddComponent<UIButton>();
		b.onClick.Add(onClick);
		b.enabled = on;
		collider(g, true).enabled = on;
		return g;
	}

	/// <summary>
	/// Builds a template at the origin. It is inactive, so GameObject.Find skips it, and it is
	/// tagged, so copies carry the tag. trigger chooses a pass-through collider for pickups or a
	/// solid one for blocks.
	/// </summary>
	static GameObject prototype(string name, float w, float h, string tag, bool trigger)
	{
		GameObject g = make(name, 0, 0, w, h, null);
		g.tag = tag;
		g.AddComponent<OTSprite>();
		g.AddComponent<Scale>();
		collider(g, trigger);
		g.SetActive(false);
		return g;
	}

	public static void Build()
	{
		// Every new GameObject registers itself in Host.objects, so the host is reset before
		// anything here is made.
		Host.Reset();
		// The screen is 720×1280 against a 480×800 resolution, which gives ratios 720/480 = 1.5
		// and 1280/800 = 1.6; the tests expect Scale.aspectRatio to read (1.5, 1.6).
		Screen.width = 720;
		Screen.height = 1280;
		OT.view.pixelPerfectResolution = new Vector2(480, 800);
		uiRoot = make("UI Root", 5000, 0, 1, 1, null);
		uiRoot.AddComponent<UICamera>();
		make("OT", 0, 0, 1, 1, null).AddComponent<OT>();

		// The player is 48×64 here; the tests expect 72×102.4 once the game runs, that is 48×1.5
		// and 64×1.6.
		GameObject shaman = make("Shaman", 0, 0, 48, 64, null);
		shaman.tag = "Player";
		shaman.AddComponent<OTAnimatingSprite>().animation.name = "ShamanAnimation";
		Shaman player = shaman.AddComponent<Shaman>();
		shaman.AddComponent<Rigidbody>();
		collider(shaman, false);
		shaman.AddComponent<Scale>();
		foreach (string name in new[] { "Basket", "Gun" }) {
			GameObject b = make(name, 0.42f, 0, 0.5f, 0.5f, shaman);
			b.AddComponent<Basket>();
			b.AddComponent<Renderer>();
		}

		GameObject main = make("Main", 0, 0, 1, 1, null);
		// Buttons must exist before the UI below is built, since each callback there is a delegate
		// bound to this instance, and binding to a null one throws.
		MainController controller = main.AddComponent<MainController>();
		Buttons buttons = main.AddComponent<Buttons>();
		main.AddComponent<Publish>();
		main.AddComponent<Game>();
		main.AddComponent<AdmobPrime31>();

		GameObject joystick = make("Joystick", -260, -540, 160, 160, null);
		player.joystick = joystick.AddComponent<Joystick>();
		joystick.AddComponent<GUITexture>();
		for (int day = 0; day < 3; day++) {
			GameObject bg = make("Background" + (day + 1), 0, -60, 720, 1160, null);
			// Only the first of the three backgrounds is visible at the start; each one knows its
			// day index, 0 to 2.
			bg.AddComponent<OTSprite>().alpha = day == 0 ? 1 : 0;
			bg.AddComponent<Background>().day = day;
		}
		GameObject clouds = make("Clouds", 0, 0, 1, 1, null);
		tween<TweenPosition>(clouds);
		for (int i = 0; i < 2; i++) {
			GameObject cloud = make("Cloud" + (i + 1), 150 * i - 100, 250 - 70 * i, 80, 40, clouds);
			cloud.AddComponent<OTSprite>();
			cloud.AddComponent<Cloud>();
			cloud.AddComponent<Scale>();
			tween<TweenScale>(cloud);
		}
		tween<TweenPosition>(make("Buildings", 0, -500, 720, 300, null));
		tween<TweenPosition>(make("Picos", 0, -400, 720, 200, null));
		GameObject picos2 = make("Picos2", 0, -700, 1, 1, null);
		tween<TweenPosition>(picos2);
		// These low spikes are tagged TopSpikes like the top row, so they count as that hazard
		// while they move with Picos2.
		GameObject low = make("LowSpikes", 0, 60, 720, 40, picos2);
		low.tag = "TopSpikes";
		collider(low, true);
		tween<TweenPosition>(make("Grass", 0, -700, 1, 1, null));
		// Its centre is at 620 and its height is 40, so its lower edge is at 600.
		GameObject top = make("TopSpikes", 0, 620, 720, 40, null);
		top.tag = "TopSpikes";
		collider(top, true);
		make("TeleportBg", 0, 0, 720, 1280, null).AddComponent<OTSprite>().alpha = 0;
		TweenPosition teleport = tween<TweenPosition>(make("ShamanTeleport", 0, 800, 100, 100, null));
		teleport.from = new Vector3(0, 800, 0);

		controller.scores = make("Scores", 0, 560, 1, 1, uiRoot).AddComponent<UILabel>();
		GameObject text = make("TextMainMenu", 0, 200, 1, 1, uiRoot);
		text.AddComponent<UIWidget>();
		fade(text, 1, 0, buttons.ReadyMenu);
		GameObject aboutBtn = button("AboutBtn", 0, -300, 200, 80, uiRoot, buttons.About, true);
		aboutBtn.AddComponent<UIWidget>();
		fade(aboutBtn, 1, 0, buttons.ReadyAbout);
		button("SoundBtn", -300, 590, 100, 80, uiRoot, buttons.Sound, true).AddComponent<UISprite>();
		// The pause button starts disabled and at alpha 0, and only scripts start its fade from 0
		// to 1.
		GameObject pauseBtn = button("PauseBtn", 300, 590, 100, 80, uiRoot, buttons.Pause, false);
		pauseBtn.AddComponent<UIWidget>().alpha = 0;
		fade(pauseBtn, 0, 1);
		tween<TweenColor>(pauseBtn);
		GameObject about = make("About", 0, 0, 1, 1, uiRoot);
		about.AddComponent<UIWidget>();
		// When the slide finishes, ReadyMenu and then ReadyBack run.
		tween<TweenPosition>(about, buttons.ReadyMenu, buttons.ReadyBack);
		button("SoundAboutBtn", 120, 100, 100, 80, about, buttons.Sound, true).AddComponent<UISprite>();
		button("AboutMenuBtn", 120, -100, 160, 80, about, buttons.Menu, true);
		GameObject pause = make("Pause", 0, 0, 1, 1, uiRoot);
		pause.AddComponent<UIWidget>().alpha = 0;
		fade(pause, 0, 1, buttons.ReadyPause);
		button("PauseMenuBtn", 0, 100, 200, 80, pause, buttons.Menu, false);
		button("BackBtn", 0, -100, 200, 80, pause, buttons.Back, false);
		// The Lost panel starts at y 1400, above the 1280-high screen, and its tween also starts
		// from there.
		GameObject lost = make("Lost", 0, 1400, 1, 1, uiRoot);
		tween<TweenPosition>(lost).from = new Vector3(0, 1400, 0);
		// The score label sits under Lost, then Sprite, then Score; this is the chain the
		// lost-panel test walks.
		make("Score", 0, 0, 1, 1, make("Sprite", 0, 0, 1, 1, lost)).AddComponent<UILabel>();
		button("LostMenuBtn", -150, -200, 200, 80, lost, buttons.Menu, true);
		button("PublishBtn", 150, -200, 200, 80, lost, buttons.PublishScore, true);
		GameObject splash = make("Splash", 0, 0, 1, 1, uiRoot);
		splash.AddComponent<UIWidget>();
		Splash splashScript = splash.AddComponent<Splash>();
		// This is the only tween enabled at build time, so the splash fade starts the whole flow
		// and calls SplashTransition when it ends.
		fade(splash, 1, 0, splashScript.SplashTransition).enabled = true;

		GameObject blueCoin = prototype("BlueCoin", 20, 20, "BlueCoin", true);
		prototype("GoldCoin", 24, 24, "GoldCoin", true);
		prototype("Ammo", 24, 24, "Ammo", true);
		prototype("Heart", 30, 30, "Life", true);
		prototype("Portal", 50, 50, "Teleporter", true);
		GameObject block = prototype("Block", 120, 24, "Block", false);
		block.AddComponent<Block>().blueCoinSprite = blueCoin.GetComponent<OTSprite>();
		block.AddComponent<Renderer>();
		prototype("PicosSmall", 40, 40, "SpikeBlock", false).AddComponent<Block>();
		GameObject large = prototype("PicosLarge", 80, 80, "SpikeBlock", false);
		large.AddComponent<Block>();
		large.AddComponent<Rotate>();
		GameObject bullet = prototype("Bullet", 8, 16, "Untagged", false);
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<Rigidbody>().isKinematic = true;
		GameObject explosion = make("Explosion", 0, 0, 1, 1, null);
		explosion.AddComponent<ParticleScale>();
		for (int i = 0; i < 2; i++) {
			// Two identical spark emitters, each of size 4 with a life of 0.5 to 1; the tests
			// expect 6 and 1.5 after scaling, that is ×1.5.
			ParticleEmitter e = make("Sparks", 0, 0, 1, 1, explosion).AddComponent<ParticleEmitter>();
			e.minSize = e.maxSize = 4;
			e.minEnergy = 0.5f;
			e.maxEnergy = 1;
		}
		explosion.SetActive(false);
		make("Plataforms2", 0, 0, 1, 1, null).AddComponent<OTContainer>();
	}

	public static void Run(int frames)
	{
		// The loop stops early once Application.hasQuit is set, so no frame is played after a
		// quit.
		for (int i = 0; i < frames && !Application.hasQuit; i++) Host.Frame(frame);
	}

	public static void Hold(KeyCode key, int frames)
	{
		Input.held.Add(key);
		Run(frames);
		Input.held.Remove(key);
	}

	// A touch at a screen point (pixels from the bottom-left), held for some frames; off the screen it touches nothing.
	public static void TouchAt(Vector2 point, int frames)
	{
		// The bounds are inclusive: a point at x 720 or y 1280 still touches.
		if (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height) {
			Run(frames);
			return;
		}
		Input.touching = Input.touchBegan = true;
		Input.touchPosition = point;
		Run(frames);
		Input.touching = false;
	}

	// A tilt, read as on a device built with the accelerometer setting while its frames run.
	public static void Tilt(float x, int frames)
	{
		Shaman player = GameObject.Find("Shaman").GetComponent<Shaman>();
		player.accelerometer = true;
		Input.acceleration = new Vector3(x, 0, 0);
		Run(frames);
		// Restores zero tilt, joystick mode and the joystick's texture, so later steps start from
		// the joystick again.
		Input.acceleration = Vector3.zero;
		player.accelerometer = false;
		player.joystick.guiTexture.enabled = true;
	}

	// Where the named object shows on the screen, dx halves of its width off its centre.
	public static void Touch(string name, int frames, float dx = 0)
	{
		Transform t = GameObject.Find(name).transform;
		// dx is counted in half widths: dx 1 lands on the right edge and -1 on the left.
		Vector3 p = t.position + new Vector3(dx * t.localScale.x / 2, 0, 0);
		// The walk starts at t itself, so uiRoot and everything under it have the root's position,
		// (5000, 0), taken off; world objects keep their world position.
		for (Transform up = t; up != null; up = up.parent) {
			if (up == uiRoot.transform) p = p - up.position;
		}
		// The screen origin is bottom-left, so 0 maps to the centre. For example, AboutBtn at (0,
		// -300) under the root is at (5000, -300) in the world, becomes (0, -300) after the walk,
		// and touches the screen point (360, 340).
		TouchAt(new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f), frames);
	}

	public static string Status()
	{
		// Text that is null counts as empty, and line breaks become spaces, so the whole status
		// fits on one line.
		return GameConstants.currentState + " | " + (GameObject.Find("Scores").GetComponent<UILabel>().text ?? "").Replace("\n", " ")
			+ " | lives " + GameConstants.currentLives + " | ammo " + GameConstants.ammo
			+ " | player " + (Vector2)GameObject.Find("Shaman").transform.position;
	}
}
