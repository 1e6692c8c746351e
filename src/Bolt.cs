using UnityEngine;

/// <summary>
/// A bolt that falls until it is near the player, then flies to the player, or flies to the drone
/// once a magnet touches it.
/// </summary>
public class Bolt : MonoBehaviour
{
    private Transform target;
    private Rigidbody rb;
    private Transform drone;
    private bool magnet;

    private void Start()
    {
        target = GameObject.Find("player(Clone)").transform;
        rb = gameObject.GetComponent<Rigidbody>();
        drone = DroneManager.DM.instantiatedDrone.transform;
    }

    private void OnEnable()
    {
        // An uncollected bolt returns to the pool after 6 seconds.
        Invoke("DestroyBolt", 6);
    }
    private void OnDisable()
    {
        // Cancelling on disable stops an early pickup from leaving a timer that would disable the
        // reused bolt later, and the reused bolt starts unmagnetized.
        CancelInvoke();
        magnet = false;
    }

    private void DestroyBolt()
    {
        if (gameObject.activeInHierarchy)
            gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        float distance = Vector3.Distance(target.position, transform.position);
        // The bolt homes in only within 3 units and only while playerState is 0, so a dead player
        // draws nothing.
        if (distance <= 3.0f && GameData.GD.playerState == 0 && !magnet)
        {
            transform.LookAt(target);
            rb.MovePosition(transform.position + transform.forward * Time.deltaTime * 30);
        }
        // It falls at 15 units per second until it rests at y = -3.5.
        if (transform.position.y > -3.5f && distance > 3.0f && !magnet)
        {
            rb.MovePosition(transform.position - transform.up * Time.deltaTime * 15);

        }
        // Once magnetized, the bolt ignores the player and the floor and flies to the drone at 30
        // units per second.
        if (magnet)
        {
            transform.LookAt(drone);
            rb.MovePosition(transform.position + transform.forward * Time.deltaTime * 30);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameData.GD.BoltCounter();
            AudioManager.AM.AudioPlayer(0, 3.0f, 0.5f);
            // If the pool is empty, the bolt still counts but stays active.
            GameObject boltParticle = ObjectPooling.OP.GetPooledSmallBolt();
            if (boltParticle == null)
                return;
            boltParticle.transform.position = gameObject.transform.position;
            boltParticle.SetActive(true);
            gameObject.SetActive(false);
        }
        if(other.gameObject.tag == "Magnet")
        {
            magnet = true;

        }
        // Only a magnetized bolt is collected by the drone. It counts as the player's pickup does.
        if(other.gameObject.tag == "Drone" && magnet)
        {
            magnet = false;
            GameData.GD.BoltCounter();
            AudioManager.AM.AudioPlayer(0, 3.0f, 0.5f);
            GameObject boltParticle = ObjectPooling.OP.GetPooledSmallBolt();
            if (boltParticle == null)
                return;
            boltParticle.transform.position = gameObject.transform.position;
            boltParticle.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
