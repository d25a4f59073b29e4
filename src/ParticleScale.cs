/*
 * Scales each child particle emitter at start, then destroys its own object once no children
 * remain.
 */
using UnityEngine;

public class ParticleScale : MonoBehaviour {
    ParticleEmitter[] emmiters;
	// Use this for initialization
	void Start () {
        Scale.initScale();

        emmiters = GetComponentsInChildren<ParticleEmitter>();
        for (int i = 0; i < emmiters.Length; i++)
        {
            // Width ratio: a 960 screen over a 480 resolution doubles min and max size.
            emmiters[i].minSize *= Screen.width/OT.view.pixelPerfectResolution.x;
            emmiters[i].maxSize *= Screen.width / OT.view.pixelPerfectResolution.x;
            emmiters[i].minEnergy *= Scale.aspectRatio.x;
            emmiters[i].maxEnergy *= Scale.aspectRatio.x;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    if (transform.childCount <= 0)
	    {
	        Destroy(gameObject);
	    }
	}
}
