/*
 * Fires pooled drone bullets along the attachment's rotation, with the rate and duration picked
 * from attachmentDataAsset by the level under LA1_1. When the duration ends, it stops firing and
 * calls DroneManager.
 */
using UnityEngine;

public class RapidFireAttachment : MonoBehaviour
{
    public AttachmentData attachmentDataAsset;
    private float fireRate;
    private float duration;

    private void Awake()
    {
        // These are read only in Awake, so a level saved later takes effect once this object is
        // created again. A missing key gives index 0.
        fireRate = attachmentDataAsset.fireRates[PlayerPrefs.GetInt("LA1_1")];
        duration = attachmentDataAsset.durations[PlayerPrefs.GetInt("LA1_1")];
    }

    private void OnEnable()
    {
        InvokeRepeating("FireOneShot", 0.0f, fireRate);
        Invoke("DisableAttachment", duration);
    }
    private void DisableAttachment()
    {
        CancelInvoke("FireOneShot");
        CancelInvoke("DisableAttachment");
        DroneManager.DM.DeactivateRapidFire();
    }
    private void FireOneShot()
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
