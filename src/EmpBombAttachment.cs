/*
 * On enable, starts a shock wave effect and grows the trigger sphere for 2 seconds. It then
 * restores the radius and tells DroneManager.
 */
using UnityEngine;

public class EmpBombAttachment : MonoBehaviour
{
    private SphereCollider sCollider;
    private float startRadius;

    private void Start()
    {
        sCollider = transform.GetComponent<SphereCollider>();
        startRadius = sCollider.radius;
    }
    private void OnEnable()
    {
        ShockWave.Get().StartIt(transform.position, false, 0.4f, 2f, 0.1f, 0.2f);

        Invoke("DisableAttachment", 2);
    }
    private void FixedUpdate()
    {
        // At 40 units per second, the radius gains about 80 over the 2 seconds.
        sCollider.radius += 40.0f * Time.deltaTime;
    }
    private void DisableAttachment()
    {
        CancelInvoke("DisableAttachment");
        sCollider.radius = startRadius;
        DroneManager.DM.DeactiveEmpBomb();
    }
}
