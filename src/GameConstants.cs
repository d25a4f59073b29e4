/*
 * Static values shared by all scripts as one process-wide store: current and previous states,
 * score, lives, ammo, block speed, spawn interval and sound flag. Game writes currentVel each
 * frame from score.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConstants {

	public const int maxLives = 5;

	public const float blockMaxVel = 200;
	public const float blockMinVel = 80;
	//bullets goes 3 times faster
	public const int bulletMultiplier = 3;
	
	public const float cloudXvel = 20;
	public static GameState lastState, lastState2;
	public static GameState currentState, nextState;

	public static int score;
	public static int ammo = 50;
	public static int currentLives = 3;

	public static float currentVel = 80;
	public static float gameRespawnTime = 2;
	public static bool sound;
	
	//InGameLives
	public static List<GameObject> hearts;

	//counter to check ads
	public static int gameCount;

}
