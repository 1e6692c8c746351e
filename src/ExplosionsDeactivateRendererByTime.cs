/*
 * Shows the renderer each time the object is enabled and hides it TimeDelay seconds later; Awake
 * fetches it before the first enable.
 */
using UnityEngine;

public class ExplosionsDeactivateRendererByTime : MonoBehaviour
{

    private Renderer rend;
    public float TimeDelay = 1f;
    
    void Awake()
    {
	    rend = GetComponent<Renderer>();
    }

    void DeactivateRenderer()
    {
	    rend.enabled = false;
    }

    void OnEnable()
    {
	    rend.enabled = true;
	    Invoke("DeactivateRenderer", TimeDelay);
    }

}
