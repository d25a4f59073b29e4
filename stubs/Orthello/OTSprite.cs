// Small working replacement for the Orthello 2D sprite library: OTObject, OTSprite, OTAnimatingSprite and
// OTAnimation. A sprite's size and position are its transform's scale and world position.
using UnityEngine;

public class OTObject : MonoBehaviour
{
	public float rotation;

	public Vector2 size
	{
		get { return transform.localScale; }
		set { transform.localScale = new Vector3(value.x, value.y, transform.localScale.z); }
	}

	public Vector2 position
	{
		get { return transform.position; }
		set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
	}
}

public class OTSprite : OTObject
{
	public float alpha = 1;
	public bool flipHorizontal;
	public int frameIndex;
	public OTContainer spriteContainer;
}

public class OTAnimation
{
	public string name;
}

public class OTAnimatingSprite : OTSprite
{
	public OTAnimation animation = new OTAnimation();
	public string animationFrameset;
}
