/*
 * Moves a bullet upward during MiniGame1 and resolves what it hits. In Game and in any unlisted
 * state it removes itself, while MiniGame2 and MiniGame3 leave it in place.
 */
using UnityEngine;

public class Bullet:MonoBehaviour
{
	public Bullet ()
	{
	}
	
	void Start ()
	{	
	}
	
	void Update ()
	{
		switch (GameConstants.currentState) {
		case GameState.Game:
			Destroy (gameObject);
			break;
		case GameState.MiniGame1:
			MiniGame1Logic ();
			break;
		case GameState.MiniGame2:
			break;
		case GameState.MiniGame3:
			break;
		default:		
			Destroy (gameObject);	
			break;
		}		

	}
	
	void MiniGame1Logic ()
	{
		// Bullets move at three times the block speed, and are destroyed once they are entirely
		// above the screen.
		transform.position += Vector3.up * GameConstants.currentVel * Scale.aspectRatio.y * Time.deltaTime * 3;
		if (transform.position.y - (transform.localScale.y / 2) > Screen.height / 2) {
			Destroy (gameObject);
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		// Hitting anything except the player or a spike block destroys both objects and adds 200;
		// a spike block only absorbs the bullet.
		if (collision.transform.tag != "Player") {
			if (collision.transform.tag != "SpikeBlock") {
				Destroy (collision.gameObject);
				Destroy (gameObject);
				GameConstants.score += 200;
			} else {
				Destroy (gameObject);	
			}
		}
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if (collider.transform.tag != "Player") {
			// Blue coins score 250 and gold coins 500, with a sound only if GameConstants.sound is
			// set; other triggers leave the bullet flying.
			if (collider.gameObject.CompareTag ("BlueCoin")) {
				if (GameConstants.sound) {
					OTSound snd= new OTSound("BlueCoin").Volume(0.3f).Play();
				}
				GameConstants.score += 250;
				Destroy (collider.transform.gameObject);	
				Destroy (gameObject);
			} else if (collider.gameObject.CompareTag ("GoldCoin")) {
				if (GameConstants.sound) {
					OTSound snd=new OTSound("YellowCoin").Volume(0.3f).Play();
				}
				GameConstants.score += 500;
				Destroy (collider.transform.gameObject);		
				Destroy (gameObject);
			}			
		}
	}
	
}
