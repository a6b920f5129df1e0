/*
 * Tests that each plant kind is hidden until unlocked, is watched on unlock, fills with its yield
 * and is emptied by a tap. They also check that stored energy stops at a cap, that taps over the
 * UI or on an empty group change nothing, and that unlocks past the last group only raise the
 * level. Every test starts a fresh scene with Play.Start, moves time on with Play.Wait or
 * Engine.Frame, and reads results from the scene and the manager singletons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GardenTests
{
    // kind, unlock, the object tapped, its group's energy, the yield at level 1, the camera's first entry
    private static readonly Dictionary<string, (Action unlock, string tap, Func<GameScene, int> energy, int yield, Vector3 camera)> Kinds =
        new Dictionary<string, (Action, string, Func<GameScene, int>, int, Vector3)>
        {
            // For example, a tree's group holds 20 after its first fill and starts the camera at
            // the first entry of POS_TREE.
            ["mushroom"] = (() => MushroomManager.Instance.UnlockMushroom(), "mushroom1", s => s.Mushrooms[0].PlantEnergy, 10, CameraDefine.POS_MUSHROOM[0]),
            ["reed"] = (() => ReedManager.Instance.UnlockReed(), "reed1", s => s.ReedGroups[0].PlantEnergy, 10, CameraDefine.POS_REED[0]),
            ["sakura"] = (() => SakuraManager.Instance.UnlockSakura(), "sakura1", s => s.Sakuras[0].PlantEnergy, 15, CameraDefine.POS_SAKURA[0]),
            ["tree"] = (() => TreeManager.Instance.UnlockTree(), "tree1", s => s.Trees[0].PlantEnergy, 20, CameraDefine.POS_TREE[0]),
        };

    [Theory]
    [InlineData("mushroom")]
    [InlineData("reed")]
    [InlineData("sakura")]
    [InlineData("tree")]
    public void EachKindUnlocksFillsAndIsHarvested(string kind)
    {
        var k = Kinds[kind];
        GameScene scene = Play.Start();
        GameObject piece = scene.Find(k.tap);
        Assert.False(piece.activeSelf);

        k.unlock();
        Assert.Equal(EnumGameState.Watch, GameManager.Instance.State);
        // Compares the printed forms, so only the digits that ToString prints have to match.
        Assert.Equal(k.camera.ToString(), scene.Camera.position.ToString());
        Assert.True(piece.activeSelf);
        // After one second the Watch state set by the unlock has given way to Garden, and the
        // piece has reached full scale.
        Play.Wait(1f);
        Assert.Equal(EnumGameState.Garden, GameManager.Instance.State);
        Assert.Equal(Vector3.one, piece.transform.localScale);

        // With the earlier second, this is 10.5 s after the unlock, and the group must hold
        // exactly one level-1 yield at that point.
        Play.Wait(9.5f);
        Assert.Equal(k.yield, k.energy(scene));
        // The tap moves the group's whole store into EnergyManager.PlantEnergy and leaves the
        // group at 0.
        scene.Tap(k.tap);
        Assert.Equal(k.yield, EnergyManager.Instance.PlantEnergy);
        Assert.Equal(0, k.energy(scene));
    }

    [Fact]
    public void EnergyStopsAtTheCapOf240Crops()
    {
        GameScene scene = Play.Start();
        SakuraManager.Instance.UnlockSakura();
        SakuraManager.Instance.UnlockSakura();
        // Level 2 yields 15 * 1.5 = 22 a crop.
        for (int i = 0; i < 245; i++) Engine.Frame(10f);
        Assert.Equal(22 * 240, scene.Sakuras[0].PlantEnergy);
    }

    [Fact]
    public void TapsOnUIOrOnAnEmptyGroupChangeNothing()
    {
        GameScene scene = Play.Start();
        TreeManager.Instance.UnlockTree();
        // Right after the unlock the group is empty, so this tap adds nothing.
        scene.Tap("tree1");
        Assert.Equal(0, EnergyManager.Instance.PlantEnergy);

        Play.Wait(10f);
        // After 10 s the group holds 20, and a tap over the UI leaves those 20 in the group.
        scene.Tap("tree1", overUI: true);
        Assert.Equal(0, EnergyManager.Instance.PlantEnergy);
        Assert.Equal(20, scene.Trees[0].PlantEnergy);
    }

    [Fact]
    public void UnlockingPastTheLastGroupOnlyRaisesTheLevel()
    {
        GameScene scene = Play.Start();
        for (int i = 0; i < 3; i++) MushroomManager.Instance.UnlockMushroom();
        // Waiting one second lets the Watch from the last unlock end before the camera is read.
        Play.Wait(1f);
        Vector3 camera = scene.Camera.position;

        // This fourth unlock goes past the last group. The level becomes 4, but the state stays
        // Garden and the camera does not move.
        MushroomManager.Instance.UnlockMushroom();
        Assert.Equal(4, DataManager.MushroomLevel);
        Assert.Equal(EnumGameState.Garden, GameManager.Instance.State);
        Assert.Equal(camera, scene.Camera.position);
    }
}
