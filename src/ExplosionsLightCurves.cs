/*
 * Each time the object is enabled, drives the Light's intensity along LightCurve, with curve time
 * stretched by GraphTimeMultiplier and output scaled by GraphIntensityMultiplier, then stops
 * updating once that time has passed.
 */
using UnityEngine;

public class ExplosionsLightCurves : MonoBehaviour
{
    private bool canUpdate;
    private float startTime;

    private Light lightSource;
	public AnimationCurve LightCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	public float GraphTimeMultiplier = 1;
	public float GraphIntensityMultiplier = 1;

    void Awake()
    {
	    lightSource = GetComponent<Light>();
	    lightSource.intensity = LightCurve.Evaluate(0);
	}

	void OnEnable()
	{
	    startTime = Time.time;
	    canUpdate = true;
	}

    void Update()
    {
        var t = Time.time - startTime;
        if (canUpdate)
		{
			var light = LightCurve.Evaluate(t / GraphTimeMultiplier) * GraphIntensityMultiplier;
			lightSource.intensity = light;
		}
		// Checked after the write, so the frame that crosses the end still sets a value; e.g.
		// multiplier 2 and t 2.1 evaluates the curve at 1.05.
		if (t >= GraphTimeMultiplier) { canUpdate = false; }
	}
    
}
