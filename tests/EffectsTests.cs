/*
 * Checks layout and effect scripts: the menu camera and canvas sized for the fixed 1080 by 1920
 * screen, then, inside a started run, icon positions, the FPS label, the fire flash light, a
 * pooled explosion, a coin particle and a coin's rotation, each sampled after set waits.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : Play
{
    [Fact]
    public void TheMenuIsCentredOnAScreenSizedCamera()
    {
        // 60 / 1080 * 960 = 53.33 is the camera's half-height; doubled it is 106.67, the canvas
        // height, and 53.33 * 1080 / 1920 = 30 is half the 60-wide canvas, so the camera frames
        // the canvas exactly.
        Assert.Equal(60f / 1080 * 960, Get<Camera>("Menu Camera").orthographicSize, 3);
        Assert.Equal(new Vector3(0, 5, 0), At("Canvas").transform.position);
        Vector2 size = Get<RectTransform>("Canvas").sizeDelta;
        Assert.Equal(60, size.x, 3);
        Assert.Equal(60f / 1080 * 1920, size.y, 3);
    }

    [Fact]
    public void EffectAndLayoutScriptsRunWhereTheyArePlaced()
    {
        StartRun();
        Do("key space down");
        Vector3 coinIcon = At("IconToolbar/Canvas/img_CoinIcon").transform.position, boltIcon = At("IconToolbar/Canvas/img_BoltIcon").transform.position;
        Assert.Equal(-27.76f, coinIcon.x, 2);
        Assert.Equal(69.09f, coinIcon.y, 2);
        Assert.Equal(3, boltIcon.x, 2);
        Assert.Equal(coinIcon.y, boltIcon.y, 3);

        Do("wait 1.1");
        Assert.Matches("^FPS: 6[01]$", Engine.Labels[At("SCENE/FPS")]);
        var light = Get<Light>("SCENE/Fire/flash");
        Assert.Equal(1, light.intensity);
        WaitUntil(() => light.intensity < 0.1f, 2);
        Do("wait 0.5");
        Assert.Equal(0.5f, light.intensity, 0.1);

        var explosion = ObjectPooling.OP.GetPooledParticle();
        var flash = explosion.transform.GetChild(0).gameObject;
        var renderer = flash.GetComponent<Renderer>();
        int queue = renderer.sharedMaterial.renderQueue;
        // The flash is switched off before the drop, so finding it on again with the render queue
        // one higher shows the explosion reactivated it.
        flash.SetActive(false);
        Drop(explosion, new Vector3(0, -3.5f, 0));
        Do("wait 0.1");
        Assert.True(flash.activeSelf);
        Assert.Equal(queue + 1, renderer.sharedMaterial.renderQueue);
        Do("wait 0.3");
        Assert.False(explosion.activeSelf);
        Assert.Equal(-1, renderer.sharedMaterial.renderQueue);
        Assert.True(renderer.enabled);
        Do("wait 0.7");
        Assert.False(renderer.enabled);

        var reputation = Drop(ObjectPooling.OP.GetPooledCoinParticle(), Vector3.zero).transform.GetChild(0);
        Do("wait 0.2");
        Assert.Equal(4, reputation.position.y, 0.5);
        Do("wait 3");
        Assert.False(reputation.gameObject.activeSelf);

        var coin = Drop(ObjectPooling.OP.GetPooledCoin(), Player.transform.position + new Vector3(2.9f, 0, 0));
        // One frame is enough to turn the coin, while its model child keeps a zero world rotation.
        Engine.Frame();
        Assert.NotEqual(Vector3.zero, coin.transform.eulerAngles);
        Assert.Equal(Vector3.zero, coin.transform.Find("model").eulerAngles);
    }
}
