/*
 * Rises at 20 units per second and deactivates itself 3 seconds after each enable.
 */
using UnityEngine;

public class Reputation : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("DestroyIcon", 3f);
    }

    private void DestroyIcon()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        transform.Translate(Vector3.up * Time.deltaTime * 20);
    }
}
