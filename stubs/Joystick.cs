// Small working replacement for the engine's on-screen joystick: while a touch lies in the joystick's box,
// position is the touch's offset from its centre over half its size, so each axis lies in -1..1; else zero.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;

	void Update()
	{
		position = Vector2.zero;
		Vector2 p = Input.touchAround(Vector3.zero), c = transform.position, s = transform.localScale;
		if (Input.touching && transform.holds(p)) {
			position = new Vector2((p.x - c.x) / (s.x / 2), (p.y - c.y) / (s.y / 2));
		}
	}
}
