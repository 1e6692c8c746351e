/*
 * Turns the first child back on whenever this object is enabled.
 */
using UnityEngine;

public class EnableChield : MonoBehaviour
{
    private void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
