/*
 * Fades this background sprite in or out so that only the sprite whose day value matches the phase
 * derived from the score is shown.
 */
using UnityEngine;

public class Background:MonoBehaviour
{
	int dayType;
	public int day;
	OTSprite backgroundSprite;
	public Background ()
	{
	}
	
	void Start ()
	{
		backgroundSprite = GetComponent<OTSprite> ();
		dayType = 0; // define how is the day, cause in morning and evening
	}

	void Update ()
	{
		// The phase advances every 10000 points and cycles through 0 to 2, so a score of 25000
		// gives 2 and 30000 gives 0.
		dayType = GameConstants.score / 10000 % 3;
	
		if (day == dayType) {
		
			// A tween starts only when alpha is exactly 0 or 1, so one isn't restarted every frame
			// while a fade is running.
			if (backgroundSprite.alpha == 0) {
				new OTTween (GetComponent ("OTSprite") as OTSprite, 1f)
					.Tween ("alpha", 0f, 1f, OTEasing.Linear);
			}
		} else {
			if (backgroundSprite.alpha == 1) {
				new OTTween (GetComponent ("OTSprite") as OTSprite, 1f)
					.Tween ("alpha", 1f, 0f, OTEasing.Linear);
			}
		}
	}

}
