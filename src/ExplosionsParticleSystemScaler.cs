using UnityEngine;

[ExecuteInEditMode]
public class ExplosionsParticleSystemScaler : MonoBehaviour {

	/// <summary>
	/// Stored at Start, but nothing here reads it back.
	/// </summary>
	public float particlesScale = 1.0f;
	private float oldScale;

    // Use this for initialization
    void Start ()
    {
        oldScale = particlesScale;
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
