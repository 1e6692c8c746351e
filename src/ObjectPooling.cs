/*
 * Keeps ready-made, inactive copies of each game prefab so that rockets, bullets, pickups and
 * effects can be reused instead of created at spawn time. Awake publishes the instance through the
 * static OP field. Start picks high- or low-quality particle prefabs from
 * GameData.GD.qualitySettings, then fills one list per kind with a fixed number of deactivated
 * copies parented under this object. Each GetPooled method returns the first copy that is not
 * active in the hierarchy. When every copy is busy, it either creates and keeps a new one or
 * returns null, depending on willGrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour
{
    /// <summary>
    /// Static access point, set in Awake. The getters read lists that are only created in Start, so
    /// calling any of them before Start has run fails on a null list.
    /// </summary>
    public static ObjectPooling OP;

    // Prefabs for objects which are need to be instantiated
    public GameObject pooledRocket, pooledParticle, pooledHitParticle, pooledAirHitParticle;
    public GameObject pooledCoin, pooledSmallCoin, pooledCoinParticle, pooledBoltParticle;
    public GameObject pooledBolt, pooledSmallBolt;
    public GameObject pooledDroneBullet, pooledSideShotBullet, pooledLuckyShotBullet;

    // Quality related prefabs
    public GameObject hQParticle, lQParticle;
    public GameObject hQHitParticle, lQHitParticle;

    // List for each object
    List<GameObject> pooledRockets, pooledParticles, pooledHitParticles, pooledAirHitParticles;
    List<GameObject> pooledCoins, pooledBoltParticles;
    List<GameObject> pooledSmallCoins, pooledCoinParticles;
    List<GameObject> pooledBolts, pooledSmallBolts;
    List<GameObject> pooledDroneBullets, pooledSideShotBullets, pooledLuckyShotBullets;

    // Amount of each kind of prefab to initialize the game.
    int pooledRocketAmount = 20, pooledParticleAmount = 20, pooledHitParticleAmount = 1;
    int pooledAirHitParticleAmount = 4;
    int pooledCoinAmount = 10, pooledSmallCoinAmount = 10, pooledCoinParticleAmount = 5, pooledBoltParticleAmount = 5;
    int pooledBoltAmount = 10, pooledSmallBoltAmount = 10;
    int pooledDroneBulletAmount = 10, pooledSideShotBulletAmount = 10, pooledLuckyShotBulletAmount = 10;

    /// <summary>
    /// With willGrow false, a getter returns null once all copies of its kind are active, and the
    /// caller then gets no object.
    /// </summary>
    public bool willGrow = true;                        // A flag to increase the size of pooled objects as needed.

    void Awake()
    {
        // Singleton initialazion.
        OP = this;
    }

    /// <summary>
    /// This must run after the quality value has been written into GameData. GameUIManager sets it
    /// in its Awake, where a saved "settings_quality" of 0 gives 0 and selects the high-quality
    /// particles.
    /// </summary>
    void Start()
    {
        // Initialize necessary prefabs depending on device performance.
        if (GameData.GD.qualitySettings == 0)
        {
            pooledParticle = hQParticle;
            pooledHitParticle = hQHitParticle;
        }
        else
        {
            pooledParticle = lQParticle;
            pooledHitParticle = lQHitParticle;
        }

        // New list to collect prefab obejcts.
        pooledRockets = new List<GameObject>();
        pooledParticles = new List<GameObject>();
        pooledHitParticles = new List<GameObject>();
        pooledAirHitParticles = new List<GameObject>();
        pooledCoins = new List<GameObject>();
        pooledBoltParticles = new List<GameObject>();
        pooledSmallCoins = new List<GameObject>();
        pooledCoinParticles = new List<GameObject>();
        pooledBolts = new List<GameObject>();
        pooledSmallBolts = new List<GameObject>();
        pooledDroneBullets = new List<GameObject>();
        pooledSideShotBullets = new List<GameObject>();
        pooledLuckyShotBullets = new List<GameObject>();


        // Each prewarmed copy is parented under this object and then deactivated, so it starts out
        // free for the getters. The same pattern repeats below for every kind.
        for (int i = 0; i < pooledRocketAmount; i++)
        {
            GameObject obj = Instantiate(pooledRocket);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledRockets.Add(obj);
        }

        for(int i = 0; i < pooledParticleAmount; i++)
        {
            GameObject obj = Instantiate(pooledParticle);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledParticles.Add(obj);
        }

        for(int i = 0; i < pooledCoinAmount; i++)
        {
            GameObject obj = Instantiate(pooledCoin);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledCoins.Add(obj);
        }

        // Only one hit particle is prewarmed.
        for(int i = 0; i < pooledHitParticleAmount; i++)
        {
            GameObject obj = Instantiate(pooledHitParticle);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledHitParticles.Add(obj);
        }

        for(int i = 0; i < pooledAirHitParticleAmount; i++)
        {
            GameObject obj = Instantiate(pooledAirHitParticle);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledAirHitParticles.Add(obj);
        }

        for(int i = 0; i < pooledSmallCoinAmount; i++)
        {
            GameObject obj = Instantiate(pooledSmallCoin);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledSmallCoins.Add(obj);
        }

        for(int i = 0; i < pooledCoinParticleAmount; i++)
        {
            GameObject obj = Instantiate(pooledCoinParticle);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledCoinParticles.Add(obj);
        }

        for(int i = 0; i < pooledBoltParticleAmount; i++)
        {
            GameObject obj = Instantiate(pooledBoltParticle);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledBoltParticles.Add(obj);
        }

        for(int i = 0; i < pooledBoltAmount; i++)
        {
            GameObject obj = Instantiate(pooledBolt);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledBolts.Add(obj);
        }

        for(int i = 0; i < pooledSmallBoltAmount; i++)
        {
            GameObject obj = Instantiate(pooledSmallBolt);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledSmallBolts.Add(obj);
        }

        for(int i = 0; i < pooledDroneBulletAmount; i++)
        {
            GameObject obj = Instantiate(pooledDroneBullet);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledDroneBullets.Add(obj);
        }

        for(int i = 0; i < pooledSideShotBulletAmount; i++)
        {
            GameObject obj = Instantiate(pooledSideShotBullet);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledSideShotBullets.Add(obj);
        }

        for (int i = 0; i < pooledLuckyShotBulletAmount; i++)
        {
            GameObject obj = Instantiate(pooledLuckyShotBullet);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledLuckyShotBullets.Add(obj);
        }
    }

    /*
        Get pooled prefabs depending on willGrow flag.
    */

    public GameObject GetPooledRocket()
    {
        // Linear scan from index 0, so the earliest free copy in the list is always the one
        // reused.
        for(int i = 0; i < pooledRockets.Count; i++)
        {
            // activeInHierarchy is used, not activeSelf. A copy therefore reads as free when
            // either it or one of its parents is inactive. The returned copy is still inactive,
            // and the caller must activate it. Otherwise the next call hands out the same object
            // again.
            if(!pooledRockets[i].activeInHierarchy)
            {
                return pooledRockets[i];
            }
        }

        // Example: with 20 rockets all active, a 21st is instantiated and added, and the list
        // stays at 21. Unlike the prewarmed copies, this one is not deactivated here, so it is
        // returned in whatever active state the prefab has.
        if(willGrow)
        {
            GameObject obj = Instantiate(pooledRocket);
            obj.transform.parent = transform;
            pooledRockets.Add(obj);
            return obj;
        }

        // Reached only when all copies are busy and growth is off; callers must handle null.
        return null;
    }

    /// <summary>
    /// Same scan-then-grow logic as GetPooledRocket, applied to the particle list.
    /// </summary>
    public GameObject GetPooledParticle()
    {
        for (int i = 0; i < pooledParticles.Count; i++)
        {
            if (!pooledParticles[i].activeInHierarchy)
            {
                return pooledParticles[i];
            }
        }

        if (willGrow)
        {
            // Growth instantiates the prefab chosen in Start, so new copies match the quality
            // level used for the prewarmed ones.
            GameObject obj = Instantiate(pooledParticle);
            obj.transform.parent = transform;
            pooledParticles.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// Hit particles start with a pool of one, so this getter is the most likely to grow when hits
    /// overlap.
    /// </summary>
    public GameObject GetPooledHitParticle()
    {
        for (int i = 0; i < pooledHitParticles.Count; i++)
        {
            if (!pooledHitParticles[i].activeInHierarchy)
            {
                return pooledHitParticles[i];
            }
        }

        if (willGrow)
        {
            // Uses the quality-dependent hit particle prefab selected in Start.
            GameObject obj = Instantiate(pooledHitParticle);
            obj.transform.parent = transform;
            pooledHitParticles.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// Air hit particles do not depend on the quality setting; the inspector prefab is used as is.
    /// </summary>
    public GameObject GetPooledAirHitParticle()
    {
        for (int i = 0; i < pooledAirHitParticles.Count; i++)
        {
            if (!pooledAirHitParticles[i].activeInHierarchy)
            {
                return pooledAirHitParticles[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledAirHitParticle);
            obj.transform.parent = transform;
            pooledAirHitParticles.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// Coin, small coin, bolt and small bolt getters each draw from their own list. Reusing one
    /// kind never takes an object from another kind's pool.
    /// </summary>
    public GameObject GetPooledCoin()
    {
        for (int i = 0; i < pooledCoins.Count; i++)
        {
            if (!pooledCoins[i].activeInHierarchy)
            {
                return pooledCoins[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledCoin);
            obj.transform.parent = transform;
            pooledCoins.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledSmallCoin()
    {
        for (int i = 0; i < pooledSmallCoins.Count; i++)
        {
            if (!pooledSmallCoins[i].activeInHierarchy)
            {
                return pooledSmallCoins[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledSmallCoin);
            obj.transform.parent = transform;
            pooledSmallCoins.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// Coin and bolt particle pools start at 5 copies each, so more than 5 effects active at once
    /// make these lists grow.
    /// </summary>
    public GameObject GetPooledCoinParticle()
    {
        for (int i = 0; i < pooledCoinParticles.Count; i++)
        {
            if (!pooledCoinParticles[i].activeInHierarchy)
            {
                return pooledCoinParticles[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledCoinParticle);
            obj.transform.parent = transform;
            pooledCoinParticles.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledBoltParticle()
    {
        for (int i = 0; i < pooledBoltParticles.Count; i++)
        {
            if (!pooledBoltParticles[i].activeInHierarchy)
            {
                return pooledBoltParticles[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledBoltParticle);
            obj.transform.parent = transform;
            pooledBoltParticles.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledBolt()
    {
        for (int i = 0; i < pooledBolts.Count; i++)
        {
            if (!pooledBolts[i].activeInHierarchy)
            {
                return pooledBolts[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledBolt);
            obj.transform.parent = transform;
            pooledBolts.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledSmallBolt()
    {
        for (int i = 0; i < pooledSmallBolts.Count; i++)
        {
            if (!pooledSmallBolts[i].activeInHierarchy)
            {
                return pooledSmallBolts[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledSmallBolt);
            obj.transform.parent = transform;
            pooledSmallBolts.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// The three bullet getters each follow the same pattern over pools of 10.
    /// </summary>
    public GameObject GetPooledDroneBullet()
    {
        for (int i = 0; i < pooledDroneBullets.Count; i++)
        {
            if (!pooledDroneBullets[i].activeInHierarchy)
            {
                return pooledDroneBullets[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledDroneBullet);
            obj.transform.parent = transform;
            pooledDroneBullets.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledSideShotBullet()
    {
        for (int i = 0; i < pooledSideShotBullets.Count; i++)
        {
            if (!pooledSideShotBullets[i].activeInHierarchy)
            {
                return pooledSideShotBullets[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledSideShotBullet);
            obj.transform.parent = transform;
            pooledSideShotBullets.Add(obj);
            return obj;
        }

        return null;
    }

    /// <summary>
    /// A lucky-shot bullet that is still active is never handed out again until it is deactivated.
    /// </summary>
    public GameObject GetPooledLuckyShotBullet()
    {
        for (int i = 0; i < pooledLuckyShotBullets.Count; i++)
        {
            if (!pooledLuckyShotBullets[i].activeInHierarchy)
            {
                return pooledLuckyShotBullets[i];
            }
        }

        // A grown copy stays in the list for the rest of this object's life, so later scans cover
        // it too.
        if (willGrow)
        {
            GameObject obj = Instantiate(pooledLuckyShotBullet);
            obj.transform.parent = transform;
            pooledLuckyShotBullets.Add(obj);
            return obj;
        }

        // Null here means the lucky-shot pool is exhausted and growth is disabled.
        return null;
    }
}
