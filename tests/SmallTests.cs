/*
 * Covers three small components: CubeRotator's spin about z and its pause toggle; DontDestroy
 * keeping an object across a level load while SM_destroyThisTimed removes one after its time; and
 * CFX_ShurikenThreadFix holding emission for a frame before playing every particle system under
 * it.
 */
using UnityEngine;
using Xunit;

public class SmallTests : GameTest
{
    [Fact]
    public void C1_CubeRotator_turns_about_z_and_pauses()
    {
        CubeRotator cube = new GameObject("Cube").AddComponent<CubeRotator>();
        cube.speed = 60;
        Player.Run(0.5f);
        // At 60 degrees a second, half a second gives 30. The angle stays at 30 while paused and
        // reaches 60 after resuming.
        Assert.Equal(30, cube.transform.eulerAngles.z, 0);
        cube.togglePauseRotation();
        Player.Run(0.5f);
        Assert.Equal(30, cube.transform.eulerAngles.z, 0);
        cube.togglePauseRotation();
        Player.Run(0.5f);
        Assert.Equal(60, cube.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void C2_DontDestroy_survives_a_load_and_SM_destroyThisTimed_goes_after_its_time()
    {
        Player.Levels = new[] { "main", "next" };
        GameObject kept = new GameObject("Kept");
        kept.AddComponent<DontDestroy>();
        GameObject plain = new GameObject("Plain");
        GameObject timed = new GameObject("Timed");
        timed.AddComponent<SM_destroyThisTimed>().destroyTime = 1;
        Player.Frame();
        // With destroyTime 1, the object still exists at 0.9 s and is gone by 1.1 s.
        Player.Run(0.9f);
        Assert.False(timed == null);
        Player.Run(0.2f);
        Assert.True(timed == null);
        Application.LoadLevel("next");
        Player.Frame();
        Assert.False(kept == null);
        Assert.True(plain == null);
    }

    [Fact]
    public void C3_CFX_ShurikenThreadFix_holds_emission_for_a_frame_then_plays_every_system()
    {
        GameObject fx = new GameObject("Fx");
        ParticleSystem a = fx.AddComponent<ParticleSystem>();
        GameObject child = new GameObject("Sparks");
        child.transform.parent = fx.transform;
        ParticleSystem b = child.AddComponent<ParticleSystem>();
        fx.AddComponent<CFX_ShurikenThreadFix>();
        // After one frame both the root and child systems have emission off; after the next, both
        // emit and play.
        Player.Frame();
        Assert.False(a.enableEmission || b.enableEmission);
        Player.Frame();
        Assert.True(a.enableEmission && b.enableEmission && a.isPlaying && b.isPlaying);
    }
}
