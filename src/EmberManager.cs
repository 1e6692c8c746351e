/*
 * Switches its own object off at start when qualitySettings is 1.
 */
using UnityEngine;

public class EmberManager : MonoBehaviour
{
    private void Start()
    {
        if (GameData.GD.qualitySettings == 1)
        {
            gameObject.SetActive(false);
        }
    }
}
