/*
 * Spawns blocks and hazards on a timer that runs while a play state is active. Each frame Update
 * derives currentVel from score, turns it into the spawn interval wait, starts or clears the
 * timer, then calls the respawn method matching currentState. Each respawn method fires once wait
 * seconds have passed since time, creates a sprite, tags it with the state, scales it, places it
 * just off screen and restarts the timer.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public float time;
	public float wait;

	// Use this for initialization
	void Start () {
		// -1 means the timer is not running; the first play frame sets it to the current time, so
		// the first spawn comes one wait after entering play.
		time = -1;
	}
	
	// Update is called once per frame
	void Update () {

		//not faster than the maximum, else changes the current velocity to more difficult depending on score
		if(80 + (5  * Mathf.RoundToInt(GameConstants.score / 1000)) >200){
			// score / 1000 is integer division before rounding: score 12000 gives 80 + 5 * 12 =
			// 140, score 25000 gives 205, clamped to 200.
			GameConstants.currentVel = 200;
		}
		else{
			GameConstants.currentVel = 80 + (5  * Mathf.RoundToInt(GameConstants.score / 1000));
		}
		//generator is faster in mini games
		switch(GameConstants.currentState){
		case GameState.Game:
			// With gameRespawnTime 2, speed 80 gives 160 / 80 = 2 seconds and speed 200 gives 0.8
			// seconds; mini games divide by 3 again, so 0.27 seconds at top speed.
			wait = (80 * GameConstants.gameRespawnTime)/GameConstants.currentVel;
			break;
		case GameState.MiniGame1:
			wait = (80 * GameConstants.gameRespawnTime) / GameConstants.currentVel / 3;
			break;
		case GameState.MiniGame2:
			wait = (80 * GameConstants.gameRespawnTime) / GameConstants.currentVel / 3;
			break;
		case GameState.MiniGame3:
			wait = (80 * GameConstants.gameRespawnTime) / GameConstants.currentVel / 3;
			break;
		}

		if( GameConstants.currentState == GameState.Game || GameConstants.currentState == GameState.MiniGame1 || GameConstants.currentState ==  GameState.MiniGame2 || GameConstants.currentState == GameState.MiniGame3){
			if(time == -1){
				time = Time.time;
			}
		}else{
			// Clearing the timer outside play states means a pause does not cause a burst of
			// spawns on return.
			time = -1;
		}
		switch(GameConstants.currentState){
		case GameState.Game:
			BlockRespawnGame();
			break;
		case GameState.MiniGame1:
			BlockRespawnMiniGame1();
			break;
		case GameState.MiniGame2:
			BlockRespawnMiniGame2();
			break;
		case GameState.MiniGame3:
			BlockRespawnMiniGame3();
			break;
		}
	}


	private void BlockRespawnGame(){
		// time is never -1 here, because Update sets it before calling this in a play state.
		if(Time.time - wait > time){
			int currentBlock = 0;
			//generates blocks and bonus
			if(Random.Range(0,3) != 2){
				//block with coins
				//generates random block
				currentBlock = Random.Range(0,9);
				OTSprite block = OT.CreateSprite("Block");
				block.GetComponent<Block>().blockType = GameState.Game;
				block.frameIndex = currentBlock;
				//rescales blocks to resolution
				block.GetComponent<Scale>().Start();
				// Scale.Start ran first because size feeds this position: x keeps the whole sprite
				// inside the screen width and y puts it just below the bottom edge.
				block.position = new Vector2(Random.Range(-Screen.width / 2 + block.size.x / 2, Screen.width / 2 - block.size.x / 2), -(Screen.height / 2 + block.size.y / 2));
				block.GetComponent<Block>().CreateCoins();
			}else{
				//bonus
				//generates star
				OTSprite starNinja = OT.CreateSprite("PicosSmall");
				starNinja.GetComponent<Block>().blockType = GameState.Game;
				starNinja.GetComponent<Scale>().Start();
				starNinja.position = new Vector2(Random.Range(-Screen.width / 2 + starNinja.size.x / 2, Screen.width / 2 - starNinja.size.x / 2), -(Screen.height / 2 + starNinja.size.y / 2));
			}
			
			time = Time.time;
		}
	}

	private void BlockRespawnMiniGame1(){
		if(Time.time - wait > time){
			int currentBlock = 0;
			//generates blocks and bonus
			if(Random.Range(0,3) != 2){
				//block with coins
				//generates random block
				currentBlock = Random.Range(0,9);
				
				OTSprite block = OT.CreateSprite("Block");
				// Mini game blocks use another sprite container, are turned 180 degrees and enter
				// just above the top edge.
				block.spriteContainer = OT. ContainerByName("Plataforms2");
				block.rotation = 180;
				block.GetComponent<Block>().blockType = GameState.MiniGame1;
				//rescales blocks to resolution
				block.GetComponent<Scale>().Start();
				block.position = new Vector2(Random.Range(-Screen.width / 2 + block.size.x / 2, Screen.width / 2 - block.size.x / 2), Screen.height / 2 + block.size.y / 2);
				block.frameIndex = currentBlock;
				
				// Results 0 and 2 pass, so two blocks in three carry coins but are hidden and
				// cannot be touched; the rest stay solid without coins.
				if(Random.Range(0,3) % 2 == 0){
					block.GetComponent<Block>().CreateCoins();
					//dont allow mijita to jump in air
					block.collider.enabled = false;
					block.renderer.enabled = false;
				}
				
			}else{
				//bonus
				OTSprite starNinja = OT.CreateSprite("PicosSmall"); //generates star
				starNinja.GetComponent<Block>().blockType = GameState.MiniGame1;
				starNinja.GetComponent<Scale>().Start();
				starNinja.position = new Vector2(Random.Range(-Screen.width / 2 + starNinja.size.x / 2, Screen.width / 2 - starNinja.size.x / 2), Screen.height / 2 + starNinja.size.y / 2);
			}
			
			time = Time.time;
		}
	}

	private void BlockRespawnMiniGame2(){
		if(Time.time - wait > time){
			int currentBlock = 0;
			//generates blocks and bonus
			if(Random.Range(0,3) != 2){
				//block with coins
				//generates random block
				currentBlock = Random.Range(0,9);
				
				OTSprite block = OT.CreateSprite("Block");block.rotation = 180;
				block.GetComponent<Block>().blockType = GameState.MiniGame2;
				//rescales blocks to resolution
				block.GetComponent<Scale>().Start();
				block.position = new Vector2(Random.Range(-Screen.width / 2 + block.size.x / 2, Screen.width / 2 - block.size.x / 2), Screen.height / 2 + block.size.y / 2);
				block.frameIndex = currentBlock;
				// Unlike MiniGame1, every block here carries coins and is hidden and untouchable.
				block.GetComponent<Block>().CreateCoins();
				block.collider.enabled = false;
				block.renderer.enabled = false; //no appealing to mijita
			}else{
				//bonus
				OTSprite starNinja = OT.CreateSprite("PicosSmall"); //generates star
				starNinja.GetComponent<Block>().blockType = GameState.MiniGame2;
				starNinja.GetComponent<Scale>().Start();
				starNinja.position = new Vector2(Random.Range(-Screen.width / 2 + starNinja.size.x / 2, Screen.width / 2 - starNinja.size.x / 2), Screen.height / 2 + starNinja.size.y / 2);
			}
			
			time = Time.time;
		}
	}

	private void BlockRespawnMiniGame3(){
		if(Time.time - wait > time){
			// One chance in three for a large hazard.
			if(Random.Range(0,3) == 2){
				OTSprite shuriken = OT.CreateSprite("PicosLarge"); //generates star
				shuriken.GetComponent<Block>().blockType = GameState.MiniGame3;
				shuriken.GetComponent<Scale>().Start();
				// x has no size margin, so a large hazard can hang partly off either side.
				shuriken.position = new Vector2(Random.Range(-Screen.width / 2 , Screen.width / 2), Screen.height / 2 + shuriken.size.y / 2);
			}else{
				OTSprite block = OT.CreateSprite("Block");block.rotation = 180;
				block.GetComponent<Block>().blockType = GameState.MiniGame3;
				//rescales blocks to resolution
				block.GetComponent<Scale>().Start();
				block.position = new Vector2(Random.Range(-Screen.width / 2 + block.size.x / 2, Screen.width / 2 - block.size.x / 2), Screen.height / 2 + block.size.y / 2);
				block.GetComponent<Block>().CreateCoins();
				block.collider.enabled = false;
				block.renderer.enabled = false;
			}
			
			time = Time.time;
		}
	}
}
