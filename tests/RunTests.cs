/*
 * Drives a run from the menu into GameScene and checks it through UI text, the pooled objects
 * under ObjectPooling.OP and the printed event lines. Play's constructor boots the program and
 * StartRun then enters the run, so one second of run time has already passed when each test body
 * starts. Timing comes from wait commands and WaitUntil polling, so the asserted ranges describe
 * the run at those moments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : Play
{
    public RunTests() => StartRun();

    static int Rockets => ObjectPooling.OP.GetComponentsInChildren<Rocket>().Length;
    /// <summary>
    /// True when the pool has a child of that name and any child with exactly that name is active;
    /// the scan checks every child, so an inactive first match does not hide an active later one.
    /// </summary>
    static bool Active(string pooled) => ObjectPooling.OP.transform.Find(pooled) != null
        && Enumerable.Range(0, ObjectPooling.OP.transform.childCount).Any(i => ObjectPooling.OP.transform.GetChild(i).gameObject.activeSelf
            && ObjectPooling.OP.transform.GetChild(i).name == pooled);

    [Fact]
    public void ARunStartsAtZeroCountsTheTimeAndSendsRocketWaves()
    {
        Assert.Equal("0", TextAt("IconToolbar/Canvas/txt_CoinCounter"));
        Assert.Equal("0", TextAt("IconToolbar/Canvas/txt_BoltCounter"));
        Assert.Equal("00 : 01", TextAt("UI/Toolbar/Timer"));
        Do("wait 1");
        Assert.Equal("00 : 02", TextAt("UI/Toolbar/Timer"));
        Assert.Equal(0, Rockets);
        // At 3.7 seconds after the play click the first wave is expected, five or six rockets
        // between heights 28 and 39; 0.8 seconds later a second wave roughly doubles that count.
        Do("wait 1.7");
        Assert.InRange(Rockets, 5, 6);
        Assert.All(ObjectPooling.OP.GetComponentsInChildren<Rocket>(), r => Assert.InRange(r.transform.position.y, 28, 39));
        Do("wait 0.8");
        Assert.InRange(Rockets, 10, 12);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void HeldButtonsMoveThePlayerWithinTheBoundsAndSpaceTurnsItsColliderOff()
    {
        Do("key space down");
        Assert.False(Player.GetComponent<BoxCollider>().enabled);
        var max = Player.transform.Find("max");
        Do("down UI/Right", "wait 0.5");
        Assert.InRange(Player.transform.position.x, 3.5f, 4.5f);
        Assert.Equal(90, max.eulerAngles.y, 0.01);
        Assert.True(max.GetComponent<Animator>().bools["run"]);

        Do("down UI/Left", "wait 0.5");
        Assert.InRange(Player.transform.position.x, 3.5f, 4.5f);
        Assert.False(max.GetComponent<Animator>().bools["run"]);

        // Only Left stays held now, and within five seconds the player stops at the left bound
        // near -28, facing 270 degrees and no longer running.
        Do("up UI/Right", "wait 5");
        Assert.Equal(270, max.eulerAngles.y, 0.01);
        Assert.InRange(Player.transform.position.x, -28.2f, -27.8f);
        Assert.False(max.GetComponent<Animator>().bools["run"]);
    }

    [Fact]
    public void TheDroneFollowsThePlayerFromAboveAndShootsEveryOneAndAHalfSeconds()
    {
        Assert.Equal("Sparrow", Get<Image>("UI/Drone Panel/img_Drone").sprite.name);
        Do("key space down", "down UI/Right", "wait 1", "up UI/Right", "wait 1.7");
        Vector3 above = Player.transform.position + new Vector3(0, 6, 0);
        Assert.True(Vector3.Distance(above, Drone.transform.position) < 0.5f);

        var bullets = ObjectPooling.OP.GetComponentsInChildren<Bullet>();
        Assert.Equal(2, bullets.Length);
        // Bullets rise, so the lowest one is the newest and sits near the drone's x; the gap of 40
        // * 1.5 = 60 units, within 1.5, is the spacing of two shots 1.5 seconds apart at 40 units
        // per second.
        var latest = bullets.OrderBy(b => b.transform.position.y).First().transform.position;
        Assert.Equal(Drone.transform.position.x, latest.x, 0.5);
        Assert.True(latest.y > Drone.transform.position.y);
        Assert.Equal(40 * 1.5f, bullets.Max(b => b.transform.position.y) - bullets.Min(b => b.transform.position.y), 1.5);
    }

    [Fact]
    public void ARocketThatHitsThePlayerEndsTheRunAndOneThatLandsExplodes()
    {
        bool exploded = false;
        // Nothing is dropped here: the idle player waits up to 120 seconds for the rocket waves to
        // end the run with gameState 5.
        WaitUntil(() =>
        {
            // The explosion may be active only briefly, so it is sampled on every polled frame and
            // kept with |= rather than checked once at the end.
            exploded |= Active("explosion(Clone)");
            return GameData.GD.gameState == 5;
        }, 120);
        Assert.True(exploded);
        Assert.True(Active("hit(Clone)"));
        Assert.True(Printed("analytics: post_score content_type=User Failed"));
        WaitUntil(() => At("UI/Fail Screen").activeSelf, 6);
    }

    [Fact]
    public void TheDroneShootsARocketDownAndItsCoinAndBoltAreCollected()
    {
        for (int shot = 1; shot <= 2; shot++)
        {
            Drop(ObjectPooling.OP.GetPooledRocket(), new Vector3(0, 39, 0));
            WaitUntil(() => Active("airHit(Clone)"), 2);
            var hit = ObjectPooling.OP.transform.Find("airHit(Clone)").position;
            Assert.DoesNotContain(ObjectPooling.OP.GetComponentsInChildren<Bullet>(), b => Vector3.Distance(b.transform.position, hit) < 2);
            var coin = Assert.Single(ObjectPooling.OP.GetComponentsInChildren<Coin>()).gameObject;
            var bolt = Assert.Single(ObjectPooling.OP.GetComponentsInChildren<Bolt>()).gameObject;
            WaitUntil(() => !coin.activeSelf && !bolt.activeSelf, 3);
            Assert.Equal(shot.ToString(), TextAt("IconToolbar/Canvas/txt_CoinCounter"));
            Assert.Equal(shot.ToString(), TextAt("IconToolbar/Canvas/txt_BoltCounter"));
        }
        // Each bolt adds 1/30 to the metal bar, so two bolts give 2/30; gameState stays 1, not the
        // 5 seen when a run ends.
        Assert.Equal(2 / 30f, Get<Scrollbar>("UI/Drone Panel/bar_Metal").size, 3);
        Assert.Equal(1, GameData.GD.gameState);
    }

    [Fact]
    public void APickedUpCoinOrBoltFliesToItsToolbarIconWhichPlaysItsPickup()
    {
        // Drops the pickup four units above the player, then checks the counter, the pickup sound,
        // the icon state (CoinIconPickUp for both icons), a particle at the icon's position and
        // its removal half a second later.
        void PickUp(GameObject pooled, string icon, string particle, string counter)
        {
            Drop(pooled, Player.transform.position + new Vector3(0, 4, 0));
            WaitUntil(() => TextAt("IconToolbar/Canvas/" + counter) == "1", 1);
            Assert.True(Printed("sound: pickup at volume 0.5 x 3"));
            WaitUntil(() => Get<Animator>("IconToolbar/Canvas/" + icon).state == "CoinIconPickUp", 2);
            Assert.True(Active(particle));
            Assert.Equal(At("IconToolbar/Canvas/" + icon).transform.position, ObjectPooling.OP.transform.Find(particle).position);
            Do("wait 0.5");
            Assert.False(Active(particle));
        }

        PickUp(ObjectPooling.OP.GetPooledCoin(), "img_CoinIcon", "coinParticle(Clone)", "txt_CoinCounter");
        PickUp(ObjectPooling.OP.GetPooledBolt(), "img_BoltIcon", "boltParticle(Clone)", "txt_BoltCounter");
        Assert.Equal(1 / 30f, Get<Scrollbar>("UI/Drone Panel/bar_Metal").size, 3);
    }

    [Fact]
    public void ThirtyBoltsFillTheMetalBar()
    {
        // Forty-five direct calls: the counter follows all of them while the bar stays clamped at
        // full.
        for (int i = 0; i < 45; i++) GameData.GD.BoltCounter();
        Assert.Equal(1, Get<Scrollbar>("UI/Drone Panel/bar_Metal").size);
        Assert.Equal("45", TextAt("IconToolbar/Canvas/txt_BoltCounter"));
    }
}
