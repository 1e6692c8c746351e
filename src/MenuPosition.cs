using UnityEngine;

public class MenuPosition : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // Screen centre, 10 units in front of the camera.
        Vector3 VCPosition = new Vector3(Camera.main.pixelWidth / 2, Camera.main.pixelHeight/2, 10);
        gameObject.transform.position = Camera.main.ScreenToWorldPoint(VCPosition);

        RectTransform rt = gameObject.GetComponent<RectTransform>();
        // Sized to the screen: twice the world distance from its lower left corner to its centre.
        rt.sizeDelta = (Camera.main.ScreenToWorldPoint(VCPosition) - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 10))) * 2;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
