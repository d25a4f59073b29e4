using UnityEngine;

public class Rotate : MonoBehaviour
{
	private OTSprite sprite;

	void Start()
	{
		sprite = GetComponent<OTSprite>();
	}

	void Update()
	{
		// Subtracts 1500 per second, scaled by frame time so speed ignores frame rate.
		sprite.rotation -= 1500f * Time.deltaTime;
	}
}
