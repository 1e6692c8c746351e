/*
 * Zeroes the object's world rotation every frame, so it never turns.
 */
using UnityEngine;

public class LookAtTheCamera : MonoBehaviour
{
    private void Update()
    {
        transform.eulerAngles = new Vector3(0, 0, 0);   
    }
}
