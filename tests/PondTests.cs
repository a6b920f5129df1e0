/*
 * Tests for the pond's dragonflies: the watch on unlock, taps that send one flying to a path
 * point, taps outside the Pond state, and the fish energy the dragonflies crop.
 * StartWithOneDragonFly builds a fresh scene, unlocks one dragonfly and waits out its one-second
 * watch. Distances are measured only across the ground, with DistanceXZ.
 */
using UnityEngine;
using Xunit;

public class PondTests
{
    private static GameScene StartWithOneDragonFly()
    {
        GameScene scene = Play.Start();
        Pond.Instance.Unlock(EnumPondType.DragonFly);
        Play.Wait(1f);
        return scene;
    }

    /// <summary>
    /// The Vector2 values go to Vector3.Distance through the implicit conversion, so x and z are
    /// compared and height is ignored.
    /// </summary>
    private static float DistanceXZ(Vector3 a, Vector3 b) => Vector3.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));

    [Fact]
    public void UnlockWatchesTheNewDragonFlyGrowThenItCanFly()
    {
        GameScene scene = Play.Start();
        Pond.Instance.Unlock(EnumPondType.DragonFly);
        DragonFly fly = Assert.Single(scene.DragonFlies);
        Assert.Equal(EnumGameState.Watch, GameManager.Instance.State);
        // The camera must sit 400 units straight above the new dragonfly. The check compares
        // printed forms.
        Assert.Equal((fly.transform.position + new Vector3(0f, 400f, 0f)).ToString(), scene.Camera.position.ToString());
        scene.Tap("dragonfly1");
        Play.Wait(2f);
        Assert.Equal(EnumGameState.Pond, GameManager.Instance.State);
        Assert.Equal(Vector3.one, fly.transform.localScale);
        Assert.Equal(1, DataManager.DragonFlyLevel);

        // Once in the Pond state, a tap starts a flight that covers more than 50 units across the
        // ground within one second.
        Vector3 start = fly.transform.position;
        scene.Tap("dragonfly1");
        Play.Wait(1f);
        Assert.True(DistanceXZ(start, fly.transform.position) > 50f);
    }

    [Fact]
    public void ATapOutsidePondStateOnlyEntersThePond()
    {
        GameScene scene = StartWithOneDragonFly();
        // Forcing Garden makes the next tap only switch to Pond. The dragonfly stays where it was
        // for two seconds.
        GameManager.Instance.State = EnumGameState.Garden;
        Vector3 start = scene.DragonFlies[0].transform.position;
        scene.Tap("dragonfly1");
        Assert.Equal(EnumGameState.Pond, GameManager.Instance.State);
        Play.Wait(2f);
        Assert.Equal(start, scene.DragonFlies[0].transform.position);
    }

    [Fact]
    public void ATapTurnsItToItsNextPointAndItStopsThere()
    {
        GameScene scene = StartWithOneDragonFly();
        Transform fly = scene.DragonFlies[0].transform;
        scene.Tap("dragonfly1");
        Play.Wait(0.5f);
        Quaternion heading = fly.rotation;
        Vector3 flying = fly.position;
        // A tap in flight is ignored: the heading stays.
        scene.Tap("dragonfly1");
        Play.Wait(0.5f);
        Assert.Equal(heading, fly.rotation);
        Assert.NotEqual(flying, fly.position);

        // Ten more seconds end the flight. The dragonfly then holds still and lies within 20 units
        // of one of the three points of path1 or path2.
        Play.Wait(10f);
        Vector3 stop = fly.position;
        Play.Wait(1f);
        Assert.Equal(stop, fly.position);
        bool nearAPoint = false;
        foreach (string path in new[] { "path1", "path2" })
        {
            for (int p = 0; p < 3; p++) nearAPoint |= DistanceXZ(scene.Find(path + "/point" + p).transform.position, stop) <= 20f;
        }
        Assert.True(nearAPoint);
    }

    [Fact]
    public void TheDragonFliesCropEveryCropSecondsFromLevelOne()
    {
        GameScene scene = Play.Start();
        // With no dragonfly unlocked, ten seconds add no fish energy.
        Play.Wait(10f);
        Assert.Equal(0, EnergyManager.Instance.FishEnergy);

        Pond.Instance.Unlock(EnumPondType.DragonFly);
        Pond.Instance.Unlock(EnumPondType.DragonFly);
        Play.Wait(10f);
        // CropEnergys[Level - 1] at level 2.
        Assert.Equal(25, EnergyManager.Instance.FishEnergy);
        // The first child of the second dragonfly is on right after its crop and is off again six
        // seconds later.
        GameObject particle = scene.DragonFlies[1].transform.GetChild(0).gameObject;
        Assert.True(particle.activeSelf);
        Play.Wait(6f);
        Assert.False(particle.activeSelf);
    }
}
