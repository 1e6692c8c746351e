/*
 * Sends ActivateSlowTime to the player when enabled and DeactivateSlowTime after the duration,
 * then tells DroneManager.
 */
using UnityEngine;

public class SlowTimeAttachment : MonoBehaviour
{
    public AttachmentData attachmentDataAsset;
    public float duration;
    public GameObject player;

    private void Awake()
    {
        duration = attachmentDataAsset.durations[PlayerPrefs.GetInt("LA2_2")];
    }

    private void OnEnable()
    {
        player = GameObject.Find("player(Clone)");
        player.SendMessage("ActivateSlowTime");
        // Invoke runs on scaled time, so at the 0.3 time scale a duration of 3 lasts about 10 real
        // seconds.
        Invoke("DisableAttachment", duration);
    }

    private void DisableAttachment()
    {
        player.SendMessage("DeactivateSlowTime");
        CancelInvoke("DisableAttachment");
        DroneManager.DM.DeactivateSlowTime();
    }
}
