/*
 * Configures the ParticleSystem on this object for a numbered spray stage. Start fetches the
 * system and stops it, so nothing plays until a stage method runs. Each stageN rewrites start
 * lifetime, speed and size, the emission rate, a single burst at time 0, and the shape's angle and
 * radius, then calls Play. Up the stages the size range, rate and angle never shrink, while the
 * radius varies. stage0 only stops the system.
 */
using UnityEngine;

public class SprayManager : Singleton<SprayManager>
{
    /// <summary>
    /// Set in Start; every stage method and stage0 read it, so none of them may be called before
    /// Start has run.
    /// </summary>
    ParticleSystem ps;
    
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        ps.Stop();
        // Unity's module structs are handles to the system itself, so setting enabled on this
        // local copy still changes the particle system.
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
    }

    public void stage1(){
        var mm = ps.main;
        // startLifetime and startSize are MinMaxCurve values copied out of the module; edits to
        // them only take effect once they are assigned back below.
        var mmStartLifetime = mm.startLifetime;
        var mmStartSize = mm.startSize;
        mmStartLifetime.constantMin = 0.0f;
        mmStartLifetime.constantMax = 12.0f;
        // A float converts implicitly to a constant MinMaxCurve, so every stage uses one fixed
        // start speed of 10.
        mm.startSpeed = 10f;
        mmStartSize.constantMin = 1f;
        mmStartSize.constantMax = 5f;
        mm.startLifetime = mmStartLifetime;
        mm.startSize = mmStartSize;
        // Every stage caps the live particles at 1000.
        mm.maxParticles = 1000;
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
        // A rate of 0.5 per second adds about one particle every two seconds on top of the burst.
        e.rateOverTime = 0.5f;
        // The burst fires at time 0 with a count between its min and max, here 0 and 1, so it may
        // emit nothing.
        e.SetBursts(new  ParticleSystem.Burst[]{new ParticleSystem.Burst(0.0f, 0, 1)});
        var mms = ps.shape;
        mms.angle = 5.0f;
        mms.radius = 0.5f;
        ps.Play();
    }
    public void stage2(){
        // Stages 2 to 5 activate the object before configuring it; stage1 and stage6 leave its
        // active state as it is.
        this.gameObject.SetActive(true);
        var mm = ps.main;
        var mmStartLifetime = mm.startLifetime;
        var mmStartSize = mm.startSize;
        mmStartLifetime.constantMin = 0.0f;
        mmStartLifetime.constantMax = 12.0f;
        mm.startSpeed = 10f;
        mmStartSize.constantMin = 5f;
        mmStartSize.constantMax = 6f;
        mm.startLifetime = mmStartLifetime;
        mm.startSize = mmStartSize;
        mm.maxParticles = 1000;
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
        e.rateOverTime = 1f;
        e.SetBursts(new ParticleSystem.Burst[]{new ParticleSystem.Burst(0.0f, 0, 2)});
        var mms = ps.shape;
        mms.angle = 6.0f;
        mms.radius = 1.0f;
        ps.Play();
    }
    public void stage3(){
        this.gameObject.SetActive(true);
        var mm = ps.main;
        var mmStartLifetime = mm.startLifetime;
        var mmStartSize = mm.startSize;
        mmStartLifetime.constantMin = 0.0f;
        mmStartLifetime.constantMax = 12.0f;
        mm.startSpeed = 10f;
        mmStartSize.constantMin = 5;
        mmStartSize.constantMax = 12;
        mm.startLifetime = mmStartLifetime;
        mm.startSize = mmStartSize;
        mm.maxParticles = 1000;
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
        e.rateOverTime = 1f;
        e.SetBursts(new ParticleSystem.Burst[]{new ParticleSystem.Burst(0.0f, 0, 2)});
        var mms = ps.shape;
        mms.angle = 7.0f;
        mms.radius = 1.0f;
        ps.Play();
    }
    public void stage4(){
        this.gameObject.SetActive(true);
        var mm = ps.main;
        var mmStartLifetime = mm.startLifetime;
        var mmStartSize = mm.startSize;
        mmStartLifetime.constantMin = 0.0f;
        mmStartLifetime.constantMax = 12.0f;
        mm.startSpeed = 10f;
        mmStartSize.constantMin = 10f;
        mmStartSize.constantMax = 12f;
        mm.startLifetime = mmStartLifetime;
        mm.startSize = mmStartSize;
        mm.maxParticles = 1000;
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
        e.rateOverTime = 1.5f;
        // From stage4 on, the burst minimum is above zero (1, then 2, then 3), so each burst emits
        // at least one particle.
        e.SetBursts(new ParticleSystem.Burst[]{new ParticleSystem.Burst(0.0f, 1, 3)});
        var mms = ps.shape;
        mms.angle = 8.0f;
        // Stage4's radius of 3.67 is larger than stage5's 2.0, so the base does not widen steadily
        // from stage to stage.
        mms.radius = 3.67f;
        ps.Play();
    }
    public void stage5(){
        this.gameObject.SetActive(true);
        var mm = ps.main;
        var mmStartLifetime = mm.startLifetime;
        var mmStartSize = mm.startSize;
        mmStartLifetime.constantMin = 0.0f;
        mmStartLifetime.constantMax = 12.0f;
        mm.startSpeed = 10f;
        mmStartSize.constantMin = 12f;
        mmStartSize.constantMax = 20f;
        mm.startLifetime = mmStartLifetime;
        mm.startSize = mmStartSize;
        mm.maxParticles = 1000;
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
        e.rateOverTime = 2f;
        e.SetBursts(new ParticleSystem.Burst[]{new ParticleSystem.Burst(0.0f, 2 , 3)});
        var mms = ps.shape;
        mms.angle = 10.0f;
        mms.radius = 2.0f;
        ps.Play();
    }
    public void stage6(){
        var mm = ps.main;
        var mmStartLifetime = mm.startLifetime;
        var mmStartSize = mm.startSize;
        mmStartLifetime.constantMin = 0.0f;
        // Only stage6 cuts the lifetime's upper bound, to 5 s instead of 12, while widening the
        // size range to 12–30.
        mmStartLifetime.constantMax = 5.0f;
        mm.startSpeed = 10f;
        mmStartSize.constantMin = 12f;
        mmStartSize.constantMax = 30f;
        mm.startLifetime = mmStartLifetime;
        mm.startSize = mmStartSize;
        mm.maxParticles = 1000;
        ParticleSystem.EmissionModule e = ps.emission;
        e.enabled = true;
        e.rateOverTime = 2.5f;
        e.SetBursts(new ParticleSystem.Burst[]{new ParticleSystem.Burst(0.0f, 3, 5)});
        var mms = ps.shape;
        mms.angle = 10.0f;
        mms.radius = 5.0f;
        ps.Play();
    }

    public void stage0(){
        // The last stage's settings stay on the system, so the next stage method overwrites them
        // all before playing again.
        ps.Stop();
    }
}
