/*
 * Keeps one shared instance that plays the bolt icon's pickup clip and places a pooled particle on
 * the icon.
 */
using UnityEngine;

public class BoltIconAnimation : MonoBehaviour
{
    public static BoltIconAnimation BIA;

    private Animator boltIconAnimator;

    private void Awake()
    {
        // A later duplicate removes only this component and leaves its GameObject in place.
        if(BIA != null)
        {
            Destroy(this);
        }
        else
        {
            BIA = this;
        }
    }

    private void Start()
    {
        boltIconAnimator = gameObject.GetComponent<Animator>();
    }

    public void PickUpAnimation()
    {
        boltIconAnimator.Play("CoinIconPickUp");
        GameObject boltParticle = ObjectPooling.OP.GetPooledBoltParticle();
        // An empty pool skips the particle, but the clip above still plays.
        if (boltParticle == null)
            return;
        boltParticle.transform.position = transform.position;
        boltParticle.SetActive(true);
    }
}
