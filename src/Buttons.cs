/*
 * Routes UI button presses to game state changes through MainController.changeState, toggles sound
 * and saves the choice in PlayerPrefs, and turns the pause panel's buttons on or off from its
 * alpha. Three flags block repeated presses: About clears readyAbout and sets back and menu, Menu
 * from About does the reverse, Pause sets back and menu, and the Ready methods set single flags
 * again.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	private bool readyBack=false, readyAbout=true;
	public bool readyMenu=true;

	public void Menu(){
		// Leaving About needs both readyBack and readyMenu; afterwards readyMenu stays false until
		// Pause, About or ReadyMenu sets it, so a second tap does nothing.
		if(GameConstants.lastState == GameState.About && readyBack && readyMenu){
			MainController.changeState(GameState.MainMenu);
			readyBack = false;
			readyMenu=false;
			readyAbout = true;
		}else if(GameConstants.lastState != GameState.About && readyMenu){
			MainController.changeState(GameState.MainMenu);
		}
	}

	//logs in if needed and publishes the score
	public void PublishScore(){
		if(Publish.init){
			if(!Publish.login){
				GetComponent<Publish>().CallFBLogin();
			}
			try{
				GetComponent<Publish>().publish();
			}catch(System.Exception){
			}
		}
	}

	public void Pause(){
		TweenColor tColor = GameObject.Find ("PauseBtn").GetComponent<TweenColor>();
		tColor.to = Color.yellow;
		MainController.changeState(GameState.Pause);
		//allow back and menu activity
		readyBack = true;
		readyMenu = true;
	}
	
	public void Back(){
		MainController.changeState(GameConstants.lastState);
	}
	
	public void Sound(){
		UISprite soundBtn = GameObject.Find("SoundBtn").GetComponent<UISprite>();
		UISprite aboutSoundBtn = GameObject.Find("SoundAboutBtn").GetComponent<UISprite>();
		if(GameConstants.sound){
			GameConstants.sound = false;
			soundBtn.spriteName = "ButtonBg";
			aboutSoundBtn.spriteName = "ButtonBg";
			PlayerPrefs.SetInt("Sound",0);
			GetComponent<MainController>().menuMusic.Stop();
			GetComponent<MainController>().gameMusic.Stop();
		}else{
			GameConstants.sound = true;
			soundBtn.spriteName = "ButtonBg2";
			aboutSoundBtn.spriteName = "ButtonBg2";
			PlayerPrefs.SetInt("Sound",1);
			// Only MainMenu and Game start a track here; in other states sound is switched on
			// silently.
			switch(GameConstants.lastState){
			case GameState.MainMenu:
				GetComponent<MainController>().menuMusic.Volume(.5f).Loop().Play();
				break;
			case GameState.Game:
				GetComponent<MainController>().gameMusic.Volume(.5f).Loop().Play();
				break;
			}
		}
	}
	
	public void About(){
		if(GameConstants.currentState == GameState.MainMenu && readyAbout){
			MainController.changeState(GameState.About);
			readyBack = true;
			readyMenu=true;
			readyAbout = false;
		}
	}
	
	
	//to check if function executed
	public void ReadyAbout(){
		readyAbout = true;
	}
	public void ReadyBack(){
		readyBack = true;
	}
	
	public void ReadyMenu(){
		readyMenu = true;
	}

	public void ReadyPause(){
		// Only an alpha of exactly 1 or 0 changes the buttons; during a fade between them they
		// keep their current state.
		if(GameObject.Find ("Pause").GetComponent<UIWidget>().alpha == 1){
			foreach(UIButton btn in GameObject.Find ("Pause").GetComponentsInChildren<UIButton>()){
				btn.collider.enabled=true;
				btn.enabled=true;
			}
		}else if(GameObject.Find ("Pause").GetComponent<UIWidget>().alpha == 0){
			foreach(UIButton btn in GameObject.Find ("Pause").GetComponentsInChildren<UIButton>()){
				btn.collider.enabled=false;
				btn.enabled=false;
			}
		}
	}
}
