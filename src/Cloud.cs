using UnityEngine;

public class Cloud : MonoBehaviour {

	private OTSprite sprite;

	/// <summary>
	/// Scale is run first so localScale is already fitted to the resolution before the tween reads
	/// it.
	/// </summary>
	void Start () {
		GetComponent<Scale>().Start();
		sprite = GetComponent<OTSprite>();
		TweenScale tScale = this.GetComponent<TweenScale>();
		tScale.from = transform.localScale; 
		//change scale to make with different sizes and look better
		tScale.to = new Vector3(transform.localScale.x + (10 * Scale.aspectRatio.x),transform.localScale.y + (5 * Scale.aspectRatio.y),1);
		// A random delay of 0.5 to 1.5 seconds keeps the clouds from growing in step.
		tScale.delay = Random.Range(0.5f,1.5f);
		tScale.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		//movement
		sprite.position = new Vector2(sprite.position.x - (GameConstants.cloudXvel * Scale.aspectRatio.x * Time.deltaTime), sprite.position.y); 

		//clouds are thinner every 10000 points
		if(GameConstants.score / 10000 % 3  == 2 ){
			// The fade starts only at full alpha, so it is not restarted on every frame while
			// tweening.
			if(sprite.alpha == 1){
				//better animation
				OTTween tw = new OTTween(sprite.GetComponent("OTSprite"), 1.0f).Tween("alpha",  1.0f, 0f, OTEasing.Linear);
			}
		}else{
			if(sprite.alpha == 0){
				OTTween tw = new OTTween(sprite.GetComponent("OTSprite"), 1.0f).Tween("alpha",  0f, 1.0f, OTEasing.Linear);
			}
		}


		//block is left of screen, sets to right
		if(sprite.position.x + sprite.size.x / 2 < -Screen.width / 2){
			// The cloud wraps to just past the right edge, keeping its height.
			sprite.position = new Vector2((Screen.width / 2) + sprite.size.x / 2, sprite.position.y);
		}
	}
}
