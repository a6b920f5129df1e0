/*
 * Tests for visible behaviour: reed sway, particles flying to the collect point, the quad mesh
 * built at start, and harvest amounts shown in text.
 */
using System;
using UnityEngine;
using Xunit;

public class VisualTests
{
    [Fact]
    public void ReedsSwayWithinTheirRange()
    {
        GameScene scene = Play.Start();
        ReedManager.Instance.UnlockReed();
        Transform reed = scene.Reeds[0].transform;
        float most = 0f;
        for (int i = 0; i < 40; i++)
        {
            Play.Wait(0.1f);
            // Atan2(-up.x, up.y) is the reed's tilt about z in degrees. The largest tilt over
            // these 4 s must lie between 0.1 and 10.
            most = Math.Max(most, Math.Abs(Mathf.Atan2(-reed.up.x, reed.up.y) * Mathf.Rad2Deg));
        }
        Assert.InRange(most, 0.1f, 10f);
    }

    [Fact]
    public void AReedHarvestFliesItsParticlesToTheCollectPoint()
    {
        GameScene scene = Play.Start();
        ReedManager.Instance.UnlockReed();
        Play.Wait(10f);
        Transform particle = scene.ReedFlyParticles[0];
        // Within half a second of the harvest, the particle must have covered over half its
        // distance to CollectPoint.
        float before = Vector3.Distance(particle.position, scene.CollectPoint.position);
        scene.Tap("reed1");
        Play.Wait(0.5f);
        Assert.True(Vector3.Distance(particle.position, scene.CollectPoint.position) < before / 2f);
    }

    [Fact]
    public void TheQuadMeshIsBuiltAtStart()
    {
        GameScene scene = Play.Start();
        Mesh mesh = scene.Quad.mesh;
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(new Vector3(2f, 1f, 0f), mesh.vertices[2]);
        // The texture's u runs along x, and the faces point at a camera on the negative z side.
        Assert.Equal(new Vector2(1f, 0f), mesh.uv[1]);
        Assert.Equal(new Vector2(0f, 1f), mesh.uv[3]);
        Assert.All(mesh.normals, n => Assert.Equal(-1f, n.z));
    }

    [Fact]
    public void AHarvestShowsItsAmountForAShortWhile()
    {
        GameScene scene = Play.Start();
        MushroomManager.Instance.UnlockMushroom();
        Play.Wait(10f);
        scene.Tap("mushroom1");
        Play.Wait(0.1f);
        // PlantTexts[1] shows the mushroom harvest 0.1 s after the tap and is hidden 0.7 s later.
        Assert.True(scene.PlantTexts[1].gameObject.activeSelf);
        Assert.Equal("+10", scene.PlantTexts[1].text);
        Play.Wait(0.7f);
        Assert.False(scene.PlantTexts[1].gameObject.activeSelf);

        Pond.Instance.Unlock(EnumPondType.DragonFly);
        Play.Wait(10f);
        // Fish texts are indexed by the pond type's enum value.
        Assert.Equal("+10", scene.FishTexts[(int)EnumPondType.DragonFly].text);
    }
}
