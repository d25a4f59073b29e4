// Small working replacement for the NGUI user interface library: widgets, buttons and the UI camera. The
// UI camera clicks the button under a touch that begins this frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public List<Action> onClick = new List<Action>();

	// Runs the onClick list only while the button and its object's collider are enabled.
	internal void click()
	{
		if (enabled && collider != null && collider.enabled) {
			foreach (Action a in onClick) a();
		}
	}
}

// Sits on the UI's root, which lies away from the game's world; made first, so it runs before the other scripts.
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
	}

	public static int currentTouchID = -1;
	static MouseOrTouch touch = new MouseOrTouch();

	public static MouseOrTouch GetTouch(int id)
	{
		return touch;
	}

	void Update()
	{
		touch.current = null;
		if (!Input.touchBegan) return;
		currentTouchID = 0;
		Vector2 p = Input.touchAround(transform.position);
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			if (c.enabled && c.transform.holds(p)) touch.current = c.gameObject;
		}
		if (touch.current != null && touch.current.GetComponent<UIButton>() != null) {
			touch.current.GetComponent<UIButton>().click();
		}
	}
}
