/*
 * Every TimeDelayToReactivate seconds, starting at once, switches this object and its active
 * children off and on, restarting their OnEnable effects.
 */
using UnityEngine;

public class ExplosionDemoReactivator : MonoBehaviour {
	
	public float TimeDelayToReactivate = 3f;

	void Start()
	{
		InvokeRepeating("Reactivate", 0f, TimeDelayToReactivate);
	}
	
	void Reactivate() {
		var items = GetComponentsInChildren<Transform>();
		foreach(var item in items) {
				item.gameObject.SetActive(false);
				item.gameObject.SetActive(true);
		}
	}
}
