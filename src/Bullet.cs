using UnityEngine;

/// <summary>
/// Pooled bullet of the drone and its attachments. It flies along its own up direction, since it is
/// fired with the weapon's rotation, and goes back to the pool after a few seconds or on a rocket.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float speed = 40.0f;
    public float lifetime = 2.0f;

    private void OnEnable()
    {
        Invoke("DestroyBullet", lifetime);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void DestroyBullet()
    {
        gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        transform.position += transform.up * Time.deltaTime * speed;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Rocket")
            gameObject.SetActive(false);
    }
}
