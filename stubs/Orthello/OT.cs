// Small working replacement for the Orthello 2D sprite library: OT, OTView and OTContainer. Sprites are
// copied from inactive prototypes in the scene, and OT's Update runs the tweens.
using System.Collections.Generic;
using UnityEngine;

public class OTView
{
	public Vector2 pixelPerfectResolution;
}

public class OTContainer : MonoBehaviour
{
}

public class OT : MonoBehaviour
{
	public static OTView view = new OTView();
	internal static List<OTTween> tweens = new List<OTTween>();

	void Update()
	{
		foreach (OTTween tween in tweens.ToArray()) {
			if (!tween.step(Time.deltaTime)) tweens.Remove(tween);
		}
	}

	// An active copy of the inactive prototype of that name.
	public static GameObject CreateObject(string name)
	{
		GameObject copy = (GameObject)Instantiate(Host.objects.Find(o => o.name == name && !o.activeSelf));
		copy.SetActive(true);
		return copy;
	}

	public static OTSprite CreateSprite(string name)
	{
		return CreateObject(name).GetComponent<OTSprite>();
	}

	public static OTSprite Sprite(string name)
	{
		GameObject g = GameObject.Find(name);
		return g == null ? null : g.GetComponent<OTSprite>();
	}

	// True in the frame in which a touch begins inside the object's box.
	public static bool Touched(OTObject o)
	{
		return o != null && Input.touchBegan && o.transform.holds(Input.touchAround(Vector3.zero));
	}

	public static OTContainer ContainerByName(string name)
	{
		GameObject g = GameObject.Find(name);
		return g == null ? null : g.GetComponent<OTContainer>();
	}
}
