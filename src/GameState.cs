/*
 * Screen and mode states of the game; Shaman.Update chooses its behaviour from these values.
 */
using UnityEngine;

public enum GameState
{
	Splash,
	MainMenu,
	Transition,
	Lost,
	Game,
	MiniGame1,
	MiniGame2,
	MiniGame3,
	Pause,
	About
}
