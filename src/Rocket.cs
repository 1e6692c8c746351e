using UnityEngine;

/// <summary>
/// Pooled rocket. It falls straight down: hitting the player ends the run, reaching the ground
/// explodes it, and a drone bullet, the EMP sphere or the shield destroys it in the air, where it
/// drops a coin and a bolt. It goes back to the pool by deactivating.
/// </summary>
public class Rocket : MonoBehaviour
{
    public float speed = 15.0f;

    private void FixedUpdate()
    {
        transform.position -= Vector3.up * Time.deltaTime * speed;

        // The ground is where coins and bolts come to rest, at y = -3.5.
        if (transform.position.y <= -3.5f)
        {
            Spawn(ObjectPooling.OP.GetPooledParticle(), transform.position);
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Spawn(ObjectPooling.OP.GetPooledHitParticle(), other.transform.position);
            GameManager.GM.GameOver();
        }
        // Drone bullets, the EMP sphere and the shield are tagged "Weapon".
        if (other.gameObject.tag == "Weapon")
        {
            Spawn(ObjectPooling.OP.GetPooledAirHitParticle(), transform.position);
            Spawn(ObjectPooling.OP.GetPooledCoin(), transform.position);
            Spawn(ObjectPooling.OP.GetPooledBolt(), transform.position);
            gameObject.SetActive(false);
        }
    }

    private void Spawn(GameObject pooled, Vector3 position)
    {
        if (pooled == null) return;
        pooled.transform.position = position;
        pooled.transform.rotation = Quaternion.identity;
        pooled.SetActive(true);
    }
}
