/*
 * Per-frame player controller that branches on GameConstants.currentState. In Game it moves the
 * sprite sideways, makes it fall when no block is underneath, and ends the run when the player is
 * crushed by spikes or drops below the screen. The mini games hold physics still and return to
 * Game when top spikes are under the player; Transition places the sprite for
 * GameConstants.nextState through ReallocatePlayer. Trigger and collision handlers update the
 * shared GameConstants score, ammo, lives and hearts list. Sprite positions are treated as centred
 * on the screen, with edges at plus or minus half of Screen.width and Screen.height.
 */
using UnityEngine;

public class Shaman : MonoBehaviour 
{	
	public bool accelerometer;
	public Joystick joystick;
	
	OTAnimatingSprite sprite;
	
	void Start()
	{
		// Ammo lives in the shared GameConstants, so each Start resets it to 50.
		GameConstants.ammo = 50;
		sprite = GetComponent<OTAnimatingSprite>();
	}
	
	void Update() 
	{
		switch(GameConstants.currentState)
		{
		case GameState.Game:
			// Game turns physics back on every frame, which undoes the kinematic freeze set by
			// Pause.
			rigidbody.isKinematic = false;
			Game();
			break;
		case GameState.MiniGame1:
			MiniGame1();
			break;
		case GameState.MiniGame2:
			MiniGame2();
			break;
		case GameState.MiniGame3:
			MiniGame3();
			break;
		case GameState.Pause:
			// Velocity is cleared only while the body is still dynamic, which is on the first
			// Pause frame; later Pause frames only keep it kinematic.
			if(!rigidbody.isKinematic)
			{
				rigidbody.velocity = Vector3.zero;
			}
			rigidbody.isKinematic = true;
			break;
		case GameState.Transition:
			// Runs on every Transition frame, except when the transition comes from Pause, so
			// resuming keeps the player where it was.
			if(GameConstants.lastState != GameState.Pause)
			{
				ReallocatePlayer();
			}
			break;
		default:
			// Splash, MainMenu, Lost and About all park the sprite at x 0 and y 800 scaled by
			// Scale.aspectRatio.y.
			sprite.position = new Vector2(0, 800 * Scale.aspectRatio.y);
			break;
		}
	}
	
