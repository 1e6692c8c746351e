/*
 * Raises this object's material render queue by AddQueue, using the Projector's material after 0.1
 * s when there is no Renderer, and resets the renderer's queue to the shader default (-1) on
 * disable.
 */
using UnityEngine;

public class ExplosionsShaderQueue : MonoBehaviour
{
    private Renderer rend;
    public int AddQueue = 1;

    void Start()
    {
        rend = GetComponent<Renderer>();
        if (rend != null)
        rend.sharedMaterial.renderQueue += AddQueue;
        else
            Invoke("SetProjectorQueue", 0.1f);
	}

    void SetProjectorQueue()
    {
        GetComponent<Projector>().material.renderQueue += AddQueue;
    }

	void OnDisable()
	{
	    if (rend != null)
		rend.sharedMaterial.renderQueue = -1;
	}

}
