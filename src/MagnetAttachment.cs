using UnityEngine;

/// <summary>
/// This only times the magnet. The Magnet-tagged collider is what pulls bolts, through Bolt.
/// </summary>
public class MagnetAttachment : MonoBehaviour
{
    public AttachmentData attachmentDataAsset;
    private float duration;
    private void Awake()
    {
        // The saved level indexes durations directly.
        duration = attachmentDataAsset.durations[PlayerPrefs.GetInt("LA2_1")];
    }

    private void OnEnable()
    {
        Invoke("DisableAttachment", duration);
    }

    private void DisableAttachment()
    {
        CancelInvoke("DisableAttachment");
        DroneManager.DM.DeactivateMagnet();
    }
}
