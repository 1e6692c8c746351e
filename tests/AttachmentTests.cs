/*
 * Drives a run with one drone attachment bought and equipped, feeds bolts one call at a time
 * through GameData.GD.BoltCounter, and checks when the attachment's child object under the drone
 * switches on and off and what it does while on. Equip writes the prefs before StartRun and then
 * presses space, so those tests begin inside a running game. Rapid fire, slow time, the magnet,
 * the EMP bomb and the shield each start once enough bolts are counted and end after a fixed wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class AttachmentTests : Play
{
    /// <summary>
    /// Writes both keys before StartRun; slot 1 and item 1 give A11 = 1 and EquipedA1 = 1. A second
    /// Equip on the same slot replaces the equipped item, as the EMP then shield test does.
    /// </summary>
    static void Equip(int slot, int item)
    {
        PlayerPrefs.SetInt("A" + slot + item, 1);
        PlayerPrefs.SetInt("EquipedA" + slot, item);
        StartRun();
        Do("key space down");
    }

    static void Bolts(int count)
    {
        for (int i = 0; i < count; i++) GameData.GD.BoltCounter();
    }

    /// <summary>
    /// Finds a child of the drone by name; a name with no such child throws on the gameObject
    /// access.
    /// </summary>
    static GameObject Part(string name) => Drone.transform.Find(name).gameObject;

    [Fact]
    public void RapidFireFiresFromItsActivateCostThenEveryRechargeCostForItsDuration()
    {
        Equip(1, 1);
        // Nine bolts leave it off and the tenth turns it on, so it activates at ten; later five
        // more restart it.
        Bolts(9);
        Assert.False(Part("RapidFire").activeSelf);
        Bolts(1);
        Assert.True(Part("RapidFire").activeSelf);
        Assert.False(Part("Weapon").activeSelf);
        Assert.Equal(0.2f, Get<Scrollbar>("UI/Drone Panel/bar_A1").size, 3);
        Do("wait 0.9");
        Assert.Equal(2, ObjectPooling.OP.GetComponentsInChildren<Bullet>().Length);

        // After 0.9 + 2.2 = 3.1 seconds it has ended and the normal weapon is back.
        Do("wait 2.2");
        Assert.False(Part("RapidFire").activeSelf);
        Assert.True(Part("Weapon").activeSelf);
        Bolts(4);
        Assert.False(Part("RapidFire").activeSelf);
        Bolts(1);
        Assert.True(Part("RapidFire").activeSelf);
    }

    [Fact]
    public void SlowTimeBoughtAtLevelZeroSlowsTheWorldSpeedsThePlayerThenEnds()
    {
        Equip(2, 2);
        Bolts(20);
        // Twenty bolts start slow time: the world runs at 0.3 while the player's speed goes from 8
        // to 100, and this still holds after 6 seconds of waiting but not after 7.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(100, Player.GetComponent<Controls>().playerSpeed);
        Assert.True(Get<MotionBlur>("SCENE/Main Camera").enabled);
        Do("wait 6");
        Assert.Equal(0.3f, Time.timeScale);

        Do("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(8, Player.GetComponent<Controls>().playerSpeed);
        Assert.False(Get<MotionBlur>("SCENE/Main Camera").enabled);
        Assert.False(Part("SlowTime").activeSelf);

        GameManager.GM.GameOver();
        // Ending the run and paying to continue loads a new game scene; the 20 bolts carry over
        // and the camera blur is on again there.
        Do("click UI/btn_Skip", "click UI/Fail Screen/btn_PayForContinue", "wait 0.1");
        Assert.Equal(20, GameData.GD.currentBoltCount);
        Assert.True(Get<MotionBlur>("SCENE/Main Camera").enabled);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void TheMagnetPullsBoltsToTheDroneWhereTheyCount()
    {
        PlayerPrefs.SetInt("A21", 1);
        PlayerPrefs.SetInt("EquipedA2", 1);
        StartRun();
        Bolts(20);

        // One that the player catches on its way to the drone counts, and falls straight again when reused.
        var caught = Drop(ObjectPooling.OP.GetPooledBolt(), Player.transform.position + new Vector3(0, -3.5f, 0));
        WaitUntil(() => !caught.activeSelf, 1);
        Assert.Equal(21, GameData.GD.currentBoltCount);
        // The pool hands back the same bolt, which then falls straight: its x stays at 20 with no
        // pull.
        Assert.Same(caught, Drop(ObjectPooling.OP.GetPooledBolt(), new Vector3(20, 30, 0)));
        Do("wait 0.1");
        Assert.Equal(20, caught.transform.position.x, 3);

        Do("key space down");
        var bolt = Drop(ObjectPooling.OP.GetPooledBolt(), Drone.transform.position + new Vector3(10, 5, 0));
        WaitUntil(() => !bolt.activeSelf, 2);
        Assert.Equal(22, GameData.GD.currentBoltCount);
        Assert.Equal("22", TextAt("IconToolbar/Canvas/txt_BoltCounter"));
        Do("wait 4");
        Assert.False(Part("Magnet").activeSelf);
    }

    [Fact]
    public void TheEmpBombAndTheShieldDestroyRocketsAroundTheDrone()
    {
        void Destroys(string part, Vector3 offset, float duration)
        {
            Bolts(30);
            Assert.True(Part(part).activeSelf);
            var rocket = Drop(ObjectPooling.OP.GetPooledRocket(), Drone.transform.position + offset);
            WaitUntil(() => !rocket.activeSelf, 1);
            Assert.NotEmpty(ObjectPooling.OP.GetComponentsInChildren<Coin>());
            Do("wait " + duration);
            Assert.False(Part(part).activeSelf);
        }

        Equip(3, 1);
        Assert.False(Printed("shock wave at"));
        Destroys("EmpBomb", new Vector3(15, 8, 0), 2);
        Assert.True(Printed("shock wave at"));
        Bolts(10);
        Assert.Equal(1, Part("EmpBomb").GetComponent<SphereCollider>().radius);

        Do("click UI/btn_Pause", "click UI/Pause Screen/btn_Menu");
        Equip(3, 2);
        Destroys("Shield", new Vector3(0, 10, 0), 3);
    }
}
