using UnityEngine;

/// <summary>
/// Pooled small coin or small bolt, put where a coin or a bolt was picked up. It flies to its toolbar
/// icon, which plays its pickup on arrival, and goes back to the pool.
/// </summary>
public class SmallPickUp : MonoBehaviour
{
    public bool bolt;
    public float speed = 100.0f;

    private void Update()
    {
        Transform icon = bolt ? BoltIconAnimation.BIA.transform : CoinIconAnimation.CIA.transform;
        transform.position = Vector3.MoveTowards(transform.position, icon.position, Time.deltaTime * speed);

        if (transform.position == icon.position)
        {
            if (bolt)
                BoltIconAnimation.BIA.PickUpAnimation();
            else
                CoinIconAnimation.CIA.PickUpAnimation();
            gameObject.SetActive(false);
        }
    }
}
