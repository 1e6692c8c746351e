/*
 * Places the object near the top-left corner, inset by 3.74% of screen width on both axes; e.g.
 * 1000x600 px gives screen point (37.4, 562.6).
 */
using UnityEngine;

public class ScreenPosition : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
       Vector3 screenPoint = new Vector3(Camera.main.pixelWidth * (3.74f/100) , Camera.main.pixelHeight - (Camera.main.pixelWidth * (3.74f / 100)), -4);
        gameObject.transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
    }
}
