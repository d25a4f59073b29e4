using UnityEngine;

public class Splash : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Moves from the splash screen to the main menu.
	/// </summary>
	public void SplashTransition()
	{
		MainController.changeState(GameState.MainMenu);
	}
}
