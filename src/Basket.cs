/*
 * Shows or hides basket sprites each frame depending on which mini-game is active.
 */
using UnityEngine;

public class Basket:MonoBehaviour
{
	public Basket ()
	{
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		// The object named Basket is visible only in MiniGame2; any other object with this script
		// is visible only in MiniGame1 and MiniGame3.
		if (name == "Basket") {
			if (GameConstants.currentState == GameState.MiniGame2) {
				transform.renderer.enabled = true;
				// Moves the basket's local x to the side the parent sprite faces, keeping y and z.
				if (transform.parent.GetComponent<OTSprite>().flipHorizontal) {
					transform.localPosition = new Vector3 (-0.4247254f, transform.localPosition.y,transform.localPosition.z);						
				} else {
					transform.localPosition = new Vector3 (0.4247254f, transform.localPosition.y,transform.localPosition.z);						
				}
			} else {
				transform.renderer.enabled = false;		
			}
		} else {
			if (GameConstants.currentState == GameState.MiniGame3 ||GameConstants.currentState == GameState.MiniGame1) {
				transform.renderer.enabled = true;		
			} else {
				transform.renderer.enabled = false;		
			}
		}
	}
	
}
