/*
 * Sets the orthographic half-height so the camera always shows 60 world units across, whatever the
 * screen size.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour {

    // Use this for initialization
    void Awake () {

        Camera mainCam = gameObject.GetComponent<Camera>();
        mainCam.orthographicSize = (60f / Screen.width) * (Screen.height/2);
	}
	
	void Start () {

    }

    void Update()
    {

    }
}
