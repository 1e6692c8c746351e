/*
 * Fires pooled drone bullets along this object's rotation every fireRate seconds while enabled,
 * with the first shot after one full interval.
 */
using UnityEngine;

public class DroneWeaponHandler : MonoBehaviour
{
    public float fireRate = 1.5f;

    private void OnEnable()
    {
        InvokeRepeating("FireOneShot", fireRate, fireRate);
    }
    /// <summary>
    /// Cancelling here stops a re-enable from stacking a second repeating timer.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke("FireOneShot");
    }
    void FireOneShot()
    {
        GameObject bullet = ObjectPooling.OP.GetPooledDroneBullet();
        if (bullet == null)
            return;
        bullet.transform.eulerAngles = transform.eulerAngles;
        bullet.transform.position = transform.position;
        bullet.transform.rotation = transform.rotation;
        bullet.SetActive(true);
    }
}
