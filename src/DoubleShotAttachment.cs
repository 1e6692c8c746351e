/*
 * Fires pooled drone bullets along the attachment's pose for a limited time, then hands shutdown
 * to DroneManager. The fire rate and duration are picked from attachmentDataAsset by the level
 * stored under LA1_3.
 */
using UnityEngine;

public class DoubleShotAttachment : MonoBehaviour
{
    public AttachmentData attachmentDataAsset;
    private float fireRate;
    private float duration;

    private void Awake()
    {
        // Read once in Awake, and a missing key gives index 0.
        fireRate = attachmentDataAsset.fireRates[PlayerPrefs.GetInt("LA1_3")];
        duration = attachmentDataAsset.durations[PlayerPrefs.GetInt("LA1_3")];
    }

    private void OnEnable()
    {
        // The zero delay fires the first shot at once.
        InvokeRepeating("FireOneShot", 0.0f, fireRate);
        Invoke("DisableAttachment", duration);
    }
    private void DisableAttachment()
    {
        CancelInvoke("FireOneShot");
        CancelInvoke("DisableAttachment");
        DroneManager.DM.DeactiveDoubleShot();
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
