/*
 * A pickup that homes in on the player when within 3 units while GameData's playerState is 0, and
 * otherwise sinks until its y reaches -3.5. Touching the player counts a coin, plays sound 0 and
 * swaps this coin for a pooled small coin. A coin not picked up deactivates after 6 seconds.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private Transform target;
    private Rigidbody rb;
    
    private void Start()
    {
        target = GameObject.Find("player(Clone)").transform;
        rb = gameObject.GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        // This runs each time the pool re-enables the coin, so every reuse gets a fresh 6-second
        // life, and OnDisable cancels it.
        Invoke("DestroyCoin", 6);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void DestroyCoin()
    {
        if (gameObject.activeInHierarchy) 
        {
            gameObject.SetActive(false);
        }
    }

    private void FixedUpdate()
    {
        float distance = Vector3.Distance(target.position, transform.position);
        
        if(distance <= 3 && GameData.GD.playerState == 0)
        {
            transform.LookAt(target);
            rb.MovePosition(transform.position + transform.forward * Time.deltaTime * 30);
            
        }
        // Inside 3 units with a non-zero playerState neither branch runs, so the coin stays still.
        if(transform.position.y > -3.5 && distance > 3)
        {
            rb.MovePosition(transform.position - transform.up * Time.deltaTime * 15);
        }
        
                
    }

     
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameData.GD.CoinCounter();
            AudioManager.AM.AudioPlayer(0, 3f, 0.5f);

            GameObject smallCoin = ObjectPooling.OP.GetPooledSmallCoin();
            
            if (smallCoin == null) return;
            smallCoin.transform.position = gameObject.transform.position;
            smallCoin.SetActive(true);
            gameObject.SetActive(false);
            
        }
    }
}