	void ReallocatePlayer()
	{
		switch(GameConstants.nextState)
		{
		case GameState.Game:
			// Places the sprite's bottom edge on the top screen edge; with a height of 800 and a
			// sprite 64 tall, y is 400 + 32 = 432.
			sprite.position = new Vector2(0, Screen.height/2 + sprite.size.y/2);
			break;
		case GameState.MiniGame1:
			rigidbody.isKinematic = false;
			rigidbody.velocity = Vector3.zero;
			// Integer arithmetic: a height of 800 gives -300, three eighths of the way down from
			// the centre.
			sprite.position = new Vector2(0, -Screen.height * 3 / 8);
			break;
		case GameState.MiniGame2:
			rigidbody.isKinematic = false;
			rigidbody.velocity = Vector3.zero;
			sprite.position = new Vector2(0, -Screen.height / 2 + 50 * Scale.aspectRatio.y);
			break;
		case GameState.MiniGame3:
			rigidbody.isKinematic = false;
			rigidbody.velocity = Vector3.zero;
			sprite.position = new Vector2(0, -Screen.height * 3 / 8);
			break;
		}
	}
	void MiniGame3()
	{
		if(rigidbody.isKinematic)
		{
			rigidbody.isKinematic = false;
		}
		rigidbody.velocity = Vector3.zero;
		
		if(sprite.animation.name != "Idle")
		{
			sprite.animationFrameset = "Idle";
		}
		
		if(accelerometer)
		{
			// Dead zone of 0.1: a tilt beyond it moves at a fixed speed of 2 in the tilt's
			// direction, whatever its size.
			if(Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f)
			{
				moveHorizontal(Mathf.Sign(Input.acceleration.x)*2);
			}
			// In accelerometer mode the on-screen joystick is hidden again on every frame.
			joystick.guiTexture.enabled = false;
		}
		// Keys act on top of tilt, so both can move the sprite in the same frame; Left wins over
		// Right.
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			moveHorizontal(-2);
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			moveHorizontal(2);
		}
		RaycastHit hit;
		// A ray half the sprite's height long reaches only what touches the sprite's bottom edge;
		// TopSpikes there end the mini game.
		if(Physics.Raycast(transform.position,Vector3.down,out hit,sprite.size.y/2))
		{		
			if(hit.collider.tag == "TopSpikes")
			{
				MainController.changeState(GameState.Game);
				sprite.position = new Vector2(0, 800 * Scale.aspectRatio.y);
			}
		}
		// Screen wrap happens only once the sprite is fully past an edge, and it then reappears
		// fully past the opposite edge: with a width of 480 and a sprite 40 wide, x above 260
		// becomes -260.
		if(sprite.position.x - sprite.size.x/2 > Screen.width/2)
		{
			sprite.position = new Vector2(-Screen.width/2 - sprite.size.x/2, sprite.position.y);
		}
		else if(sprite.position.x + sprite.size.x/2 < -Screen.width/2)
		{
			sprite.position = new Vector2(Screen.width/2 + sprite.size.x/2, sprite.position.y);
		}
	}
	
	void MiniGame1()
	{
		if(sprite.animation.name != "Idle")
		{
			sprite.animationFrameset = "Idle";
		}
		
		if(rigidbody.isKinematic)
		{
			rigidbody.isKinematic = false;
		}
		rigidbody.velocity = Vector3.zero;
		
		if(accelerometer)
		{
			if(Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f)
			{
				moveHorizontal(Mathf.Sign(Input.acceleration.x)*2);
			}
			joystick.guiTexture.enabled = false;
		}
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			moveHorizontal(-2);
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			moveHorizontal(2);
		}
		// A shot fires on a touch of Background1 or when Space is released, and only while ammo
		// remains; each shot costs one.
		if(OT.Touched(OT.Sprite("Background1")) || Input.GetKeyUp(KeyCode.Space))
		{
			if(GameConstants.ammo > 0)
			{
				if(GameConstants.sound)
				{
					OTSound Shot = new OTSound("Shoot").Volume(0.3f).Play();
				}
				OTSprite Bullet2 = OT.CreateSprite("Bullet");
				// The bullet takes the player's position divided component-wise by
				// Scale.aspectRatio.
				Bullet2.position = new Vector2(sprite.position.x/Scale.aspectRatio.x,sprite.position.y/Scale.aspectRatio.y);
				GameConstants.ammo--;
			}
		}
		RaycastHit hit;
		if(Physics.Raycast(transform.position,Vector3.down,out hit,sprite.size.y/2))
		{		
			if(hit.collider.tag == "TopSpikes")
			{
				MainController.changeState(GameState.Game);
				sprite.position = new Vector2(0, 800 * Scale.aspectRatio.y);
			}
		}
		if(sprite.position.x - sprite.size.x/2 > Screen.width/2)
		{
			sprite.position = new Vector2(-Screen.width/2 - sprite.size.x/2, sprite.position.y);
		}
		else if(sprite.position.x + sprite.size.x/2 < -Screen.width/2)
		{
			sprite.position = new Vector2(Screen.width/2 + sprite.size.x/2, sprite.position.y);
		}
	}
	
	void MiniGame2()
	{
		// y is pinned to the same bottom line that ReallocatePlayer uses for MiniGame2, so this
		// mode allows only sideways movement.
		sprite.position = new Vector2(sprite.position.x, -Screen.height/2 + 50 * Scale.aspectRatio.y);
		if(rigidbody.isKinematic)
		{
			rigidbody.isKinematic = false;
		}
		rigidbody.velocity = Vector3.zero;
		
		if(sprite.animation.name != "Idle")
		{
			sprite.animationFrameset = "Idle";
		}
		
		if(accelerometer)
		{
			if(Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f)
			{
				moveHorizontal(Mathf.Sign(Input.acceleration.x)*2);
			}
			joystick.guiTexture.enabled = false;
		}
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			moveHorizontal(-2);
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			moveHorizontal(2);
		}
		RaycastHit hit;
		if(Physics.Raycast(transform.position,Vector3.down,out hit,sprite.size.y/2))
		{		
			if(hit.collider.tag == "TopSpikes")
			{
				MainController.changeState(GameState.Game);
				sprite.position = new Vector2(0, 800 * Scale.aspectRatio.y);
			}
		}
		if(sprite.position.x - sprite.size.x/2 > Screen.width/2)
		{
			sprite.position = new Vector2(-Screen.width/2 - sprite.size.x/2, sprite.position.y);
		}
		else if(sprite.position.x + sprite.size.x/2 < -Screen.width/2)
		{
			sprite.position = new Vector2(Screen.width/2 + sprite.size.x/2, sprite.position.y);
		}
	}
	
	void Game()
	{
		if(accelerometer)
		{
			if(Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f)
			{
				moveHorizontal(Mathf.Sign(Input.acceleration.x)*2);
			}
			joystick.guiTexture.enabled = false;
		}
		else
		{
			// The joystick is read only when tilt is off, and its x value scales the speed
			// smoothly.
			moveHorizontal(joystick.position.x*2);
		}
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			moveHorizontal(-2);
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			moveHorizontal(2);
		}
		
		RaycastHit hit;
		bool foundCollider = Physics.Raycast(transform.position,-Vector3.up,out hit,sprite.size.y/2);
		// The player is grounded when a Block or SpikeBlock is within half the sprite's height
		// below its centre.
		if(foundCollider && (hit.collider.CompareTag("Block") || hit.collider.CompareTag("SpikeBlock")))
		{
			// Falling becomes Land on the first grounded frame and Idle on the next, so Land lasts
			// one frame.
			if(sprite.animationFrameset == "Falling")
			{
				sprite.animationFrameset = "Land";
			}
			else if(sprite.animationFrameset == "Land")
			{
				sprite.animationFrameset = "Idle";
			}
			// Grounded with TopSpikes touching above means the player is crushed: explosion, then
			// Lost.
			if(Physics.Raycast(transform.position,Vector3.up,out hit,sprite.size.y/2))
			{		
				if(hit.collider.tag == "TopSpikes")
				{
					GameObject exp = OT.CreateObject("Explosion");
					exp.transform.position = transform.position;
					MainController.changeState(GameState.Lost);
				}
			}
		}
		else
		{
			sprite.animationFrameset = "Falling";
			// Falling is applied by hand at 80 * 1.5 = 120 units per second, scaled by
			// aspectRatio.y; velocity is zeroed so physics adds no motion of its own.
			sprite.position -= Vector2.up * 80f * 1.5f * Scale.aspectRatio.y * Time.deltaTime;
			transform.rigidbody.velocity = Vector3.zero;
		}
		if(sprite.position.x - sprite.size.x/2 > Screen.width/2)
		{
			sprite.position = new Vector2(-Screen.width/2 - sprite.size.x/2, sprite.position.y);
		}
		else if(sprite.position.x + sprite.size.x/2 < -Screen.width/2)
		{
			sprite.position = new Vector2(Screen.width/2 + sprite.size.x/2, sprite.position.y);
		}
		
		// Lost once the sprite's top edge is below the bottom screen edge.
		if(sprite.position.y + sprite.size.y/2 < -Screen.height/2)
		{
			GameObject exp = OT.CreateObject("Explosion");
			exp.transform.position = transform.position;
			MainController.changeState(GameState.Lost);
		}
	}
	
	/// <summary>
	/// Facing flips to the right for a positive dir, and anything else, zero included, faces left.
	/// The step is dir * currentVel * aspectRatio.x * deltaTime; dir 2, currentVel 100, aspect 1
	/// and deltaTime 0.02 give 4 units.
	/// </summary>
	void moveHorizontal(float dir)
	{
		if(dir>0)
		{
			if(!sprite.flipHorizontal)
			{
				sprite.flipHorizontal = true;
			}
		}
		else
		{
			if(sprite.flipHorizontal)
			{
				sprite.flipHorizontal = false;
			}
		}
		sprite.position += Vector2.right * dir * GameConstants.currentVel * Scale.aspectRatio.x * Time.deltaTime;
	}
	void moveVertical(float dir)
	{
		sprite.position += Vector2.up * dir * GameConstants.currentVel * Scale.aspectRatio.y * Time.deltaTime;
	}
	/// <summary>
	/// Pickups are handled by tag, and every matched pickup object is destroyed once it has been
	/// used.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{		
		if(other.gameObject.CompareTag("BlueCoin")) 
		{
			if(GameConstants.sound)
			{
				OTSound Coin = new OTSound("BlueCoin").Volume(0.3f).Play();
			}
			GameConstants.score += 250;
			Destroy(other.gameObject);
		}
		else if(other.gameObject.CompareTag("GoldCoin"))
		{
			if(GameConstants.sound)
			{
				OTSound Coin = new OTSound("YellowCoin").Volume(0.3f).Play();
			}
			GameConstants.score += 500;
			Destroy(other.gameObject);
		}
		else if(other.gameObject.CompareTag("Ammo"))
		{
			if(GameConstants.sound)
			{
				OTSound am = new OTSound("Ammo").Volume(0.3f).Play();
			}
			GameConstants.score += 150;
			GameConstants.ammo += 25;
			Destroy(other.gameObject);
		}
		else if(other.gameObject.CompareTag("Teleporter"))
		{
			// The integer Range excludes its maximum, so 0, 1 and 2 are equally likely and each
			// picks one mini game.
			int teleRange = UnityEngine.Random.Range(0,3);
			switch(teleRange)
			{
			case 0:
				MainController.changeState(GameState.MiniGame1);
				break;
			case 1:
				MainController.changeState(GameState.MiniGame2);
				break;
			case 2:
				MainController.changeState(GameState.MiniGame3);
				break;
			}
			if(GameConstants.sound)
			{
				OTSound tele = new OTSound("Teleporter").Volume(0.8f).Play();
			}
			Destroy(other.gameObject);
		}
		else if(other.gameObject.CompareTag("Life"))
		{
			if(GameConstants.sound)
			{
				OTSound tele = new OTSound("Hearth").Volume(0.3f).Play();
			}
			// Lives are capped at 5; at the cap the pickup is still consumed but adds nothing.
			if(GameConstants.currentLives < 5)
			{
				OTSprite heart = OT.CreateSprite("Heart");
				// Start is called by hand right after creation, before heart.size is used for
				// placement.
				heart.GetComponent<Scale>().Start();
				GameConstants.currentLives++;
				// Hearts form a row from x = -Screen.width/2*4/5; with a width of 800 that is
				// -320, and each heart is shifted one heart width right of the one before it.
				heart.position = new Vector2(-Screen.width/2*4/5 + heart.size.x/2 + (GameConstants.currentLives-1)*heart.size.x, Screen.height/2*9/11);
				heart.collider.enabled = false;
				GameConstants.hearts.Add(heart.gameObject);
			}
			Destroy(other.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("SpikeBlock"))
		{
			if(GameConstants.sound)
			{
				OTSound hit = new OTSound("Hit").Volume(0.5f).Play();
			}
			GameConstants.currentLives--;
			// Retagging the block makes the same spike block cost a life only once.
			collision.gameObject.tag = "Block";
			OTTween tIntro = new OTTween(sprite,1f){pingPong = true}.Tween("alpha",1,0.2f,OTEasing.ElasticIn,OTEasing.ElasticOut);
			// After the decrement, currentLives is the index of the last heart, so hearts stays
			// the same length as currentLives.
			Destroy(GameConstants.hearts[GameConstants.currentLives]);
			GameConstants.hearts.RemoveAt(GameConstants.currentLives);
			if(GameConstants.currentLives == 0)
			{
				if(GameConstants.currentState == GameState.Game)
				{
					GameObject exp = OT.CreateObject("Explosion");
					exp.transform.position = transform.position;
					MainController.changeState(GameState.Lost);
				}
				else
				{
					// Outside Game, running out of lives rebuilds three hearts and returns to Game
					// instead of losing.
					GameConstants.currentLives = 3;
					for(int i=0; i<3; i++)
					{
						OTSprite heart = OT.CreateSprite("Heart");
						heart.GetComponent<Scale>().Start();
						heart.position = new Vector2(-Screen.width/2*4/5 + heart.size.x/2 + i*heart.size.x, Screen.height/2*9/11);
						heart.collider.enabled = false;
						GameConstants.hearts.Add(heart.gameObject);
					}
					MainController.changeState(GameState.Game);
				}
			}
			if(GameConstants.currentState == GameState.MiniGame2)
			{
				Destroy(collision.gameObject);
			}
		}
	}
}
