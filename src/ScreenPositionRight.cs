using UnityEngine;

public class ScreenPositionRight : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // 10 is adjusted to display top-right
        Vector3 screenPoint = new Vector3(Camera.main.pixelWidth - (Camera.main.pixelWidth * (45f / 100)), Camera.main.pixelHeight - (Camera.main.pixelWidth * (3.74f / 100)), 10);
        // The point sits at 55% of screen width.
        gameObject.transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
    }

}
