/*
 * Fires side-shot bullets from their own pool along the attachment's rotation, with the rate and
 * duration picked by the level under LA1_2. When the duration ends, it stops firing and calls
 * DroneManager.
 */
using UnityEngine;

public class SideShotAttachment : MonoBehaviour
{
    public AttachmentData attachmentDataAsset;
    private float fireRate;
    private float duration;

    private void Awake()
    {
        fireRate = attachmentDataAsset.fireRates[PlayerPrefs.GetInt("LA1_2")];
        duration = attachmentDataAsset.durations[PlayerPrefs.GetInt("LA1_2")];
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
        DroneManager.DM.DeactivateSideShot();
    }
    private void FireOneShot()
    {
        GameObject bullet = ObjectPooling.OP.GetPooledSideShotBullet();
        // An empty pool skips only this shot, and the repeating timer keeps running.
        if (bullet == null)
            return;
        bullet.transform.eulerAngles = transform.eulerAngles;
        bullet.transform.position = transform.position;
        bullet.transform.rotation = transform.rotation;
        bullet.SetActive(true);
    }
}
