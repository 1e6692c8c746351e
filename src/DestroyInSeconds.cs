/*
 * Deactivates its object 0.3 seconds after each enable; disabling cancels the pending call.
 */
using UnityEngine;

public class DestroyInSeconds : MonoBehaviour
{

    void OnEnable()
    {
        
        Invoke("Destroy", 0.3f);
    }
    void Destroy()
    {
        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        CancelInvoke();
    }
}
