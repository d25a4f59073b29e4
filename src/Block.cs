/*
 * Moves a platform block each frame according to the game state, removes it when it leaves the
 * screen or its state no longer applies, and can place pickups on it. Update first dispatches on
 * GameConstants.currentState to move the block, then calls DestroyBlocks. DestroyBlocks removes
 * blocks whose blockType differs from the active play state. CreateCoins rolls a random number to
 * pick one kind of pickup and parents it to the block, so the pickup moves with the block.
 */
using System;
using UnityEngine;

public class Block:MonoBehaviour
{
	public GameState blockType;
	/// <summary>
	/// Number of blue coins that fit across the block; it is recomputed whenever CreateCoins
	/// reaches the blue-coin branch.
	/// </summary>
	int maxCoins;
	/// <summary>
	/// Used only to measure blue coin width.
	/// </summary>
	public OTSprite blueCoinSprite;
		
	public Block ()
	{
	}
	
	void Start ()
	{
	 

	}
	
	void Update ()
	{
		switch (GameConstants.currentState) {
		case GameState.Game:
			gameLogic ();
			break;
		case GameState.MiniGame1:
			miniGame1Logic ();
			break;
		case GameState.MiniGame2:
			miniGame2Logic ();
			break;
		case GameState.MiniGame3:
			miniGame3Logic ();
			break;
		case GameState.MainMenu:
			mainMenuLogic ();
			break;
		case GameState.Transition:
			// Blocks don't move here, and the DestroyBlocks call below removes them in this state.
			break;
		}
	
		// Runs in every state; outside the four play states and Pause, the block is destroyed.
		DestroyBlocks ();
	}
	
	public void DestroyBlocks ()
	{
		// remove all the blocks that have a differente type from the current state
		if (GameConstants.currentState == GameState.Game
			|| GameConstants.currentState == GameState.MiniGame1
			|| GameConstants.currentState == GameState.MiniGame2
			|| GameConstants.currentState == GameState.MiniGame3) {
			if (blockType != GameConstants.currentState) {			
				Destroy (gameObject);	
			}
		} else if (GameConstants.currentState != GameState.Pause) {
			Destroy (gameObject);				
		}
	}
	
	public void CreateCoins ()
	{
		float spritePositionY;
		// In mini-games pickups sit on the block's centre; in the main game they sit on its top
		// edge, which is the centre plus half the height.
		if (GameConstants.currentState == GameState.MiniGame1
			|| GameConstants.currentState == GameState.MiniGame2
			|| GameConstants.currentState == GameState.MiniGame3) {
			spritePositionY = transform.position.y;			
		} else {
			spritePositionY = transform.position.y + transform.localScale.y / 2;
		}
		
		// The integer Range excludes its maximum, so the roll is 0 to 10. The branches are tested
		// in order, so 0 goes to the first one whose state test also holds: portal in Game, ammo
		// in MiniGame1, heart in MiniGame3, gold in MiniGame2.
		int objectNumberGenerate=UnityEngine.Random.Range(0, 11);
		
		// Portals appear on rolls 0, 5 and 10, and only in the main game.
		if (objectNumberGenerate % 5 == 0 && GameConstants.currentState==GameState.Game && GameConstants.currentState != GameState.MiniGame2 && GameConstants.currentState != GameState.MiniGame3) {
			OTSprite portalSprite = OT.CreateSprite ("Portal");
			portalSprite.size = new Vector2 (50, 50);
			portalSprite.GetComponent<Scale> ().Start ();
			portalSprite.transform.localPosition = new Vector3 (transform.position.x, 
						spritePositionY + portalSprite.size.y / 2);
			// The position was set while the sprite had no parent, so it is in world space;
			// assigning the parent afterwards keeps that world position.
			portalSprite.transform.parent = transform;
		} else if (objectNumberGenerate % 7 == 0 && GameConstants.currentState==GameState.MiniGame1&& GameConstants.currentState != GameState.MiniGame2 && GameConstants.currentState != GameState.MiniGame3) {		
			OTSprite ammoSprite = OT.CreateSprite ("Ammo");
			ammoSprite.GetComponent<Scale> ().Start ();
			ammoSprite.transform.localPosition = new Vector3 (transform.position.x, 
						spritePositionY + ammoSprite.size.y / 2);
			ammoSprite.transform.parent = transform;
		} else if (objectNumberGenerate % 6 == 0 && GameConstants.currentState != GameState.MiniGame2) {
			OTSprite heartSprite = OT.CreateSprite ("Heart");
			heartSprite.GetComponent<Scale> ().Start ();
			heartSprite.transform.localPosition = new Vector3 (transform.position.x, 
						spritePositionY + heartSprite.size.y / 2);
			heartSprite.transform.parent = transform;
		} else if (objectNumberGenerate % 3 == 0) {
			OTSprite goldSprite = OT.CreateSprite ("GoldCoin");
			goldSprite.GetComponent<Scale> ().Start ();
			goldSprite.transform.localPosition = new Vector3 (transform.position.x, 
						spritePositionY + goldSprite.size.y / 2);
			goldSprite.transform.parent = transform;
		} else {
			// The block width divided by the scaled coin width, truncated; a width of 300 with
			// coin width 50 and aspect 1 gives 6, so 0 to 5 coins are placed.
			maxCoins = (int)(transform.localScale.x / 
					(blueCoinSprite.size.x * Scale.aspectRatio.x));
			int numberOfCoins=UnityEngine.Random.Range(0, maxCoins);
			for (int i = 0; i < numberOfCoins; i++) {
				OTSprite blueSprite = OT.CreateSprite ("BlueCoin");
				blueSprite.GetComponent<Scale> ().Start ();
				// Coins are laid out left to right from the block's left edge, each one coin width
				// further along.
				blueSprite.transform.localPosition = new Vector3 (transform.position.x -
					transform.localScale.x / 2 + blueSprite.size.x / 2 + blueSprite.size.x * i,  
						spritePositionY + blueSprite.size.y / 2);
				blueSprite.transform.parent = transform;
			}
		}
	}
	
	void gameLogic ()
	{
		// In the main game blocks rise at currentVel scaled by the vertical aspect, and are
		// destroyed once their bottom edge passes half the screen height.
		transform.position += Vector3.up * GameConstants.currentVel * Scale.aspectRatio.y * Time.deltaTime;
		if (transform.position.y - (transform.localScale.y / 2) > Screen.height / 2) {
			Destroy (gameObject);
		}
	}

		
	void miniGame1Logic ()
	{
		// In the mini-games blocks fall, and are destroyed once their top edge drops below minus
		// half the screen height.
		transform.position -= Vector3.up * GameConstants.currentVel * Scale.aspectRatio.y * Time.deltaTime;
		if (transform.position.y + (transform.localScale.y / 2) < - Screen.height / 2) {
			Destroy (gameObject);
		}
	}
	
	void miniGame2Logic ()
	{
		transform.position -= Vector3.up * GameConstants.currentVel * Scale.aspectRatio.y * Time.deltaTime;
		if (transform.position.y + (transform.localScale.y / 2) < - Screen.height / 2) {
			Destroy (gameObject);
		}
	}
	
	void miniGame3Logic ()
	{
		transform.position -= Vector3.up * GameConstants.currentVel * Scale.aspectRatio.y * Time.deltaTime;
		if (transform.position.y + (transform.localScale.y / 2) < - Screen.height / 2) {
			Destroy (gameObject);
		}
	}
	
	void mainMenuLogic ()
	{
		Destroy (gameObject);
	}
	
}
