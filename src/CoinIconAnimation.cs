/*
 * Singleton that plays the coin icon's pickup animation and places a pooled coin particle at the
 * icon's position. If the pool has no free particle, only the animation plays.
 */
using UnityEngine;

public class CoinIconAnimation : MonoBehaviour
{
    public static CoinIconAnimation CIA;
    private Animator coinIconAnimator;
    private Animator coinTextAnimator;

    private void Awake()
    {
        // A duplicate removes only this component and leaves its GameObject alive.
        if (CIA != null)
            Destroy(this);
        
        else
            CIA = this;
    }

    private void Start()
    {
        coinIconAnimator = gameObject.GetComponent<Animator>();
    }

    public void PickUpAnimation()
    {
        coinIconAnimator.Play("CoinIconPickUp");

        GameObject coinParticle = ObjectPooling.OP.GetPooledCoinParticle();
        
        if (coinParticle == null) return;
        coinParticle.transform.position = transform.position;
        coinParticle.SetActive(true);
    }
}
