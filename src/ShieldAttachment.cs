/*
 * Times the shield: its duration comes from attachmentDataAsset at the level under LA3_2, and when
 * it ends DroneManager is told to deactivate it.
 */
using UnityEngine;

public class ShieldAttachment : MonoBehaviour
{
    public AttachmentData attachmentDataAsset;
    private float duration;
    private void Awake()
    {
        duration = attachmentDataAsset.durations[PlayerPrefs.GetInt("LA3_2")];
    }

    private void OnEnable()
    {
        Invoke("DisableAttachment", duration);
    }
    private void DisableAttachment()
    {
        CancelInvoke("DisableAttachment");
        DroneManager.DM.DeactivateShield();
    }
}
