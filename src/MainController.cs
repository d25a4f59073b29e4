/*
 * Drives the game's screen flow as a state machine held in the shared GameConstants fields.
 * changeState records the two previous states, parks currentState at Transition and stores the
 * target in nextState. During Update, transition() dispatches on nextState to a per-target method,
 * most of which pick their animation by lastState, play tweens, swap music and ad banners, and
 * call finishTransition to make nextState current. Update also refreshes the score label and
 * handles menu touches and the Escape key every frame. Start must run first: it sets tween
 * endpoints and saves the animation curves that later transitions restore.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainController : MonoBehaviour
{
    public float lastTime;
    public float Duration;
    public GameState state;
    public GameState lastState2;
    public UILabel scores;
    AnimationCurve lostCurve;
	AnimationCurve aboutCurve;
	public OTSound menuMusic;
	public OTSound gameMusic;
	/// <summary>
	/// Marks first-frame work in Update: it is 0 only until the About panel has been positioned
	/// once.
	/// </summary>
	int z=0;
	/// <summary>
	/// Sets tween endpoints from the objects' current positions, so the scene layout decides where
	/// each layer moves. Buildings and Picos get a target 250*Scale.aspectRatio.y below their
	/// start; with aspectRatio.y 1.5 that is 375 units down.
	/// </summary>
	void  Start()
    {
        var buildings = GameObject.Find("Buildings").GetComponent<TweenPosition>();
        buildings.from = new Vector3(buildings.transform.position.x, buildings.transform.position.y, 1f);
        buildings.to = new Vector3(buildings.from.x, buildings.from.y - 250 * Scale.aspectRatio.y, 1f);
        var mountains = GameObject.Find("Picos").GetComponent<TweenPosition>();
        mountains.from = new Vector3(mountains.transform.position.x, mountains.transform.position.y, mountains.transform.position.z);
        mountains.to = new Vector3(mountains.from.x, mountains.from.y - 250 * Scale.aspectRatio.y, mountains.transform.position.z);
		var about = GameObject.Find("About").GetComponent<TweenPosition>();
		// World x of a point half the screen width to the right of About; converted into the
		// parent's space, it becomes the tween's start x, and the tween's to of zero is where it
		// ends.
		float x = about.transform.TransformPoint(Screen.width/2,0,0).x; 
		Vector3 p = new Vector3(x,0,0);
		about.from = new Vector3(about.transform.parent.InverseTransformPoint(p).x, about.transform.position.y, about.transform.position.z);
        about.to = Vector3.zero;
        // When MainMenu is later requested from Splash, MainMenuTransition's Splash branch starts
        // the menu music.
        GameConstants.currentState = GameState.Splash;
        lastTime = Time.time;
        state = GameConstants.currentState;

		var soundBtnMain = GameObject.Find("SoundBtn").GetComponent<UISprite>();
		var soundBtnAbout = GameObject.Find("SoundAboutBtn").GetComponent<UISprite>();
		menuMusic = new OTSound("MenuMusic").Idle();
		menuMusic.Volume(.3f);
		gameMusic = new OTSound("BasicGame").Idle();
		gameMusic.Volume(.3f);

		// The Sound preference is 0 for off and any other value for on; a missing key is written
		// as 1, so sound defaults to on.
		if(PlayerPrefs.HasKey("Sound")){
			if(PlayerPrefs.GetInt("Sound")==0){
				GameConstants.sound = false;
			}else{
				GameConstants.sound = true;
			}
		}else{
			PlayerPrefs.SetInt("Sound",1);
			GameConstants.sound = true;
		}
		// The sound buttons show ButtonBg2 when sound is on and ButtonBg when it is off.
		if(GameConstants.sound){
			soundBtnMain.spriteName = "ButtonBg2";
			soundBtnAbout.spriteName = "ButtonBg2";
		}else{
			soundBtnMain.spriteName = "ButtonBg";
			soundBtnAbout.spriteName = "ButtonBg";
		}
		// Kept because FinishGame and the About branch of MainMenuTransition overwrite these
		// tweens' curves with a linear one for the reverse slide; lostTransition and
		// aboutTransition put these saved curves back before playing forward.
		lostCurve = GameObject.Find("Lost").GetComponent<TweenPosition>().animationCurve;
		aboutCurve = GameObject.Find("About").GetComponent<TweenPosition>().animationCurve;
    }

	void  Update()
    {
		// Runs only on the first frame, moving About to the same x its tween starts from.
		if(z==0){
			var about = GameObject.Find("About").GetComponent<UIWidget>();
			float x = about.transform.TransformPoint(Screen.width/2,0,0).x; 
			about.transform.position = new Vector3(x,about.transform.position.y,about.transform.position.z);
			z++;
		}
        // Copied every frame; MainMenuTransition reads lastState2 from this copy.
        state = GameConstants.currentState;
        lastState2 = GameConstants.lastState2;
		if(GameConstants.currentState == GameState.MainMenu){
			// Shows a loaded interstitial as soon as the menu is active; one is requested on
			// Escape and on every fourth MainMenuTransition call.
			if(AdMobAndroid.isInterstitalReady()){
				AdMobAndroid.displayInterstital();
			}
            
            if(OT.Touched(OT.Sprite("Background1"))){
				Debug.Log(UICamera.currentTouchID);
				// A touch on the background starts the game unless the touch is over AboutBtn, and
				// only once Buttons reports readyMenu; MainMenuTransition clears readyMenu when
				// returning from a game.
				if(UICamera.GetTouch(UICamera.currentTouchID).current == null ||
				   UICamera.GetTouch(UICamera.currentTouchID).current.name != "AboutBtn"){
						
					if(gameObject.GetComponent<Buttons>().readyMenu)
						changeState(GameState.Game);
				}
			}
			else if(Input.GetKey(KeyCode.Escape))
			{
				AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
				Application.Quit();
			}
        }
        else if (GameConstants.currentState == GameState.Game || 
                 GameConstants.currentState == GameState.MiniGame1 || 
                 GameConstants.currentState == GameState.MiniGame2 || 
                 GameConstants.currentState == GameState.MiniGame3)
        {
            if (GameConstants.currentState == GameState.Game || 
			    GameConstants.currentState == GameState.MiniGame2 || 
			    GameConstants.currentState == GameState.MiniGame3)
            {

                // MiniGame1 also shows ammo; the other play states show only the score.
                scores.text = "Score:\n" + GameConstants.score; 
                    
            }
			else if (GameConstants.currentState == GameState.MiniGame1)
			{
			
				scores.text = "Score:\n" + GameConstants.score + "\nAmmo:\n" + GameConstants.ammo;	
			}
            // GetKey is true on every frame the key is held, so Pause is called on each of those
            // frames.
            if (Input.GetKey(KeyCode.Escape))
            {
				gameObject.GetComponent<Buttons>().Pause();
             
            }
        }
       
        // In the menu and splash the same label shows the stored best score, or 0 if none has been
        // saved; lostTransition writes that value.
        if (GameConstants.currentState == GameState.MainMenu || GameConstants.currentState == GameState.Splash)
        {
            if (PlayerPrefs.HasKey("Score"))
                scores.text = "Best Score:\n" + PlayerPrefs.GetInt("Score");      
            else
                scores.text = "Best Score:\n"+ 0;
        }

        //States Management
        transition();
    }

    /// <summary>
    /// Runs every frame but acts only while currentState is Transition. A handler whose branches do
    /// not match lastState does not call finishTransition, so currentState stays at Transition and
    /// the handler runs again next frame.
    /// </summary>
    void transition()
    {
        if (GameConstants.currentState == GameState.Transition)
        {
            switch (GameConstants.nextState)
            {
                case GameState.MainMenu:
                    MainMenuTransition();
                    break;
                case GameState.About:
                    aboutTransition();
                    break;
                case GameState.Game:
                    GameTransition();
                    break;
                case GameState.MiniGame1:
					MiniGame1Transition();
                    break;
				case GameState.MiniGame2:
					MiniGame2Transition();
                    break;
				case GameState.MiniGame3:
					MiniGame3Transition();
                    break;
                case GameState.Pause:
                    pauseTransition();
                    break;
                case GameState.Lost:
                    lostTransition();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Entering MiniGame1 from Game: Picos plays back toward its tween start, Picos2 rises by the
    /// 25*aspectRatio.y set in GameTransition, the teleport background fades 0 to 1 over 2 seconds
    /// and back (pingPong), and the shaman teleport tween plays. Resuming from Pause instead closes
    /// the pause menu.
    /// </summary>
    void MiniGame1Transition()
    {
        if (GameConstants.lastState == GameState.Game)
        {
            var mountains = GameObject.Find("Picos").GetComponent<TweenPosition>();
            mountains.PlayReverse();

            var mountains2 = GameObject.Find("Picos2").GetComponent<TweenPosition>();
            mountains2.PlayForward();
            var alphaTween = new OTTween(OT.Sprite("TeleportBg").GetComponent("OTSprite"), 2f). 
						Tween("alpha", 0f, 1f, OTEasing.Linear, OTEasing.Linear);
			alphaTween.pingPong = true;
			var TeleportShaman = GameObject.Find("ShamanTeleport").GetComponent<TweenPosition>();
			TeleportShaman.PlayForward();
			AdMobAndroid.destroyBanner();
			// Screens 320 wide or less get the standard banner; wider ones get the IAB size, both
			// at the top right.
			if(Screen.width <=320)
				AdMobAndroid.createBanner(AdMobAndroidAd.Banner,AdMobAdPlacement.TopRight);
			else
				AdMobAndroid.createBanner(AdMobAndroidAd.IABBanner,AdMobAdPlacement.TopRight);
            finishTransition();
        }
        else if (GameConstants.lastState == GameState.Pause)
        {
            var pauseMenu = GameObject.Find("Pause").GetComponent<TweenAlpha>();
            // Resuming: the pause button takes touches again, its color tween now targets yellow,
            // and the pause menu buttons are disabled before the menu fades out.
            GameObject.Find("PauseBtn").collider.enabled = true;
            var col = GameObject.Find("PauseBtn").GetComponent<TweenColor>();
            col.to = Color.yellow;
            foreach(UIButton button in pauseMenu.gameObject.GetComponentsInChildren<UIButton>())
            {
                button.enabled = false;
            }
            pauseMenu.PlayReverse();
            finishTransition();
        }
    }

    /// <summary>
    /// Same as MiniGame1Transition except that Grass, not Picos2, rises.
    /// </summary>
    void MiniGame2Transition()
    {
        if (GameConstants.lastState == GameState.Game)
        {
            var mountains = GameObject.Find("Picos").GetComponent<TweenPosition>();
            mountains.PlayReverse();

            var mountains2 = GameObject.Find("Grass").GetComponent<TweenPosition>();
            mountains2.PlayForward();
            var alphaTween = new OTTween(OT.Sprite("TeleportBg").GetComponent("OTSprite"), 2f). 
			Tween("alpha", 0f, 1f, OTEasing.Linear, OTEasing.Linear);
			alphaTween.pingPong = true;
			var TeleportShaman = GameObject.Find("ShamanTeleport").GetComponent<TweenPosition>();
			TeleportShaman.PlayForward();
			AdMobAndroid.destroyBanner();
			if(Screen.width <=320)
				AdMobAndroid.createBanner(AdMobAndroidAd.Banner,AdMobAdPlacement.TopRight);
			else
				AdMobAndroid.createBanner(AdMobAndroidAd.IABBanner,AdMobAdPlacement.TopRight);
            finishTransition();
        }
        else if (GameConstants.lastState == GameState.Pause)
        {
            var pauseMenu = GameObject.Find("Pause").GetComponent<TweenAlpha>();
            GameObject.Find("PauseBtn").collider.enabled = true;
            var col = GameObject.Find("PauseBtn").GetComponent<TweenColor>();
            col.to = Color.yellow;
            foreach(UIButton button in pauseMenu.gameObject.GetComponentsInChildren<UIButton>())
            {
                button.enabled = false;
            }
            pauseMenu.PlayReverse();
            finishTransition();
        }
    }

    /// <summary>
    /// Same steps as MiniGame1Transition, raising Picos2.
    /// </summary>
    void MiniGame3Transition()
    {
        if (GameConstants.lastState == GameState.Game)
        {
            var mountains = GameObject.Find("Picos").GetComponent<TweenPosition>();
            mountains.PlayReverse();

            var mountains2 = GameObject.Find("Picos2").GetComponent<TweenPosition>();
            mountains2.PlayForward();
            var alphaTween = new OTTween(OT.Sprite("TeleportBg").GetComponent("OTSprite"), 2f). 
						Tween("alpha", 0f, 1f, OTEasing.Linear, OTEasing.Linear);
			alphaTween.pingPong = true;
			var TeleportShaman = GameObject.Find("ShamanTeleport").GetComponent<TweenPosition>();
			TeleportShaman.PlayForward();
			AdMobAndroid.destroyBanner();
			if(Screen.width <=320)
				AdMobAndroid.createBanner(AdMobAndroidAd.Banner,AdMobAdPlacement.TopRight);
			else
				AdMobAndroid.createBanner(AdMobAndroidAd.IABBanner,AdMobAdPlacement.TopRight);
            finishTransition();
        }
        else if (GameConstants.lastState == GameState.Pause)
        {
            var pauseMenu = GameObject.Find("Pause").GetComponent<TweenAlpha>();
            GameObject.Find("PauseBtn").collider.enabled = true;
            var col = GameObject.Find("PauseBtn").GetComponent<TweenColor>();
            col.to = Color.yellow;
            foreach(UIButton button in pauseMenu.gameObject.GetComponentsInChildren<UIButton>())
            {
                button.enabled = false;
            }
            pauseMenu.PlayReverse();
            finishTransition();
        }
    }

    /// <summary>
    /// Returning to the menu always turns the pause button off and the About button on. From Pause
    /// it undoes the game layout and resets hearts, score, ammo to 50 and lives to 3; from Lost it
    /// hands the layout to FinishGame; from About it slides the panel back.
    /// </summary>
    void MainMenuTransition()
    {
        GameObject.Find("PauseBtn").GetComponent<UIButton>().enabled = false;
		GameObject.Find("AboutBtn").GetComponent<UIButton>().enabled = true;
        if (GameConstants.lastState == GameState.Splash)
        {
			
			if(GameConstants.sound){
				menuMusic.Loop();
				menuMusic.Play();
			}
			finishTransition();
			 
        }
        else if (GameConstants.lastState == GameState.Pause)
        {
            var aboutBtn = GameObject.Find("AboutBtn").GetComponent<TweenAlpha>();
            aboutBtn.PlayReverse();
			if(GameConstants.sound){
				gameMusic.Stop();
				menuMusic.Loop();
				menuMusic.Play();
			}
            var pauseMenu = GameObject.Find("Pause").GetComponent<TweenAlpha>();
            // lastState2 is the state before Pause, so this lowers the layer that state raised and
            // restores the bottom medium-rectangle banner. Example: MiniGame2, then Pause, then
            // MainMenu gives lastState2 MiniGame2, and Grass goes down.
            if (lastState2 == GameState.MiniGame1 || lastState2 == GameState.MiniGame2 || lastState2 == GameState.MiniGame3)
            {
                var mountaints = GameObject.Find("Picos2").GetComponent<TweenPosition>();
                var grass = GameObject.Find("Grass").GetComponent<TweenPosition>();
                switch (GameConstants.lastState2)
                {
                    case GameState.MiniGame1:
                        mountaints.PlayReverse();
                        break;
                    case GameState.MiniGame2:
                        grass.PlayReverse();
                        break;
                    case GameState.MiniGame3:
                        mountaints.PlayReverse();
                        break;
                    default:
                        break;
                }
				AdMobAndroid.destroyBanner();
           		AdMobAndroid.createBanner(AdMobAndroidAd.MediumRect,AdMobAdPlacement.MiddleBottom);
            }
            var mainMenuText = GameObject.Find("TextMainMenu").GetComponent<TweenAlpha>();
            mainMenuText.PlayReverse();
            var buildings = GameObject.Find("Buildings").GetComponent<TweenPosition>();
            var clouds = GameObject.Find("Clouds").GetComponent<TweenPosition>();
            var mountains3 = GameObject.Find("Picos").GetComponent<TweenPosition>();
            var scoreBtn = GameObject.Find("PauseBtn").GetComponent<TweenAlpha>();

            buildings.PlayReverse();
            // The cloud tween is rebuilt from the current position: from is 250*aspectRatio.y
            // above, to is the current spot, and PlayReverse moves toward from, back up.
            clouds.from = new Vector3(clouds.transform.position.x, clouds.transform.position.y + 250 * Scale.aspectRatio.y, 1f);
            clouds.to = new Vector3(clouds.transform.position.x, clouds.transform.position.y, 1f);
            clouds.PlayReverse();
            mountains3.PlayReverse();
            GameObject.Find("PauseBtn").collider.enabled = false;
            scoreBtn.PlayReverse();
            foreach(UIButton button in pauseMenu.gameObject.GetComponentsInChildren<UIButton>())
            {
				button.gameObject.collider.enabled= false;
                button.enabled = false;
            }
            pauseMenu.PlayReverse();

            // Heart objects are destroyed before the list is cleared; GameTransition builds a
            // fresh list for the next game.
            for (int i = 0; i < GameConstants.hearts.Count; i++)
                Destroy(GameConstants.hearts[i]);
            GameConstants.hearts.Clear();
            // Clearing readyMenu keeps the next background touch from starting a game until it is
            // set again.
            gameObject.GetComponent<Buttons>().readyMenu = false;
            GameConstants.score = 0;
            GameConstants.ammo = 50;
            GameConstants.currentLives = 3;
            finishTransition();

        }
        else if (GameConstants.lastState == GameState.Lost)
        {
			if(GameConstants.sound){
				gameMusic.Stop();
				menuMusic.Loop();
				menuMusic.Play();
			}
            var aboutBtn = GameObject.Find("AboutBtn").GetComponent<TweenAlpha>();
            aboutBtn.PlayReverse();
            FinishGame();
            gameObject.GetComponent<Buttons>().readyMenu = false;
            finishTransition();
        }

		else if(GameConstants.lastState == GameState.About){
			var TweenAbout = GameObject.Find("About").GetComponent<TweenPosition>();
			TweenAbout.animationCurve = AnimationCurve.Linear(0,0,1,1);
			TweenAbout.PlayReverse();
			finishTransition();
		}

        // Counts every call, including those where no branch matched. At a count of 4 an
        // interstitial is requested and the count restarts at 0, so Update shows an ad after every
        // fourth call once one has loaded.
        GameConstants.gameCount++;

        if (GameConstants.gameCount % 4 == 0)
        {
            AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
            GameConstants.gameCount = 0;
        }
    }

    /// <summary>
    /// Moves the game layout back to the menu after a loss. Buildings and clouds get tweens rebuilt
    /// from their current positions to 250*aspectRatio.y above and play toward that point. Picos
    /// and the Lost panel reverse, the panel with a linear curve, and score and ammo reset. Lives
    /// are set again by GameTransition.
    /// </summary>
    void FinishGame()
    {
        var mainMenuText = GameObject.Find("TextMainMenu").GetComponent<TweenAlpha>();
        mainMenuText.PlayReverse();
        var buildings = GameObject.Find("Buildings").GetComponent<TweenPosition>();
        var clouds = GameObject.Find("Clouds").GetComponent<TweenPosition>();
        var mountainsL = GameObject.Find("Picos").GetComponent<TweenPosition>();
        var scoreBtn = GameObject.Find("PauseBtn").GetComponent<TweenAlpha>();
        var mountainsR = GameObject.Find("Picos2").GetComponent<TweenPosition>();
        buildings.from = new Vector3(buildings.transform.position.x, buildings.transform.position.y + 250 * Scale.aspectRatio.y, 1f);
        buildings.to = new Vector3(buildings.transform.position.x, buildings.transform.position.y, 1f);
        buildings.PlayReverse();
        clouds.from = new Vector3(clouds.transform.position.x, clouds.transform.position.y + 250 * Scale.aspectRatio.y, 1f);
        clouds.to = new Vector3(clouds.transform.position.x, clouds.transform.position.y, 1f);
        clouds.PlayReverse();
        mountainsL.PlayReverse();
        // Lost reached from a mini game: its raised layer goes back down and the bottom banner returns.
        if (GameConstants.lastState2 == GameState.MiniGame1 || GameConstants.lastState2 == GameState.MiniGame2 || GameConstants.lastState2 == GameState.MiniGame3)
        {
            if (GameConstants.lastState2 == GameState.MiniGame2)
                GameObject.Find("Grass").GetComponent<TweenPosition>().PlayReverse();
            else
                mountainsR.PlayReverse();
            AdMobAndroid.destroyBanner();
            AdMobAndroid.createBanner(AdMobAndroidAd.MediumRect,AdMobAdPlacement.MiddleBottom);
        }
        var lost = GameObject.Find("Lost").GetComponent<TweenPosition>();
		lost.animationCurve = AnimationCurve.Linear(0,0,1,1);
        lost.PlayReverse();
        GameObject.Find("PauseBtn").collider.enabled = false;
        scoreBtn.PlayReverse();
        GameConstants.score = 0;
		GameConstants.ammo = 50;
    }

    /// <summary>
    /// Starting from the menu lays out the play scene, creates three hearts and swaps the music.
    /// From Pause it only closes the pause menu. From a mini game it reverses the teleport effect,
    /// lowers the mini game's layer, plays Picos forward again and restores the bottom banner.
    /// </summary>
    void GameTransition()
    {
        if (GameConstants.lastState == GameState.MainMenu)
        {
			if(GameConstants.sound){
				menuMusic.Stop();
				gameMusic.Loop();
				gameMusic.Play();
			}
            var mainMenuText = GameObject.Find("TextMainMenu").GetComponent<TweenAlpha>();
            mainMenuText.PlayForward();
            var buildings = GameObject.Find("Buildings").GetComponent<TweenPosition>();
            var clouds = GameObject.Find("Clouds").GetComponent<TweenPosition>();
            var mountainsL = GameObject.Find("Picos").GetComponent<TweenPosition>();
            var mountainsR = GameObject.Find("Picos2").GetComponent<TweenPosition>();
            var grass = GameObject.Find("Grass").GetComponent<TweenPosition>();
            var scoreBtn = GameObject.Find("PauseBtn").GetComponent<TweenAlpha>();
			var aboutBtn = GameObject.Find("AboutBtn").GetComponent<TweenAlpha>();

            // Picos2 and Grass tweens are rebuilt here to rise 25*aspectRatio.y from their current
            // positions; the mini game transitions play them forward and later reverse them.
            mountainsR.from = new Vector3(mountainsR.transform.position.x, mountainsR.transform.position.y, mountainsR.transform.position.z);
            mountainsR.to = new Vector3(mountainsR.from.x, mountainsR.from.y + 25 * Scale.aspectRatio.y, mountainsR.transform.position.z);

            grass.from = new Vector3(grass.transform.position.x, grass.transform.position.y, grass.transform.position.z);
            grass.to = new Vector3(grass.from.x, grass.from.y + 25 * Scale.aspectRatio.y, grass.transform.position.z);
            buildings.PlayForward();
            clouds.from = new Vector3(clouds.transform.position.x, clouds.transform.position.y, 1f);
            clouds.to = new Vector3(clouds.from.x, clouds.from.y - 250 * Scale.aspectRatio.y, 1f);
            clouds.PlayForward();
            mountainsL.PlayForward();
            GameObject.Find("PauseBtn").collider.enabled = true;
            scoreBtn.PlayForward();
			aboutBtn.PlayForward();
            GameObject.Find("PauseBtn").GetComponent<UIButton>().enabled = true;
			GameObject.Find("AboutBtn").GetComponent<UIButton>().enabled = false;
            GameConstants.hearts = new List<GameObject>();
            GameConstants.currentLives = 3;
            for (int i = 0; i < GameConstants.currentLives; i++)
            {

                var heart = OT.CreateSprite("Heart");
                ((OTSprite)heart).GetComponent<Scale>().Start();
                // Hearts sit in a row starting four fifths of the half width left of centre; the
                // integer math truncates. Example: 800x480 screen, heart width 40: x = -320 + 20 +
                // 40i, giving -300, -260 and -220, and y = 240*9/11 = 196.
                heart.position = new Vector2(- Screen.width/2*4/5 + heart.size.x/2 + i * heart.size.x,Screen.height/2*9/11);
                heart.collider.enabled = false;
                
                GameConstants.hearts.Add(heart.gameObject);
            }
            finishTransition();

        }
        else if (GameConstants.lastState == GameState.Pause)
        {

            var pauseMenu = GameObject.Find("Pause").GetComponent<TweenAlpha>();
            GameObject.Find("PauseBtn").collider.enabled = true;
            var col = GameObject.Find("PauseBtn").GetComponent<TweenColor>();
            col.to = Color.yellow;
            foreach (UIButton button in pauseMenu.gameObject.GetComponentsInChildren<UIButton>())
            {
                button.enabled = false;
            }
            pauseMenu.PlayReverse();
            finishTransition();

        }
        else if (GameConstants.lastState == GameState.MiniGame1 || GameConstants.lastState == GameState.MiniGame2 || GameConstants.lastState == GameState.MiniGame3)
        {
            var mountains = GameObject.Find("Picos").GetComponent<TweenPosition>();
            var mountains2 = GameObject.Find("Picos2").GetComponent<TweenPosition>();
            var mountains3 = GameObject.Find("Grass").GetComponent<TweenPosition>();
            var alphaTween = new OTTween(OT.Sprite("TeleportBg").GetComponent("OTSprite"), 2f). 
			Tween("alpha", 0f, 1f, OTEasing.Linear, OTEasing.Linear);
			alphaTween.pingPong = true; 
			var TeleportShaman = GameObject.Find("ShamanTeleport").GetComponent<TweenPosition>();
			TeleportShaman.PlayReverse();
            // The layer raised on entry is lowered: Picos2 for MiniGame1 and MiniGame3, Grass for
            // MiniGame2.
            switch (GameConstants.lastState)
            {
                case GameState.MiniGame1:
                    mountains.PlayForward();
                    mountains2.PlayReverse();
                    break;
                case GameState.MiniGame2:
                    mountains.PlayForward();
                    mountains3.PlayReverse();
                    break;
                case GameState.MiniGame3:
                    mountains.PlayForward();
                    mountains2.PlayReverse();
                    break;
                default:
                    break;
            }
            AdMobAndroid.destroyBanner();
            AdMobAndroid.createBanner(AdMobAndroidAd.MediumRect,AdMobAdPlacement.MiddleBottom);
            finishTransition();
        }

    }

    /// <summary>
    /// Ends a transition by making nextState current. The screen name is logged to Google Analytics
    /// only when the state actually changes, so a repeated call logs nothing.
    /// </summary>
    void finishTransition()
    {

        if (GameConstants.currentState != GameConstants.nextState)
        {
            GameConstants.currentState = GameConstants.nextState;
            GoogleAnalytics.instance.LogScreen(GameConstants.currentState.ToString());
        }
    }

    /// <summary>
    /// Shows the Lost panel with the curve saved in Start, writes the score into its Sprite/Score
    /// label, removes the hearts and stores the best score. Example: stored 120 and score 150 saves
    /// 150, and score 100 leaves 120; with no stored key, any score, even 0, is saved.
    /// </summary>
    void lostTransition()
    {

		if(GameConstants.sound){
			OTSound deadSound = new OTSound("Die").Volume(.5f).Play();
		}
        var lost = GameObject.Find("Lost").GetComponent<TweenPosition>();
        GameObject.Find("PauseBtn").collider.enabled = false;
		lost.animationCurve = lostCurve;
        lost.PlayForward();
        //Lost Panel management
        lost.transform.FindChild("Sprite").FindChild("Score").GetComponent<UILabel>().text = "Score:\n" + GameConstants.score;
        for (int i = 0; i < GameConstants.hearts.Count; i++)
            Destroy(GameConstants.hearts[i]);
        GameConstants.hearts.Clear();
        if (PlayerPrefs.HasKey("Score"))
        {
            if (PlayerPrefs.GetInt("Score") < GameConstants.score)
                PlayerPrefs.SetInt("Score", GameConstants.score);

        }
        else
        {
            PlayerPrefs.SetInt("Score", GameConstants.score);

        }
		
        finishTransition();
    }

    /// <summary>
    /// Disables touches on the pause button while the pause menu fades in; the resume branches of
    /// the game transitions re-enable it.
    /// </summary>
    void pauseTransition()
    {

        var pauseMenu = GameObject.Find("Pause").GetComponent<TweenAlpha>();
        GameObject.Find("PauseBtn").collider.enabled = false;
        pauseMenu.PlayForward();
        finishTransition();

    }

	/// <summary>
	/// Plays the About slide-in with the curve saved in Start, which MainMenuTransition replaces
	/// with a linear one for the slide-out.
	/// </summary>
	void aboutTransition(){
		var TweenAbout = GameObject.Find("About").GetComponent<TweenPosition>();
		TweenAbout.animationCurve = aboutCurve;
		TweenAbout.PlayForward();
		finishTransition();
	}

    /// <summary>
    /// Shifts the history back one step (lastState2 takes lastState, lastState takes currentState),
    /// parks currentState at Transition and stores the target, which transition() acts on during
    /// Update. Example: Game, then Pause, then a MainMenu request leaves lastState Pause and
    /// lastState2 Game.
    /// </summary>
    public static void changeState(GameState nextState)
    {
        if (GameConstants.currentState != GameState.Transition || GameConstants.currentState != nextState)
        {
            GameConstants.lastState2 = GameConstants.lastState;
            GameConstants.lastState = GameConstants.currentState;
            GameConstants.currentState = GameState.Transition;
            GameConstants.nextState = nextState;


        }
    }
}
