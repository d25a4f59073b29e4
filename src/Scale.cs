/*
 * Maps objects laid out at a pixel-perfect design resolution onto the real screen. A static
 * per-axis ratio, screen size over OT.view.pixelPerfectResolution, is computed once and shared by
 * every instance. Start multiplies the attached OTObject's size and position by it when scale is
 * set, or the transform's x and y when there is none, then sets scaled so a second Start does
 * nothing.
 */
using UnityEngine;

public  class Scale :MonoBehaviour
{
	public bool scale = true;

	public static Vector2 aspectRatio;
	static bool init = false;

	
	public float x;
	public float y;

	public bool scaled = false;

	public bool isProportional= false;

	public static void initScale()
	{
		if (!init)
		{
			aspectRatio = new Vector2();
			aspectRatio.x = Screen.width / OT.view.pixelPerfectResolution.x;
			aspectRatio.y = Screen.height / OT.view.pixelPerfectResolution.y;

			init = true;
		}
	}

	// Use this for initialization
	public void Start()
	{
		if (!init)
		{
			aspectRatio = new Vector2();
			aspectRatio.x = Screen.width / OT.view.pixelPerfectResolution.x;
			aspectRatio.y = Screen.height / OT.view.pixelPerfectResolution.y;

			init = true;
		}

		if (!scaled)
		{
			x = aspectRatio.x;
			y = aspectRatio.y;

			OTObject ot = GetComponent<OTObject>();
			if (ot != null)
			{
				if (scale)
				{
					if (!isProportional)
					{
						

						ot.size = new Vector2(ot.size.x * aspectRatio.x, ot.size.y * aspectRatio.y);
						ot.position = new Vector2(ot.position.x * aspectRatio.x, ot.position.y * aspectRatio.y);


					}
					else
					{
						// Proportional mode scales both size axes by the x ratio, keeping the
						// sprite's shape.
						ot.size = new Vector2(ot.size.x * aspectRatio.x, ot.size.y * aspectRatio.x);
						ot.position = new Vector2(ot.position.x * aspectRatio.x, ot.position.y * aspectRatio.y);
						

					}
				}
			}
			else
			{
				this.transform.position = new Vector3(transform.position.x * aspectRatio.x, transform.position.y * aspectRatio.y, transform.position.z);
			}

			scaled = true;
		}


		

		
	}

	// Update is called once per frame
	void Update()
	{

	}
}
